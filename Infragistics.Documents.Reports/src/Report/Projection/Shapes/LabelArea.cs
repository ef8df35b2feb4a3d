/*
 * Draws a label's text inside its area with the label's font and brush, placing it at the label's
 * X and Y plus the scene's top-left corner in view coordinates, and rotating it when the label has
 * a non-zero angle.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Shapes;

    internal class LabelArea : Area
    {
        private Label _label;

        public LabelArea(Label label)
        {
            this._label = label;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            // Null or empty text draws nothing, just as a zero-size area does.
            if (((base._width <= 0f) || (base._height <= 0f)) || string.IsNullOrEmpty(this._label.Text))
            {
                return;
            }
            Point point = base.ClientToView(0f, 0f);
            float originX = point.X + base._scene.Left;
            float originY = point.Y + base._scene.Top;
            graphics.Font = this._label.Font;
            graphics.Brush = this._label.Brush;
            if (this._label.Angle == 0f)
            {
                graphics.DrawString(originX + this._label.X, originY + this._label.Y, this._label.Text);
                return;
            }
            graphics.SaveState();
            // The rotation pivots on the text's anchor point at (X, Y), not on a centre, so the
            // string turns about its starting position; the save and restore keep the rotation
            // local to this label.
            graphics.Rotate(originX + this._label.X, originY + this._label.Y, this._label.Angle);
            graphics.DrawString(originX + this._label.X, originY + this._label.Y, this._label.Text);
            graphics.RestoreState();
        }
    }
}
