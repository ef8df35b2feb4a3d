using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface ITextCell
    {
        ContentAlignment Alignment { get; set; }
        Background Background { get; set; }
        Borders Borders { get; set; }
        Graphics.Brush Brush { get; set; }
        int ColSpan { get; set; }
        Graphics.Font Font { get; set; }
        float Indent { get; set; }
        float Interval { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
    }
}
