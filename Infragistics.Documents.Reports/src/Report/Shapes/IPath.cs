using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface IPath
    {
        Brush Brush { get; set; }
        void ClosePath();
        void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
        void LineTo(float x, float y);
        void MoveTo(float x, float y);
        Pen Pen { get; set; }
    }
}
