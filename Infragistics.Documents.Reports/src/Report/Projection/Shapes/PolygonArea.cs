/*
 * Draws a polygon shape inside its area, filled with its brush and outlined with its pen, after
 * moving every point by the scene's top-left corner in view coordinates.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class PolygonArea : Area
    {
        private Polygon _polygon;

        public PolygonArea(Polygon polygon)
        {
            this._polygon = polygon;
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
            // Points are copied into a new array with the origin added, so the polygon's own
            // points stay unchanged; with origin (100, 50), the point (2, 3) becomes (102, 53).
            int length = this._polygon.Points.Length;
            Point[] points = new Point[length];
            for (int i = 0; i < length; i += 1)
            {
                Point point2 = this._polygon.Points[i];
                points[i] = new Point(originX + point2.X, originY + point2.Y);
            }
            graphics.Pen = this._polygon.Pen;
            graphics.Brush = this._polygon.Brush;
            graphics.DrawPolygon(points, PaintMode.DrawAndFill);
        }
    }
}
