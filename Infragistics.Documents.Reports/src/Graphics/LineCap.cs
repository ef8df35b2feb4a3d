namespace Infragistics.Documents.Reports.Graphics
{
    public enum LineCap
    {
        Flat,
        Round,
        Square
    }
}
