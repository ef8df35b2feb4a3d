namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    public interface ISeparator
    {
        SeparatorType Type { get; }
    }
}
