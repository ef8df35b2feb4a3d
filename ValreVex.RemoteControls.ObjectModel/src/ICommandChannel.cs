/*
 * A command channel with labels for its raise and lower actions, a momentary or latching mode, a
 * relay state, and an event for relay state changes.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ICommandChannel : IChannel, IUnitValueProvider
    {
        string RaiseLabel { get; set; }
        string LowerLabel { get; set; }
        CommandMode Mode { get; set; }
        CommandRelayState RelayState { get; set; }

        event EventHandler<RelayStateChangedEventArgs> RelayStateChanged;

        void Raise();

        void Lower();
    }
}
