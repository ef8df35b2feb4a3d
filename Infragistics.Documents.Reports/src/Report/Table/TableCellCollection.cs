/*
 * A plain list of TableCell that adds no behavior of its own.
 */
using System.Collections.Generic;




namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TableCellCollection : List<TableCell>
	{


		#region Constructors

		public TableCellCollection()
			: base()
		{
		}

		#endregion Constructors
	}
}
