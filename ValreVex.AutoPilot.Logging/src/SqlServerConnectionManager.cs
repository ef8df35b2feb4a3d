/*
 * Wraps one SqlConnection that is opened in the constructor, so Connection is ready as soon as the
 * object exists; Dispose disposes it.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Logging
{
	internal class SqlServerConnectionManager : IDatabaseConnectionManager, IDisposable
	{
		public SqlServerConnectionManager(string connectionString)
		{
			this.Connection = new SqlConnection(connectionString);
			this.Connection.Open();
		}

		public DbConnection Connection { get; private set; }
		public void Dispose()
		{
			this.Connection.Dispose();
		}
	}
}
