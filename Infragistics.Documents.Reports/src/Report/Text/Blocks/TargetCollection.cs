/*
 * Typed list of Target items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class TargetCollection : List<Target>
	{
		public TargetCollection() : base() { }
	}
}
