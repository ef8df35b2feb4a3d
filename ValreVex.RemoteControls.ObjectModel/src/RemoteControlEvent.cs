using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// An event of a unit: its time (kept in UTC), text, severity and category, and the list it
    /// belongs to.
    /// </summary>
    public class RemoteControlEvent : IEvent
    {
        public RemoteControlEvent()
        {
        }

        public RemoteControlEvent(IEventList myEventList, string text, EventSeverity severity, EventCategory category)
            : this(myEventList, text, severity, category, DateTime.UtcNow)
        {
        }

        public RemoteControlEvent(IEventList myEventList, string text, EventSeverity severity, EventCategory category, DateTime eventTimeUtc)
        {
            MyEventList = myEventList;
            Text = text;
            Severity = severity;
            Category = category;
            EventTimeUtc = eventTimeUtc;
        }

        public DateTime EventTimeUtc { get; set; }

        public virtual string Text { get; set; }

        public IEventList MyEventList { get; private set; }

        public virtual int EventType
        {
            get { return 0; }
        }

        public EventSeverity Severity { get; private set; }

        public DateTime EventTimeLocal
        {
            get { return DateTime.SpecifyKind(EventTimeUtc, DateTimeKind.Utc).ToLocalTime(); }
        }

        public EventCategory Category { get; private set; }

        public bool IsBlank()
        {
            return string.IsNullOrEmpty(Text);
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", EventTimeLocal, Text);
        }
    }
}
