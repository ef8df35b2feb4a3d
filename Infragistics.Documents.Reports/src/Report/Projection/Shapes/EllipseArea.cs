/*
 * Draws an ellipse shape inside its area with its pen and brush, adding the scene's top-left
 * corner in view coordinates to the ellipse's own coordinates. A non-zero angle rotates the
 * drawing about the ellipse's centre.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class EllipseArea : Area
    {
        private Ellipse _ellipse;

        public EllipseArea(Ellipse ellipse)
        {
            this._ellipse = ellipse;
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
            graphics.Pen = this._ellipse.Pen;
            graphics.Brush = this._ellipse.Brush;
            // An unrotated ellipse is drawn and filled directly, without saving state or rotating.
            if (this._ellipse.Angle == 0f)
            {
                graphics.DrawEllipse(originX + this._ellipse.X, originY + this._ellipse.Y, this._ellipse.Width, this._ellipse.Height, PaintMode.DrawAndFill);
                return;
            }
            // The centre is in shape coordinates and gets the same origin offset as X and Y; the
            // save and restore keep the rotation from reaching later drawing.
            Point center = this._ellipse.GetCenter();
            graphics.SaveState();
            graphics.Rotate(originX + center.X, originY + center.Y, this._ellipse.Angle);
            graphics.DrawEllipse(originX + this._ellipse.X, originY + this._ellipse.Y, this._ellipse.Width, this._ellipse.Height, PaintMode.DrawAndFill);
            graphics.RestoreState();
        }
    }
}
