using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Projection.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using System;

namespace Infragistics.Documents.Reports.Report.List
{
    public interface IListItem
    {
        IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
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
        IRule AddRule();
        ISite AddSite();
        IStretcher AddStretcher();
        ITOC AddTOC();
        ITable AddTable();
        IText AddText();
        ITree AddTree();
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
    }
}
