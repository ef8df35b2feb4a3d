/*
 * Draws a dashed one-pixel outline around the edges of a transparent control. Two brushes are
 * built once for all instances from a six-pixel pattern. The horizontal brush paints the top and
 * bottom edges, and a rotated copy paints the left and right edges.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Represents a selecting area marker.
    /// </summary>
    public class SelectingAreaControl : TransparentControl
    {
        private static Brush s_brushX;
        private static Brush s_brushY;

        /// <summary>
        /// Initializes static members of the <see cref="SelectingAreaControl"/> class.
        /// </summary>
        static SelectingAreaControl()
        {
            // Three black pixels followed by three transparent pixels tile into a 3-on, 3-off
            // dash.
            using (Bitmap bitmap = new Bitmap(6, 1))
            {
                bitmap.SetPixel(0, 0, Color.Black);
                bitmap.SetPixel(1, 0, Color.Black);
                bitmap.SetPixel(2, 0, Color.Black);
                bitmap.SetPixel(3, 0, Color.Transparent);
                bitmap.SetPixel(4, 0, Color.Transparent);
                bitmap.SetPixel(5, 0, Color.Transparent);

                s_brushX = new TextureBrush(bitmap);
                // The horizontal brush is created first; the strip is then rotated to 1x6 so the
                // same dash runs vertically.
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                s_brushY = new TextureBrush(bitmap);
            }
        }
        
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {            
            using (Pen penX = new Pen(s_brushX, 1f))
            {
                // Width - 1 and Height - 1 put the lines on the last visible column and row.
                e.Graphics.DrawLine(penX, 0, 0, this.Width - 1, 0);
                e.Graphics.DrawLine(penX, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            }

            using (Pen penY = new Pen(s_brushY, 1f))
            {
                e.Graphics.DrawLine(penY, 0, 0, 0, this.Height - 1);
                e.Graphics.DrawLine(penY, this.Width - 1, 0, this.Width - 1, this.Height - 1);
            }
        }
    }
}
