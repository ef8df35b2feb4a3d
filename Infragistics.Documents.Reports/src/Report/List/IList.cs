using Infragistics.Documents.Reports.Graphics ;
using Infragistics.Documents.Reports.Report.Projection ;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System;

namespace Infragistics.Documents.Reports.Report.List
{
    public interface IList
    {
        IListItem AddItem();
        void ApplyPattern(ListPattern pattern);
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Bullets Bullets { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        int StartNumber { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
