using System;
using System.Net;

namespace ValreVex.AutoPilot.Framework.Polling
{
    public interface IUdpClient
    {
        void Connect ( string hostname, int port );

        int Send ( byte[] data, int num );

        IAsyncResult BeginReceive ( AsyncCallback requestCallback, Object state );

        byte[] EndReceive ( IAsyncResult asyncResult, ref IPEndPoint remoteEP );

        void Close ();
    }
}
