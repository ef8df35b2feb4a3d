using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Represents a meter channel that measures the average ping response time upon polling per minute.
    /// </summary>
    public class PingResponseMeterChannel : MeterChannel<SnmpUnit>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PingResponseMeterChannel"/> class.
        /// </summary>
        /// <param name="myUnit">The unit this channel belongs to.</param>
        public PingResponseMeterChannel(SnmpUnit myUnit)
            : base(myUnit)
        {
            Units = "ms";
            MinimumValue = 0;
            // This range is only the meter scale; the setter below does not clamp to it.
            MaximumValue = 1000;
            Label = "Response Time";
            DecimalPlaces = 0;
        }

        /// <summary>
        /// Gets a value indicating whether the object is visible.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the current value being displayed by the meter.
        /// </summary>
        public override float Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The new-value event fires only on a change. LastUpdate is refreshed on every
                // set, so an unchanged response still counts as fresh.
                if (Value != value)
                {
                    base.Value = value;
                    // The two short fields get the value truncated to a whole number; only the
                    // float field is guaranteed to carry the full value.
                    base.OnNewValue(new NewValueEventArgs((short)value, (short)value, (float)value, false, false, false, false, MeterAlarmState.Normal));
                }
                LastUpdate = DateTime.Now;
            }
        }
    }
}
