using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Projection.Index;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text;
using System.Collections.Generic;
using System.Drawing;
using System;

namespace Infragistics.Documents.Reports.Report.Index
{
    public interface IIndex
    {
        IIndexLevel AddLevel();
        IAlphabet Alphabet { get; }
    }
}
