using System;

namespace ValreVex.Core
{
    /// <summary>
    /// Implements access to getting the "current" time.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        /// <summary>
        /// Get the current DateTime value by reading DateTime.Now.
        /// </summary>
        public DateTime Now
        {
            get
            {
                // Local time, so values can jump when daylight saving starts or ends.
                return DateTime.Now;
            }
        }
    }
}
