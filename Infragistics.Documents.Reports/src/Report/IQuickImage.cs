using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.Report
{
    public interface IQuickImage
    {
        float Alpha { get; set; }
        Infragistics.Documents.Reports.Report.Margins Margins { get; set; }
        void SetTransparentColor(string value);
        bool Stretch { get; set; }
    }
}
