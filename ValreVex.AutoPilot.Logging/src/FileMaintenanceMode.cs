namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// What to do with old log files.
  /// </summary>
  public enum FileMaintenanceMode
  {
    /// <summary>
    /// Do nothing.
    /// </summary>
    None,
    /// <summary>
    /// Delete the old file.
    /// </summary>
    Delete,
    /// <summary>
    /// Archive the old file.
    /// </summary>
    Archive
  }
}
