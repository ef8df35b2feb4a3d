using Infragistics.Documents.Reports.Graphics;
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
using Infragistics.Documents.Reports.Utils;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Security;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface ICondition
    {
        IBand AddBand();
        ICanvas AddCanvas();
        IChain AddChain();
        ICondition AddCondition(IContainer container, bool fit);
        IContainer AddContainer(string name);
        IFlow AddFlow();
        IGap AddGap();
        Infragistics.Documents.Reports.Report.Grid.IGrid AddGrid();
        IGroup AddGroup();
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image);
        IIndex AddIndex();
        IList AddList();
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile);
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
    }
}
