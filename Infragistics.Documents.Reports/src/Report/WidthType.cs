namespace Infragistics.Documents.Reports.Report
{
    public enum WidthType
    {
        Max,
        Fixed,
        Relative,
        Auto
    }
}
