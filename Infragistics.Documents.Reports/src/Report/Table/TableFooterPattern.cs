/*
 * Describes a table footer: its Repeat flag, its vertical margins and the formatting of its cells.
 * Apply copies the flag and the margins instance onto a footer, then runs the nested cell pattern
 * on every existing cell. The cell pattern is fixed at construction. Margins may be replaced, but
 * not with null.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public class TableFooterPattern
    {
        public TableFooterPattern()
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
		/// Applies this pattern to the specified footer.
		/// </summary>
		/// <param name="footer">The footer.</param>
		public void Apply( ITableFooter footer )
        {
            if( footer == null )
            {
                throw new ArgumentNullException( "footer" );
			}

            // Repeat and the margins go onto the footer itself; the pattern's margins instance is
            // handed over as is.
            footer.Repeat = this._repeat;
            footer.Margins = this._margins;
		
			// The cast requires the concrete TableFooter; another ITableFooter implementation
			// throws InvalidCastException.
			foreach( TableCell cell in ((TableFooter)footer).Cells )
			{
				this._cell.Apply( cell );
			}
		}

        #endregion //Public Methods
    }
}
