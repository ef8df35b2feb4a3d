using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface IPolygon
    {
        Brush Brush { get; set; }
        Pen Pen { get; set; }
        Point[] Points { get; set; }
    }
}
