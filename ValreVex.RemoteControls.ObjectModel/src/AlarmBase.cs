using System;
using System.Text;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Base of the alarms of every unit family: holds what <see cref="IAlarm"/> describes and works
    /// out the times, duration and source identifier from it.
    /// </summary>
    public abstract class AlarmBase : IAlarm
    {
        /// <summary>
        /// For XML serialization; the alarm list is set afterwards.
        /// </summary>
        protected AlarmBase()
        {
        }

        protected AlarmBase(IAlarmList myAlarmList)
        {
            MyAlarmList = myAlarmList;
        }

        public IAlarmList MyAlarmList { get; protected set; }

        public int Channel { get; set; }
        public string ChannelName { get; set; }
        public DateTime AlarmUtcTime { get; set; }
        public DateTime InactiveTime { get; set; }
        public DateTime ClearedTime { get; set; }
        public string Message { get; set; }
        public string RawMessage { get; set; }
        public bool Cleared { get; set; }
        public bool IsNew { get; set; }
        public AlarmType AlarmType { get; set; }
        public AlarmSeverity Severity { get; set; }
        public AlarmDisposition Disposition { get; set; }
        public int AlarmClass { get; set; }
        public int SourceIndex { get; set; }
        public int Priority { get; set; }

        public DateTime AlarmLocalTime
        {
            get { return AlarmUtcTime.ToLocalTime(); }
        }

        /// <summary>
        /// From the alarm time to the time it went inactive, or to now while it has not.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (Disposition == AlarmDisposition.Inactive && InactiveTime >= AlarmUtcTime)
                {
                    return InactiveTime - AlarmUtcTime;
                }
                return DateTime.UtcNow - AlarmUtcTime;
            }
        }

        public string DurationString
        {
            get
            {
                switch (Disposition)
                {
                    case AlarmDisposition.Active:
                        return "(Active)";
                    case AlarmDisposition.Incidental:
                        return "(Incident)";
                    case AlarmDisposition.Inactive:
                        // An inactive time before the alarm time (never set) has no duration to show.
                        return InactiveTime >= AlarmUtcTime ? GetDurationString(InactiveTime - AlarmUtcTime) : "(Unknown)";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// True for alarms that are never grouped with earlier alarms of the same source.
        /// </summary>
        public virtual bool IsAlwaysUnique
        {
            get { return false; }
        }

        public virtual uint UniqueSourceIdentifier
        {
            get { return GetUniqueSourceIdentifier(AlarmClass, SourceIndex); }
        }

        /// <summary>
        /// A key that is the same for repeats of one alarm from one source.
        /// </summary>
        public virtual string Hash()
        {
            return string.Format("{0}|{1}|{2}|{3}|{4}", AlarmClass, SourceIndex, AlarmType, Severity, Message);
        }

        /// <summary>
        /// The alarm type in words, e.g. "High Limit Alarm".
        /// </summary>
        public virtual string GetAlarmTypeDescription()
        {
            string name = AlarmType.ToString();
            var words = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                {
                    words.Append(' ');
                }
                words.Append(name[i]);
            }
            if (!name.EndsWith("Alarm"))
            {
                words.Append(" Alarm");
            }
            return words.ToString();
        }

        /// <summary>
        /// A duration as [d.]hh:mm:ss.
        /// </summary>
        public static string GetDurationString(TimeSpan duration)
        {
            if (duration.Days > 0)
            {
                return string.Format("{0}.{1:00}:{2:00}:{3:00}", duration.Days, duration.Hours, duration.Minutes, duration.Seconds);
            }
            return string.Format("{0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
        }

        /// <summary>
        /// One number for an alarm's source within its unit: the alarm class in the top byte, the
        /// source index in the lower three.
        /// </summary>
        public static uint GetUniqueSourceIdentifier(int alarmClass, int sourceIndex)
        {
            return ((uint)(alarmClass & 0xFF) << 24) | ((uint)sourceIndex & 0xFFFFFF);
        }
    }
}
