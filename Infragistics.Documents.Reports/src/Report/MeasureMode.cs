namespace Infragistics.Documents.Reports.Report
{
    public enum MeasureMode
    {
        Normal,
        Flush,
        MasterFlush
    }
}
