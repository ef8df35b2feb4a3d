using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public interface ITableFooter
    {
        ITableCell AddCell();
        Height Height { get; set; }
        VerticalMargins Margins { get; set; }
        bool Repeat { get; set; }
    }
}
