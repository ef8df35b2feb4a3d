/*
 * Draws a rectangle shape in three passes, which ShapeBase.OnPaint calls in order: background,
 * fill, then border. Each pass is placed from GetDimensions.
 */
using System.Drawing;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(StandardRectangle), "ToolboxIcons.StandardRectangle.ico")]
    [ToolboxName("Rectangle")]
    public class StandardRectangle : ShapeBase
    {
        /// <summary>
        /// Draws the shape.
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawShape(Graphics g)
        {
            // No background is painted when BackColor is Color.Transparent. A zero-alpha color
            // built with FromArgb is not equal to it, so such a color still takes this branch.
            if (this.BackColor != Color.Transparent)
            {
                using (Brush b = new SolidBrush(this.BackColor))
                {
                    Rectangle dimensions = GetDimensions();
                    // With BorderSize 4 on a 100 x 100 control, GetDimensions gives (2, 2, 96,
                    // 96), so the background covers (1, 1, 96, 96).
                    g.FillRectangle(b, dimensions.X - 1, dimensions.Y - 1, dimensions.Width, dimensions.Height);
                }
            }
        }

        /// <summary>
        /// Fills the interior of the rectangle.
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawFill(Graphics g)
        {
            Brush b = this.GetFillBrush();

            if (b != null)
            {
                Rectangle dimensions = GetDimensions();
                // The fill is two pixels wider and taller than the background; in the same example
                // it covers (1, 1, 98, 98).
                g.FillRectangle(b, dimensions.X - 1, dimensions.Y - 1, dimensions.Width + 2, dimensions.Height + 2);
                b.Dispose();
            }
        }

        /// <summary>
        /// Draws the border of the shape.
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawBorder(Graphics g)
        {
            if (this.ShapeBorderStyle == ShapeBorderStyle.None)
                return;

            Pen p = GetBorderPen();
            if (p != null)
            {
                Rectangle dimensions = GetDimensions();
                // In that example, the pen of width BorderSize is centred on the (2, 2, 96, 96)
                // outline.
                g.DrawRectangle(p, dimensions.X, dimensions.Y, dimensions.Width, dimensions.Height);
                p.Dispose();
            }
        }
    }
}
