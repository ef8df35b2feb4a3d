/*
 * Typed list of TreePattern items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Tree
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class TreePatternCollection : List<TreePattern>
	{
		public TreePatternCollection() : base() { }
	}
}
