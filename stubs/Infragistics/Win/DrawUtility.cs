// Stand-in for the Infragistics core (Infragistics.Win.DrawUtility): plain System.Drawing drawing of
// backgrounds, borders and text, written from the callers in parts 032 and 033, not the maker's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static class DrawUtility
	{
		/// <summary>Fills the rectangle with the appearance's back colour or gradient.</summary>
		public static void DrawBackColor(Graphics g, Rectangle rect, ref AppearanceData appearance)
		{
			if (rect.Width <= 0 || rect.Height <= 0 || appearance.BackColor.IsEmpty || appearance.BackColor == Color.Transparent)
				return;
			GradientStyle style = appearance.BackGradientStyle;
			Color c2 = appearance.BackColor2;
			if (!c2.IsEmpty && (style == GradientStyle.Vertical || style == GradientStyle.Horizontal))
			{
				LinearGradientMode mode = style == GradientStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
				using (LinearGradientBrush b = new LinearGradientBrush(rect, appearance.BackColor, c2, mode))
					g.FillRectangle(b, rect);
				return;
			}
			using (SolidBrush b = new SolidBrush(appearance.BackColor))
				g.FillRectangle(b, rect);
		}

		/// <summary>Widths the border style takes on each side.</summary>
		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides, UIElement element)
		{
			int w;
			switch (style)
			{
				case UIElementBorderStyle.None:
				case UIElementBorderStyle.Default:
					w = 0;
					break;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:
				case UIElementBorderStyle.Double:
				case UIElementBorderStyle.SolidBold:
				case UIElementBorderStyle.RecessedSolid:
				case UIElementBorderStyle.RaisedSolid:
					w = 2;
					break;
				default:
					w = 1;
					break;
			}
			return new UIElementBorderWidths(
				(sides & Border3DSide.Left) != 0 ? w : 0,
				(sides & Border3DSide.Top) != 0 ? w : 0,
				(sides & Border3DSide.Right) != 0 ? w : 0,
				(sides & Border3DSide.Bottom) != 0 ? w : 0);
		}

		/// <summary>Draws the sides of the border in the style.</summary>
		public static void DrawBorders(Graphics g, Rectangle rect, UIElementBorderStyle style, Border3DSide sides, Color color)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			switch (style)
			{
				case UIElementBorderStyle.None:
				case UIElementBorderStyle.Default:
					return;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RecessedSoft:
				case UIElementBorderStyle.RecessedSolid:
					ControlPaint.DrawBorder3D(g, rect, Border3DStyle.SunkenOuter, sides);
					return;
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.RaisedSoft:
				case UIElementBorderStyle.RaisedSolid:
					ControlPaint.DrawBorder3D(g, rect, Border3DStyle.RaisedInner, sides);
					return;
				case UIElementBorderStyle.Etched:
					ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Etched, sides);
					return;
			}
			using (Pen pen = new Pen(color.IsEmpty ? SystemColors.ControlDark : color))
			{
				if (style == UIElementBorderStyle.Dashed) pen.DashStyle = DashStyle.Dash;
				if (style == UIElementBorderStyle.Dotted) pen.DashStyle = DashStyle.Dot;
				int r = rect.Right - 1, b = rect.Bottom - 1;
				if ((sides & Border3DSide.Top) != 0) g.DrawLine(pen, rect.Left, rect.Top, r, rect.Top);
				if ((sides & Border3DSide.Bottom) != 0) g.DrawLine(pen, rect.Left, b, r, b);
				if ((sides & Border3DSide.Left) != 0) g.DrawLine(pen, rect.Left, rect.Top, rect.Left, b);
				if ((sides & Border3DSide.Right) != 0) g.DrawLine(pen, r, rect.Top, r, b);
			}
		}
	}
}
