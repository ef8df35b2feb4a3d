using System;
using ValreVex.Core;
using System.Drawing;

namespace ValreVex.RemoteControls.ObjectModel
{
  /// <summary>
  /// Defines a Status channel.
  /// </summary>
  /// <typeparam name="T">Unit type the channel applies to.</typeparam>
  public abstract class StatusChannel<T> : Channel<T>, IStatusChannel where T : IUnit
  {
    /// <summary>
    /// Creates a new instance of StatusChannel.
    /// </summary>
    protected StatusChannel(T myUnit) : base(myUnit)
    {
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that 
    /// represents this instance of IStatusChannel.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that 
    /// represents this instance of IStatusChannel.
    /// </returns>
    public override string ToString()
    {
      // For example, LabelOff "Closed" and LabelOn "Open" give "Closed / Open", with off first. A
      // single label is returned alone, and an empty string is returned if there is neither.
      bool hasOn = (!String.IsNullOrEmpty(LabelOn));
      bool hasOff = (!String.IsNullOrEmpty(LabelOff));
      string result = "";
      if (hasOn && hasOff)
      {
        result = String.Format("{0} / {1}", LabelOff, LabelOn);
      }
      else if (hasOff)
      {
        result = LabelOff;
      }
      else if (hasOn)
      {
        result = LabelOn;
      }
      return result;
    }

		#region IStatusChannel Members

    /// <summary>
    /// Gets or sets the channel value when the Status is on.
    /// </summary>
    /// <value>Value when the Status is on.</value>
    public virtual string LabelOn { get; set;}
		/// <summary>
		/// Gets a label containing both LabelOn and LabelOff.
		/// </summary>
		/// <value>Returns &quot;LabelOn/LabelOff&quot;.</value>
  	public string Label
		{
			get
			{
				// The order is the reverse of ToString, with On first and no spaces, for example
				// "Open/Closed". A null label becomes empty, so two nulls give "/".
				return LabelOn + "/" + LabelOff;
			}
		}

    /// <summary>
    /// Gets or sets the channel value when the Status is off.
    /// </summary>
    /// <value>Value when the Status is off.</value>
    public virtual string LabelOff {get;set;}

    /// <summary>
    /// Gets or sets the boolean status of the measurement channel.
    /// </summary>
    /// <value>Channel value.</value>
    public virtual bool Value {get;set;}

		/// <summary>
		/// Gets the value that is intended for display on a chart; if <see cref="Value"/> is true, this value is 1. Otherwise
		/// this value is 0.
		/// </summary>
		/// <value>If <see cref="Value"/> is true, this value is 1; if <see cref="Value"/> is false, this value is 0.</value>
		public virtual float ChartValue
		{
			get
			{
				// The result is always 0 or 1, matching the value sent with NewChartValue.
				if (!Value)
					return 0.0f;
				return 1.0f;
			}
		}

    /// <summary>
    /// Gets or sets the color that this channel should take on
    /// when it's on.
    /// </summary>
    /// <value>The color of the on.</value>
    public virtual Color ColorOn { get; set; }

    /// <summary>
    /// Gets or sets the color that this channel should take on
    /// when it's off.
    /// </summary>
    /// <value>The color of the off.</value>
    public virtual Color ColorOff { get; set; }
		
    /// <summary>
    /// Gets a value indicating the current alarm state of the measurement channel (normal, warning, critical, etc).
    /// </summary>
    /// <value>State of the alarm.</value>
		public StatusAlarmState AlarmState
    {
      get
      {
        // Critical is checked first, so a channel with both alarms set reports Critical.
        if (CriticalAlarmStatus)
          return StatusAlarmState.Critical;
        if (WarningAlarmStatus)
          return StatusAlarmState.Warning;
        return StatusAlarmState.Normal;
      }
    }

    /// <summary>
    /// Gets whether the critical alarm for this channel is in the alarm state.
    /// </summary>
    /// <value>The critical alarm status.</value>
		public abstract bool CriticalAlarmStatus {get;}

    /// <summary>
    /// Gets whether the warning alarm for this channel is in the alarm state.
    /// </summary>
    /// <value>The warning alarm status.</value>
		public abstract bool WarningAlarmStatus {get;}

    /// <summary>
    /// Gets a the current label depending on the unit's current status (true or false).
    /// </summary>
    /// <value>Label corresponding to Value.</value>
		public string CurrentLabel
		{
      get
      {
        // This may be null if the matching label was never set.
        return Value ? LabelOn : LabelOff;
      }
		}

    /// <summary>
    /// Occurs when a new status value is received.
    /// </summary>
    public event EventHandler<NewStatusEventArgs> NewStatus;

		/// <summary>
		/// Occurs when a new value to be used for charting is received.
		/// </summary>
		public event EventHandler<NewChartValueEventArgs> NewChartValue;

	  /// <summary>
		/// Raises the NewStatus event and the NewChartValue event.
    /// </summary>
    protected void OnNewStatus(NewStatusEventArgs e)
    {
      if (NewStatus != null) NewStatus(this, e);
			// The chart value comes from e.StatusValue, not from Value. NewChartValue is raised
			// even when NewStatus has no subscribers.
			NewChartValueEventArgs newChartArgs = new NewChartValueEventArgs(e.StatusValue ? 1.0f : 0.0f);
			if (NewChartValue != null) NewChartValue(this, newChartArgs);
		}
		#endregion
	}

  /// <summary>
  /// Contains data for the NewStatus event.
  /// </summary>
	public class NewStatusEventArgs : EventArgs
	{
	  /// <summary>
	  /// Creates a NewStatusEventArgs instance with the specified parameters.
	  /// </summary>
    public NewStatusEventArgs(string currentLabel, bool statusValue, bool statusChanged, bool isInitialStatus, StatusAlarmState alarmState)
    {
      CurrentLabel = currentLabel;
      StatusValue = statusValue;
      IsInitialStatus = isInitialStatus;
      AlarmState = alarmState;
      StatusChanged = statusChanged;
      // The two shorter constructors leave Online true and IsMuted false.
      Online = true;
    }
	  /// <summary>
	  /// Creates a NewStatusEventArgs instance with the specified parameters.
	  /// </summary>
    public NewStatusEventArgs(string currentLabel, bool statusValue, bool statusChanged, bool isInitialStatus, StatusAlarmState alarmState, bool isMuted)
      : this(currentLabel, statusValue, statusChanged, isInitialStatus, alarmState)
    {
      IsMuted = isMuted;
    }
    /// <summary>
    /// Creates a NewStatusEventArgs instance with the specified parameters.
    /// </summary>
    public NewStatusEventArgs(string currentLabel, bool statusValue, bool statusChanged, bool isInitialStatus, StatusAlarmState alarmState, bool isMuted, bool Online)
      : this(currentLabel, statusValue, statusChanged, isInitialStatus, alarmState)
    {
      IsMuted = isMuted;
      // The parameter shadows the property, so "this." is needed to set the property.
      this.Online = Online;
    }
	  /// <summary>
	  /// Gets the current, human-readable label for the status.
	  /// </summary>
	  /// <remarks>This label presumably corresponds directly with the StatusValue.</remarks>
	  public string CurrentLabel { get; protected set; }

    /// <summary>
    /// Gets a value indicating whether the AlarmState indicates an alarm condition or not.
    /// </summary>
    public StatusAlarmState AlarmState { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether the StatusValue is true or false.
		/// </summary>
    public bool StatusValue { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether this status update was received online.
		/// </summary>
    public bool Online { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether this status update is the first status update after a connection was established.
		/// Use this to determine whether or not it is necessary to log this status change.
		/// </summary>
    public bool IsInitialStatus { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether this status is muted.
		/// </summary>
		/// <value><c>true</c> if this status is muted; otherwise, <c>false</c>.</value>
    public bool IsMuted { get; protected set; }
		
		/// <summary>
		/// Gets a value indicating whehther the status has changed since the last time this status was checked.
		/// Use this to determine whether or not it is necessary to log this status change.
		/// </summary>
		public bool StatusChanged { get; protected set; }
	}
}
