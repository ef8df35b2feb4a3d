namespace Infragistics.Documents.Reports.Report.Text
{
    public enum ImageAlignment
    {
        Left,
        Right,
        Top,
        Middle,
        Bottom
    }
}
