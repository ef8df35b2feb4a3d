namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    public enum SeparatorType
    {
        EOL,
        Tab,
        Space
    }
}
