namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IEncryptor
    {
        Infragistics.Documents.Reports.PDF.CipherType Cipher { get; set; }
        IPassword Password { get; }
        IPermissions Permissions { get; }
    }
}
