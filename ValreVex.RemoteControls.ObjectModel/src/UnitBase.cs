using System;
using System.Collections.Generic;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
  /// <summary>
  /// Base class for all units.
  /// </summary>
  public abstract class UnitBase : ILoggableUnit
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnitBase"/> class.
    /// </summary>
    /// <param name="mySite">My site.</param>
    protected UnitBase(IRemoteControlSite mySite)
    {
      // The base constructor sets MySite first. StatusChannels and CommandChannels have private
      // setters and are never replaced, while a subclass may replace MeterChannels.
      MySite = mySite;
      MeterChannels = new ChannelCollection<IMeterChannel>();
      StatusChannels = new ChannelCollection<IStatusChannel>();
      CommandChannels = new ChannelCollection<ICommandChannel>();
      // This starts true, so a unit that has never logged reads as successful.
      LastLogSuccessful = true;
    }

		/// <summary>
		/// Gets the network name.
		/// </summary>
		/// <value>The name of the network.</value>
		public abstract string NetworkName { get; }

		#region Methods
		#region IsUnitConnected
		/// <summary>
		/// Determines whether this unit is connected.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is unit connected; otherwise, <c>false</c>.
		/// </returns>
  	public virtual bool IsUnitConnected()
		{
			// Only Connected counts, so a PollConnected site makes this false.
			return MySite.SiteConnectionState == SiteConnectionState.Connected;
		}
		#endregion

  	/// <summary>
  	/// Gets the telemetry snapshots.
  	/// </summary>
  	/// <param name="timestamp">The timestamp.</param>
  	/// <param name="channels">The channels to get.</param>
  	/// <returns>List of telemetry snapshots.</returns>
		public virtual IList<TelemetrySnapshot> GetTelemetrySnapshots(DateTime timestamp, IList<int> channels)
		{
			// One snapshot is returned per entry, in the same order, and duplicates give
			// duplicates. A number present in neither collection still yields a snapshot holding
			// only the timestamp, the number and the defaults.
			if (channels == null)
				throw new ArgumentNullException("channels");
			List<TelemetrySnapshot> result = new List<TelemetrySnapshot>();
			foreach (int channel in channels)
			{
				TelemetrySnapshot snapshot = new TelemetrySnapshot();
				snapshot.Timestamp = timestamp;
				snapshot.ChannelNumber = channel;
				// The same channel number is looked up in both meter and status channels, so one
				// snapshot can carry both.
				if (MeterChannels.Contains(channel))
				{
					IMeterChannel meter = MeterChannels[channel];
					snapshot.MeterName = meter.Label;
					if (meter.Online)
					{
						snapshot.MeterValue = meter.Value;
					}
					else
					{
						// An offline meter gives NaN so it cannot be mistaken for a real reading
						// of 0.
						snapshot.MeterValue = Single.NaN;
					}
					snapshot.MeterUnits = meter.Units;
					// Critical wins over warning, and either the high or the low limit triggers
					// it.
					if (meter.HighCriticalStatus || meter.LowCriticalStatus)
						snapshot.MeterAlarmState = AlarmState.Critical;
					else if (meter.HighWarningStatus || meter.LowWarningStatus)
						snapshot.MeterAlarmState = AlarmState.Warning;
					else
						snapshot.MeterAlarmState = AlarmState.Normal;
				}
				if (StatusChannels.Contains(channel))
				{
					IStatusChannel status = StatusChannels[channel];
					snapshot.StatusValue = status.Value;
					// This matches StatusChannel.CurrentLabel and may be null.
					snapshot.StatusMessage = status.Value ? status.LabelOn : status.LabelOff;
					if (status.CriticalAlarmStatus)
						snapshot.StatusAlarmState = AlarmState.Critical;
					else if (status.WarningAlarmStatus)
						snapshot.StatusAlarmState = AlarmState.Warning;
					else
						snapshot.StatusAlarmState = AlarmState.Normal;
				}
				result.Add(snapshot);
			}
			return result;
		}

		/// <summary>
		/// Resets all unit value providers.
		/// </summary>
		public virtual void ResetValueReceived(bool treatAsFirstUpdate)
    {
      // Channels are reset in this order: meter, then status, then command.
      ResetValueReceived(MeterChannels, treatAsFirstUpdate);
      ResetValueReceived(StatusChannels, treatAsFirstUpdate);
      ResetValueReceived(CommandChannels, treatAsFirstUpdate);
    }
		/// <summary>
		/// Resets the value received for the specified IEnumerable.
		/// </summary>
		/// <typeparam name="T">Interface type inheriting IUnitValueProvider.</typeparam>
		/// <param name="collection">The collection.</param>
    protected static void ResetValueReceived<T>(IEnumerable<T> collection, bool treatAsFirstUpdate)
      where T : IUnitValueProvider
    {
      // A null collection is skipped without error.
      if (collection != null)
      {
        foreach (T o in collection)
        {
          o.ResetValueReceived(treatAsFirstUpdate);
        }
      }
    }
    #endregion

    #region Abstract methods
    /// <summary>
    /// Gets the current channel values from the connected equipment..
    /// </summary>
    public abstract void GetCurrentChannelValues();
		#endregion

    #region Properties

    /// <summary>
    /// Gets or sets a collection of meter channels attached to the unit.
    /// </summary>
    /// <remarks>
    /// Note that this property is a collection and not a list. Each member
    /// of this collection has a reference to the unit upon creation. If you wish to
    /// retrieve a list of meter channels from an index keyed off the meter channel's
    /// name, you may do the following:
    /// <code>
    /// Dictionary&lt;string, IMeterChannel&gt; meterChannels = new Dictionary&lt;string, IMeterChannel&gt;();
    /// foreach (IMeterChannel mc in MeterChannels)
    /// {
    ///   meterChannels.Add(mc.Label, mc);
    /// }
    /// </code>
    /// </remarks>
    /// <value>The meter channels.</value>
    public virtual ChannelCollection<IMeterChannel> MeterChannels
    {
      get;
      protected set;
    }

    /// <summary>
    /// Gets or sets a collection of status channels attached to the unit.
    /// </summary>
    /// <value>The status channels.</value>
    /// <remarks>
    /// Note that this property is a collection and not a list. Each member
    /// of this collection has a reference to the unit upon creation. If you wish to
    /// retrieve a list of status channels from an index keyed off the status channel's
    /// name, you may do the following:
    /// <code>
    /// Dictionary&lt;string, IStatusChannel&gt; statusChannels = new Dictionary&lt;string, IStatusChannel&gt;();
    /// foreach (IStatusChannel sc in StatusChannels)
    /// {
    ///   statusChannels.Add(sc.Label, sc);
    /// }
    /// </code>
    /// </remarks>
    public virtual ChannelCollection<IStatusChannel> StatusChannels
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets a collection of command channels attached to the unit.
    /// </summary>
    /// <remarks>
    /// Note that this property is a collection and not a list. Each member
    /// of this collection has a reference to the unit upon creation. If you wish to
    /// retrieve a list of command channels from an index keyed off the command channel's
    /// name, you may do the following:
    /// <code>
    /// Dictionary&lt;string, ICommandChannel&gt; commandChannels = new Dictionary&lt;string, ICommandChannel&gt;();
    /// foreach (ICommandChannel cc in CommandChannels)
    /// {
    ///   commandChannels.Add(cc.Label, cc);
    /// }
    /// </code>
    /// </remarks>
    public virtual ChannelCollection<ICommandChannel> CommandChannels
    {
      get;
      private set;
    }

    /// <summary>
    /// Name for this unit.
    /// </summary>
    public virtual string UnitName { get; set; }
    /// <summary>
    /// The unit ID.
    /// </summary>
    public virtual int UnitId { get; set; }
    /// <summary>
    /// Number of channels this unit has.
    /// </summary>
    public virtual int ChannelCount { get; set; }
    /// <summary>
    /// The alarm list of active alarms for the unit.
    /// </summary>
    public IAlarmList AlarmList { get; protected set; }
	  /// <summary>
	  /// Reference to the site.
	  /// </summary>
  	public IRemoteControlSite MySite { get; set; }

	  /// <summary>
	  /// Gets or sets the logging period.
	  /// </summary>
	  public virtual int LoggingInterval { get; set; }
	  /// <summary>
	  /// Gets or sets the next log time.
	  /// </summary>
	  public virtual DateTime NextLog { get; set; }

	  /// <summary>
	  /// Gets or sets the last log time.
	  /// </summary>
	  public virtual DateTime LastLog { get; set; }

	  /// <summary>
	  /// Gets or sets a value indicating whether [logging enabled].
	  /// </summary>
	  public virtual bool LoggingEnabled { get; set; }

	  /// <summary>
	  /// Gets or sets a value indicating whether [last log successful].
	  /// </summary>
	  public virtual bool LastLogSuccessful { get; set; }

	  /// <summary>
	  /// Gets or sets the offset from GMT.
	  /// </summary>
	  public virtual int UtcOffset { get; set; }

	  /// <summary>
	  /// Gets a value indicating whether commands are allowed.
	  /// </summary>
	  public virtual bool CommandsAllowed
    {
      get
      {
        // The base class always allows commands. Subclasses override this to restrict them.
        return true;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the unit is in maintenance mode.
    /// Maintenance mode means it isn't polled or something at the unit level. it's
    /// purpose is for muting individual units when the site supports polling and
    /// can log units independently of one another.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [maintenance mode]; otherwise, <c>false</c>.
    /// </value>
    public virtual bool MaintenanceMode
    {
      get
      {
        return m_maintenanceMode;
      }
      set
      {
        // The event is raised only on an actual change, after the field is updated.
        if (value != m_maintenanceMode)
        {
          m_maintenanceMode = value;
          OnMaintenanceModeChanged();
        }
      }
    }
    private bool m_maintenanceMode;

    #endregion

    #region Events
    /// <summary>
    /// Occurs when the <see cref="MaintenanceMode"/> value is changed.
    /// </summary>
    public event EventHandler MaintenanceModeChanged;

    /// <summary>
    /// Raises the <see cref="MaintenanceModeChanged"/> event.
    /// </summary>
    protected virtual void OnMaintenanceModeChanged()
    {
      if (MaintenanceModeChanged != null) MaintenanceModeChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised when the unit's connection state changes.
    /// </summary>
    public event EventHandler UnitLinkStatusChanged;

    /// <summary>
    /// Raises the <see cref="UnitLinkStatusChanged"/> event.
    /// </summary>
    protected void OnUnitLinkStatusChanged()
    {
      if (UnitLinkStatusChanged != null) UnitLinkStatusChanged(this, EventArgs.Empty);
    }
    #endregion

    #region Overridden methods
    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      // This returns null if UnitName was never set.
      return UnitName;
    }
    #endregion
  }
}
