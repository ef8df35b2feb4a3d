using System;
using System.Drawing;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// This class contains the settings regarding colors and resolution of the external display that reflects the measurement readings.
    /// </summary>
    public class DisplaySettingsChannel : SetFileSubitem
    {
        /// <summary>
        /// Total size in bytes of each display settings channel item on a GSC03.
        /// </summary>
        public const int Size = (3 + 3 + 3 + 3 + 3 + 3 + 3 + 1);

        /// <summary>
        /// Channel count in GSC03.
        /// </summary>
        public const int Count = 16;

        private byte m_decimalPlaces = 0;

        /// <summary>
        /// Gets or sets the color used to show that the instrument is offline.
        /// </summary>
        public Color StatusLow { get; set; }

        /// <summary>
        /// Gets or sets color used to show that the instrument is online.
        /// </summary>
        public Color StatusHigh { get; set; }

        /// <summary>
        /// Gets or sets color used for the second lower alarm limit display. Also referred to as "Low" alarm LED color.
        /// </summary>
        public Color SecondLowerLimit { get; set; }

        /// <summary>
        /// Gets or sets color used for the first lower alarm limit display. Also referred to as "Warning" alarm LED color.
        /// </summary>
        public Color FirstLowerLimit { get; set; }

        /// <summary>
        /// Gets or sets color used for the display of the measurement value when the channel is not in an alarm condition.
        /// </summary>
        public Color NormalMeter { get; set; }

        /// <summary>
        /// Gets or sets color used for the first upper alarm limit display. Also referred to as "Warning" alarm LED color.
        /// </summary>
        public Color FirstUpperLimit { get; set; }

        /// <summary>
        /// Gets or sets color used for the second upper alarm limit display. Also referred to as "High" alarm LED color.
        /// </summary>
        public Color SecondUpperLimit { get; set; }

        /// <summary>
        /// Gets or sets count of decimal places used to show the channel's measurement value, beyond the unit values displayed.
        /// </summary>
        public byte DecimalPlaces
        {
            get
            {
                // Stored values of 16 or more read back as 2. For example, a stored 20 is reported
                // and written back as 2.
                if (m_decimalPlaces >= Count)
                {
                    return 2;
                }

                return m_decimalPlaces;
            }
            set
            {
                // The raw value is kept as set. The limit applies only when the value is read.
                m_decimalPlaces = value;
            }
        }

        /// <summary>
        /// Creates an instance of DisplaySettingsChannel.
        /// </summary>
        /// <param name="buffer">Raw data from the instrument that constitutes the Display Settings file.</param>
        /// <param name="index">Index into the buffer of the first display settings channel byte.</param>
        public DisplaySettingsChannel(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of DisplaySettingsChannel.
        /// </summary>
        /// <param name="buffer">Raw data from the instrument that constitutes the Display Settings file.</param>
        /// <param name="index">Index into the buffer of the first display settings channel byte.  On exit, updated
        /// to point to the next location within buffer that contains valid data.</param>
        public DisplaySettingsChannel(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // The colour order here must match the order GetBytes writes. Each colour takes three
            // bytes.
            this.StatusLow = GscColor.GetColor(buffer, ref index);
            this.StatusHigh = GscColor.GetColor(buffer, ref index);
            this.SecondLowerLimit = GscColor.GetColor(buffer, ref index);
            this.FirstLowerLimit = GscColor.GetColor(buffer, ref index);
            this.NormalMeter = GscColor.GetColor(buffer, ref index);
            this.FirstUpperLimit = GscColor.GetColor(buffer, ref index);
            this.SecondUpperLimit = GscColor.GetColor(buffer, ref index);
            // This goes through the setter, so an out-of-range byte is stored unchanged and then
            // limited by the getter.
            this.DecimalPlaces = buffer[index++];
        }

        /// <summary>
        /// Leaves the colours at their default value. Use CreateDefaultDisplaySettingsChannel for
        /// usable values.
        /// </summary>
        protected DisplaySettingsChannel()
        {
        }

        /// <summary>
        /// Gets the data that represents this DisplaySettingsChannel item.
        /// </summary>
        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[Size];
            int index = 0;

            GscColor.CopyToArray(StatusLow, buffer, ref index);
            GscColor.CopyToArray(StatusHigh, buffer, ref index);
            GscColor.CopyToArray(SecondLowerLimit, buffer, ref index);
            GscColor.CopyToArray(FirstLowerLimit, buffer, ref index);
            GscColor.CopyToArray(NormalMeter, buffer, ref index);
            GscColor.CopyToArray(FirstUpperLimit, buffer, ref index);
            GscColor.CopyToArray(SecondUpperLimit, buffer, ref index);
            buffer[index++] = this.DecimalPlaces;

            return buffer;
        }

        /// <summary>
        /// Factory defaults: green for normal and online, yellow for first limits, red for second
        /// limits and offline, two decimal places.
        /// </summary>
        public static DisplaySettingsChannel CreateDefaultDisplaySettingsChannel()
        {
            return new DisplaySettingsChannel()
            {
                StatusHigh = Color.Lime,
                StatusLow = Color.Red,
                SecondLowerLimit = Color.Red,
                SecondUpperLimit = Color.Red,
                FirstLowerLimit = Color.Yellow,
                FirstUpperLimit = Color.Yellow,
                NormalMeter = Color.Lime,
                DecimalPlaces = 2
            };
        }
    }
}
