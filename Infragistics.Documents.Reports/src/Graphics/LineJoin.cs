namespace Infragistics.Documents.Reports.Graphics
{
    public enum LineJoin
    {
        Miter,
        Round,
        Bevel
    }
}
