namespace Infragistics.Documents.Reports.Report
{
    public enum MeasureResult
    {
        BreakBefore,
        Ok,
        PageBreak,
        ContentBreak
    }
}
