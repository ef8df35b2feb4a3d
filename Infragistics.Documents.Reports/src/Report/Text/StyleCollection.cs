/*
 * Typed list of Style items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Text
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class StyleCollection : List<Style>
	{
		public StyleCollection() : base() { }
	}
}
