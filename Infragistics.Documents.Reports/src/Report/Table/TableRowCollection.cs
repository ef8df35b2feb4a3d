/*
 * A plain list of rows that adds nothing to List<TableRow>.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Table
{
	class TableRowCollection : System.Collections.Generic.List<TableRow>
	{
		public TableRowCollection()
		{
		}
	}
}
