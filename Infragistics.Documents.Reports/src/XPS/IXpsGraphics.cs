using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
    /// <summary>
    /// The graphics of an XPS page: drawing writes the page's fixed-page markup.
    /// </summary>
    public interface IXpsGraphics : IGraphics
    {
        void Flush();
    }
}
