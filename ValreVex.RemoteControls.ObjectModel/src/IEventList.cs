using ValreVex.Core;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The events of one unit. NewEvent fires on receipt.
    /// </summary>
    public interface IEventList : ICollection<IEvent>,
        IEnumerable<IEvent>, 
        IEnumerable
    {
        /// <summary>
        /// Fires when a new event is received
        /// </summary>
        event EventHandler<NewEventEventArgs> NewEvent;
        IUnit MyUnit { get; }
        /// <summary>
        /// Text longer than MaxMessageLength is beyond what the unit supports.
        /// </summary>
        int MaxMessageLength { get; }
        ICollection<IEvent> Copy();
        /// <summary>
        /// Add a new, local user event
        /// </summary>
        void AddNewEvent(string text, EventSeverity severity, EventCategory category);
    }
}
