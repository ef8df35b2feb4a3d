using System.Collections.Generic;

namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// A database of records directly accessible.
  /// </summary>
  public interface IUpdatable
  {
    /// <summary>
    /// Updates a set of records.
    /// </summary>
    /// <param name="definitions">The definitions of records to search for and update.</param>
    void UpdateRecords(ICollection<IRecordUpdateDefinition> definitions);
  }
}
