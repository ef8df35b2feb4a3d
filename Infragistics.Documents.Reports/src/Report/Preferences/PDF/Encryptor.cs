namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    /// <summary>
    /// The passwords, permissions and cipher asked for the published PDF.
    /// </summary>
    internal class Encryptor : IEncryptor
    {
        private Infragistics.Documents.Reports.PDF.CipherType _cipher = Infragistics.Documents.Reports.PDF.CipherType.Default;
        private Password _password = new Password();
        private Permissions _permissions = new Permissions();

        public Infragistics.Documents.Reports.PDF.CipherType Cipher
        {
            get { return _cipher; }
            set { _cipher = value; }
        }

        public IPassword Password
        {
            get { return _password; }
        }

        public IPermissions Permissions
        {
            get { return _permissions; }
        }
    }
}
