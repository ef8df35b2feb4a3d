using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IChain
    {
        Band.IBand AddBand();
        ICanvas AddCanvas();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(String name);
        Flow.IFlow AddFlow();
        IGap AddGap();
        Grid.IGrid AddGrid();
        IGroup AddGroup();
        IImage AddImage(Graphics.Image image);
        Index.IIndex AddIndex();
        List.IList AddList();
        IMetafile AddMetafile(Graphics.Metafile metafile);
        IQuickImage AddQuickImage(Graphics.Image image);
        QuickList.IQuickList AddQuickList();
        QuickTable.IQuickTable AddQuickTable();
        QuickText.IQuickText AddQuickText(String text);
        IRule AddRule();
        ISite AddSite();
        IStretcher AddStretcher();
        TOC.ITOC AddTOC();
        Table.ITable AddTable();
        Text.IText AddText();
        Tree.ITree AddTree();
    }
}
