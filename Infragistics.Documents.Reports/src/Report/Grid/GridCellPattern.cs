using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    /// <summary>
    /// A reusable cell style that copies its values onto each cell it is applied to.
    /// </summary>
    public class GridCellPattern
    {
        public GridCellPattern()
        {
            this._alignment = new ContentAlignment();
            this._borders = new Borders();
            this._margins = new HorizontalMargins();
        }

		#region Private Properties

		private ContentAlignment _alignment;
		private Borders _borders;
		private HorizontalMargins _margins;
		private Paddings _paddings;
		private Background _background;
		
		#endregion //Private Properties

		#region Public Properties

		public ContentAlignment Alignment
		{
			get
			{
				return this._alignment;
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				else
				{
					this._alignment = value;
				}
			}
		}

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

		/// <summary>
		/// The getter creates an empty instance on demand, but Apply reads the field, so a cell
		/// receives null when this was never touched.
		/// </summary>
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

		public HorizontalMargins Margins
		{
			get
			{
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
        /// Applies this pattern to the specified cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public void Apply( IGridCell cell )
        {
            if( cell == null )
            {
                throw new ArgumentNullException( "cell" );
            }

            // The same object instances are assigned to every cell, so later changing one pattern
            // object affects all cells styled from it.
            cell.Alignment = this._alignment;
            cell.Borders = this._borders;
			cell.Margins = this._margins;
			cell.Paddings = this._paddings;
			cell.Background = this._background;

		}

		#endregion //Public Methods
	}
}
