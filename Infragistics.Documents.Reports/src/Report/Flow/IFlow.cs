using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.Flow
{
    public interface IFlow
    {
        IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        IFlowColumn AddColumn();
        void AddColumnBreak();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(string name);
        void AddDummy();
        IFlow AddFlow();
        IGap AddGap();
        IGrid AddGrid();
        IGroup AddGroup();
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image);
        IIndex AddIndex();
        IList AddList();
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile);
        void AddPageBreak();
        IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image);
        IQuickList AddQuickList();
        IQuickTable AddQuickTable();
        IQuickText AddQuickText(string text);
        IRotator AddRotator();
        void AddRowBreak();
        IRule AddRule();
        ISite AddSite();
        IStretcher AddStretcher();
        ITOC AddTOC();
        ITable AddTable();
        IText AddText();
        ITree AddTree();
        ContentAlignment Alignment { get; set; }
        void ApplyPattern(FlowPattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
