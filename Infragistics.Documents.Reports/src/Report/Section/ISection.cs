using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using System.Collections.Generic;
using System.Collections;
using System;

namespace Infragistics.Documents.Reports.Report.Section
{
    public interface ISection
    {
        Infragistics.Documents.Reports.Report.Band.IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(string name);
        IDecoration AddDecoration();
        Infragistics.Documents.Reports.Report.Flow.IFlow AddFlow();
        ISectionFooter AddFooter();
        IGap AddGap();
        Infragistics.Documents.Reports.Report.Grid.IGrid AddGrid();
        IGroup AddGroup();
        ISectionHeader AddHeader();
        IImage AddImage(Graphics.Image image);
        Infragistics.Documents.Reports.Report.Index.IIndex AddIndex();
        Infragistics.Documents.Reports.Report.List.IList AddList();
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile);
        ISectionPage AddPage();
        ISectionPage AddPage(PageSize size);
        ISectionPage AddPage(float width, float height);
        void AddPageBreak();
        IQuickImage AddQuickImage(Graphics.Image image);
        Infragistics.Documents.Reports.Report.QuickList.IQuickList AddQuickList();
        Infragistics.Documents.Reports.Report.QuickTable.IQuickTable AddQuickTable();
        Infragistics.Documents.Reports.Report.QuickText.IQuickText AddQuickText(string text);
        IRotator AddRotator();
        IRule AddRule();
        Infragistics.Documents.Reports.Report.Segment.ISegment AddSegment();
        ISite AddSite();
        IStationery AddStationery();
        IStretcher AddStretcher();
        Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC();
        Infragistics.Documents.Reports.Report.Table.ITable AddTable();
        Infragistics.Documents.Reports.Report.Text.IText AddText();
        Infragistics.Documents.Reports.Report.Tree.ITree AddTree();
        bool Flip { get; set; }
        SectionLineNumbering LineNumbering { get; set; }
        ContentAlignment PageAlignment { get; set; }
        Background PageBackground { get; set; }
        Borders PageBorders { get; set; }
        Margins PageMargins { get; set; }
        PageNumbering PageNumbering { get; set; }
        PageOrientation PageOrientation { get; set; }
        Paddings PagePaddings { get; set; }
        PageSize PageSize { get; set; }
    }
}
