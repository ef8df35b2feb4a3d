using System;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Represents a snapshot of the telemetry data at the given time for the specified channel.
	/// </summary>
  public class TelemetrySnapshot
  {
		/// <summary>
		/// Initializes some string values.
		/// </summary>
  	public TelemetrySnapshot()
		{
			// The strings start empty, so a snapshot for a channel with no meter or status has ""
			// rather than null. The numbers, flags and alarm states keep their default values.
			MeterName = "";
			MeterUnits = "";
			StatusMessage = "";
		}
  
		/// <summary>
		/// Gets or sets the channel number.
		/// </summary>
		/// <value>The channel number.</value>
  	public int ChannelNumber { get; set; }
  	/// <summary>
  	/// Gets or sets the name of the meter.
  	/// </summary>
  	/// <value>The name of the meter.</value>
  	public string MeterName { get; set; }
  	/// <summary>
  	/// Gets or sets the value of the meter.
  	/// </summary>
  	/// <value>The value of the meter.</value>
  	public float MeterValue { get; set; }
  	/// <summary>
  	/// Gets or sets the meter units.
  	/// </summary>
  	/// <value>The meter units.</value>
  	public string MeterUnits { get; set; }
  	/// <summary>
  	/// Gets or sets the meter alarm state.
  	/// </summary>
  	/// <value>The meter alarm state.</value>
  	public AlarmState MeterAlarmState { get; set; }
  	/// <summary>
  	/// Gets or sets the value of the status.
  	/// </summary>
  	/// <value>The value of the status.</value>
  	public bool StatusValue { get; set; }
  	/// <summary>
  	/// Gets or sets the status message.
  	/// </summary>
  	/// <value>The status message.</value>
  	public string StatusMessage { get; set; }
  	/// <summary>
  	/// Gets or sets the state of the status alarm.
  	/// </summary>
  	/// <value>The state of the status alarm.</value>
  	public AlarmState StatusAlarmState { get; set; }
  	/// <summary>
  	/// Gets or sets the timestamp.
  	/// </summary>
  	/// <value>The timestamp.</value>
  	public DateTime Timestamp { get; set; }    
  }
}
