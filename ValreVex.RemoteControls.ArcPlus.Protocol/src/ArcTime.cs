using System;
using System.Linq;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// Defines a class that contains information to work with time on the hardware.
    /// </summary>
    public static class ArcTime
    {
        /// <summary>
        /// Gets the zero date of the hardware that defines the starting point of a 32-bit date stamp.
        /// </summary>
        public static readonly DateTime ZeroDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        /// <summary>
        /// Adds the specified 32-bit count of seconds to the zero date of the hardware.
        /// </summary>
        /// <param name="time">The 32-bit stamp value to add to the zero date of the hardware.</param>
        /// <returns>A valid date based on the utc zero date of the hardware plus the specifed number of seconds.</returns>
        public static DateTime GetDateTime(uint time)
        {
            // The full uint range fits, roughly up to the year 2106.
            DateTime newTime = ZeroDate.AddSeconds(time);
            return newTime;
        }

        /// <summary>
        /// Gets the total number of seconds from the zero date of the hardware to the specified date.
        /// </summary>
        /// <param name="time">The date to measure the time from the zero date of the hardware.</param>
        /// <returns>The number of seconds from the zero date of the hardware.</returns>
        public static uint GetArcTime(DateTime time)
        {
            // The subtraction ignores DateTimeKind, so the instant is treated as if it were
            // already UTC.
            TimeSpan difference = time - ZeroDate;
            if (difference.TotalSeconds < 0)
            {
                return 0;
            }
            else
            {
                // The fractional seconds are truncated; a value beyond the uint range overflows in
                // this unchecked cast.
                return (uint)difference.TotalSeconds;
            }
        }
    }
}
