namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// One channel of a capture: its meter reading, and its bits of the capture's status, relay
    /// and mute masks (bit n is channel n).
    /// </summary>
    public class IOUpdateValue
    {
        public int Channel { get; private set; }
        public ushort RawMeterValue { get; set; }
        public StatusChannelValue StatusValue { get; set; }
        public RelayState RelayState { get; set; }
        public bool StatusMuted { get; set; }
        public bool MeterMuted { get; set; }

        public IOUpdateValue(int channel, ushort rawMeterValue, ushort statusBits, ushort relayBits, ushort statusMuteBits, ushort meterMuteBits)
        {
            Channel = channel;
            RawMeterValue = rawMeterValue;
            int mask = 1 << channel;
            // A set status bit is the low (zero) level, a set relay bit is state B.
            StatusValue = (statusBits & mask) != 0 ? StatusChannelValue.Low : StatusChannelValue.High;
            RelayState = (relayBits & mask) != 0 ? RelayState.B : RelayState.A;
            StatusMuted = (statusMuteBits & mask) != 0;
            MeterMuted = (meterMuteBits & mask) != 0;
        }
    }
}
