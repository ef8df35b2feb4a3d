/*
 * Draws an arc shape inside its area, adding the scene's top-left corner in view coordinates to
 * the arc's own coordinates. A non-zero angle rotates the drawing about the arc's centre.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class ArcArea : Area
    {
        private Arc _arc;

        public ArcArea(Arc arc)
        {
            this._arc = arc;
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
            // Only the pen is set and the arc uses PaintMode.Draw, so no brush or fill is
            // involved.
            graphics.Pen = this._arc.Pen;
            // An unrotated arc skips the state save and the rotation.
            if (this._arc.Angle == 0f)
            {
                graphics.DrawArc(originX + this._arc.X, originY + this._arc.Y, this._arc.Width, this._arc.Height, this._arc.StartAngle, this._arc.EndAngle, PaintMode.Draw);
                return;
            }
            // The centre is in shape coordinates, so it gets the same origin offset as X and Y;
            // the save and restore keep the rotation from reaching later drawing.
            Point center = this._arc.GetCenter();
            graphics.SaveState();
            graphics.Rotate(originX + center.X, originY + center.Y, this._arc.Angle);
            graphics.DrawArc(originX + this._arc.X, originY + this._arc.Y, this._arc.Width, this._arc.Height, this._arc.StartAngle, this._arc.EndAngle, PaintMode.Draw);
            graphics.RestoreState();
        }
    }
}
