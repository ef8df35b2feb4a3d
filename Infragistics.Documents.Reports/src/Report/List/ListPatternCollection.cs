/*
 * A plain generic list of ListPattern items that adds no members of its own.
 */
namespace Infragistics.Documents.Reports.Report.List
{
    using System.Collections.Generic;

    internal class ListPatternCollection : List<ListPattern>
    {
    }
}
