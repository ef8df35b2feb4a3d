/*
 * Owns one SQLite connection per instance: the constructor opens it at once and Dispose releases
 * it. Unlike the Access manager there is no user count, so each instance must be disposed by the
 * code that created it.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Logging
    {
    #region class SqliteConnectionManager //
    /// <summary>
    /// Used to mangage a SQLite database.
    /// </summary>
    public class SqliteConnectionManager : IDatabaseConnectionManager, IDisposable
        {
        //************************************************************
        #region Constructors
        //************************************************************

        /// <summary>
        /// Creates a Sqlite connection manager.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SqliteConnectionManager(string connectionString)
            {
            // The factory is needed only to create the connection, which stays open after the
            // factory is disposed; an Open failure throws out of the constructor.
            using (SQLiteFactory factory = new SQLiteFactory())
                {
                Connection = factory.CreateConnection();
                Connection.ConnectionString = connectionString;
                Connection.Open();
                }
            }

        //************************************************************
        #endregion
        //************************************************************

        //************************************************************
        #region Properties
        //************************************************************

        /// <summary>
        /// The data base connection.
        /// </summary>
        public DbConnection Connection { get; private set; }

        //************************************************************
        #endregion
        //************************************************************

        #region IDatabaseConnection Members

        public void Dispose()
            {
            // Disposing the connection also closes it.
            if (Connection != null)
                {
                Connection.Dispose();
                }
            }
        #endregion
        }
    #endregion class SqliteConnectionManager //
    }
