/*
 * Encodes a date and time in an 8-byte payload: a 6-byte TimeF value, a weekday byte and a DST
 * flag byte. Outgoing packets are typed SetDateTime, and the buffer constructor reads the same
 * layout.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class GetSetDateTime : Packet
    {
        public const int Size = 8;

        public DateTime DateValue { get; set; }
        public byte Weekday { get; set; }
        public bool Dst { get; set; }

        public GetSetDateTime(byte[] buffer) : base(buffer)
        {
            int startIndex = 0;
            DateValue = TimeF.GetDateValue(Payload, ref startIndex);
            Weekday = Payload[startIndex++];
            // Any nonzero byte reads as true. When writing, Convert.ToByte gives 1 or 0.
            Dst = Convert.ToBoolean(Payload[startIndex++]);
        }

        public GetSetDateTime(PacketAddress address, DateTime dateValue, byte weekday, bool dst)
            : base(PacketType.SetDateTime, address)
        {
            DateValue = dateValue;
            // The weekday is stored as given and is not checked against DateValue.
            Weekday = weekday;
            Dst = dst;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(8);
            int startIndex = 0;
            TimeF.CopyToArray(DateValue, Payload, ref startIndex);
            Payload[startIndex++] = Weekday;
            Payload[startIndex++] = Convert.ToByte(Dst);
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1} Weekday: {2} DST: {3}]", base.ToString(), DateValue, Weekday, Dst);
        }
    }
}
