/*
 * Holds one telemetry reading and formats it for printing with a fixed number of decimals.
 * ToString returns an empty string until IsAssigned is set, and also for NaN readings.
 */
using System.Text;

namespace ValreVex.AutoPilot.Reports
{
    public class TelemetryValue : ITelemetryValue
    {
        public float Value { get; set; }
        public int DecimalPlaces { get; set; }
        public LoggedChannelState State { get; set; }
        /// <summary>
        /// Not set to true until the value has actually been set.
        /// </summary>
        public bool IsAssigned { get; set; }
        public IReportChannel ChannelDefinition { get; set; }

        public TelemetryValue(IReportChannel channelDefinition)
        {
            this.ChannelDefinition = channelDefinition;
        }

        public override string ToString()
        {
            string retVal = "";
            if (this.IsAssigned)
            {
                // Builds a custom format of "0" followed by a point and DecimalPlaces zeros. A
                // value of 2 gives "0.00", so 3.14159 prints as 3.14; zero or a negative count
                // gives "0", which rounds to a whole number.
                StringBuilder sb = new StringBuilder("0");
                if (this.DecimalPlaces > 0)
                {
                    sb.Append(".");
                    for (int i = 0; i < this.DecimalPlaces; i++)
                    {
                        sb.Append("0");
                    }
                }

                if (float.IsNaN(this.Value))
                {
                    retVal = "";
                }
                else
                {
                    // Formatting uses the current culture, so the decimal separator may be a
                    // comma.
                    retVal = this.Value.ToString(sb.ToString());
                }
            }

            return retVal;
        }
    }
}
