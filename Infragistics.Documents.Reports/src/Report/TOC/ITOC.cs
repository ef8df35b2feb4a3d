using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Text;
using System;

namespace Infragistics.Documents.Reports.Report.TOC
{
    public interface ITOC
    {
        ILevel AddLevel();
    }
}
