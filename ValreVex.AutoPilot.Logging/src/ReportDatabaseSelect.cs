namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// Describes from where a report should be searching for logging data.
  /// </summary>
  public enum ReportDatabaseSelect
  {
    /// <summary>
    /// Use current logs only.
    /// </summary>
    Live,
    /// <summary>
    /// Use archived logs only.
    /// </summary>
    Archive,
    /// <summary>
    /// Use an entire logging database.
    /// </summary>
    SQL,
    /// <summary>
    /// The name a new Report gives the current logs.
    /// </summary>
    ActiveDatabase = Live
  }
}
