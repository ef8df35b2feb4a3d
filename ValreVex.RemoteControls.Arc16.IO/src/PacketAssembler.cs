/*
 * Splits an incoming byte stream into Arc16 packets. The first byte of each packet gives its type
 * and expected length. Later bytes are buffered until that length is reached, and then a copy is
 * raised through OnPacketAssembled. A rejected first byte, or a length too big for the buffer, is
 * raised through OnBadPacketReceived and counted in GarbageBytes. Index, length and buffer persist
 * across ReadData calls, so one packet may arrive split over several chunks.
 */
namespace ValreVex.RemoteControls.Arc16.IO
{
    using System;
    using ValreVex.Core.IO;
    using ValreVex.RemoteControls.Arc16.Protocol;

    public sealed class PacketAssembler
      : PacketAssemblerBase
    {
        private const int MaxPacketSize = 13;

        /// <summary>
        /// Expected size of the packet being built, taken from Packet.PacketSizes once its first
        /// byte is accepted.
        /// </summary>
        private int m_packetLength;

        private int m_packetIndex;

        private byte[] m_packetBuffer;

        public PacketAssembler()
        {
            Reset();
        }

        public override void Reset()
        {
            m_packetIndex = 0;
            m_packetLength = MaxPacketSize;
            m_packetBuffer = new byte[MaxPacketSize];
        }

        public override void ReadData(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // An empty array changes nothing, and bytes are consumed strictly in order.
            for (int i = 0; i < data.Length; i++)
            {
                ReadByte(data[i]);
            }
        }

        private void ReadByte(byte b)
        {
            try
            {
                bool badPacket = false;
                if (m_packetIndex == 0)
                {
                    // Bits 5-7 must match the header id, and bits 2-4 give the type. For example,
                    // 0xE4 (11100100) yields header 7 and type 1.
                    if (((b & 224) >> 5) == Packet.HeaderId)
                    {
                        // Format bits is 1st 3 bits of the fisrt byte of the packet
                        // Format bits = 111 for commands do 224 = 11100000 = 1 << 7 + 1 << 6 + 1 << 5
                        PacketType type = (PacketType)((b & 28) >> 2);
                        if (Packet.PacketSizes.ContainsKey(type))
                        {
                            // A size above MaxPacketSize makes the write at index 13 throw, which
                            // the catch below reports as a bad packet.
                            m_packetLength = Packet.PacketSizes[type];
                        }
                        else
                        {
                            badPacket = true;
                        }
                    }
                    else
                    {
                        // Skip junk
                        badPacket = true;
                    }
                }

                if (!badPacket)
                {
                    m_packetBuffer[m_packetIndex++] = b;

                    // did we assemble a packet?
                    if (m_packetIndex == m_packetLength)
                    {
                        byte[] newPacket = new byte[m_packetLength];
                        Buffer.BlockCopy(m_packetBuffer, 0, newPacket, 0, m_packetLength);
                        OnPacketAssembled(new PacketAssembledEventArgs(newPacket));
                        this.Reset();
                    }
                }
                else
                {
                    // Kept so the bad-packet event carries the byte that was refused.
                    m_packetBuffer[m_packetIndex] = b;
                    // Only a first byte can be bad here, so this reports a single byte and
                    // restarts the search at the next byte.
                    HandleBadPacket();
                }
            }
            catch (IndexOutOfRangeException)
            {
                HandleBadPacket();
            }
        }

        private void HandleBadPacket()
        {
            var badByteCount = m_packetIndex + 1;
            // After the overflow, the index is 13, so 14 is clamped to the 13 bytes held.
            if (badByteCount > m_packetBuffer.Length)
            {
                badByteCount = m_packetBuffer.Length;
            }

            GarbageBytes += badByteCount;
            byte[] badBytes = new byte[badByteCount];
            Buffer.BlockCopy(m_packetBuffer, 0, badBytes, 0, badByteCount);
            OnBadPacketReceived(new PacketAssembledEventArgs(badBytes));
            this.Reset();
        }
    }
}
