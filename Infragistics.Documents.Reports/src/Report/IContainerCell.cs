using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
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
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IContainerCell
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
        IImage AddImage(Graphics.Image image);
        IIndex AddIndex();
        IList AddList();
        IMetafile AddMetafile(Graphics.Metafile metafile);
        void AddPageBreak();
        IQuickImage AddQuickImage(Graphics.Image image);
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
        ContentAlignment Alignment { get; set; }
        Background Background { get; set; }
        Borders Borders { get; set; }
        int ColSpan { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
    }
}
