using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Tree
{
    public interface ITree
    {
        void ApplyPattern(TreePattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        INode Root { get; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
