/*
 * Reference-counts one shared OLE DB connection. AddUser raises the count and opens a new
 * connection when it goes from 0 to 1. Dispose lowers the count and disposes the connection when
 * it returns to 0. Both run under the same lock, so the count and Connection change together.
 * AccessDatabase hands this same instance to every caller of CreateConnection and LockDatabase, so
 * each caller must pair its AddUser with exactly one Dispose.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using ValreVex.Core.ApplicationEvents;
using System.Diagnostics;

namespace ValreVex.AutoPilot.Logging
    {
    #region class AccessConnectionManager //
    /// <summary>
    /// Used to mangage a MS Access database.
    /// </summary>
    public class AccessConnectionManager : IDatabaseConnectionManager, IDisposable
        {
        //************************************************************
        #region Constructors 
        //************************************************************ 

        public AccessConnectionManager(string connectionString)
            {
            m_connectionString = connectionString;
            }

        //************************************************************ 
        #endregion
        //************************************************************ 

        //************************************************************
        #region Properties

        /// <summary>
        /// The data base connection.
        /// </summary>
        public DbConnection Connection {get; private set;}
        /// <summary>
        /// Read without taking the lock; AccessDatabase.LockDatabase polls it until its own user is
        /// the only one left.
        /// </summary>
        public int UserCount {
            get
                {
                return m_userCount;
                }
            }

        #endregion

        //************************************************************
        #region Private/Protected Members 
        //************************************************************

        int m_userCount = 0;

        // For sychronizing connections 
        object m_lock = new object();

        string m_connectionString;

        //************************************************************
        #endregion
        //************************************************************
 
        #region IDatabaseConnection Members

        /// <summary>
        /// Adds a user to the database and and opens the database if necessary.
        /// </summary>
        public void AddUser() {
            lock (m_lock)
                {
                // Only the first user opens a connection; later users share the one already open.
                if (++m_userCount == 1)
                    {
                    Connection = new OleDbConnection(m_connectionString);
                    try
                        {
                        Connection.Open();
                        }
                    catch
                        {
                        // On an open failure the count is rolled back, so the next AddUser tries a
                        // fresh connection, and the exception is rethrown to the caller.
                        m_userCount--;
                        Connection.Dispose();
                        Connection = null;
                        throw;
                        }
                    }
                }
            }

        #endregion

        #region IDisposable Members

        public void Dispose() {
            lock (m_lock)
                {
                // Example: three AddUser calls followed by three Dispose calls take the count to
                // 2, 1 and 0, and only the third call disposes the connection; a later AddUser
                // builds a new one.
                if (--m_userCount == 0) 
                    {
                    try
                        {
                        Connection.Dispose();
                        }
                    catch (Exception ex)
                        {
                        // A failure while disposing is logged as a warning and not rethrown, so
                        // releasing a user does not throw.
                        ApplicationLog.WriteEntry(EventLogEntryType.Warning, ex, "Error disposing database connection.");
                        }
                    }
                }
            }

        #endregion
        }
    #endregion class AccessConnectionManager //
    }
