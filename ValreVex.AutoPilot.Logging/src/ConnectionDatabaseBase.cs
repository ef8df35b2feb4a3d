using System.Data;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// A logging database reached through a connection, which can be queried as well as written.
    /// </summary>
    public abstract class ConnectionDatabaseBase : LoggingDatabaseBase
    {
        /// <summary>
        /// Opens a connection to the database; dispose it when done.
        /// </summary>
        public abstract IDatabaseConnectionManager CreateConnection();

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        public abstract DataSet CreateDataSet(IDatabaseConnectionManager connection, string commandText);

        /// <summary>
        /// The query that turns the telemetry rows of the unit's channels into one row per time,
        /// one column per channel.
        /// </summary>
        public abstract string GetTelemetryTransform(IUnit unit, int startChannel, int endChannel, int maxColumns, string whereClause);

        /// <summary>
        /// The query that lists the logged telemetry channels.
        /// </summary>
        public abstract string GetTelemetryChannels(string where, int limit);
    }
}
