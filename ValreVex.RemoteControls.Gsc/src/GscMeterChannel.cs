/*
 * Represents one analogue meter channel of a Gsc unit. Label, units, calibration constant, meter
 * type and the four alarm limits go through this channel's entry in the Meters set file, and
 * colours and decimal places through the DisplaySettings set file. SetValue turns a unit reading
 * into a signed raw value, subtracting 2047 for MinusFiveToPlusFive meters, and scales it by the
 * calibration constant. It raises the new-value event when the raw value or the mute flag changes.
 * CalibrateTo derives a new constant from the current raw reading, and the display range is the
 * second limits widened by a tenth of their span.
 */
using System;
using System.Drawing;

using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    public class GscMeterChannel 
        : MeterChannel<GscUnit>, ICanCalibrate, ISupportsBasicMuting
    {
        public const double MinimumCalibrationResolution = 0.02;

        public GscUnit MyGscUnit
        {
            get;
            protected set;
        }

        /// <summary>
        /// True only when the Meters set file is loaded and has an entry for this channel number;
        /// GscAlarm checks it before reading limit severities.
        /// </summary>
        internal bool ConfigurationAvailable
        {
            get
            {
                return (MyGscUnit.SetFiles.Contains(SetFileName.Meters) && (MeterConfiguration.Channels.Length > ChannelNumber));
            }
        }

        public override float Value
        {
            get
            {
                // Rounds to DecimalPlaces on every read; a stored 12.3456 with two decimal places
                // reads as 12.35.
                return (float)Math.Round(base.Value, DecimalPlaces);
            }
            set
            {
                base.Value = value;
            }
        }

        public override Boolean Visible
        {
            get
            {
                return !String.IsNullOrEmpty(Label);
            }
        }

        public bool IsMuted { get; set; }

        #region Meter configuration properties and members

        private Meters MeterConfiguration
        {
            get
            {
                return (Meters)MyGscUnit.SetFiles[SetFileName.Meters];
            }
        }

        private MeterChannelSettings MyMeterConfiguration
        {
            get
            {
                return MeterConfiguration.Channels[ChannelNumber];
            }
        }

        #endregion

        #region Display configuration properties and members

        private DisplaySettings DisplayConfiguration
        {
            get
            {
                return (DisplaySettings)MyGscUnit.SetFiles[SetFileName.DisplaySettings];
            }
        }

        private DisplaySettingsChannel MyDisplayConfiguration
        {
            get
            {
                return DisplayConfiguration.DisplayChannels[ChannelNumber];
            }
        }

        public override Color ColorHigh1
        {
            get
            {
                return MyDisplayConfiguration.FirstUpperLimit;
            }
            set
            {
                MyDisplayConfiguration.FirstUpperLimit = value;
            }
        }

        public override Color ColorHigh2
        {
            get
            {
                return MyDisplayConfiguration.SecondUpperLimit;
            }
            set
            {
                MyDisplayConfiguration.SecondUpperLimit = value;
            }
        }

        public override Color ColorLow1
        {
            get
            {
                return MyDisplayConfiguration.FirstLowerLimit;
            }
            set
            {
                MyDisplayConfiguration.FirstLowerLimit = value;
            }
        }

        public override Color ColorLow2
        {
            get
            {
                return MyDisplayConfiguration.SecondLowerLimit;
            }
            set
            {
                MyDisplayConfiguration.SecondLowerLimit = value;
            }
        }

        public override Color ColorNormal
        {
            get
            {
                return MyDisplayConfiguration.NormalMeter;
            }
            set
            {
                MyDisplayConfiguration.NormalMeter = value;
            }
        }

        /// <summary>
        /// Falls back to the base value when the DisplaySettings set file is absent; when present,
        /// the setter stores the value as a Byte.
        /// </summary>
        public override int DecimalPlaces
        {
            get
            {
                if(MyGscUnit.SetFiles.Contains(SetFileName.DisplaySettings))
                {
                    return MyDisplayConfiguration.DecimalPlaces;
                }
                else
                {
                    return base.DecimalPlaces;
                }
            }
            set
            {
                if(MyGscUnit.SetFiles.Contains(SetFileName.DisplaySettings))
                {
                    MyDisplayConfiguration.DecimalPlaces = (Byte)value;
                }
                else
                {
                    base.DecimalPlaces = value;
                }
            }
        }

        #endregion

        public override string Label
        {
            get
            { 
                return MyMeterConfiguration.ChannelLabel;
            }
            set
            {
                MyMeterConfiguration.ChannelLabel = value;
            }
        }

        private float LimitRange
        {
            get
            {
                return Value2U - Value2L;
            }
        }

        /// <summary>
        /// Pads the second upper limit by a tenth of the span between the second limits: with
        /// Value2L = 10 and Value2U = 90 the span is 80 and the maximum 98. The setter writes the
        /// base value, which this getter does not read.
        /// </summary>
        public override float MaximumValue
        {
            get
            {
                return (float)(Value2U + (LimitRange * 0.1));
            }
            set
            {
                base.MaximumValue = value;
            }
        }

        /// <summary>
        /// Mirrors MaximumValue on the low side (2 for the example above), except that a second
        /// lower limit of exactly 0 pins the minimum to 0; limits 0 and 100 give a range of 0 to
        /// 110.
        /// </summary>
        public override float MinimumValue
        {
            get
            {
                if (Value2L != 0.0f)
                {
                    return (float)(Value2L - (LimitRange * 0.1));
                }

                return 0.0f;
            }
            set
            {
                base.MinimumValue = value;
            }
        }

        public override string Units
        {
            get
            {
                return MyMeterConfiguration.UnitsLabel;
            }
            set
            {
                MyMeterConfiguration.UnitsLabel = value;
            }
        }

        public float CalibrationConstant
        {
            get
            {
                return MyMeterConfiguration.CalibrationConstant;
            }
            set
            {
                MyMeterConfiguration.CalibrationConstant = value;
            }
        }

        public Protocol.MeterType MeterType
        {
            get
            {
                return MyMeterConfiguration.MeterType;
            }
            set
            {
                MyMeterConfiguration.MeterType = value;
            }
        }

        public override float Value2L
        {
            get
            {
                return MyMeterConfiguration.SecondLowerLimit.RealValue;
            }
            set
            {
                MyMeterConfiguration.SecondLowerLimit.SetValue(value, CalibrationConstant, MeterType);
            }
        }

        public override float Value1L
        {
            get
            {
                return MyMeterConfiguration.FirstLowerLimit.RealValue;
            }
            set
            {
                MyMeterConfiguration.FirstLowerLimit.SetValue(value, CalibrationConstant, MeterType);
            }
        }

        public override float Value1U
        {
            get
            {
                return MyMeterConfiguration.FirstUpperLimit.RealValue;
            }
            set
            {
                MyMeterConfiguration.FirstUpperLimit.SetValue(value, CalibrationConstant, MeterType);
            }
        }

        public override float Value2U
        {
            get
            {
                return MyMeterConfiguration.SecondUpperLimit.RealValue;
            }
            set
            {
                MyMeterConfiguration.SecondUpperLimit.SetValue(value, CalibrationConstant, MeterType);
            }
        }

        /// <summary>
        /// Signed, offset-corrected reading from the last SetValue that got past the
        /// default-configuration check; CalibrateTo divides by it.
        /// </summary>
        public short RawValue { get; protected set; }

        public GscMeterChannel(GscUnit myUnit, int channelNumber)
            : base(myUnit)
        {
            MyGscUnit     = myUnit;
            ChannelNumber = channelNumber;
        }

        /// <summary>
        /// Solves calibrationValue = CalibrationConstant * RawValue for the constant: with RawValue
        /// 1000 and a target of 10 the constant becomes 0.01. The division is in float, so a
        /// RawValue of 0 gives an infinite or NaN constant rather than an exception.
        /// </summary>
        public void CalibrateTo(float calibrationValue)
        {
            // RawValue already holds the bipolar offset-corrected reading.
            int rawValue = RawValue;

            if (MyMeterConfiguration.MeterType == Protocol.MeterType.MinusFiveToPlusFive)
            {
                CalibrationConstant = calibrationValue / rawValue;
            }
            else
            {
                CalibrationConstant = (calibrationValue / rawValue);
            }                        
        }

        /// <summary>
        /// Takes the unsigned reading as sent by the unit and applies the same offset as SetValue:
        /// 3047 on a MinusFiveToPlusFive meter with constant 0.01 gives (3047 - 2047) * 0.01 = 10.
        /// </summary>
        public float GetCalibratedValue(UInt16 rawValue)
        {
            int tempValue = rawValue;

            if (MyMeterConfiguration.MeterType == Protocol.MeterType.MinusFiveToPlusFive)
            {
                tempValue -= 2047;
            }
            return ((float)CalibrationConstant * tempValue);
        }

        /// <summary>
        /// Passes the current mute flag, so only a change in the reading can trigger an update.
        /// </summary>
        public void SetValue(UInt16 value)
        {
            SetValue(value, IsMuted);
        }

        public void SetValue(UInt16 value, bool isMuted)
        {
            // While the Meters configuration is the default, readings are ignored: no raw value is
            // stored and SetValueReceived is not called.
            if (MeterConfiguration.IsDefault)
            {
                return;
            }

            int tempValue = value;

            if (MeterType == Protocol.MeterType.MinusFiveToPlusFive)
            {
                tempValue -= 2047;
            }

            short rawValue = (short)(tempValue);

            // Computed before SetValueReceived, so the first reading counts as a change even if it
            // equals the current RawValue.
            bool valueChanged = ((ValueReceived == false) || (RawValue != rawValue));
            
            SetValueReceived();

            // Change detection uses the raw value, so a new calibration constant alone does not
            // refresh Value until the raw reading or the mute flag changes.
            if (valueChanged || (IsMuted != isMuted))
            {
                RawValue = rawValue;

                // Passes the original unsigned value, because GetCalibratedValue applies the
                // offset itself.
                float realValue = GetCalibratedValue(value);

                // Value and IsMuted are updated before the event, so handlers reading the channel
                // see the new state.
                Value   = realValue;
                IsMuted = isMuted;

                OnNewValue(new NewValueEventArgs(rawValue, rawValue, realValue, HighCriticalStatus, LowCriticalStatus,
                                                 HighWarningStatus, LowWarningStatus, AlarmState, isMuted));
            }
        }
    }
}
