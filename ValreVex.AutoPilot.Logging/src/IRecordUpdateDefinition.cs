using System.Collections.Generic;

namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// A container of information needed to update a set of records.
  /// </summary>
  public interface IRecordUpdateDefinition
  {
    /// <summary>
    /// Gets the list of fields used for searching for a specific record to update.
    /// </summary>
    IList<string> SearchFields { get; }
    /// <summary>
    /// Gets the list of values corresponding to <see cref="SearchFields"/>.
    /// </summary>
    IList<object> SearchValues { get; }
    /// <summary>
    /// Gets the list of fields to update.
    /// </summary>
    IList<string> UpdateFields { get; }
    /// <summary>
    /// Gets the new values for all fields in <see cref="UpdateFields"/>.
    /// </summary>
    IList<object> UpdateValues { get; }
    /// <summary>
    /// Gets the name of the table for which these search and update criteria
    /// apply.
    /// </summary>
    string Table { get; }
  }
}
