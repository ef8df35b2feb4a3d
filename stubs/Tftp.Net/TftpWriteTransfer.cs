// Stand-in for Tftp.Net (README): an upload to a TFTP server as RFC 1350 describes it. A write request
// (WRQ, octet mode) goes to the server's port; the server answers ACK 0 from a new port (its transfer
// ID), and the file follows in DATA blocks of 512 bytes, each sent again until its ACK arrives. A block
// shorter than 512 bytes ends the transfer. An ERROR packet from the server, or no answer after the
// retries, ends it with OnError.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tftp.Net
{
    internal class TftpWriteTransfer : ITftpTransfer
    {
        private const int BlockSize = 512;
        private const ushort OpWriteRequest = 2, OpData = 3, OpAck = 4, OpError = 5;

        private readonly IPEndPoint m_Server;
        private readonly string m_Filename;
        private readonly object m_Lock = new object();
        private UdpClient m_Socket;
        private IPEndPoint m_Remote;
        private Stream m_Data;
        private volatile bool m_Cancelled;
        private bool m_Ended;

        public TftpWriteTransfer(IPEndPoint server, string filename)
        {
            m_Server = server;
            m_Filename = filename;
            RetryTimeout = TimeSpan.FromSeconds(5);
            RetryCount = 5;
        }

        public event TftpProgressHandler OnProgress;
        public event TftpEventHandler OnFinished;
        public event TftpErrorHandler OnError;

        public TimeSpan RetryTimeout { get; set; }

        public int RetryCount { get; set; }

        public void Start(Stream data)
        {
            m_Data = data;
            m_Socket = new UdpClient(new IPEndPoint(m_Server.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "TFTP upload";
            thread.Start();
        }

        public void Cancel(TftpErrorPacket reason)
        {
            lock (m_Lock)
            {
                if (m_Ended)
                    return;
                m_Cancelled = true;
                if (m_Socket != null)
                {
                    try
                    {
                        byte[] packet = reason.ToBytes();
                        m_Socket.Send(packet, packet.Length, m_Remote ?? m_Server);
                    }
                    catch (SocketException)
                    {
                    }
                }
            }
            End();
        }

        private void Run()
        {
            try
            {
                if (!SendAndWaitForAck(WriteRequest(), 0))
                    return;

                byte[] buffer = new byte[BlockSize];
                long transferred = 0;
                ushort block = 0;
                while (true)
                {
                    int count = ReadBlock(buffer);
                    block++;
                    byte[] packet = new byte[4 + count];
                    packet[1] = (byte)OpData;
                    packet[2] = (byte)(block >> 8);
                    packet[3] = (byte)block;
                    Buffer.BlockCopy(buffer, 0, packet, 4, count);
                    if (!SendAndWaitForAck(packet, block))
                        return;
                    transferred += count;
                    OnProgress?.Invoke(this, new TftpTransferProgress(transferred));
                    if (count < BlockSize)
                        break;
                }
                if (End())
                    OnFinished?.Invoke(this);
            }
            catch (Exception e) when (!m_Cancelled)
            {
                Fail(e.Message);
            }
            catch (Exception)
            {
                // Cancelled: the closed socket ends the wait.
            }
        }

        private byte[] WriteRequest()
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0);
            ms.WriteByte((byte)OpWriteRequest);
            byte[] name = Encoding.ASCII.GetBytes(m_Filename);
            ms.Write(name, 0, name.Length);
            ms.WriteByte(0);
            byte[] mode = Encoding.ASCII.GetBytes("octet");
            ms.Write(mode, 0, mode.Length);
            ms.WriteByte(0);
            return ms.ToArray();
        }

        private int ReadBlock(byte[] buffer)
        {
            int total = 0;
            int read;
            while (total < buffer.Length && (read = m_Data.Read(buffer, total, buffer.Length - total)) > 0)
                total += read;
            return total;
        }

        /// <summary>
        /// Sends the packet and waits for the ACK of the block, sending it again after each
        /// RetryTimeout up to RetryCount times. The write request (block 0) is sent to the server's
        /// port and takes the ACK's sender as the transfer's peer from then on.
        /// </summary>
        private bool SendAndWaitForAck(byte[] packet, ushort block)
        {
            bool request = m_Remote == null;
            for (int attempt = 0; attempt <= RetryCount; attempt++)
            {
                if (m_Cancelled)
                    return false;
                m_Socket.Send(packet, packet.Length, request ? m_Server : m_Remote);
                DateTime deadline = DateTime.UtcNow + RetryTimeout;
                while (true)
                {
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                        break;
                    m_Socket.Client.ReceiveTimeout = left;
                    IPEndPoint from = null;
                    byte[] reply;
                    try
                    {
                        reply = m_Socket.Receive(ref from);
                    }
                    catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                    {
                        break;
                    }
                    if (m_Cancelled)
                        return false;
                    bool fromPeer = request ? from.Address.Equals(m_Server.Address) : from.Equals(m_Remote);
                    if (!fromPeer)
                    {
                        // A packet from another port is not this transfer's: tell its sender so.
                        byte[] unknown = new TftpErrorPacket(5, "Unknown transfer ID").ToBytes();
                        m_Socket.Send(unknown, unknown.Length, from);
                        continue;
                    }
                    if (reply.Length < 4)
                        continue;
                    int opcode = (reply[0] << 8) | reply[1];
                    int number = (reply[2] << 8) | reply[3];
                    if (opcode == OpError)
                    {
                        string message = Encoding.ASCII.GetString(reply, 4, reply.Length - 4).TrimEnd('\0');
                        Fail("TFTP error " + number + ": " + message);
                        return false;
                    }
                    if (opcode == OpAck && number == block)
                    {
                        if (request)
                            m_Remote = from;
                        return true;
                    }
                    // An ACK of an earlier block is a late duplicate: keep waiting, don't send again.
                }
            }
            Fail("No answer from " + (m_Remote ?? m_Server) + " after " + (RetryCount + 1) + " tries.");
            return false;
        }

        private void Fail(string message)
        {
            if (End())
                OnError?.Invoke(this, new TftpTransferError(message));
        }

        /// <summary>Closes the socket and the stream once; false when the transfer had already ended.</summary>
        private bool End()
        {
            lock (m_Lock)
            {
                if (m_Ended)
                    return false;
                m_Ended = true;
                if (m_Socket != null)
                    m_Socket.Close();
                if (m_Data != null)
                    m_Data.Close();
                return true;
            }
        }
    }
}
