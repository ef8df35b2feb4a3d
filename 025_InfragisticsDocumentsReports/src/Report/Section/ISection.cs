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
        ContentAlignment PageAlignment { get; set; }
        Background PageBackground { get; set; }
        Borders PageBorders { get; set; }
        Margins PageMargins { get; set; }
        Paddings PagePaddings { get; set; }
        PageSize PageSize { get; set; }
    }
}
