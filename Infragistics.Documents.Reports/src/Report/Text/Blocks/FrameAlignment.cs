namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    public enum FrameAlignment
    {
        Left,
        Right
    }
}
