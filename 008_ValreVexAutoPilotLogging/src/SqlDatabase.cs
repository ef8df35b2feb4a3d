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

        public override string ToString()
        {
            return ServerName + "\\" + DatabaseName;
        }
    }
}
