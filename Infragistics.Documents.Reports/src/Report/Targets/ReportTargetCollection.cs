/*
 * Typed list of ReportTarget items; behaviour comes entirely from List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Targets
{
    using System.Collections.Generic;

    /// <exclude/>
	internal class ReportTargetCollection : List<ReportTarget>
	{
		public ReportTargetCollection() : base() { }
	}
}
