using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface IArc
    {
        float Angle { get; set; }
        float EndAngle { get; set; }
        float Height { get; set; }
        Pen Pen { get; set; }
        float StartAngle { get; set; }
        float Width { get; set; }
        float X { get; set; }
        float Y { get; set; }
    }
}
