namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPdfPreferences
    {
        IEncryptor Encryptor { get; }
        IPdfInfo Info { get; }
        ISignature Signature { get; }
        IViewer Viewer { get; }
    }
}
