/*
 * Opens a ConnectionDatabaseBase for reporting from one of three sources chosen by
 * ReportDatabaseSelect: the logger's live primary database, an archive file, or a SQL Server
 * database. A .db archive opens as SQLite and a .mdb archive opens as Access. For a .zip archive,
 * the first entry is extracted to the temp directory and opened according to that entry's
 * extension. Dispose deletes only that extracted temp file and clears Database; it does nothing in
 * the other cases.
 */
using System;
using System.Data.SQLite;
using Ionic.Zip;
using System.IO;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Logging
{
	public class DisposableSqliteDatabase : IDisposable
	{
		#region PUBLIC Properties

		public ConnectionDatabaseBase Database { get; private set; }

		#endregion PUBLIC Properties

		#region PUBLIC Methods
		public DisposableSqliteDatabase(ReportDatabaseSelect Select, String Filename, string SqlServerAddress, string SqlServerDatabase)
		{
			switch(Select) {
				case ReportDatabaseSelect.Live:
					// Live reuses the logger's shared primary database and turns cleanup off, so
					// Dispose leaves it alone.
					this.Database = Logger.Instance.PrimaryDatabase;
                    m_CleanUpTempFiles = false;
					break;

				case ReportDatabaseSelect.Archive:
					SqliteDatabase tmpDB = null;
					AccessDatabase tmpADB = null;
					// Extensions are compared case-sensitively, so a name ending in ".ZIP" matches
					// none of the three checks, and Database ends up null.
					if(Path.GetExtension(Filename).CompareTo(".zip") == 0)
					{
						m_CleanUpTempFiles = true;
						using (ZipFile zip = ZipFile.Read(Filename))
						{
							//Get the temp directory
							string workDirectory = Path.GetTempPath();

							//Extract the archived db to the temp directory
							ZipEntry archiveFile = zip[0];

							// Only the first entry of the zip is used, and any file of the same
							// name already in the temp directory is overwritten.
							archiveFile.Extract(workDirectory, ExtractExistingFileAction.OverwriteSilently);

							if(Path.GetExtension(archiveFile.FileName).CompareTo(".db") == 0)
							{
								tmpDB = new SqliteDatabase(workDirectory + Path.GetFileName(archiveFile.FileName));
							}
							else if (Path.GetExtension(archiveFile.FileName).CompareTo(".mdb") == 0)
							{
								tmpADB = new AccessDatabase(workDirectory + Path.GetFileName(archiveFile.FileName));
							}

							// The path is recorded even when the entry is neither .db nor .mdb, so
							// Dispose still removes the extracted file.
							m_Filename = workDirectory + Path.GetFileName(archiveFile.FileName);
						}
					}
					if (Path.GetExtension(Filename).CompareTo(".db") == 0)
					{
						tmpDB = new SqliteDatabase(Filename);
						m_CleanUpTempFiles = false;
					}
					if (Path.GetExtension(Filename).CompareTo(".mdb") == 0)
					{
						tmpADB = new AccessDatabase(Filename);
						m_CleanUpTempFiles = false;
					}
					// The SQLite database is preferred; otherwise the Access one is used, which is
					// null when no extension matched.
					this.Database = (tmpDB == null) ? (ConnectionDatabaseBase)tmpADB : tmpDB;
					break;

				case ReportDatabaseSelect.SQL:
                    // The SQL case builds settings from the server address and database name and
                    // leaves creation of the connection to DatabaseFactory.
                    SqlDatabaseSettings mssqlSettings = new SqlDatabaseSettings(SqlServerAddress, SqlServerDatabase, true, "", "");
                    this.Database = DatabaseFactory.CreateSqlDatabase(mssqlSettings);
                    break;
			}

		}
		#endregion PUBLIC Methods

		#region INTERNAL Methods
		public void Dispose()
		{
			// Only the extracted copy from a zip is deleted; the source archive and any .db or
			// .mdb file opened in place are kept.
			if (m_CleanUpTempFiles)
			{
				Database = null;
				File.Delete(m_Filename);
			}
		}
		#endregion INTERNAL Methods

		#region PRIVATE Fields
		private bool m_CleanUpTempFiles;
		private String m_Filename;
		#endregion PRIVATE Fields

	}
}
