using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    public interface IQuickTable
    {
        void AddColumn(float width);
        Infragistics.Documents.Reports.Report.IQuickTableRow AddRow();
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.IQuickTableDivider Divider { get; }
        Infragistics.Documents.Reports.Report.IQuickTableFooter Footer { get; }
        Infragistics.Documents.Reports.Report.IQuickTableHeader Header { get; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        bool Stretch { get; set; }
    }
}
