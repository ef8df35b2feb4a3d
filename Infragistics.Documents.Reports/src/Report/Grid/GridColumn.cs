using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// One column of a grid: its width and the space kept left and right of its cells.
	/// ActiveWidth is the width the grid worked out for the current layout.
	/// </summary>
	internal class GridColumn : Element, IGridColumn
	{
		private static readonly HorizontalMargins DefaultMargins = new HorizontalMargins();

		private Grid _grid;
		private Width _width;
		private HorizontalMargins _margins;
		private float _activeWidth;
		private object _parent;

		public GridColumn(Report report, Grid grid) : base(report)
		{
			_grid = grid;
			_width = MaxWidth.Instance;
		}

		public Grid Grid
		{
			get { return _grid; }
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

		internal HorizontalMargins MarginsResolved
		{
			get { return _margins ?? DefaultMargins; }
		}

		public float ActiveWidth
		{
			get { return _activeWidth; }
			set { _activeWidth = value; }
		}

		public void InitializeParent(object parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");
			_parent = parent;
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override void Reset()
		{
			_activeWidth = 0f;
			base.Reset();
		}

		public override ElementType Type
		{
			get { return ElementType.GridColumn; }
		}
	}
}
