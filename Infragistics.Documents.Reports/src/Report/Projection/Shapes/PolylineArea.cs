/*
 * Draws a polyline shape inside its area as connected, open line segments with the shape's pen,
 * after moving every point by the scene's top-left corner in view coordinates.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class PolylineArea : Area
    {
        private Polyline _polyline;

        public PolylineArea(Polyline polyline)
        {
            this._polyline = polyline;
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
            // Points are copied into a new array with the origin added, so the polyline's own
            // points stay unchanged; no brush is set because nothing is filled.
            int length = this._polyline.Points.Length;
            Point[] points = new Point[length];
            for (int i = 0; i < length; i += 1)
            {
                Point point2 = this._polyline.Points[i];
                points[i] = new Point(originX + point2.X, originY + point2.Y);
            }
            graphics.Pen = this._polyline.Pen;
            graphics.DrawLines(points);
        }
    }
}
