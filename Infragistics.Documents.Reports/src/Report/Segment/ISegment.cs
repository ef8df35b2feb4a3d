using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.Segment
{
    public interface ISegment
    {
        Band.IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(String name);
        void AddDummy();
        Flow.IFlow AddFlow();
        ISegmentFooter AddFooter();
        IGap AddGap();
        Grid.IGrid AddGrid();
        IGroup AddGroup();
        ISegmentHeader AddHeader();
        IImage AddImage(Graphics.Image image);
        Index.IIndex AddIndex();
        List.IList AddList();
        IMetafile AddMetafile(Graphics.Metafile metafile);
        void AddPageBreak();
        IQuickImage AddQuickImage(Graphics.Image image);
        QuickList.IQuickList AddQuickList();
        QuickTable.IQuickTable AddQuickTable();
        QuickText.IQuickText AddQuickText(String text);
        IRotator AddRotator();
        IRule AddRule();
        ISegment AddSegment();
        ISite AddSite();
        IStretcher AddStretcher();
        TOC.ITOC AddTOC();
        Table.ITable AddTable();
        Text.IText AddText();
        Tree.ITree AddTree();
        ContentAlignment Alignment { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        bool Stretch { get; set; }
    }
}
