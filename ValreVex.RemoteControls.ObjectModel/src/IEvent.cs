/*
 * A logged event with UTC and local timestamps, text, a numeric type, severity and category,
 * linked to its owning event list; IsBlank tells whether the record is empty.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IEvent
    {
        DateTime EventTimeUtc { get; set; }
        string Text { get; set; } //Computed Message Text for the event.
        IEventList MyEventList { get; }
        int EventType { get; }
        EventSeverity Severity { get; }
        DateTime EventTimeLocal { get; }
        EventCategory Category { get; }
        bool IsBlank();
    }
}
