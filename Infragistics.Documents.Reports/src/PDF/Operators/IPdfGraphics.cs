using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF.Operators
{
    /// <summary>
    /// The graphics of a PDF page: drawing writes the page's content stream.
    /// </summary>
    public interface IPdfGraphics : IGraphics
    {
        Matrix Transformation { get; }

        void Flush();
    }
}
