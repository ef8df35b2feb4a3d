/*
 * Holds a six-byte schedule pattern of month, day, weekday, hour, minute and second, where 255 in
 * a field matches any value and all zeros means empty. The buffer constructor reads the bytes and
 * rejects invalid patterns through Validate. GetBytes writes the bytes back only when they
 * validate. ToString turns the pattern into an English sentence using the current culture's day
 * and month names. Swap and CopyTo exchange values between instances.
 */
using System;
using System.Globalization;
using System.Text;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class TimeS : SetFileSubitem, ISwappable<TimeS>
    {
        public const int Size = 6;
        /// <summary>
        /// Wildcard value that Validate accepts in every field and ToString treats as "any".
        /// </summary>
        public const int Undefined = 255;

        /// <summary>
        /// 1 to 12, undefined = 255.
        /// </summary>
        public byte Month { get; set; }

        /// <summary>
        /// 1 to 31, undefined = 255
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// 1 to 7, undefined = 255
        /// </summary>
        public byte Weekday { get; set; }

        /// <summary>
        /// 0 to 23, undefined = 255
        /// </summary>
        public byte Hour { get; set; }

        /// <summary>
        /// 0 to 59, undefined = 255
        /// </summary>
        public byte Minute { get; set; }

        /// <summary>
        /// 0 to 59, undefined = 255.
        /// </summary>
        public byte Second { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not the TimeS object has all zero values.
        /// This is the definition of empty.
        /// </summary>
        public bool IsEmpty
        {
            // The bytes are added as ints, so the sum cannot wrap and is zero only when all six
            // fields are zero.
            get { return (this.Month + this.Day + this.Weekday + this.Hour + this.Minute + this.Second == 0); }
        }

        public TimeS(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        public TimeS(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Byte order is month, day, weekday, hour, minute, second.
            this.Month = buffer[index++];
            this.Day = buffer[index++];
            this.Weekday = buffer[index++];
            this.Hour = buffer[index++];
            this.Minute = buffer[index++];
            this.Second = buffer[index++];
            // All six bytes are consumed before validation, so index has already moved past the
            // record when the ArgumentException is thrown.
            if (!Validate())
            {
                throw new ArgumentException("Invalid data", "buffer");
            }
        }

        protected bool Validate()
        {
            // An all-zero pattern counts as valid even though a month, day or weekday of 0 is
            // otherwise out of range.
            if (this.IsEmpty)
            {
                return true;
            }

            bool returnValue = true;
            // Month, day and weekday are one-based, so a 0 in any of them is rejected unless the
            // whole pattern is empty; month 0 with hour 8 fails.
            if (this.Month < 1 || this.Month > 12)
            {
                if (this.Month != Undefined)
                {
                   returnValue = false;
                }
            }

             if (this.Day < 1 || this.Day > 31)
             {
                if (this.Day != Undefined)
                {
                   returnValue = false;
                }
            }

             if (this.Weekday < 1 || this.Weekday > 7)
             {
                if (this.Weekday != Undefined)
                {
                   returnValue = false;
                }
            }

             // Hour, minute and second are zero-based, so 0 is valid here.
             if (this.Hour > 23 && this.Hour != Undefined)
             {
                returnValue = false;
             }

             if (this.Minute > 59 && this.Minute != Undefined)
             {
                returnValue = false;
             }

             if (this.Second > 59 && this.Second != Undefined)
             {
                returnValue = false;
             }
             return returnValue;
        }

        public override byte[] GetBytes()
        {
            byte[] returnValue = new byte[TimeS.Size];
            // A pattern that fails validation is written as six zero bytes, which reads back as
            // empty.
            if (this.Validate())
            {
                int index = 0;
                returnValue[index++] = this.Month;
                returnValue[index++] = this.Day;
                returnValue[index++] = this.Weekday;
                returnValue[index++] = this.Hour;
                returnValue[index++] = this.Minute;
                returnValue[index++] = this.Second;
            }
            return returnValue;
        }

        public void Clear()
        {
            // Zeroing every field makes IsEmpty true and serialises as an empty pattern.
            this.Month = 0;
            this.Day = 0;
            this.Weekday = 0;
            this.Hour = 0;
            this.Minute = 0;
            this.Second = 0;
        }

        /// <see cref="System.Object.ToString"/>
        public override string ToString()
        {
            if (this.IsEmpty)
            {
                return string.Empty;
            }
            string monthString = string.Empty;
            string dayString = string.Empty;
            string weekdayString = string.Empty;
            string timeString = string.Empty;

            if (this.Weekday != Undefined)
            {
                // DayNames starts at Sunday, so weekday 1 is Sunday and 2 is Monday, and the added
                // "s" gives "Mondays, " in English cultures.
                weekdayString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames[this.Weekday - 1] + "s, ";
            }

            if (this.Month != Undefined)
            {
                // Months are one-based, so month 3 maps to MonthNames[2].
                monthString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[this.Month - 1] + ", ";
            }

            if (this.Day != Undefined)
            {
                dayString = "On the " + GetOrdinal(this.Day) + " of the month, ";
            }

            // With neither a weekday nor a day of the month set, the text starts with "Every day,
            // ", and a month name, if set, still follows it.
            if (dayString.Length + weekdayString.Length == 0)
            {
                weekdayString = "Every day, ";
            }

            // With a wildcard hour the sentence repeats every hour or every minute; for Minute 15
            // and Second 30 it reads "Every hour at 15:30".
            if (this.Hour == Undefined)
            {
                if (this.Minute == Undefined)
                {
                    if (this.Second == 0)
                    {
                        timeString = "Every minute, on the minute";
                    }
                    else if (this.Second == Undefined)
                    {
                        timeString = "Every second of every minute";
                    }
                    else
                    {
                        timeString = "At " + this.Second + " seconds past the minute";
                    }
                }
                else if (this.Minute == 0)
                {
                    if (this.Second == 0)
                    {
                        timeString = "Every hour, on the hour";
                    }
                    else if (this.Second == Undefined)
                    {
                        timeString = "Every second of every hour, on the hour";
                    }
                    else
                    {
                        timeString = "Every hour at " + GetTimeString(this.Minute, this.Second);
                    }
                }
                else
                {
                    if (this.Second == 0)
                    {
                        timeString = "At " + this.Minute + " minutes past the hour";
                    }
                    else if (this.Second == Undefined)
                    {
                        timeString = "Every second at " + this.Minute + " minutes past the hour";
                    }
                    else
                    {
                        timeString = "Every hour at " + GetTimeString(this.Minute, this.Second);
                    }
                }
            }
            else
            {
                // With a fixed hour of 8, a wildcard minute and Second 0, the text is "Every
                // minute from 08:00 to 08:59".
                if (this.Minute == Undefined)
                {
                    if (this.Second == 0)
                    {
                        timeString = "Every minute from " + GetTimeString(this.Hour, 0) + " to " + GetTimeString(this.Hour, 59);
                    }
                    else if (this.Second == Undefined)
                    {
                        timeString = "Every second of every minute from " + GetTimeString(this.Hour, 0) + " to " + GetTimeString(this.Hour, 59);
                    }
                    else
                    {
                        timeString = "At " + this.Second + " seconds past the minute from " + GetTimeString(this.Hour, 0) + " to " + GetTimeString(this.Hour, 59);
                    }
                }
                else
                {
                    if (this.Second == Undefined)
                    {
                        timeString = "Every second from " + GetTimeString(this.Hour, this.Minute, 0) + " to " + GetTimeString(this.Hour, this.Minute, 59);
                    }
                    else
                    {
                        // A fully fixed time of 8, 30, 0 gives "At 08:30:00"; with weekday 2 and a
                        // wildcard month and day, the full text is "Mondays, At 08:30:00".
                        timeString = "At " + GetTimeString(this.Hour, this.Minute, this.Second);
                    }
                }
            }
            // Pieces are joined in the order weekday, month, day of month, time.
            return weekdayString + monthString + dayString + timeString;
        }

        /// <summary>
        /// Numbers ending in 11, 12 or 13 take "th" before the last digit is checked, so 12 gives
        /// "12th", while 22 gives "22nd" and 31 gives "31st".
        /// </summary>
        private static string GetOrdinal(int value)
        {
            string ordinalText = string.Empty;
            string s = value.ToString();
            int lastTwoDigits = value % 100;
            if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
            {
                return value + "th";
            }
            switch (s[s.Length - 1])
            {
                case '1':
                    ordinalText = value + "st";
                    break;
                case '2':
                    ordinalText = value + "nd";
                    break;
                case '3':
                    ordinalText = value + "rd";
                    break;
                default:
                    ordinalText = value + "th";
                    break;
            }
            return ordinalText;
        }

        private static string GetTimeString(byte value1, byte value2)
        {
            return GetTimeString(new byte[] { value1, value2 });
        }

        private static string GetTimeString(byte value1, byte value2, byte value3)
        {
            return GetTimeString(new byte[] { value1, value2, value3 });
        }

        /// <summary>
        /// Each value is padded to two digits and the values are joined with colons, so {8, 5}
        /// gives "08:05".
        /// </summary>
        private static string GetTimeString(byte[] values)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                builder.Append(values[i].ToString("00"));
                if (i < values.Length - 1)
                {
                    builder.Append(":");
                }
            }
            return builder.ToString();
        }

        public void Swap(TimeS pair)
        {
            if (pair == null)
            {
                throw new ArgumentNullException("pair");
            }
            // The snapshot goes through GetBytes, so if this instance fails Validate the snapshot
            // is all zeros and pair ends up empty. A valid snapshot also passes the constructor's
            // check.
            TimeS temp = new TimeS(this.GetBytes(), 0);
            pair.CopyTo(this);
            temp.CopyTo(pair);
        }

        public void CopyTo(TimeS target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            // Fields are copied as they are, without Validate, so an invalid pattern can be copied
            // even though GetBytes would not write it.
            target.Month = this.Month;
            target.Day = this.Day;
            target.Weekday = this.Weekday;
            target.Hour = this.Hour;
            target.Minute = this.Minute;
            target.Second = this.Second;
        }
    }
}
