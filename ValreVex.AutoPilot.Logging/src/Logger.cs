using System;
using System.Collections.Generic;
using System.Threading;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// Automatic logging: the SQLite log database (always), text files and SQL Server (when
    /// switched on), the alarm and event logger, and the telemetry logger that logs each site
    /// when due. MainForm sets it up and starts it.
    /// </summary>
    public sealed class Logger : IChartHistoryProvider
    {
        /// <summary>How many of a unit's logged events are loaded into its event list, and how old they may be.</summary>
        private const int EventListRecords = 500;
        private static readonly TimeSpan EventListAge = TimeSpan.FromDays(30);

        private static readonly object s_lock = new object();
        private static Logger s_instance;

        private readonly TelemetryLogger m_telemetryLogger = new TelemetryLogger();
        private TextDatabase m_textDatabase;
        private SqlDatabase m_sqlDatabase;
        private Thread m_thread;
        private volatile bool m_stopping;

        public event EventHandler<LoggingEventArgs> LoggingStarted;
        public event EventHandler<LoggingEventArgs> LoggingFinished;
        public event EventHandler<LoggingEventArgs> CaptureDownloadStarted;
        public event EventHandler<LoggingEventArgs> CaptureDownloadFinished;

        private Logger()
        {
            Databases = new LoggingDatabaseCollection();
            PrimaryDatabase = DatabaseFactory.CreateSqliteDatabase();
            Databases.Add(PrimaryDatabase);

            m_telemetryLogger.LoggingStarted += (sender, e) => Raise(LoggingStarted, e);
            m_telemetryLogger.LoggingFinished += (sender, e) => Raise(LoggingFinished, e);
            m_telemetryLogger.CaptureDownloadStarted += (sender, e) => Raise(CaptureDownloadStarted, e);
            m_telemetryLogger.CaptureDownloadFinished += (sender, e) => Raise(CaptureDownloadFinished, e);
        }

        public static Logger Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                    {
                        s_instance = new Logger();
                    }
                    return s_instance;
                }
            }
        }

        /// <summary>The SQLite log database, which the log viewer, charts and reports read.</summary>
        public SqliteDatabase PrimaryDatabase { get; private set; }

        /// <summary>Every database that logging writes to, the primary one first.</summary>
        public LoggingDatabaseCollection Databases { get; private set; }

        /// <summary>Logs alarms, events and status changes as they come.</summary>
        public EventLogger EventLogger { get; private set; }

        /// <summary>True between Start and Stop.</summary>
        public bool Running { get; private set; }

        /// <summary>Whether sites are logged when due (Tools > Enable Logging).</summary>
        public bool LoggingEnabled { get; set; }

        /// <summary>Minutes to wait before trying a site again after a failed connection.</summary>
        public int LoggingDelay { get; set; }

        /// <summary>Whether channels marked hidden are logged too.</summary>
        public bool LogHiddenChannels { get; set; }

        /// <summary>Connects sites that logging needs and the user has not connected.</summary>
        public IConnectionManager ConnectionManager { get; set; }

        /// <summary>Starts logging alarms and events and the thread that logs sites when due.</summary>
        public void Start()
        {
            if (Running)
            {
                return;
            }
            if (EventLogger == null)
            {
                EventLogger = new EventLogger();
                // The push-to-talk readings that Archer units send are logged as they come.
                if (SiteManager.ArcherUdpServer != null)
                {
                    SiteManager.ArcherUdpServer.NewPttData += (sender, e) => m_telemetryLogger.LogPttData(e.Unit, e.TimeStamp, e.BaseStationChannelNumber, e.FwdPowerValue, e.RefPowerValue, e.PttStatusValue);
                }
            }
            m_stopping = false;
            Running = true;
            m_thread = new Thread(Run);
            m_thread.Name = "Logger";
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        /// <summary>Stops logging and waits for a site being logged to finish.</summary>
        public void Stop()
        {
            if (!Running)
            {
                return;
            }
            Running = false;
            m_stopping = true;
            if (m_thread != null && m_thread != Thread.CurrentThread)
            {
                m_thread.Join(TimeSpan.FromSeconds(30));
            }
            m_thread = null;
        }

        private void Run()
        {
            while (!m_stopping)
            {
                try
                {
                    m_telemetryLogger.RunTelemetryLogger();
                }
                catch (ThreadAbortException)
                {
                    return;
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteEntry(e, "Error in the telemetry logger.");
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>Logs the unit's telemetry now.</summary>
        public void LogTelemetry(ILoggableUnit unit)
        {
            m_telemetryLogger.LogTelemetry(unit);
        }

        /// <summary>Adds or removes the text-file logs.</summary>
        public void ToggleTextLogging(bool enabled)
        {
            if (enabled && m_textDatabase == null)
            {
                m_textDatabase = DatabaseFactory.CreateTextDatabase();
                Databases.Add(m_textDatabase);
            }
            else if (!enabled && m_textDatabase != null)
            {
                Databases.Remove(m_textDatabase);
                m_textDatabase = null;
            }
        }

        /// <summary>Adds (with the given settings) or removes the SQL Server database.</summary>
        public void ToggleSqlLogging(bool enabled, SqlDatabaseSettings settings)
        {
            if (m_sqlDatabase != null)
            {
                Databases.Remove(m_sqlDatabase);
                m_sqlDatabase = null;
            }
            if (enabled)
            {
                SqlDatabase database = DatabaseFactory.CreateSqlDatabase(settings);
                try
                {
                    database.ApplyUpgrades();
                }
                catch (DatabaseUpgradeException e)
                {
                    ApplicationLog.WriteEntry(e, "Unable to upgrade the SQL Server log database.");
                }
                m_sqlDatabase = database;
                Databases.Add(m_sqlDatabase);
            }
        }

        /// <summary>Logs to the SQLite file given from now on, with the current size limit.</summary>
        public void ReassignPrimaryDatabase(string fileName)
        {
            SqliteDatabase database = new SqliteDatabase(fileName);
            database.MaxFileSizeMB = PrimaryDatabase.MaxFileSizeMB;
            database.PopUpManager = PrimaryDatabase.PopUpManager;
            Databases.Remove(PrimaryDatabase);
            Databases.Insert(0, database);
            PrimaryDatabase = database;
        }

        /// <summary>Renames the network in every database.</summary>
        public void RenameNetwork(string oldName, string newName)
        {
            Databases.RenameNetwork(oldName, newName);
        }

        /// <summary>Fills the event list of every unit with its logged events.</summary>
        public void LoadEventLists()
        {
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    using (network.Sites.CreateReaderLock())
                    {
                        foreach (IRemoteControlSite site in network.Sites)
                        {
                            using (site.Units.CreateReaderLock())
                            {
                                foreach (IUnit unit in site.Units)
                                {
                                    ISupportsEvents events = unit as ISupportsEvents;
                                    if (events != null && events.EventList != null)
                                    {
                                        PrimaryDatabase.LoadEvents(events.EventList, EventListRecords, EventListAge);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>A chart line's logged values.</summary>
        public IEnumerable<IChartValue> GetHistory(IChartCacheLine line)
        {
            return PrimaryDatabase.GetHistory(line);
        }

        private void Raise(EventHandler<LoggingEventArgs> handler, LoggingEventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
