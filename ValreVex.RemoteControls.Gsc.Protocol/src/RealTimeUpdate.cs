using System;
using ValreVex.Core;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// A real-time update a unit sends on its own, outside the standard packets. Layout: start
    /// byte 142, a byte with the number of status ports in its high nibble and of all ports in its
    /// low nibble, the unit number, the first meter channel, two bytes per port (meter readings,
    /// then 16-bit status masks, bit n is channel n of that port), and a two-byte checksum (the
    /// sum of all bytes before it, as in standard packets).
    /// </summary>
    public class RealTimeUpdate
    {
        public const byte StartByte = 142;
        public const int HeaderSize = 4;

        public int UnitNumber { get; private set; }
        public IList<RealTimeMeterValue> MeterValues { get; private set; }
        public IList<StatusChannelValue> StatusValues { get; private set; }

        private readonly byte[] m_buffer;

        public RealTimeUpdate(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (buffer.Length < HeaderSize + Packet.ChecksumSize || buffer[0] != StartByte)
            {
                throw new PacketException("Invalid real-time header");
            }

            int ports = buffer[1] & 0x0F;
            int statusPorts = buffer[1] >> 4;
            if (statusPorts > ports || buffer.Length != HeaderSize + ports * 2 + Packet.ChecksumSize)
            {
                throw new PacketException("Invalid real-time packet size");
            }

            int checksumIndex = buffer.Length - Packet.ChecksumSize;
            if (GscBigEndianConverter.ToUInt16(buffer, checksumIndex) != Packet.GetChecksum(buffer, checksumIndex))
            {
                throw new PacketException("Bad checksum");
            }

            m_buffer = (byte[])buffer.Clone();
            UnitNumber = buffer[2];
            int firstChannel = buffer[3];
            int index = HeaderSize;

            MeterValues = new List<RealTimeMeterValue>();
            for (int port = 0; port < ports - statusPorts; port++)
            {
                MeterValues.Add(new RealTimeMeterValue(firstChannel + port, GscBigEndianConverter.ToUInt16(buffer, ref index)));
            }

            StatusValues = new List<StatusChannelValue>();
            for (int port = 0; port < statusPorts; port++)
            {
                ushort bits = GscBigEndianConverter.ToUInt16(buffer, ref index);
                for (int bit = 0; bit < 16; bit++)
                {
                    StatusValues.Add((bits & (1 << bit)) != 0 ? StatusChannelValue.Low : StatusChannelValue.High);
                }
            }
        }

        /// <summary>
        /// The bytes as received (a copy), as the traffic monitor shows them.
        /// </summary>
        public byte[] GetBytes()
        {
            return (byte[])m_buffer.Clone();
        }

        public override string ToString()
        {
            return string.Format("Real-time update from {0}", UnitNumber);
        }
    }

    /// <summary>
    /// A meter reading of a real-time update.
    /// </summary>
    public class RealTimeMeterValue
    {
        public int ChannelNumber { get; private set; }
        public ushort RawMeterValue { get; private set; }

        public RealTimeMeterValue(int channelNumber, ushort rawMeterValue)
        {
            ChannelNumber = channelNumber;
            RawMeterValue = rawMeterValue;
        }
    }
}
