using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Charts;
namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// The base class for logging database implementations.
    /// </summary>
    public abstract class LoggingDatabaseBase
    {
        #region Public Methods

        /// <summary>
        /// Upgrades all tables that have changed since the last release.
        /// </summary>
        public abstract void ApplyUpgrades();

        /// <summary>
        /// Logs the specified items to the database.
        /// </summary>
        /// <param name="items">The items to log.</param>
        public abstract void Log(LogItemCollection items);

        /// <summary>
        /// Finds the most recent entry date for the specified table and unit.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public abstract DateTime FindMostRecentEntryDate(String tableName, IUnit unit);

        /// <summary>
        /// Renames the specified network.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        public abstract void RenameNetwork(String oldName, String newName);

        #endregion
    }
}
