// Stand-in for the Infragistics core (Infragistics.Win.DrawUtility): plain System.Drawing drawing of
// backgrounds, borders and text, written from the callers in Infragistics.Win.UltraWinDock and
// Infragistics.Win.UltraWinMaskedEdit, not the maker's code.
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

		public static void AdjustHAlign(HAlign align, ref Rectangle rect, Rectangle workRect)
		{
			switch (align)
			{
				case HAlign.Center: rect.X = workRect.X + (workRect.Width - rect.Width) / 2; break;
				case HAlign.Right: rect.X = workRect.Right - rect.Width; break;
				default: rect.X = workRect.X; break;
			}
		}

		public static void AdjustVAlign(VAlign align, ref Rectangle rect, Rectangle workRect)
		{
			switch (align)
			{
				case VAlign.Middle: rect.Y = workRect.Y + (workRect.Height - rect.Height) / 2; break;
				case VAlign.Bottom: rect.Y = workRect.Bottom - rect.Height; break;
				default: rect.Y = workRect.Y; break;
			}
		}

		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style)
		{
			return CalculateBorderWidths(style, Border3DSide.All, null);
		}

		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			return CalculateBorderWidths(style, sides, null);
		}

		/// <summary>In flat mode the 3D border styles are drawn as a plain line.</summary>
		public static UIElementBorderStyle AdjustBorderStyle(UIElementBorderStyle style, bool flatMode)
		{
			if (!flatMode)
				return style;
			switch (style)
			{
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.RaisedSoft:
				case UIElementBorderStyle.Etched:
					return UIElementBorderStyle.Solid;
			}
			return style;
		}

		public static UIElementButtonStyle AdjustedButtonStyle(UIElementButtonStyle style, bool flatMode)
		{
			if (flatMode && (style == UIElementButtonStyle.Button3D || style == UIElementButtonStyle.Button || style == UIElementButtonStyle.Default))
				return UIElementButtonStyle.Flat;
			return style;
		}

		public static Color Dark(Color color) { return ControlPaint.Dark(color); }
		public static Color DarkDark(Color color) { return ControlPaint.DarkDark(color); }
		public static Color Light(Color color) { return ControlPaint.Light(color); }
		public static Color LightLight(Color color) { return ControlPaint.LightLight(color); }

		/// <summary>Drawing resources are not cached in this stand-in; the calls only pair up.</summary>
		public static void BeginGraphicsCaching() { }
		public static void EndGraphicsCaching() { }

		public static void DrawBackColor(Control control, Graphics g, ref AppearanceData appearance, Rectangle rect, Rectangle clipRect, bool enabled)
		{
			DrawBackColor(g, rect, ref appearance);
		}

		public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleF bounds, StringFormat format)
		{
			g.DrawString(text, font, brush, bounds, format);
		}

		public static SizeF MeasureString(Graphics g, string text, Font font)
		{
			return g.MeasureString(text, font);
		}

		public static SizeF MeasureString(Graphics g, string text, Font font, PointF origin, StringFormat format)
		{
			return g.MeasureString(text, font, origin, format);
		}

		/// <summary>Text is drawn with GDI+ here, so no GDI flags apply.</summary>
		public static int GetGdiDrawStringFlags(object owner) { return 0; }

		/// <summary>Draws a soft shadow below and right of the rectangle.</summary>
		public static void DrawBorderShadow(Graphics g, Rectangle clipRect, Rectangle rect, Color color, int startAlpha, int endAlpha, byte depth)
		{
			for (int i = 1; i <= depth; i++)
			{
				int alpha = startAlpha + (endAlpha - startAlpha) * (i - 1) / Math.Max(1, (int)depth);
				using (Pen pen = new Pen(Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), color)))
				{
					g.DrawLine(pen, rect.Right + i - 1, rect.Top + i, rect.Right + i - 1, rect.Bottom + i - 1);
					g.DrawLine(pen, rect.Left + i, rect.Bottom + i - 1, rect.Right + i - 1, rect.Bottom + i - 1);
				}
			}
		}

		/// <summary>The region of the rectangle with the named corners rounded for the rounded border styles.</summary>
		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle style, Corners corners)
		{
			int r = style == UIElementBorderStyle.Rounded4 ? 4 : style == UIElementBorderStyle.Rounded ? 3 : 0;
			if (r == 0 || corners == Corners.None)
				return new Region(rect);
			using (GraphicsPath path = new GraphicsPath())
			{
				int d = 2 * r;
				if ((corners & Corners.TopLeft) != 0) path.AddArc(rect.Left, rect.Top, d, d, 180, 90); else path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
				if ((corners & Corners.TopRight) != 0) path.AddArc(rect.Right - d, rect.Top, d, d, 270, 90); else path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
				if ((corners & Corners.BottomRight) != 0) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90); else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
				if ((corners & Corners.BottomLeft) != 0) path.AddArc(rect.Left, rect.Bottom - d, d, d, 90, 90); else path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
				path.CloseFigure();
				return new Region(path);
			}
		}

		public static Region CreateBorderRegion(Rectangle rect, UIElementBorderStyle style)
		{
			return CreateBorderRegion(rect, style, Corners.All);
		}
	}
}

namespace Infragistics.Win
{
	[Flags]
	public enum Corners
	{
		None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8,
		All = TopLeft | TopRight | BottomLeft | BottomRight,
	}
}
