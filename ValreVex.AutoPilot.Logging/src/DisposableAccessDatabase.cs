using System;
using System.Data.OleDb;
using Ionic.Zip;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// A helper class to disposable temporarily access an access database, extracting it if it is zipped.
	/// </summary>
	public class DisposableAccessDatabase : IDisposable
	{
		/// <summary>
		/// Holds a value that indicates whether or not the temp files created are to be cleaned up
		/// when the object is disposed.
		/// </summary>
		private Boolean m_CleanUpTempFiles;

		/// <summary>
		/// Initializes a new instance of the <see cref="DisposableAccessDatabase"/> class.
		/// </summary>
		/// <param name="Select">If set to <c>Live</c> then use the live database and ignore
		/// the filename.</param>
		/// <param name="Filename">The filename of the database to uncompress or use.</param>
		public DisposableAccessDatabase(ReportDatabaseSelect Select, String Filename)
		{
			// Determine if we're using the live database or not.
			switch(Select)
			{
				// Any unknown value falls through to the live database.
				default:
				case ReportDatabaseSelect.Live:
					// If the live database is to be used, simply get a reference to the
					// primary database.
					Database = Logger.Instance.PrimaryDatabase;

					// We're are not creating temp files so we don't need to clean up.
					m_CleanUpTempFiles = false;
					break;
				// When a zip is given, its first entry is extracted to the user temp directory and
				// opened from there. The extracted copy is deleted on Dispose.
				case ReportDatabaseSelect.Archive:
					// Create an access database in preparation for reading from it.
					AccessDatabase data = new AccessDatabase();

					// Determine if the extension of the archive database file indicates a zip
					// container archive.
					if (System.IO.Path.GetExtension(Filename).CompareTo(".zip") == 0)
					{
						// We must clean up the temporary files after they are not needed anymore.
						m_CleanUpTempFiles = true;

						// Open the zip archive.
						using (ZipFile zip = ZipFile.Read(Filename))
						{
							// Determine the temp directory to use.
							String filePath = System.IO.Path.GetTempPath();

							// Extract the database file from the archive.
							zip[0].Extract(filePath, ExtractExistingFileAction.OverwriteSilently);

							// Set the database file as the file name to open.
							data.FileName = filePath + System.IO.Path.GetFileName(zip[0].FileName);
						}
					}
					else
					{
						// This is not a temporary file.
						m_CleanUpTempFiles = false;

						// Set the filename to the supplied filename.
						data.FileName = Filename;
					}

					// Use this newly created database.
					Database = data;
					break;
			}
		}

		/// <summary>
		/// Gets the Database for the specified ReportDatabaseSelect value and filename.
		/// </summary>
		/// <value>The database.</value>
		public AccessDatabase Database
		{
			get;
			private set;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// If we're cleaning up temporary files.
			if (m_CleanUpTempFiles)
			{
				// The path is captured before Database is set to null, so the delete in finally
				// still knows which file to remove.
				String TempFile = Database.FileName;

				// Make sure to always delete the file, regardless of our success in closing the database.
                try
                {
                    // Lock the database so the file can be deleted.
                    using (IDatabaseConnectionManager<OleDbConnection> connection = Database.LockDatabase())
                    {
                        // The connection is closed while the lock is held so that the file can be
                        // deleted afterwards.
                        connection.Connection.Close();
                        Database = null;
                    }
                }
                finally
                {
                    // Delete the file.
                    System.IO.File.Delete(TempFile);
                }
			}
		}
	}
}
