/*
 * Parses an incoming alarm packet with a 4-byte big-endian alias, a one-byte alarm count, and then
 * one alarm that Alarm.CreateAlarm reads from the following bytes. There is no GetBytes override.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class AlarmNotification : Packet
    {
        public GscAlias Alias { get; set; }
        public byte AlarmCount { get; set; }
        public Alarm Alarm { get; set; }

        public AlarmNotification(byte[] buffer) : base(buffer)
        {
            int index = 0;
            Alias = new GscAlias(GscBigEndianConverter.ToUInt32(Payload, ref index));
            AlarmCount = Payload[index++];
            Alarm = Alarm.CreateAlarm(Payload, ref index);
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), Alarm);
        }
    }
}
