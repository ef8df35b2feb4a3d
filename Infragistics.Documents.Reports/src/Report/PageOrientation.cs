namespace Infragistics.Documents.Reports.Report
{
    public enum PageOrientation
    {
        Portrait,
        Landscape
    }
}
