using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class ArrowLedData : LedBaseData
	{
		public ArrowStyle ArrowStyle
		{
			get; set;
		}
	}


	/// <summary>
	/// Represents a Light Emitting Diode (LED) indicator  that can be
	/// shaped like an arrow with: rectangular, square, triangular, or
	/// circular faceplate, surround, and border.
	/// </summary>
	[ToolboxBitmap(typeof(ArrowLed), 
		"ToolboxIcons.ArrowLed.ico")]
	[ValreVex.Core.UI.Design.ToolboxName("Arrow LED")]
	public class ArrowLed : LedBase
	{
		/// <summary>
		/// Head length and body thickness are each a third of the control's extent along the
		/// relevant axis, before the offset is subtracted.
		/// </summary>
		private const float HeadRatio = 0.33f;
		private const float BodyRatio = 0.33f;

		private ArrowStyle m_arrowStyle;

		/// <summary>
		/// Initializes a new instance of the ArrowLed control.
		/// </summary>
		public ArrowLed() : base() {
			// Goes through the property setter, so construction also invalidates the control.
			ResetArrowStyle();
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override Size DefaultSize {
			get {
				return new Size(24, 24);
			}
		}

		/// <summary>
		/// Gets or sets the style of arrow drawn by the LED.
		/// </summary>
		[Category("LED")]
		[Description("The type of arrow drawn by the control.")]
		[DisplayName("Arrow Style")]
		public ArrowStyle ArrowStyle {
			get { return m_arrowStyle; }
			set {
				m_arrowStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the default value for the ArrowStyle property.
		/// </summary>
		/// <returns>
		/// The default ArrowStyle.
		/// </returns>
		public virtual ArrowStyle GetDefaultArrowStyle() {
			return ArrowStyle.Right;
		}

		/// <summary>
		/// Resets the arrow style to its default value.
		/// </summary>
		public virtual void ResetArrowStyle() {
			ArrowStyle = GetDefaultArrowStyle();
		}

		/// <summary>
		/// Determines whether the arrow style differs from the default value.
		/// </summary>
		/// <returns>
		/// True if the arrow style differs from the default value; else false.
		/// </returns>
		public virtual bool ShouldSerializeArrowStyle() {
			// Lets the designer skip writing ArrowStyle when it is still Right.
			return !ArrowStyle.Equals(GetDefaultArrowStyle());
		}

		#region Render

		/// <summary>
		/// Overrides the OnPaint method to provide custom painting of the LED.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			//Draw LED
			DrawLed(e.Graphics);

			//Draw border
			DrawBorder(e.Graphics);
		}

		/// <summary>
		/// Draws the LED.
		/// </summary>
		/// <param name="g">The graphics state.</param>
		protected void DrawLed(Graphics g) {
			Color ledColor;

			//Determine the LED color
			ledColor = (Value ? OnColor : OffColor);

			//Draw the LED
			using (SolidBrush b = new SolidBrush(AdjustColor(ledColor))) {
				// The fill is inset by the base border margin so the surround drawn afterwards
				// does not cover the filled arrow.
				int bm = base.BorderMargin;
				g.FillPolygon(b, getArrow(bm));
			}
		}

		/// <summary>
		/// Draws the border (surround).
		/// </summary>
		/// <param name="g">The graphics state.</param>
		protected override void DrawBorder(Graphics g) {

			// Flat borders
			switch (BorderStyle) {
				case CVBorderStyle.FixedSingle:
					// A flat border traces the arrow one pixel in from the edge, matching the
					// outer ring of the 3D border.
					g.DrawPolygon(SystemPens.WindowFrame, getArrow(1));
					return;
				case CVBorderStyle.Fixed3D:
				case CVBorderStyle.Fixed3DBeveled:
					break;
				default:
					return;
			}

			// Two nested outlines give the 3D effect: ring 1 is one pixel in, ring 2 is two pixels
			// in. Beveled swaps light and dark so the lamp looks raised rather than sunk.
			Pen down1;
			Pen down2;
			Pen up1;
			Pen up2;
			if (BorderStyle == CVBorderStyle.Fixed3DBeveled) {
				down1 = SystemPens.ControlLightLight;
				down2 = SystemPens.ControlLight;
				up1 = SystemPens.ControlDarkDark;
				up2 = SystemPens.ControlDark;
			}
			else {
				down1 = SystemPens.ControlDark;
				down2 = SystemPens.ControlDarkDark;
				up1 = SystemPens.ControlLightLight;
				up2 = SystemPens.ControlLight;
			}

			Point[] ap2Pt = getArrow(2);
			Point[] ap1Pt = getArrow(1);
			// Each edge gets a light or dark pen by which way it faces, so the light seems to come
			// from one fixed corner. The edge order follows getArrow's points: tip, one head barb,
			// body corners, other barb, back to the tip.
			switch (ArrowStyle) {
				case ArrowStyle.Up:
					g.DrawLine(down1, ap1Pt[0], ap1Pt[1]);
					g.DrawLine(up1, ap1Pt[1], ap1Pt[2]);
					g.DrawLine(up1, ap1Pt[2], ap1Pt[3]);
					g.DrawLine(up1, ap1Pt[3], ap1Pt[4]);
					g.DrawLine(down1, ap1Pt[4], ap1Pt[5]);
					g.DrawLine(up1, ap1Pt[5], ap1Pt[6]);
					g.DrawLine(down1, ap1Pt[6], ap1Pt[0]);

					g.DrawLine(down2, ap2Pt[0], ap2Pt[1]);
					g.DrawLine(up2, ap2Pt[1], ap2Pt[2]);
					g.DrawLine(up2, ap2Pt[2], ap2Pt[3]);
					g.DrawLine(up2, ap2Pt[3], ap2Pt[4]);
					g.DrawLine(down2, ap2Pt[4], ap2Pt[5]);
					g.DrawLine(up2, ap2Pt[5], ap2Pt[6]);
					g.DrawLine(down2, ap2Pt[6], ap2Pt[0]);
					break;
				case ArrowStyle.Down:
					g.DrawLine(up1, ap1Pt[0], ap1Pt[1]);
					g.DrawLine(down1, ap1Pt[1], ap1Pt[2]);
					g.DrawLine(up1, ap1Pt[2], ap1Pt[3]);
					g.DrawLine(down1, ap1Pt[3], ap1Pt[4]);
					g.DrawLine(down1, ap1Pt[4], ap1Pt[5]);
					g.DrawLine(down1, ap1Pt[5], ap1Pt[6]);
					g.DrawLine(down1, ap1Pt[6], ap1Pt[0]);

					g.DrawLine(up2, ap2Pt[0], ap2Pt[1]);
					g.DrawLine(down2, ap2Pt[1], ap2Pt[2]);
					g.DrawLine(up2, ap2Pt[2], ap2Pt[3]);
					g.DrawLine(down2, ap2Pt[3], ap2Pt[4]);
					g.DrawLine(down2, ap2Pt[4], ap2Pt[5]);
					g.DrawLine(down2, ap2Pt[5], ap2Pt[6]);
					g.DrawLine(down2, ap2Pt[6], ap2Pt[0]);
					break;
				case ArrowStyle.Left:
					g.DrawLine(up1, ap1Pt[0], ap1Pt[1]);
					g.DrawLine(up1, ap1Pt[1], ap1Pt[2]);
					g.DrawLine(up1, ap1Pt[2], ap1Pt[3]);
					g.DrawLine(up1, ap1Pt[3], ap1Pt[4]);
					g.DrawLine(down1, ap1Pt[4], ap1Pt[5]);
					g.DrawLine(up1, ap1Pt[5], ap1Pt[6]);
					g.DrawLine(down1, ap1Pt[6], ap1Pt[0]);

					g.DrawLine(down2, ap2Pt[0], ap2Pt[1]);
					g.DrawLine(down2, ap2Pt[1], ap2Pt[2]);
					g.DrawLine(down2, ap2Pt[2], ap2Pt[3]);
					g.DrawLine(down2, ap2Pt[3], ap2Pt[4]);
					g.DrawLine(up2, ap2Pt[4], ap2Pt[5]);
					g.DrawLine(down2, ap2Pt[5], ap2Pt[6]);
					g.DrawLine(up2, ap2Pt[6], ap2Pt[0]);
					break;
				case ArrowStyle.Right:
					g.DrawLine(up1, ap1Pt[0], ap1Pt[1]);
					g.DrawLine(down1, ap1Pt[1], ap1Pt[2]);
					g.DrawLine(up1, ap1Pt[2], ap1Pt[3]);
					g.DrawLine(down1, ap1Pt[3], ap1Pt[4]);
					g.DrawLine(down1, ap1Pt[4], ap1Pt[5]);
					g.DrawLine(down1, ap1Pt[5], ap1Pt[6]);
					g.DrawLine(down1, ap1Pt[6], ap1Pt[0]);

					g.DrawLine(down2, ap2Pt[0], ap2Pt[1]);
					g.DrawLine(up2, ap2Pt[1], ap2Pt[2]);
					g.DrawLine(down2, ap2Pt[2], ap2Pt[3]);
					g.DrawLine(up2, ap2Pt[3], ap2Pt[4]);
					g.DrawLine(up2, ap2Pt[4], ap2Pt[5]);
					g.DrawLine(up2, ap2Pt[5], ap2Pt[6]);
					g.DrawLine(up2, ap2Pt[6], ap2Pt[0]);
					break;
			}

		}

		/// <summary>
		/// Gets the points of the arrow.
		/// </summary>
		/// <param name="offset">The offset from the edge of the rectangle
		/// in which the arrow is being drawn.</param>
		/// <returns>An array of 7 points representing the arrow.</returns>
		Point[] getArrow(int offset) {
			// Points run tip, head barb, head/body join, body tail corner, other body tail corner,
			// head/body join, other head barb. Both borders index this order, so it must not
			// change.
			Point[] ap = new Point[7];

			int headLength = 0;
			int bodyHalf = 0;
			int p1 = 0;
			int p2 = 0;
			int p3 = 0;
			int p4 = 0;
			int p6 = 0;
			int p7 = 0;
			int p8 = 0;
			int p9 = 0;

			//Determine the length of the head
			if (ArrowStyle == ArrowStyle.Left || ArrowStyle == ArrowStyle.Right) {
				// Example: a Right arrow at 24x24 with offset 1 gives headLength = (int)(7.92 - 2)
				// = 5 and bodyHalf = 5. Despite its name, bodyHalf is the full body thickness.
				headLength = (int)(Width * HeadRatio - offset * 2);
				bodyHalf = (int)(Height * BodyRatio - offset * 2);
			}
			else {
				headLength = (int)(Height * HeadRatio - offset * 2);
				bodyHalf = (int)(Width * BodyRatio - offset * 2);
			}

			//Make calculations
			if (ArrowStyle == ArrowStyle.Left ||
				ArrowStyle == ArrowStyle.Right) {
				if (ArrowStyle == ArrowStyle.Left) {
					p4 = Width - offset;
					p1 = offset;
					p2 = p1 + headLength;
				}
				else {
					// For Right the tip is at the far edge and the head extends back toward the
					// tail, so p2 is taken from p1.
					p4 = offset;
					p1 = Width - offset;
					p2 = p1 - headLength;
				}
				p7 = offset;
				// The body is centred across the arrow: with Height 24 and bodyHalf 5, p6 = 9 and
				// p8 = 14. The tip sits at the midline, p9 = 12.
				p6 = (Height - bodyHalf) / 2;
				p9 = Height / 2;
				p8 = p6 + bodyHalf;
				p3 = Height - offset;

				ap[0] = new Point(p1, p9); //Point
				ap[1] = new Point(p2, p3);
				ap[2] = new Point(p2, p8);
				ap[3] = new Point(p4, p8);
				ap[4] = new Point(p4, p6);
				ap[5] = new Point(p2, p6);
				ap[6] = new Point(p2, p7);
			}
			else {
				if (ArrowStyle == ArrowStyle.Up) {
					p4 = Height - offset;
					p1 = offset;
					p2 = p1 + headLength;
				}
				else {
					p4 = offset;
					p1 = Height - offset;
					p2 = p1 - headLength;
				}
				p7 = offset;
				p6 = (Width - bodyHalf) / 2;
				p9 = Width / 2;
				p8 = p6 + bodyHalf;
				p3 = Width - offset;

				ap[0] = new Point(p9, p1); //Point
				ap[1] = new Point(p3, p2);
				ap[2] = new Point(p8, p2);
				ap[3] = new Point(p8, p4);
				ap[4] = new Point(p6, p4);
				ap[5] = new Point(p6, p2);
				ap[6] = new Point(p7, p2);
			}

			return ap;
		}
		#endregion
	}

}
