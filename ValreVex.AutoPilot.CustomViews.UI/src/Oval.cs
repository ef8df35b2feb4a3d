/*
 * Draws an oval control by overriding three ShapeBase drawing steps, each based on the rectangle
 * from GetDimensions. It paints a background ellipse in BackColor unless that colour is
 * transparent. It then fills an ellipse when a fill brush exists, and draws an outline with the
 * border pen unless the border style is None.
 */
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI {
	/// <exclude />
	public class OvalData : ShapeBaseData {
	}

	/// <summary>
	/// Oval <see cref="ShapeBase"/>-based control.
	/// </summary>
	[ToolboxBitmap(typeof(Oval), "ToolboxIcons.Oval.ico")]
	[ToolboxName("Oval")]
	public class Oval : ShapeBase {
        #region Protected Overrides

        /// <exclude />
        protected override Size DefaultSize => new Size(150, 100);

        #endregion
        
        /// <summary>
        /// Initializes a new <see cref="Oval"/> instance.
        /// </summary>
        public Oval() {
			// Starting transparent means DrawShape paints no background until a colour is set.
			BackColor = Color.Transparent;
		}

        #region Protected Override Functions

        /// <exclude />
        protected override void DrawShape(Graphics g) {
			if(BackColor != Color.Transparent) {
				using(var brush = new SolidBrush(this.BackColor)) {
					Rectangle rect = GetDimensions();
					g.FillEllipse(brush, rect.X - 1, rect.Y - 1, rect.Width, rect.Height);
				}
			}
		}

        /// <exclude />
        protected override void DrawFill(Graphics g) {
			Brush fillBrush = GetFillBrush();
			if(fillBrush != null) {
				Rectangle rect = GetDimensions();
				// Fills are drawn one pixel up and left of the rectangle at full size, while the
				// border is drawn at the rectangle's origin, one pixel smaller in each dimension.
				g.FillEllipse(fillBrush, rect.X - 1, rect.Y - 1, rect.Width, rect.Height);
				// The brush comes from GetFillBrush and is disposed here after use.
				fillBrush.Dispose();
			}			
		}

        /// <exclude />
        protected override void DrawBorder(Graphics g) {
			if(ShapeBorderStyle == ShapeBorderStyle.None) {
				return;
			}

			Pen borderPen = GetBorderPen();
			if(borderPen != null) {
				Rectangle rect = GetDimensions();
				g.DrawEllipse(borderPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			}
		}

		#endregion
	}
}
