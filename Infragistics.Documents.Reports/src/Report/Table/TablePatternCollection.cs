/*
 * Typed list of TablePattern items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Table
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class TablePatternCollection : List<TablePattern>
	{
		public TablePatternCollection() : base() { }
	}
}
