/*
 * Writes alarms, events and status changes from every network, site and unit in SiteManager to the
 * logging databases in Logger.Instance.Databases. The constructor walks existing networks and
 * hooks ItemAdded, and AddNetwork, AddSite and RegisterUnitEvents repeat this one level down, so
 * items added later are hooked too. Each logging handler returns early while the logger is not
 * running, and most of them swallow ThreadAbortException. When a site connects, it backfills
 * alarms and events newer than each database's latest entry, raises NewAlarm for active alarms and
 * updates inactive ones.
 */
namespace ValreVex.AutoPilot.Logging
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using ValreVex.AutoPilot.Framework;
  using ValreVex.AutoPilot.VirtualChannels;
  using ValreVex.Core;
  using ValreVex.Core.ApplicationEvents;
  using ValreVex.RemoteControls.ObjectModel;

  public sealed class EventLogger
  {
    /// <summary>
    /// Raised from OnNewAlarm with each active alarm found while resynchronizing a site that has
    /// just connected.
    /// </summary>
    public event EventHandler<NewAlarmEventArgs> NewAlarm;

    public EventLogger()
    {
      // Hooking ItemAdded before the locked enumeration means a network added after the snapshot
      // still arrives through networks_NetworkAdded.
      SiteManager.Networks.ItemAdded += networks_NetworkAdded;
      
      using (SiteManager.Networks.CreateReaderLock())
      {
        foreach (INetwork network in SiteManager.Networks)
        {
          this.AddNetwork(network);
        }
      }

      VirtualChannelEngine.Instance.ValueChanged += new EventHandler<VirtualChannelEventArgs>(Instance_ValueChanged);
    }

    private void networks_NetworkAdded(object sender, CollectionChangeEventArgs<INetwork> e)
    {
      this.AddNetwork(e.Item);
    }

    private void network_SiteAdded(object sender, CollectionChangeEventArgs<IRemoteControlSite> e)
    {
      this.AddSite(e.Item);
    }

    private void Units_UnitAdded(object sender, CollectionChangeEventArgs<IUnit> e)
    {
      this.RegisterUnitEvents(e.Item);
    }

    private void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      try
      {
        // An alarm event with no alarm attached is ignored rather than logged.
        if (e.Alarm != null)
        {
          Logger.Instance.Databases.Log(new AlarmLog(e.Alarm));
        }
      }
      catch (System.Threading.ThreadAbortException)
      { }
    }

    private void AlarmList_AlarmInactivated(object sender, AlarmEventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      try
      {
        // UpdateRecords takes a collection, so the single inactivation update is wrapped in a
        // one-item list.
        List<IRecordUpdateDefinition> updates = new List<IRecordUpdateDefinition>();
        updates.Add(AlarmLog.CreateUpdateDefinition(e.Alarm));
        Logger.Instance.Databases.UpdateRecords(updates);
      }
      catch (System.Threading.ThreadAbortException)
      { }
      catch (LoggingException ex)
      {
        ApplicationLog.WriteEntry(ex, "Error updating alarms in database.");
      }
    }

    private void EventList_NewEvent(object sender, NewEventEventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      try
      {
        Logger.Instance.Databases.Log(new ArcEventLog(e.Event));
      }
      catch (System.Threading.ThreadAbortException)
      { }
    }

    private void chan_NewStatus(object sender, NewStatusEventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      try
      {
        // A sender that is not an IStatusChannel throws InvalidCastException here, and only
        // ThreadAbortException is caught below.
        IStatusChannel statusChannel = (IStatusChannel)sender;

        // Ignore status channels when the unit is not online, otherwise we'll
        // get "Not Online" statuses that aren't useful.  Also, just to be safe,
        // don't allow setting of the initial status of offline units.
        // If all of these conditions are met, log the status.
        if (!e.IsInitialStatus && e.StatusChanged
          && statusChannel.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected)
        {
          // we asynchronously log the status because this could be called from the GUI thread and we
          // don't want to block waiting for a potentially slow DB operation to complete
          Logger.Instance.Databases.LogAsync(new StatusLog(statusChannel, DateTime.UtcNow));
        }
      }
      catch (System.Threading.ThreadAbortException)
      { }
    }

    private void Instance_ValueChanged(object sender, VirtualChannelEventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      // Only virtual channels whose value type is StatusApp are logged; every other value type is
      // ignored.
      if (e.VirtualChannel.ValueType == VirtualChannelValueType.StatusApp)
      {
        Logger.Instance.Databases.LogVirtualChannelStatusChange(new VirtualStatusChange(e.VirtualChannel, DateTime.Now.ToUniversalTime()));
      }
    }

    private void site_ConnectionStateChange(object sender, EventArgs e)
    {
      if (!Logger.Instance.Running)
      {
        return;
      }

      try
      {
        IRemoteControlSite site = (IRemoteControlSite)sender;

        if (site.SiteConnectionState == SiteConnectionState.Connected)
        {
          foreach (ILoggingDatabase db in Logger.Instance.Databases)
          {
            // create a list of items, gathering the most recent entry dates from the DB
            LogItemCollection items = new LogItemCollection();
            // If a lookup below throws LoggingException, the error is written to the application
            // log and MinValue stays as the cutoff date.
            DateTime lastAlarm = DateTime.MinValue;
            DateTime lastEvent = DateTime.MinValue;

            try
            {
              lastAlarm = db.FindMostRecentEntryDate("Alarms", site);
            }
            catch (LoggingException ex)
            {
              ApplicationLog.WriteEntry(ex);
            }

            try
            {
              lastEvent = db.FindMostRecentEntryDate("Events", site);
            }
            catch (LoggingException ex)
            {
              ApplicationLog.WriteEntry(ex);
            }

            ICollection<IAlarm> activeAlarms = new Collection<IAlarm>();

            // Alarms and events are both gathered into the same items collection, while active
            // alarms are also collected separately so they can be raised through NewAlarm.
            AlarmLog.GetExistingItems(site, lastAlarm, items, activeAlarms);
            ArcEventLog.GetExistingItems(site, lastEvent, items);

            // save the list to the database
            foreach (IAlarm alarm in activeAlarms)
            {
              // This runs inside the per-database loop, so with two databases each active alarm is
              // raised twice.
              this.OnNewAlarm(alarm);
            }

            // All gathered alarms and events are written to this database in one Log call.
            db.Log(items);
          }

          // After every database has been backfilled, alarms that are no longer active are updated
          // in all databases at once.
          Logger.Instance.Databases.UpdateRecords(AlarmLog.GetInactiveAlarms(site));
        }
      }
      catch (System.Threading.ThreadAbortException)
      { }
      catch (LoggingException ex)
      {
        ApplicationLog.WriteEntry(ex, "Error synchronizing alarms and events with the database.");
      }
    }

    private void OnNewAlarm(IAlarm item)
    {
      // The null check keeps this from throwing when nothing has subscribed to NewAlarm.
      if (NewAlarm != null)
      {
        NewAlarm(this, new NewAlarmEventArgs(item));
      }
    }

    private void RegisterUnitEvents(IUnit unit)
    {
      // A unit with no alarm list gets no alarm logging, but its events and status channels are
      // still hooked.
      if (unit.AlarmList != null)
      {
        unit.AlarmList.NewAlarm += AlarmList_NewAlarm;
        unit.AlarmList.AlarmInactivated += AlarmList_AlarmInactivated;
      }

      // Only units implementing ISupportsEvents have an event list to log.
      ISupportsEvents chanEvents = unit as ISupportsEvents;
      if (chanEvents != null)
      {
        chanEvents.EventList.NewEvent += EventList_NewEvent;
      }

      foreach (IStatusChannel chan in unit.StatusChannels)
      {
        // Real-time channels have updates enabled before NewStatus is hooked; other status
        // channels are hooked as they are.
        IRealTime rtc = chan as IRealTime;
        if (rtc != null)
        {
          rtc.UpdatesEnabled = true;
        }
        chan.NewStatus += chan_NewStatus;
      }
    }

    private void AddSite(IRemoteControlSite site)
    {
      // Both events are hooked before existing units are enumerated, so units added later and
      // later connection changes still reach this logger.
      site.Units.ItemAdded += Units_UnitAdded;
      site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(site_ConnectionStateChange);

      using (site.Units.CreateReaderLock())
      {
        foreach (IUnit unit in site.Units)
        {
          this.RegisterUnitEvents(unit);
        }
      }
    }

    private void AddNetwork(INetwork network)
    {
      // Sites added later reach AddSite through network_SiteAdded; sites that already exist are
      // added under the reader lock below.
      network.Sites.ItemAdded += network_SiteAdded;
      using (network.Sites.CreateReaderLock())
      {
        foreach (IRemoteControlSite site in network.Sites)
        {
          this.AddSite(site);
        }
      }
    }
  }
}
