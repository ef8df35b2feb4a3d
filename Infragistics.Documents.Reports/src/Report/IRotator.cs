using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IRotator
    {
        Band.IBand AddBand();
        ICanvas AddCanvas();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(String name);
        Flow.IFlow AddFlow();
        IGap AddGap();
        Grid.IGrid AddGrid();
        IImage AddImage(Graphics.Image image);
        List.IList AddList();
        IMetafile AddMetafile(Graphics.Metafile metafile);
        IQuickImage AddQuickImage(Graphics.Image image);
        QuickList.IQuickList AddQuickList();
        QuickTable.IQuickTable AddQuickTable();
        QuickText.IQuickText AddQuickText(String text);
        IRule AddRule();
        ISite AddSite();
        IStretcher AddStretcher();
        Table.ITable AddTable();
        Text.IText AddText();
        Tree.ITree AddTree();
        ContentAlignment Alignment { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        bool Backward { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
