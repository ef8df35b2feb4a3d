/*
 * Typed list of TextPattern items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Text
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class TextPatternCollection : List<TextPattern>
	{
		public TextPatternCollection() : base() { }
	}
}
