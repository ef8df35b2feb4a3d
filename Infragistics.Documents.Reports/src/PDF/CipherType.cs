namespace Infragistics.Documents.Reports.PDF
{
    public enum CipherType
    {
        Default,
        AES
    }
}
