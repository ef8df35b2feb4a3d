/*
 * Draws a straight line shape with its pen inside the area, offsetting both end points by the
 * scene's top-left corner in view coordinates.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class LineArea : Area
    {
        private Line _line;

        public LineArea(Line line)
        {
            this._line = line;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            if ((base._width <= 0f) || (base._height <= 0f))
            {
                return;
            }
            Point point = base.ClientToView(0f, 0f);
            float originX = point.X + base._scene.Left;
            float originY = point.Y + base._scene.Top;
            graphics.Pen = this._line.Pen;
            // Both end points get the same origin offset: with origin (100, 50), a line from (0,
            // 0) to (10, 20) is drawn from (100, 50) to (110, 70).
            graphics.DrawLine(originX + this._line.X1, originY + this._line.Y1, originX + this._line.X2, originY + this._line.Y2);
        }
    }
}
