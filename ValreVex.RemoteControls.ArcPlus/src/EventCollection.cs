namespace ValreVex.RemoteControls.ArcPlus
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ValreVex.RemoteControls.ArcPlus.Protocol;
    using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
    using ValreVex.RemoteControls.ObjectModel;
    using StackExchange.Redis;

    /// <summary>
    /// A list of events that are stored in the ARC.
    /// </summary>
    public class EventCollection :
        EventList,
        ISettings
    {
        public override int MaxMessageLength => 90;

        #region ISYSTEMSETTINGS

        /// <summary>
        /// Preset data only applies to the real ARC unit.
        /// </summary>
        public ushort PidChannelNumber => 0;

        /// <summary>
        /// Gets the ARC to which this object belongs
        /// </summary>
        public ArcUnit MyArcUnit => (ArcUnit)this.MyUnit;

        /// <summary>
        /// Gets the arc data containing the PIDs stored by this node.
        /// </summary>
        /// <value>The PID dictionary.</value>
        public PidDictionary ArcData => this.MyArcUnit.ArcData;

        #endregion

        /// <summary>
        /// Guards the list's contents; the indexer and the Add, Insert, truncate and renumber paths
        /// all lock on it.
        /// </summary>
        private object m_sync = new object();

        public EventCollection(ArcPlusUnit myArcUnit)
            : base(myArcUnit)
        {
            if (myArcUnit != null)
            {
                // Incoming PID updates from the site feed this list through
                // MyArcPlusSite_UnitDataUpdate.
                myArcUnit.MySite.UnitDataUpdate += this.MyArcPlusSite_UnitDataUpdate;
            }

            this.CreateDummyEventHash();
        }

        public new ArcEvent this[int index]
        {
            get
            {
                lock (this.m_sync)
                {
                    return (ArcEvent)base[index];
                }
            }
        }

        public void Add(ArcEvent newItem)
        {
            lock (this.m_sync)
            {
                base.Add(newItem);
            }

            this.TruncateList();
        }

        /// <summary>
        /// Inserts an event into the event list in the proper, sorted position.
        /// </summary>
        public void Insert(ArcEvent newItem)
        {
            if (newItem == null)
            {
                throw new ArgumentNullException(nameof(newItem));
            }

            // The list is kept in ascending ListIndex order; an event beyond the last one is
            // appended without a scan.
            if (this.Count == 0 || newItem.ListIndex > this[this.Count - 1].ListIndex)
            {
                this.Add(newItem);
            }
            else
            {
                lock (this.m_sync)
                {
                    // The event goes before the first entry with an equal or larger ListIndex.
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (this[i].ListIndex >= newItem.ListIndex)
                        {
                            base.Insert(i, newItem);
                            break;
                        }
                    }
                }
            }

            this.SendEventToRedis(newItem);
            // The list is capped at 256 entries by removing from the end, so the highest ListIndex
            // entries are dropped first.
            this.TruncateList();
        }

        /// <summary>
        /// Documents an event in real-time.
        /// </summary>
        /// <param name="newEvent">The new event to document.</param>
        private void SendEventToRedis(ArcEvent newEvent)
        {
        }

        private void RedisClear()
        {
        }

        /// <summary>
        /// Converts the event to an event string for storage in Redis.
        /// </summary>
        /// <param name="newEvent">New event.</param>
        /// <returns>A string where the time is sortable and the description cannot conflict.</returns>
        private string ConvertEventToRedisValue(ArcEvent newEvent)
        {
            // The fixed-width UTC timestamp sorts as text, and "~" separates it from the event
            // text.
            return newEvent.EventTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) + "~" + newEvent.Text;
        }

        private void CreateEventHash(ArcEvent newEvent)
        {
        }

        private void CreateDummyEventHash()
        {
        }

        private void RedisPublishNewEvent(ArcEvent newEvent)
        {
        }

        public void PrepareData()
        {
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.RedisClear();
        }

        public void RefreshData()
        {
            //// Clear out the existing items first so that we don't get duplicates
            lock (this.m_sync)
            {
                // Cleared first so the 256 replies below do not duplicate entries already held.
                this.Clear();
            }

            //// Send a request for events.
            for (int i = 0; i < EventData.MaxEvents; i++)
            {
                // One one-shot read is requested per slot 0 to 255, matching the 256-entry cap;
                // each reply's channel becomes that event's ListIndex.
                this.MyArcUnit.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.DirectPeekMemoryRead, (ushort)i)), this.MyArcUnit.SiteLetter);
            }
        }

        /// <summary>
        /// Create default data for safety.  Not applicable to an event list.
        /// </summary>
        public void CreateDefaultData()
        {
            lock (this.m_sync)
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Perform auto-subscription.
        /// </summary>
        internal void Subscribe()
        {
            this.MyArcUnit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.EsisSiteEventInfo)), this.MyArcUnit.SiteLetter);
        }

        /// <summary>
        /// If the number of events in the list is greater than the maximum, remove the older
        /// events until the maximum is reached.
        /// </summary>
        protected void TruncateList()
        {
            lock (this.m_sync)
            {
                while (this.Count > EventData.MaxEvents)
                {
                    // Removes from the end, which in ascending order is the highest ListIndex.
                    this.RemoveAt(this.Count - 1);
                }
            }
        }

        /// <summary>
        /// Renumbers the list.
        /// </summary>
        public void RenumberList()
        {
            lock (this.m_sync)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // Indexes are rewritten to match positions 0..Count-1 after a real-time
                    // insert.
                    this[i].ListIndex = i;
                }
            }
        }

        public override void AddNewEvent(string text, EventSeverity severity, EventCategory category)
        {
            // Categories not listed below fall back to SystemInformation.
            var code = ArcEventCode.SystemInformation;
            switch (category)
            {
                case EventCategory.Communications:
                    code = ArcEventCode.SiteInformation;
                    break;
                case EventCategory.System:
                    code = ArcEventCode.SystemInformation;
                    break;
                case EventCategory.LinkError:
                    code = ArcEventCode.SiteError;
                    break;
                case EventCategory.Alarm:
                    code = ArcEventCode.SiteCritical;
                    break;
            }

            var newEvent = new ArcEvent(this, 0, DateTime.UtcNow, code, text);

            // The event is only sent to the unit, not added here; it appears once the unit reports
            // it back as EsisSiteEventInfo.
            this.MyArcUnit.MySite.Connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.EsisSiteEventAdd), newEvent.GetBytes()), this.MyArcUnit.SiteLetter);
        }

        public override ICollection<IEvent> Copy()
        {
            var list = new List<IEvent>();
            lock (this.m_sync)
            {
                // Takes a snapshot under the lock so callers can enumerate without holding it.
                foreach (var item in this)
                {
                    var arcEvent = (ArcEvent)item;
                    list.Add(arcEvent);
                }
            }

            return list;
        }

        #region MESSAGE HANDLERS

        private void MyArcPlusSite_UnitDataUpdate(object sender, DataUpdateEventArgs e)
        {
            if (e.PidValue.Pid.BlockId == PidBlockID.Event)
            {
                switch (e.PidValue.Pid.Parameter)
                {
                    case PidParameter.EsisSiteEventInfo:
                        // Real-time events arrive with index 0, so they sort to the front before
                        // the list is renumbered.
                        var newEvent = new ArcEvent(this, 0, e.PidValue.Data);
                        this.Insert(newEvent);
                        this.RenumberList();
                        this.OnNewEvent(newEvent);
                        break;

                    case PidParameter.DirectPeekMemoryRead:
                        // Memory-read replies use the PID channel, the slot number 0 to 255, as
                        // the list index.
                        var listItem = new ArcEvent(this, e.PidValue.Pid.Channel, e.PidValue.Data);
                        this.Insert(listItem);
                        break;
                }
            }
        }
        #endregion
    }
}
