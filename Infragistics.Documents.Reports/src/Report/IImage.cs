using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IImage
    {
        float Alpha { get; set; }
        Infragistics.Documents.Reports.Report.Background Background { get; set; }
        Infragistics.Documents.Reports.Report.Borders Borders { get; set; }
        Infragistics.Documents.Reports.Report.Height Height { get; set; }
        bool KeepRatio { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        Infragistics.Documents.Reports.Report.Paddings Paddings { get; set; }
        void SetTransparentColor(Color color);
        void SetTransparentColor(string color);
        Infragistics.Documents.Reports.Report.Width Width { get; set; }
    }
}
