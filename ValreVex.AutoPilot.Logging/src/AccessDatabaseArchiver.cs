/*
 * Moves rows older than a cutoff out of the live Access database into an archive file, which can
 * be zipped. ArchiveLiveDatabase works out the .mdb path and calls Archive. Archive copies the
 * whole live file, trims the copy down to the old rows, compacts it, then deletes those rows from
 * the live database. CopyDatabase and CompactDatabase lock a database and close its connection
 * before touching the file. Progress is reported through ProgressUpdate as a fraction rising from
 * 0.1 to 1.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using Ionic.Zip;
using System.Data.OleDb;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Used to archive the live Access database.
	/// </summary>
	public class AccessDatabaseArchiver
	{
		/// <summary>
		/// Occurs when there is progress to report to the server.
		/// </summary>
		public event EventHandler<ProgressUpdateEventArgs> ProgressUpdate;

		/// <summary>
		/// Archives the live access database.
		/// </summary>
		/// <param name="fileName">The file name: either a *.mdb or a *.zip.</param>
		/// <param name="oldestDateInLiveDatabase">The oldest date to go in the live database.</param>
		/// <returns>The number of records moved to the archive.</returns>
		public Int32 ArchiveLiveDatabase(String fileName, DateTime oldestDateInLiveDatabase)
		{
			OnProgressUpdate(new ProgressUpdateEventArgs(.1F, "Starting..."));

			String databaseFilename = fileName;
			// CompareTo is case-sensitive, so only a lowercase ".zip" extension is treated as a
			// zip. For "x.zip" the work is done on "x.mdb" in the same folder.
			if(Path.GetExtension(fileName).CompareTo(".zip") == 0)
			{
				databaseFilename = Path.ChangeExtension(fileName, ".mdb");
			}
			Int32 recordsArchived = this.Archive(databaseFilename, oldestDateInLiveDatabase);

			// When no row was moved, no zip is written and the .mdb copy is left on disk.
			if (recordsArchived != 0 && Path.GetExtension(fileName).CompareTo(".zip") == 0)
			{
				OnProgressUpdate(new ProgressUpdateEventArgs(.9F, "Zipping the archive database..."));
				// The old zip is removed first, so the saved zip holds only this archive file.
				File.Delete(fileName);
				ZipFile zip = new ZipFile(fileName);
				// An empty directory puts the .mdb at the root of the zip.
				// DisposableAccessDatabase later extracts the zip's first entry.
				zip.AddFile(databaseFilename, "");
				zip.Save();
				File.Delete(databaseFilename);
			}

			OnProgressUpdate(new ProgressUpdateEventArgs(1F, "Done."));
			return recordsArchived;
		}

		#region Private Class Methods
		/// <summary>
		/// Tables split by the cutoff. Each one needs a UTCDateTime column.
		/// </summary>
		private static readonly String[] s_tables = new String[] 
		{
			"Telemetry", 
			"StatusChanges", 
            "Events", 
            "Alarms",
            "VirtualTelemetry", 
			"VirtualStatusChanges"
		};
		#endregion

		#region Private Instance Methods

		/// <summary>
		/// Archives the current (live) database.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="oldestLiveDate">The oldest date to keep in the live database.</param>
		/// <returns>The number of records moved to the archive.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1809", Justification = "Processing intensive.")]
		[SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Database is disposed.")]
		protected Int32 Archive(String fileName, DateTime oldestLiveDate)
		{
			Int32 totalCount = 0;
			OnProgressUpdate(new ProgressUpdateEventArgs(.11F, "Copying database to archive file..."));
			// The archive starts as a full copy and is then trimmed, so the live database is not
			// changed until the copy exists.
			CopyDatabase(Logger.Instance.PrimaryDatabase, fileName);

			OnProgressUpdate(new ProgressUpdateEventArgs(.3F, "Deleting records from archive file..."));
			AccessDatabase archive = new AccessDatabase();
			archive.FileName = fileName;
			using (IDatabaseConnectionManager<OleDbConnection> connection = archive.CreateConnection())
			{
				foreach (String tableName in AccessDatabaseArchiver.s_tables)
				{
					// The format drops the time of day, so the cutoff is midnight of that date.
					// The copy keeps only rows before it, and the live delete below uses "<" on
					// the same value. Together these put each row in exactly one of the two files.
					String commandText = String.Format(
						"DELETE * FROM {0} WHERE {1} >= #{2}#", 
						tableName, 
						"UTCDateTime", 
						oldestLiveDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
					archive.ExecuteNonQuery(connection, commandText);
				}
			}

			OnProgressUpdate(new ProgressUpdateEventArgs(.4F, "Compacting archive database..."));
			CompactDatabase(archive);

			OnProgressUpdate(new ProgressUpdateEventArgs(.6F, "Deleting records from live database..."));
			using (IDatabaseConnectionManager<OleDbConnection> connection = Logger.Instance.PrimaryDatabase.CreateConnection())
			{
				foreach (String tableName in AccessDatabaseArchiver.s_tables)
				{
					String deleteCommandText = String.Format(
						"DELETE * FROM {0} WHERE {1} < #{2}#",
						tableName,
						"UTCDateTime",
						oldestLiveDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
					// The count returned is the rows removed from the live database, summed over
					// all tables.
					totalCount += Logger.Instance.PrimaryDatabase.ExecuteNonQuery(connection, deleteCommandText);
				}
			}

			// When nothing was removed, the live database is not compacted.
			if (totalCount == 0) { return totalCount; }

			OnProgressUpdate(new ProgressUpdateEventArgs(.8F, "Compacting live database..."));
			CompactDatabase(Logger.Instance.PrimaryDatabase);

			return totalCount;
		}

		#endregion

		#region Private Class Methods

		private static void CopyDatabase(AccessDatabase db, String newFilename)
		{
			try
			{
				using (IDatabaseConnectionManager<OleDbConnection> connection = db.LockDatabase())
				{
					// The connection is closed while the lock is held, so the file is not open
					// during the delete and copy.
					connection.Connection.Close();
					File.Delete(newFilename);
					File.Copy(db.FileName, newFilename);
				}
			}
			finally
			{
				// Runs even when the copy throws, so the live database does not stay locked.
				db.UnlockDatabase();
			}
		}

		private static void CompactDatabase(AccessDatabase db)
		{
			try
			{
				using (IDatabaseConnectionManager<OleDbConnection> connection = db.LockDatabase())
				{
					connection.Connection.Close();
					AccessDatabase.CompactDatabase(db.FileName);
				}
			}
			finally
			{
				db.UnlockDatabase();
			}
		}
        #endregion

        #region Private Methods

        private void OnProgressUpdate(ProgressUpdateEventArgs e)
		{
			// With no subscribers, the report is dropped.
			if (this.ProgressUpdate != null)
			{
				this.ProgressUpdate(this, e);
			}
		}
		#endregion
	}
}
