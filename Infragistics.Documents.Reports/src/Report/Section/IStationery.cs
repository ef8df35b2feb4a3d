using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System.Collections;
using System;

namespace Infragistics.Documents.Reports.Report.Section
{
    public interface IStationery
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
        Infragistics.Documents.Reports.Report.List.IList AddList(float left, float top);
        Infragistics.Documents.Reports.Report.List.IList AddList(float left, float top, float angle);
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
        bool Repeat { get; set; }
        IShapes Shapes { get; }
    }
}
