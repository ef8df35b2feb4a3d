using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report;
using System;

namespace Infragistics.Documents.Reports.Report.QuickList
{
    public interface IQuickList
    {
        IQuickListItem AddItem(string text);
        Brush Brush { get; set; }
        Font Font { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        bool Numbered { get; set; }
    }
}
