using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Charts;
using System.Threading;
using ValreVex.Core;
namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// The base class for logging database implementations.
    /// </summary>
    public abstract class LoggingDatabaseBase : ILoggingDatabase
    {
        #region Public Methods

        /// <summary>
        /// Upgrades all tables that have changed since the last release.
        /// </summary>
        public virtual void ApplyUpgrades()
        {
        }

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

        /// <summary>
        /// Logs a single item.
        /// </summary>
        public void Log(ILogItem item)
        {
            Log(new LogItemCollection { item });
        }

        /// <summary>
        /// Logs virtual channel values; a database without its own place for them logs them as
        /// any other items.
        /// </summary>
        public virtual void LogVirtualChannels(LogItemCollection items)
        {
            Log(items);
        }

        /// <summary>
        /// Logs a virtual channel status change.
        /// </summary>
        public virtual void LogVirtualChannelStatusChange(ILogItem item)
        {
            Log(item);
        }

        /// <summary>
        /// Logs telemetry values.
        /// </summary>
        public virtual void LogTelemetry(LogItemCollection items)
        {
            Log(items);
        }

        /// <summary>
        /// The most recent entry of the table for any unit of the site, or DateTime.MinValue.
        /// </summary>
        public DateTime FindMostRecentEntryDate(String tableName, IRemoteControlSite site)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }
            if (site == null)
            {
                throw new ArgumentNullException("site");
            }

            DateTime result = DateTime.MinValue;
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    DateTime date = FindMostRecentEntryDate(tableName, unit);
                    if (date > result)
                    {
                        result = date;
                    }
                }
            }
            return result;
        }

        #endregion

        #region ILockableObject

        private readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public void AcquireReaderLock()
        {
            m_lock.EnterReadLock();
        }

        public void AcquireWriterLock()
        {
            m_lock.EnterWriteLock();
        }

        public void ReleaseReaderLock()
        {
            m_lock.ExitReadLock();
        }

        public void ReleaseWriterLock()
        {
            m_lock.ExitWriteLock();
        }

        public ILockHelper CreateReaderLock()
        {
            return new ReaderLockHelper(this);
        }

        public ILockHelper CreateWriterLock()
        {
            return new WriterLockHelper(this);
        }

        #endregion
    }
}
