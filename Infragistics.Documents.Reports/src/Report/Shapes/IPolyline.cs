using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Shapes;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Shapes
{
    public interface IPolyline
    {
        Pen Pen { get; set; }
        Point[] Points { get; set; }
    }
}
