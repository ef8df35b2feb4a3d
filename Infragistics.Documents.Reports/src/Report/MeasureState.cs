namespace Infragistics.Documents.Reports.Report
{
    public enum MeasureState
    {
        Start,
        CheckOffset,
        Create,
        End,
        FreshBreak,
        Layout,
        Flush
    }
}
