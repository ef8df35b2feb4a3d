/*
 * Turns one chosen condition of a remote-control source into a single boolean Value, with matching
 * on/off labels and colors. The source can be a status, command or meter channel, a macro, a
 * flowchart, a virtual channel, a unit's site, one network's alarms or alarms on any network.
 * Resolve uses StatusCondtion to pick a resolver, which stores the source in m_dataSource,
 * subscribes to its events and sets IsOnline and IsResolved. RefreshValue then reads the starting
 * value, and the event handlers push later changes through SetValue, which raises OnDataChanged.
 * Dispose runs UnregisterEvents, which works out from m_dataSource's runtime type what to detach,
 * and then turns off real-time updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;

namespace ValreVex.AutoPilot.CustomViews
{
  /// <summary>
  /// Adaptor whose meaning is set by StatusCondtion, with the source object stored untyped in
  /// m_dataSource, so every reader type-tests it with as or is before use.
  /// </summary>
  [Editor(typeof(StatusChannelAdaptorEditor), typeof(UITypeEditor))]
  public class StatusChannelAdaptor : ChannelAdaptor
  {
    #region Instance Methods

    /// <summary>
    /// Leaves m_statusCondition at the enum's default value until StatusCondtion is set.
    /// </summary>
    public StatusChannelAdaptor()
    {
      // default, empty contructor
    }
    
    public StatusChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
      : base(networkName, unitNumber, channelNumber, autoSetProperties)
    {
      // default, empty contructor
    }

    /// <summary>
    /// Assigns through the StatusCondtion setter, so OnBindingChanged is raised once the base
    /// constructor has run.
    /// </summary>
    public StatusChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties, StatusCondition condition)
      : base(networkName, unitNumber, channelNumber, autoSetProperties)
    {
      this.StatusCondtion = condition;
    }

    /// <summary>
    /// Shared by every resolver that works from a unit; it subscribes to site connection and unit
    /// link changes, then pushes the site's current state so the connection flag is correct before
    /// any event arrives.
    /// </summary>
    protected void RegisterConnectionEvent(IUnit unit)
    {
      unit.MySite.ConnectionStateChanged += MySite_BasicConnectionStateChanged;
      unit.UnitLinkStatusChanged += unit_UnitLinkStatusChanged;

      this.OnConnectionStateChanged(unit.MySite.SiteConnectionState);
    }

    /// <summary>
    /// Undoes what the resolvers attached, deciding which handlers to detach from the runtime type
    /// of m_dataSource.
    /// </summary>
    protected void UnregisterEvents()
    {
      IStatusChannel status = m_dataSource as IStatusChannel;
      ICommandChannel command = m_dataSource as ICommandChannel;
      IMacro macro = m_dataSource as IMacro;
      IMeterChannel meter = m_dataSource as IMeterChannel;
      IUnit unit = m_dataSource as IUnit;
      IAlarmWatcher watcher = m_dataSource as IAlarmWatcher;

      // Flowchart sources are tied to engine-wide events, not to a unit.
      if (m_dataSource is IFlowchartInformation)
      {
        JetEngine.Instance.ActiveFlowchartStarted -= Instance_ActiveFlowchartStarted;
        JetEngine.Instance.ActiveFlowchartStopped -= Instance_ActiveFlowchartStopped;
      }

      // Also tests the condition, because Instance_FileAddedOrRemoved can later reset m_dataSource
      // to null while the engine handlers are still attached.
      if (m_dataSource is IVirtualChannel || this.StatusCondtion == StatusCondition.VirtualChannel)
      {
        VirtualChannelEngine.Instance.ValueChanged -= Instance_ValueChanged;
        VirtualChannelEngine.Instance.FileAdded -= Instance_FileAddedOrRemoved;
        VirtualChannelEngine.Instance.FileRemoved -= Instance_FileAddedOrRemoved;
      }

      if (status != null)
      {
        status.NewStatus -= this.newStatus;
        // A channel source stands in for its owning unit, so the unit handlers added by
        // RegisterConnectionEvent are found and removed below.
        unit = status.MyUnit;
      }

      if (command != null)
      {
        command.RelayStateChanged -= this.chan_RelayStateChanged;
        unit = command.MyUnit;
      }

      if (macro != null)
      {
        macro.StatusChanged -= this.macro_StatusChanged;
        unit = macro.MyUnit;
      }

      if (meter != null)
      {
        meter.NewValue -= this.newMeterValue;
        unit = meter.MyUnit;
      }

      // Reached for a unit source and for every channel, macro or meter source, and covers
      // handlers from RegisterConnectionEvent, ResolveUnit and the ConfigurationChanged
      // subscriptions made by the channel resolvers.
      if (unit != null)
      {
        unit.MySite.ConnectionStateChanged -= MySite_BasicConnectionStateChanged;
        unit.UnitLinkStatusChanged -= unit_UnitLinkStatusChanged;
        unit.MySite.ConfigurationChanged -= new EventHandler(this.MySite_ConfigurationChanged);
        unit.MaintenanceModeChanged -= this.maintModeChanged;

        if (unit.AlarmList != null)
        {
          unit.AlarmList.NewAlarm -= this.BasicAlarmList_NewAlarm;
          unit.AlarmList.AlarmCleared -= this.BasicAlarmList_AlarmCleared;
          unit.AlarmList.AllAlarmsCleared -= this.BasicAlarmList_AllAlarmsCleared;
        }
      }

      // The watcher was created by Resolve or ResolveNetwork for this adaptor alone, so it is
      // disposed here as well as detached.
      if (watcher != null)
      {
        watcher.InAlarmChanged -= InAlarmChanged;
        watcher.ConnectionStateChanged -= alarmWatcher_ConnectionStateChanged;
        watcher.Dispose();
      }
    }

    /// <summary>
    /// Pulls the current state from m_dataSource for the active condition. If the source is null or
    /// of another type, Value keeps its previous value, but OnDataChanged is still raised at the
    /// end.
    /// </summary>
    protected void RefreshValue()
    {
      switch (this.StatusCondtion)
      {
        case StatusCondition.StatusChannel:
          IStatusChannel s = m_dataSource as IStatusChannel;
          if (s != null)
          {
            this.Value = s.Value;
          }
          break;
        case StatusCondition.RaiseRelayActive:
          ICommandChannel c = m_dataSource as ICommandChannel;
          if (c != null)
          {
            this.Value = (c.RelayState == CommandRelayState.Raise);

          }
          break;
        case StatusCondition.LowerRelayActive:
          c = m_dataSource as ICommandChannel;
          if (c != null)
          {
            this.Value = (c.RelayState == CommandRelayState.Lower);
          }
          break;
        case StatusCondition.MacroRunning:
          IMacro m = m_dataSource as IMacro;
          if (m != null)
          {
            this.Value = (m.Running == true);
          }
          break;
        case StatusCondition.FlowchartRunning:
          IFlowchartInformation fc = m_dataSource as IFlowchartInformation;
          if (fc != null)
          {
            this.Value = (fc.Running == true);
          }
          break;
        case StatusCondition.VirtualChannel:
          IVirtualChannel vc = m_dataSource as IVirtualChannel;
          if (vc != null)
          {            
            this.Value = vc.ToBoolean();
          }
          break;
        case StatusCondition.MeterAboveHighCritical:
          IMeterChannel m1 = m_dataSource as IMeterChannel;
          if (m1 != null)
          {
            this.Value = (m1.HighCriticalStatus == true);
          }
          break;
        case StatusCondition.MeterAboveHighWarning:
          m1 = m_dataSource as IMeterChannel;
          if (m1 != null)
          {
            this.Value = (m1.HighWarningStatus == true);
          }
          break;
        case StatusCondition.MeterBelowLowCritical:
          m1 = m_dataSource as IMeterChannel;
          if (m1 != null)
          {
            this.Value = (m1.LowCriticalStatus == true);
          }
          break;
        case StatusCondition.MeterBelowLowWarning:
          m1 = m_dataSource as IMeterChannel;
          if (m1 != null)
          {
            this.Value = (m1.LowWarningStatus == true);
          }
          break;
        case StatusCondition.MeterOutOfTolerance:
          m1 = m_dataSource as IMeterChannel;
          if (m1 != null)
          {
            // Any one flag is enough: if only LowWarningStatus is true, the value is true.
            this.Value = (m1.HighCriticalStatus || m1.HighWarningStatus || m1.LowCriticalStatus || m1.LowWarningStatus);
          }
          break;
        case StatusCondition.SiteInAlarm:
          IUnit unit = m_dataSource as IUnit;
          if (unit != null)
          {
            // True once at least one uncleared alarm exists; a count of 0 gives false.
            this.Value = (unit.AlarmList.UnclearedAlarmCount > 0);
          }
          break;
        case StatusCondition.SiteConnected:
          unit = m_dataSource as IUnit;
          if (unit != null)
          {
            this.Value = unit.MySite.IsSiteGettingChannelData();
          }
          break;
        case StatusCondition.SiteConnectedOnPrimary:
          unit = m_dataSource as IUnit;
          if (unit != null)
          {
            // A site that does not implement IUserConnectable leaves Value unchanged.
            // ConnectedRequested counts as connected, and the backup flag picks primary or backup.
            IUserConnectable conn = unit.MySite as IUserConnectable;
            if (conn != null)
            {
              this.Value = (conn.SiteConnectionState == SiteConnectionState.Connected || conn.SiteConnectionState == SiteConnectionState.ConnectedRequested) && !conn.UsingBackupConnection;
            }
          }
          break;
        case StatusCondition.SiteConnectedOnBackup:
          unit = m_dataSource as IUnit;
          if (unit != null)
          {
            IUserConnectable conn = unit.MySite as IUserConnectable;
            if (conn != null)
            {
              this.Value = (conn.SiteConnectionState == SiteConnectionState.Connected || conn.SiteConnectionState == SiteConnectionState.ConnectedRequested) && conn.UsingBackupConnection;
            }
          }
          break;
        case StatusCondition.SiteInMaintenanceMode:
          unit = m_dataSource as IUnit;
          if (unit != null)
          {
            this.Value = unit.MaintenanceMode;
          }
          break;
        case StatusCondition.NetworkInAlarm:
        // Both alarm conditions read the watcher that was built for them in Resolve.
        case StatusCondition.AnythingInAlarm:
          IAlarmWatcher watcher = m_dataSource as IAlarmWatcher;
          if (watcher != null)
          {
            this.Value = watcher.InAlarm;
          }
          break;
        default:
          break;
      }

      this.OnDataChanged();
    }
    
    /// <summary>
    /// The unit itself becomes the source. Maintenance, configuration and alarm-list events are all
    /// attached whatever the site condition, and each handler filters on StatusCondtion. If the
    /// unit is null, or anything throws, IsResolved is not set and the exception is logged.
    /// </summary>
    protected void ResolveUnit()
    {
      try
      {
        IUnit unit = this.GetUnit();
        m_dataSource = unit;

        if (unit != null)
        {
          this.RegisterConnectionEvent(unit);
          unit.MaintenanceModeChanged += this.maintModeChanged;
          unit.MySite.ConfigurationChanged += new EventHandler(this.MySite_ConfigurationChanged);

          unit.AlarmList.NewAlarm += this.BasicAlarmList_NewAlarm;
          unit.AlarmList.AlarmCleared += this.BasicAlarmList_AlarmCleared;
          unit.AlarmList.AllAlarmsCleared += this.BasicAlarmList_AllAlarmsCleared;
          // Runs after RegisterConnectionEvent and overrides the state it pushed. For the
          // connection conditions the adaptor stays connected, and a lost link shows up as a false
          // Value from MySite_BasicConnectionStateChanged.
          if (this.StatusCondtion == StatusCondition.SiteConnected ||
              this.StatusCondtion == StatusCondition.SiteConnectedOnPrimary ||
              this.StatusCondtion == StatusCondition.SiteConnectedOnBackup)
          {
            this.IsConnected = true;
          }
          else
          {
            this.OnConnectionStateChanged(unit.MySite.SiteConnectionState);
          }

          this.IsOnline = true;

          this.IsResolved = true;
        }
      }
      catch(Exception ex)
      {
        ApplicationLog.WriteEntry(ex);
      }
    }

    /// <summary>
    /// Looks up the meter by ChannelNumber. If the lookup throws, the empty catch swallows it and
    /// IsResolved stays false. A null unit still marks the adaptor resolved but leaves m_dataSource
    /// unchanged.
    /// </summary>
    protected void ResolveMeter()
    {
      try
      {
        IUnit unit = this.GetUnit();
        if (unit != null)
        {
          this.RegisterConnectionEvent(unit);

          IMeterChannel chan = unit.MeterChannels[this.ChannelNumber];
          m_dataSource = chan;

          chan.NewValue += this.newMeterValue;
          chan.MyUnit.MySite.ConfigurationChanged += new EventHandler(this.MySite_ConfigurationChanged);

          this.IsOnline = chan.Online;

          // Turns on live updates for the channel; Dispose turns them off again.
          IRealTime rt = chan as IRealTime;
          if (rt != null)
          {
            rt.UpdatesEnabled = true;
          }
        }

        this.IsResolved = true;
      }catch{}
    }

    /// <summary>
    /// Checks ChannelNumber against the macro count before indexing. The adaptor is marked resolved
    /// even when no macro is found.
    /// </summary>
    protected void ResolveMacro()
    {
      IUnit unit = this.GetUnit();
      ISupportsMacros supportsMacros = unit as ISupportsMacros;
      if (unit != null && supportsMacros != null && this.ChannelNumber < supportsMacros.Macros.Count)
      {
        this.RegisterConnectionEvent(unit);

        IMacro m = supportsMacros.Macros[this.ChannelNumber];
        m_dataSource = m;

        m.StatusChanged += this.macro_StatusChanged;

        this.IsOnline = true;

        m.MyUnit.MySite.ConfigurationChanged += new EventHandler(this.MySite_ConfigurationChanged);

        IRealTime rt = m as IRealTime;
        if (rt != null)
        {
          rt.UpdatesEnabled = true;
        }
      }

      this.IsResolved = true;
    }

    /// <summary>
    /// NetworkName holds the flowchart identifier passed to FindComponent. The adaptor is reported
    /// online and connected even if nothing is found, in which case the start/stop handlers compare
    /// each event file against null.
    /// </summary>
    protected void ResolveFlowchart()
    {
      m_dataSource = JetEngine.Instance.FindComponent(this.NetworkName);

      this.IsResolved = true;

      this.IsOnline = true;

      // These are engine-wide events; the handlers keep only those whose file is the same object
      // as m_dataSource.
      JetEngine.Instance.ActiveFlowchartStarted += Instance_ActiveFlowchartStarted;
      JetEngine.Instance.ActiveFlowchartStopped += Instance_ActiveFlowchartStopped;

      this.OnConnectionStateChanged(true);
    }

    /// <summary>
    /// Looks up the virtual channel by NetworkName. Engine events are subscribed only when the
    /// lookup succeeds, and online means the channel is in the Running state.
    /// </summary>
    protected void ResolveVirtualChannel()
    {
      m_dataSource = VirtualChannelEngine.Instance.FindComponent(this.NetworkName);

      this.IsResolved = true;

      if (m_dataSource != null)
      {
        this.IsOnline = ((IVirtualChannel)m_dataSource).State == VirtualChannelState.Running;

        VirtualChannelEngine.Instance.ValueChanged += Instance_ValueChanged;
        VirtualChannelEngine.Instance.FileAdded += Instance_FileAddedOrRemoved;
        VirtualChannelEngine.Instance.FileRemoved += Instance_FileAddedOrRemoved;

        this.OnConnectionStateChanged(true);
      }
      else
      {
        this.IsOnline = false;
      }
    }

    /// <summary>
    /// Same pattern as ResolveMeter: an exception during the lookup leaves IsResolved false, and a
    /// null unit leaves m_dataSource unchanged but marks the adaptor resolved.
    /// </summary>
    protected void ResolveCommand()
    {
      try
      {
        IUnit unit = this.GetUnit();
        if (unit != null)
        {
          this.RegisterConnectionEvent(unit);

          ICommandChannel chan = unit.CommandChannels[this.ChannelNumber];
          m_dataSource = chan;

          chan.RelayStateChanged += this.chan_RelayStateChanged;
          chan.MyUnit.MySite.ConfigurationChanged += new EventHandler(this.MySite_ConfigurationChanged);

          this.IsOnline = chan.Online;

          IRealTime rt = chan as IRealTime;
          if (rt != null)
          {
            rt.UpdatesEnabled = true;
          }
        }

        this.IsResolved = true;
      }catch{}

    }

    /// <summary>
    /// ConfigurationChanged is attached before the channel check, so a unit without this status
    /// channel still gets appearance notices but no source; the adaptor is marked resolved either
    /// way.
    /// </summary>
    protected void ResolveStatus()
    {
      try
      {
        IUnit unit = this.GetUnit();
        if (unit != null)
        {
          this.RegisterConnectionEvent(unit);
          unit.MySite.ConfigurationChanged += new EventHandler(this.MySite_ConfigurationChanged);

          // Testing Contains first keeps the indexer from being reached for a channel number the
          // unit does not have.
          if (unit.StatusChannels.Contains(this.ChannelNumber))
          {
            IStatusChannel chan = unit.StatusChannels[this.ChannelNumber];
            m_dataSource = chan;

            chan.NewStatus += this.newStatus;

            IRealTime rt = chan as IRealTime;
            if (rt != null)
            {
              rt.UpdatesEnabled = true;
            }

            // Copies the channel's current mute state when muting is supported; later changes
            // arrive through newStatus.
            ISupportsBasicMuting sbm = chan as ISupportsBasicMuting;
            if (sbm != null)
            {
              this.IsMuted = sbm.IsMuted;
            }

            this.IsOnline = chan.Online;
          }
        }

        this.IsResolved = true;
      }
      catch { }
    }


    /// <summary>
    /// Reads InAlarm back from the sender rather than from the event args.
    /// </summary>
    private void InAlarmChanged(object sender, EventArgs e)
    {
      this.SetValue((((IAlarmWatcher)sender).InAlarm));
    }

    /// <summary>
    /// Handlers are attached before the current Connected state is pushed, so a change that lands
    /// between those steps still reaches the adaptor.
    /// </summary>
    private void ConnectAlarmWatcher(IAlarmWatcher alarmWatcher)
    {
      alarmWatcher.ConnectionStateChanged += alarmWatcher_ConnectionStateChanged;
      alarmWatcher.InAlarmChanged += InAlarmChanged;

      m_dataSource = alarmWatcher;

      this.OnConnectionStateChanged(alarmWatcher.Connected);
    }

    /// <summary>
    /// A network name that SiteManager does not know gives no watcher, so the adaptor stays offline
    /// but is still marked resolved.
    /// </summary>
    protected void ResolveNetwork()
    {
      try
      {
        if(SiteManager.Networks.Contains(this.NetworkName))
        {
          this.IsOnline = true;
          NetworkAlarmWatcher watcher = new NetworkAlarmWatcher(SiteManager.Networks[this.NetworkName]);
          this.ConnectAlarmWatcher(watcher);
        }

        this.IsResolved = true;
      }catch{}
    }

    /// <summary>
    /// Stores the component, resolves the source for the current condition, then calls RefreshValue
    /// so Value starts from the source's present state, not from false.
    /// </summary>
    public override void Resolve(System.ComponentModel.IComponent component)
    {
      this.Component = component;

      switch (this.StatusCondtion)
      {
        case StatusCondition.StatusChannel:
          this.ResolveStatus();
          break;
        case StatusCondition.RaiseRelayActive:
        case StatusCondition.LowerRelayActive:
          this.ResolveCommand();
          break;
        case StatusCondition.MacroRunning:
          this.ResolveMacro();
          break;
        case StatusCondition.FlowchartRunning:
          this.ResolveFlowchart();
          break;
        case StatusCondition.VirtualChannel:
          this.ResolveVirtualChannel();
          break;
        case StatusCondition.MeterBelowLowCritical:
        case StatusCondition.MeterBelowLowWarning:
        case StatusCondition.MeterAboveHighWarning:
        case StatusCondition.MeterAboveHighCritical:
        case StatusCondition.MeterOutOfTolerance:
          this.ResolveMeter();
          break;
        case StatusCondition.SiteInAlarm:
        case StatusCondition.SiteConnected:
        case StatusCondition.SiteInMaintenanceMode:
        case StatusCondition.SiteConnectedOnPrimary:
        case StatusCondition.SiteConnectedOnBackup:
          this.ResolveUnit();
          break;
        case StatusCondition.NetworkInAlarm:
          this.ResolveNetwork();
          break;
        case StatusCondition.AnythingInAlarm:
          // Unlike the network case, this watcher needs no lookup and is always created.
          IAlarmWatcher watcher = new AlarmWatcher();
          this.ConnectAlarmWatcher(watcher);
          this.IsResolved = true;
          break;
        default:
          // Conditions with no source are marked resolved so they are not treated as pending.
          this.IsResolved = true;
          break;
      }

      this.RefreshValue();
    }

    /// <summary>
    /// For the three connection conditions the site state is itself the value. Example:
    /// SiteConnectedOnBackup with ConnectedRequested and UsingBackupConnection true gives true,
    /// while SiteConnectedOnPrimary in the same state gives false.
    /// </summary>
    void MySite_BasicConnectionStateChanged(object sender, EventArgs e)
    {
      IRemoteControlSite site = (IRemoteControlSite)sender;

      if (this.StatusCondtion == StatusCondition.SiteConnected)
      {
        this.SetValue((site.SiteConnectionState == SiteConnectionState.Connected || site.SiteConnectionState == SiteConnectionState.ConnectedRequested));
      }
      else if (this.StatusCondtion == StatusCondition.SiteConnectedOnPrimary)
      {
        IUserConnectable conn = site as IUserConnectable;
        if (conn != null)
        {
          this.SetValue((conn.SiteConnectionState == SiteConnectionState.Connected || conn.SiteConnectionState == SiteConnectionState.ConnectedRequested) && !conn.UsingBackupConnection);
        }

      }
      else if (this.StatusCondtion == StatusCondition.SiteConnectedOnBackup)
      {
        IUserConnectable conn = site as IUserConnectable;
        if (conn != null)
        {
          this.SetValue((conn.SiteConnectionState == SiteConnectionState.Connected || conn.SiteConnectionState == SiteConnectionState.ConnectedRequested) && conn.UsingBackupConnection);
        }
      }
      else
      {
        // Every other condition treats the site state as connectivity and re-reads its value only
        // while connected.
        this.OnConnectionStateChanged(site.SiteConnectionState);

        if (this.IsConnected)
        {
          this.RefreshValue();
        }
      }
    }

    /// <summary>
    /// All three alarm-list events go to CheckAlarmList, which recounts uncleared alarms instead of
    /// trusting the event args, so clearing one alarm or all of them gives the same result.
    /// </summary>
    void BasicAlarmList_AllAlarmsCleared(object sender, EventArgs e)
    {
      this.CheckAlarmList((IAlarmList)sender);
    }

    void BasicAlarmList_AlarmCleared(object sender, AlarmEventArgs e)
    {
      this.CheckAlarmList((IAlarmList)sender);
    }

    void BasicAlarmList_NewAlarm(object sender, AlarmEventArgs e)
    {
      this.CheckAlarmList((IAlarmList)sender);
    }
    
    /// <summary>
    /// Attached for every unit condition but acts only for SiteInMaintenanceMode.
    /// </summary>
    void maintModeChanged(object sender, EventArgs e)
    {
      if (this.StatusCondtion == StatusCondition.SiteInMaintenanceMode)
      {
        this.SetValue(((IUnit)sender).MaintenanceMode);
      }
    }

    /// <summary>
    /// Attached only to macro sources, so it needs no condition check.
    /// </summary>
    void macro_StatusChanged(object sender, StatusChangedEventArgs e)
    {
      this.SetValue((e.Running == true));
    }

    /// <summary>
    /// A single command channel serves both relay conditions. Example: under LowerRelayActive, a
    /// Raise state gives false.
    /// </summary>
    void chan_RelayStateChanged(object sender, RelayStateChangedEventArgs e)
    {
      if (this.StatusCondtion == StatusCondition.RaiseRelayActive)
      {
        this.SetValue((e.RelayState == CommandRelayState.Raise));
      }
      else if (this.StatusCondtion == StatusCondition.LowerRelayActive)
      {
        this.SetValue((e.RelayState == CommandRelayState.Lower));
      }
    }

    void alarmWatcher_ConnectionStateChanged(object sender, EventArgs e)
    {
      this.OnConnectionStateChanged(((IAlarmWatcher)sender).Connected);
    }

    /// <summary>
    /// Labels and colors are read live from the source, so a configuration change is passed on as
    /// an appearance change and not as a data change.
    /// </summary>
    private void MySite_ConfigurationChanged(object sender, EventArgs e)
    {
      this.OnSourceAppearanceChanged();
    }

    /// <summary>
    /// Updates the connection state from the unit's link status only; Value is left as it is.
    /// </summary>
    void unit_UnitLinkStatusChanged(object sender, EventArgs e)
    {
      this.OnConnectionStateChanged(((IUnit)sender).IsUnitConnected());
    }

    /// <summary>
    /// Reference comparison filters out every other flowchart reported by the engine.
    /// </summary>
    void Instance_ActiveFlowchartStopped(object sender, FileProcessorEventArgs<IFlowchartInformation> e)
    {
      if (m_dataSource == e.File)
      {
        this.SetValue(false);
      }
    }

    void Instance_ActiveFlowchartStarted(object sender, FileProcessorEventArgs<IFlowchartInformation> e)
    {
      if (m_dataSource == e.File)
      {
        this.SetValue(true);
      }
    }
    /// <summary>
    /// Mute and online state are updated before SetValue raises OnDataChanged, so listeners see all
    /// three together.
    /// </summary>
    void newStatus(object sender, NewStatusEventArgs e)
    {
      this.IsMuted = e.IsMuted;
      this.SetOnline(e.Online);
      this.SetValue(e.StatusValue);
    }

    /// <summary>
    /// Only the two alarm conditions react; other unit conditions receive alarm-list events but
    /// ignore them.
    /// </summary>
    void CheckAlarmList(IAlarmList list)
    {
      if (this.StatusCondtion == StatusCondition.SiteInAlarm ||
          this.StatusCondtion == StatusCondition.NetworkInAlarm)
      {
        this.SetValue((list.UnclearedAlarmCount > 0));
      }
    }

    /// <summary>
    /// Engine-wide event filtered by reference. Each matching change refreshes the value, online
    /// state and connection state together.
    /// </summary>
    void Instance_ValueChanged(object sender, VirtualChannelEventArgs e)
    {
      if (m_dataSource == e.VirtualChannel)
      {
        this.SetValue(e.VirtualChannel.ToBoolean());
        this.IsOnline = e.VirtualChannel.State == VirtualChannelState.Running;
        this.OnConnectionStateChanged(this.IsOnline);
      }
    }

    /// <summary>
    /// Any file added or removed in the engine repeats the lookup by NetworkName, so the adaptor
    /// picks up a channel that appears and drops one that goes away. Value is not refreshed here.
    /// </summary>
    void Instance_FileAddedOrRemoved(object sender, FileProcessorEventArgs<IVirtualChannel> e)
    {
        m_dataSource = VirtualChannelEngine.Instance.FindComponent(this.NetworkName);

        this.IsResolved = true;

        if (m_dataSource != null)
        {
            this.IsOnline = ((IVirtualChannel)m_dataSource).State == VirtualChannelState.Running;
        }
        else
        {
            this.IsOnline = false;
        }
    }

    /// <summary>
    /// Online state is applied first so that connection listeners are updated before the value
    /// changes.
    /// </summary>
    void newMeterValue(object sender, NewValueEventArgs e)
    {
      this.SetOnline(e.Online);

      switch (this.StatusCondtion)
      {
        case StatusCondition.MeterOutOfTolerance:
          // True when any of the four limit flags is set, the same rule RefreshValue uses.
          this.SetValue((((e.HighCriticalStatus)||(e.HighWarningStatus)||(e.LowCriticalStatus)||(e.LowWarningStatus))));
          break;
        case StatusCondition.MeterAboveHighWarning:
          this.SetValue((e.HighWarningStatus == true));
          break;
        case StatusCondition.MeterAboveHighCritical:
          this.SetValue((e.HighCriticalStatus == true));
          break;
        case StatusCondition.MeterBelowLowWarning:
          this.SetValue((e.LowWarningStatus == true));
          break;
        case StatusCondition.MeterBelowLowCritical:
          this.SetValue((e.LowCriticalStatus == true));
          break;
      }
    }

    /// <summary>
    /// Acts only on a real change. The site connection state is pushed only when the source is an
    /// IChannel.
    /// </summary>
    private void SetOnline(bool Online)
    {
      if (this.IsOnline != Online)
      {
        this.IsOnline = Online;
        IChannel chan = m_dataSource as IChannel;
        
        if (chan != null)
        {
          this.OnConnectionStateChanged(chan.MyUnit.MySite.SiteConnectionState);
        }
      }
    }

    /// <summary>
    /// Raises OnDataChanged on every call, even if the value did not change.
    /// </summary>
    private void SetValue(bool value)
    {
      this.Value = value;
      this.OnDataChanged();
    }

    /// <summary>
    /// Builds descriptive text without needing a resolved source, because it fetches the unit
    /// again. The fallback is channel plus unit: ChannelNumber 0 and UnitNumber 3 with no unit
    /// found give "Ch 1 on site #3", since channel numbers are shown one-based.
    /// </summary>
    public override string ToString()
    {
      string result = "Ch " + (this.ChannelNumber + 1);
      string unitText = "site #" + this.UnitNumber;

      if (this.StatusCondtion == StatusCondition.AnythingInAlarm)
      {
        return "Alarm state on any network";
      }

      if (this.StatusCondtion == StatusCondition.NetworkInAlarm)
      {
        return "Alarm state on " + this.NetworkName;
      }

      if (this.StatusCondtion == StatusCondition.None)
      {
        return "None";
      }

      // When the unit is found, its name replaces the site number, and conditions that match no
      // case keep the channel text.
      IUnit unit = this.GetUnit();
      ISupportsMacros supportsMacros = unit as ISupportsMacros;
      if (unit != null)
      {
        unitText = unit.UnitName;

        switch (this.StatusCondtion)
        {
          case StatusCondition.StatusChannel:
            if (unit.StatusChannels.Contains(this.ChannelNumber))
            {
              result = unit.StatusChannels[this.ChannelNumber].ToString();
            }
            break;
          case StatusCondition.RaiseRelayActive:
            if (unit.CommandChannels.Contains(this.ChannelNumber))
            {
              result = unit.CommandChannels[this.ChannelNumber].RaiseLabel + " is active";
            }
            break;
          case StatusCondition.LowerRelayActive:
            if (unit.CommandChannels.Contains(this.ChannelNumber))
            {
              result = unit.CommandChannels[this.ChannelNumber].LowerLabel + " is active";
            }
            break;
          case StatusCondition.MeterBelowLowCritical:
          case StatusCondition.MeterBelowLowWarning:
          case StatusCondition.MeterAboveHighWarning:
          case StatusCondition.MeterAboveHighCritical:
          case StatusCondition.MeterOutOfTolerance:
            if (unit.MeterChannels.Contains(this.ChannelNumber))
            {
              result = unit.MeterChannels[this.ChannelNumber].Label + " limit state";
            }
            break;
          case StatusCondition.MacroRunning:
            if (supportsMacros != null && this.ChannelNumber < supportsMacros.Macros.Count)
            {
              result = "Macro " + supportsMacros.Macros[this.ChannelNumber].Name + " is running";
            }
            break;
          case StatusCondition.SiteInAlarm:
            result = "Alarm state";
            break;
          case StatusCondition.SiteConnected:
            // Site connection and maintenance conditions return without the trailing " on " part.
            return unitText + " connected";
          case StatusCondition.SiteConnectedOnPrimary:
            return unitText + " connected on primary";
          case StatusCondition.SiteConnectedOnBackup:
            return unitText + " connected on backup";
          case StatusCondition.SiteInMaintenanceMode:
            return unitText + " in maint mode";
          default:
            break;
        }
      }
      else
      {
        // Flowchart and virtual channel text comes only when no unit is found, and treats
        // NetworkName as a file path; for example "dir/Name.ext" gives "Name is running".
        if (this.StatusCondtion == StatusCondition.FlowchartRunning)
        {
          return System.IO.Path.GetFileNameWithoutExtension(this.NetworkName) + " is running";
        }

        if (this.StatusCondtion == StatusCondition.VirtualChannel)
        {
          return System.IO.Path.GetFileNameWithoutExtension(this.NetworkName);
        }
      }

      return result + " on " + unitText;
    }

    /// <summary>
    /// Each assignment raises OnBindingChanged, including the one made by the constructor.
    /// </summary>
    public StatusCondition StatusCondtion
    {
      get
      {
        return m_statusCondition;
      }
      set
      {
        m_statusCondition = value;
        this.OnBindingChanged();
      }
    }
    
    /// <summary>
    /// Events are detached before real-time updates are turned off on the same source; both steps
    /// read m_dataSource, so it must still hold the resolved object at this point.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.UnregisterEvents();

        IRealTime rt = m_dataSource as IRealTime;
        if (rt != null)
        {
          rt.UpdatesEnabled = false;
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Changed only by RefreshValue and SetValue, each of which raises OnDataChanged afterward.
    /// </summary>
    public bool Value{ get; private set; }

    /// <summary>
    /// Text for the true state, built live from the source. It is empty when the source is missing
    /// or of another type, except for the two alarm-watcher conditions, which use fixed text.
    /// </summary>
    public string LabelOn
    {
      get
      {
        string result = "";

        switch (this.StatusCondtion)
        {
          case StatusCondition.StatusChannel:
            IStatusChannel s = m_dataSource as IStatusChannel;
            if (s != null)
            {
              result = s.LabelOn;
            }
            break;
          case StatusCondition.VirtualChannel:
            IVirtualChannel vc = m_dataSource as IVirtualChannel;
            if (vc != null)
            {
              result = vc.Name + " = True";
            }
            break;
          case StatusCondition.MacroRunning:
            IMacro m = m_dataSource as IMacro;
            if (m != null)
            {
              result = m.Name + " is running";
            }
            break;
          case StatusCondition.FlowchartRunning:
            IFlowchartInformation info = m_dataSource as IFlowchartInformation;
            if (info != null)
            {
              result = info.Name + " is running";
            }
            break;
          case StatusCondition.LowerRelayActive:
            ICommandChannel c = m_dataSource as ICommandChannel;
            if (c != null)
            {
              result = c.LowerLabel + " is active";
            }
            break;
          case StatusCondition.RaiseRelayActive:
			c = m_dataSource as ICommandChannel;
            if (c != null)
            {
              result = c.RaiseLabel + " is active";
            }
            break;
          case StatusCondition.MeterAboveHighCritical:
            IMeterChannel m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is above high critical limit";
            }
            break;
          case StatusCondition.MeterAboveHighWarning:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is above high warning limit";
            }
            break;
          case StatusCondition.MeterBelowLowCritical:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is below low critical limit";
            }
            break;
          case StatusCondition.MeterBelowLowWarning:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is below low warning limit";
            }
            break;
          case StatusCondition.MeterOutOfTolerance:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is out of tolerance";
            }
            break;
          case StatusCondition.AnythingInAlarm:
            result = "Alarm on any network";
            break;
          case StatusCondition.NetworkInAlarm:
            result = "Alarm on " + this.NetworkName;
            break;
          case StatusCondition.SiteConnected:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is connected";
              }
            }
            break;
          case StatusCondition.SiteConnectedOnPrimary:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is connected on primary";
              }
            }
            break;
          case StatusCondition.SiteConnectedOnBackup:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is connected on backup";
              }
            }
            break;
          case StatusCondition.SiteInAlarm:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = "Alarm on " + u.UnitName;
              }
            }
            break;
          case StatusCondition.SiteInMaintenanceMode:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is in maintenance mode";
              }
            }
            break;
          default:
            break;
        }

        return result;
      }
    }

    /// <summary>
    /// Text for the false state, built the same way as LabelOn; meter conditions describe the
    /// normal side of the limit.
    /// </summary>
    public string LabelOff
    {
      get
      {
        string result = "";

        switch (this.StatusCondtion)
        {
          case StatusCondition.StatusChannel:
            IStatusChannel s = m_dataSource as IStatusChannel;
            if (s != null)
            {
              result = s.LabelOff;
            }
            break;
          case StatusCondition.VirtualChannel:
            IVirtualChannel vc = m_dataSource as IVirtualChannel;
            if (vc != null)
            {
              result = vc.Name + " = False";
            }
            break;
          case StatusCondition.MacroRunning:
            IMacro m = m_dataSource as IMacro;
            if (m != null)
            {
              result = m.Name + " is not running";
            }
            break;
          case StatusCondition.FlowchartRunning:
            IFlowchartInformation info = m_dataSource as IFlowchartInformation;
            if (info != null)
            {
              result = info.Name + " is not running";
            }
            break;
          case StatusCondition.LowerRelayActive:
            ICommandChannel c = m_dataSource as ICommandChannel;
            if (c != null)
            {
              result = c.LowerLabel + " is not active";
            }
            break;
          case StatusCondition.RaiseRelayActive:
            c = m_dataSource as ICommandChannel;
            if (c != null)
            {
              result = c.RaiseLabel + " is not active";
            }
            break;
          case StatusCondition.MeterAboveHighCritical:
            IMeterChannel m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is below high critical limit (normal)";
            }
            break;
          case StatusCondition.MeterAboveHighWarning:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is below high warning limit (normal)";
            }
            break;
          case StatusCondition.MeterBelowLowCritical:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is above low critical limit (normal)";
            }
            break;
          case StatusCondition.MeterBelowLowWarning:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is above low warning limit (normal)";
            }
            break;
          case StatusCondition.MeterOutOfTolerance:
            m1 = m_dataSource as IMeterChannel;
            if (m1 != null)
            {
              result = m1.Label + " is in tolerance";
            }
            break;
          case StatusCondition.AnythingInAlarm:
            result = "Alarms clear on all networks";
            break;
          case StatusCondition.NetworkInAlarm:
            result = "Alarms clear on " + this.NetworkName;
            break;
          case StatusCondition.SiteConnected:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is not connected";
              }
            }
            break;
          case StatusCondition.SiteConnectedOnPrimary:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is not connected on primary";
              }
            }
            break;
          case StatusCondition.SiteConnectedOnBackup:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is not connected on backup";
              }
            }
            break;
          case StatusCondition.SiteInAlarm:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = "Alarms clear on " + u.UnitName;
              }
            }
            break;
          case StatusCondition.SiteInMaintenanceMode:
            {
              IUnit u = m_dataSource as IUnit;
              if (u != null)
              {
                result = u.UnitName + " is not in maintenance mode";
              }
            }
            break;
          default:
            break;
        }

        return result;
      }
    }

    /// <summary>
    /// Lime by default, so true shows green. Alarm and limit conditions, and LowerRelayActive, show
    /// red when true; a status channel uses its own configured colors.
    /// </summary>
    public Color ColorOn
    {
      get
      {
        Color result = Color.Lime;
        switch (this.StatusCondtion)
        {
          case StatusCondition.StatusChannel:
            IStatusChannel s = m_dataSource as IStatusChannel;
            if (s != null)
            {
              result = s.ColorOn;
            }
            break;
          case StatusCondition.LowerRelayActive:
          case StatusCondition.MeterBelowLowCritical:
          case StatusCondition.MeterBelowLowWarning:
          case StatusCondition.MeterAboveHighWarning:
          case StatusCondition.MeterAboveHighCritical:
          case StatusCondition.MeterOutOfTolerance:
          case StatusCondition.SiteInAlarm:
          case StatusCondition.NetworkInAlarm:
          case StatusCondition.AnythingInAlarm:
            result = Color.Red;
            break;
          case StatusCondition.SiteInMaintenanceMode:
            result = Color.Yellow;
            break;
          default:
            break;
        }

        return result;
      }
    }

    /// <summary>
    /// Red by default, so conditions like SiteConnected and VirtualChannel show red when false.
    /// Alarm and limit conditions show lime when clear, and activity conditions show gray:
    /// RaiseRelayActive goes Lime/Gray, LowerRelayActive Red/Gray.
    /// </summary>
    public Color ColorOff
    {
      get
      {
        Color result = Color.Red;
        switch (this.StatusCondtion)
        {
          case StatusCondition.StatusChannel:
            IStatusChannel s = m_dataSource as IStatusChannel;
            if (s != null)
            {
              result = s.ColorOff;
            }
            break;
          case StatusCondition.MeterBelowLowCritical:
          case StatusCondition.MeterBelowLowWarning:
          case StatusCondition.MeterAboveHighWarning:
          case StatusCondition.MeterAboveHighCritical:
          case StatusCondition.MeterOutOfTolerance:
          case StatusCondition.SiteInAlarm:
          case StatusCondition.NetworkInAlarm:
          case StatusCondition.AnythingInAlarm:
            result = Color.Lime;
            break;
          case StatusCondition.RaiseRelayActive:
          case StatusCondition.LowerRelayActive:
          case StatusCondition.MacroRunning:
          case StatusCondition.FlowchartRunning:
            result = Color.Gray;
            break;
          case StatusCondition.SiteInMaintenanceMode:
            result = Color.Lime;
            break;
          default:
            break;
        }

        return result;
      }
    }
    #endregion Instance Methods 

    #region Data Members (2) 
    
    /// <summary>
    /// Backing field for StatusCondtion, which decides every switch in this class.
    /// </summary>
    StatusCondition m_statusCondition;
    /// <summary>
    /// Holds the source found by the resolvers, such as a channel, macro, unit, flowchart, virtual
    /// channel or alarm watcher. It can be null, and Instance_FileAddedOrRemoved can replace it
    /// after resolution.
    /// </summary>
    object m_dataSource;
    
    #endregion Data Members 
  }
}
