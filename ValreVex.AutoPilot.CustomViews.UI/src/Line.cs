/*
 * Paints one straight line across a transparent control, horizontally, vertically or corner to
 * corner, with a chosen color, pixel width and dash pattern. Each setting uses the designer
 * pattern of field, property, GetDefault, Reset and ShouldSerialize, and each setter asks for a
 * repaint through InvalidateEx. The constructor and the transparency overrides work together: the
 * control keeps no buffer, sets WS_EX_TRANSPARENT and paints no background, so the parent shows
 * through and OnPaint only strokes the line through DrawLine.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ValreVex.Core.UI.Design;


namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Represents a line instrument.
	/// </summary>
	[CategorizedToolboxItemAttribute("General")]
	[HideProperty("BackColor")]
	[HideProperty("BorderStyle")]
	[HideProperty("Font")]
	[HideProperty("ForeColor")]
	[HideProperty("AutoSetProperties")]
	[ToolboxBitmap( typeof( ValreVex.AutoPilot.CustomViews.UI.Line ), "ToolboxIcons.Line.ico" )]
	[ToolboxNameAttribute("Line")]
	public class Line : TransparentControlBase
	{
		#region DEFAULTS
		protected override Size DefaultSize
		{
			get
			{
				return new Size(100, 8);
			}
		}
		public override CVBorderStyle  GetDefaultBorderStyle()
		{
			return CVBorderStyle.None;
		}
		public override bool GetDefaultAntiAliased()
		{
			return false;
		}
		#endregion

		#region PROPERTIES

		#region DIRECTION PROPERTY
		private LineDirection	m_direction;
		[Category("Line"), Description("The direction in which the line is oriented.")]
		public virtual LineDirection Direction
		{
			get	{	return m_direction;	}
			set
			{
				m_direction = value;
				InvalidateEx();
			}
		}
		public virtual LineDirection GetDefaultDirection()
		{
			return LineDirection.Horizontal;
		}
		public virtual void ResetDirection()
		{
			Direction = GetDefaultDirection();
		}
		/// <summary>
		/// The Windows Forms designer finds Reset and ShouldSerialize methods by name, so Direction
		/// is written to designer code only when it differs from Horizontal.
		/// </summary>
		public virtual bool ShouldSerializeDirection()
		{
			return	Direction != GetDefaultDirection();
		}
		#endregion

		#region STYLE PROPERTY
		private LineStyle m_style;
		[Category("Line"), Description("The style used to draw the line.")]
		public virtual LineStyle Style
		{
			get	{	return m_style;	}
			set
			{
				m_style = value;
				InvalidateEx();
			}
		}
		public virtual LineStyle GetDefaultStyle()
		{
			return LineStyle.Solid;
		}
		public virtual void ResetStyle()
		{
			Style = GetDefaultStyle();
		}
		public virtual bool ShouldSerializeStyle()
		{
			return	Style != GetDefaultStyle();
		}
		#endregion

		#region LINEWIDTH PROPERTY
		/// <summary>
		/// Holds whatever SetScaledValue returned, not the width given to the setter, so read it
		/// only through LineWidth, which maps it back with GetScaledValue.
		/// </summary>
		private int	m_lineWidth;
		[Category("Line"), Description("The width of the line in pixels."), DisplayName("Line Width")]
		public virtual int LineWidth
		{
			get	{	return GetScaledValue(m_lineWidth);	}
			set
			{
				m_lineWidth = SetScaledValue(value);
				InvalidateEx();
			}
		}
		public virtual int GetDefaultLineWidth()
		{
			return 1;
		}
		public virtual void ResetLineWidth()
		{
			LineWidth = GetDefaultLineWidth();
		}
		public virtual bool ShouldSerializeLineWidth()
		{
			// Compares the scaled getter result, not the raw field, against the default of 1.
			return	LineWidth != GetDefaultLineWidth();
		}
		#endregion

		#region COLOR PROPERTY
		protected Color	m_color;
		[Category("Line"), Description("The color used to draw the line.")]
		public virtual Color Color
		{
			get	{	return m_color;	}
			set
			{
				m_color = value;
				InvalidateEx();
			}
		}
		public virtual Color GetDefaultColor()
		{
			return Color.Black;
		}
		public virtual void ResetColor()
		{
			Color = GetDefaultColor();
		}
		public virtual bool ShouldSerializeColor()
		{
			return	Color != GetDefaultColor();
		}
		#endregion

		#endregion

		#region CONSTRUCTOR
		public Line()
		{
			// Double buffering is turned off so painting goes straight to the screen over what the
			// parent already drew, since OnPaintBackground below paints nothing.
			SetStyle(ControlStyles.AllPaintingInWmPaint, false);
			SetStyle(ControlStyles.DoubleBuffer, false);
			
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The line is redrawn on resize, at its new midpoint and length.
			SetStyle(ControlStyles.ResizeRedraw, true);
			// Must come after SupportsTransparentBackColor is enabled, because Windows Forms
			// throws an ArgumentException when a transparent BackColor is set on a control without
			// that style.
			BackColor = Color.Transparent;
			// The Reset calls go through the property setters, so every field starts at its
			// default and each one requests a repaint.
			ResetDirection();
			ResetStyle();
			ResetLineWidth();
			ResetColor();
		}
		#endregion

		#region PAINTING ROUTINES

		protected override void OnPaint(PaintEventArgs e)
		{	
			base.OnPaint(e);
			DrawLine(e.Graphics);
			
		}

		protected void DrawLine(Graphics g)
		{
			Point p0 = new Point(0,0);
			Point p1 = new Point(0,0);
			// Integer midpoints: a height of 8 gives y = 4, a height of 7 gives y = 3.
			int x = Width/2;
			int y = Height/2;

			// The diagonal cases run corner to corner, ignoring the midpoints; a Direction outside
			// the four cases leaves both points at the origin, so the line has zero length.
			switch (Direction)
			{
				case LineDirection.Horizontal:
					p0 = new Point(0, y);
					p1 = new Point(Width, y);
					break;
				case LineDirection.Vertical:
					p0 = new Point(x, 0);
					p1 = new Point(x, Height);
					break;
				case LineDirection.DownwardDiagonal:
					p0 = new Point(0, Height);
					p1 = new Point(Width, 0);
					break;
				case LineDirection.UpwardDiagonal:
					p0 = new Point(0, 0);
					p1 = new Point(Width, Height);
					break;
			}

			// The pen width comes from the scaled LineWidth getter, and the pen is disposed as
			// soon as the line has been drawn.
			using (Pen pen = new Pen(Color, LineWidth))
			{
				pen.DashStyle = GetDashStyle(Style);
				g.DrawLine(pen, p0, p1);
			}
		}

		/// <summary>
		/// Maps the control's LineStyle onto the GDI+ DashStyle one to one; any value not listed
		/// falls back to Solid.
		/// </summary>
		public static DashStyle GetDashStyle(LineStyle lineStyle)
		{
			DashStyle dashStyle = DashStyle.Solid;
			switch (lineStyle)
			{
				case LineStyle.Solid:
					dashStyle = DashStyle.Solid;
					break;
				case LineStyle.Dash:
					dashStyle = DashStyle.Dash;
					break;
				case LineStyle.Dot:
					dashStyle = DashStyle.Dot;
					break;
				case LineStyle.DashDot:
					dashStyle = DashStyle.DashDot;
					break;
				case LineStyle.DashDotDot:
					dashStyle = DashStyle.DashDotDot;
					break;
			}
			return dashStyle;
		}

		#region TRANSPARENCY
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
				return cp;
			}
		}
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			//	do nothing because we want our background to blend
			//	with that of our parent controls.  We will enable
			//	the WM_EX_TRANSPARENT style to accomplish this.
		}
		#endregion

		#endregion

	}
}
