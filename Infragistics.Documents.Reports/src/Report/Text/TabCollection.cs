/*
 * Typed list of Tab items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Text
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class TabCollection : List<Tab>
	{
		public TabCollection() : base() { }
	}
}
