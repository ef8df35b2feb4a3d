/*
 * A plain list of table cells with no members beyond List.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	internal class QuickTableCellCollection : List<QuickTableCell>
	{
		#region Initialization

		public QuickTableCellCollection() : base()
		{
		}

		#endregion
	}
}
