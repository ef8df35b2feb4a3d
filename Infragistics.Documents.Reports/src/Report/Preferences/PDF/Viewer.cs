namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    /// <summary>
    /// How a viewer shows the published PDF: its window and which bars it hides.
    /// </summary>
    internal class Viewer : IViewer
    {
        private bool _centerWindow;
        private bool _fitWindow;
        private bool _hideMenubar;
        private bool _hideToolbar;
        private bool _hideWindowUI;

        public bool CenterWindow
        {
            get { return _centerWindow; }
            set { _centerWindow = value; }
        }

        public bool FitWindow
        {
            get { return _fitWindow; }
            set { _fitWindow = value; }
        }

        public bool HideMenubar
        {
            get { return _hideMenubar; }
            set { _hideMenubar = value; }
        }

        public bool HideToolbar
        {
            get { return _hideToolbar; }
            set { _hideToolbar = value; }
        }

        public bool HideWindowUI
        {
            get { return _hideWindowUI; }
            set { _hideWindowUI = value; }
        }
    }
}
