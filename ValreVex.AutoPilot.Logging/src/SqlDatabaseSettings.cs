/*
 * Holds the connection details for a SQL database: server, database name, whether integrated
 * security is used, and a user name and password, all set at once by the constructor.
 */
namespace ValreVex.AutoPilot.Logging
{
	public class SqlDatabaseSettings
	{
		public string ServerName
		{
			get;
			set;
		}

		public string DatabaseName
		{
			get;
			set;
		}

		public bool UseIntegratedSecurity
		{
			get;
			set;
		}

		public string UserName
		{
			get;
			set;
		}

		/// <summary>
		/// Internal, so only code in this assembly can read or set the password; public callers can
		/// supply it only through the constructor.
		/// </summary>
		internal string Password
		{
			get;
			set;
		}


		public SqlDatabaseSettings(string serverName, string databaseName, bool useIntegratedSecurity, string userName, string password)
		{
			this.ServerName = serverName;
			this.DatabaseName = databaseName;
			this.UseIntegratedSecurity = useIntegratedSecurity;
			this.UserName = userName;
			this.Password = password;
		}
	}
}
