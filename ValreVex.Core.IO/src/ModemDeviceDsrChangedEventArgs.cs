/*
 * Carries the DSR line level after a change, true when held, raised through
 * ModemDevice.DsrChanged.
 */
using System;

namespace ValreVex.Core.IO
{
    public class ModemDeviceDsrChangedEventArgs : EventArgs
    {
        public bool NewState { get; private set; }

        public ModemDeviceDsrChangedEventArgs(bool newState)
        {
            NewState = newState;
        }        
    }
}
