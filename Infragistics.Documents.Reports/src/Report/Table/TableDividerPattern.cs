/*
 * Describes a table divider: its Inner flag, its vertical margins and a nested cell pattern, all
 * pushed onto a divider by Apply. The cell pattern is created once and can only be changed, not
 * replaced. Margins can be replaced, but never with null.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public class TableDividerPattern
    {
        public TableDividerPattern()
        {
            this._margins = new VerticalMargins();
			this._cell = new TableCellPattern();
        }

		#region Private Properties

        private bool _inner;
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
        /// Applies this pattern to the specified divider.
        /// </summary>
        /// <param name="divider">The divider.</param>
        public void Apply( ITableDivider divider )
        {
            if( divider == null )
            {
                throw new ArgumentNullException( "divider" );
            }

            // Inner and the margins instance are set on the divider itself before any of its cells
            // are touched.
            divider.Inner = this._inner;
            divider.Margins = this._margins;

			// The cast requires the concrete TableDivider; any other ITableDivider throws
			// InvalidCastException here. Cells added later get the same cell pattern through the
			// divider's ApplyPattern.
			foreach( TableCell cell in ((TableDivider)divider).Cells )
			{
				this._cell.Apply( cell );
			}
        }

        #endregion //Public Methods
    }
}
