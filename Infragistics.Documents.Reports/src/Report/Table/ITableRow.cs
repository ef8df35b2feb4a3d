using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public interface ITableRow
    {
        ITableCell AddCell();
        Height Height { get; set; }
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
        VerticalMargins Margins { get; set; }
    }
}
