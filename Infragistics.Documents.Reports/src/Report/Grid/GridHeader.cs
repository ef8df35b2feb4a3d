#region Using

using System;

#endregion

namespace Infragistics.Documents.Reports.Report.Grid
{
    #region Class GridHeader

    /// <summary>
    /// Header row of a grid; with Repeat set it is placed again at the top of every page the
    /// grid continues on. Its cells take the pattern's header cell style.
    /// </summary>
    internal class GridHeader : GridRow, IGridHeader
    {
        #region Member Variables

        private bool _repeat;

        #endregion

        #region Constructor

        public GridHeader(Report report, Grid grid)
            : base(report, grid)
        {
        }

        #endregion

        #region Methods

        protected override void ApplyPattern(IGridCell cell)
        {
            if (_grid.Pattern != null)
                _grid.Pattern.Header.Cell.Apply(cell);
        }

        /// <summary>
        /// Same visiting order as GridRow: row, then cells, then Exit.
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
			get { return ElementType.GridHeader; }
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
