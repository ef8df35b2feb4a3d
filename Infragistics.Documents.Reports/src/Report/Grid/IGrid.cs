using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGrid
    {
        IGridColumn AddColumn();
        IGridRow AddRow();
        void ApplyPattern(GridPattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        IGridDivider Divider { get; }
        IGridFooter Footer { get; }
        IGridHeader Header { get; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        bool Stretch { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
