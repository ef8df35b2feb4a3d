/*
 * Shows unit events from every network and site in a read-only grid whose layout can be saved to
 * and loaded from XML. BindNetwork subscribes to the network, site and unit-event collections, so
 * new events, site connection changes, renames and topology changes reach the handlers below.
 * LoadEvents rebuilds all rows from connected sites. Handlers may run off the UI thread, so
 * AddRow, ClearRows and RefreshSort marshal themselves onto the control's thread before touching
 * the data source. Live updates need BindNetwork; initial rows come from LoadEvents.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;
using Infragistics.Win;
using System;

namespace ValreVex.AutoPilot
{
    internal partial class EventGrid : UserControl,
                              IPersistableGrid
    {
        #region delegates

        /// <summary>
        /// Lets AddRow re-post itself through BeginInvoke with its single event argument.
        /// </summary>
        public delegate void AddRowDelegate(IEvent addEvent);
        #endregion

        public EventGrid()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            //
            // Show the event types by name
            //
            ValueList vl = new ValueList();
            // The EventType column holds the integer category, and this list maps it to display
            // text: a category of 2 appears as "Error". Values not in the list have no name here.
            vl.ValueListItems.Add(0, "General");
            vl.ValueListItems.Add(1, "Warning");
            vl.ValueListItems.Add(2, "Error");
            vl.ValueListItems.Add(3, "User");
            grdEvents.DisplayLayout.Bands[0].Columns["EventType"].ValueList = vl;


        }

        /// <summary>
        /// Bind the grid to new and existing network events
        /// </summary>
        public void BindNetwork()
        {
            // Reader locks are taken in the order networks, then sites, then units, and each is
            // held while that level is enumerated and its handlers are attached.
            var networks = SiteManager.Networks;
            using(networks.CreateReaderLock())
            {
                foreach(INetwork net in networks)
                {
                    var sites = net.Sites;
                    using(sites.CreateReaderLock())
                    {
                        foreach(IRemoteControlSite site in sites)
                        {
                            var units = site.Units;
                            using(units.CreateReaderLock())
                            {
                                foreach(IUnit u in units)
                                {
                                    ISupportsEvents events = u as ISupportsEvents;
                                    if(events != null)
                                    {
                                        // Only units implementing ISupportsEvents have an event
                                        // list to watch. Other units are skipped.
                                        RegisterEventListEvents(events.EventList);
                                    } // if
                                } // foreach
                            } // using
                            // A connection change on the site triggers a full reload through
                            // site_BasicConnectionStateChanged.
                            RegisterSiteEvents(site);
                        }
                    }
                    // These per-network subscriptions cover sites added or removed later and
                    // renames, which must be applied to rows already in the grid.
                    net.Sites.ItemAdded += net_SiteAdded;
                    net.NetworkNameChanged += net_NetworkNameChanged;
                    net.Sites.RemovingItem += net_RemovingSite;
                }

                // These collection-level subscriptions cover whole networks added or removed after
                // binding.
                networks.ItemAdded += net_NetworkAdded;
                networks.ItemRemoved += net_NetworkRemoved;
            }
            return;
        }

        public void ClearRows()
        {
            if(InvokeRequired)
            {
                // Invoke is synchronous, so the rows are cleared before a caller on another thread
                // goes on to queue new AddRow calls.
                Invoke(new MethodInvoker(ClearRows));
                return;
            }
            udsEvents.Rows.Clear();
        }

        /// <summary>
        /// Load the events held by the units of the connected sites into the grid.
        /// </summary>
        public void LoadEvents()
        {
            // Rows are cleared first, so events from sites that are no longer connected disappear
            // after a reload.
            ClearRows();

            var networks = SiteManager.Networks;
            using(networks.CreateReaderLock())
            {
                foreach(INetwork net in networks)
                {
                    var sites = net.Sites;
                    using(sites.CreateReaderLock())
                    {
                        foreach(IRemoteControlSite site in sites)
                        {
                            // Only connected sites contribute rows. Other states leave their
                            // units' events out.
                            if(site.SiteConnectionState == SiteConnectionState.Connected)
                            {
                                var units = site.Units;
                                using(units.CreateReaderLock())
                                {
                                    foreach(IUnit u in units)
                                    {
                                        ISupportsEvents events = u as ISupportsEvents;
                                        if(events != null)
                                        {
                                            // Iterates the list returned by Copy() rather than
                                            // EventList itself.
                                            foreach(IEvent evt in events.EventList.Copy())
                                            {
                                                AddRow(evt);
                                            } // foreach
                                        }
                                    } // foreach
                                } // using
                            } // if
                        }
                    }
                }
            }
            // The sort runs once after all rows are added, not once per row.
            RefreshSort();
        }

        protected void RefreshSort()
        {
            // Returns early once the grid is disposed, for example when an event arrives after the
            // control has closed.
            if(grdEvents.IsDisposed)
                return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(RefreshSort));
                return;
            }
            // Re-sorts by the currently sorted columns. The designer sorts EventDateTime
            // ascending, so appended rows fall into time order unless the user has changed the
            // sort.
            grdEvents.DisplayLayout.Bands[0].SortedColumns.RefreshSort(true);
        }

        /// <summary>
        /// Adds a row to the cached data source
        /// </summary>
        internal void AddRow(IEvent addEvent)
        {
            if(this.InvokeRequired)
            {
                // BeginInvoke does not wait. The row is added later on the UI thread, in the order
                // the calls were posted.
                this.BeginInvoke(new AddRowDelegate(AddRow), new object[] {addEvent});
                return;
            }

            try
            {
                // The values must follow the data source's column order: EventDateTime, Network,
                // Site, EventType, Message. The Site column receives the unit name.
                udsEvents.Rows.Add(
                    new object[]
                        {
                            addEvent.EventTimeLocal,
                            addEvent.MyEventList.MyUnit.MySite.NetworkName,
                            addEvent.MyEventList.MyUnit.UnitName,
                            addEvent.Category,
                            addEvent.Text
                        });
            }
            catch(System.InvalidOperationException)
            {
                //ignore this exception frankly it may occure when someone tries to update the grid duing a sort or 
                //possibly a group in which case rather than error out we should allow for it.
            }
            catch(ArgumentException)
            {
                // Ignore this exception frankly it may occure when someone tries to update the
                // grid duing a sort or possibly a group in which case rather than error out we
                // should allow for it.
            }
            catch(Exception ex)
            {
                // Any other failure is logged and not rethrown, so one bad event does not
                // propagate out of the NewEvent handler.
                ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
            }
        }

        private void events_NewEvent(object sender, NewEventEventArgs e)
        {
            // Each incoming event adds one row and then re-sorts, so the new row takes its sorted
            // position.
            AddRow(e.Event);
            RefreshSort();
        }

        private void net_SiteAdded(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            RegisterSiteEvents(e.Item);
        }

        private void net_RemovingSite(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            UnregisterSiteEvents(e.Item);
        }

        private void net_NetworkAdded(object sender, CollectionChangeEventArgs<INetwork> e)
        {
            // Mirrors BindNetwork for a network added later: it attaches the per-network handlers
            // and then walks its existing sites and units.
            e.Item.Sites.ItemAdded += net_SiteAdded;
            e.Item.NetworkNameChanged += net_NetworkNameChanged;
            e.Item.Sites.RemovingItem += net_RemovingSite;

            var sites = e.Item.Sites;
            using(sites.CreateReaderLock())
            {
                foreach(IRemoteControlSite site in sites)
                {
                    RegisterSiteEvents(site);

                    var units = site.Units;
                    using(units.CreateReaderLock())
                    {
                        foreach(IUnit u in units)
                        {
                            ISupportsEvents events = u as ISupportsEvents;
                            if(events != null)
                            {
                                RegisterEventListEvents(events.EventList);
                            } // if
                        } // foreach
                    } // using
                }
            }
            return;
        }

        private void net_NetworkRemoved(object sender, CollectionChangeEventArgs<INetwork> e)
        {
            // Detaches exactly the handlers that net_NetworkAdded or BindNetwork attached. Rows
            // already shown from this network stay in the grid.
            e.Item.Sites.ItemAdded -= net_SiteAdded;
            e.Item.NetworkNameChanged -= net_NetworkNameChanged;
            e.Item.Sites.RemovingItem -= net_RemovingSite;

            var sites = e.Item.Sites;
            using(sites.CreateReaderLock())
            {
                foreach(IRemoteControlSite site in sites)
                {
                    UnregisterSiteEvents(site);

                    var units = site.Units;
                    using(units.CreateReaderLock())
                    {
                        foreach(IUnit u in units)
                        {
                            ISupportsEvents events = u as ISupportsEvents;
                            if(events != null)
                            {
                                UnregisterEventListEvents(events.EventList);
                            } // if
                        } // foreach
                    } // using
                }
            }
            return;
        }

        private void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            IRemoteControlSite site = (IRemoteControlSite)sender;
            // Only the Connected and NotConnected states cause a full reload. Any other state is
            // ignored.
            if(site.SiteConnectionState == SiteConnectionState.Connected ||
               site.SiteConnectionState == SiteConnectionState.NotConnected)
                LoadEvents();
        }

        private void net_NetworkNameChanged(object sender, NetworkNameChangedEventArgs e)
        {
            //Update the UltraDataSource
            for(int i = 0; i < udsEvents.Rows.Count; i++)
            {
                // Matches rows by the text of the Network cell. For example, a rename from "North"
                // to "South" rewrites every row whose Network cell reads "North", and leaves all
                // other rows unchanged.
                if(udsEvents.Rows[i].GetCellValue("Network").ToString() == e.OldName)
                {
                    udsEvents.Rows[i].SetCellValue("Network", e.NewName);
                }
            }
        }

        private void RegisterEventListEvents(IEventList events)
        {
            // Adding and removing this handler must stay paired, or a list left subscribed keeps
            // adding rows.
            events.NewEvent += events_NewEvent;
        }

        private void UnregisterEventListEvents(IEventList events)
        {
            events.NewEvent -= events_NewEvent;
        }

        private void RegisterSiteEvents(IRemoteControlSite site)
        {
            // Paired with UnregisterSiteEvents, which net_RemovingSite and net_NetworkRemoved
            // call.
            site.ConnectionStateChanged += site_BasicConnectionStateChanged;
        }

        private void UnregisterSiteEvents(IRemoteControlSite site)
        {
            site.ConnectionStateChanged -= site_BasicConnectionStateChanged;
        }

        public void SaveAsXml(System.IO.Stream s)
        {
            // The unchecked cast of -1 sets every bit of PropertyCategories, so all categories of
            // layout properties are written. LoadFromXml uses the same mask.
            grdEvents.DisplayLayout.SaveAsXml(s, unchecked((PropertyCategories)(-1)));
        }

        public void LoadFromXml(System.IO.Stream s)
        {
            grdEvents.DisplayLayout.LoadFromXml(s, unchecked((PropertyCategories)(-1)));
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    // components owns udsEvents, which was created with this.components. The grid
                    // sits in Controls and is disposed by the base class.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
