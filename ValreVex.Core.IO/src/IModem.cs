using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// A modem that dials out or answers calls (see ModemDevice).
    /// </summary>
    public interface IModem : IDisposable
    {
        string Name { get; }
        string InitializationString { get; set; }
        int NumberOfRings { get; set; }
        int ConnectionSpeed { get; }
        ModemDeviceState State { get; }

        event EventHandler<ModemDeviceStateChangedEventArgs> StateChanged;
        event EventHandler<DataReceivedEventArgs> DataReceived;
        event EventHandler CallAnswered;
        event EventHandler CallMissed;
        event EventHandler<ModemDeviceDsrChangedEventArgs> DsrChanged;

        ConnectionResult Dial(string phoneNumber);
        void StartListening();
        void StopListening();
        void Cancel();
        void Hangup();
        void Write(IWritable source);
        void Write(byte[] buffer);
    }
}
