namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    /// <summary>
    /// Settings used when the report is printed: the paper, its orientation and whether pages
    /// are scaled into the printer's margins.
    /// </summary>
    internal class PrintPreferences : IPrintPreferences
    {
        private bool _fitToMargins;
        private PaperOrientation _paperOrientation = PaperOrientation.Default;
        private PaperSize _paperSize = PaperSize.Default;

        public bool FitToMargins
        {
            get { return _fitToMargins; }
            set { _fitToMargins = value; }
        }

        public PaperOrientation PaperOrientation
        {
            get { return _paperOrientation; }
            set { _paperOrientation = value; }
        }

        public PaperSize PaperSize
        {
            get { return _paperSize; }
            set { _paperSize = value; }
        }
    }
}
