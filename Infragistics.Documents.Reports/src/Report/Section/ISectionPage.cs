using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.Section
{
    public interface ISectionPage
    {
        IBand AddBand(float left, float top);
        IBand AddBand(float left, float top, float angle);
        ICanvas AddCanvas(float left, float top);
        ICanvas AddCanvas(float left, float top, float angle);
        IFlow AddFlow(float left, float top);
        IFlow AddFlow(float left, float top, float angle);
        IGrid AddGrid(float left, float top);
        IGrid AddGrid(float left, float top, float angle);
        IGroup AddGroup(float left, float top);
        IGroup AddGroup(float left, float top, float angle);
        IImage AddImage(Graphics.Image image, float left, float top);
        IImage AddImage(Graphics.Image image, float left, float top, float angle);
        IList AddList(float left, float top);
        IList AddList(float left, float top, float angle);
        IMetafile AddMetafile(Graphics.Metafile metafile, float left, float top);
        IMetafile AddMetafile(Graphics.Metafile metafile, float left, float top, float angle);
        IRule AddRule(float left, float top);
        IRule AddRule(float left, float top, float angle);
        ISite AddSite(float left, float top);
        ISite AddSite(float left, float top, float angle);
        ITable AddTable(float left, float top);
        ITable AddTable(float left, float top, float angle);
        IText AddText(float left, float top);
        IText AddText(float left, float top, float angle);
        ITree AddTree(float left, float top);
        ITree AddTree(float left, float top, float angle);
        Background Background { get; set; }
        bool Blank { get; set; }
        Borders Borders { get; set; }
        float Height { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        IShapes Shapes { get; }
        float Width { get; set; }
    }
}
