using System;

using ValreVex.Core;

using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// An entity that stores logging data.
  /// </summary>
  public interface ILoggingDatabase : ILockableObject
  {
    /// <summary>
    /// Logs a single item to the database.
    /// </summary>
    /// <param name="item">The item to log.</param>
    void Log(ILogItem item);
    /// <summary>
    /// Logs a collection of virtual channel values to the database.
    /// </summary>
    /// <param name="items">The collection to log.</param>
    void LogVirtualChannels(LogItemCollection items);
    /// <summary>
    /// Logs a single VirtualStatusChangeLog item to the database.
    /// </summary>
    /// <param name="item">The item to log.</param>
    void LogVirtualChannelStatusChange(ILogItem item);
    /// <summary>
    /// Logs a telemetry value.
    /// </summary>
    /// <param name="items">The collection of log items to log.</param>
    void LogTelemetry(LogItemCollection items);
    /// <summary>
    /// Renames the network in the database without losing logging data.
    /// </summary>
    /// <param name="oldName">The name of the network whose records should be renamed.</param>
    /// <param name="newName">The new name of the network.</param>
    void RenameNetwork(string oldName, string newName);
    /// <summary>
    /// Logs a collection of log items to the database.
    /// </summary>
    /// <param name="items">The collection of log items to log.</param>
    void Log(LogItemCollection items);
    /// <summary>
    /// Returns the most recent timestamp for the specified channel table and unit.
    /// </summary>
    /// <param name="tableName">The name of the table to query for the specified unit
    /// and channel relationship.</param>
    /// <param name="unit">The unit for which the timestamp should be queried.</param>
    /// <returns>
    /// The most recent timestamp of any record for the given channel table and unit,
    /// or <see cref="DateTime.MinValue"/> if no records exist for that channel/unit
    /// relationship.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="tableName"/> or <paramref name="unit"/> is null.
    /// </exception>
    DateTime FindMostRecentEntryDate(string tableName, IUnit unit);
    /// <summary>
    /// Returns the most recent timestamp for the specified channel table and the
    /// communication units of the given site.
    /// </summary>
    /// <param name="tableName">The name of the table to query for the specified unit
    /// and channel relationship.</param>
    /// <param name="site">The site for which the timestamp should be queried.</param>
    /// <returns>
    /// The most recent timestamp of any record for the given channel and units of the
    /// communication site, or <see cref="DateTime.MinValue"/> if no records exist for that
    /// channel/site relationship.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="tableName"/> or <paramref name="site"/> is null.
    /// </exception>
    DateTime FindMostRecentEntryDate(string tableName, IRemoteControlSite site);
    /// <summary>
    /// Applies any available upgrades to the database.
    /// </summary>
    void ApplyUpgrades();
  }
}
