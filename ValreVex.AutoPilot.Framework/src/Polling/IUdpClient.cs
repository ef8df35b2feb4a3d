using System;
using System.Net;

namespace ValreVex.AutoPilot.Framework.Polling
{
    public interface IUdpClient
    {
        void Connect ( string hostname, int port );

        int Send ( byte[] data, int num );

        /// <summary>Sends to the given endpoint; for a client that serves several remote hosts and so is not connected to one.</summary>
        int Send ( byte[] data, int num, IPEndPoint endPoint );

        IAsyncResult BeginReceive ( AsyncCallback requestCallback, Object state );

        byte[] EndReceive ( IAsyncResult asyncResult, ref IPEndPoint remoteEP );

        void Close ();
    }
}
