namespace Infragistics.Documents.Reports.Report
{
    public enum FileFormat
    {
        PDF,
        XPS,
        PlainText
    }
}
