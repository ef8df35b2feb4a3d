/*
 * Groups the formatting for a whole table: header, footer, divider and row patterns, plus
 * table-level borders, margins, paddings and background. Apply works in a fixed order. It pushes
 * the header, footer and divider patterns into the table's matching parts first, then sets the
 * table-level values, then runs the row pattern on every row. The nested patterns are built once
 * in the constructor and exposed read-only. Margins, paddings and background are created lazily by
 * their getters.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Table
{
    public class TablePattern
    {
        public TablePattern()
        {
            this._header = new TableHeaderPattern();
            this._footer = new TableFooterPattern();
            this._divider = new TableDividerPattern();
            this._borders = new Borders();
			this._row = new TableRowPattern();
		}

        #region Private Properties

        private TableHeaderPattern _header;
        private TableFooterPattern _footer;
        private TableDividerPattern _divider;
        private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;
		private TableRowPattern _row;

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

		public TableDividerPattern Divider
        {
            get
            {
                return this._divider;
            }
		}

		public TableFooterPattern Footer
        {
            get
            {
                return this._footer;
            }
        }

		public TableHeaderPattern Header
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

		public TableRowPattern Row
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
		/// Applies this pattern to the specified table.
		/// </summary>
		/// <param name="table">The table.</param>
		public void Apply( ITable table )
		{
			if( table == null )
			{
				throw new ArgumentNullException( "table" );
			}

			// Each nested Apply throws ArgumentNullException when the table returns null for that
			// part, so the table needs a header, footer and divider before this runs.
			this._header.Apply( table.Header );
			this._footer.Apply( table.Footer );
			this._divider.Apply( table.Divider );

			table.Borders = this._borders;
			// Margins, Paddings and Background come from the fields, so any never read through
			// their getters are passed to the table as null.
			table.Margins = this._margins;
			table.Paddings = this._paddings;
			table.Background = this._background;

			// Requires the concrete Table. Each row in Rows gets the row pattern's margins and
			// cell formatting.
			foreach( TableRow row in ((Table)table).Rows )
			{
				this._row.Apply( row );
			}
		}

		#endregion //Public Methods
	}
}
