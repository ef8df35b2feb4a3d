namespace Infragistics.Documents.Reports.XPS
{
    public interface IXpsPageCollection
    {
        int Count { get; }
        IXpsPage this[int index] { get; }
    }
}
