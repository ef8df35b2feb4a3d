/*
 * Paints a rectangle shape into the scene, offsetting its X and Y by the area's view origin plus
 * the scene's top-left corner. The pen and brush are set before any drawing call. A non-zero angle
 * brackets the drawing between SaveState and RestoreState, so the rotation applies only to this
 * rectangle.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;
    using Rectangle = Infragistics.Documents.Reports.Report.Shapes.Rectangle;

    /// <summary>
    /// Draws a filled and stroked rectangle, with rounded corners when Radius is non-zero,
    /// optionally rotated.
    /// </summary>
    internal class RectangleArea : Area
    {
        private Rectangle _rectangle;

        public RectangleArea(Rectangle rectangle)
        {
            this._rectangle = rectangle;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            // A zero or negative area size skips drawing entirely, so pen and brush are not set
            // either.
            if ((base._width <= 0f) || (base._height <= 0f))
            {
                return;
            }
            // Origin example: a view point of (10, 20) with the scene at (5, 5) gives (15, 25), to
            // which the rectangle's X and Y are added.
            Point point = base.ClientToView(0f, 0f);
            float originX = point.X + base._scene.Left;
            float originY = point.Y + base._scene.Top;
            graphics.Pen = this._rectangle.Pen;
            graphics.Brush = this._rectangle.Brush;
            // The angle is compared exactly, so only an angle of exactly zero takes the unrotated
            // path.
            if (this._rectangle.Angle == 0f)
            {
                // DrawRoundedRect takes the corner diameter, so a radius of 5 passes 10 for both
                // axes.
                float diameter = this._rectangle.Radius * 2f;
                // Zero radius means square corners.
                if (diameter == 0f)
                {
                    graphics.DrawRectangle(originX + this._rectangle.X, originY + this._rectangle.Y, this._rectangle.Width, this._rectangle.Height, PaintMode.DrawAndFill);
                    return;
                }
                graphics.DrawRoundedRect(originX + this._rectangle.X, originY + this._rectangle.Y, this._rectangle.Width, this._rectangle.Height, diameter, diameter, PaintMode.DrawAndFill);
                return;
            }
            // Rotation pivots on the rectangle's centre; the same radius rule applies inside the
            // rotated state.
            Point center = this._rectangle.GetCenter();
            graphics.SaveState();
            // The pivot is shifted by the same origin as the corners, so the centre and the
            // rectangle share one coordinate space.
            graphics.Rotate(originX + center.X, originY + center.Y, this._rectangle.Angle);
            float rotatedDiameter = this._rectangle.Radius * 2f;
            if (rotatedDiameter == 0f)
            {
                graphics.DrawRectangle(originX + this._rectangle.X, originY + this._rectangle.Y, this._rectangle.Width, this._rectangle.Height, PaintMode.DrawAndFill);
            }
            else
            {
                graphics.DrawRoundedRect(originX + this._rectangle.X, originY + this._rectangle.Y, this._rectangle.Width, this._rectangle.Height, rotatedDiameter, rotatedDiameter, PaintMode.DrawAndFill);
            }
            // Pairs with SaveState so the rotation ends with this rectangle.
            graphics.RestoreState();
        }
    }
}
