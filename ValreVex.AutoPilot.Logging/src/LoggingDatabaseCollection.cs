using System;
using System.Collections.Generic;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// The databases that logging writes to: each item goes to every one of them.
    /// </summary>
    public class LoggingDatabaseCollection : ThreadSafeCollection<ILoggingDatabase>
    {
        /// <summary>Raised after alarms, events and status changes have been written (the log viewer shows them).</summary>
        public event EventHandler<LogTakenEventArgs> LogTaken;

        /// <summary>Raised after telemetry has been written.</summary>
        public event EventHandler<LogTakenEventArgs> TelemetryLogTaken;

        private IList<ILoggingDatabase> Snapshot()
        {
            using (CreateReaderLock())
            {
                return new List<ILoggingDatabase>(this);
            }
        }

        public void Log(ILogItem item)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.Log(item);
            }
            var handler = LogTaken;
            if (handler != null)
            {
                handler(this, new LogTakenEventArgs(new LogItemCollection { item }));
            }
        }

        public void Log(LogItemCollection items)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.Log(items);
            }
            var handler = LogTaken;
            if (handler != null)
            {
                handler(this, new LogTakenEventArgs(items));
            }
        }

        /// <summary>Logs the item on a pool thread; a failure goes to the application log.</summary>
        public void LogAsync(ILogItem item)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    Log(item);
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteEntry(e, "Error logging to database.");
                }
            });
        }

        public void LogVirtualChannelStatusChange(ILogItem item)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.LogVirtualChannelStatusChange(item);
            }
        }

        public void LogVirtualChannels(LogItemCollection items)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.LogVirtualChannels(items);
            }
        }

        /// <summary>
        /// Logs telemetry to every database. forceAdd marks readings pushed by the unit rather
        /// than polled; every database writes both kinds the same way.
        /// </summary>
        public void LogTelemetry(LogItemCollection items, bool forceAdd)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.LogTelemetry(items);
            }
            var handler = TelemetryLogTaken;
            if (handler != null)
            {
                handler(this, new LogTakenEventArgs(items));
            }
        }

        /// <summary>Push-to-talk readings have their table in the SQLite databases only.</summary>
        public void LogPtt(LogItemCollection items)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                if (database is SqliteDatabase)
                {
                    database.Log(items);
                }
            }
        }

        /// <summary>Updates the records in the databases that can update them.</summary>
        public void UpdateRecords(ICollection<IRecordUpdateDefinition> definitions)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                IUpdatable updatable = database as IUpdatable;
                if (updatable != null)
                {
                    updatable.UpdateRecords(definitions);
                }
            }
        }

        public void RenameNetwork(string oldName, string newName)
        {
            foreach (ILoggingDatabase database in Snapshot())
            {
                database.RenameNetwork(oldName, newName);
            }
        }
    }
}
