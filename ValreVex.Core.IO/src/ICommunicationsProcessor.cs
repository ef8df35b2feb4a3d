using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Moves bytes over one communications pathway (socket, serial port, modem).
    /// </summary>
    public interface ICommunicationsProcessor : IDisposable
    {
        event EventHandler<DataReceivedEventArgs> DataReceived;
        event EventHandler ConnectionLost;

        ConnectionResult Connect();
        void Disconnect();
        void Write(byte[] buffer);
        void Write(byte[] buffer, int offset, int size);
    }
}
