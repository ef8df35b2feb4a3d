using System;
using System.Data.Common;

using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// An item that can be logged.
  /// </summary>
  public interface ILogItem : IComparable<ILogItem>
  {
    /// <summary>
    /// Gets the ID of the site to which the log belongs.
    /// </summary>
    int SiteId { get; }
    /// <summary>
    /// Gets the timestamp of the log.
    /// </summary>
    DateTime Timestamp { get; }
    /// <summary>
    /// Gets the unit to which the log belongs.
    /// </summary>
    IUnit Unit { get; }
    /// <summary>
    /// Returns a human-readable string describing the log item.
    /// </summary>
    /// <returns>A string describing the log item in human readable form.</returns>
    string ToLogString();
    /// <summary>
    /// Returns a CSV string describing the contents of the object.
    /// </summary>
    /// <returns>A CSV line whose fields correspond to the fields defined
    /// by the <see cref="ILogItem.FieldList"/> property.</returns>
    string ToCsvString();
    /// <summary>
    /// Gets the name of the table to which this log item belongs.
    /// </summary>
    string TableName { get; }
    /// <summary>
    /// Gets the list of fields to be used when creating an SQL command.
    /// </summary>
    string FieldList { get; }
    /// <summary>
    /// Gets the list of parameters to be used when creating an SQL command.
    /// </summary>
    /// <remarks>
    /// These must match the appropriate placeholders in <see cref="FieldList"/>.
    /// </remarks>
    string ParameterList { get; }
    /// <summary>
    /// Creates an SQL command to be used when inserting a log item.
    /// </summary>
    /// <typeparam name="TCommand">The type of DbCommand to create.</typeparam>
    /// <typeparam name="TParameter">The type of DbParameter to create.</typeparam>
    /// <returns>A DbCommand whose parameters and values are set to correspond
    /// to the values of this log item for the appropriate provider command type.</returns>
    TCommand CreateInsertCommand<TCommand, TParameter>()
      where TCommand : DbCommand, new()
      where TParameter : DbParameter, new();
    /// <summary>
    /// Creates an SQL command to be used when inserting a log item.
    /// </summary>
    /// <param name="conn">The connection to use for determining the command type.</param>
    /// <returns>A DbCommand whose parameters and values are set to correspond
    /// to the values of this log item for the appropriate provider command type.</returns>
    DbCommand CreateInsertCommand(DbConnection conn);
  }
}
