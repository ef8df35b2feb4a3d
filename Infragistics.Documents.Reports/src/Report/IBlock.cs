using Infragistics.Documents.Reports.Report.Projection;
using System;

namespace Infragistics.Documents.Reports.Report
{
    internal interface IBlock
    {
        Bounds GetBounds(Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics);
        Infragistics.Documents.Reports.Report.Margins MarginsResolved { get; }
    }
}
