using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridDivider
    {
        IGridCell AddCell();
        Height Height { get; set; }
        bool Inner { get; set; }
        VerticalMargins Margins { get; set; }
    }
}
