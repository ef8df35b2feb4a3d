/*
 * Reports a command relay's new state; Online is true unless the two-argument constructor passes
 * false.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class RelayStateChangedEventArgs : EventArgs
    {
        public CommandRelayState RelayState { get; set; }
        public bool Online { get; set; }

        public RelayStateChangedEventArgs(CommandRelayState relayState)
        {
            RelayState = relayState;
            Online = true;
        }
        public RelayStateChangedEventArgs(CommandRelayState relayState, bool Online)
            : this(relayState)
        {
            // The parameter shadows the property, so this. is needed.
            this.Online = Online;
        }
    }
}
