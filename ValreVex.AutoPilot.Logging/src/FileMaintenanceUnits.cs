namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// The unit to use when determining whether a log file is old enough
  /// for archiving/removal.
  /// </summary>
  public enum FileMaintenanceUnits
  {
    /// <summary>
    /// Days.
    /// </summary>
    Days,
    /// <summary>
    /// Calendar months.
    /// </summary>
    Months,
    /// <summary>
    /// Number of rows (log entries) in the file.
    /// </summary>
    Rows,
    /// <summary>
    /// Number of kilobytes that the log file currently takes up.
    /// </summary>
    KB
  }
}
