using System;
using System.ComponentModel;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Settings of one chart axis: its line, ticks, tick labels and units label, and the value range
	/// it shows (fixed, or scaled to the lines on it).
	/// </summary>
	public abstract class ChartAxis
	{
		/// <summary>
		/// Preferred numbers (Renard R10 series) within one decade.
		/// </summary>
		private static readonly float[] s_renard = { 1F, 1.25F, 1.6F, 2F, 2.5F, 3.15F, 4F, 5F, 6.3F, 8F, 10F };

		protected ChartAxis()
		{
			ShowTicks = true;
			TickCount = 5;
			TickLength = 4;
			ShowLabels = true;
			TickOffset = 0;
			LabelMargin = 2;
			Visible = true;
			Color = Color.Black;
			TickColor = Color.Black;
			UnitsLabel = "";
			DecimalPlaces = 0;
			Min = 0;
			Max = 100;
			AutoScale = true;
		}

		[Description("When true, tick marks are drawn along the axis.")]
		public bool ShowTicks { get; set; }

		[Description("Number of ticks, and of labels, along the axis.")]
		public int TickCount { get; set; }

		[Description("Length of the tick marks in pixels.")]
		public int TickLength { get; set; }

		[Description("When true, the value of each tick is written beside it.")]
		public bool ShowLabels { get; set; }

		[Description("Distance of the ticks from the axis line in pixels.")]
		public int TickOffset { get; set; }

		[Description("Distance of the labels from the ticks in pixels.")]
		public int LabelMargin { get; set; }

		[Description("When true, the axis is drawn.")]
		public bool Visible { get; set; }

		[Description("Color of the axis line.")]
		public Color Color { get; set; }

		[Description("Color of the tick marks.")]
		public Color TickColor { get; set; }

		[Description("Label naming the units of the axis.")]
		public string UnitsLabel { get; set; }

		[Description("Number of decimal places of the tick labels.")]
		public int DecimalPlaces { get; set; }

		[Description("Lowest value of the axis when it is not scaled automatically.")]
		public float Min { get; set; }

		[Description("Highest value of the axis when it is not scaled automatically.")]
		public float Max { get; set; }

		[Description("When true, the range follows the lines drawn against the axis.")]
		public bool AutoScale { get; set; }

		/// <summary>
		/// A tick label's text: the value with <see cref="DecimalPlaces" /> decimals.
		/// </summary>
		public string FormatValue(float value)
		{
			return value.ToString("F" + Math.Max(0, DecimalPlaces));
		}

		/// <summary>
		/// The smallest preferred number (R10 series) at least as large as the value, so that a
		/// range divides into round steps; zero and negative values are returned unchanged.
		/// </summary>
		public static float CalculateRenardValue(float value)
		{
			if (value <= 0 || float.IsNaN(value) || float.IsInfinity(value))
			{
				return value;
			}
			double decade = Math.Pow(10, Math.Floor(Math.Log10(value)));
			foreach (float step in s_renard)
			{
				double candidate = step * decade;
				// A small tolerance keeps values such as 20 from rounding up through float error.
				if (candidate >= value * 0.9999)
				{
					return (float)candidate;
				}
			}
			return (float)(10 * decade);
		}

		public override string ToString()
		{
			return "Axis Settings";
		}
	}

	/// <summary>
	/// A value (Y) axis of a chart.
	/// </summary>
	[TypeConverter(typeof(ChartYAxisConverter<ChartYAxis>))]
	public class ChartYAxis : ChartAxis
	{
		public ChartYAxis()
		{
		}

		/// <summary>
		/// An axis for the left (true) or right side; both start visible and scaled automatically.
		/// </summary>
		public ChartYAxis(bool left)
		{
		}

		public ChartYAxis(bool showTicks, int tickCount, int tickLength, bool showLabels, int tickOffset, int labelMargin,
			bool visible, Color color, Color tickColor, string unitsLabel, int decimalPlaces, float min, float max, bool autoScale)
		{
			ShowTicks = showTicks;
			TickCount = tickCount;
			TickLength = tickLength;
			ShowLabels = showLabels;
			TickOffset = tickOffset;
			LabelMargin = labelMargin;
			Visible = visible;
			Color = color;
			TickColor = tickColor;
			UnitsLabel = unitsLabel;
			DecimalPlaces = decimalPlaces;
			Min = min;
			Max = max;
			AutoScale = autoScale;
		}
	}

	/// <summary>
	/// The time (X) axis of a chart; its labels are times of day.
	/// </summary>
	[TypeConverter(typeof(ChartXAxisConverter))]
	public class ChartXAxis : ChartYAxis
	{
		public ChartXAxis()
		{
		}

		public ChartXAxis(bool showTicks, int tickCount, int tickLength, bool showLabels, int tickOffset, int labelMargin,
			bool visible, Color color, Color tickColor, string unitsLabel, int decimalPlaces, float min, float max, bool autoScale)
			: base(showTicks, tickCount, tickLength, showLabels, tickOffset, labelMargin, visible, color, tickColor, unitsLabel, decimalPlaces, min, max, autoScale)
		{
		}

		/// <summary>
		/// Format of the time labels.
		/// </summary>
		public virtual string GetTimeFormat()
		{
			return "HH:mm:ss";
		}
	}

	/// <summary>
	/// A time axis whose labels are elapsed minutes and seconds rather than times of day.
	/// </summary>
	[TypeConverter(typeof(ChartYAxisConverter<ChartXAxisNoTimeFormat>))]
	public class ChartXAxisNoTimeFormat : ChartXAxis
	{
		public ChartXAxisNoTimeFormat()
		{
		}

		public ChartXAxisNoTimeFormat(bool showTicks, int tickCount, int tickLength, bool showLabels, int tickOffset, int labelMargin,
			bool visible, Color color, Color tickColor, string unitsLabel, int decimalPlaces, float min, float max, bool autoScale)
			: base(showTicks, tickCount, tickLength, showLabels, tickOffset, labelMargin, visible, color, tickColor, unitsLabel, decimalPlaces, min, max, autoScale)
		{
		}

		public override string GetTimeFormat()
		{
			return "mm:ss";
		}
	}

	/// <summary>
	/// The power axis of a PTT chart.
	/// </summary>
	[TypeConverter(typeof(ChartYAxisConverter<ChartYPowerAxis>))]
	public class ChartYPowerAxis : ChartYAxis
	{
		public ChartYPowerAxis()
		{
			UnitsLabel = "W";
		}

		public ChartYPowerAxis(bool showTicks, int tickCount, int tickLength, bool showLabels, int tickOffset, int labelMargin,
			bool visible, Color color, Color tickColor, string unitsLabel, int decimalPlaces, float min, float max, bool autoScale)
			: base(showTicks, tickCount, tickLength, showLabels, tickOffset, labelMargin, visible, color, tickColor, unitsLabel, decimalPlaces, min, max, autoScale)
		{
		}
	}

	/// <summary>
	/// The VSWR axis of a PTT chart; VSWR starts at 1.
	/// </summary>
	[TypeConverter(typeof(ChartYAxisConverter<ChartYVswrAxis>))]
	public class ChartYVswrAxis : ChartYAxis
	{
		public ChartYVswrAxis()
		{
			UnitsLabel = "VSWR";
			DecimalPlaces = 1;
			Min = 1;
			Max = 3;
			AutoScale = false;
		}

		public ChartYVswrAxis(bool showTicks, int tickCount, int tickLength, bool showLabels, int tickOffset, int labelMargin,
			bool visible, Color color, Color tickColor, string unitsLabel, int decimalPlaces, float min, float max, bool autoScale)
			: base(showTicks, tickCount, tickLength, showLabels, tickOffset, labelMargin, visible, color, tickColor, unitsLabel, decimalPlaces, min, max, autoScale)
		{
		}
	}

	/// <summary>
	/// Shows a <see cref="ChartGridLine" /> as an expandable node and writes it as a call to its
	/// (Color, LineStyle, bool) constructor.
	/// </summary>
	public class ChartGridLineConverter : DefaultConverter<ChartGridLine>
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				ChartGridLine line = (ChartGridLine)value;
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
					value.GetType().GetConstructor(new Type[] { typeof(Color), typeof(LineStyle), typeof(bool) }),
					new object[] { line.Color, line.Style, line.Visible });
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
