using Alignment = Infragistics.Documents.Reports.Report.Alignment;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.QuickText;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using Report = Infragistics.Documents.Reports.Report.Report;
using System;

namespace Infragistics.Documents.Reports.Report.QuickText
{
    public interface IQuickText
    {
        TextAlignment Alignment { get; set; }
        Brush Brush { get; set; }
        Font Font { get; set; }
        float Indent { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
    }
}
