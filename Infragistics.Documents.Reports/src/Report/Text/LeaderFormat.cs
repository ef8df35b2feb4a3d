namespace Infragistics.Documents.Reports.Report.Text
{
    public enum LeaderFormat
    {
        Spaces,
        Dots,
        Dashes,
        Lines
    }
}
