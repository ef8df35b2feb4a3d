/*
 * Draws a pie shape inside its area with its pen and brush, adding the scene's top-left corner in
 * view coordinates to the pie's coordinates and passing its start and end angles through. A
 * non-zero angle rotates the drawing about the pie's centre.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class PieArea : Area
    {
        private Pie _pie;

        public PieArea(Pie pie)
        {
            this._pie = pie;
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
            graphics.Pen = this._pie.Pen;
            graphics.Brush = this._pie.Brush;
            // An unrotated pie is drawn and filled directly, without saving state or rotating.
            if (this._pie.Angle == 0f)
            {
                graphics.DrawPie(originX + this._pie.X, originY + this._pie.Y, this._pie.Width, this._pie.Height, this._pie.StartAngle, this._pie.EndAngle, PaintMode.DrawAndFill);
                return;
            }
            // The centre is in shape coordinates and gets the same origin offset as X and Y; the
            // save and restore keep the rotation from reaching later drawing.
            Point center = this._pie.GetCenter();
            graphics.SaveState();
            graphics.Rotate(originX + center.X, originY + center.Y, this._pie.Angle);
            graphics.DrawPie(originX + this._pie.X, originY + this._pie.Y, this._pie.Width, this._pie.Height, this._pie.StartAngle, this._pie.EndAngle, PaintMode.DrawAndFill);
            graphics.RestoreState();
        }
    }
}
