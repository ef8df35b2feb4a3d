namespace Infragistics.Documents.Reports.Report
{
    public enum Alignment
    {
        Left,
        Center,
        Right,
        Justify,
        Top,
        Middle,
        Bottom
    }
}
