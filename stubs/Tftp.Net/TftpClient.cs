// Stand-in for Tftp.Net (README): the client that makes a transfer to one TFTP server.
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Tftp.Net
{
    public class TftpClient
    {
        private readonly IPEndPoint m_Server;

        /// <summary>Resolves the host at once; an unknown host throws a SocketException here.</summary>
        public TftpClient(string host, int port)
        {
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            IPAddress address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
            if (address == null)
                throw new SocketException((int)SocketError.HostNotFound);
            m_Server = new IPEndPoint(address, port);
        }

        /// <summary>A write request (upload) of the given remote file; it starts with Start(stream).</summary>
        public ITftpTransfer Upload(string filename)
        {
            return new TftpWriteTransfer(m_Server, filename);
        }
    }
}
