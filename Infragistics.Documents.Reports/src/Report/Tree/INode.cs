using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Tree;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report.Tree
{
    public interface INode
    {
        INode AddNode();
        ICaption Caption { get; }
        float Indent { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        Lines Lines { get; set; }
    }
}
