using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.Segment
{
    public interface ISegmentFooter
    {
        Band.IBand AddBand();
        ICanvas AddCanvas();
        IContainer AddContainer(String name);
        Flow.IFlow AddFlow();
        IGap AddGap();
        Grid.IGrid AddGrid();
        IGroup AddGroup();
        IImage AddImage(Graphics.Image image);
        List.IList AddList();
        IMetafile AddMetafile(Graphics.Metafile metafile);
        IQuickImage AddQuickImage(Graphics.Image image);
        QuickList.IQuickList AddQuickList();
        QuickTable.IQuickTable AddQuickTable();
        QuickText.IQuickText AddQuickText(String text);
        IRotator AddRotator();
        IRule AddRule();
        ISite AddSite();
        Table.ITable AddTable();
        Text.IText AddText();
        Tree.ITree AddTree();
        ContentAlignment Alignment { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        Layout Layout { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        bool Repeat { get; set; }
    }
}
