namespace Infragistics.Documents.Reports.Report
{
    public enum Layout
    {
        Vertical,
        Horizontal
    }
}
