/*
 * Creates configured database objects for the logger: a SQLite database at the user log file path,
 * a SQL Server database from saved settings, and a text database pointed at the user log and
 * archive folders.
 */
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Logging
    {
    #region static class DatabaseFactory //
    /// <summary>
    /// Declares methods used to open AutoPilot databases.
    /// </summary>
    public static class DatabaseFactory
        {
        //************************************************************
        #region Public Methods 
        //************************************************************ 

        /// <summary>
        /// Creates a database objects that implements IDatabase.
        /// </summary>
        /// <returns>An object that implements IDatabase.</returns>
        public static SqliteDatabase CreateSqliteDatabase() {
            // Each call returns a new object for the same file path.
            return new SqliteDatabase(APPaths.UserFiles[AutoPilotUserFile.LogFile]);
            }

        public static SqlDatabase CreateSqlDatabase(SqlDatabaseSettings settings)
            {
            SqlDatabase database = new SqlDatabase();
            database.ServerName = settings.ServerName;
            database.DatabaseName = settings.DatabaseName;
            database.UseIntegratedSecurity = settings.UseIntegratedSecurity;
            // With integrated security, the user name and password from settings are not copied,
            // so the database keeps its default UserId and Password.
            if (!settings.UseIntegratedSecurity)
                {
                database.UserId = settings.UserName;
                database.Password = settings.Password;
                }
            return database;
            }

        public static TextDatabase CreateTextDatabase()
            {
            TextDatabase database = new TextDatabase();
            database.Folder = APPaths.UserFolders[Framework.AutoPilotUserFolder.LogDatabase];
            database.ArchiveFolder = APPaths.UserFolders[Framework.AutoPilotUserFolder.Archive];
            return database;
            }
        //************************************************************ 
        #endregion
        //************************************************************
        }
    #endregion
    //*---------------------------------------------------------------------*\
    }
