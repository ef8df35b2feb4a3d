namespace Infragistics.Documents.Reports.Graphics
{
    public enum DashStyle
    {
        Solid,
        Dash,
        DashDot,
        DashDotDot,
        Dot
    }
}
