/*
 * Describes a table header: whether it repeats, its vertical margins and the formatting of its
 * cells. Apply copies Repeat and the margins instance onto a header, then applies the nested cell
 * pattern to every existing cell. The cell pattern is created once and cannot be replaced, only
 * changed. Margins can be replaced, but not with null.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public class TableHeaderPattern
    {
        public TableHeaderPattern()
        {
            this._margins = new VerticalMargins();
			this._cell = new TableCellPattern();
        }

        #region Private Properties

		private bool _repeat;
		private VerticalMargins _margins;
		private TableCellPattern _cell;

        #endregion //Private Properties

        #region Public Properties

		public TableCellPattern Cell
		{
			get
			{
				return this._cell;
			}
		}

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

        public VerticalMargins Margins
		{
			get
			{
				return this._margins;
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				else
				{
					this._margins = value;
				}
			}
		}

        #endregion //Public Properties

        #region Public Methods

		/// <summary>
        /// Applies this pattern to the specified header.
        /// </summary>
        /// <param name="header">The header.</param>
 		public void Apply( ITableHeader header )
        {
            if( header == null )
            {
                throw new ArgumentNullException( "header" );
            }

            // The header receives the pattern's own margins instance; no copy is made here.
            header.Repeat = this._repeat;
            header.Margins = this._margins;

			// The cast requires the concrete TableHeader; any other ITableHeader throws
			// InvalidCastException here.
			foreach( TableCell cell in ((TableHeader)header).Cells )
			{
				this._cell.Apply( cell );
			}
		}

		#endregion //Public Methods
	}
}
