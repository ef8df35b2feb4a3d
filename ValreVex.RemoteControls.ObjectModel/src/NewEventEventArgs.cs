using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Data for <see cref="IEventList.NewEvent"/>: the event just received.
    /// </summary>
    public class NewEventEventArgs : EventArgs
    {
        public IEvent Event { get; private set; }

        public NewEventEventArgs(IEvent newEvent)
        {
            Event = newEvent;
        }
    }
}
