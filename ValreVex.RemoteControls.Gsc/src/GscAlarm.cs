/*
 * Builds the object-model alarm for a Gsc unit from a protocol alarm record. CreateAlarm copies
 * the message, converts the timestamp to UTC, then dispatches on the protocol alarm type to one of
 * the ReadAlarmData overloads. Those overloads set AlarmType, Severity, Channel, ChannelName and
 * SourceIndex from the unit's meter or status channel configuration. Meter severity comes from the
 * Meters set file when the channel's configuration is available, and from fixed defaults
 * otherwise. PendingRemoval is a mark used by GscAlarmList while it reconciles its contents
 * against a full alarm queue.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using AlarmSeverity = ValreVex.RemoteControls.ObjectModel.AlarmSeverity;
using AlarmType = ValreVex.RemoteControls.ObjectModel.AlarmType;

namespace ValreVex.RemoteControls.Gsc
{
    public sealed class GscAlarm
        : Alarm<GscAlarmList>
    {
        public GscAlarm(GscAlarmList list)
            : base(list) { }

        /// <summary>
        /// Set on every existing alarm at the start of GscAlarmList.LoadAlarmList and cleared when
        /// the incoming queue still holds a matching alarm; alarms still marked afterwards are
        /// removed from the list.
        /// </summary>
        internal bool PendingRemoval { get; set; }

        /// <summary>
        /// True only for user alarms; meter, status and invalid alarms report false.
        /// </summary>
        public override bool IsAlwaysUnique
        {
            get
            {
                return AlarmType == AlarmType.User;
            }
        }

        /// <summary>
        /// User alarms carry no channel data, so only the type is set; Channel, ChannelName,
        /// SourceIndex and Severity keep the values the constructor left.
        /// </summary>
        private void ReadAlarmData()
        {
            AlarmType = AlarmType.User;
        }

        /// <summary>
        /// The cast assumes the unit's meter channel at this number is a GscMeterChannel. Both
        /// lower limits map to LowLimit and both upper limits to HighLimit, so the first/second
        /// distinction survives only in the severity.
        /// </summary>
        private void ReadAlarmData(MeterAlarm alarm)
        {
            var channel = (GscMeterChannel)MyAlarmList.MyUnit.MeterChannels[alarm.ChannelNumber];

            switch (alarm.Limit)
            {
                case Protocol.MeterLimit.FirstLowerLimit:
                    AlarmType = AlarmType.LowLimit;
                    Severity = GetSeverity(channel, alarm.Limit);
                    break;

                case Protocol.MeterLimit.SecondLowerLimit:
                    AlarmType = AlarmType.LowLimit;
                    Severity = GetSeverity(channel, alarm.Limit);
                    break;

                case Protocol.MeterLimit.FirstUpperLimit:
                    AlarmType = AlarmType.HighLimit;
                    Severity = GetSeverity(channel, alarm.Limit);
                    break;

                case Protocol.MeterLimit.SecondUpperLimit:
                    AlarmType = AlarmType.HighLimit;
                    Severity = GetSeverity(channel, alarm.Limit);
                    break;

                default:
                    AlarmType = AlarmType.Invalid; // This case should never happen though
                    break;                            
            }

            Channel = alarm.ChannelNumber;
            ChannelName = MyAlarmList.MyUnit.MeterChannels[alarm.ChannelNumber].Label;
            // Packs the type above the low eight bits and the channel number into them; for
            // example a type whose integer value is 2 on channel 5 gives 2 * 256 + 5 = 517.
            SourceIndex = ((int)AlarmType << 8) + Channel;
        }

        /// <summary>
        /// With the Meters set file loaded and an entry for the channel, the configured severity of
        /// the matching limit is used; otherwise second limits are Critical and first limits
        /// Warning. A limit outside the four cases keeps the Warning default.
        /// </summary>
        private static AlarmSeverity GetSeverity(GscMeterChannel channel, Protocol.MeterLimit limit)
        {
            var res = AlarmSeverity.Warning;

            if (channel.ConfigurationAvailable)
            {
                // ConfigurationAvailable has already confirmed the Meters set file is present and
                // has an entry at this channel number, so the index is in range here.
                var settings = (channel.MyGscUnit.SetFiles[SetFileName.Meters] as Meters).Channels[channel.ChannelNumber];
                switch (limit)
                {
                    case Protocol.MeterLimit.SecondLowerLimit:
                        res = GetSeverity(settings.SecondLowerLimit.AlarmConfiguration.Severity);
                        break;

                    case Protocol.MeterLimit.SecondUpperLimit:
                        res = GetSeverity(settings.SecondUpperLimit.AlarmConfiguration.Severity);
                        break;

                    case Protocol.MeterLimit.FirstLowerLimit:
                        res = GetSeverity(settings.FirstLowerLimit.AlarmConfiguration.Severity);
                        break;

                    case Protocol.MeterLimit.FirstUpperLimit:
                        res = GetSeverity(settings.FirstUpperLimit.AlarmConfiguration.Severity);
                        break;
                }
            }
            else
            {
                switch (limit)
                {
                    case Protocol.MeterLimit.SecondUpperLimit:
                    case Protocol.MeterLimit.SecondLowerLimit:
                        res = AlarmSeverity.Critical;
                        break;

                    case Protocol.MeterLimit.FirstUpperLimit:
                    case Protocol.MeterLimit.FirstLowerLimit:
                        res = AlarmSeverity.Warning;
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Only a configured Critical yields Critical; any other configured value yields Warning.
        /// </summary>
        private static AlarmSeverity GetSeverity(ValreVex.RemoteControls.Gsc.Configuration.AlarmSeverity severity)
        {
            if (severity == Configuration.AlarmSeverity.Critical)
            {
                return AlarmSeverity.Critical;
            }
            else // None (disabled) included
            {
                return AlarmSeverity.Warning;
            }
        }

        /// <summary>
        /// The reported state picks between the channel's high and low severity settings, and the
        /// matching high or low label becomes ChannelName.
        /// </summary>
        private void ReadAlarmData(StatusAlarm alarm)
        {
            AlarmType = AlarmType.Status;
            Channel = alarm.ChannelNumber;
            // Same packing as for meter alarms, so a status alarm and a meter alarm on the same
            // channel number get different indexes.
            SourceIndex = ((int)AlarmType << 8) + Channel;

            var channel = (GscStatusChannel)MyAlarmList.MyUnit.StatusChannels[alarm.ChannelNumber];

            if (alarm.StatusValue == StatusChannelValue.High)
            {
                // If the configured severity is neither Critical nor Warning, no case matches and
                // Severity keeps its current value.
                switch (channel.AlarmSeverityHigh)
                {
                    case ValreVex.RemoteControls.Gsc.Configuration.AlarmSeverity.Critical:
                        Severity = AlarmSeverity.Critical;
                        break;

                    case ValreVex.RemoteControls.Gsc.Configuration.AlarmSeverity.Warning:
                        Severity = AlarmSeverity.Warning;
                        break;
                }

                ChannelName = channel.HighLabel;
            }
            else
            {
                switch (channel.AlarmSeverityLow)
                {
                    case ValreVex.RemoteControls.Gsc.Configuration.AlarmSeverity.Critical:
                        Severity = AlarmSeverity.Critical;
                        break;

                    case ValreVex.RemoteControls.Gsc.Configuration.AlarmSeverity.Warning:
                        Severity = AlarmSeverity.Warning;
                        break;
                }

                ChannelName = channel.LowLabel;
            }         
        }

        /// <summary>
        /// Factory used by GscAlarmList for single notifications and for full queue loads. Null
        /// arguments throw ArgumentNullException; an alarm type other than Meter, Status or
        /// UserAlarm yields an alarm with only Message and AlarmUtcTime set.
        /// </summary>
        public static GscAlarm CreateAlarm(GscAlarmList list, Alarm alarm)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }

            GscAlarm res = new GscAlarm(list);

            res.Message       = alarm.Message;
            // The protocol timestamp is treated as site-local time and converted to UTC with the
            // site's configured time zone name.
            res.AlarmUtcTime  = TimeZoneConverter.SiteTimeToUtc(alarm.Timestamp, list.MyUnit.MySite.TimeZoneName);

            switch (alarm.AlarmType)
            {
                case Protocol.AlarmType.Meter:
                    // The cast assumes a record tagged Meter is a MeterAlarm instance; a mismatch
                    // throws InvalidCastException.
                    res.ReadAlarmData((MeterAlarm)alarm);
                    break;

                case Protocol.AlarmType.Status:
                    res.ReadAlarmData((StatusAlarm)alarm);
                    break;

                case Protocol.AlarmType.UserAlarm:
                    res.ReadAlarmData();
                    break;
            }

            return res;
        }
    }
}
