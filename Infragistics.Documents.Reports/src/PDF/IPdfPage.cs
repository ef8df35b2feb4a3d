using Array = Infragistics.Documents.Reports.PDF.Atoms.Array;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.PDF.Operators;
using Infragistics.Documents.Reports.Utils;
using Rectangle = Infragistics.Documents.Reports.PDF.Atoms.Rectangle;
using System;

namespace Infragistics.Documents.Reports.PDF
{
    public interface IPdfPage
    {
        IPdfGraphics Graphics { get; }
    }
}
