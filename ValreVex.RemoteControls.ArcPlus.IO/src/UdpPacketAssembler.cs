/*
 * Assembles UDP datagrams whose 7-byte header holds a two-byte field, a version byte and a
 * four-byte unit number, and checks only the version. Once a header passes, the packet length is
 * taken from the size of the current ReadData array, so each call is expected to carry exactly one
 * datagram. Completed packets are copied out and raised through OnPacketAssembled. A bad header is
 * reported, and the rest of that call's data is dropped.
 */
using ValreVex.Core.IO;
using System;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    public class UdpPacketAssembler : PacketAssemblerBase
    {
        private enum ReadState
        {
            Header = 0,
            Packet = 1
        }

        private ReadState m_state;
        private int m_bufferIndex;
        private int m_packetLength;
        private int m_payloadLength;
        private byte[] m_payload;
        private byte[] m_packetBuffer = new byte[1042];
        
        public override void Reset()
        {
            m_state = ReadState.Header;
            m_bufferIndex = 0;
        }

        public override void ReadData(byte[] data)
        {
            if (data == null) { throw new ArgumentNullException("data"); }

            for (int index = 0; index < data.Length; index++)
            {
                switch (m_state)
                {
                    case ReadState.Header:
                        m_packetBuffer[m_bufferIndex++] = data[index];
                        if (m_bufferIndex == 7)
                        {
                            if (!TestHeader())
                            {
                                // Counts the seven header bytes as garbage and reports the whole
                                // buffer. Unlike the TCP assembler, return discards every
                                // remaining byte of this call's data instead of rescanning it.
                                GarbageBytes += 7;
                                OnBadPacketReceived(new PacketAssembledEventArgs(m_packetBuffer));
                                Reset();
                                return;
                            }
                            // The length comes from the input array, not the header. With a
                            // 20-byte datagram, the 13 bytes after the header fill positions 7
                            // through 19 and the packet is then emitted. A 7-byte datagram is
                            // emitted immediately below.
                            m_packetLength = data.Length;
                            m_state = ReadState.Packet;
                            if (m_bufferIndex == m_packetLength)
                            {
                                byte[] result = new byte[m_packetLength];
                                System.Buffer.BlockCopy(m_packetBuffer, 0, result, 0, m_packetLength);
                                OnPacketAssembled(new PacketAssembledEventArgs(result));
                                Reset();
                            }
                        }
                        break;
                    case ReadState.Packet:
                        m_packetBuffer[m_bufferIndex++] = data[index];
                        if (m_bufferIndex == m_packetLength)
                        {
                            byte[] result = new byte[m_packetLength];
                            System.Buffer.BlockCopy(m_packetBuffer, 0, result, 0, m_packetLength);
                            OnPacketAssembled(new PacketAssembledEventArgs(result));
                            Reset();
                        }
                        break;
                }
            }
        }
        

        private bool TestHeader()
        {
            ushort lengthBytes = BitConverter.ToUInt16(m_packetBuffer, 0);
            // The version is a whole byte at offset 2 here, rather than the top bits of the length
            // word as in the TCP header.
            int headerVersion = m_packetBuffer[2];
            UInt32 arcUnitNumber = BitConverter.ToUInt32(m_packetBuffer, 3);

            if (headerVersion >= 5) { return false; }

            return true;
        }
    }
}
