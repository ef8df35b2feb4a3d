using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// A logging database on SQL Server. The tables must exist (the program ships their script);
    /// new columns are added by <see cref="SqlDatabaseBase{TCommand, TDataAdaptor, TParameter}.ApplyUpgrades"/>.
    /// </summary>
    public class SqlDatabase : SqlDatabaseBase<SqlCommand, SqlDataAdapter, SqlParameter>
    {
        public SqlDatabase()
        {
            DataTypeNames.Add(typeof(float), "REAL");
            DataTypeNames.Add(typeof(byte), "TINYINT");
        }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public bool UseIntegratedSecurity { get; set; }

        public override string ConnectionString
        {
            get
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = ServerName ?? "";
                builder.InitialCatalog = DatabaseName ?? "";
                builder.IntegratedSecurity = UseIntegratedSecurity;
                if (!UseIntegratedSecurity)
                {
                    builder.UserID = UserId ?? "";
                    builder.Password = Password ?? "";
                }
                return builder.ToString();
            }
        }

        public override IDatabaseConnectionManager CreateConnection()
        {
            return new SqlServerConnectionManager(ConnectionString);
        }

        protected override string CreateAlterCommand(string table, ColumnDefinition definition)
        {
            return string.Format("ALTER TABLE {0} ADD {1} {2}", table, definition.Name, definition.Type);
        }

        /// <summary>
        /// One row per time and one column per visible meter channel of the range, up to
        /// maxColumns; "" when no channel qualifies.
        /// </summary>
        public override string GetTelemetryTransform(IUnit unit, int startChannel, int endChannel, int maxColumns, string whereClause)
        {
            StringBuilder columns = new StringBuilder();
            StringBuilder channels = new StringBuilder();
            int added = 0;
            for (int i = startChannel; i <= endChannel && added < maxColumns; i++)
            {
                if (unit.MeterChannels.Contains(i) && unit.MeterChannels[i].Visible)
                {
                    columns.AppendFormat(", AVG(CASE WHEN ChannelNumber = {0} THEN MeterValue END) AS Channel_{0}", i);
                    channels.Append(added++ > 0 ? " OR" : "").Append(" ChannelNumber = " + i);
                }
            }
            if (added == 0)
            {
                return "";
            }
            return "SELECT UTCDateTime" + columns + " FROM Telemetry WHERE " + whereClause + " AND (" + channels + ") GROUP BY UTCDateTime";
        }

        public override string GetTelemetryChannels(string where, int limit)
        {
            string commandText = "SELECT TOP " + limit + " UTCDateTime, NetworkName, UnitName, UnitID, ChannelNumber, ChannelName, MeterValue, Units, AnalogStateID FROM Telemetry";
            if (where.Length > 0)
            {
                commandText += " WHERE " + where;
            }
            return commandText + " ORDER BY UTCDateTime ASC";
        }

        /// <summary>
        /// The names of the databases on the server (the Options dialog lists them); null with the
        /// server's error message when the server can't be reached.
        /// </summary>
        public static IList<string> GetDatabaseNames(string serverName, bool useIntegratedSecurity, string userId, string password, out string errorMessage)
        {
            errorMessage = null;
            SqlDatabase server = new SqlDatabase { ServerName = serverName, UseIntegratedSecurity = useIntegratedSecurity, UserId = userId, Password = password };
            try
            {
                using (SqlConnection connection = new SqlConnection(server.ConnectionString))
                {
                    connection.Open();
                    List<string> names = new List<string>();
                    foreach (DataRow row in connection.GetSchema("Databases").Rows)
                    {
                        names.Add((string)row["database_name"]);
                    }
                    return names;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Creates a database of the given name on the server; false with the server's error
        /// message when that fails.
        /// </summary>
        public static bool CreateDatabase(string databaseName, string serverName, bool useIntegratedSecurity, string userId, string password, out string errorMessage)
        {
            errorMessage = null;
            SqlDatabase server = new SqlDatabase { ServerName = serverName, UseIntegratedSecurity = useIntegratedSecurity, UserId = userId, Password = password };
            try
            {
                using (SqlConnection connection = new SqlConnection(server.ConnectionString))
                using (SqlCommand command = new SqlCommand("DECLARE @sql NVARCHAR(300) = N'CREATE DATABASE ' + QUOTENAME(@name); EXEC (@sql);", connection))
                {
                    // A database name can't be a parameter of CREATE DATABASE, so the server quotes it.
                    command.Parameters.AddWithValue("@name", databaseName);
                    connection.Open();
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override string ToString()
        {
            return ServerName + "\\" + DatabaseName;
        }
    }
}
