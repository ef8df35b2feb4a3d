using Infragistics.Documents.Reports.Graphics;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public interface ITableCell
    {
        Infragistics.Documents.Reports.Report.Band.IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(string name);
        void AddDummy();
        Infragistics.Documents.Reports.Report.Flow.IFlow AddFlow();
        IGap AddGap();
        Infragistics.Documents.Reports.Report.Grid.IGrid AddGrid();
        IGroup AddGroup();
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image);
        Infragistics.Documents.Reports.Report.Index.IIndex AddIndex();
        Infragistics.Documents.Reports.Report.List.IList AddList();
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile);
        void AddPageBreak();
        IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image);
        Infragistics.Documents.Reports.Report.QuickList.IQuickList AddQuickList();
        Infragistics.Documents.Reports.Report.QuickTable.IQuickTable AddQuickTable();
        Infragistics.Documents.Reports.Report.QuickText.IQuickText AddQuickText(string text);
        IRotator AddRotator();
        IRule AddRule();
        ISite AddSite();
        IStretcher AddStretcher();
        Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC();
        ITable AddTable();
        Infragistics.Documents.Reports.Report.Text.IText AddText();
        Infragistics.Documents.Reports.Report.Tree.ITree AddTree();
        ContentAlignment Alignment { get; set; }
        Background Background { get; set; }
        Borders Borders { get; set; }
        Height Height { get; set; }
        HorizontalMargins Margins { get; set; }
        Paddings Paddings { get; set; }
        Width Width { get; set; }
    }
}
