namespace Infragistics.Documents.Reports.PDF
{
    public enum StreamFormat
    {
        Default,
        Hex,
        Escape
    }
}
