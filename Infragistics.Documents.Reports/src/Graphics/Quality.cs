namespace Infragistics.Documents.Reports.Graphics
{
    public enum Quality
    {
        Default,
        High,
        Medium,
        Low
    }
}
