namespace Infragistics.Documents.Reports.Report
{
    public enum HeightType
    {
        Fixed,
        Relative,
        Max,
        Auto
    }
}
