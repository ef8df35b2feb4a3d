/*
 * Paints a horizontal or vertical meter: five colored bands from MinimumValue through the four
 * limits to MaximumValue, then ticks, baseline and labels, and a pointer of one of three shapes at
 * the current value. DrawMeter sets the shared Bar rectangle first, and the band routines,
 * including DrawGradientBar, read it, so it has to be assigned before any band is drawn. With
 * UseGradient the limits are blended: each flat band is narrowed and a gradient strip is centered
 * on each limit. DrawPointer clamps the value, gets its two end points from SetLineCoordinates and
 * builds the pointer shape from them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using ValreVex.Core.UI.Design;


namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Represents horizontal or vertical linear meter.
	/// </summary>
	[ToolboxBitmap(typeof(ValreVex.AutoPilot.CustomViews.UI.LinearMeter), "ToolboxIcons.LinearMeter.ico")]
	[ToolboxNameAttribute("Linear Meter")]
	public class LinearMeter : LinearMeterBase
	{
		#region CONSTANTS
		/// <summary>
		/// The share of PointerLength given to the needle's tapering tip; the default 16 gives
		/// (int)(16 * 0.33) = 5 pixels.
		/// </summary>
		private const float	NeedlePointerSize		= 0.33f;
		/// <summary>
		/// The share of each gap between neighboring limits given to the blend on that side of a
		/// limit.
		/// </summary>
		private const float	GradientSize			= 0.25f;
		#endregion

		#region MEMBERS
		private MeterPointerStyle	m_pointerStyle;
		private int	m_pointerOffset;
		private bool	m_useGradient;
		#endregion

		#region CONSTRUCTOR
		public LinearMeter()
		{
			ResetUseGradient();
			ResetPointerOffset();
			ResetPointerStyle();
		}
		#endregion

		#region DEFAULTS
		protected override Size DefaultSize
		{
			get
			{
				return new Size(272, 48);
			}
		}
		public override int GetDefaultPointerLength()
		{
			return 16;
		}
		public override int GetDefaultPointerWidth()
		{
			return 6;
		}
		public override Color GetDefaultPointerColor()
		{
			return Color.Black;
		}
		public override Color GetDefaultSecondLowerLimitColor()
		{
			return Color.Red;
		}
		public override Color GetDefaultFirstLowerLimitColor()
		{
			return Color.Yellow;
		}
		public override Color GetDefaultNormalColor()
		{
			return Color.Green;
		}
		public override Color GetDefaultFirstUpperLimitColor()
		{
			return Color.Yellow;
		}
		public override Color GetDefaultSecondUpperLimitColor()
		{
			return Color.Red;
		}
		#endregion

		#region PROPERTIES

		#region USEGRADIENT PROPERTY
		[Category("Appearance"), Description("Blends the colors between each limit for a smoother appearance."), DisplayName("Use Gradient")]
		public bool UseGradient
		{
			get	{	return m_useGradient;	}
			set
			{
				m_useGradient = value;
				this.Invalidate();
			}
		}
		public virtual bool GetDefaultUseGradient()
		{
			return false;
		}
		public virtual void ResetUseGradient()
		{
			UseGradient = GetDefaultUseGradient();
		}
		public virtual bool ShouldSerializeUseGradient()
		{
			return	UseGradient != GetDefaultUseGradient();
		}
		#endregion

		#region POINTEROFFSET PROPERTY
		[Category("Pointer"), Description("The offset in pixels of the pointer."), DisplayName("Pointer Offset")]
		public int PointerOffset
		{
			get	{	return m_pointerOffset;	}
			set
			{
				m_pointerOffset = value;
				this.Invalidate();
			}
		}
		public virtual int GetDefaultPointerOffset()
		{
			return 0;
		}
		public virtual void ResetPointerOffset()
		{
			PointerOffset = GetDefaultPointerOffset();
		}
		public virtual bool ShouldSerializePointerOffset()
		{
			return	PointerOffset != GetDefaultPointerOffset();
		}
		#endregion

		#region POINTERSTYLE PROPERTY
		[Category("Pointer"), Description("The style of the pointer."), DisplayName("Pointer Style")]
		public MeterPointerStyle PointerStyle
		{
			get	{	return m_pointerStyle;	}
			set
			{
				m_pointerStyle = value;
				this.Invalidate();
			}
		}
		public virtual MeterPointerStyle GetDefaultPointerStyle()
		{
			return MeterPointerStyle.Needle;
		}
		public virtual void ResetPointerStyle()
		{
			PointerStyle = GetDefaultPointerStyle();
		}
		public virtual bool ShouldSerializePointerStyle()
		{
			return	PointerStyle != GetDefaultPointerStyle();
		}
		#endregion

		#endregion
		#region PAINT ROUTINES
		protected override void DrawMeter(Graphics g)
		{
			// Recomputed on every paint from PointerOffset, so a change in offset or size moves
			// the bands as well.
			Bar		= GetBar(PointerOffset);

			if (UseGradient)
			{
				// With Min 0, limits 20, 40, 60, 80 and Max 100, the array is 0, 15, 25, 35, 45,
				// 55, 65, 75, 85, 100: a blend from 15 to 25 around limit 20, a flat band from 25
				// to 35, and so on. The two outer blends use the gap to the minimum or maximum.
				float[]	values = new float[10];

				values[0] = MinimumValue;
				values[1] = SecondLowerLimit	- (SecondLowerLimit	- MinimumValue)			* GradientSize;
				values[2] = SecondLowerLimit	+ (FirstLowerLimit	- SecondLowerLimit)		* GradientSize;
				values[3] = FirstLowerLimit		- (FirstLowerLimit	- SecondLowerLimit)		* GradientSize;
				values[4] = FirstLowerLimit		+ (FirstUpperLimit	- FirstLowerLimit)		* GradientSize;
				values[5] = FirstUpperLimit		- (FirstUpperLimit	- FirstLowerLimit)		* GradientSize;
				values[6] = FirstUpperLimit		+ (SecondUpperLimit	- FirstUpperLimit)		* GradientSize;
				values[7] = SecondUpperLimit	- (SecondUpperLimit	- FirstUpperLimit)		* GradientSize;
				values[8] = SecondUpperLimit	+ (MaximumValue		- SecondUpperLimit)		* GradientSize;
				values[9] = MaximumValue;

				DrawGradientBar(values[1],	values[2],	SecondLowerLimitColor,	FirstLowerLimitColor,	g);
				DrawGradientBar(values[3],	values[4],	FirstLowerLimitColor,	NormalColor,			g);
				DrawGradientBar(values[5],	values[6],	NormalColor,			FirstUpperLimitColor,	g);
				DrawGradientBar(values[7],	values[8],	FirstUpperLimitColor,	SecondUpperLimitColor,	g);

				// The flat bands are painted after the blends and meet them exactly at the
				// computed values, so where the two touch, the flat color is on top.
				DrawColorBar(values[0],	values[1],	SecondLowerLimitColor,	g);
				DrawColorBar(values[2],	values[3],	FirstLowerLimitColor,	g);
				DrawColorBar(values[4],	values[5],	NormalColor,			g);
				DrawColorBar(values[6],	values[7],	FirstUpperLimitColor,	g);
				DrawColorBar(values[8],	values[9],	SecondUpperLimitColor,	g);
			}
			else
			{
				// Without a gradient the five bands lie end to end, each limit being the end of
				// one band and the start of the next.
				DrawColorBar(MinimumValue,		SecondLowerLimit,	SecondLowerLimitColor,	g);
				DrawColorBar(SecondLowerLimit,	FirstLowerLimit,	FirstLowerLimitColor,	g);
				DrawColorBar(FirstLowerLimit,	FirstUpperLimit,	NormalColor,			g);
				DrawColorBar(FirstUpperLimit,	SecondUpperLimit,	FirstUpperLimitColor,	g);
				DrawColorBar(SecondUpperLimit,	MaximumValue,		SecondUpperLimitColor,	g);
			}
			// Drawn after the bands so that ticks, baseline and labels sit on top of the colors.
			if (ShowTicks)
				DrawTicks(g);
			if (ShowBaseline)
				DrawBaseline(g);
			if (ShowLabels)
				DrawLabels(g);
		}
		protected override void DrawPointer(Graphics g)
		{
			float	value		= Value;
			int		line0x		= 0;
			int		line0y		= 0;
			int		line1x		= 0;
			int		line1y		= 0;

			// Integer division: a width of 6 gives 3, and a width of 7 also gives 3.
			int		halfPointerWidth	= PointerWidth/2;

			// Only a present, offline channel adaptor hides the pointer; with no adaptor at all
			// the pointer is still drawn.
			if (ChannelAdaptor != null && !ChannelAdaptor.IsOnline)
				return;
	
			// Clamps the local copy only; Value itself is left as it is.
			TruncateValue(ref value);

			SetLineCoordinates(ref line0x, ref line1x, ref line0y, ref line1y, value, PointerLength, PointerOffset, LabelPosition, g);

			switch (PointerStyle)
			{
				case MeterPointerStyle.Line:
					using (Pen linePen = new Pen(AdjustColor(PointerColor), PointerWidth))
					{
						g.DrawLine(linePen, line0x, line0y, line1x, line1y);
					}
					break;
				case MeterPointerStyle.Needle:
					// Five points: two base corners PointerWidth apart at line0, two shoulders
					// pointerLength short of line1, and the apex at line1, which gives a strip
					// that narrows to a point.
					Point[]		needlePointerCoords	= new Point[5];
					int			pointerLength		= (int)(PointerLength * NeedlePointerSize);

					// Moves the shoulders to the other side of line1 when labels are at TopLeft;
					// this applies in both orientations.
					if (LabelPosition == LabelPosition.TopLeft)
						pointerLength	= -pointerLength;

					if (Orientation == ValreVex.AutoPilot.CustomViews.UI.Orientation.Horizontal)
					{
						needlePointerCoords[0].X = line0x - halfPointerWidth;
						needlePointerCoords[0].Y = line0y;

						needlePointerCoords[1].X = line1x - halfPointerWidth;
						needlePointerCoords[1].Y = line1y - pointerLength;

						needlePointerCoords[2].X = line1x;
						needlePointerCoords[2].Y = line1y;

						needlePointerCoords[3].X = line1x + halfPointerWidth;
						needlePointerCoords[3].Y = line1y - pointerLength;

						needlePointerCoords[4].X = line0x + halfPointerWidth;
						needlePointerCoords[4].Y = line0y;
					}
					else
					{
						needlePointerCoords[0].X = line0x;
						needlePointerCoords[0].Y = line0y - halfPointerWidth;

						needlePointerCoords[1].X = line1x - pointerLength;
						needlePointerCoords[1].Y = line1y - halfPointerWidth;

						needlePointerCoords[2].X = line1x;
						needlePointerCoords[2].Y = line1y;

						needlePointerCoords[3].X = line1x - pointerLength;
						needlePointerCoords[3].Y = line1y + halfPointerWidth;

						needlePointerCoords[4].X = line0x;
						needlePointerCoords[4].Y = line0y + halfPointerWidth;
					}

					using (Brush needlePointer = new SolidBrush(AdjustColor(PointerColor)))
					{
						g.FillPolygon(needlePointer, needlePointerCoords);
					}
					break;
				case MeterPointerStyle.Triangle:
					// The base is centered on line0 and is PointerWidth wide, and the apex is at
					// line1.
					Point[]		trianglePointerCoords	= new Point[3];

					if (Orientation == ValreVex.AutoPilot.CustomViews.UI.Orientation.Horizontal)
					{
						trianglePointerCoords[0].X = line0x - halfPointerWidth;
						trianglePointerCoords[0].Y = line0y;

						trianglePointerCoords[1].X = line0x + halfPointerWidth;
						trianglePointerCoords[1].Y = line0y;

						trianglePointerCoords[2].X = line1x;
						trianglePointerCoords[2].Y = line1y;
					}
					else
					{
						trianglePointerCoords[0].X = line0x;
						trianglePointerCoords[0].Y = line0y - halfPointerWidth;

						trianglePointerCoords[1].X = line0x;
						trianglePointerCoords[1].Y = line0y + halfPointerWidth;

						trianglePointerCoords[2].X = line1x;
						trianglePointerCoords[2].Y = line1y;
					}

					using (Brush trianglePointer = new SolidBrush(AdjustColor(PointerColor)))
					{
						g.FillPolygon(trianglePointer, trianglePointerCoords);
					}
					break;
				// Any other style draws no pointer.
				default:
					break;
			}
		}
		/// <summary>
		/// Fills the strip between two values with a linear blend from startColor to endColor,
		/// using the Bar rectangle for the cross-axis extent.
		/// </summary>
		protected void DrawGradientBar(float startValue, float endValue, Color startColor, Color endColor, Graphics g)
		{
			// In vertical orientation the values and colors are swapped together, so each color
			// stays with its value while startPos is taken from the other end.
			if (Orientation == Orientation.Vertical)
			{
				float	temp	= startValue;
				startValue		= endValue;
				endValue		= temp;

				Color	tempColor	= startColor;
				startColor			= endColor;
				endColor			= tempColor;
			}
			int		startPos	= GetPositionFromValue(startValue);
			int		width	= GetPositionFromValue(endValue) - startPos;

			// A zero or negative width, for example when two limits are equal, draws nothing; this
			// also keeps LinearGradientBrush from receiving an empty rectangle, which it rejects.
			if (width > 0)
			{
				if (Orientation == ValreVex.AutoPilot.CustomViews.UI.Orientation.Horizontal)
				{
					Rectangle	gradientBar		= new Rectangle(startPos, Bar.Y, width, Bar.Height);
					// The brush rectangle is one pixel larger on every side than the filled one,
					// so the fill stays inside the brush; GDI+ gradient brushes tile, and filling
					// right up to their edge can leave a stray pixel of the opposite color.
					gradientBar.Inflate(1, 1);
					using (Brush gradient = new LinearGradientBrush(gradientBar, AdjustColor(startColor), AdjustColor(endColor), LinearGradientMode.Horizontal))
					{
						gradientBar.Inflate(-1, -1);
						g.FillRectangle(gradient, gradientBar);
					}
				}
				else
				{
					Rectangle	gradientBar		= new Rectangle(Bar.X, startPos, Bar.Width, width);
					gradientBar.Inflate(1, 1);
					using (Brush gradient = new LinearGradientBrush(gradientBar, AdjustColor(startColor), AdjustColor(endColor), LinearGradientMode.Vertical))
					{
						gradientBar.Inflate(-1, -1);
						g.FillRectangle(gradient, gradientBar);
					}
				}
			}
		}
		#endregion PAINT ROUTINES
	}
}
