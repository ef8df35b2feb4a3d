/*
 * Declares the option enums and adaptor interfaces used across this UI namespace, covering shapes,
 * camera, charts, meters, timers, power units, placement and sound playback. Enum members take
 * implicit values from 0 in declaration order, except the alias in MeterPointerStyle. Each
 * interface gives the type that implements it one settable ChannelAdaptor of a specific adaptor
 * type.
 */
using System.ComponentModel;

using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.CustomViews.UI;


namespace ValreVex.AutoPilot.CustomViews.UI
{
    public enum ShapeBorderStyle
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }

    public enum ShapeFillStyle
    {
        None,
        Solid,
        HorizontalLine,
        VerticalLine,
        UpwardDiagonal,
        DownwardDiagonal,
        Cross,
        DiagonalCross,
    }

    public enum CameraPictureQuality
    {
        Motion,
        Standard,
        Clarity
    }

    public enum CameraPictureSize
    {
        Small,
        Medium,
        Large
    }

    public enum ChartLegendAlignment
    {
        Left,
        Right
    }

	public enum ChartTimeFormat
	{
		Date,
		Time,
        ElapsedTime,
    }

    public enum LabelPosition
    {
        TopLeft,
        BottomRight
    }

    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public enum ArrowStyle
    {
        Up,
        Down,
        Left,
        Right
    }


    public enum TemperatureScale
    {
        Fahrenheit,
        Celsius
    }

    public enum LineDirection
    {
        Horizontal,
        Vertical,
        UpwardDiagonal,
        DownwardDiagonal
    }

    /// <summary>
    /// Arrow takes Needle's value, so both names mean 1 and Line stays 2; ToString on 1 may return
    /// either name.
    /// </summary>
    public enum MeterPointerStyle
    {
        Triangle,
        Needle,
        Line,
        // The name the GSC default view gives the needle: a shaft ending in a pointed head.
        Arrow = Needle
    }

    /// <summary>
    /// All four ISupports interfaces declare a property named ChannelAdaptor with different types,
    /// so a class implementing more than one must implement the clashing ones explicitly.
    /// </summary>
    public interface ISupportsPingAdaptor
    {
        PingAdaptor ChannelAdaptor { get; set; }
    }

    public interface ISupportsStatusChannelAdaptor
    {
        StatusChannelAdaptor ChannelAdaptor { get; set; }
    }

    public interface ISupportsStringChannelAdaptor
    {
        StringChannelAdaptor ChannelAdaptor { get; set; }
    }

    public interface ISupportsMeterChannelAdaptor
    {
        MeterChannelAdaptor ChannelAdaptor { get; set; }
    }

    /// <summary>
    /// Each member's Description holds its display pattern, such as "hhh:mm" for HHH_MM; only the
    /// six single-unit formats also carry an EnumString naming their unit.
    /// </summary>
    public enum TimerFormat
    {
        [Description("ddd.h:mm:ss")]
        DDD_H_MM_SS,
        [Description("ddd.h:mm")]
        DDD_H_MM,
        [Description("ddd.h")]
        DDD_H,
        [Description("ddd")]
        [EnumString("days")]
        DDD,
        [Description("hhh.hh")]
        [EnumString("hours")]
        HHH_HH,
        [Description("hhh.h")]
        [EnumString("hours")]
        HHH_H,
        [Description("hhh")]
        [EnumString("hours")]
        HHH,
        [Description("mmm")]
        [EnumString("minutes")]
        MMM,
        [EnumString("seconds")]
        [Description("sss")]
        SSS,
        [Description("hhh:mm:ss")]
        HHH_MM_SS,
        [Description("hhh:mm")]
        HHH_MM,
        [Description("mmm:ss")]
        MMM_SS
    }

    public enum Trend
    {
        Up,
        Down,
        Neutral
    }

    /// <summary>
    /// W and kW have different numbers here and in WattUnits: 1 and 2 here, but 0 and 1 there. An
    /// integer cast from this enum's W therefore gives WattUnits.kW.
    /// </summary>
    public enum PowerInputUnits
    {
        mW,
        W,
        kW,
        dBm
    }

    public enum WattUnits
    {
        W,
        kW,
    }

    public enum RelativePosition
    {
        Above,
        Below,
        Left,
        Right
    }

    public enum SoundPlayMode
    {
        OnChange,
        OnChangeToOn,
        OnChangeToOff,
        WhileOn,
        WhileOff
    }
}
