using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public interface ITable
    {
        ITableRow AddRow();
        void ApplyPattern(TablePattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        ITableDivider Divider { get; }
        ITableFooter Footer { get; }
        ITableHeader Header { get; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        bool Stretch { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
