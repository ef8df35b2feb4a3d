/*
 * Records one change of a status channel as a log row for the StatusChanges table, and as text for
 * CSV and plain logs. The constructor that takes a channel copies its unit, offset, channel
 * number, value and alarm state, and uses the on or off label as the message. GetValues returns
 * values in the same order as the FieldNames set by the parameterless constructor, so the two
 * lists must change together. ToCsvString and ToLogString both build their text through
 * GetLogString, which shows the channel number one higher than stored.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Logging
{
    // ValreVex.AutoPilot.AlarmState (the alarm grid\'s) would hide the channel alarm state here.
    using AlarmState = ValreVex.RemoteControls.ObjectModel.AlarmState;



	public class StatusLog : LogItemBase
	{
        public int ChannelNumber
        {
            get;
            set;
        }
        public string StatusMessage
        {
            get;
            set;
        }
        public bool StatusValue
        {
            get;
            set;
        }
        public AlarmState StatusAlarmState
        {
            get;
            set;
        }


        public StatusLog()
        {
            TableName = "StatusChanges";
            StatusMessage = "";

            // Clearing first drops any names already in the list, leaving exactly these nine
            // columns; each one is matched by position to the entry at the same index in
            // GetValues.
            FieldNames.Clear();
            FieldNames.Add("UTCDateTime");
            FieldNames.Add("NetworkName");
            FieldNames.Add("UnitName");
            FieldNames.Add("UnitID");
            FieldNames.Add("ChannelNumber");
            FieldNames.Add("StatusValue");
            FieldNames.Add("StatusMessage");
            FieldNames.Add("StatusStateID");
            FieldNames.Add("TimeZoneOffset");
        }

        public StatusLog(IStatusChannel data, DateTime timestamp)
            : this()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            Timestamp = timestamp;
            TimeZoneOffset = data.MyUnit.UtcOffset;
            Unit = data.MyUnit;
            ChannelNumber = data.ChannelNumber;
            // The message is the channel's on label when Value is true, and its off label
            // otherwise.
            StatusMessage = (data.Value) ? data.LabelOn : data.LabelOff;
            StatusValue = data.Value;
            // Critical takes precedence when both alarm flags are set; with neither set, the state
            // is Normal.
            if (data.CriticalAlarmStatus)
            {
                StatusAlarmState = AlarmState.Critical;
            }
            else if (data.WarningAlarmStatus)
            {
                StatusAlarmState = AlarmState.Warning;
            }
            else
            {
                StatusAlarmState = AlarmState.Normal;
            }

        }

        /// <summary>
        /// The order must follow FieldNames, so SiteName and SiteId fill the UnitName and UnitID
        /// columns, and the alarm state is stored as its int value.
        /// </summary>
        protected override IList<object> GetValues()
        {
            return new List<object>
            {
                Timestamp,
                NetworkName,
                SiteName,
                SiteId,
                ChannelNumber,
                StatusValue,
                StatusMessage,
                (int)StatusAlarmState,
                TimeZoneOffset
            };
        }

        public override string ToCsvString()
        {
            // CSV lines show local time, and the quotes around the log text keep any separator
            // inside the label from splitting the field.
            return TextDatabase.GetTimestampString(Timestamp.ToLocalTime())
                + TextDatabase.SeparatorString + "\"" + GetLogString(ChannelNumber, StatusMessage) + "\"";
        }

        public override string ToLogString()
        {
            return GetLogString(ChannelNumber, StatusMessage);
        }

        public static string GetLogString(int channelNumber, string statusMessage)
        {
            // Rejecting int.MaxValue keeps the increment below from wrapping round to
            // int.MinValue.
            if (channelNumber == int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("channelNumber");
            }

            // Stored numbers are shown one higher, so channel 0 with message "Open" gives "Status
            // change (Ch 1): Open".
            channelNumber = channelNumber + 1;

            return "Status change (Ch " + channelNumber + "): " + statusMessage;
        }
    }
}
