using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IMetafile
    {
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
