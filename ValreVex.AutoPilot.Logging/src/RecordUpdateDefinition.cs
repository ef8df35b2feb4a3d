using System.Collections.Generic;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// Which records of a table to update (fields equal to the search values) and what to set.
    /// </summary>
    public class RecordUpdateDefinition : IRecordUpdateDefinition
    {
        public RecordUpdateDefinition(IList<string> searchFields, IList<object> searchValues, IList<string> updateFields, IList<object> updateValues, string table)
        {
            SearchFields = searchFields;
            SearchValues = searchValues;
            UpdateFields = updateFields;
            UpdateValues = updateValues;
            Table = table;
        }

        public IList<string> SearchFields { get; private set; }
        public IList<object> SearchValues { get; private set; }
        public IList<string> UpdateFields { get; private set; }
        public IList<object> UpdateValues { get; private set; }
        public string Table { get; private set; }
    }
}
