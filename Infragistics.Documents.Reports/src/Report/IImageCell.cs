using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickTable;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IImageCell
    {
        ContentAlignment Alignment { get; set; }
        float Alpha { get; set; }
        Background Background { get; set; }
        Borders Borders { get; set; }
        int ColSpan { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        void SetTransparentColor(string value);
    }
}
