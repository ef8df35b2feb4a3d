using System;
using System.Data;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// Represents an object for providing a connection along with some thread safety.
    /// </summary>
    /// <typeparam name="T">Type of database connection.</typeparam>
    public interface IDatabaseConnectionManager<T> : IDisposable
        where T : IDbConnection, new()
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        T Connection { get; }
    }
}
