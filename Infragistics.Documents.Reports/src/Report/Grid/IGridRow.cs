using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridRow
    {
        IGridCell AddCell();
        Height Height { get; set; }
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
        VerticalMargins Margins { get; set; }
    }
}
