using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Keeps a modem answering incoming calls (see ModemListener).
    /// </summary>
    public interface IModemListener : IDisposable
    {
        string ModemName { get; }
        int NumberOfRings { get; }
        string InitializationString { get; set; }
        IModem Modem { get; }

        void UpdateSettings(int numberOfRings);
        void Suspend();
        void ResumeListening();
        void SafeDispose();
    }
}
