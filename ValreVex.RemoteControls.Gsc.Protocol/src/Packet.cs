using System;

using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>Packet</c>
    /// </summary>
    public class Packet : LicensedComponent, IWritable
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public PacketAddress Address { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is ack.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ack; otherwise, <c>false</c>.
        /// </value>
        public bool IsAck { get; set; }


        /// <summary>
        /// Gets or sets the type of the packet.
        /// </summary>
        /// <value>
        /// The type of the packet.
        /// </value>
        public PacketType PacketType { get; set; }


        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        public ushort Sequence { get; set; }


        /// <summary>
        /// Gets or sets the size of the data.
        /// </summary>
        /// <value>
        /// The size of the data.
        /// </value>
        public byte DataSize { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Packet"/> is resend.
        /// </summary>
        /// <value>
        ///   <c>true</c> if resend; otherwise, <c>false</c>.
        /// </value>
        public bool IsResend { get; set; }


        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>
        /// The payload.
        /// </value>
        protected byte[] Payload { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Packet"/> class.
        /// </summary>
        /// <param name="packetType">Type of the packet.</param>
        /// <param name="address">The address.</param>
        public Packet(PacketType packetType, PacketAddress address)
        {
            this.PacketType = packetType;
            Address = address;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Packet"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <exception cref="System.ArgumentNullException">buffer</exception>
        /// <exception cref="PacketException">buffer</exception>
        public Packet(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            int index = 0;
            // Header layout: ID, address, type with ack flag, two-byte sequence, one-byte size,
            // nine bytes in all before the payload.
            if (buffer[index++] != HeaderId)
            {
                throw new PacketException("Invalid header ID");
            }

            Address = new PacketAddress(buffer, ref index);

            // The top bit of the type byte marks an ack; the low seven bits are the packet type.
            IsAck = Convert.ToBoolean(buffer[index] >> 7);
            this.PacketType = (PacketType)(buffer[index++] & 0x7F);

            Sequence = GscBigEndianConverter.ToUInt16(buffer, ref index);

            DataSize = buffer[index++];
            // The size must fit both the protocol limit and the buffer, including the two checksum
            // bytes, before anything is copied.
            if ((DataSize > MaxDataSize) || (HeaderSize + DataSize + ChecksumSize > buffer.Length))
            {
                throw new PacketException("Invalid packet size");
            }

            Payload = new byte[DataSize];

            Buffer.BlockCopy(buffer, index, Payload, 0, DataSize);

            // The checksum sits straight after the payload and covers header and payload.
            if (GscBigEndianConverter.ToUInt16(buffer, HeaderSize + DataSize) != GetChecksum(buffer, HeaderSize + DataSize))
            {
                throw new PacketException("Incorrect checksum");
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Gets the checksum.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public static ushort GetChecksum(byte[] buffer, int length)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // A plain byte sum kept to its low 16 bits: bytes 0x7E, 0x01 and 0xFF give 0x017E.
            int sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum += buffer[i];
            }
            return (ushort)(sum);
        }


        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public virtual byte[] GetBytes()
        {
            int index = 0;
            // The buffer size comes from DataSize, which subclasses set through SetDataSize before
            // calling this.
            byte[] buffer = new byte[HeaderSize + DataSize + ChecksumSize];

            // 1) Copy the header ID into the beginning of the buffer
            buffer[index++] = HeaderId;

            // 2) Copy the packet src and dest into the buffer
            Address.CopyToArray(buffer, ref index);

            // 3) Add the packet type, with the ack flag in the top bit
            buffer[index++] = (byte)((Convert.ToInt32(IsAck) << 7) + (byte)PacketType);

            // 4) Copy the packet sequence into the buffer - 2 bytes
            GscBigEndianConverter.CopyToArray(Sequence, buffer, ref index);

            // 5) Add the packet length - 1 byte
            buffer[index++] = DataSize;

            // 6) Add the data (if any)
            if (DataSize > 0)
            {
                // Guards against a DataSize set directly without a matching payload.
                if (Payload.Length < DataSize)
                {
                    throw new PacketException("Invalid payload size");
                }
                Buffer.BlockCopy(Payload, 0, buffer, index, DataSize);
            }

            // Add the checksum last
            GscBigEndianConverter.GetBytes(GetChecksum(buffer, HeaderSize + DataSize)).CopyTo(buffer, HeaderSize + DataSize);

            return buffer;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Sets the size of the data.
        /// </summary>
        /// <param name="dataSize">Size of the data.</param>
        protected void SetDataSize(byte dataSize)
        {
            DataSize = dataSize;
            // Setting the size always replaces the payload with a new zeroed array, so it must
            // come before the payload is filled.
            Payload = new byte[dataSize];
        }


        /// <summary>
        /// Sets the size of the data.
        /// </summary>
        /// <param name="dataSize">Size of the data.</param>
        protected void SetDataSize(int dataSize)
        {
            // Sizes above 255 wrap in this cast rather than failing.
            SetDataSize((byte)dataSize);
        }

        #endregion

        #region Object Method Overrides

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} {1}", Address, PacketType);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Creates the packet.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        public static Packet CreatePacket(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // The nine header bytes and two checksum bytes are the least any packet can have.
            if (buffer.Length < HeaderSize + ChecksumSize)
            {
                throw new PacketException();
            }

            // Here the checksum is taken from the buffer's last two bytes, so trailing bytes after
            // the payload make the check fail.
            if (GscBigEndianConverter.ToUInt16(buffer, buffer.Length - ChecksumSize) != GetChecksum(buffer, buffer.Length - ChecksumSize))
            {
                throw new PacketException("Bad checksum");
            }

            // The raw type byte, ack bit included, selects the constructor, so acks map to entries
            // 128 and above.
            return PacketBuilder.CreatePacket((PacketType)buffer[PacketTypeIndex], buffer);
        }

        #endregion

        #region Constants

        // Packet counts
        /// <summary>
        /// The maximum size of the data.
        /// </summary>
        public const int MaxDataSize = 245;
        /// <summary>
        /// The header size
        /// </summary>
        public const int HeaderSize = 9;
        /// <summary>
        /// The checksum size
        /// </summary>
        public const int ChecksumSize = 2;
        /// <summary>
        /// The data size index
        /// </summary>
        public const int DataSizeIndex = 8;
        /// <summary>
        /// The packet type index
        /// </summary>
        public const int PacketTypeIndex = 5;
        /// <summary>
        /// The maximum size of the packet.
        /// </summary>
        public const int MaxPacketSize = 256;

        /// <summary>
        /// The packet header ID
        /// </summary>
        public const byte HeaderId = 0x7E;
        /// <summary>
        /// The query address
        /// </summary>
        public const int QueryAddress = 0x1F;
        /// <summary>
        /// The broadcast address
        /// </summary>
        public const int BroadcastAddress = 0xFF;

        #endregion
    }
}
