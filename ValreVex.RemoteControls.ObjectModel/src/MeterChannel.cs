using ValreVex.Core;
using System;
using System.Drawing;

namespace ValreVex.RemoteControls.ObjectModel
{

    /// <summary>
    /// This is an abstract measure channel that provides all the 
    /// properties defined by its interface, excluding some that are marked as
    /// virtual.
    /// </summary>
    public abstract class MeterChannel<T>
        : Channel<T>, IMeterChannel
        where T : IUnit
    {
        #region Methods ****************************************************

        public string GetDecimalFormat()
        {
            // The format string comes from DecimalPlaces, so changing it changes GetFormattedValue
            // output.
            return Formatter.GetDecimalFormat(DecimalPlaces);
        }

        public string GetFormattedValue()
        {
            return Value.ToString(GetDecimalFormat());
        }

        public override string ToString()
        {
            return Label;
        }
        #endregion


        #region Properties ********************************************************


        /// <summary>
        /// This is the measure channel's current value.  This should be in 
        /// the same range as 'ChartValue'.
        /// </summary>
        public virtual float Value { get; set; }


        /// <summary>
        /// This is the text used for the label, and it is also used in our menu
        /// to reference this meter. It is the unique name used for any of our
        /// Get Meter Channel Information commands.
        /// </summary>
        public virtual string Label { get; set; }


        /// <summary>
        /// The units of the meter value... i.e: RPM, psi, degrees C/F, etc.
        /// </summary>
        public virtual string Units { get; set; }


        /// <summary>
        /// This is the color limits for the meter display.
        /// </summary>
        public virtual Color ColorLow2 { get; set; }


        /// <summary>
        /// This is the color limits for the meter display.
        /// </summary>
        public virtual Color ColorLow1 { get; set; }


        /// <summary>
        /// This is the color limits for the meter display, normal state color.
        /// </summary>
        public virtual Color ColorNormal { get; set; }


        /// <summary>
        /// This is the color limits for the meter display.
        /// </summary>
        public virtual Color ColorHigh1 { get; set; }


        /// <summary>
        /// This is the color limits for the meter display.
        /// </summary>
        public virtual Color ColorHigh2 { get; set; }

        /// <summary>
        /// This is the low limit for critical alarms.  If the value of the meter
        /// falls below this number, a critical alarm will be issued.
        /// </summary>
        public virtual float Value2L { get; set; }


        /// <summary>
        /// This is the low limit for warning alarms.  If the value of the meter
        /// falls below this number, a warning alarm will be issued.
        /// </summary>
        public virtual float Value1L { get; set; }


        /// <summary>
        /// This is the high limit for warning alarms.  If the value of the meter
        /// rises above this number, a warning alarm will be issued.
        /// </summary>
        public virtual float Value1U { get; set; }


        /// <summary>
        /// This is the high limit for critical alarms.  If the value of the meter
        /// rises above this number, a critical alarm will be issued.
        /// </summary>
        public virtual float Value2U { get; set; }


        /// <summary>
        /// This is the number of decimal places used to format the value.
        /// </summary>
        public virtual int DecimalPlaces { get; set; }


        /// <summary>
        /// This is a unitless value that represents the current measurement
        /// value of this measure channel. It is used primarily to plot the
        /// chart readings. This should be in the same range as the normal
        /// value, and can be presented as a hex value or an actual meter value
        /// by the remote application.
        /// </summary>
        public virtual float ChartValue
        {
            get
            {
                return this.Value;
            }
        }

        public MeterAlarmState AlarmState
        {
            get
            {
                // Checks run critical low, warning low, warning high, then critical high. If the
                // limits overlap oddly, the low states win.
                if (LowCriticalStatus)
                {
                    return MeterAlarmState.LowCritical;
                }
                else if (LowWarningStatus)
                {
                    return MeterAlarmState.LowWarning;
                }
                else if (HighWarningStatus)
                {
                    return MeterAlarmState.HighWarning;
                }
                else if (HighCriticalStatus)
                {
                    return MeterAlarmState.HighCritical;
                }
                else 
                {
                    return MeterAlarmState.Normal;
                }
            }
        }


        /// <summary>
        /// This value is true if the measure channel's value is currently given
        /// a low-value alarm status.
        /// </summary>
        public virtual bool LowCriticalStatus { get { return this.Value < this.Value2L; } }

        
        /// <summary>
        /// This value is true if the measure channel's value is currently given
        /// a low-value warning status.
        /// </summary>
        public virtual bool LowWarningStatus { get { return !LowCriticalStatus && this.Value < this.Value1L; } }



        /// <summary>
        /// This value is true if the measure channel's value is currently given
        /// a high-value warning status.
        /// </summary>
        public virtual bool HighWarningStatus { get { return !HighCriticalStatus && this.Value > this.Value1U; } }


        /// <summary>
        /// This value is true if the measure channel's value is currently given
        /// a high-value alarm status.
        /// </summary>
        public virtual bool HighCriticalStatus { get { return this.Value > this.Value2U; } }


        /// <summary>
        /// This is the minimum value that the meter can be set to.
        /// </summary>
        public virtual float MinimumValue { get; set; }


        /// <summary>
        /// This is the maximum value that the meter can be set to.
        /// </summary>
        public virtual float MaximumValue { get; set; }


        #endregion


        protected MeterChannel(T myUnit)
            : base(myUnit)
        {
        }


        #region Events *****************************************************


        /// <summary>
        /// This event gets fired when the unit sends an updated value to the host.
        /// </summary>
        public event EventHandler<NewValueEventArgs> NewValue;

        public event EventHandler<NewChartValueEventArgs> NewChartValue;

        protected void OnNewValue(NewValueEventArgs e)
        {
            if (NewValue != null)
                NewValue(this, e);

            // The chart event always carries the new value from the event args, not ChartValue,
            // even when a subclass overrides ChartValue.
            NewChartValueEventArgs chartEventArgs = new NewChartValueEventArgs( e.Value );
            if (NewChartValue != null)
                NewChartValue(this, chartEventArgs);
        }
        #endregion
    }
}
