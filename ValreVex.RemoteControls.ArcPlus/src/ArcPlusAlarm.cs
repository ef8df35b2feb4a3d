/*
 * Represents one alarm of a unit in the shared object model. The buffer constructor decodes a
 * protocol AlarmData and maps its enums onto the model's, and CreateAlarmData maps them back so
 * the alarm can be sent to the site. ClearAlarm uses that encoding to ask the site to clear the
 * alarm. Equals and GetHashCode decide which field values make two alarms equal.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// The most powerful way to implement an alarm
	/// </summary>
	public class ArcPlusAlarm : UniqueAlarm<AlarmCollection>
    {
        public new AlarmCollection MyAlarmList { get { return base.MyAlarmList; } protected set { base.MyAlarmList = value; } }
        /// <summary>
        /// ListIndex is the key AlarmCollection sorts on; the collection also renumbers it.
        /// </summary>
        public int ListIndex { get; set; }
        public ushort Alias { get; set; }
        /// <summary>
        /// Value is only set from a decoded buffer. CreateAlarmData writes ScaledValue and
        /// DecimalPlaces instead.
        /// </summary>
        public float Value { get; private set; }

        public short ScaledValue { get; set; }
        public byte DecimalPlaces { get; set; }

        public override bool IsAlwaysUnique
        {
            get
            {
                // Only the AlarmAdded and AlarmLimitDeviation classes return true; every other
                // class returns false.
                return AlarmClass == (int)ArcPlusAlarmClass.AlarmAdded ||
                    AlarmClass == (int)ArcPlusAlarmClass.AlarmLimitDeviation;
            }
        }

        public ArcPlusAlarm(AlarmCollection myAlarmList, int listIndex)
            : base(myAlarmList)
        {
            ListIndex = listIndex;
        }

        public ArcPlusAlarm(AlarmCollection myAlarmList, int listIndex, byte[] buffer)
            : this(myAlarmList, listIndex)
        {
            // Plain fields are copied one to one. In the three enum switches below, a protocol
            // value with no case leaves the model property unchanged.
            var ad = new AlarmData(buffer);
            AlarmClass = (int)ad.AlarmClass;
            AlarmUtcTime = ad.AlarmUtcTime;
            Channel = ad.Channel;
            Cleared = ad.Cleared;
            InactiveTime = ad.InactiveTime;
            Message = ad.Message;
            Priority = ad.Priority;
            RawMessage = ad.RawMessage;
            SourceIndex = ad.SourceIndex;
            ClearedTime = ad.ClearedTime;
            AlarmId = ad.AlarmId;
            Alias = ad.Alias;
            Value = ad.Value;
            ScaledValue = ad.ScaledValue;
            DecimalPlaces = ad.DecimalPlaces;
            switch (ad.Disposition)
            {
                case ArcPlusAlarmDisposition.Active:
                    Disposition = AlarmDisposition.Active;
                    break;
                case ArcPlusAlarmDisposition.Clear:
                    Disposition = AlarmDisposition.Clear;
                    break;
                case ArcPlusAlarmDisposition.Inactive:
                    Disposition = AlarmDisposition.Inactive;
                    break;
            }
            switch (ad.AlarmType)
            {
                case ArcPlusAlarmType.Channel:
                    AlarmType = ObjectModel.AlarmType.Channel;
                    break;
                case ArcPlusAlarmType.System:
                    AlarmType = ObjectModel.AlarmType.System;
                    break;
                case ArcPlusAlarmType.Input1:
                    AlarmType = ObjectModel.AlarmType.Input1;
                    break;
                case ArcPlusAlarmType.Autobalance:
                    AlarmType = ObjectModel.AlarmType.AutoBalance;
                    break;
                case ArcPlusAlarmType.Meter:
                    AlarmType = ObjectModel.AlarmType.Meter;
                    break;
                case ArcPlusAlarmType.SpecialStatus:
                    AlarmType = ObjectModel.AlarmType.Status;
                    break;
                case ArcPlusAlarmType.User:
                    AlarmType = ObjectModel.AlarmType.User;
                    break;
            }
            switch (ad.AlarmSeverity)
            {
                case ArcPlusAlarmSeverity.Warning:
                    Severity = AlarmSeverity.Warning;
                    break;
                case ArcPlusAlarmSeverity.Critical:
                    Severity = AlarmSeverity.Critical;
                    break;
            }
            // Names
            try
            {
                // Channel and Input1 alarms take their name from the label of the unit's meter
                // channel at ad.Channel. Autobalance alarms take it from the raw message, and
                // other types leave ChannelName unchanged.
                switch (ad.AlarmType)
                {
                    case ArcPlusAlarmType.Channel:
                    case ArcPlusAlarmType.Input1:
                        ChannelName = MyAlarmList.MyUnit.MeterChannels[ad.Channel].Label;
                        break;

                    case ArcPlusAlarmType.Autobalance:
                        ChannelName = RawMessage;
                        break;
                }
            }
            catch
            {
                // It is acceptable for this to fail.
            }
        }

        /// <summary>
        /// This constructor passes no alarm list to the base.
        /// </summary>
        public ArcPlusAlarm()
        {
        }

        protected override byte[] GetBytes()
        {
            return CreateAlarmData().GetBytes();
        }

        public AlarmData CreateAlarmData()
        {
            var ad = new AlarmData();
            ad.AlarmClass = (ArcPlusAlarmClass)AlarmClass;
            ad.AlarmUtcTime = AlarmUtcTime;
            ad.Channel = Channel;
            ad.Cleared = Cleared;
            ad.InactiveTime = InactiveTime;
            ad.Message = Message;
            ad.Priority = Priority;
            // A null RawMessage is replaced by Message, so the encoded alarm carries the message
            // text as its raw text.
            ad.RawMessage = RawMessage ?? Message;
            ad.SourceIndex = SourceIndex;
            ad.ClearedTime = ClearedTime;
            ad.AlarmId = AlarmId;
            ad.Alias = Alias;
            ad.ScaledValue = ScaledValue;
            ad.DecimalPlaces=DecimalPlaces;
            // These switches mirror the constructor's mappings, so decoding and then re-encoding
            // gives back the same disposition, type and severity. A model value with no case
            // leaves the AlarmData default in place.
            switch (Disposition)
            {
                case AlarmDisposition.Active:
                    ad.Disposition = ArcPlusAlarmDisposition.Active;
                    break;
                case AlarmDisposition.Clear:
                    ad.Disposition = ArcPlusAlarmDisposition.Clear;
                    break;
                case AlarmDisposition.Inactive:
                    ad.Disposition = ArcPlusAlarmDisposition.Inactive;
                    break;
            }
            switch (AlarmType)
            {
                case ObjectModel.AlarmType.Channel:
                    ad.AlarmType = ArcPlusAlarmType.Channel;
                    break;
                case ObjectModel.AlarmType.System:
                    ad.AlarmType = ArcPlusAlarmType.System;
                    break;
                case ObjectModel.AlarmType.Input1:
                    ad.AlarmType = ArcPlusAlarmType.Input1;
                    break;
                case ObjectModel.AlarmType.AutoBalance:
                    ad.AlarmType = ArcPlusAlarmType.Autobalance;
                    break;
                case ObjectModel.AlarmType.Meter:
                    ad.AlarmType = ArcPlusAlarmType.Meter;
                    break;
                case ObjectModel.AlarmType.Status:
                    ad.AlarmType = ArcPlusAlarmType.SpecialStatus;
                    break;
                case ObjectModel.AlarmType.User:
                    ad.AlarmType = ArcPlusAlarmType.User;
                    break;
            }
            switch (Severity)
            {
                case AlarmSeverity.Warning:
                    ad.AlarmSeverity = ArcPlusAlarmSeverity.Warning;
                    break;
                case AlarmSeverity.Critical:
                    ad.AlarmSeverity = ArcPlusAlarmSeverity.Critical;
                    break;
            }
            return ad;
        }

        public override void ClearAlarm()
        {
            // Create a special alarm that tells the site to mark as cleared
            var msg = new MsgSetParameter(new Pid(PidParameter.ClearCurrentAlarm), CreateAlarmData().GetBytes());
            // The request goes out through SendCommand. The local copy is marked as cleared only
            // while the site is connected; otherwise the list is left as it is.
            MyAlarmList.MyUnit.SendCommand(msg);
            if (MyAlarmList.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected)
            {
                MyAlarmList.MarkAsCleared(this);
            }
        }

        public override bool Equals(object obj)
        {
            var oAlarm = obj as ArcPlusAlarm;
            if ((object)oAlarm == null)
            {
                return false;
            }
            // Cleared, ClearedTime, Disposition, Message, InactiveTime and ListIndex are not
            // compared, so a cleared or renumbered copy of an alarm still equals the original.
            return AlarmId == oAlarm.AlarmId && Channel == oAlarm.Channel && AlarmClass == oAlarm.AlarmClass &&
                AlarmUtcTime == oAlarm.AlarmUtcTime && Alias == oAlarm.Alias && SourceIndex == oAlarm.SourceIndex &&
                Priority == oAlarm.Priority && RawMessage == oAlarm.RawMessage && Value == oAlarm.Value &&
                Severity == oAlarm.Severity && AlarmType == oAlarm.AlarmType;
        }

        public override int GetHashCode()
        {
            // Hashes only fields that Equals also compares, leaving out Severity, so equal alarms
            // always get the same hash.
            return AlarmUtcTime.GetHashCode() ^ (int)AlarmType ^ Alias ^ Channel ^ Value.GetHashCode() ^ AlarmId ^
                (RawMessage == null ? 0 : RawMessage.GetHashCode()) ^ AlarmClass ^ SourceIndex ^ Priority;
        }

        public override string ToString()
        {
            var result = String.Format("{0} ({1}): {2} {3} {4} Site: {5} Ch: {6} Val: {7} {8}",
                this.ListIndex,
                this.AlarmId,
                this.AlarmUtcTime,
                this.Severity,
                this.AlarmType,
                MyAlarmList.MyUnit,
                this.Channel,
                this.Value,
                this.Message);
            if (Cleared)
            {
                // The cleared text is appended directly after the message, with no separator.
                result += "Cleared " + ClearedTime;
            }
            return result;
        }
	}
}
