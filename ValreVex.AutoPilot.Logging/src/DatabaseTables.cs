namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// Names of commonly used tables in AutoPilot.
  /// </summary>
  public static class DatabaseTables
  {
    #region Fields
    /// <summary>
    /// The name of the alarm table.
    /// </summary>
    public const string AlarmTable = "Alarms";
    /// <summary>
    /// The name of the events table.
    /// </summary>
    public const string EventTable = "Events";
    /// <summary>
    /// The name of the status change table.
    /// </summary>
    public const string StatusChangeTable = "StatusChanges";
    /// <summary>
    /// The name of the telemetry table.
    /// </summary>
    public const string TelemetryTable = "Telemetry";
    /// <summary>
    /// The name of the virtual channel telemetry table.
    /// </summary>
    public const string VirtualTelemetryTable = "VirtualTelemetry";
    /// <summary>
    /// The name of the virtual channel status change table.
    /// </summary>
    public const string VirtualStatusChanges = "VirtualStatusChanges";
    /// <summary>
    /// The name of the Ptt table.
    /// </summary>
    public const string PttTable = "Ptt";
    /// <summary>
    /// The name of the Ptt base stations table.
    /// </summary>
    public const string PttBaseStations = "PttBaseStations";
    /// <summary>
    /// The name of the Ptt events table.
    /// </summary>
    public const string PttEvents = "PttEvents";
        /// <summary>
    /// The name of the Ptt data table.
    /// </summary>
    public const string PttData = "PttData";
    /// <summary>
    /// Table name for the list of possible alarm types.
    /// </summary>
    public const string AlarmTypes = "AlarmTypes";
    /// <summary>
    /// Table name for the list of possible alarm severities.
    /// </summary>
    public const string AlarmSeverities = "AlarmSeverities";
    /// <summary>
    /// Table name for the list of possible event types.
    /// </summary>
    public const string EventTypes = "EventTypes";
    /// <summary>
    /// Table name for the list of analog states.
    /// </summary>
    public const string AnalogStatus = "AnalogStatus";
    /// <summary>
    /// Table name for the list of status states.
    /// </summary>
    public const string StatusStates = "StatusStates";
    #endregion
  }
}
