using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.IO.XML;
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
using System.IO;
using System.Xml;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IContainer
    {
        IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(string name);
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
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        string Name { get; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
