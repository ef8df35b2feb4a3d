using System;
using System.Drawing;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Meter channel. Value2L, Value1L, Value1U and Value2U are the limits that set the color bands
    /// and the alarm state.
    /// </summary>
    public interface IMeterChannel : IInputChannel, IChannel, IUnitValueProvider
    {
        float Value { get; set; }
        new string Label { get; set; }
        string Units { get; set; }
        /// <summary>
        /// Color for top outer channel of the meter tank
        /// </summary>
        Color ColorLow2 { get; set; }
        /// <summary>
        /// Color for bottom outer channel of the meter tank
        /// </summary>
        Color ColorLow1 { get; set; }
        /// <summary>
        /// Color for middle meter
        /// </summary>
        Color ColorNormal { get; set; }
        /// <summary>
        /// Color for top inner channel meter
        /// </summary>
        Color ColorHigh1 { get; set; }
        /// <summary>
        /// Color for top outer channel meter
        /// </summary>
        Color ColorHigh2 { get; set; }
        /// <summary>
        /// Meter value for bottom outer edge value
        /// </summary>
        float Value2L { get; set; }
        /// <summary>
        /// Meter value for lower inner channel value
        /// </summary>
        float Value1L { get; set; }
        /// <summary>
        /// Meter value of upper inner channel value
        /// </summary>
        float Value1U { get; set; }
        /// <summary>
        /// Meter value of upper outer edge value
        /// </summary>
        float Value2U { get; set; }
        /// <summary>
        /// Number of decimal points valid for current meter
        /// </summary>
        int DecimalPlaces { get; set; }
        /// <summary>
        /// These four flags report which limit band, if any, the current value is in, and
        /// AlarmState gives the same information as a single value.
        /// </summary>
        bool LowCriticalStatus { get; }
        bool LowWarningStatus { get; }
        bool HighWarningStatus { get; }
        bool HighCriticalStatus { get; }
        /// <summary>
        /// MinimumValue and MaximumValue set the display range of the meter.
        /// </summary>
        float MinimumValue { get; set; }
        float MaximumValue { get; set; }
        MeterAlarmState AlarmState { get; }
        event EventHandler<NewValueEventArgs> NewValue;
        /// <summary>
        /// GetDecimalFormat returns a format string built from DecimalPlaces.
        /// </summary>
        string GetDecimalFormat();
        string GetFormattedValue();
    }
}
