using System;
using ValreVex.Core;
using System.Text;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// One alarm record, as a unit sends it in an alarm notification and keeps it in its alarm
    /// queue. Records have a fixed size: time (TimeF), alarm type, channel, the limit or level that
    /// alarmed, then the message text (ASCII, padded with zeros).
    /// </summary>
    public abstract class Alarm
    {
        public const int MessageSize = 32;
        public const int Size = TimeF.Size + 3 + MessageSize;

        public DateTime Timestamp { get; set; }
        public AlarmType AlarmType { get; private set; }
        public int ChannelNumber { get; set; }
        public string Message { get; set; }

        protected Alarm(AlarmType alarmType)
        {
            AlarmType = alarmType;
            Message = "";
        }

        /// <summary>
        /// Reads the record at index and moves index past it.
        /// </summary>
        public static Alarm CreateAlarm(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (index < 0 || index + Size > buffer.Length)
            {
                throw new PacketException("Alarm record too short");
            }

            DateTime timestamp = TimeF.GetDateValue(buffer, ref index);
            AlarmType type = (AlarmType)buffer[index++];
            int channel = buffer[index++];
            byte condition = buffer[index++];

            Alarm alarm;
            switch (type)
            {
                case AlarmType.Meter:
                    alarm = new MeterAlarm((MeterLimit)condition);
                    break;
                case AlarmType.Status:
                    alarm = new StatusAlarm((StatusChannelValue)condition);
                    break;
                case AlarmType.System:
                    alarm = new SystemAlarm();
                    break;
                default:
                    throw new PacketException("Unknown alarm type");
            }

            alarm.Timestamp = timestamp;
            alarm.ChannelNumber = channel;
            alarm.Message = Encoding.ASCII.GetString(buffer, index, MessageSize).TrimEnd('\0', ' ');
            index += MessageSize;
            return alarm;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", Timestamp, AlarmType, Message);
        }
    }

    /// <summary>
    /// A meter channel that crossed one of its limits.
    /// </summary>
    public class MeterAlarm : Alarm
    {
        public MeterLimit Limit { get; set; }

        public MeterAlarm(MeterLimit limit)
            : base(AlarmType.Meter)
        {
            Limit = limit;
        }
    }

    /// <summary>
    /// A status channel that went to its alarm level.
    /// </summary>
    public class StatusAlarm : Alarm
    {
        public StatusChannelValue StatusValue { get; set; }

        public StatusAlarm(StatusChannelValue statusValue)
            : base(AlarmType.Status)
        {
            StatusValue = statusValue;
        }
    }

    /// <summary>
    /// An alarm of the unit itself; only its message says what happened.
    /// </summary>
    public class SystemAlarm : Alarm
    {
        public SystemAlarm()
            : base(AlarmType.System)
        {
        }
    }
}
