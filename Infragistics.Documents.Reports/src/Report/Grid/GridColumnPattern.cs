using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// Width and margins given to each column of a grid the pattern is applied to.
	/// </summary>
	public class GridColumnPattern
	{
		private Width _width;
		private HorizontalMargins _margins;

		public GridColumnPattern()
		{
			_width = MaxWidth.Instance;
		}

		public Width Width
		{
			get { return _width; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_width = value;
			}
		}

		public HorizontalMargins Margins
		{
			get
			{
				if (_margins == null)
					_margins = new HorizontalMargins();
				return _margins;
			}
			set { _margins = value; }
		}

		public void Apply(IGridColumn column)
		{
			if (column == null)
				throw new ArgumentNullException("column");

			column.Width = _width;
			column.Margins = _margins;
		}
	}
}
