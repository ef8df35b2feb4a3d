/*
 * Carries a channel's calibration constant and four limits in a 13-byte payload: a channel byte, a
 * big-endian 32-bit float, and four big-endian 16-bit limits. The buffer constructor and GetBytes
 * use the same field order, so a change to one needs the same change in the other.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class ChangeCalibrationConstant : Packet
    {
        /// <summary>
        /// 1 channel byte + 4 float bytes + 4 limits × 2 bytes.
        /// </summary>
        public const int Size = 13;

        public byte ChannelNumber { get; set; }
        public float CalibrationConstant { get; set; }
        public ushort SecondLowerLimit { get; set; }
        public ushort FirstLowerLimit { get; set; }
        public ushort FirstUpperLimit { get; set; }
        public ushort SecondUpperLimit { get; set; }

        public ChangeCalibrationConstant(byte[] buffer)
            : base(buffer)
        {
            int startIndex = 0;
            ChannelNumber = Payload[startIndex++];
            CalibrationConstant = GscBigEndianConverter.ToSingle(Payload, ref startIndex);
            // On the wire the limits come in the order second lower, first lower, first upper,
            // second upper, not grouped as pairs.
            SecondLowerLimit = GscBigEndianConverter.ToUInt16(Payload, ref startIndex);
            FirstLowerLimit = GscBigEndianConverter.ToUInt16(Payload, ref startIndex);
            FirstUpperLimit = GscBigEndianConverter.ToUInt16(Payload, ref startIndex);
            SecondUpperLimit = GscBigEndianConverter.ToUInt16(Payload, ref startIndex);
        }

        public ChangeCalibrationConstant(PacketAddress address, byte channelNumber, float calibrationConstant, ushort secondLowerLimit, ushort firstLowerLimit, ushort firstUpperLimit, ushort secondUpperLimit)
            : base(PacketType.ChangeCalibrationConstant, address)
        {
            ChannelNumber = channelNumber;
            CalibrationConstant = calibrationConstant;
            SecondLowerLimit = secondLowerLimit;
            FirstLowerLimit = firstLowerLimit;
            FirstUpperLimit = firstUpperLimit;
            SecondUpperLimit = secondUpperLimit;
        }

        public override byte[] GetBytes()
        {
            // The fixed 13-byte size is set before the fields are written into Payload.
            SetDataSize(13);
            int startIndex = 0;
            Payload[startIndex++] = ChannelNumber;
            GscBigEndianConverter.CopyToArray(CalibrationConstant, Payload, ref startIndex);
            GscBigEndianConverter.CopyToArray(SecondLowerLimit, Payload, ref startIndex);
            GscBigEndianConverter.CopyToArray(FirstLowerLimit, Payload, ref startIndex);
            GscBigEndianConverter.CopyToArray(FirstUpperLimit, Payload, ref startIndex);
            GscBigEndianConverter.CopyToArray(SecondUpperLimit, Payload, ref startIndex);
            return base.GetBytes();
        }

        public override string ToString()
        {
            // The channel number is not part of this text.
            return string.Format("{0} [Constant: {1} Limits: {2}, {3}, {4}, {5}]", base.ToString(), CalibrationConstant, SecondLowerLimit, FirstLowerLimit, FirstUpperLimit, SecondUpperLimit);
        }
    }
}
