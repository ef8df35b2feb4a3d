namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    public enum FrameType
    {
        Char,
        Image
    }
}
