/*
 * Marks a table row as a header. It adds a Repeat flag, formats each new cell from the table
 * pattern's header cell pattern, and reports itself as a TableHeader element. Measuring and layout
 * come unchanged from the row it derives from.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Table
{
	class TableHeader : TableRow, ITableHeader
	{
		public TableHeader( Report report, Table table )
			: base( report, table )
		{
		}

		#region Private Properties

		private bool _repeat;

		#endregion //Private Properties

		#region Public Properties

		public bool Repeat
		{
			get
			{
				return this._repeat;
			}
			set
			{
				this._repeat = value;
			}
		}

		#endregion //Public Properties

		#region Private Methods

		/// <summary>
		/// Runs when AddCell creates a cell; with no table pattern set, the cell keeps its own
		/// defaults.
		/// </summary>
		protected override void ApplyPattern( ITableCell cell )
		{
			if( this._table.Pattern != null )
			{
				this._table.Pattern.Header.Cell.Apply( cell );
			}

		} //ApplyPattern

		#endregion //Private Methods

		#region Base Overrides

		#region Process

		public override void Process( Visitor visitor )
		{
			// Visitors see the header, then each cell in order, then the header's Exit.
			visitor.Process( this );

			foreach( TableCell cell in this._cells )
			{
				cell.Process( visitor );
			}

			visitor.Exit( this );
		}

		#endregion //Process

		#region Type

		public override ElementType Type
		{
			get
			{
				return ElementType.TableHeader;
			}
		} //Type

		#endregion //Type

		#endregion //Base Overrides
	}
}
