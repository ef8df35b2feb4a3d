using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    /// <summary>
    /// The top-level grid style, grouping the header, footer, divider and row patterns with the
    /// grid's own frame.
    /// </summary>
    public class GridPattern
    {
        public GridPattern()
        {
            this._header = new GridHeaderPattern();
            this._footer = new GridFooterPattern();
            this._divider = new GridDividerPattern();
            this._borders = new Borders();
			this._row = new GridRowPattern();
			this._column = new GridColumnPattern();
		}

        #region Private Properties

        private GridHeaderPattern _header;
        private GridFooterPattern _footer;
        private GridDividerPattern _divider;
        private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;
		private GridRowPattern _row;
		private GridColumnPattern _column;

		#endregion //Private Properties

		#region Public Properties

		public Background Background
		{
			get
			{
				if( this._background == null )
				{
					this._background = new Background();
				}
				return this._background;
			}
			set
			{
				this._background = value;
			}
		}

		public Borders Borders
        {
            get
            {
                return this._borders;
            }
            set
            {
                if( value == null )
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    this._borders = value;
                }
            }
        }

		public GridDividerPattern Divider
        {
            get
            {
                return this._divider;
            }
		}

		public GridFooterPattern Footer
        {
            get
            {
                return this._footer;
            }
        }

		public GridHeaderPattern Header
        {
            get
            {
                return this._header;
            }
        }

		public Paddings Paddings
		{
			get
			{
				if( this._paddings == null )
				{
					this._paddings = new Paddings();
				}
				return this._paddings;
			}
			set
			{
				this._paddings = value;
			}
		}

		public GridColumnPattern Column
		{
			get
			{
				return this._column;
			}
		}
		public GridRowPattern Row
		{
			get
			{
				return this._row;
			}
		}

		public Margins Margins
		{
			get
			{
				if( this._margins == null )
				{
					this._margins = new Margins();
				}
				return this._margins;
			}
			set
			{
				this._margins = value;
			}
		}

		#endregion //Public Properties

		#region Public Methods

		/// <summary>
		/// Applies this pattern to the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		public void Apply( IGrid grid )
		{
			if( grid == null )
			{
				throw new ArgumentNullException( "grid" );
			}

			// Header, footer and divider are styled before the body rows. Each of these grid
			// members must be non-null, or its Apply throws.
			this._header.Apply( grid.Header );
			this._footer.Apply( grid.Footer );
			this._divider.Apply( grid.Divider );

			grid.Borders = this._borders;
			// Margins, paddings and background are read from the fields, not the lazy getters, so
			// they are passed as null when never accessed.
			grid.Margins = this._margins;
			grid.Paddings = this._paddings;
			grid.Background = this._background;

			// Only columns and rows present at this point are styled.
			foreach( GridColumn column in ((Grid)grid).Columns )
			{
				this._column.Apply( column );
			}

			foreach( GridRow row in ((Grid)grid).Rows )
			{
				this._row.Apply( row );
			}
		}

		#endregion //Public Methods
	}
}
