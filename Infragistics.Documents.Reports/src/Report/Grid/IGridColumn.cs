using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridColumn
    {
        HorizontalMargins Margins { get; set; }
        Width Width { get; set; }
    }
}
