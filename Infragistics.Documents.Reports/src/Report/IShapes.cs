using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IShapes
    {
        IArc AddArc();
        IEllipse AddEllipse();
        ILabel AddLabel();
        ILine AddLine();
        IPath AddPath();
        IPie AddPie();
        IPolygon AddPolygon();
        IPolyline AddPolyline();
        IRectangle AddRectangle();
    }
}
