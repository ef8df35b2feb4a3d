namespace Infragistics.Documents.Reports.XPS
{
    public interface IXpsPage
    {
        IXpsGraphics Graphics { get; }
    }
}
