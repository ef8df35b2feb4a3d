using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IGap
    {
        Height Height { get; set; }
    }
}
