/*
 * Typed list of Heading items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Headings
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class HeadingCollection : List<Heading>
	{
		public HeadingCollection() : base() { }
	}
}
