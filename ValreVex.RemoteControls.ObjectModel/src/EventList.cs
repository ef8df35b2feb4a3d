using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The events of one unit. Events added here are local to the program; unit types that keep
    /// their events in the unit derive from it.
    /// </summary>
    public class EventList : Collection<IEvent>, IEventList
    {
        public EventList(IUnit myUnit)
        {
            MyUnit = myUnit;
        }

        public event EventHandler<NewEventEventArgs> NewEvent;

        public IUnit MyUnit { get; private set; }

        /// <summary>
        /// Local events are not stored in a unit, so their text has no length limit.
        /// </summary>
        public virtual int MaxMessageLength
        {
            get { return int.MaxValue; }
        }

        public virtual ICollection<IEvent> Copy()
        {
            lock (((System.Collections.ICollection)this).SyncRoot)
            {
                return new List<IEvent>(this);
            }
        }

        /// <summary>
        /// Adds a new local event, stamped now, and raises <see cref="NewEvent"/>.
        /// </summary>
        public virtual void AddNewEvent(string text, EventSeverity severity, EventCategory category)
        {
            AddNewEvent(text, severity, category, DateTime.UtcNow);
        }

        /// <summary>
        /// Adds a new event stamped with the given time (a unit's own), and raises <see cref="NewEvent"/>.
        /// </summary>
        public void AddNewEvent(string text, EventSeverity severity, EventCategory category, DateTime eventTimeUtc)
        {
            RemoteControlEvent newEvent = new RemoteControlEvent(this, text, severity, category, eventTimeUtc);
            lock (((System.Collections.ICollection)this).SyncRoot)
            {
                Add(newEvent);
            }
            OnNewEvent(newEvent);
        }

        protected void OnNewEvent(IEvent newEvent)
        {
            EventHandler<NewEventEventArgs> handler = NewEvent;
            if (handler != null)
                handler(this, new NewEventEventArgs(newEvent));
        }
    }
}
