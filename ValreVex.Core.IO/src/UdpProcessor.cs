using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Moves datagrams to and from one remote host and port. Each datagram received is handed on
    /// as one chunk; the framing is left to the connection's packet assembler.
    /// </summary>
    public class UdpProcessor : CommunicationsProcessorBase
    {
        private readonly object m_sync = new object();
        private UdpClient m_client;
        private Thread m_receiver;
        private volatile bool m_disconnecting;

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
                if (m_client != null)
                {
                    return ConnectionResult.SocketAlreadyConnected;
                }

                UdpClient client = new UdpClient();
                try
                {
                    client.Connect(HostName, Port);
                }
                catch (SocketException ex)
                {
                    client.Close();
                    return TcpProcessor.GetResult(ex.SocketErrorCode);
                }
                catch (ArgumentException)
                {
                    client.Close();
                    return ConnectionResult.InvalidHostName;
                }

                m_client = client;
                m_disconnecting = false;
                m_receiver = new Thread(Receive);
                m_receiver.IsBackground = true;
                m_receiver.Name = "UDP " + HostName + ":" + Port;
                m_receiver.Start(client);
            }

            return ConnectionResult.Connected;
        }

        private void Receive(object state)
        {
            UdpClient client = (UdpClient)state;
            while (true)
            {
                byte[] data;
                try
                {
                    IPEndPoint remote = null;
                    data = client.Receive(ref remote);
                }
                catch (SocketException ex)
                {
                    // An unreachable port reported for an earlier datagram does not end the link.
                    if (ex.SocketErrorCode == SocketError.ConnectionReset && !m_disconnecting)
                    {
                        continue;
                    }
                    data = null;
                }
                catch (ObjectDisposedException)
                {
                    data = null;
                }

                if (data == null)
                {
                    if (!m_disconnecting && ReferenceEquals(client, m_client))
                    {
                        Close();
                        OnConnectionLost();
                    }
                    return;
                }

                OnDataReceived(data);
            }
        }

        public override void Disconnect()
        {
            m_disconnecting = true;
            Close();
        }

        private void Close()
        {
            lock (m_sync)
            {
                if (m_client != null)
                {
                    m_client.Close();
                    m_client = null;
                }
            }
        }

        public override void Write(byte[] buffer, int offset, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            UdpClient client = m_client;
            if (client == null)
            {
                throw new InvalidOperationException("Not connected.");
            }

            byte[] data = new byte[size];
            Buffer.BlockCopy(buffer, offset, data, 0, size);
            client.Send(data, data.Length);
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
