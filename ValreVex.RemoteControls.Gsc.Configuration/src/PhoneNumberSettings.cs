/*
 * Holds one phone number entry with its dial-out mode, attempt count, dial condition and daily
 * time window, and converts it to and from a 55-byte record. The window is kept as four hour and
 * minute bytes. Helper methods turn each end of the window into a DateTime and back.
 */
using System;
using System.Text;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class PhoneNumberSettings : SetFileSubitem
    {
        public const int PhoneNumberLength = 48;
        /// <summary>
        /// 48 bytes for the number plus seven single-byte fields gives 55.
        /// </summary>
        public const int PhoneNumberSettingsLength = 55;
        public const int PhoneNumberCount = 5;

        #region Public Properties
        public string PhoneNumber { get; set; }
        public DialoutMode DialoutMode { get; set; }
        /// <summary>
        /// Number of attempts to dial before going on to the next number
        /// </summary>
        public byte Attempts { get; set; }
        public DialWhen DialWhen { get; set; }
        public byte BeginningHour { get; set; }
        public byte BeginningMinute { get; set; }
        public byte EndHour { get; set; }
        public byte EndMinute { get; set; }
        #endregion

        #region Public Methods
        public PhoneNumberSettings(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        public PhoneNumberSettings(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Order is the record layout: number text, mode, attempts, condition, then start hour,
            // start minute, end hour and end minute.
            this.PhoneNumber = GscString.GetString(buffer, ref index, PhoneNumberLength);
            this.DialoutMode = (DialoutMode)buffer[index++];
            this.Attempts = buffer[index++];
            this.DialWhen = (DialWhen)buffer[index++];
            this.BeginningHour = buffer[index++];
            this.BeginningMinute = buffer[index++];
            this.EndHour = buffer[index++];
            this.EndMinute = buffer[index++];
        }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[PhoneNumberSettingsLength];
            int index = 0;
            GscString.CopyToArray(this.PhoneNumber, PhoneNumberLength, buffer, ref index);
            buffer[index++] = (byte)this.DialoutMode;
            buffer[index++] = this.Attempts;
            buffer[index++] = (byte)this.DialWhen;
            buffer[index++] = this.BeginningHour;
            buffer[index++] = this.BeginningMinute;
            buffer[index++] = this.EndHour;
            buffer[index++] = this.EndMinute;
            return buffer;
        }

        public DateTime BeginningToDate()
        {
            return CreateDateTime(this.BeginningHour, this.BeginningMinute);
        }

        public DateTime EndToDate()
        {
            return CreateDateTime(this.EndHour, this.EndMinute);
        }
        /// <summary>
        /// Builds 1 January of year 1, the year of DateTime.MinValue, so only the time of day
        /// carries meaning. An hour above 23 or a minute above 59 makes the DateTime constructor
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime CreateDateTime(int hour, int minute)
        {
            DateTime returnValue = DateTime.MinValue;
            returnValue = new DateTime(returnValue.Year, 1, 1, hour, minute, 0);
            return returnValue;
        }

        /// <summary>
        /// Keeps only the hour and minute and drops the seconds and the date, so 08:30:45 is stored
        /// as 8 and 30.
        /// </summary>
        public void BeginningFromDate(DateTime value)
        {
            this.BeginningHour = (byte)value.Hour;
            this.BeginningMinute = (byte)value.Minute;
        }

        public void EndFromDate(DateTime value)
        {
            this.EndHour = (byte)value.Hour;
            this.EndMinute = (byte)value.Minute;
        }
        #endregion
    }
}
