/*
 * Marks a table row as a divider. It adds an Inner flag, takes each new cell's formatting from the
 * table pattern's divider cell pattern, and reports itself to visitors as a TableDivider element.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
	class TableDivider : TableRow, ITableDivider
	{
		public TableDivider( Report report, Table table )
			: base( report, table )
		{
		}

		#region Private Properties

		private bool _inner;

		#endregion //Private Properties

		#region Public Properties

		public bool Inner
		{
			get
			{
				return this._inner;
			}
			set
			{
				this._inner = value;
			}
		}

		#endregion //Public Properties

		#region Private Methods

		/// <summary>
		/// Runs when AddCell creates a cell, before the cell joins the row; with no table pattern
		/// the cell keeps its own defaults.
		/// </summary>
		protected override void ApplyPattern( ITableCell cell )
		{
			if( this._table.Pattern != null )
			{
				this._table.Pattern.Divider.Cell.Apply( cell );
			}

		} //ApplyPattern

		#endregion //Private Methods

		#region Base Overrides

		#region Process

		public override void Process( Visitor visitor )
		{
			// Visitors see the divider, then each cell in order, then the divider's Exit.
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
				return ElementType.TableDivider;
			}
		} //Type

		#endregion //Type

		#endregion //Base Overrides
	}
}
