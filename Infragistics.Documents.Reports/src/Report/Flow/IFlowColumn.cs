using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Flow
{
    public interface IFlowColumn
    {
        ContentAlignment Alignment { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
