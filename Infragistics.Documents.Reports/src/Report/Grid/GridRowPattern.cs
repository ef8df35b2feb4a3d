using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    /// <summary>
    /// The margins object is shared by reference with every row this pattern is applied to.
    /// </summary>
    public class GridRowPattern
    {
        public GridRowPattern()
        {
            this._margins = new VerticalMargins();
			this._cell = new GridCellPattern();
        }

        #region Private Properties

        private VerticalMargins _margins;
		private GridCellPattern _cell;

		#endregion //Private Properties

        #region Public Properties

		public GridCellPattern Cell
		{
			get
			{
				return this._cell;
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
        /// Applies this pattern to the specified row.
        /// </summary>
        /// <param name="row">The row.</param>
        public void Apply( IGridRow row )
        {
            if( row == null )
            {
                throw new ArgumentNullException( "row" );
            }

            row.Margins = this._margins;

			// The cast requires a GridRow. Dividers, headers and footers are GridRows too, but
			// they get their own patterns.
			foreach( GridCell cell in ((GridRow)row).Cells )
			{
				this._cell.Apply( cell );
			}
		}

		#endregion //Public Methods
	}
}
