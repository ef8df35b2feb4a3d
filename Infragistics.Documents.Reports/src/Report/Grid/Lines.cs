/*
 * Two grid row variants that reuse the row layout unchanged. A divider styles its new cells from
 * the divider part of the grid pattern and carries an Inner flag; a footer carries a Repeat flag.
 * Each reports its own element type and walks a visitor over its cells.
 */
#region Using

using System;

#endregion

namespace Infragistics.Documents.Reports.Report.Grid
{
    #region Class GridDivider

    internal class GridDivider : GridRow, IGridDivider
    {
        #region Member Variables

        private bool _inner;

        #endregion

        #region Constructor

        public GridDivider(Report report, Grid grid)
            : base(report, grid)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Divider cells take the pattern's divider cell instead of the row cell.
        /// </summary>
        protected override void ApplyPattern(IGridCell cell)
        {
            if (_grid.Pattern != null)
                _grid.Pattern.Divider.Cell.Apply(cell);
        }

        /// <summary>
        /// Same visit order as a row: the divider itself, each cell, then exit.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (GridCell cell in _cells)
                cell.Process(visitor);

            visitor.Exit(this);
        }

		#endregion

		#region Properties

		public override ElementType Type
		{
			get { return ElementType.GridDivider; }
		}

        public bool Inner
        {
            get { return _inner; }
            set { _inner = value; }
        }

        #endregion
    }

    #endregion

    #region Class GridFooter

    internal class GridFooter : GridRow, IGridFooter
    {
        #region Member Variables

        private bool _repeat;

        #endregion

        #region Constructor

        public GridFooter(Report report, Grid grid)
            : base(report, grid)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same visit order as a row: the footer itself, each cell, then exit.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (GridCell cell in _cells)
                cell.Process(visitor);

            visitor.Exit(this);
        }

		#endregion

		#region Properties

		public override ElementType Type
		{
			get { return ElementType.GridFooter; }
		}

        public bool Repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
        }

		#endregion
	}

	#endregion
}
