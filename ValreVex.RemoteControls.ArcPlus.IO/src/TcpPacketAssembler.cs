/*
 * Splits a TCP byte stream into framed packets and, after ReceiveFile is called, reads one
 * length-prefixed file download instead. ReadData feeds bytes one at a time through a state
 * machine that shares m_state and m_bufferIndex with Reset and ReceiveFile. A 6-byte header gives
 * the packet length. Complete packets go to the PacketAssembledEventArgs handlers, and bad headers
 * go to the bad-packet handler. In file mode, a 4-byte length is followed by that many payload
 * bytes. Progress is reported every 1024 bytes, and FileDownloaded fires at the end, after which
 * the assembler returns to header parsing.
 */
using ValreVex.Core.IO;
using System;

namespace ValreVex.RemoteControls.ArcPlus.IO
{

    public class TcpPacketAssembler : PacketAssemblerBase
    {
        /// <summary>
        /// Header and Packet handle framed packets, while ReadLength and ReadPayload are the
        /// file-transfer states, entered only through ReceiveFile.
        /// </summary>
        private enum ReadState
        {
            Header = 0,
            Packet = 1,
            ReadLength = 2,
            ReadPayload = 3
        }

        private ReadState m_state;
        private int m_bufferIndex;
        private int m_packetLength;
        private int m_payloadLength;
        /// <summary>
        /// Sized at 1060, the largest length TestHeader accepts, so Packet-state writes stay inside
        /// the buffer for any header that passes.
        /// </summary>
        private byte[] m_packetBuffer = new byte[1060];
        private byte[] m_payload = null;
        
        public event EventHandler<FileLoadStatusEventArgs> FileDownloadStatus;
        public event EventHandler<FileFinishedEventArgs> FileDownloaded;

        /// <summary>
        /// Returns to header parsing at buffer position 0. Lengths and payload are left as they are
        /// and are overwritten by the next header or file length.
        /// </summary>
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
                        if (m_bufferIndex == 6)
                        {
                            if (!TestHeader())
                            {
                                // On a bad header, all six bytes count as garbage and the whole
                                // shared buffer goes to the handler. Reset clears the position,
                                // and break leaves only the switch, so the next input byte is
                                // treated as the start of a new header.
                                GarbageBytes += 6;
                                OnBadPacketReceived(new PacketAssembledEventArgs(m_packetBuffer));
                                Reset();
                                break;
                            }
                            // The low 12 bits hold the length and the top 4 the version, read in
                            // machine byte order. On a little-endian host, bytes 0x20 0x30 give
                            // 0x3020, which is length 32 and version 3.
                            m_packetLength = BitConverter.ToUInt16(m_packetBuffer, 0) & 0xFFF;
                            m_state = ReadState.Packet;
                            // A length of exactly 6 means a header-only packet, emitted at once
                            // without waiting in Packet state.
                            if (m_bufferIndex == m_packetLength)
                            {
                                // Only m_packetLength bytes are copied out, so the event gets its
                                // own array while m_packetBuffer is reused for the next packet.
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
                    case ReadState.ReadLength:
                        m_packetBuffer[m_bufferIndex++] = data[index];
                        if (m_bufferIndex == 4)
                        {
                            m_state = ReadState.ReadPayload;
                            // The first four buffer bytes give the payload size. The payload array
                            // is allocated at exactly that size, and the index restarts at 0 to
                            // fill it.
                            m_payloadLength = BitConverter.ToInt32(m_packetBuffer, 0);
                            m_payload = new byte[m_payloadLength];
                            m_bufferIndex = 0;
                            if(m_payloadLength == 0)
                            {
                                OnFileDownloaded(m_payload);
                                Reset();
                            }
                        }
                        break;
                    case ReadState.ReadPayload:
                        
                         m_payload[m_bufferIndex++] = data[index];
                         // Progress fires on each 1024-byte boundary. For a 4096-byte payload it
                         // reports 0.25, 0.5, 0.75, then 1.0 just before FileDownloaded.
                         if ((m_bufferIndex % 1024) == 0)
                         {
                            OnFileDownloadStatus((double)m_bufferIndex/m_payloadLength);
                         }
                         if(m_bufferIndex == m_payloadLength)
                         {
                            OnFileDownloaded(m_payload);
                            Reset();
                         }
                        break;
                }
            }
        }

        private void OnFileDownloadStatus(double Progress)
        {
            if (FileDownloadStatus != null)
            {
                FileDownloadStatus(this,new FileLoadStatusEventArgs(Progress));
            }
        }

        private void OnFileDownloaded(byte[] Data)
        {
            if (FileDownloaded != null)
            {
                FileDownloaded(this, new FileFinishedEventArgs(Data));
            }
        }

        private bool TestHeader()
        {
            // Accepts lengths 6 through 1060 and versions 0 through 4.
            ushort lengthBytes = BitConverter.ToUInt16(m_packetBuffer, 0);
            int packetLength = lengthBytes & 0xFFF;
            int headerVersion = lengthBytes >> 12;
            UInt32 arcUnitNumber = BitConverter.ToUInt32(m_packetBuffer, 2);

            // The unit number can be pretty much anything (eg 0x0000fa21 or 0x13000001) so don't bother testing it.

            if (packetLength < 6) { return false; }
            if (packetLength > 1060) { return false; }	// Upper bound of comms.h CommsHeader60

            if (headerVersion >= 5) { return false; }
            return true;
        }

        /// <summary>
        /// Switches the next bytes from packet framing to a file read: four length bytes, then the
        /// payload. Reset after completion restores framing.
        /// </summary>
        internal void ReceiveFile(TcpConnection tcpConnection)
        {
            m_state = ReadState.ReadLength;
            m_bufferIndex = 0;
        }
    }
    public class FileLoadStatusEventArgs : EventArgs
    {
        public double Partial { get; protected set; }
        public FileLoadStatusEventArgs(double Partial)
        {
            this.Partial = Partial;
        }
    }
    public class FileFinishedEventArgs : EventArgs
    {
        public byte[] Data { get; protected set; }
        public FileFinishedEventArgs(byte[] Data)
        {
            // The clone gives handlers a copy independent of the assembler's payload array.
            this.Data = (byte[])Data.Clone();
        }
    }
    public class FileUploadFinishedEventArgs : EventArgs
    {
        public bool Success { get; protected set; }
        public FileUploadFinishedEventArgs(bool b)
        {
            Success = b;
        }
    }
}
