using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Moves bytes over a TCP socket. Received chunks are handed on as they arrive; the framing is
    /// left to the connection's packet assembler.
    /// </summary>
    public class TcpProcessor : CommunicationsProcessorBase
    {
        private readonly object m_sync = new object();
        private Socket m_socket;
        private Thread m_receiver;
        private volatile bool m_disconnecting;
        private byte[] m_nonce;
        private byte[] m_key;

        public string HostName { get; set; }

        public int Port { get; set; }

        public override ConnectionResult Connect()
        {
            if (String.IsNullOrEmpty(HostName))
            {
                return ConnectionResult.InvalidHostName;
            }
            if (Port <= IPEndPoint.MinPort || Port > IPEndPoint.MaxPort)
            {
                return ConnectionResult.InvalidPortNumber;
            }

            lock (m_sync)
            {
                if (m_socket != null && m_socket.Connected)
                {
                    return ConnectionResult.SocketAlreadyConnected;
                }

                IPAddress[] addresses;
                try
                {
                    addresses = Dns.GetHostAddresses(HostName);
                }
                catch (SocketException ex)
                {
                    return GetResult(ex.SocketErrorCode);
                }
                catch (ArgumentException)
                {
                    return ConnectionResult.InvalidHostName;
                }
                if (addresses.Length == 0)
                {
                    return ConnectionResult.HostNotFound;
                }

                // Each address of the host is tried in turn; the last failure is reported.
                Socket socket = null;
                ConnectionResult failure = ConnectionResult.TcpError;
                foreach (IPAddress address in addresses)
                {
                    Socket attempt = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    try
                    {
                        attempt.NoDelay = true;
                        attempt.Connect(address, Port);
                        socket = attempt;
                        break;
                    }
                    catch (SocketException ex)
                    {
                        attempt.Close();
                        failure = GetResult(ex.SocketErrorCode);
                    }
                }
                if (socket == null)
                {
                    return failure;
                }

                m_socket = socket;
                m_nonce = null;
                m_key = null;
                m_disconnecting = false;
                m_receiver = new Thread(Receive);
                m_receiver.IsBackground = true;
                m_receiver.Name = "TCP " + HostName + ":" + Port;
                m_receiver.Start(socket);
            }

            return ConnectionResult.Connected;
        }

        /// <summary>
        /// Maps a socket error to the result shown to the user.
        /// </summary>
        internal static ConnectionResult GetResult(SocketError error)
        {
            switch (error)
            {
                case SocketError.AccessDenied: return ConnectionResult.AccessDenied;
                case SocketError.ConnectionRefused: return ConnectionResult.Refused;
                case SocketError.ConnectionReset: return ConnectionResult.ConnectionResetByPeer;
                case SocketError.HostDown: return ConnectionResult.HostDown;
                case SocketError.HostNotFound: return ConnectionResult.HostNotFound;
                case SocketError.HostUnreachable: return ConnectionResult.HostUnreachable;
                case SocketError.IsConnected: return ConnectionResult.SocketAlreadyConnected;
                case SocketError.NetworkDown: return ConnectionResult.NetworkDown;
                case SocketError.NetworkUnreachable: return ConnectionResult.NetworkUnreachable;
                case SocketError.NoData:
                case SocketError.TryAgain: return ConnectionResult.DnsError;
                case SocketError.TimedOut: return ConnectionResult.TcpTimeout;
                default: return ConnectionResult.TcpError;
            }
        }

        private void Receive(object state)
        {
            Socket socket = (Socket)state;
            byte[] buffer = new byte[4096];
            while (true)
            {
                int read;
                try
                {
                    read = socket.Receive(buffer);
                }
                catch (SocketException)
                {
                    read = 0;
                }
                catch (ObjectDisposedException)
                {
                    read = 0;
                }

                if (read == 0)
                {
                    // The remote end closed or the socket failed; only an unrequested end is a loss.
                    if (!m_disconnecting && ReferenceEquals(socket, m_socket))
                    {
                        CloseSocket();
                        OnConnectionLost();
                    }
                    return;
                }

                byte[] data = new byte[read];
                Buffer.BlockCopy(buffer, 0, data, 0, read);
                OnDataReceived(data);
            }
        }

        public override void Disconnect()
        {
            m_disconnecting = true;
            CloseSocket();
        }

        private void CloseSocket()
        {
            lock (m_sync)
            {
                if (m_socket != null)
                {
                    try
                    {
                        if (m_socket.Connected)
                        {
                            m_socket.Shutdown(SocketShutdown.Both);
                        }
                    }
                    catch (SocketException) { }
                    m_socket.Close();
                    m_socket = null;
                }
            }
        }

        /// <summary>
        /// From here on each write is sealed with the key (secret box) and sent behind its
        /// two-byte length, the way encrypted packets come back from the unit.
        /// </summary>
        public void EnableEncryption(byte[] nonce, byte[] key)
        {
            m_nonce = nonce;
            m_key = key;
        }

        public override void Write(byte[] buffer, int offset, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            byte[] data = new byte[size];
            Buffer.BlockCopy(buffer, offset, data, 0, size);
            if (m_key != null)
            {
                byte[] sealedData = Sodium.SecretBox.Create(data, m_nonce, m_key);
                data = new byte[sealedData.Length + 2];
                BitConverter.GetBytes((ushort)data.Length).CopyTo(data, 0);
                sealedData.CopyTo(data, 2);
            }

            Socket socket = m_socket;
            if (socket == null)
            {
                throw new InvalidOperationException("Not connected.");
            }
            lock (socket)
            {
                int sent = 0;
                while (sent < data.Length)
                {
                    sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disconnect();
            }
            base.Dispose(disposing);
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", HostName, Port);
        }
    }
}
