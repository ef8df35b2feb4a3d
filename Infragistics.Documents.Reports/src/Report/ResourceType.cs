namespace Infragistics.Documents.Reports.Report
{
    public enum ResourceType
    {
        Image,
        Font,
        Metafile
    }
}
