namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// The status of a unit. Payload: its alias (4 bytes), a flags byte (bit 0 local control,
    /// bit 1 alarms pending, bit 2 captures pending), its name (20-byte field) and its firmware
    /// version (16-byte field).
    /// </summary>
    public class UnitStatus : Packet
    {
        public const int UnitNameSize = 20;
        public const int FirmwareVersionSize = 16;

        public GscAlias Alias { get; set; }
        public bool LocalControl { get; set; }
        public bool AlarmsPending { get; set; }
        public bool CapturesPending { get; set; }
        public string UnitName { get; set; }
        public string FirmwareVersionString { get; set; }

        public UnitStatus(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            Alias = new GscAlias(GscBigEndianConverter.ToUInt32(Payload, ref index));
            byte flags = Payload[index++];
            LocalControl = (flags & 0x01) != 0;
            AlarmsPending = (flags & 0x02) != 0;
            CapturesPending = (flags & 0x04) != 0;
            UnitName = GscString.GetString(Payload, ref index, UnitNameSize);
            FirmwareVersionString = GscString.GetString(Payload, ref index, FirmwareVersionSize);
        }

        public override string ToString()
        {
            return string.Format("{0} [{1} {2}]", base.ToString(), UnitName, FirmwareVersionString);
        }
    }

    /// <summary>
    /// A unit status the unit sends on its own; same layout as UnitStatus.
    /// </summary>
    public class UnitStatusNotification : UnitStatus
    {
        public UnitStatusNotification(byte[] buffer)
            : base(buffer)
        {
        }
    }
}
