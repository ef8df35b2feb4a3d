using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Text;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using System.Net;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the Time configuration settings of an ArcPlus unit.
    /// </summary>
    public class TimeSettings : ArcPlusSettings
    {
        /// <summary>
        /// Maximum length for the DST abbreviations
        /// </summary>
        public const int MaxAbbreviationLength = 3;

        /// <summary>
        /// Set only by SetLocalTimeDifference; it is zero until the site's local time has been
        /// read.
        /// </summary>
        private TimeSpan m_localTimeDifference;

        #region ExtendedProperties

        /// <summary>
        /// Difference between current Arc time and ArcPlus time.  In seconds - positive indicates Arc is ahead.
        /// </summary>
        public int TimeDifference { get; set; }

        /// <summary>
        /// Gets the current date and time on the Arc.
        /// </summary>
        public DateTime CurrentArcTime => DateTime.Now.AddSeconds(TimeDifference);

        /// <summary>
        /// Gets the time on the ArcPlus.
        /// </summary>
        public DateTime CurrentArcLocalTime => DateTime.Now.Add(m_localTimeDifference);

        #endregion ExtendedProperties

        #region NonVolatilePidValues
        /// <summary>
        /// Offset, in minutes, to be used for UTC - Ex: total minutes = -300
        /// </summary>
        [PidProperty(PidParameter.UtcOffset, 2)]
        [RequiredPidProperty]
        public short UtcOffset
        {
            get
            {
                return ArcData[PidParameter.UtcOffset, this].ToShort();
            }

            set
            {
                ArcData[PidParameter.UtcOffset, this].SetData(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Daylight Savings Time (DST) is currently used.
        /// </summary>
        [PidProperty(PidParameter.TimeAutoDst, 1)]
        [RequiredPidProperty]
        public bool UseDst
        {
            get
            {
                return ArcData[PidParameter.TimeAutoDst, this].ToBool();

            }

            set
            {
                ArcData[PidParameter.TimeAutoDst, this].SetData(value);
            }
        }

        /// <summary>
        /// Specifies when DST should be applied.
        /// </summary>
        [PidProperty(PidParameter.TimeStartDaylight, 4)]
        [RequiredPidProperty]
        public DstDateDefinition DaylightStartTime
        {
            get
            {
                return new DstDateDefinition(ArcData[PidParameter.TimeStartDaylight, this].Data);
            }

            set
            {
                // The null check prevents a null write; the rule is identical for
                // DaylightStopTime.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                else
                    ArcData[PidParameter.TimeStartDaylight, this].SetData(value.Data);
            }
        }

        /// <summary>
        /// Specifies when DST should no longer be in effect.
        /// </summary>
        [PidProperty(PidParameter.TimeStopDaylight, 4)]
        [RequiredPidProperty]
        public DstDateDefinition DaylightStopTime
        {
            get
            {
                return new DstDateDefinition(ArcData[PidParameter.TimeStopDaylight, this].Data);
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                else
                    ArcData[PidParameter.TimeStopDaylight, this].SetData(value.Data);
            }
        }

        /// <summary>
        /// Specifies the number of minutes to be used when applying DST.
        /// </summary>
        [PidProperty(PidParameter.TimeDaylightOffset, 1)]
        [RequiredPidProperty]
        public byte DaylightOffset
        {
            get
            {
                return ArcData[PidParameter.TimeDaylightOffset, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.TimeDaylightOffset, this].SetData(value);
            }
        }

        /// <summary>
        /// Prefered Date Format
        /// </summary>
        [PidProperty(PidParameter.TimeDateFormat, 1)]
        public DateFormat DateFormat
        {
            get
            {
                return (DateFormat)ArcData[PidParameter.TimeDateFormat, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.TimeDateFormat, this].SetData((byte)value);
            }
        }

        /// <summary>
        /// 3 ASCII character for the abbreviation for Standard Time.
        /// Padded with spaces.
        /// </summary>
        [PidProperty(PidParameter.TimeZoneAbbr, 6)]
        [RequiredPidProperty]
        public string StandardTimeAbbreviation
        {
            get
            {
                // The first 3 bytes of the shared 6-byte field hold the standard abbreviation.
                return System.Text.Encoding.ASCII.GetString(ArcData[PidParameter.TimeZoneAbbr, this].Data, 0, MaxAbbreviationLength);
            }

            set
            {
                // Both abbreviations share one field, so the other half is read and written back
                // with this one. Text longer than 3 characters is not cut, which makes the field
                // longer than 6 bytes.
                string DstAbbr = DaylightTimeAbbreviation.PadRight(MaxAbbreviationLength,' ');
                value = value.PadRight(MaxAbbreviationLength,' ');
                ArcData[PidParameter.TimeZoneAbbr, this].SetData(System.Text.Encoding.ASCII.GetBytes(value + DstAbbr));
            }
        }

        /// <summary>
        /// 3 ASCII character for the abbreviation for Daylight Time.
        /// Padded with spaces.
        /// </summary>
        public string DaylightTimeAbbreviation
        {
            get
            {
                // Bytes 3 to 5 of the shared field hold the daylight abbreviation.
                return System.Text.Encoding.ASCII.GetString(ArcData[PidParameter.TimeZoneAbbr, this].Data, MaxAbbreviationLength, MaxAbbreviationLength);
            }

            set
            {
                // The standard half is kept by rebuilding the whole 6 bytes, standard abbreviation
                // first.
                string StdAbbr = StandardTimeAbbreviation.PadRight(MaxAbbreviationLength,' ');
                value = value.PadRight(MaxAbbreviationLength,' ');
                ArcData[PidParameter.TimeZoneAbbr, this].SetData(System.Text.Encoding.ASCII.GetBytes(StdAbbr + value));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the subunit was initialized with the correct time from a master ArcPlus.
        /// </summary>
        public bool TimeInitialized { get; set; }

        /// <summary>
        /// IP Address of the SNTP Server
        /// </summary>
        [PidProperty(PidParameter.SntpServerIp, 4)]
        public IPAddress SntpServerAddress
        {
            get
            {
                // Four stored bytes are converted to an IPv4 address, starting at offset 0.
                return PidValue.ConvertToIPAddress(ArcData[PidParameter.SntpServerIp, this].Data,0);
            }

            set
            {
                ArcData[PidParameter.SntpServerIp, this].SetData(value);
            }
        }

        /// <summary>
        /// SNTP poll period in seconds (unsigned integer, 0-604800).
        /// </summary>
        [PidProperty(PidParameter.SntpPollPeriod, 4)]
        public uint SntpPollPeriod
        {
            get
            {
                return ArcData[PidParameter.SntpPollPeriod, this].ToUInt32();

            }

            set
            {
                ArcData[PidParameter.SntpPollPeriod, this].SetData(value);
            }
        }

        /// <summary>
        /// UDP port of the SNTP Server
        /// </summary>
        [PidProperty(PidParameter.SntpServerPort, 2)]
        public int SntpServerPort
        {
            get
            {
                return ArcData[PidParameter.SntpServerPort, this].ToUInt16();

            }

            set
            {
                // The port is cast to ushort, so values outside 0 to 65535 wrap.
                ArcData[PidParameter.SntpServerPort, this].SetData((ushort)value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the TimeSettings class.
        /// </summary>
        /// <param name="myArcPlus">The ArcPlus unit that owns this time configuration.</param>
        public TimeSettings(ArcPlusUnit myArcPlus) : base(myArcPlus)
        {
            // Subscribes for the object's whole life so every time update from the unit
            // recalculates TimeDifference.
            this.MyArcPlus.MySite.UnitDataUpdate += MyArcPlusSite_UnitDataUpdate;
        }

        /// <summary>
        /// Transmits the current time to the ArcPlus.
        /// </summary>
        public void SetTime()
        {
            // The time is sent as UTC in the unit's own seconds format.
            int TimeToSend = (int)ArcTime.GetArcTime(DateTime.UtcNow);

            MyArcPlus.MySite.Connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.TimeAndDate), BitConverter.GetBytes(TimeToSend)), MyArcPlus.SiteLetter);
            // Flushes right away so the time is not delayed behind other queued messages.
            MyArcPlus.MySite.Connection.FlushQueue();
            // Assumes the unit now matches this machine, without waiting for confirmation.
            TimeDifference = 0;
            TimeInitialized = true;
        }

        /// <summary>
        /// Records the difference between the local time of the remote unit and the local time of this machine.
        /// </summary>
        /// <param name="remoteSiteLocalTime">local time of the remote unit, as it knows it.</param>
        public void SetLocalTimeDifference(DateTime remoteSiteLocalTime)
        {
            this.m_localTimeDifference = remoteSiteLocalTime.Subtract(DateTime.Now);
        }

        /// <summary>
        /// Sends a remote request for the current time on the ArcPlus.
        /// </summary>
        public void RefreshTime()
        {
            // Stays false until the reply reaches MyArcPlusSite_UnitDataUpdate.
            this.TimeInitialized = false;
            MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.TimeAndDate)), MyArcPlus.SiteLetter);
            MyArcPlus.MySite.Connection.FlushQueue();
        }

        /// <summary>
        /// Sends a remote request for the local time on the remote unit.
        /// </summary>
        public void RefreshSiteLocalTime()
        {
            Pid TimeAndDateLocalPid = new Pid(PidParameter.TimeLocal);
            this.ArcData.RegisterPid(TimeAndDateLocalPid);
            ArcData.PollUninitialized(this.MyArcPlus.MySite.Connection, this.MyArcPlus.SiteLetter);
            // Waits at most the connection's maximum response time; on timeout the value read next
            // may still be uninitialized.
            Core.Timeout.Wait(this.MyArcPlus.MySite.ActiveConnection.MaxResponseTime, () => !this.ArcData.Uninitialized);

            this.SetLocalTimeDifference(ArcTime.GetDateTime(this.ArcData[TimeAndDateLocalPid].ToUInt32()));
            // Set even if the wait above timed out.
            this.TimeInitialized = true;
        }

        /// <summary>
        /// Raised when data is updated in the ArcPlus, used to synchronize the clock.
        /// </summary>
        /// <param name="sender">The site that raised the event.</param>
        /// <param name="e">The updated value.</param>
        private void MyArcPlusSite_UnitDataUpdate(object sender, DataUpdateEventArgs e)
        {
            // Every data update passes through here; only the time-and-date parameter is handled.
            if (e.PidValue.Pid.Parameter == PidParameter.TimeAndDate)
            {
                DateTime dt = ArcTime.GetDateTime(e.PidValue.ToUInt32());
                // Converted to local time so it compares correctly with DateTime.Now.
                dt = dt.ToLocalTime();
                // Fractions are truncated; a unit 90.7 s ahead gives 90.
                TimeDifference = (int)(dt - DateTime.Now).TotalSeconds;
                TimeInitialized = true;
            }
        }

        #endregion
    }
}
