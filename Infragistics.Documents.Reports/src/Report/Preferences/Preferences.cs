namespace Infragistics.Documents.Reports.Report.Preferences
{
    /// <summary>
    /// The report's settings for publishing PDF and XPS and for printing.
    /// </summary>
    internal class Preferences : IPreferences
    {
        private PDF.PdfPreferences _pdf = new PDF.PdfPreferences();
        private Printing.PrintPreferences _printing = new Printing.PrintPreferences();
        private XPS.XpsPreferences _xps = new XPS.XpsPreferences();

        public PDF.IPdfPreferences PDF
        {
            get { return _pdf; }
        }

        public Printing.IPrintPreferences Printing
        {
            get { return _printing; }
        }

        public XPS.IXpsPreferences XPS
        {
            get { return _xps; }
        }
    }
}
