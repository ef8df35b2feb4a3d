/*
 * Wraps one System.Net.Sockets.UdpClient behind IUdpClient and forwards each call to it unchanged,
 * except EndReceive, which turns any exception into an empty array.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ValreVex.AutoPilot.Framework.Polling
{
    public class UdpClientAdapter : IUdpClient
    {
        /// <summary>
        /// The one wrapped socket, created by either constructor and released by Close.
        /// </summary>
        private UdpClient _client;

        public UdpClientAdapter()
        {
            // Not bound to a local port here, unlike the localPort constructor.
            _client = new UdpClient();
        }

        /// <summary>Bound to the local port (0: any free port), so it can receive before it sends.</summary>
        public UdpClientAdapter(int localPort)
        {
            _client = new UdpClient(localPort);
        }

        #region IUdpClient Members

        public void Connect ( string hostname, int port )
        {
            _client.Connect ( hostname, port );
        }

        public int Send ( byte[] data, int num )
        {
            return _client.Send ( data, num );
        }

        public int Send ( byte[] data, int num, IPEndPoint endPoint )
        {
            return _client.Send ( data, num, endPoint );
        }

        public IAsyncResult BeginReceive ( AsyncCallback requestCallback, Object state )
        {
            return _client.BeginReceive ( requestCallback, state );
        }

        public byte[] EndReceive ( IAsyncResult asyncResult, ref IPEndPoint remoteEP )
        {
            try
            {
                return _client.EndReceive ( asyncResult, ref remoteEP );
            }
            catch
            {
                // Any receive failure, such as one raised after Close, reaches the caller as a
                // zero-length array, so callers must treat an empty result as no data.
                return new byte[0];
            }
        }

        public void Close ()
        {
            _client.Close ();
        }

        #endregion
    }
}
