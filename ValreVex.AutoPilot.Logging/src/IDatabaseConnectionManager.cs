using System;
using System.Data.Common;

namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// A reference of the database connection.
  /// </summary>
  public interface IDatabaseConnectionManager : IDisposable
  {
    /// <summary>
    /// Gets the database connection.
    /// </summary>
    DbConnection Connection { get; }
  }
}
