using Infragistics.Documents.Reports.Report.QuickTable;

namespace Infragistics.Documents.Reports.Report
{
    public interface IQuickTableHeader
    {
        Infragistics.Documents.Reports.Report.IContainerCell AddCell();
        Infragistics.Documents.Reports.Report.ITextCell AddCell(string text);
        Infragistics.Documents.Reports.Report.IImageCell AddCell(Infragistics.Documents.Reports.Graphics.Image image);
        Height Height { get; set; }
        bool Repeat { get; set; }
    }
}
