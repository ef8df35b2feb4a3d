using System;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents an object that takes a stream of bytes and assembles packets.
    /// </summary>
    public class PacketAssembler : PacketAssemblerBase
    {
        #region PacketType enum

        /// <summary>
        /// Chosen from the first byte of each packet.
        /// </summary>
        private enum PacketType
        {
            Unknown,
            Standard,
            RealTime
        }

        #endregion

        #region Constants
        /// <summary>
        /// Size of the assembly buffer and the default expected length until a length byte is read.
        /// </summary>
        public const int MaxPacketSize = 256;
        #endregion

        #region Private Fields

        /// <summary>
        /// The buffer where packets are assembled
        /// </summary>
        private byte[] m_packetBuffer = new byte[MaxPacketSize];

        /// <summary>
        /// Represents the type of the packet being assembled
        /// </summary>
        private PacketType m_packetType;

        /// <summary>
        /// Represents the length of the packet being assembled
        /// </summary>
        private int m_packetLength;

        /// <summary>
        /// Represents the number of bytes that have been assembled
        /// </summary>
        private int m_packetIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PacketAssembler"/> class.
        /// </summary>
        public PacketAssembler()
        {
            Reset();
        }

        #endregion

        #region PacketAssemblerBase overrides

        /// <summary>
        /// Resets the state of the packet assembler.
        /// </summary>
        public override void Reset()
        {
            m_packetType = PacketType.Unknown;
            m_packetIndex = 0;
            // Until a length byte is seen, the target length is the buffer size, so the packet
            // cannot complete early.
            m_packetLength = MaxPacketSize;
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException">data</exception>
        public override void ReadData(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // just loop through each byte
            for (int i = 0; i < data.Length; i++)
            {
                // read the byte
                ReadByte(data[i]);
            }
        }

        /// <summary>
        /// Reads a byte from the incoming stream.
        /// </summary>
        /// <param name="value">The value.</param>
        protected void ReadByte(byte value)
        {
            // Set when the start byte, length byte or length value is invalid; the bytes collected
            // so far are then thrown away as garbage.
            bool badPacket = false;

            // check the packet length
            if (m_packetIndex == 0)
            {
                // 126 starts a standard packet and 142 a real-time packet; any other first byte is
                // rejected at once, as one garbage byte.
                if (value == 126)
                {
                    m_packetType = PacketType.Standard;
                }
                else if (value == 142)
                {
                    m_packetType = PacketType.RealTime;
                }
                else
                {
                    badPacket = true;
                }
            }
            else if (m_packetType == PacketType.RealTime && m_packetIndex == 1)
            {
                // length = ((number of analog ports + number of digital ports) * 2) + 6
                m_packetLength = ((value & 0x0F) * 2) + 6;

                // Real-time length uses only the low nibble of byte 1. For example, a low nibble
                // of 3 gives 3*2+6 = 12; any nibble above 5 gives more than 16 and is rejected.
                if (m_packetLength > 16)
                {
                    badPacket = true;
                }
            }
            else if (m_packetType == PacketType.Standard && m_packetIndex == 8)
            {
                // get the length of the packet
                // the Packet class indexes 8 as the length and
                // indexes 9 as the source so this limit is
                // 11 + the value at 8.
                if (value <= (MaxPacketSize - 11))
                {
                    // For example, a value of 20 at index 8 gives 31 bytes in total. The limit of
                    // 245 keeps the total within the 256-byte buffer.
                    m_packetLength = 11 + value;
                }
                else
                {
                    badPacket = true;
                }
            }

            // place the byte in the packet buffer
            m_packetBuffer[m_packetIndex++] = value;

            // check for bad packet
            if (!badPacket)
            {
                // check if the packet is complete
                if (m_packetIndex == m_packetLength)
                {
                    // The finally resets the state even if a handler throws, so the next byte
                    // always starts a new packet.
                    try
                    {
                        // save off the data
                        byte[] buffer = new byte[m_packetLength];
                        // A copy is handed out because m_packetBuffer is reused for the next
                        // packet.
                        Buffer.BlockCopy(m_packetBuffer, 0, buffer, 0, m_packetLength);

                        // raise the packet assembled event
                        switch (m_packetType)
                        {
                            case PacketType.Standard:
                                OnPacketAssembled(new PacketAssembledEventArgs(buffer));
                                break;
                            case PacketType.RealTime:
                                OnRealTimePacketAssembled(new PacketAssembledEventArgs(buffer));
                                break;
                        }
                    }
                    finally
                    {
                        // reset the state
                        Reset();
                    }
                }
            }
            else
            {
                // The bad byte is already stored, so the garbage count and the event buffer
                // include it.
                try
                {
                    int length = m_packetIndex;
                    GarbageBytes += length;

                    // save off the data
                    byte[] buffer = new byte[length];
                    Buffer.BlockCopy(m_packetBuffer, 0, buffer, 0, length);

                    OnBadPacketReceived(new PacketAssembledEventArgs(buffer));
                }
                finally
                {
                    // reset the state
                    Reset();
                }
            }
        }

        #endregion

        /// <summary>
        /// Occurs when a real-time update packet is assembled.
        /// </summary>
        public event EventHandler<PacketAssembledEventArgs> RealTimePacketAssembled;

        /// <summary>
        /// Raises the <see cref="RealTimePacketAssembled"/> event.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected void OnRealTimePacketAssembled(PacketAssembledEventArgs e)
        {
            if (RealTimePacketAssembled != null)
            {
                RealTimePacketAssembled(this, e);
            }
        }
    }
}
