/*
 * Holds one meter channel's configuration and converts it to and from its fixed binary record. The
 * buffer constructor reads the fields in record order from a shared index. GetBytes writes them
 * back in the same order into an 85-byte array, so both must change together if the layout
 * changes. Meters reads and writes sixteen of these records back to back. Real defaults come from
 * CreateDefaultMeterChannelSettings; the parameterless constructor only fills in empty labels and
 * blank limits.
 */
using System;
using System.Text;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class MeterChannelSettings : SetFileSubitem
    {
        /// <summary>
        /// The labels occupy these fixed widths in the record whatever the string's length, because
        /// GetBytes advances the index by these constants rather than by the text length.
        /// </summary>
        public const int ChannelLabelLength = 32;
        public const int UnitsLabelLength = 4;
        public const int MeterChannelCount = 16;

        #region Public Properties
        public MeterType MeterType { get; set; }
        public float CalibrationConstant { get; set; }
        public string ChannelLabel { get; set; }
        public string UnitsLabel { get; set; }
        public MeterLimit FirstUpperLimit { get; set; }
        public MeterLimit FirstLowerLimit { get; set; }
        public MeterLimit SecondUpperLimit { get; set; }
        public MeterLimit SecondLowerLimit { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reads from a copy of the index, so the caller's own variable is not advanced.
        /// </summary>
        public MeterChannelSettings(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        /// <summary>
        /// Advances index past the whole record, which lets callers read consecutive channels from
        /// one buffer.
        /// </summary>
        public MeterChannelSettings(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Field order here is the record layout: type byte, four-byte calibration constant,
            // channel label, units label, then the four limits, with the upper limit of each pair
            // before the lower.
            this.MeterType = (MeterType)buffer[index++];
            this.CalibrationConstant = GscBigEndianConverter.ToSingle(buffer, ref index);
            this.ChannelLabel = GscString.GetString(buffer, ref index, ChannelLabelLength);
            this.UnitsLabel = GscString.GetString(buffer, ref index, UnitsLabelLength);
            this.FirstUpperLimit = new MeterLimit(buffer, ref index);
            this.FirstLowerLimit = new MeterLimit(buffer, ref index);
            this.SecondUpperLimit = new MeterLimit(buffer, ref index);
            this.SecondLowerLimit = new MeterLimit(buffer, ref index);
        }
        public MeterChannelSettings()
        {
            this.ChannelLabel = string.Empty;
            this.UnitsLabel = string.Empty;
            this.FirstLowerLimit = new MeterLimit();
            this.FirstUpperLimit = new MeterLimit();
            this.SecondLowerLimit = new MeterLimit();
            this.SecondUpperLimit = new MeterLimit();
        }

        public override byte[] GetBytes()
        {
            // 85 bytes is 1 type byte, 4 for the float and 32 plus 4 for the labels, which leaves
            // 44 bytes for the four limits.
            byte[] returnValue = new byte[85];
            int index = 0;

            returnValue[index++] = (byte)MeterType;
            GscBigEndianConverter.CopyToArray(this.CalibrationConstant, returnValue, ref index);
            // The non-ref overload leaves index unchanged, so it is advanced by the fixed label
            // width by hand.
            GscString.CopyToArray(this.ChannelLabel, returnValue, index);
            index += MeterChannelSettings.ChannelLabelLength;
            GscString.CopyToArray(this.UnitsLabel, returnValue, index);
            index += MeterChannelSettings.UnitsLabelLength;

            // Limits are written in the same upper-then-lower order in which the constructor reads
            // them.
            this.FirstUpperLimit.CopyToArray(returnValue, ref index);
            this.FirstLowerLimit.CopyToArray(returnValue, ref index);
            this.SecondUpperLimit.CopyToArray(returnValue, ref index);
            this.SecondLowerLimit.CopyToArray(returnValue, ref index);
            return returnValue;
        }

        /// <summary>
        /// Lists the limits from the lowest band to the highest, starting with the second lower
        /// limit, and rounds each to four decimals.
        /// </summary>
        public string LimitsToString()
        {
            return
                string.Format("2nd Lower: {0} 1st Lower: {1} 1st Upper: {2} 2nd Upper: {3}",
                Math.Round(this.SecondLowerLimit.RealValue, 4),
                Math.Round(this.FirstLowerLimit.RealValue, 4),
                Math.Round(this.FirstUpperLimit.RealValue, 4),
                Math.Round(this.SecondUpperLimit.RealValue, 4));
        }

        #region Default Generators
        public static MeterChannelSettings CreateDefaultMeterChannelSettings()
        {
            return new MeterChannelSettings
            {
                MeterType = MeterType.Off,
                CalibrationConstant = 0.002442003F,
                ChannelLabel = string.Empty,
                FirstLowerLimit = new MeterLimit(0, 0, AlarmConfiguration.CreateDefaultAlarmConfiguration()),
                FirstUpperLimit = new MeterLimit(10, 10, AlarmConfiguration.CreateDefaultAlarmConfiguration()),
                SecondLowerLimit = new MeterLimit(0, 0, AlarmConfiguration.CreateDefaultAlarmConfiguration()),
                SecondUpperLimit = new MeterLimit(10, 10, AlarmConfiguration.CreateDefaultAlarmConfiguration()),
                UnitsLabel = string.Empty
            };
        }
        #endregion
        #endregion

    }
}
