/*
 * Reassembles framed packets from a serial byte stream with a three-state reader that keeps its
 * place across ReadData calls, so one packet may arrive over many chunks or one chunk may hold
 * several packets. Bytes are skipped until the sync byte, then a four-byte length field is
 * validated, then the rest of the packet is collected and CRC-checked with PacketSerial.CheckCrc.
 * Good packets are raised through OnPacketAssembled, and rejected bytes are counted in
 * GarbageBytes and logged to the console.
 */
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
// 0x55 <length> !<length> 	<-- Packet length includes end of "stuffed" length field
// 01 (low 12 bits) overall packet length, 13-1049
// 02-03 inverted length (~length)

    public class SerialPacketAssembler : PacketAssemblerBase
    {
        /// <summary>
        /// Reader position: waiting for the sync byte, collecting the four length bytes, or
        /// collecting the rest of the packet.
        /// </summary>
        private enum ReadState
        {
            HeaderID = 0,
            Length = 1,
            Packet = 2,
        }

        private ReadState m_state;
        private int m_packetLength;
        private int m_bufferIndex;
        private int m_lengthIndex;
        /// <summary>
        /// Holds the two-byte length word followed by its two-byte complement; it is reused for
        /// every frame because m_lengthIndex restarts at zero on each sync byte.
        /// </summary>
        private byte[] m_lengthBuffer = new byte[4];

        private byte[] m_packetBuffer;

        /// <summary>
        /// Only the state goes back to HeaderID; the indexes and buffers are set again when the
        /// next sync byte and a valid length arrive.
        /// </summary>
        public override void Reset()
        {
            m_state = ReadState.HeaderID;
        }

        public override void ReadData(byte[] data)
        {
            if (data == null) { throw new ArgumentNullException("data"); }
            int index = 0;
            while (index < data.Length)
            {
                switch (m_state)
                {
                    case ReadState.HeaderID:
                        if (data[index++] == 0x55)
                        {
                            m_state = ReadState.Length;
                            m_lengthIndex = 0;
                        }
                        else
                        {
                            GarbageBytes++;
                            Console.WriteLine($"Serial Packet Garbage: {GarbageBytes} {data[index - 1]:x2}");
                        }
                        break;

                    case ReadState.Length:
                        m_lengthBuffer[m_lengthIndex++] = data[index++];
                        if (m_lengthIndex == m_lengthBuffer.Length)
                        {
                            const int maxLength = 1049;
                            const int minLength = 13;
                            // Example on a little-endian machine: length bytes 20 10 DF EF give
                            // 0x1020 and a complement word of 0xEFDF, whose inverse is 0x1020, so
                            // the check passes with header version 1 and a packet length of 0x020
                            // = 32 bytes.
                            int packetLength = BitConverter.ToUInt16(m_lengthBuffer, 0);
                            m_packetLength = packetLength & 0xFFF;
                            int headerVersion = (packetLength & 0xF000) >> 12;
                            // The length counts the whole frame, including the sync byte and the
                            // length field, so the minimum of 13 leaves at least 8 bytes after the
                            // five header bytes; the version nibble must be 0 to 4.
                            if (packetLength == ((ushort)~BitConverter.ToUInt16(m_lengthBuffer, 2))
                                && (m_packetLength <= maxLength)
                                && (m_packetLength >= minLength)
                                && (headerVersion < 5))
                            {
                                // The buffer starts with the sync byte and length field so the CRC
                                // check and event handlers see the complete frame; collection
                                // resumes at index 5.
                                m_packetBuffer = new byte[m_packetLength];
                                m_packetBuffer[0] = 0x55;
                                m_lengthBuffer.CopyTo(m_packetBuffer, 1);
                                m_bufferIndex = m_lengthBuffer.Length + 1;
                                m_state = ReadState.Packet;
                            }
                            else
                            {
                                // A failed length check discards the four length bytes, and
                                // scanning for the next sync byte resumes after them.
                                GarbageBytes += m_lengthBuffer.Length;
                                Console.WriteLine($"Serial Packet Garbage: {GarbageBytes} Length");
                                Reset();
                            }
                        }
                        break;

                    case ReadState.Packet:
                        m_packetBuffer[m_bufferIndex++] = data[index++];
                        if (m_bufferIndex == m_packetLength)
                        {
                            // The reader goes back to HeaderID before the event fires, while
                            // m_packetBuffer still points at the finished frame; the next valid
                            // length allocates a new array.
                            Reset();
                            if (PacketSerial.CheckCrc(m_packetBuffer))
                            {
                                OnPacketAssembled(new PacketAssembledEventArgs(m_packetBuffer));
                            }
                            else
                            {
                                // CRC was bad; add the data back and continue
                                GarbageBytes += 1;
                                // On a bad CRC only the leading sync byte is dropped, and the rest
                                // of the frame plus the unread input are joined and parsed again,
                                // so a sync byte inside the rejected frame can start the next one.
                                // Example: a failed 32-byte frame with 10 input bytes left yields
                                // 31 + 10 = 41 bytes to rescan.
                                byte[] badPacketBuffer = new byte[(m_packetBuffer.Length - 1) + (data.Length - index)];
                                Buffer.BlockCopy(m_packetBuffer, 1, badPacketBuffer, 0, (m_packetBuffer.Length - 1));
                                Console.WriteLine($"Serial Packet Garbage: {GarbageBytes} crc");
                                if (index < data.Length)
                                {
                                    Buffer.BlockCopy(data, index, badPacketBuffer, m_packetBuffer.Length - 1, data.Length - index);
                                }
                                // The recursive call consumes all remaining input, so this call
                                // must return rather than continue its own loop.
                                ReadData(badPacketBuffer);
                                return;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }

}
