/*
 * Describes one alarm source for email alerts (a unit on a named network, one channel or all of
 * them, and an alarm category) and tests alarms against it by comparing the site, unit, channel
 * and the category that GetAlarmType derives.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.EmailAlerts
{
    [Serializable]
    public class ChannelDefinition
    {
        public string NetworkName { get; set; }
        public int UnitID { get; set; }
        public int ChannelNumber { get; set; }
        public bool AnyChannel { get; set; }
        public EmailAlarmType EmailAlarmType { get; set; }

        /// <summary>
        /// All three tests must pass; for example, AnyChannel true with type Meter matches a
        /// HighLimit alarm on any channel of that unit. The alarm's list, unit and site must be
        /// non-null.
        /// </summary>
        public bool Matches(IAlarm alarm)
        {
            bool matchesSite = (alarm.MyAlarmList.MyUnit.MySite.NetworkName == NetworkName) && (alarm.MyAlarmList.MyUnit.UnitId == UnitID);
            bool matchesChannel = (AnyChannel) || (ChannelNumber == alarm.Channel);
            bool matchesType = GetAlarmType(alarm) == EmailAlarmType;
            return matchesSite && matchesChannel && matchesType;
        }

        private static EmailAlarmType GetAlarmType(IAlarm alarm)
        {
            switch(alarm.AlarmType)
            {
                case AlarmType.User:
                    return EmailAlarmType.User;
                case AlarmType.System:
                    return EmailAlarmType.System;
                case AlarmType.Status:
                    return EmailAlarmType.Status;
                // Meter alarms (high and low limit; another version named them floating and
                // level) share the Meter category, so one definition covers both.
                case AlarmType.HighLimit:
                case AlarmType.LowLimit:
                    return EmailAlarmType.Meter;
                // Any other alarm type becomes None, so it matches only a definition whose type is
                // None.
                default:
                    return EmailAlarmType.None;
            }
        }
    }
}
