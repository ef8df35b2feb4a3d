using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface ILine
    {
        Pen Pen { get; set; }
        float X1 { get; set; }
        float X2 { get; set; }
        float Y1 { get; set; }
        float Y2 { get; set; }
    }
}
