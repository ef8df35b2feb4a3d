namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    /// <summary>
    /// Settings used when the report is published as PDF.
    /// </summary>
    internal class PdfPreferences : IPdfPreferences
    {
        private Encryptor _encryptor = new Encryptor();
        private PdfInfo _info = new PdfInfo();
        private Signature _signature = new Signature();
        private Viewer _viewer = new Viewer();

        public IEncryptor Encryptor
        {
            get { return _encryptor; }
        }

        public IPdfInfo Info
        {
            get { return _info; }
        }

        public ISignature Signature
        {
            get { return _signature; }
        }

        public IViewer Viewer
        {
            get { return _viewer; }
        }
    }
}
