using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Rule;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IRule
    {
        VerticalMargins Margins { get; set; }
        Pen Pen { get; set; }
    }
}
