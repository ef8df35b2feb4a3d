using System;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides API to get and modify a duration value as stored on the GSC03 instrument.
    /// A GscDuration value is represented in the instrument as a single byte value, specific in tenths of a second.
    /// </summary>
    public class GscDuration
    {
        /// <summary>
        /// Gets the byte value that represents the duration value, in tenths of a second.
        /// </summary>
        public byte DurationByte { get; set; }

        /// <summary>
        /// Gets the number of seconds this duration represents.
        /// Setting this value to a value less than zero results in a value of zero.
        /// Setting this value to larger duration than can be reported in a byte results in a value of 
        /// 255/10 (25.5 seconds).
        /// </summary>
        public float Duration
        {
            get
            {
                // Example: a byte of 25 gives 2.5 seconds.
                return (DurationByte / 10f);
            }

            set
            {
                // The value is rounded to the nearest tenth and then clamped to 0–255. For
                // example, 3.14 s becomes 31, and 30 s becomes 255, which is 25.5 s.
                int values = (Int32)Math.Round(value * 10f);
                if (values > Byte.MaxValue)
                {
                    values = Byte.MaxValue;
                }

                if (values < 0)
                {
                    values = 0;
                }

                DurationByte = (byte)values;
            }
        }

        /// <summary>
        /// Creates an instance of GscDuration.
        /// </summary>
        /// <param name="value">Byte value denoting the duration in s/10.</param>
        public GscDuration(byte value)
        {
            DurationByte = value;
        }

        /// <summary>
        /// Converts through the float Duration, so the result is in whole tenths of a second.
        /// </summary>
        public TimeSpan ToTimespan()
        {
            return TimeSpan.FromSeconds(Duration);
        }
    }
}
