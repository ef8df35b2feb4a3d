using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface ILabel
    {
        float Angle { get; set; }
        Brush Brush { get; set; }
        Font Font { get; set; }
        string Text { get; set; }
        float X { get; set; }
        float Y { get; set; }
    }
}
