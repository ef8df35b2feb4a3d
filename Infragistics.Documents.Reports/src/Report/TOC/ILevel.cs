using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.TOC
{
    public interface ILevel
    {
        Indents Indents { get; set; }
        LeaderFormat Leader { get; set; }
        Style Style { get; set; }
    }
}
