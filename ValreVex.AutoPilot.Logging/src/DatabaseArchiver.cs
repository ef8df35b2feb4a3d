/*
 * Splits the live SQLite log by date: rows older than a cut-off date move to an archive file and
 * are removed from the live database. Archive first copies the primary database file and deletes
 * the newer rows from the copy. It then deletes the older rows from the live database table by
 * table in batches, and finally runs VACUUM on the live file. ArchiveLiveDatabase wraps this step
 * and can pack the archive into a zip. Both report progress through the ProgressUpdate event, with
 * PercentDone values from 0.1 to 1.
 */
using System;
using ValreVex.AutoPilot.Framework;
using System.IO;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Ionic.Zip;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.ApplicationEvents;
using System.Globalization;
using ValreVex.AutoPilot.Charts;

namespace ValreVex.AutoPilot.Logging
    {
    //************************************************************
    #region class DatabaseArchiver //
    /// <summary>
    /// Provides functions required to manage database archive files.
    /// </summary>
    public class DatabaseArchiver
        {
        //************************************************************
        #region Events
        //************************************************************

        public event EventHandler<ProgressUpdateEventArgs> ProgressUpdate;

        //************************************************************
        #endregion
        //************************************************************

        //************************************************************
        #region Constructors
        //************************************************************

        //************************************************************
        #endregion
        //************************************************************

        //************************************************************
        #region Public Methods 
        //************************************************************
        public int ArchiveLiveDatabase(string fileName, DateTime oldestDateInLiveDatabase)
            {
            OnProgressUpdate(new ProgressUpdateEventArgs(.1f, "Starting..."));
            string dbFileName = fileName;
            // Only an extension that compares equal to .zip triggers zipping; the database is
            // first written beside it with a .db extension. Example: Archive.zip is built from
            // Archive.db.
            if (Path.GetExtension(fileName).CompareTo(".zip") == 0)
                {
                dbFileName = Path.ChangeExtension(fileName, DataBaseExtension);
                }

            int numRowsDeleted = Archive(dbFileName, oldestDateInLiveDatabase);

            // When no live rows were deleted, the zip step is skipped and the archive stays as the
            // uncompressed database file.
            if (numRowsDeleted != 0)
                {
                if (Path.GetExtension(fileName).CompareTo(".zip") == 0)
                    {
                    OnProgressUpdate(new ProgressUpdateEventArgs(.9f, "Zipping the archive database..."));
                    // Any existing zip is replaced. The .db file is stored at the zip root, Zip64
                    // is used only when sizes require it, and the .db file is removed once the zip
                    // is saved.
                    File.Delete(fileName);
                    ZipFile zip = new ZipFile(fileName);
                    zip.UseZip64WhenSaving = Ionic.Zip.Zip64Option.AsNecessary;
                    zip.AddFile(dbFileName, "");
                    zip.Save();
                    File.Delete(dbFileName);
                    }
                }
            OnProgressUpdate(new ProgressUpdateEventArgs(1, "Done."));
            // Returns the number of rows removed from the live database, not the number removed
            // from the archive copy.
            return numRowsDeleted;
            }

        //************************************************************
        #endregion
        //************************************************************

        //************************************************************
        #region Protected Methods 
        //************************************************************

        protected int Archive(string fileName, DateTime oldestLiveDate)
            {
            // Counts only deletions from the live database.
            int rowsDeleted = 0;

            //---------------------------------------------
            // HANDLE THE SQLITE DATABASE
            //--------------------------------------------

            // Copy the database
            OnProgressUpdate(new ProgressUpdateEventArgs(.11f, "Copying database to archive file..."));
            // The archive starts as a full copy; if the copy fails, the exception propagates and
            // the live database is not touched.
            CopyDatabase(Logger.Instance.PrimaryDatabase, fileName);

            // Remove oldest items from archive
            OnProgressUpdate(new ProgressUpdateEventArgs(.3f, "Deleting records from archive file..."));
            SqliteDatabase newDatabase = new SqliteDatabase(fileName);
            {
            using (IDatabaseConnectionManager connection = newDatabase.CreateConnection())
                {
                foreach (string table in s_tables)
                    {
                    try
                        {
                        bool deletingRecords = true;
                        int totalRowsDeleted = 0;
                        // Rows are deleted in batches of NumberOfRowsToDeletePerLoop through a
                        // rowid subquery; the archive keeps rows older than the cut-off, so rows
                        // on or after it are removed from the copy.
                        const string deleteCommandFormatText = @"DELETE FROM {0} WHERE rowid IN (SELECT rowid FROM {0} WHERE {1} >= '{2}' LIMIT {3})";
                        string deleteCommandText = string.Format(deleteCommandFormatText, table, "UTCDateTime",
                            oldestLiveDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), NumberOfRowsToDeletePerLoop);
                        while (deletingRecords)
                            {
                            int rowsDeletedFromTable = newDatabase.ExecuteNonQuery(connection, deleteCommandText);
                            // A short batch means no matching rows are left. Example: 250 matching
                            // rows are deleted as 100, 100 and 50, then the loop stops; exactly
                            // 200 rows need a third batch that deletes 0.
                            if (rowsDeletedFromTable < NumberOfRowsToDeletePerLoop) deletingRecords = false;
                            totalRowsDeleted += rowsDeletedFromTable;
                            OnProgressUpdate(new ProgressUpdateEventArgs(.3f, "Deleting records from " + table + "... " + totalRowsDeleted));
                            }
                        }
                    catch (Exception ex)
                        {
                        // A failure on one table is logged and the loop moves on to the next
                        // table, so the archive may keep newer rows for that table.
                        ApplicationLog.WriteEntry(ex);
                        }
                    }
                }
            }

            //---------------------------------------------
            // HANDLE THE LIVE DATABASE
            //--------------------------------------------
            using (IDatabaseConnectionManager liveConnection = Logger.Instance.PrimaryDatabase.CreateConnection()) {
                foreach (string table in s_tables)
                    {
                        {
                        // Remove archived items from live database
                        OnProgressUpdate(new ProgressUpdateEventArgs(.3f, string.Format("Deleting records from live database ... {0} (calculating number of rows)", table)));
                        // The count only feeds the progress text; it does not limit the deletes.
                        const string countCommandFormatText = @"SELECT Count(*) FROM {0} WHERE {1} < '{2}'";
                        string countCommandText = string.Format(countCommandFormatText, table, "UTCDateTime", oldestLiveDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                        long TotalNumberOfRowsToBeDeleted;
                        using (System.Data.DataSet countDataset = Logger.Instance.PrimaryDatabase.CreateDataSet(countCommandText))
                            {
                            // The cast assumes the provider returns COUNT(*) as a 64-bit integer.
                            TotalNumberOfRowsToBeDeleted = (long)countDataset.Tables[0].Rows[0][0];
                            }
                        // Each table's batched deletes are committed together; if an exception
                        // leaves the block before Commit, disposing the transaction rolls that
                        // table back, while tables processed earlier stay committed.
                        using (DbTransaction tranaction = liveConnection.Connection.BeginTransaction())
                            {
                            bool deletingRecords = true;
                            int totalRowsDeleted = 0;
                            // Uses the opposite comparison to the archive pass (< instead of >=)
                            // with the same formatted date, so the rows removed here are the ones
                            // the archive copy kept.
                            const string deleteCommandFormatText = @"DELETE FROM {0} WHERE rowid IN (SELECT rowid FROM {0} WHERE {1} < '{2}' LIMIT {3})";
                            string deleteCommandText = string.Format(deleteCommandFormatText, table, "UTCDateTime", 
                                oldestLiveDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), NumberOfRowsToDeletePerLoop);
                            while (deletingRecords)
                                {
                                int rowsDeletedFromTable = Logger.Instance.PrimaryDatabase.ExecuteNonQuery(liveConnection, deleteCommandText);
                                rowsDeleted += rowsDeletedFromTable;
                                if (rowsDeletedFromTable < NumberOfRowsToDeletePerLoop) deletingRecords = false;
                                totalRowsDeleted += rowsDeletedFromTable;
                                OnProgressUpdate(new ProgressUpdateEventArgs(.3f, 
                                    string.Format("Deleting records from live database ... {2}: {0} of {1}", totalRowsDeleted, TotalNumberOfRowsToBeDeleted, table)));
                                }
                            tranaction.Commit();
                            }
                        }
                    }
                }

            // Compact the live database
            OnProgressUpdate(new ProgressUpdateEventArgs(.3f, "Compacting the live database..."));
            using (IDatabaseConnectionManager connection = Logger.Instance.PrimaryDatabase.CreateConnection())
                {
                // VACUUM rebuilds the SQLite file so that the space freed by the deletes is given
                // back.
                Logger.Instance.PrimaryDatabase.ExecuteNonQuery(connection, "VACUUM");
                }

            if (rowsDeleted == 0) return rowsDeleted;

            OnProgressUpdate(new ProgressUpdateEventArgs(.8f, "Compacting live database..."));

            return rowsDeleted;
            }

        /// <summary>
        /// Any failure in the delete or copy is logged and rethrown, so the archive steps that
        /// follow, including the delete from the live database, do not run.
        /// </summary>
        private static void CopyDatabase(SqliteDatabase db, string newFilename)
            {
            try
                {
                // Delete target file if it exists.
                File.Delete(newFilename);

                // copy the file
                File.Copy(db.FileName, newFilename);
                }
            catch (Exception ex)
                {
                ApplicationLog.WriteEntry(ex);
                throw;
                }
            }

        private static void CompactDatabase(SqliteDatabase db)
            {
            // compact the database
            db.CompactDatabase();
            }

        private void OnProgressUpdate(ProgressUpdateEventArgs e)
            {
            // With no subscribers, no event is raised.
            if (ProgressUpdate != null)
                {
                ProgressUpdate(this, e);
                }
            }
        //************************************************************
        #endregion  
        //************************************************************

        private const string DataBaseExtension = ".db";

        /// <summary>
        /// Batch size for each DELETE; a delete loop ends when a batch removes fewer rows than
        /// this.
        /// </summary>
        private const int NumberOfRowsToDeletePerLoop = 100;

        /// <summary>
        /// Tables processed, in this order, in both the archive copy and the live database.
        /// </summary>
        private static string[] s_tables = new string[] {"Telemetry", "StatusChanges", "Events", "Alarms", "VirtualTelemetry", "VirtualStatusChanges"};   
        }
    #endregion class DatabaseArchiver //
    //************************************************************

    //************************************************************
    #region class ProgressUpdateEventArgs //
    /// <summary>
    /// Event arguments for ProgressUpdate events.
    /// </summary>
    public class ProgressUpdateEventArgs : EventArgs
        {
        //************************************************************
        #region Properties
        //************************************************************

        public float PercentDone { get; protected set; }
        public string SubitemDescription { get; protected set; }

        //************************************************************
        #endregion
        //************************************************************

        //************************************************************
        #region Constructors
        //************************************************************

        public ProgressUpdateEventArgs(float PercentDone, string SubitemDescription)
            {
            // PercentDone is a fraction from 0 to 1 as DatabaseArchiver uses it, not a value from
            // 0 to 100.
            this.PercentDone = PercentDone;
            this.SubitemDescription = SubitemDescription;
            }

        //************************************************************
        #endregion
        //************************************************************
        }
    #endregion class ProgressUpdateEventArgs //
    //************************************************************
    }
