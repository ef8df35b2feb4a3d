using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IStretcher
    {
        float Clearance { get; set; }
    }
}
