namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    public interface IFrame
    {
        FrameType Type { get; }
    }
}
