/*
 * Represents an acknowledgement packet whose payload starts with two big-endian 16-bit values,
 * followed by optional extra bytes. Outgoing acks pass through a chain of constructors that all
 * end in the five-argument one, and GetBytes writes the fields into the base packet's Payload.
 * Incoming acks are first parsed from a raw buffer by the base constructor and then split into the
 * same fields.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class Ack : Packet
    {
        /// <summary>
        /// The two 16-bit values take 2 + 2 bytes, which is the fixed part of every ack payload.
        /// </summary>
        public const int MinimumAckSize = 4;
        public const int MaximumAckDataSize = 32;
        public ushort Value1 { get; set; }
        public ushort Value2 { get; set; }
        /// <summary>
        /// The base ack always reports success, and derived types can override this.
        /// </summary>
        public virtual bool Success=> true; 
        public byte[] AckData { get; set; }
        
        public Ack(PacketType packetType, PacketAddress address, ushort value1) : this(packetType, address, value1, 0)
        {
        }
        public Ack(PacketType packetType, PacketAddress address) : this(packetType, address, 0)
        {
        }
        public Ack(PacketType packetType, PacketAddress address, ushort value1, byte[] ackData) : this(packetType, address, value1, 0, ackData)
        {
        }

        public Ack(PacketType packetType, PacketAddress address, ushort value1, ushort value2)
            : this(packetType, address, value1, value2, new byte[0])
        {
        }
        /// <summary>
        /// Every shorter overload ends here, with zero for any missing value and an empty array for
        /// missing data.
        /// </summary>
        public Ack(PacketType packetType, PacketAddress address, ushort value1, ushort value2, byte[] ackData)
            : base(packetType, address)
        {
            IsAck = true;
            Value1 = value1;
            Value2 = value2;
            // A null argument becomes an empty array, so AckData.Length can be read without a null
            // check.
            if (ackData != null)
            {
                AckData = ackData;
            }
            else
            {
                AckData = new byte[0];
            }
        }

        public Ack(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            // A payload shorter than 4 bytes leaves both values at zero and AckData null. Any
            // bytes after the first 4 become AckData, so DataSize 10 gives 6 bytes.
            if (DataSize >= 4)
            {
                Value1 = GscBigEndianConverter.ToUInt16(Payload, ref index);
                Value2 = GscBigEndianConverter.ToUInt16(Payload, ref index);
                AckData = new byte[DataSize - 4];
                if (AckData.Length > 0)
                {
                    Buffer.BlockCopy(Payload, index, AckData, 0, AckData.Length);
                    index += AckData.Length;
                }
            }
        }

        public override byte[] GetBytes()
        {
            if (AckData == null)
            {
                AckData = new byte[0];
            }
            // The size is set before the writes below, so Payload matches the 4 fixed bytes plus
            // the extra data.
            SetDataSize(4 + AckData.Length);
            int index = 0;
            GscBigEndianConverter.CopyToArray(Value1, Payload, ref index);
            GscBigEndianConverter.CopyToArray(Value2, Payload, ref index);
            if (AckData.Length > 0)
            {
                Buffer.BlockCopy(AckData, 0, Payload, index, AckData.Length);
                index += AckData.Length;
            }
            return base.GetBytes();
        }

        public override string ToString()
        {
            return base.ToString() + " (ACK)";
        }
    }
}
