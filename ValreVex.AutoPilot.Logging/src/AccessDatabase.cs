/*
 * Wraps a Jet (Access) database file for the logger. It builds Jet 4.0 OLE DB connection strings
 * from FileName, UserId and Password, and it hands out one shared, reference-counted
 * AccessConnectionManager. It also supplies Jet-flavoured SQL text for schema changes, newest-date
 * lookups, crosstab telemetry queries and telemetry listings. A lock flag lets Delete block new
 * connections: LockDatabase sets it and waits until it holds the only user, CreateConnection spins
 * while the flag is set, and UnlockDatabase clears it. Log checks file presence, size and free
 * disk space before passing items to the base class, and CompactDatabase rewrites a file through
 * the JRO COM engine.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using System.Diagnostics;
using System.Text;

namespace ValreVex.AutoPilot.Logging
    {
    #region class AccessDatabase //
    /// <summary>
    /// Used to open a Jet format OLE database.
    /// </summary>
    public class AccessDatabase : SqlDatabaseBase<OleDbCommand, OleDbDataAdapter, OleDbParameter>
        {
        //************************************************************
        #region Constructors 
        //************************************************************ 
        /// <summary>
        /// Creates an AccessDatabase object.
        /// </summary>
        /// <param name="filename">The path to the database file.</param>
        public AccessDatabase(string filename)
            {
            // Sets only the file path; ConnectionString is built from it on each read.
            FileName = filename;
            }

        public AccessDatabase()
            {
            // Maps float and byte to the Jet column type names SINGLE and BYTE in the
            // DataTypeNames table inherited from the base class.
            DataTypeNames.Add(typeof(float), "SINGLE");
            DataTypeNames.Add(typeof(byte), "BYTE");
            }

        //************************************************************ 
        #endregion
        //************************************************************ 

        //************************************************************
        #region Protected Members 
        //************************************************************

        AccessConnectionManager m_connectionManager;
        /// <summary>
        /// Set by LockDatabase and cleared by UnlockDatabase; CreateConnection waits while it is
        /// true.
        /// </summary>
        bool m_DataBaseLocked = false;

        /// <summary>
        /// How long CreateConnection waits on a locked database (60 seconds) before it logs an
        /// error and restarts the application.
        /// </summary>
        TimeSpan DatabaseLockTimeout = new TimeSpan(0, 0, 60);
        //************************************************************
        #endregion
        //************************************************************
        #region Properties
        //************************************************************

        public string FileName { get; set; }

        public override string UserId
            {
            get
                {
                // A null or empty base UserId falls back to Admin, the Jet default account, so the
                // connection string always names a user.
                if (!string.IsNullOrEmpty(base.UserId))
                    {
                    return base.UserId;
                    }
                // If no user id is specified use this.
                return "Admin";
                }
            set
                {
                base.UserId = value;
                }
            }

        public override string ConnectionString
            {
            get
                {
                // Rebuilt on every read, so a change to FileName, UserId or Password affects the
                // next connection manager created; a manager that already exists keeps the string
                // it was built with.
                return GetConnectionString(FileName, UserId, Password);
                }
            }

        /// <summary>
        /// MaxFileSizeMB.
        /// </summary>
        public int MaxFileSizeMB { get; set; }

        /// <summary>
        /// A pop up manager that is used to print the database archive popup.
        /// </summary>
        public IPopupManager PopUpManager { get; set; }

        //************************************************************
        #endregion
        //************************************************************

        #region IDatabase Members

        //************************************************************
        #region Public Methods 
        //************************************************************

        /// <summary>
        /// Creates an object that implements IDatabaseConnectionManager.
        /// </summary>
        /// <returns>An object that implements IDatabaseConnectionManager.</returns>
        public override IDatabaseConnectionManager CreateConnection()
            {
            // We need to wait until we are no longer locked if we are locked
            DateTime startWaitTime = DateTime.Now;
            // Polls every 10 ms, so new users are held back for as long as Delete holds the lock.
            while (IsDatabaseLocked()) // Wait until the database is unlocked
                {
                Thread.Sleep(10);
                // Example: a lock held for 61 seconds pushes the elapsed time past the 60-second
                // timeout, which logs an error, pauses one second and calls Application.Restart.
                if ((DateTime.Now - startWaitTime) > DatabaseLockTimeout) 
                    {
                    ApplicationLog.WriteEntry(EventLogEntryType.Error, string.Format("Database was locked for more than {0} seconds.", DatabaseLockTimeout.TotalSeconds));
                    Thread.Sleep(1000);
                    Application.Restart();
                    }
                }

            // Make sure we have created our connection manager object
            if (m_connectionManager == null)
                {
                // The manager is created once and reused; later calls only add users to it.
                m_connectionManager = new AccessConnectionManager(ConnectionString);
                }

            // Add another user to this database
            m_connectionManager.AddUser();

            // Every caller gets the same manager instance and must Dispose it once to release its
            // user.
            return m_connectionManager;
            }    //*---------------------------------------------------------*\

        /// <summary>
        /// Adds this caller as a user and raises the lock flag so that CreateConnection callers
        /// start waiting. It then spins until the user count is 1, meaning every other holder has
        /// disposed. The caller owns the returned manager and must dispose it and call
        /// UnlockDatabase, as Delete does.
        /// </summary>
        public IDatabaseConnectionManager LockDatabase()
            {
            // Make sure we have created our connection manager object
            if (m_connectionManager == null)
                {
                m_connectionManager = new AccessConnectionManager(ConnectionString);
                }

            // Add another user to this database
            m_connectionManager.AddUser();

            // Lock the database
            m_DataBaseLocked = true;

            //*--- WAIT UNTIL THE DATABASE CHANGES ARE COMITTED ------*\
            while (m_connectionManager.UserCount != 1)
                {
                // Other holders release their users by disposing; callers that arrive in
                // CreateConnection are held back by the flag.
                Thread.Sleep(10);
                }
            return m_connectionManager;
            }    //*---------------------------------------------------------*\

        /// <summary>
        /// Clearing the flag lets waiting CreateConnection calls go ahead; Delete calls this in a
        /// finally block so a failed delete does not leave the database locked.
        /// </summary>
        public void UnlockDatabase()
            {
            m_DataBaseLocked = false;
            }

        private bool IsDatabaseLocked()
            {
            return m_DataBaseLocked;
            }
        //*-------------------------------------------------------------------*\
        //|                          GetConnectionString                      |
        //*-------------------------------------------------------------------*\
        /// <summary>
        /// Creates a connection string to a Jet 4.0 database.
        /// </summary>
        /// <param name="path">The path to the Jet 4.0 database file.</param>
        /// <returns>A connection string to a Jet 4.0 database.</returns>
        static string GetConnectionString(string path)
            {
            // Connects as Admin with an empty password; CompactDatabase uses this overload for
            // both the source file and the target file.
            if (path == null) throw new ArgumentNullException("path");
            return GetConnectionString(path, "Admin", "");
            }    //*---------------------------------------------------------*\

        //*-------------------------------------------------------------------*\
        //|                          GetConnectionString                      |
        //*-------------------------------------------------------------------*\
        /// <summary>
        /// Used to create a connection string to a Jet 4.0 database.
        /// </summary>
        /// <param name="path">The path to the Jet 4.0 database file.</param>
        /// <param name="userId">The user id for the database.</param>
        /// <param name="password">The password for the given user id.</param>
        /// <returns>A connection string to the Jet 4.0 database.</returns>
        static string GetConnectionString(string path, string userId, string password)
            {
            if (path == null) throw new ArgumentNullException("path");
            // A null user id or password becomes an empty value instead of failing. Example: path
            // log.mdb, user Admin and password null give Provider=Microsoft.Jet.OLEDB.4.0; Data
            // Source=log.mdb; User ID=Admin; Jet OLEDB:Database Password=;
            if (userId == null) userId = "";
            if (password == null) password = "";
            return "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=" + path + "; " +
                "User ID=" + userId + "; " +
                "Jet OLEDB:Database Password=" + password + ";";
            }    //*---------------------------------------------------------*\

        protected override string CreateAlterCommand(string table, ColumnDefinition definition)
            {
            // Only Name and Type go into the statement; Size, AllowNull and IsPrimaryKey are not
            // used. Example: table Events with column Note of type TEXT gives ALTER TABLE Events
            // ADD COLUMN Note TEXT.
            return string.Format("ALTER TABLE {0} ADD COLUMN {1} {2}", table, definition.Name, definition.Type);
            }

        public override void Log(LogItemCollection items)
            {
            // The file checks run only when a popup manager is set; without one, items go straight
            // to the base class.
            if (PopUpManager != null)
                {
                FileInfo fileInfo = new FileInfo(FileName);
                // The popup is shown when the file is missing, is larger than MaxFileSizeMB
                // megabytes, or sits on a drive with under 100 MB free. Example: MaxFileSizeMB 500
                // sets the limit at 524,288,000 bytes.
                if (!fileInfo.Exists ||
                    (fileInfo.Length > (MaxFileSizeMB * 1024 * 1024)) ||
                    new DriveInfo(Path.GetPathRoot(FileName)).AvailableFreeSpace < (100 * 1024 * 1024))
                    {
                    if (!fileInfo.Exists) 
                        { 
                        ApplicationLog.WriteEntry(EventLogEntryType.Error, "Unable to find: " + FileName, "Unable to find the log database file."); 
                        }
                    // The popup does not stop logging; base.Log runs whether or not the popup was
                    // shown.
                    PopUpManager.Popup();
                    }
                }
            base.Log(items);
            }

        public override string ToString()
            {
            return FileName;
            }

        public override OleDbCommand GetNewestDateCommand(string tableName, IUnit unit)
            {
            if (unit == null) throw new ArgumentNullException("unit");
            if (tableName == null) throw new ArgumentNullException("tableName");

            // OLE DB binds parameters by position, so NetworkName must be added before UnitID to
            // match their order in the WHERE clause.
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(DatabaseCommandFactory.CreateParameter<OleDbParameter>(
                "@NetworkName",
                unit.NetworkName));
            parameters.Add(DatabaseCommandFactory.CreateParameter<OleDbParameter>(
                "@UnitID",
                unit.UnitId));

            // Sorting descending and taking TOP 1 returns only the latest UTCDateTime for that
            // network and unit; the table name is joined in as text, not as a parameter.
            string commandString =
                "SELECT TOP 1 UTCDateTime FROM " + tableName +
                " WHERE NetworkName = @NetworkName AND UnitID = @UnitID" +
                " ORDER BY UTCDateTime DESC";

            // The command has no connection attached; the caller supplies one before executing it.
            OleDbCommand command = new OleDbCommand();
            command.CommandText = commandString;
            command.Parameters.AddRange(parameters.ToArray());
            return command;
            }
        /// <summary>
        /// Attempts to compact the access database specified by file name.
        /// </summary>
        /// <param name="fileName">The file name of the Access database to compact.</param>
        /// <returns>True if the database is compacted with no errors, false if not.</returns>
        public static bool CompactDatabase(string fileName)
            {
            if(fileName == null) throw new ArgumentNullException("fileName");
            if(fileName == "") throw new ArgumentException("fileName is empty.", "fileName");

            bool dataBaseCompacted = false;

            // The compacted copy goes to the user Temp folder under the source name with a .bak
            // extension. Example: Log.mdb compacts into Log.bak in that folder.
            string tempPath = Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.Temp], 
                Path.GetFileNameWithoutExtension(fileName) + ".bak");

            // A leftover file at that path is removed first; if it cannot be removed, the method
            // logs a warning and returns false without compacting.
            if(File.Exists(tempPath))
                {
                try
                    {
                    File.Delete(tempPath);
                    }
                catch(IOException e)
                    {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, e, "Unable to compact database.");
                    return false;
                    }
                catch(UnauthorizedAccessException e)
                    {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, e, "Unable to compact database.");
                    return false;
                    }
                }

            // The Jet engine is looked up by COM ProgID and called late-bound; when it is not
            // registered, the else branch logs a warning and the method returns false.
            Type dbEngineType = Type.GetTypeFromProgID("JRO.JetEngine");

            if(dbEngineType != null)
                {
                object JetEngine = Activator.CreateInstance(dbEngineType);
                try
                    {
                    long originalFileSize = new FileInfo(fileName).Length;
                    string tempFileConnString = GetConnectionString(tempPath);
                    string sourceFileConnString = GetConnectionString(fileName);

                    // Compacts from the source connection string into a new file at the temp path.
                    dbEngineType.InvokeMember("CompactDatabase",
                        System.Reflection.BindingFlags.InvokeMethod, null, JetEngine,
                        new object[] {
                            sourceFileConnString,
                            tempFileConnString});

                    // The compacted file overwrites the original. Example: 10,485,760 bytes before
                    // and 6,291,456 bytes after log a reduction of 4,194,304 bytes.
                    File.Copy(tempPath, fileName, true);
                    long afterCompactFileSize = new FileInfo(fileName).Length;
                    ApplicationLog.WriteEntry(EventLogEntryType.Information,
                        string.Format("Sized reduced by {0} bytes.",
                        originalFileSize - afterCompactFileSize), "Database compacted.");
                    dataBaseCompacted = true;
                    // A failure to remove the temp copy is ignored because compaction has already
                    // succeeded; the next run deletes the stale copy before it starts.
                    try
                        {
                        File.Delete(tempPath);
                        }
                    catch (IOException)
                        {
                        }
                    catch (UnauthorizedAccessException)
                        {
                        }
                    }
                catch(System.Reflection.TargetInvocationException e)
                    {
                    // Errors raised inside the COM call arrive wrapped in
                    // TargetInvocationException, so the inner exception is the one logged.
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, e.InnerException, "Unable to compact database.");
                    }
                catch(MissingMethodException e)
                    {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, e, "Unable to compact database.");
                    }
                catch(NotSupportedException e)
                    {
                    ApplicationLog.WriteEntry(EventLogEntryType.Warning, e, "Unable to compact database.");
                    }
                finally
                    {
                    // Releases the COM object whether or not compaction succeeded.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(JetEngine);
                    }
                }
            else
                {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, "JRO.JetEngine not found.", "Unable to compact database.");
                }

            return dataBaseCompacted;
            }
        public override void Delete()
            {
            // The lock makes sure no other users are open before the file is deleted. The lock
            // flag is cleared afterwards.
            try
                {
                using (IDatabaseConnectionManager connection = LockDatabase())
                    {
                    // The shared connection is closed first so the file is no longer held open
                    // when it is deleted; leaving the using block then drops the user count to 0.
                    connection.Connection.Close();
                    File.Delete(FileName);
                    }
                }
            finally
                {
                UnlockDatabase();
                }
            }
        /// <summary>
        /// Builds a Jet crosstab query that pivots MeterValue on ChannelNumber, with one column per
        /// channel, grouped by UTCDateTime. It includes only channels in startChannel to endChannel
        /// that exist in unit.MeterChannels and are visible, up to maxColumns. Example: range 1 to
        /// 5 with only channels 2 and 4 visible gives ... WHERE ( ChannelNumber = 2 OR
        /// ChannelNumber = 4) AND whereClause GROUP BY UTCDateTime PIVOT ChannelNumber.
        /// </summary>
        public override string GetTelemetryTransform(IUnit unit, int startChannel, int endChannel, int maxColumns, string whereClause)
            {
            StringBuilder columnClauseBuilder = new StringBuilder(
                "TRANSFORM First(MeterValue) AS MeterValue SELECT UTCDateTime FROM Telemetry" +
                " WHERE (");
            int addedChannels = 0;
            for (int i = startChannel; i <= endChannel; i++)
                {
                if (unit.MeterChannels.Contains(i) && unit.MeterChannels[i].Visible)
                    {
                    // The count is raised after the test, so OR goes before every channel except
                    // the first.
                    if (addedChannels++ > 0)
                        {
                        columnClauseBuilder.Append(" OR"); 
                        }
                    columnClauseBuilder.Append(" ChannelNumber = " + i.ToString());
                    // addedChannels is at least 1 here, so a maxColumns of 0 or less never matches
                    // and leaves the number of channels unlimited.
                    if (addedChannels == maxColumns) break;
                    }
                }
            // An empty string signals that no channel qualified, instead of returning a query with
            // an empty condition.
            if (addedChannels == 0) return "";
            // whereClause is required here and is appended as raw SQL.
            columnClauseBuilder.Append(") AND " + whereClause);
            columnClauseBuilder.Append(" GROUP BY UTCDateTime PIVOT ChannelNumber");
            return columnClauseBuilder.ToString();
            }
        #region public override string GetTelemetryChannels(string where, int limit)
        /// <summary>
        /// Gets string of specific channels.
        /// </summary>
        /// <param name="where">Clause to filter channels.</param>
        /// <param name="limit">Max channels to return.</param>
        /// <returns>Returns string of specific channels.</returns>
        public override string GetTelemetryChannels(string where, int limit)
            {
            // Example: limit 100 and an empty where give SELECT TOP 100 UTCDateTime, ... FROM
            // Telemetry ORDER BY UTCDateTime ASC.
            string commandText = "SELECT TOP " + limit + @" UTCDateTime, NetworkName, UnitName, UnitID, ChannelNumber, ChannelName, MeterValue, Units, AnalogStateID FROM Telemetry";
            // where must not be null, since its Length is read; an empty string leaves out the
            // WHERE clause.
            if (where.Length > 0)
                {
                commandText += " WHERE " + where;
                }
            commandText += " ORDER BY UTCDateTime ASC";

            return commandText;
            }
        #endregion
        #endregion

        #endregion
        }
    #endregion class AccessDatabase //
    //*---------------------------------------------------------------------*\
    }
