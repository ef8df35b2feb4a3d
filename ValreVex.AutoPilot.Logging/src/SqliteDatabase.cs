/*
 * Keeps a SQLite log database plus a separate Ptt.db file in the same folder, creating any missing
 * tables on construction and moving rows from a flat Ptt table into PttBaseStations, PttEvents and
 * PttData. Log only buffers items under m_lock. A timer calls WriteBufferedLogs, which swaps the
 * buffer out, hands non-PTT items to the base class and writes PttLog items through LogPtt and
 * AddSinglePtt. A reading joins the latest event for its unit and channel unless more than 3
 * seconds have passed since the previous point, and the latest event id and point time are cached
 * on ArcherUnit channels found through SiteManager. A second timer trims old PTT data in batches,
 * other methods read history, events and telemetry back, and MoveDataFrom copies tables from an
 * AccessDatabase in pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging.LogItems;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// The generic arguments fix the SQLite command, adapter and parameter types for the base
    /// class. DataTypeNames, AddTable, CreateIndex, ExecuteNonQuery, CreateDataSet, CreateAdaptor
    /// and the non-PTT Log path are called here but defined in the base.
    /// </summary>
    public class SqliteDatabase
        : SqlDatabaseBase<SQLiteCommand, SQLiteDataAdapter, SQLiteParameter>
    {
        /// <summary>
        /// Static, so it is shared by every instance. It has to be assigned before MoveDataFrom
        /// runs, because that method calls UpdateSplashScreen on it for every page it copies.
        /// </summary>
        public static ISplashScreen MySpashScreen;

        /// <summary>
        /// Drives WriteBufferedLogs. Items queued by Log reach disk only when this timer fires, not
        /// when Log returns.
        /// </summary>
        private SimpleTimer m_timer;
        /// <summary>
        /// Drives CleanUpPttDatabase with a four-hour interval. Each clean-up scans old PttData
        /// rows, so it runs far less often than the write timer.
        /// </summary>
        private SimpleTimer m_pttCleanUp;
        /// <summary>
        /// Set by LogPtt after a write took more than 300 ms. The next LogPtt call then writes none
        /// of its items and, because that call is quick, clears the flag again.
        /// </summary>
        private bool skipNextDbWrite = false;
        /// <summary>
        /// Holds the main file's settings. ConnectionString renders it again for each new
        /// connection.
        /// </summary>
        private SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
        /// <summary>
        /// Filled by Log and replaced with an empty collection by WriteBufferedLogs. Both touch it
        /// only while holding m_lock.
        /// </summary>
        private LogItemCollection bufferedItems = new LogItemCollection();
        private object m_lock = new object();
        /// <summary>
        /// Log uses this path for its existence and size checks, and the constructor derives
        /// PttFileName from its folder.
        /// </summary>
        public string FileName { get; private set; }
        public string PttFileName { get; private set; }
        /// <summary>
        /// A size in megabytes. It is compared with the main file's length only when PopUpManager
        /// is set.
        /// </summary>
        public int MaxFileSizeMB { get; set; }
        /// <summary>
        /// Optional. When null, Log skips the missing-file, size and free-space checks entirely.
        /// </summary>
        public IPopupManager PopUpManager { get; set; }

        /// <summary>
        /// Raised once for every PTT point AddSinglePtt stores. Handlers run while LogPtt's
        /// transaction is still open.
        /// </summary>
        public event EventHandler<PttDataPointArgs> NewPttDataPoint; 

        /// <summary>
        /// The row cap that LimitNumberOfPttRows applies to the flat Ptt table.
        /// </summary>
        private readonly long MAX_ROWS_IN_PTT_TABLE = 3000000;
        /// <summary>
        /// Page size for MoveDataFrom, which reads each Access table this many rows at a time.
        /// </summary>
        private const int NumberOfRowsToRead = 5000;

        public SqliteDatabase(string FileName)
        {
            this.FileName = FileName;
            // Ptt.db always sits in the main file's folder. For example, a main file at
            // Logs\main.db gives Logs\Ptt.db.
            this.PttFileName = Path.Combine(Path.GetDirectoryName(FileName), "Ptt.db");
            // Extends the base class's type-name map, so float columns such as FwdPower are
            // declared REAL and byte columns TINYINT.
            DataTypeNames.Add(typeof(float), "REAL");
            DataTypeNames.Add(typeof(byte), "TINYINT");

            builder.DataSource = FileName;
            // With pooling off, every connection opens the file afresh. FailIfMissing false means
            // a missing file is created rather than reported.
            builder.Pooling = false;
            builder.FailIfMissing = false;
            // Write-ahead logging is set for the main file only. PttConnectionString sets no
            // journal mode.
            builder.JournalMode = SQLiteJournalModeEnum.Wal;
            // Both schemas exist before the timers are created, so the first timed write never
            // meets a missing table.
            CreateDatabase();
            this.CreatePttDatabase();

            // Both timers are created last, after the tables are in place.
            m_timer = new SimpleTimer(WriteBufferedLogs, TimeSpan.Zero, TimeSpan.FromMilliseconds(500));
            m_pttCleanUp = new SimpleTimer(CleanUpPttDatabase, TimeSpan.Zero, TimeSpan.FromHours(4));
        }

     
        /// <summary>
        /// Adds only the tables that are missing, so existing data survives a restart. Tables that
        /// already exist are not checked for missing columns here.
        /// </summary>
        private void CreateDatabase()
        {
            using (var connection = CreateConnection())
            {
                var tableNames = GetTableNames(connection);

                if (!tableNames.Contains("Alarms"))
                {
                    AddTableAlarms(connection);
                }
                if (!tableNames.Contains("Events"))
                {
                    AddTableEvents(connection);
                }
                if (!tableNames.Contains("StatusChanges"))
                {
                    AddTableStatusChange(connection);
                }
                if (!tableNames.Contains("Telemetry"))
                {
                    AddTableTelemetry(connection);
                }
                if (!tableNames.Contains("VirtualStatusChanges"))
                {
                    AddTableVirtualStatusChanges(connection);
                }
                if (!tableNames.Contains("VirtualTelemetry"))
                {
                    AddTableVirtualTelemetry(connection);
                }
                if (!tableNames.Contains("AlarmTypes"))
                {
                    AddTableAlarmTypes(connection);
                }
                if (!tableNames.Contains("AlarmSeverities"))
                {
                    AddTableAlarmSeverities(connection);
                }
                if (!tableNames.Contains("EventTypes"))
                {
                    AddTableEventTypes(connection);
                }
                if (!tableNames.Contains("AnalogStatus"))
                {
                    AddTableAnalogStatus(connection);
                }
                if (!tableNames.Contains("StatusStates"))
                {
                    AddTableStatusStates(connection);
                }

                // create indexes
                CreateIndex(connection, "IX_Alarms", "Alarms", AlarmFields.IndexColumns);
                // These CreateIndex calls run on every construction, not only when their tables
                // were just added. The column lists come from the field classes.
                CreateIndex(connection, "IX_Events", "Events", EventFields.IndexColumns);
                CreateIndex(connection, "IX_StatusChanges", "StatusChanges", StatusChangeFields.IndexColumns);
                CreateIndex(connection, "IX_Telemetry", "Telemetry", TelemetryFields.IndexColumns);
            }
        }
        
        
        /// <summary>
        /// Uses the same check-then-add pattern against Ptt.db. All four tables must exist before
        /// ImportOldPttData runs, because the import reads Ptt and inserts into the other three.
        /// </summary>
        private void CreatePttDatabase()
        {
            using (var connection = CreatePttConnection())
            {
                var tableNames = GetTableNames(connection);

                if (!tableNames.Contains("Ptt"))
                {
                    AddTablePtt(connection);
                }
                if (!tableNames.Contains("PttBaseStations"))
                {
                    AddTablePttBaseStations(connection);
                }
                if (!tableNames.Contains("PttEvents"))
                {
                    AddTablePttEvents(connection);
                }
                if (!tableNames.Contains("PttData"))
                {
                    AddTablePttData(connection);
                }

                // Runs on every construction. When Ptt is empty, the import finds no groups,
                // commits an empty transaction and only issues the DELETE.
                this.ImportOldPttData(connection);
            }
        }

        /// <summary>
        /// A diagnostic. For each PttEvents row of one base station, it times the PttData query and
        /// prints the row count and elapsed time to the console. Every exception is swallowed.
        /// </summary>
        private void TestDbQuery(IDatabaseConnectionManager connection)
        {
            try
            {
                var query = "SELECT rowid FROM PttBaseStations WHERE NetworkName='Archer 1' AND ChannelNumber=0";

                using (DataSet data = CreateDataSet(connection, query))
                {
                    // Rows[0] throws when no base station matches. The outer catch absorbs that,
                    // and nothing is printed.
                    object rowid = data.Tables[0].Rows[0]["rowid"];


                    query = $"SELECT rowid FROM PttEvents WHERE PttBaseStationId={rowid}";
                    //Use the PttBaseStationID to get the PTT Events
                    using (DataSet eventsData = CreateDataSet(connection, query))
                    {
                        //for each event 
                        foreach (DataRow pttEvent in eventsData.Tables[0].Rows)
                        {
                            //Get the PTT data objects.
                            object PttEventId = pttEvent["rowid"];

                            // Taken just before each query, so the printed span covers only that
                            // single PttData read.
                            DateTime now = DateTime.Now;
                            query =
                                $"SELECT * FROM PttData WHERE PttEventId={PttEventId}";
                            using (DataSet pttData = CreateDataSet(connection, query))
                            {
                                System.Console.Out.WriteLine("Q1: " + pttData.Tables[0].Rows.Count + " " +
                                                             (DateTime.Now - now));
                            }
                        }
                    }
                }


            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The flat layout, with one row per reading that carries network, unit and channel
        /// identifiers. ImportOldPttData, MonitorPttTableSize and LimitNumberOfPttRows still read
        /// it.
        /// </summary>
        protected void AddTablePtt(IDatabaseConnectionManager connection)
        {
            var columns = new List<ColumnDefinition>();

            columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true));
            columns.Add(new ColumnDefinition("NetworkName", DataTypeNames[typeof(string)], 255, true));
            columns.Add(new ColumnDefinition("UnitName", DataTypeNames[typeof(string)], 50, true));
            columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true));
            columns.Add(new ColumnDefinition("ChannelNumber", DataTypeNames[typeof(float)], true));
            columns.Add(new ColumnDefinition("FwdPower", DataTypeNames[typeof(float)], true));
            columns.Add(new ColumnDefinition("RefPower", DataTypeNames[typeof(float)], true));
            columns.Add(new ColumnDefinition("PttStatus", DataTypeNames[typeof(bool)], true));

            AddTable(connection, "Ptt", columns);
        }

        /// <summary>
        /// Moves every reading in the flat Ptt table into the three linked tables. Each distinct
        /// network, unit, channel and unit-name group gets a PttBaseStations row, and its
        /// time-ordered readings are split into events wherever consecutive readings are more than
        /// 3 seconds apart. For example, readings at 0, 1, 2, 10 and 11 seconds become an event
        /// holding 0 to 2 and a second event holding 10 and 11. All failures are swallowed.
        /// </summary>
        private void ImportOldPttData(IDatabaseConnectionManager connection)
        {
            try
            {
                // NetworkName and UnitName are part of the DISTINCT. A unit and channel seen under
                // two network names therefore forms two groups and gets two PttBaseStations rows.
                string query = "SELECT DISTINCT NetworkName, UnitID, ChannelNumber, UnitName FROM Ptt";

                using (DataSet table = CreateDataSet(connection, query))
                {
                    // One transaction covers the whole import. If anything throws, it is disposed
                    // without a commit, so the new rows roll back, and the DELETE below is never
                    // reached, so the old Ptt rows stay for the next start.
                    using (DbTransaction transaction = connection.Connection.BeginTransaction())
                    {

                        foreach (DataRow row in table.Tables[0].Rows)
                        {


                            query = "INSERT INTO PttBaseStations (UnitID,ChannelNumber) VALUES " +
                                    string.Format("({0},{1})", row["UnitID"], row["ChannelNumber"]);
                            this.ExecuteNonQuery(connection, query);

                            // Read straight after the insert on the same connection, so it is the
                            // rowid of the base station just added.
                            long PttBaseStationId = ((SQLiteConnection)connection.Connection).LastInsertRowId;

                            query = "SELECT " +
                                    "UTCDateTime, " +
                                    "FwdPower, " +
                                    "RefPower, " +
                                    "PttStatus " +
                                    "FROM Ptt WHERE " +
                                    string.Format("NetworkName='{0}' AND ", Convert.ToString(row["NetworkName"]).Replace("'", "''")) +
                                    string.Format("UnitID={0} AND ", row["UnitID"]) +
                                    string.Format("ChannelNumber={0} ", row["ChannelNumber"]) +
                                    "ORDER BY UTCDateTime";
                            using (DataSet data = CreateDataSet(connection, query))
                            {

                                // Seeding lastTime with the first reading makes the first gap
                                // zero. The first AddListOfPoints call therefore always gets at
                                // least one point.
                                DateTime lastTime = (DateTime)data.Tables[0].Rows[0]["UTCDateTime"];
                                List<DataRow> listOfEvents = new List<DataRow>();
                                TimeSpan maxGap = new TimeSpan(0, 0, 3);
                                foreach (DataRow dataRow in data.Tables[0].Rows)
                                {
                                    // A gap strictly greater than 3 s closes the current event.
                                    // Readings exactly 3 s apart stay in the same event, and the
                                    // reading that opened the gap starts the next one.
                                    if ((DateTime)dataRow["UTCDateTime"] - lastTime > maxGap)
                                    {
                                        this.AddListOfPoints(connection, PttBaseStationId, listOfEvents);
                                    }

                                    lastTime = (DateTime)dataRow["UTCDateTime"];
                                    listOfEvents.Add(dataRow);
                                }

                                //Add the final set
                                this.AddListOfPoints(connection, PttBaseStationId, listOfEvents);
                            }
                        }

                        // Commits the base stations, events and points together, before the legacy
                        // rows are removed.
                        transaction.Commit();
                    }
                }


                // Empties the legacy table only after a successful commit. This runs outside the
                // transaction, so a failure here leaves the migrated rows in place and the Ptt
                // rows as well.
                query = "DELETE FROM Ptt";
                this.ExecuteNonQuery(connection, query);
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Inserts one PttEvents row for the base station and reads back its rowid. Each collected
        /// reading then becomes a PttData row linked to that rowid. Clearing the list at the end
        /// lets ImportOldPttData keep collecting into the same instance.
        /// </summary>
        private void AddListOfPoints(IDatabaseConnectionManager connection, long baseStationId, List<DataRow> pttEvent)
        {
            string query = "INSERT INTO PttEvents (PttBaseStationId) VALUES " +
                           string.Format("({0})", baseStationId);
            this.ExecuteNonQuery(connection, query);

            long PttEventId = ((SQLiteConnection)connection.Connection).LastInsertRowId;

            foreach (DataRow dataRow in pttEvent)
            {
                // Milliseconds are kept because readings can be less than a second apart, and the
                // times are later compared and ordered.
                var format = "yyyy-MM-dd HH:mm:ss.fff";
                query = "INSERT INTO PttData (" +
                                        "PttEventId, " +
                                        "UTCDateTime, " +
                                        "FwdPower, " +
                                        "RefPower, " +
                                        "PttStatus" +
                                        " ) VALUES " +
                                        string.Format(CultureInfo.InvariantCulture, "({0}, '{1}', {2}, {3}, {4} ) ",
                                            PttEventId,
                                            ((DateTime)dataRow["UTCDateTime"]).ToString(format), //Needed to add a format here that includes milliseconds for correct comparison
                                            dataRow["FwdPower"],
                                            dataRow["RefPower"],
                                            Convert.ToInt32((bool)dataRow["PttStatus"]));
                // InvariantCulture in the format call above keeps '.' as the decimal separator in
                // the powers. The status is written as 0 or 1.
                this.ExecuteNonQuery(connection, query);
            }

            // The caller's list is emptied here. That is how each gap in ImportOldPttData starts a
            // fresh event.
            pttEvent.Clear();
        }


        /// <summary>
        /// Holds one row per reading, with PttEventId pointing at PttEvents.rowid. The two indexes
        /// serve the event lookup in LoadSinglePttEvent and the UTCDateTime filters in
        /// LimitAgeOfPttData.
        /// </summary>
        private void AddTablePttData(IDatabaseConnectionManager connection)
        {
            var columns = new List<ColumnDefinition>();
            columns.Add(new ColumnDefinition("PttEventId", DataTypeNames[typeof(int)], true));
            columns.Add(new ColumnDefinition("UTCDateTime", DataTypeNames[typeof(DateTime)], true));
            columns.Add(new ColumnDefinition("FwdPower", DataTypeNames[typeof(float)], true));
            columns.Add(new ColumnDefinition("RefPower", DataTypeNames[typeof(float)], true));
            columns.Add(new ColumnDefinition("PttStatus", DataTypeNames[typeof(bool)], true));
            AddTable(connection, "PttData", columns);

            CreateIndex(connection, "IX_PttData", "PttData", "PttEventId");
            CreateIndex(connection, "IX_PttData_DateTime", "PttData", "UTCDateTime");
        }

        /// <summary>
        /// An event row holds only its base station. Its identity is the SQLite rowid, which
        /// PttData rows reference.
        /// </summary>
        private void AddTablePttEvents(IDatabaseConnectionManager connection)
        {
            var columns = new List<ColumnDefinition>();
            columns.Add(new ColumnDefinition("PttBaseStationId", DataTypeNames[typeof(int)], true));

            AddTable(connection, "PttEvents", columns);
            CreateIndex(connection, "IX_PttEvents", "PttEvents", "PttBaseStationId");
        }

        /// <summary>
        /// Holds one row per unit and channel pair, identified by rowid. The composite index serves
        /// the UnitID and ChannelNumber lookups in AddNewPttEvent, GetLastPttEvent and
        /// LoadListOfPttEvents.
        /// </summary>
        private void AddTablePttBaseStations(IDatabaseConnectionManager connection)
        {
            var columns = new List<ColumnDefinition>();
            columns.Add(new ColumnDefinition("UnitID", DataTypeNames[typeof(int)], true));
            columns.Add(new ColumnDefinition("ChannelNumber", DataTypeNames[typeof(int)], true));

            AddTable(connection, "PttBaseStations", columns);
            CreateIndex(connection, "IX_PttBaseStations", "PttBaseStations", "UnitID, ChannelNumber");
        }
      
        /// <summary>
        /// Monitor Ptt Table Size. As this table can grow exponentially as we log PTT data
        /// this enables us to limit the size of this table.
        /// </summary>
        public void MonitorPttTableSize()
        {
            // Counts Ptt through the primary database's main-file connection, not through Ptt.db.
            // For example, 1,450,000 rows is above 1,300,000, so the 450,000 lowest rowids are
            // deleted and 1,000,000 remain. At exactly 1,300,000 rows nothing is deleted. All
            // errors are swallowed.
            try
            {
                string query = "SELECT Count(*) from Ptt";

                long rowCount;
                using (var connection = Logger.Instance.PrimaryDatabase.CreateConnection())
                {
                    using (var adapter = Logger.Instance.PrimaryDatabase.CreateAdaptor(connection, query))
                    {
                        //get a count of rows in the table
                        using (DataSet eventTable = CreateDataSet(adapter))
                        {
                            // SQLite returns COUNT(*) as a 64-bit integer, hence the unboxing to
                            // long.
                            rowCount = (long)eventTable.Tables[0].Rows[0].ItemArray[0];
                        }
                    }
                }
                //If there are more rows than 1.3 million then delete the oldest rows so a million remain.
                if (rowCount > 1000000L + 300000L)
                {
                    //Delete the oldest rows.
                    string cleanupQuery =
                        $"DELETE FROM Ptt WHERE rowid IN (SELECT rowid FROM Ptt ORDER BY rowid ASC LIMIT {rowCount - 1000000L})";
                        // This overload takes no connection, so the base class decides which
                        // database it runs against.
                        this.ExecuteNonQuery(cleanupQuery);
                }
            }
            catch (Exception)
            { }

        }


        /// <summary>
        /// Overrides the base class's column-adding statement with name and type only. For example,
        /// table Alarms and a column Ack of type INTEGER give ALTER TABLE Alarms ADD Ack INTEGER.
        /// </summary>
        protected override string CreateAlterCommand(string table, ColumnDefinition definition)
        {
            return string.Format(
                        "ALTER TABLE {0} ADD {1} {2}",
                        table,
                        definition.Name,
                        definition.Type);
        }

        /// <summary>
        /// Each call returns a new manager on the main file. Callers here dispose it with using
        /// blocks.
        /// </summary>
        public override IDatabaseConnectionManager CreateConnection()
        {
            return new SqliteConnectionManager(this.ConnectionString);
        }

        public override string ConnectionString
        {
            get
            {
                return builder.ToString();
            }
        }

        /// <summary>
        /// Ptt.db counterpart of CreateConnection. All PTT reads and writes go through connections
        /// from here.
        /// </summary>
        public IDatabaseConnectionManager CreatePttConnection()
        {
            return new SqliteConnectionManager(this.PttConnectionString);
        }

        public string PttConnectionString
        {
            get
            {
                // Built as a plain string, so Ptt.db connections have pooling off and create the
                // file if it is missing, but keep SQLite's default journal mode.
                return string.Format("Data Source={0}; Pooling=false; FailIfMissing=false;", PttFileName);
            }
        }

        /// <summary>
        /// Returns the Telemetry readings for the line's unit and channel from the last
        /// line.Duration seconds up to now, in UTC. For example, a Duration of 600 at 12:10:00 UTC
        /// covers 12:00:00 to 12:10:00 inclusive. Any failure surfaces as ChartCacheIOException.
        /// </summary>
        internal IEnumerable<IChartValue> GetHistory(IChartCacheLine line)
        {
            List<IChartValue> results = new List<IChartValue>();
            string query = "SELECT UTCDateTime, MeterValue " +
                "FROM Telemetry " +
                "WHERE UnitID = @UnitID " +
                "AND ChannelNumber = @ChannelNumber " +
                "AND UTCDateTime >= @MinTime " +
                "AND UTCDateTime <= @MaxTime";
            var maxTime = DateTime.Now.ToUniversalTime();
            var minTime = maxTime.AddSeconds(-line.Duration);

            try
            {
                // Goes through Logger.Instance.PrimaryDatabase rather than this instance, so it
                // reads whichever database the logger holds as primary.
                using (var connection = Logger.Instance.PrimaryDatabase.CreateConnection())
                using (var adapter = Logger.Instance.PrimaryDatabase.CreateAdaptor(connection, query))
                {
                    adapter.SelectCommand.Parameters.Add("@UnitID", DbType.Int32).Value = line.Channel.MyUnit.UnitId;
                    adapter.SelectCommand.Parameters.Add("@ChannelNumber", DbType.Int32).Value = line.Channel.ChannelNumber;
                    adapter.SelectCommand.Parameters.Add("@MinTime", DbType.DateTime).Value = minTime;
                    adapter.SelectCommand.Parameters.Add("@MaxTime", DbType.DateTime).Value = maxTime;

                    using (DataSet ds = CreateDataSet(adapter))
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            DateTime timestamp = (DateTime)row["UTCDateTime"];
                            float? value = null;

                            // MeterValue comes back as a double and is narrowed to float. A NULL
                            // value becomes a ChartValue with a null value instead of being
                            // skipped.
                            if(!(row["MeterValue"] is DBNull))
                                value = (float?)(((double?)row["MeterValue"]));
                        
                            results.Add(new ChartValue(timestamp, value));

                        }

                    }

                }
                
            }
            catch (Exception e)
            {
                // Wraps every failure, including connection and cast errors, so callers catch a
                // single exception type.
                throw new ChartCacheIOException("Error reading from database.", e);
            }

            return results;
        }

        /// <summary>
        /// VACUUM rewrites the main file to reclaim unused pages. Ptt.db is not touched. SQLite
        /// refuses VACUUM inside an open transaction, so this uses its own fresh connection.
        /// </summary>
        internal void CompactDatabase() {
            using (var connection = this.CreateConnection())
            {
                using (var command = new SQLiteCommand("VACUUM", (SQLiteConnection)connection.Connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Finds the newest event for a unit and channel from two sources: the LastPttEvent cached
        /// on a matching ArcherUnit channel, and the highest PttEvents rowid for that base station
        /// in the database. It returns the larger of the two, or -1 when neither source has one.
        /// When several units share the id, the last one visited sets the cached value.
        /// </summary>
        private long GetLastPttEvent(IDatabaseConnectionManager connection, int unitId, int channelNumber)
        {
            long result = -1;

            //Get the PTT Event from the last time the BaseStation was started, this is more efficient than searching the db.
            long pttEventFromStartup = -1;
            //Find Unit & Find Channel
            foreach (var network in SiteManager.Networks)
            {
                foreach (var site in network.Sites)
                {
                    foreach (var unit in site.Units)
                    {
                        //Find the unit
                        if (unit is ArcherUnit && unit.UnitId == unitId)
                        {
                            pttEventFromStartup = ((ArcherUnit)unit).BaseStationChannels[channelNumber].LastPttEvent;
                        }
                    }
                }
            }

            if (channelNumber < 0)
            {
                throw new ArgumentException("baseStationChannel");
            }


            // Joins PttBaseStations to PttEvents by rowid and keeps only the highest event rowid,
            // through DESC LIMIT 1.
            string query = "SELECT PttEvents.rowid" +
                           " FROM PttBaseStations, PttEvents WHERE" +
                           //Select the PttBaseStations Row that contains our unit Id and Channel Number
                           $"      PttBaseStations.UnitID={unitId} AND " +
                           $"      PttBaseStations.ChannelNumber={channelNumber} AND " +
                           //Select the Ptt Events rows from our Ptt Base Station
                           "      PttBaseStations.rowid=PttEvents.PttBaseStationId" +
                           //Order by the last inserted 
                           " ORDER BY    PttEvents.rowid DESC LIMIT 1";
            try
            {
                using (var eventTable = CreateDataSet(connection, query))
                {
                    // When the base station has no events, Rows[0] throws and the catch below
                    // leaves result at -1.
                    result = (long)eventTable.Tables[0].Rows[0]["rowid"];
                }
            }

            catch (Exception)
            {
            }

            // Either source can lag the other, so the larger id is taken as the latest event. A
            // result of -1 tells AddSinglePtt to open a new event.
            return Math.Max(result, pttEventFromStartup);
        }


        /// <summary>
        /// Appends, in ascending rowid order, every event id stored for the unit and channel. The
        /// list is not cleared first, so existing entries stay ahead of the new ones.
        /// </summary>
        public void LoadListOfPttEvents(int unitId,
                                        int baseStationChannel,
                                        List<long> list)

        {
            if (baseStationChannel < 0)
            {
                throw new ArgumentException("baseStationChannel");
            }

            if (list == null)
            {
                throw new ArgumentException("list");
            }


            string query = "SELECT PttEvents.rowid" +
                           " FROM PttBaseStations, PttEvents WHERE" +
                           //Select the PttBaseStations Row that contains our unit Id and Channel Number
                           $"      PttBaseStations.UnitID={unitId} AND " +
                           $"      PttBaseStations.ChannelNumber={baseStationChannel} AND " +
                           //Select the Ptt Events rows from our Ptt Base Station
                           "      PttBaseStations.rowid=PttEvents.PttBaseStationId" +
                           " ORDER BY    PttEvents.rowid";
            try
            {
                // Opens a Ptt.db connection through the primary database instead of using a
                // connection passed in.
                using (var connection = Logger.Instance.PrimaryDatabase.CreatePttConnection())
                {
                    using (var eventTable = CreateDataSet(connection, query))
                    {
                        foreach (DataRow pttEvent in eventTable.Tables[0].Rows)
                        {
                            long PttEventNumber = (long)pttEvent["rowid"];

                            list.Add(PttEventNumber);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                // Failures are logged rather than thrown, so the list may hold only some of the
                // ids.
                ApplicationLog.WriteEntry(e);
            }
        }

        /// <summary>
        /// Validates the event number, then returns the LastPttDateTime cached on the ArcherUnit
        /// channel whose unit id matches siteId. Nothing is read from the database.
        /// DateTime.MinValue comes back when no unit matches or no time is cached, and AddSinglePtt
        /// treats that as a cue to open a new event.
        /// </summary>
        public DateTime LoadLastDataPointTime(IDatabaseConnectionManager connection,
                                              long PttEventNumber,
                                              int siteId,
                                              int channelNumber)
        {
            if (PttEventNumber < 0)
            {
                throw new ArgumentException("PttEventNumber");
            }


            //Find the site and determine the last PTT Time
            DateTime lastTime = DateTime.MinValue;
            foreach (INetwork network in SiteManager.Networks)
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    foreach (IUnit unit in site.Units)
                    {
                        if (unit is ArcherUnit && unit.UnitId == siteId)
                        {
                            lastTime =  ((ArcherUnit)unit).BaseStationChannels[channelNumber].LastPttDateTime;
                        }
                    }
                }
            }

            return lastTime;
        }

        /// <summary>
        /// Appends every point of one event to the list in time order, building each PttDatabaseRow
        /// with the given VSWR power threshold. Errors in opening or querying are logged, not
        /// thrown.
        /// </summary>
        public void LoadSinglePttEvent(long PttEventNumber, ThreadSafeCollection<PttDatabaseRow> list, float minimumPowerForVswr)
        {
            if (list == null)
            {
                throw new ArgumentException("list");
            }
            if (PttEventNumber < 0)
            {
                throw new ArgumentException("PttEventNumber");
            }
            
            string query = "SELECT " +
                            "UTCDateTime, " +
                            "FwdPower, " +
                            "RefPower, " +
                            "PttStatus" +
                            " FROM PttData WHERE" +
                           $"      PttEventId={PttEventNumber} " +
                            "ORDER BY " +
                            "  UTCDateTime ";
            try
            {
                using (var connection = Logger.Instance.PrimaryDatabase.CreatePttConnection())
                {
                    using (var adapter = Logger.Instance.PrimaryDatabase.CreateAdaptor(connection, query))
                    {
                        using (DataSet table = CreateDataSet(adapter))
                        {
                            foreach (DataRow dataRow in table.Tables[0].Rows)
                            {
                                // A row that fails to convert, for example one with a NULL power,
                                // is dropped silently and the rest still load.
                                try
                                {
                                    // REAL columns come back as double, so the values are unboxed
                                    // to double before being narrowed to float. Casting straight
                                    // to float would throw.
                                    var pttDatabaseRow =
                                        new PttDatabaseRow((DateTime) dataRow["UTCDateTime"],
                                            (float) (double) dataRow["FwdPower"],
                                            (float) (double) dataRow["RefPower"],
                                            (bool) dataRow["PttStatus"],
                                            minimumPowerForVswr);

                                    list.Add(pttDatabaseRow);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
        }


        /// <summary>
        /// Loads up to maxRecords Events rows for the list's network and unit that are no older
        /// than maxAge, and adds each one to the list as a RemoteControlEvent. Errors are logged
        /// with the unit rather than thrown.
        /// </summary>
        internal void LoadEvents(IEventList eventList, int maxRecords, TimeSpan maxAge)
        {
            if (eventList == null)
            {
                throw new ArgumentNullException("eventList");
            }
            if (maxRecords < 0)
            {
                throw new ArgumentOutOfRangeException("maxRecords", "maxRecords must be greater than or equal to zero.");
            }

            // With maxRecords 50, this gives SELECT UTCDateTime, EventMessage, EventCategoryID
            // FROM Events WHERE NetworkName = @NetworkName AND UnitID = @UnitID AND UTCDateTime >=
            // @OldestRecord LIMIT 50. A maxRecords of 0 gives LIMIT 0 and loads nothing.
            string query = string.Format(
                "SELECT {1}, {2}, {3} FROM {4} WHERE {5} = @NetworkName AND {6} = @UnitID AND {7} >= @OldestRecord LIMIT {0}",
                maxRecords,                                      // 0
                "UTCDateTime",                                   // 1
                "EventMessage",                                  // 2
                "EventCategoryID",                               // 3
                "Events",                                        // 4
                "NetworkName",                                   // 5
                "UnitID",                                        // 6
                "UTCDateTime");                                  // 7
            // A maxAge of one day keeps events from this moment yesterday onward.
            DateTime oldestRecord = DateTime.Now - maxAge;
            try
            {
                using (var connection = Logger.Instance.PrimaryDatabase.CreateConnection())
                using (var adapter = Logger.Instance.PrimaryDatabase.CreateAdaptor(connection, query))
                {
                    adapter.SelectCommand.Parameters.Add("@NetworkName", DbType.String).Value = eventList.MyUnit.MySite.NetworkName;
                    adapter.SelectCommand.Parameters.Add("@UnitID", DbType.Int32).Value = eventList.MyUnit.UnitId;
                    adapter.SelectCommand.Parameters.Add("@OldestRecord", DbType.DateTime).Value = oldestRecord;
                    using (DataSet ds = CreateDataSet(adapter))
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every loaded event gets Normal severity. The category is the stored
                            // integer cast to EventCategory, and the time is converted to UTC.
                            RemoteControlEvent newRowEvent = new RemoteControlEvent(eventList,
                                                                                    (string)row["EventMessage"],
                                                                                    EventSeverity.Normal,
                                                                                    (EventCategory)Convert.ToInt32(row["EventCategoryID"]),
                                                                                    ((DateTime)row["UTCDateTime"]).ToUniversalTime());
                            eventList.Add(newRowEvent);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteFormattedEntry(e, "Unable to load events for {0}.", eventList.MyUnit);
            }

        }

        /// <summary>
        /// Only queues the items and returns. Writing happens later on the timer. When PopUpManager
        /// is set, the popup is raised on every call while the main file is missing, larger than
        /// MaxFileSizeMB, or on a drive with under 100 MiB free. The 1024L factors keep the size
        /// product in long, so 4096 MB gives 4,294,967,296 without overflowing int.
        /// </summary>
        public override void Log(LogItemCollection items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            //Check if we have a popup manager. It's optional, so maintain backwards compatibility.
            if (this.PopUpManager != null)
            {
                //If the file is missing or we've overruin our limit
                if (new FileInfo(FileName).Exists == false || new FileInfo(FileName).Length > MaxFileSizeMB * 1024L * 1024L
                    || new DriveInfo(Path.GetPathRoot(FileName)).AvailableFreeSpace < 100 * 1024 * 1024)
                {
                    // The missing-file case also writes an application log entry. The size and
                    // free-space cases only raise the popup.
                    if (new FileInfo(FileName).Exists == false)
                    {
                        //Low time resolution case. Sometimes we don't know that we should alert the user
                        //until after we've tried the query.
                        ApplicationLog.WriteEntry(EventLogEntryType.Error, "Unable to find: " + FileName, "Unable to find the log database file.");
                    }

                    //Notify that we've exceeded the log limit
                    this.PopUpManager.Popup();
                }
            }


            // The lock is taken once per item. WriteBufferedLogs can therefore swap buffers
            // partway through, splitting one call's items across two batches.
            foreach (var item in items)
            {
                lock (m_lock)
                {
                    bufferedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Takes everything buffered since the last run, sends non-PTT items to the base class's
        /// Log and PTT items to LogPtt, and logs any exception instead of letting it escape the
        /// timer.
        /// </summary>
        private void WriteBufferedLogs()
        {
            LogItemCollection copyItems;
            lock (m_lock)
            {
                if (bufferedItems.Count == 0)
                {
                    return;
                }

                //Copy the buffered items so we can write them at our leisure.
                copyItems = bufferedItems;
                // Swapping in a new collection keeps the lock short. Log can keep adding while
                // this batch is written outside the lock.
                bufferedItems = new LogItemCollection();
            }
            

            try
            {
                LogItemCollection databaseItems = new LogItemCollection();
                Collection<PttLog> pttLogs = new Collection<PttLog>();
                foreach (var bufferedItem in copyItems)
                {
                    // PttLog items go to Ptt.db and everything else to the main file, so the batch
                    // is split by type.
                    if (bufferedItem is PttLog)
                    {
                        pttLogs.Add(bufferedItem as PttLog);
                    }
                    else
                    {
                      databaseItems.Add(bufferedItem);
                    }
                }

                // The base write runs first. If it throws, LogPtt is not reached, and the
                // swapped-out items are not returned to the buffer.
                base.Log(databaseItems);


                this.LogPtt(pttLogs);
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e, "Error logging to database.");
            }
        }
        
        /// <summary>
        /// Writes a batch of PTT readings to Ptt.db in one transaction and times the write. A null
        /// collection throws ArgumentNullException.
        /// </summary>
        public void LogPtt(Collection<PttLog> items)
        {
            if(items == null)
                throw new ArgumentNullException("items");

            DateTime timeStart = DateTime.Now;

            // Takes effect when the previous call was slow. For example, a write taking 450 ms
            // sets the flag, the next call writes nothing and clears it, and the call after that
            // writes again. The items of a skipped call are not stored.
            if (!skipNextDbWrite)
            {
                try
                {
                    using (var connection = this.CreatePttConnection())
                    {
                        // Either every point of this call commits or none do. A NewPttDataPoint
                        // handler that throws also aborts the batch.
                        using (var transaction = connection.Connection.BeginTransaction())
                        {
                            foreach (var item in items)
                            {
                                this.AddSinglePtt(connection, item);
                            }

                            transaction.Commit();
                        }
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteEntry(e);
                    // The failure is logged here and rethrown. Because the throw leaves the
                    // method, skipNextDbWrite keeps its previous value.
                    throw new LoggingException("Error logging to database.", e);
                }
            }

            var elapsedDbWriteTime = DateTime.Now - timeStart;

            //If the database is taking longer than 300 ms then skip the next
            //database write, this forces our timer buffers to nominate themselves
            //for deletion.
            if (elapsedDbWriteTime.TotalMilliseconds > 300)
                skipNextDbWrite = true;
            else
                skipNextDbWrite = false;
        }

        /// <summary>
        /// Limit the age of PTT data. Note that this has a linear affect on performance
        /// so we don't want to run this every minute!
        /// </summary>
        private void CleanUpPttDatabase()
        {
            // Each batch opens its own connection and transaction, so a long clean-up commits its
            // progress step by step instead of holding one write transaction the whole time.
            bool haveTableEntries = true;
            var startTime = DateTime.Now;
            // The loop repeats in batches until a pass deletes nothing or a pass throws; the next
            // timer run carries on from there.
            while (haveTableEntries)
            {
                try
                {
                    using (var connection = this.CreatePttConnection())
                    {
                        using (var transaction = connection.Connection.BeginTransaction())
                        {
                            haveTableEntries = this.LimitAgeOfPttData(connection);

                            transaction.Commit();
                        }
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteEntry(e);
                    haveTableEntries = false;
                }
            }

            // Prints the total clean-up time, across all batches, to the console.
            Console.WriteLine("Finished Clean up " + (DateTime.Now - startTime));
        }

        /// <summary>
        /// Only keep a Month of PTT data
        /// </summary>
        private bool LimitAgeOfPttData(IDatabaseConnectionManager connection)
        {
            //Keep up to a month of data in the database. By default
            int ageLimitInDays = 30;
            //Delete all PttEvents that are older than x days.
            string query = "DELETE FROM PttEvents WHERE rowid in ( " +
                           "SELECT PttEventId FROM PttData " +
                           $"WHERE UTCDateTime < date('now', '-{ageLimitInDays} days') " +
                           "LIMIT 1000 )";
            // SQLite's date('now', '-30 days') is a UTC date with no time part. Events are deleted
            // before their points because the subquery finds old events through their PttData
            // rows, and deleting the points first would leave those events unfindable.
            var numberOfEventRowsDeleted = this.ExecuteNonQuery(connection, query);

            //Delete all PttData that is older than x days
            query = "DELETE FROM PttData WHERE PttEventId in ( " +
                    "SELECT PttEventId FROM PttData " +
                    $"WHERE UTCDateTime < date('now', '-{ageLimitInDays} days') " +
                    "LIMIT 1000 )";
            // LIMIT 1000 counts PttData rows, not events, so an event id can repeat in the
            // subquery. Every point of a matched event is removed, including any of its points
            // newer than the cutoff.
            var numberOfDataRowsDeleted = this.ExecuteNonQuery(connection, query);

            // Returns false only when both deletes removed nothing. That ends the loop in
            // CleanUpPttDatabase.
            if(numberOfEventRowsDeleted == 0 && numberOfDataRowsDeleted == 0)
                return false;

            return true;
        }


        /// <summary>
        /// Files one reading under the right event. If no event exists, it opens one. If the cached
        /// last point time is unknown, or the reading comes more than 3 seconds after it, a new
        /// event is opened. Otherwise the reading joins the latest event. It then stores the point
        /// and raises NewPttDataPoint with the event id used.
        /// </summary>
        private void AddSinglePtt(IDatabaseConnectionManager connection, PttLog item)

        {
            // Returns -1 when neither the cache nor the database knows an event for this unit and
            // channel.
            long PttEventNumber = this.GetLastPttEvent(connection, item.SiteId, item.ChannelNumber); 

            if (PttEventNumber < 0)
            {
                //Start with a fresh slate
                long newPttEventId = AddNewPttEvent(connection, item.SiteId, item.ChannelNumber);
                AddNewDataPoint(connection, newPttEventId, item);
                //Raise a notification
                OnNewPttDataPoint(newPttEventId, item);
                return;
            }

            // Comes from the cache alone, so after a restart it is DateTime.MinValue even when the
            // database already holds events.
            DateTime lastTime = LoadLastDataPointTime(connection, PttEventNumber, item.SiteId, item.ChannelNumber);
            if (lastTime == DateTime.MinValue)
            {
                // With no cached point time, a new event is started rather than adding to one that
                // may be old.
                PttEventNumber = AddNewPttEvent(connection, item.SiteId, item.ChannelNumber);
            }
            else if (item.Timestamp - lastTime > new TimeSpan(0, 0, 3))
            {
                // For example, a last point at 12:00:00.000 followed by a reading at 12:00:04.000
                // is a 4 s gap, so a new event starts. A reading at 12:00:02.500 would join the
                // existing event.
                PttEventNumber = AddNewPttEvent(connection, item.SiteId, item.ChannelNumber);
                this.GetLastPttEvent(connection, item.SiteId, item.ChannelNumber);
            }

            AddNewDataPoint(connection, PttEventNumber, item);
            //Raise a notification
            OnNewPttDataPoint(PttEventNumber, item);
        }

        /// <summary>
        /// Handlers run synchronously, before the batch transaction in LogPtt commits.
        /// </summary>
        private void OnNewPttDataPoint(long PttEventId, PttLog item)
        {
            if (NewPttDataPoint != null)
                this.NewPttDataPoint(this, new PttDataPointArgs(PttEventId, item));
        }

        /// <summary>
        /// Inserts a single PttData row, then records the reading's timestamp as LastPttDateTime on
        /// every matching ArcherUnit channel. The next reading's gap check can then skip a database
        /// read.
        /// </summary>
        private void AddNewDataPoint(IDatabaseConnectionManager connection, long newPttEventId, PttLog item)
        {
            try
            {
                // Milliseconds are kept so that readings less than a second apart stay distinct
                // and in order.
                var format = "yyyy-MM-dd HH:mm:ss.fff";
                string query = "INSERT INTO PttData (" +
                               "PttEventId," +
                               "UTCDateTime," +
                               "FwdPower," +
                               "RefPower," +
                               "PttStatus)" +
                               " VALUES(" +
                               $"{newPttEventId}," +
                               "'" + item.Timestamp.ToString(format) + "'," +
                               Convert.ToString(item.FwdPower, CultureInfo.InvariantCulture) + "," +
                               Convert.ToString(item.RefPower, CultureInfo.InvariantCulture) + "," +
                               $"{Convert.ToInt32(item.PttStatus)}" +
                               ")";
                // The cached time changes only after the insert succeeds, so a failed insert
                // leaves LastPttDateTime as it was.
                this.ExecuteNonQuery(connection, query);

                //Update our last PTT event so we don't have to interogate the DB when we add more points.

                //Find the site and determine the last PTT Time
                foreach (INetwork network in SiteManager.Networks)
                {
                    foreach (IRemoteControlSite site in network.Sites)
                    {
                        foreach (IUnit unit in site.Units)
                        {
                            if (unit is ArcherUnit && unit.UnitId == item.SiteId)
                            {
                                ((ArcherUnit)unit).BaseStationChannels[item.ChannelNumber].LastPttDateTime = item.Timestamp;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Makes sure a PttBaseStations row exists for the pair, adds a PttEvents row for it,
        /// caches the new event rowid as LastPttEvent on matching ArcherUnit channels and returns
        /// that rowid. Any failure returns -1.
        /// </summary>
        private long AddNewPttEvent(IDatabaseConnectionManager connection, int siteId, int channelNumber)
        {
            // INSERT ... SELECT ... WHERE NOT EXISTS adds the pair only the first time. Repeated
            // calls for unit 5, channel 2 leave a single base station row.
            string query = "INSERT INTO PttBaseStations ( " +
                           "      UnitID, " +
                           "      ChannelNumber )" +
                           "SELECT" +
                           $"      {siteId}, " +
                           $"      {channelNumber} " +
                           $"WHERE NOT EXISTS(SELECT 1 FROM PttBaseStations WHERE UnitID = {siteId} AND ChannelNumber = {channelNumber})";
            try
            {
                //This will insert a new Unit and Channel Pair. If a Unit & Channel pair
                //is unique it will be  inserted into the database lookup table.
                this.ExecuteNonQuery(connection, query);

                //Next get the RowNumber of that base station Unit & Channel pair
                query = "SELECT rowid FROM PttBaseStations " +
                        $"WHERE UnitID={siteId} AND " +
                        $"      ChannelNumber={channelNumber}";
                using (DataSet table = CreateDataSet(connection, query))
                {
                    // Reads the first column of the first row. If the pair somehow had several
                    // rows, the first one returned is used.
                    long baseStationId = (long)table.Tables[0].Rows[0][0];

                    //Now use the base station Id of the unit the Channel Pair to find
                    //Ptt Events that are stored in a different table.
                    query = "INSERT INTO PttEvents (" +
                            "PttBaseStationId)" +
                            "VALUES(" + $"{baseStationId}" + ")";

                    // After this insert, LastInsertRowId on this connection is the new event's
                    // rowid. Both the cache update and the return value below read it.
                    this.ExecuteNonQuery(connection, query);

                    //Find the site and determine the last PTT Time
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        foreach (IRemoteControlSite site in network.Sites)
                        {
                            foreach (IUnit unit in site.Units)
                            {
                                if (unit is ArcherUnit && unit.UnitId == siteId)
                                {
                                    ((ArcherUnit) unit).BaseStationChannels[channelNumber].LastPttEvent =
                                        ((SQLiteConnection) connection.Connection).LastInsertRowId;
                                }
                            }
                        }
                    }


                    // No insert runs between the PttEvents insert and this line, so the value
                    // returned matches the one cached.
                    return ((SQLiteConnection)connection.Connection).LastInsertRowId;
                }

            }
            catch (Exception)
            {
            }

            // Reached only after an exception, and treated the same as having no event.
            return -1;
        }

        /// <summary>
        /// Trims the flat Ptt table to MAX_ROWS_IN_PTT_TABLE by deleting the lowest rowids, then
        /// counts the rows again.
        /// </summary>
        private void LimitNumberOfPttRows(IDatabaseConnectionManager connection)
        {
            long rowCount;
            using (DataSet countDataTable = CreateDataSet(connection, "SELECT count(*) FROM ptt"))
            {
                rowCount = (long)countDataTable.Tables[0].Rows[0][0];
            }

            // With 3,000,250 rows, 250 are deleted. A count at or below the cap gives zero or
            // less, and nothing is deleted.
            long numberOfRowsToDelete = rowCount - MAX_ROWS_IN_PTT_TABLE;
            if (numberOfRowsToDelete > 0)
            {
                using (SQLiteCommand deleteCommand = (SQLiteCommand)connection.Connection.CreateCommand())
                {
                    deleteCommand.CommandText =
                        string.Format("DELETE FROM Ptt WHERE rowid in (SELECT rowid FROM Ptt ORDER BY rowid LIMIT {0});", numberOfRowsToDelete);

                    this.ExecuteNonQuery(connection, deleteCommand);
                }

                using (DataSet countDataTable = CreateDataSet(connection, "SELECT count(*) FROM ptt"))
                {
                    rowCount = (long)countDataTable.Tables[0].Rows[0][0];
                }
            }
        }

        /// <summary>
        /// Move the data from the source's Master Retrieval Table to this database.
        /// </summary>
        /// <param name="Source">The AccessDatabase object that contains the data to move to this database.</param>
        public void MoveDataFrom(AccessDatabase Source)
        {
            bool HaveRows;
            string query;
            string tableColumnNames;
            int columnCount;
            int rowsRead;
            int rowsToRead;
            int rowsReturned;
            int rowCount;

            // Initialize timers out here so we can keep a running sum instead of creating a new DateTime object every time...
            DateTime timeStart = new DateTime();
            DateTime timeEnd = new DateTime();
            TimeSpan clockReadAccess = new TimeSpan();
            TimeSpan clockWriteSQLite = new TimeSpan();

            // Ptt is copied into the main file's Ptt table, not into Ptt.db.
            List<string> tables = new List<string>();

            tables.Add("Alarms");
            tables.Add("Events");
            tables.Add("Ptt");
            tables.Add("StatusChanges");
            tables.Add("Telemetry");
            tables.Add("virtualStatusChanges");
            tables.Add("VirtualTelemetry");

            foreach (string tableName in tables)
            {
                try
                {
                    HaveRows = true;

                    rowsRead = 0;
                    rowCount = 0;
                    query = "SELECT COUNT(*) FROM " + tableName;
                    using (var connection = Source.CreateConnection())
                    {
                        using (DataSet countDataTable = Source.CreateDataSet(connection, query))
                        {
                            // Access returns COUNT(*) as a 32-bit integer, so the cast is to int.
                            rowCount = (int)countDataTable.Tables[0].Rows[0][0];
                        }
                    }
                    if (rowCount > 0)
                    {
                        while (HaveRows)
                        {
                            // Pages advance by NumberOfRowsToRead. With 12,000 rows, the reads are
                            // 5,000 from row 0, 5,000 from row 5,000 and finally 2,000 from row
                            // 10,000, which also ends the loop.
                            if (rowsRead + NumberOfRowsToRead >= rowCount)
                            {
                                // This is the last record set read, so read only the number of records left.
                                rowsToRead = rowCount - rowsRead;

                                HaveRows = false;
                            }
                            else
                            {
                                rowsToRead = NumberOfRowsToRead;
                            }
                           
                            // Access has no OFFSET, so a page is made with nested TOP clauses. The
                            // first rowsRead + 5000 rows in time order are taken, then the last
                            // rowsToRead of those in descending order, then put back in ascending
                            // order. On the third page above, that is TOP 2000 of TOP 15000.
                            query = "SELECT * FROM ( SELECT TOP " + rowsToRead + " * FROM ( SELECT TOP " +
                                    (rowsRead + NumberOfRowsToRead) + " * FROM " +
                                    tableName +
                                    " ORDER BY UTCDateTime ) AS sub1 ORDER BY sub1.UTCDateTime DESC ) AS subOrdered ORDER BY UTCDateTime ";

                            // Shows progress before each page, so the first message reads record 0
                            // of the total.
                            MySpashScreen.UpdateSplashScreen("Copying " + tableName + " record " + rowsRead + " of " + rowCount);

                            timeStart = DateTime.Now;
                            rowsReturned = rowsToRead;

                            try
                            {
                                using (var connection = Source.CreateConnection())
                                using (var command = new System.Data.OleDb.OleDbCommand(query, (System.Data.OleDb.OleDbConnection)connection.Connection))
                                using (DataSet table = Source.CreateDataSet(connection, command))
                                {
                                    // Get the table column names and the number of columns
                                    tableColumnNames = GetTableColumnNames(table);
                                    columnCount = table.Tables[0].Columns.Count;

                                    timeEnd = DateTime.Now;
                                    clockReadAccess += (timeEnd - timeStart);

                                    #region Write Table to SQLite
                                    if (table.Tables[0].Rows.Count > 0)
                                    {
                                        timeStart = DateTime.Now;

                                        // Switching DAO.Recordsets to System.Data.DataTables
                                        // made things quite a bit easier for doing inserts.
                                        try
                                        {
                                            using (var targetConnection = CreateConnection())
                                            using (var transaction = targetConnection.Connection.BeginTransaction())
                                            {
                                                // The SQLite insert for one page runs in its own
                                                // transaction, so each page commits or rolls back as
                                                // a unit.
                                                InsertToDatabase(targetConnection.Connection, tableName, tableColumnNames, columnCount, table.Tables[0].Rows);

                                                transaction.Commit();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A write failure is shown to the user, and the copy
                                            // moves on to the next page.
                                            System.Windows.Forms.MessageBox.Show("Error writing to SQLite database: " + ex.Message);
                                        }

                                        timeEnd = DateTime.Now;
                                        clockWriteSQLite += (timeEnd - timeStart);
                                    }
                                    #endregion
                                }
                            }
                            catch (Exception ex)
                            {
                                // A read failure is also shown, and the loop carries on.
                                System.Windows.Forms.MessageBox.Show("Error reading from Access database: " + ex.Message);
                            }

                            // rowsRead advances whether or not the page succeeded, so a failed
                            // page is skipped rather than retried.
                            rowsRead += rowsReturned;
                        }
                    }
                }
                catch (System.Data.OleDb.OleDbException oleEx)
                {
                    foreach (System.Data.OleDb.OleDbError err in oleEx.Errors)
                    {
                        if (err.SQLState == "3078")
                        {
                            // table doesn't exist
                            continue;
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Builds one parameterised INSERT from the first row's columns and reuses it for every
        /// row, filling parameters by position. This relies on CreateInsertCommand adding
        /// parameters in the table's column order. Callers pass only non-empty row collections,
        /// because rows[0] is read first.
        /// </summary>
        private void InsertToDatabase(System.Data.Common.DbConnection targetConnection, string tableName, string columnNames, int columnCount, DataRowCollection rows)
        {
            using (var command = CreateInsertCommand((SQLiteConnection)targetConnection, tableName, rows[0]))
            {
                foreach (DataRow row in rows)
                {
                    for (int i = 0; i < command.Parameters.Count; i++)
                    {
                        command.Parameters[i].Value = row[i];
                    }
                    // Each row is prepared, executed and then reset, so the command starts clean
                    // for the next row.
                    command.Prepare();
                    // A single-row insert should affect exactly one row. Any other count is
                    // printed to the console, and the copy continues.
                    if (command.ExecuteNonQuery() != 1)
                    {
                        Console.WriteLine("Failed to insert");
                    }
                    command.Reset();

                }
            }
        }
        /// <summary>
        /// Create an insert command from the specified datarow.
        /// </summary>
        /// <param name="dataRow">
        /// A datarow to make into an insert command. 
        /// </param>
        private SQLiteCommand CreateInsertCommand(SQLiteConnection targetConnection, string tableName, DataRow dataRow)
        {
            // Every column of the source table, ID included, becomes both a column name and an
            // @-parameter in the table's column order.
            SQLiteCommand command = targetConnection.CreateCommand();
            List<string> columnNames = new List<String>();
            foreach (DataColumn col in dataRow.Table.Columns)
            {
                columnNames.Add(col.ColumnName);
            }

            string columns = "";
            foreach (var column in columnNames)
            {
                if (!String.IsNullOrEmpty(columns))
                    columns += ", ";
                columns += column;
            }

            string strFromValues = "";
            foreach (var column in columnNames)
            {
                if (!String.IsNullOrEmpty(strFromValues)){
                    strFromValues += ", ";}
                strFromValues += "@" + column;
                // Each parameter's DbType comes from GetSqlType of the source column's .NET type.
                command.Parameters.Add(new SQLiteParameter("@" + column, GetSqlType(dataRow.Table.Columns[column].DataType)));
            }

            // For columns A and B in table Events, this gives INSERT INTO Events ( A, B) VALUES
            // (@A, @B).
            command.CommandText = "INSERT INTO "+ tableName+" ( "+ columns + ") VALUES (" + strFromValues + ")";

            return command;
        }

        /// <summary>
        /// Get the sql type for a datum
        /// </summary>
        /// <param name="type">
        /// The .net type.
        /// </param>
        public static DbType GetSqlType(Type type)
        {
            // Handled first because string has no parameterless constructor, so
            // Activator.CreateInstance could not build a sample value for it.
            if (type == typeof(string)) return DbType.String;
            // A nullable type is unwrapped, so int? maps the same way as int.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                type = type.GenericTypeArguments[0];
            // Creates a default value of the type and reads back the DbType that the
            // SQLiteParameter reports for it.
            return new SQLiteParameter("", Activator.CreateInstance(type)).DbType;
        }

        /// <summary>
        /// Joins the column names with ", " and leaves out ID. For columns ID, A and B, it returns
        /// "A, B".
        /// </summary>
        private static string GetTableColumnNames(DataSet ds)
        {
            string tableColumnNames = "";

            foreach (DataColumn dc in ds.Tables[0].Columns)
            {
                if (dc.ColumnName == "ID")
                {
                    continue; // we don't want to try to write the ID field - SQLite will get it automatically when it inserts the row
                }
                if (tableColumnNames.Length > 0)
                {
                    tableColumnNames += ", ";
                }

                tableColumnNames += dc.ColumnName;
            }
            return tableColumnNames;
        }

        /// <summary>
        /// Builds a literal INSERT from the first columnCount values of the row. For table Events,
        /// columns "A, B" and values "Hi" and 5, it gives INSERT INTO Events ( A, B) VALUES ('Hi',
        /// 5).
        /// </summary>
        private string GetTableInsertCommand(DataRow row, string tableName, int columnCount, string columnNames)
        {
            string query = "INSERT INTO " + tableName + " ( " + columnNames + ") VALUES (";

            for (int j = 0; j < columnCount; j++)
            {
                if (j > 0)
                {
                    query += ", ";
                }

                query += ConvertRowToString(row[j]);
            }

            query += ")";
            return query;
        }

        /// <summary>
        /// Formats values for SQLite, not Access.
        /// </summary>
        private static string ConvertRowToString(object obj)
        {
            return ConvertRowToString(obj, false);
        }

        /// <summary>
        /// Renders a value as SQL literal text. Strings are quoted with apostrophes doubled.
        /// DateTimes become quoted yyyy-MM-dd HH:mm:ss text without milliseconds, wrapped in # for
        /// Access. Booleans become 1 or 0 for SQLite and -1 or 0 for Access. Types not listed,
        /// including DBNull, give empty text.
        /// </summary>
        private static string ConvertRowToString(object obj, bool IsAccess)
        {
            string val = "";

            if (obj is string)
            {
                val += "'" + (obj as string).Replace("'", "''") + "'";
            }
            else if (obj is DateTime)
            {
                DateTime date = Convert.ToDateTime(obj);
                if (IsAccess)
                {
                    val += "#" + date.ToString("yyyy-MM-dd HH:mm:ss") + "#";
                }
                else
                {
                    val += "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                }
            }
            else if (obj is Int64)
            {
                val += Convert.ToInt64(obj);
            }
            else if (obj is Int32)
            {
                val += Convert.ToInt32(obj);
            }
            else if (obj is Byte)
            {
                val += Convert.ToByte(obj);
            }
            else if (obj is Boolean)
            {
                if (IsAccess)
                {
                    if (Convert.ToBoolean(obj))
                    {
                        val += "-1"; // may be "true" also ... I think
                    }
                    else
                    {
                        val += "0";  // may be "false" also ... I think
                    }
                }
                else
                {
                    val += Convert.ToInt32(Convert.ToBoolean(obj));
                }
            }
            else if (obj is Double) // Double = Real in Access
            {
                val += Convert.ToDouble(obj);
            }
            return val;
        }

        /// <summary>
        /// Builds a pivot query with one column per visible meter channel, averaging MeterValue per
        /// UTCDateTime. With channels 1 and 3 visible out of 1 to 3, the result selects Channel_1
        /// and Channel_3 from Telemetry rows matching whereClause AND ( ChannelNumber = 1 OR
        /// ChannelNumber = 3), grouped by UTCDateTime.
        /// </summary>
        public override string GetTelemetryTransform(IUnit unit, int startChannel, int endChannel, int maxColumns, string whereClause)
        {
            int columnNumber;

            StringBuilder query = new StringBuilder("SELECT UTCDateTime");

            columnNumber = 0;

            // This loop counts every channel in the range toward maxColumns, whether or not it is
            // visible.
            for (int meterChannel = startChannel; meterChannel <= endChannel; meterChannel++)
            {
                if (unit.MeterChannels.Contains(meterChannel) && unit.MeterChannels[meterChannel].Visible)
                {
                    query.Append(string.Format(",AVG(CASE WHEN ChannelNumber = {0} THEN MeterValue END) Channel_{0}", meterChannel));
                }

                columnNumber++;

                if (columnNumber == maxColumns)
                {
                    break;
                }

            }

            query.Append(" FROM ");
            query.Append("(");

            query.Append("    SELECT UTCDateTime, ChannelNumber, MeterValue ");
            query.Append("    FROM Telemetry");
            query.Append("    WHERE " + whereClause + " AND (");
            columnNumber = 0;

            // This loop counts only visible channels, and it builds the OR list that restricts the
            // inner query.
            for (int meterChannel = startChannel; meterChannel <= endChannel; meterChannel++)
            {
                if (unit.MeterChannels.Contains(meterChannel) && unit.MeterChannels[meterChannel].Visible)
                {
                    if (columnNumber++ > 0)
                    {
                        query.Append(" OR");
                    }
                    query.Append(" ChannelNumber = " + meterChannel.ToString());
                    if (columnNumber == maxColumns)
                    {
                        break;
                    }
                }
            }
            query.Append(")");
            // If there weren't any analog columns then return blank so that we don't
            // produce an SQL error.
            if (columnNumber == 0)
            {
                // No visible channel means the OR group would be empty, which is invalid SQL, so
                // an empty string is returned.
                return "";
            }

            query.Append(")");
            // There is no space before GROUP BY, but the closing parenthesis already separates the
            // tokens.
            query.Append("GROUP BY UTCDateTime");
            return query.ToString();
        }


        /// <summary>
        /// Builds a Telemetry query with an optional filter. An empty where clause adds no WHERE.
        /// The limit is appended as given.
        /// </summary>
        public override string GetTelemetryChannels(string @where, int limit)
        {
            string query = "SELECT UTCDateTime, NetworkName, UnitName, UnitID, ChannelNumber, ChannelName, MeterValue, Units, AnalogStateID FROM Telemetry";

            if (@where.Length > 0)
            {
                query += " WHERE " + @where;
            }

            // Sorting on the strftime text puts rows in ascending time order, including sub-second
            // differences.
            query += " ORDER BY strftime('%Y-%m-%d %H:%M:%S.%f', UTCDateTime) ASC";
            query += " LIMIT " + limit;

            return query;
        }

    }

}
