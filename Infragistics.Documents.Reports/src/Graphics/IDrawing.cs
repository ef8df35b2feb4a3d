namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Custom drawing of a background: called with the rectangle to paint after the background
    /// brush has filled it.
    /// </summary>
    public interface IDrawing
    {
        void OnDraw(IGraphics graphics, float left, float top, float width, float height);
    }
}
