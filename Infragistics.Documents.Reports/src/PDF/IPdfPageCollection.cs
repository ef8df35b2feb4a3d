namespace Infragistics.Documents.Reports.PDF
{
    public interface IPdfPageCollection
    {
        int Count { get; }
        IPdfPage this[int index] { get; }
    }
}
