/*
 * Carries the previous and new ModemDeviceState of one transition. ModemListener and
 * ModemProcessor match on pairs such as Connected to Closed.
 */
using System;

namespace ValreVex.Core.IO
{
    public class ModemDeviceStateChangedEventArgs : EventArgs
    {
        public ModemDeviceState OldState { get; private set; }

        public ModemDeviceState NewState { get; private set; }

        public ModemDeviceStateChangedEventArgs(ModemDeviceState oldState, ModemDeviceState newState)
        {
            OldState = oldState;
            NewState = newState;
        }        
    }
}
