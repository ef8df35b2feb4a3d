/*
 * Lays out a table of cells in fixed-width columns inside a report and splits it across page
 * regions. QuickTable.Measure is a resumable state machine. Each call builds a frame composition
 * that stacks an optional header, a body of rows, an optional divider and an optional footer. It
 * fills the body with rows starting at _marker, and when rows remain it returns ContentBreak so
 * the next call continues from there. Each QuickTableRow places its cells left to right, takes
 * each cell's width from the table's Columns by ColSpan, and then makes every cell area as tall as
 * the tallest one. The header, footer and divider are rows measured in MasterFlush mode only to
 * learn their heights, which are taken out of the body's space.
 */
namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// A row of cells measured side by side; it is also the base for the table's header, footer and
	/// divider rows.
	/// </summary>
	internal class QuickTableRow : Infragistics.Documents.Reports.Report.Element, Infragistics.Documents.Reports.Report.IQuickTableRow
	{
		#region Methods and constructors
		public QuickTableRow(Infragistics.Documents.Reports.Report.Report report, Infragistics.Documents.Reports.Report.QuickTable.QuickTable table) : base(report)
		{
			_table = table;
			// Auto height is the default, so Measure sizes the row by its content unless Height is
			// set to a fixed, relative or max height.
			_height = AutoHeight.Instance;
			_cells = new Infragistics.Documents.Reports.Report.QuickTable.QuickTableCellCollection();
		}

		/// <summary>
		/// Each AddCell overload appends the new cell and then calls InitializeParent so the cell
		/// is linked to this row; cells are measured in the order they are added.
		/// </summary>
		public Infragistics.Documents.Reports.Report.IContainerCell AddCell()
		{
			ContainerCell cell = new ContainerCell(_report);
			_cells.Add(cell);
			cell.InitializeParent(this);
			return cell;
		}

		public Infragistics.Documents.Reports.Report.ITextCell AddCell(string text)
		{
			// A null argument throws before any cell is created, so the row is left unchanged.
			if (text == null)
			{
				throw new System.ArgumentNullException("text");
			}
			TextCell cell = new TextCell(_report, text);
			_cells.Add(cell);
			cell.InitializeParent(this);
			return cell;
		}

		public Infragistics.Documents.Reports.Report.IImageCell AddCell(Infragistics.Documents.Reports.Graphics.Image image)
		{
			// As with text, a null image throws and the row is left unchanged.
			if (image == null)
			{
				throw new System.ArgumentNullException("image");
			}
			ImageCell cell = new ImageCell(_report, image);
			_cells.Add(cell);
			cell.InitializeParent(this);
			return cell;
		}

		/// <summary>
		/// Extends this row's cell areas down to the bottom of the composition's scene and realigns
		/// their contents. It assumes the last _cells.Count entries of composition.Content are this
		/// row's areas, which holds when this row was the last one measured into that composition.
		/// </summary>
		public void Stretch(Infragistics.Documents.Reports.Report.Projection.Composition composition)
		{
			// Example: a scene with top 100 and height 500 gives bottom 600, so an area at top 560
			// with a bottom margin of 4 gets height 36.
			float bottom = composition.Scene.Top + composition.Scene.Height;
			// The index pairs the first of the trailing areas with the first cell, on the
			// assumption of one area per cell.
			int index = composition.Content.Count - _cells.Count;
			foreach (QuickTableCell cell in _cells)
			{
				Infragistics.Documents.Reports.Report.Projection.Area area = composition.Content[index];
				area.Height = bottom - area.Top - area.MarginsResolved.Bottom;
				area.ResetScene();
				cell.Align(area);
				index++;
			}
		}

		/// <summary>
		/// Returns Ok, BreakBefore or ContentBreak. Progress is kept in _state between calls, so
		/// after a break the caller calls again in a new region and the row continues from where it
		/// stopped.
		/// </summary>
		public override Infragistics.Documents.Reports.Report.MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, Infragistics.Documents.Reports.Report.MeasureMode mode)
		{
			// Resolves the requested height. Fixed uses its value. Relative is a percentage of the
			// residual height (residual 400 at 25 gives 100), optionally limited by its
			// constraint. Max takes all of the residual height. Auto leaves 0.
			float targetHeight = 0f;
			switch (_height.Type)
			{
				case HeightType.Fixed:
					targetHeight = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relative = (RelativeHeight)_height;
					targetHeight = composition.ResidualHeight * relative.Value / 100f;
					if (relative.Constraint != null)
					{
						targetHeight = relative.Constraint.Apply(targetHeight);
					}
					break;
				case HeightType.Max:
					targetHeight = composition.ResidualHeight;
					break;
			}
			// A constraint or a negative residual could give a negative height; it is clamped to
			// 0.
			if (targetHeight < 0f)
			{
				targetHeight = 0f;
			}

			// Each case sets the next state and either continues or returns; the End state makes
			// later calls return Ok at once.
			while (true)
			{
				switch (_state)
				{
					case MeasureState.End:
						return MeasureResult.Ok;

					case MeasureState.Start:
					case MeasureState.FreshBreak:
						// _freshBreak is true when this pass resumes after a break this row
						// returned earlier, meaning it starts at the top of a new region.
						_freshBreak = _state == MeasureState.FreshBreak;
						// Normal mode first checks that there is room; both flush modes go
						// straight to Create and skip that check.
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
							default:
								continue;
						}

					case MeasureState.CheckOffset:
					{
						// Auto rows reserve nothing up front. Other height types need targetHeight
						// of residual space, otherwise the whole row breaks to the next region.
						float offset = 0f;
						if (_height.Type != HeightType.Auto)
						{
							offset += targetHeight;
						}
						if (composition.ResidualHeight < offset)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					}

					case MeasureState.Create:
						// The scene is moved below the content already placed and given the
						// remaining height. Every path out of Layout and Flush calls RestoreScene,
						// so the caller's scene is unchanged afterwards.
						composition.SaveScene();
						composition.Scene.Top += composition.ActiveHeight;
						composition.Scene.Height = composition.ResidualHeight;
						// Only an auto-height row in Normal mode goes through Layout, which can
						// break. Fixed, relative and max rows, and every flush mode, go to Flush,
						// which measures cells in MasterFlush and never breaks.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							_state = MeasureState.Layout;
							continue;
						}
						_state = MeasureState.Flush;
						continue;

					case MeasureState.Layout:
					{
						// firstArea marks where this row's areas start in Content, so they can be
						// removed or resized as a group.
						int firstArea = composition.Content.Count;
						bool breakBefore = false;
						bool contentBreak = false;
						float rowHeight = 0f;
						bool empty = true;
						int column = 0;
						int columnCount = _table.Columns.Count;
						// The loop stops at the first cell that cannot start here; the areas it
						// has added are then discarded below.
						for (int i = 0, count = _cells.Count; !breakBefore && i < count; i++)
						{
							QuickTableCell cell = _cells[i];
							// A cell not yet Measured is measured now. A cell that is already
							// measured from an earlier pass gets a placeholder with its borders,
							// margins, paddings and background instead, so the row still draws a
							// box in every column.
							if (!cell.Measured)
							{
								float cellWidth = 0f;
								// Sums ColSpan column widths starting at the current column and
								// stops at the last column. With columns [100, 80, 60], a first
								// cell with ColSpan 2 gets 180, the next cell gets 60, and any
								// further cell gets 0.
								for (int span = 0, colSpan = cell.ColSpan; span < colSpan && column < columnCount; column++, span++)
								{
									cellWidth += _table.Columns[column];
								}
								cell.ActiveWidth = cellWidth;
								MeasureResult result = cell.Measure(composition, graphics, MeasureMode.Normal);
								if (result == MeasureResult.BreakBefore)
								{
									breakBefore = true;
								}
								else if (result == MeasureResult.ContentBreak)
								{
									contentBreak = true;
								}
								if (!breakBefore)
								{
									// The cell's height is read from the area most recently added,
									// counted with its top and bottom margins: a height of 20 with
									// margins 2 and 3 counts as 25. Empty areas do not count.
									Infragistics.Documents.Reports.Report.Projection.Area last = composition.Content[composition.Content.Count - 1];
									if (!last.Empty)
									{
										float areaHeight = last.Height + last.MarginsResolved.Top + last.MarginsResolved.Bottom;
										if (rowHeight < areaHeight)
										{
											rowHeight = areaHeight;
										}
										empty = false;
									}
								}
							}
							else
							{
								// An already measured cell moves the column by its ColSpan and
								// keeps the ActiveWidth it got when it was first measured.
								column += cell.ColSpan;
								Infragistics.Documents.Reports.Report.Projection.Area placeholder = new Infragistics.Documents.Reports.Report.Projection.Area();
								placeholder.Left = composition.Scene.Left + cell.MarginsResolved.Left;
								placeholder.Top = composition.Scene.Top + cell.MarginsResolved.Top;
								placeholder.Width = cell.ActiveWidth - cell.MarginsResolved.Left - cell.MarginsResolved.Right;
								placeholder.Borders = cell.BordersResolved;
								placeholder.Margins = cell.MarginsResolved;
								placeholder.Paddings = cell.Paddings;
								placeholder.Background = cell.Background;
								composition.Content.Add(placeholder);
								placeholder.Parent = composition;
							}
							// Moving Scene.Left places the next cell to the right of this one;
							// RestoreScene later puts Left back.
							composition.Scene.Left += cell.ActiveWidth;
						}
						// With KeepSolid, a row that would split is moved whole to the next region
						// instead. If it already starts at a fresh region, moving it would not
						// help, so the split is accepted.
						if (!_freshBreak && _keepSolid && contentBreak)
						{
							breakBefore = true;
						}
						// On a break, the cells are reset and the partial areas and scene are
						// undone. If the row was not already at a fresh region, it returns
						// BreakBefore and retries there. Otherwise it forces itself into this
						// region through Flush, which needs the scene saved and offset again.
						if (breakBefore)
						{
							Reset();
							composition.Content.RemoveRange(firstArea, composition.Content.Count - firstArea);
							composition.RestoreScene();
							if (!_freshBreak)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							composition.SaveScene();
							composition.Scene.Top += composition.ActiveHeight;
							composition.Scene.Height = composition.ResidualHeight;
							_state = MeasureState.Flush;
							continue;
						}
						// A row where every area is empty adds nothing and does not advance
						// ActiveHeight; its ActiveHeight becomes 0.
						if (empty)
						{
							composition.Content.RemoveRange(firstArea, composition.Content.Count - firstArea);
						}
						else
						{
							// Each area gets rowHeight minus its own vertical margins so that all
							// outer boxes match. With rowHeight 25 and margins 1 and 1, the height
							// is 23.
							for (int i = firstArea, count = composition.Content.Count; i < count; i++)
							{
								QuickTableCell cell = _cells[i - firstArea];
								Infragistics.Documents.Reports.Report.Projection.Area area = composition.Content[i];
								area.Height = rowHeight - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
								area.ResetScene();
								cell.Align(area);
							}
							// Advancing the composition's ActiveHeight makes the next row start
							// below this one.
							composition.ActiveHeight += rowHeight;
						}
						_activeHeight = rowHeight;
						composition.RestoreScene();
						// Some cell content did not fit. The row keeps its measured cells and
						// returns ContentBreak so the next call continues the rest in a new
						// region.
						if (contentBreak)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						continue;
					}

					case MeasureState.Flush:
					{
						// Same placement as Layout, but it never breaks. Cells are measured in
						// MasterFlush, and a placeholder is added for any cell that produced no
						// new area, including cells that were already measured.
						int firstArea = composition.Content.Count;
						float rowHeight = 0f;
						bool empty = true;
						int column = 0;
						int columnCount = _table.Columns.Count;
						for (int i = 0, count = _cells.Count; i < count; i++)
						{
							QuickTableCell cell = _cells[i];
							bool needsPlaceholder = true;
							if (!cell.Measured)
							{
								float cellWidth = 0f;
								for (int span = 0, colSpan = cell.ColSpan; span < colSpan && column < columnCount; column++, span++)
								{
									cellWidth += _table.Columns[column];
								}
								cell.ActiveWidth = cellWidth;
								int areasBefore = composition.Content.Count;
								cell.Measure(composition, graphics, MeasureMode.MasterFlush);
								if (areasBefore < composition.Content.Count)
								{
									Infragistics.Documents.Reports.Report.Projection.Area last = composition.Content[composition.Content.Count - 1];
									if (!last.Empty)
									{
										float areaHeight = last.Height + last.MarginsResolved.Top + last.MarginsResolved.Bottom;
										if (rowHeight < areaHeight)
										{
											rowHeight = areaHeight;
										}
										empty = false;
									}
									needsPlaceholder = false;
								}
							}
							else
							{
								column += cell.ColSpan;
							}
							if (needsPlaceholder)
							{
								Infragistics.Documents.Reports.Report.Projection.Area placeholder = new Infragistics.Documents.Reports.Report.Projection.Area();
								placeholder.Left = composition.Scene.Left + cell.MarginsResolved.Left;
								placeholder.Top = composition.Scene.Top + cell.MarginsResolved.Top;
								placeholder.Width = cell.ActiveWidth - cell.MarginsResolved.Left - cell.MarginsResolved.Right;
								placeholder.Borders = cell.BordersResolved;
								placeholder.Margins = cell.MarginsResolved;
								placeholder.Paddings = cell.Paddings;
								placeholder.Background = cell.Background;
								composition.Content.Add(placeholder);
								placeholder.Parent = composition;
							}
							composition.Scene.Left += cell.ActiveWidth;
						}
						if (empty)
						{
							composition.Content.RemoveRange(firstArea, composition.Content.Count - firstArea);
						}
						else
						{
							// A non-auto height replaces the measured height, so with a fixed
							// height of 30 every cell area becomes 30 minus its margins, even when
							// its content is taller.
							if (_height.Type != HeightType.Auto)
							{
								rowHeight = targetHeight;
							}
							for (int i = firstArea, count = composition.Content.Count; i < count; i++)
							{
								QuickTableCell cell = _cells[i - firstArea];
								Infragistics.Documents.Reports.Report.Projection.Area area = composition.Content[i];
								area.Height = rowHeight - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
								area.ResetScene();
								cell.Align(area);
							}
							composition.ActiveHeight += rowHeight;
						}
						_activeHeight = rowHeight;
						composition.RestoreScene();
						_state = MeasureState.End;
						continue;
					}

					default:
						continue;
				}
			}
		}

		/// <summary>
		/// The visitor sees the row, then each of its cells in order, then the row's Exit.
		/// </summary>
		public override void Process(Infragistics.Documents.Reports.Report.Visitor visitor)
		{
			visitor.Process(this);
			foreach (QuickTableCell cell in _cells)
			{
				cell.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override void Reset()
		{
			// Resetting the cells and the active height lets the row be measured again from the
			// start; base.Reset runs last.
			foreach (QuickTableCell cell in _cells)
			{
				cell.Reset();
			}
			_activeHeight = 0f;
			base.Reset();
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// The height this row took in its last measure, margins included. QuickTable reads the
		/// header, footer and divider heights from here.
		/// </summary>
		public float ActiveHeight
		{
			get
			{
				return _activeHeight;
			}
		}

		public Infragistics.Documents.Reports.Report.QuickTable.QuickTableCellCollection Cells
		{
			get
			{
				return _cells;
			}
		}

		public Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				// Measure reads _height.Type on every call, so null is rejected here.
				if (value == null)
				{
					throw new System.ArgumentNullException();
				}
				_height = value;
			}
		}

		/// <summary>
		/// Used by Layout to move a row whole rather than split it, unless the row already starts
		/// at a fresh region.
		/// </summary>
		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}
			set
			{
				_keepSolid = value;
			}
		}

		/// <summary>
		/// Read by QuickTable when the table is not KeepSolid. Consecutive rows with this flag are
		/// moved to the next region together with the row that follows them.
		/// </summary>
		public bool KeepWithNext
		{
			get
			{
				return _keepWithNext;
			}
			set
			{
				_keepWithNext = value;
			}
		}

		/// <summary>
		/// Returns the same object as Table, typed as the table interface.
		/// </summary>
		public Infragistics.Documents.Reports.Report.QuickTable.IQuickTable Parent
		{
			get
			{
				return this.Table;
			}
		}

		public Infragistics.Documents.Reports.Report.QuickTable.QuickTable Table
		{
			get
			{
				return _table;
			}
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return Infragistics.Documents.Reports.Report.ElementType.QuickTableRow;
			}
		}

		#endregion

		#region Fields
		
		
		protected Infragistics.Documents.Reports.Report.Height _height;
		
		protected float _activeHeight;
		
		protected Infragistics.Documents.Reports.Report.QuickTable.QuickTableCellCollection _cells;
		
		protected bool _keepSolid;
		
		protected bool _keepWithNext;
		
		protected Infragistics.Documents.Reports.Report.QuickTable.QuickTable _table;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// A row that QuickTable places in a frame only when the table continues into another region;
	/// its height is reserved in the body while rows are laid out.
	/// </summary>
	internal class QuickTableDivider : Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow, Infragistics.Documents.Reports.Report.IQuickTableDivider
	{
		#region Methods and constructors
		public QuickTableDivider(Infragistics.Documents.Reports.Report.Report report, Infragistics.Documents.Reports.Report.QuickTable.QuickTable table) : base(report, table)
		{
		}

		public override void Process(Infragistics.Documents.Reports.Report.Visitor visitor)
		{
			visitor.Process(this);
			foreach (QuickTableCell cell in _cells)
			{
				cell.Process(visitor);
			}
			visitor.Exit(this);
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// When true, the divider goes directly below the body and above the footer; when false, it
		/// goes below the footer.
		/// </summary>
		public bool Inner
		{
			get
			{
				return _inner;
			}
			set
			{
				_inner = value;
			}
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return Infragistics.Documents.Reports.Report.ElementType.QuickTableDivider;
			}
		}

		#endregion

		#region Fields
		
		
		private bool _inner;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// A row that QuickTable places at the bottom of a frame; Repeat decides whether every frame
	/// gets it or only the last.
	/// </summary>
	internal class QuickTableFooter : Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow, Infragistics.Documents.Reports.Report.IQuickTableFooter
	{
		#region Methods and constructors
		public QuickTableFooter(Infragistics.Documents.Reports.Report.Report report, Infragistics.Documents.Reports.Report.QuickTable.QuickTable table) : base(report, table)
		{
		}

		public override void Process(Infragistics.Documents.Reports.Report.Visitor visitor)
		{
			visitor.Process(this);
			foreach (QuickTableCell cell in _cells)
			{
				cell.Process(visitor);
			}
			visitor.Exit(this);
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// When true, the footer is reserved and added in every frame. When false, in Layout it is
		/// reserved only once the last row is reached and is added only to the frame that finishes
		/// the table.
		/// </summary>
		public bool Repeat
		{
			get
			{
				return _repeat;
			}
			set
			{
				_repeat = value;
			}
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return Infragistics.Documents.Reports.Report.ElementType.QuickTableFooter;
			}
		}

		#endregion

		#region Fields
		
		
		private bool _repeat;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// A row that QuickTable places at the top of a frame, in the first frame and also in later
	/// ones when Repeat is set.
	/// </summary>
	internal class QuickTableHeader : Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow, Infragistics.Documents.Reports.Report.IQuickTableHeader
	{
		#region Methods and constructors
		public QuickTableHeader(Infragistics.Documents.Reports.Report.Report report, Infragistics.Documents.Reports.Report.QuickTable.QuickTable table) : base(report, table)
		{
		}

		public override void Process(Infragistics.Documents.Reports.Report.Visitor visitor)
		{
			visitor.Process(this);
			foreach (QuickTableCell cell in _cells)
			{
				cell.Process(visitor);
			}
			visitor.Exit(this);
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// When false, the header appears only while _bodyCounter is 0, so only the first frame has
		/// it.
		/// </summary>
		public bool Repeat
		{
			get
			{
				return _repeat;
			}
			set
			{
				_repeat = value;
			}
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return Infragistics.Documents.Reports.Report.ElementType.QuickTableHeader;
			}
		}

		#endregion

		#region Fields
		
		
		private bool _repeat;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// Owns the column widths, the rows, and the header, footer and divider rows. It lays them out
	/// across regions through the Measure state machine, using _marker and _bodyCounter.
	/// </summary>
	internal class QuickTable : Infragistics.Documents.Reports.Report.DecoratedBlock, Infragistics.Documents.Reports.Report.QuickTable.IQuickTable
	{
		#region Methods and constructors
		public QuickTable(Infragistics.Documents.Reports.Report.Report report) : base(report)
		{
			// The header, footer and divider always exist but take part in layout only when they
			// have cells.
			_header = new QuickTableHeader(_report, this);
			_footer = new QuickTableFooter(_report, this);
			_divider = new QuickTableDivider(_report, this);
			_columns = new System.Collections.Generic.List<float>();
			_rows = new QuickTableRowCollection();
		}

		/// <summary>
		/// Widths are used in the order they are added. Rows take consecutive columns by ColSpan,
		/// and GetBounds adds all of the widths together.
		/// </summary>
		public void AddColumn(float width)
		{
			_columns.Add(width);
		}

		public Infragistics.Documents.Reports.Report.IQuickTableRow AddRow()
		{
			QuickTableRow row = new QuickTableRow(_report, this);
			_rows.Add(row);
			return row;
		}

		/// <summary>
		/// Stores the parent for the Parent property; null throws and leaves the current parent
		/// unchanged.
		/// </summary>
		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new System.ArgumentNullException("parent");
			}
			_parent = parent;
		}

		/// <summary>
		/// The width is fixed, so the minimum and maximum bounds are equal: margins, plus paddings,
		/// plus all column widths, plus half of each left and right border pen width. Example:
		/// margins 5 and 5, no paddings, columns 100 and 80, a left pen of width 2 gives 191.
		/// </summary>
		public override Infragistics.Documents.Reports.Report.Bounds GetBounds(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics)
		{
			float width = _margins != null ? _margins.Left + _margins.Right : 0f;
			if (_paddings != null)
			{
				width += _paddings.Left + _paddings.Right;
			}
			foreach (float columnWidth in _columns)
			{
				width += columnWidth;
			}
			if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
			{
				width += BordersResolved.Left.Pen.Width / 2f;
			}
			if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
			{
				width += BordersResolved.Right.Pen.Width / 2f;
			}
			return new Infragistics.Documents.Reports.Report.Bounds(width, width);
		}

		public override Infragistics.Documents.Reports.Report.MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, Infragistics.Documents.Reports.Report.MeasureMode mode)
		{
			// These compositions are rebuilt in Create on every call, so each call that places
			// rows produces a new frame.
			Infragistics.Documents.Reports.Report.Projection.Composition frame = null;
			Infragistics.Documents.Reports.Report.Projection.Composition body = null;
			Infragistics.Documents.Reports.Report.Projection.Composition header = null;
			Infragistics.Documents.Reports.Report.Projection.Composition footer = null;
			Infragistics.Documents.Reports.Report.Projection.Composition divider = null;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.End:
						return MeasureResult.Ok;

					case MeasureState.Start:
					case MeasureState.FreshBreak:
						_freshBreak = _state == MeasureState.FreshBreak;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
								// Flush with no height left ends without adding anything;
								// MasterFlush always builds a frame, even with no height left.
								if (composition.ResidualHeight > 0f)
								{
									_state = MeasureState.Create;
									continue;
								}
								_state = MeasureState.End;
								continue;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
							default:
								continue;
						}

					case MeasureState.CheckOffset:
					{
						// The table needs at least its vertical margins in the residual height,
						// otherwise it breaks before and retries in the next region.
						float offset = _margins != null ? _margins.Top + _margins.Bottom : 0f;
						if (composition.ResidualHeight < offset)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					}

					case MeasureState.Create:
						// The frame starts below the content already in the composition and takes
						// all of the remaining height; it is trimmed to its contents later. Its
						// width is the GetBounds width minus the margins, because GetBounds
						// includes them.
						frame = new Infragistics.Documents.Reports.Report.Projection.Composition();
						frame.Parent = composition;
						if (_margins != null)
						{
							frame.Left = composition.Scene.Left + _margins.Left;
							frame.Top = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
							frame.Width = GetBounds(composition, graphics).Max - _margins.Left - _margins.Right;
							frame.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
						}
						else
						{
							frame.Left = composition.Scene.Left;
							frame.Top = composition.Scene.Top + composition.ActiveHeight;
							frame.Width = GetBounds(composition, graphics).Max;
							frame.Height = composition.ResidualHeight;
						}
						frame.Borders = BordersResolved;
						frame.Margins = _margins;
						frame.Paddings = _paddings;
						frame.Background = _background;
						frame.ResetScene();

						// The body starts out filling the frame's scene; the heights of the
						// header, footer and divider are then subtracted from it.
						body = new Infragistics.Documents.Reports.Report.Projection.Composition();
						body.Parent = frame;
						body.Left = frame.Scene.Left;
						body.Top = frame.Scene.Top;
						body.Width = frame.Scene.Width;
						body.Height = frame.Scene.Height;

						// The state is set before the checks below, because the footer and divider
						// conditions depend on whether this is Layout or Flush.
						_state = mode == MeasureMode.Normal ? MeasureState.Layout : MeasureState.Flush;

						// The header is reset and measured from scratch each time, only to learn
						// its height; its final position is set when it is added to the frame.
						if (_header.Cells.Count > 0 && (_header.Repeat || _bodyCounter == 0))
						{
							header = new Infragistics.Documents.Reports.Report.Projection.Composition();
							header.Parent = frame;
							header.Fake = true;
							header.Left = frame.Scene.Left;
							header.Top = frame.Scene.Top;
							header.Width = frame.Scene.Width;
							header.Height = frame.Scene.Height;
							header.ResetScene();
							_header.Reset();
							_header.Measure(header, graphics, MeasureMode.MasterFlush);
							header.Height = _header.ActiveHeight;
							body.Height -= header.Height;
						}
						// The footer is reserved now if it repeats or if this is a flush. A
						// non-repeating footer in Layout is reserved only once the last row is
						// reached.
						if (_footer.Cells.Count > 0 && (_footer.Repeat || _state == MeasureState.Flush))
						{
							footer = new Infragistics.Documents.Reports.Report.Projection.Composition();
							footer.Parent = frame;
							footer.Fake = true;
							footer.Left = frame.Scene.Left;
							footer.Top = frame.Scene.Top;
							footer.Width = frame.Scene.Width;
							footer.Height = frame.Scene.Height;
							footer.ResetScene();
							_footer.Reset();
							_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
							footer.Height = _footer.ActiveHeight;
							body.Height -= footer.Height;
						}
						// The divider is reserved only in Layout, because a flush never continues
						// into another region.
						if (_divider.Cells.Count > 0 && _state == MeasureState.Layout)
						{
							divider = new Infragistics.Documents.Reports.Report.Projection.Composition();
							divider.Parent = frame;
							divider.Fake = true;
							divider.Left = frame.Scene.Left;
							divider.Top = frame.Scene.Top;
							divider.Width = frame.Scene.Width;
							divider.Height = frame.Scene.Height;
							divider.ResetScene();
							_divider.Reset();
							_divider.Measure(divider, graphics, MeasureMode.MasterFlush);
							divider.Height = _divider.ActiveHeight;
							body.Height -= divider.Height;
						}
						// ResetScene runs after all the subtractions so that the body's scene uses
						// its reduced height.
						body.ResetScene();
						continue;

					case MeasureState.Layout:
					{
						// more means rows remain for the next region. lastRow is the last row that
						// placed something; it is the row stretched when Stretch is set.
						bool more = false;
						QuickTableRow lastRow = null;
						int index = _marker;
						int count = _rows.Count;
						// With KeepSolid, any row break before a fresh region resets the rows and
						// moves the whole rest of the table to the next region.
						if (_keepSolid)
						{
							while (!more && index < count)
							{
								QuickTableRow row = _rows[index];
								// On reaching the last row, a non-repeating footer is reserved.
								// Because the body's scene was already reset, both body.Height and
								// body.Scene.Height are reduced, and each is clamped at 0.
								if (index == count - 1 && _footer.Cells.Count > 0 && !_footer.Repeat)
								{
									footer = new Infragistics.Documents.Reports.Report.Projection.Composition();
									footer.Parent = frame;
									footer.Fake = true;
									footer.Left = frame.Scene.Left;
									footer.Top = frame.Scene.Top;
									footer.Width = frame.Scene.Width;
									footer.Height = frame.Scene.Height;
									footer.ResetScene();
									_footer.Reset();
									_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
									footer.Height = _footer.ActiveHeight;
									body.Height -= footer.Height;
									body.Scene.Height -= footer.Height;
									if (body.Height < 0f)
									{
										body.Height = 0f;
									}
									if (body.Scene.Height < 0f)
									{
										body.Scene.Height = 0f;
									}
								}
								MeasureResult result = row.Measure(body, graphics, MeasureMode.Normal);
								if (result != MeasureResult.BreakBefore)
								{
									lastRow = row;
								}
								// If the table is not at a fresh region, it resets the rows tried
								// and breaks before. If it is fresh and its first row cannot start
								// at all, it breaks again. Otherwise it keeps what fit and ends
								// this frame.
								if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
								{
									if (!_freshBreak)
									{
										for (int i = _marker; i <= index; i++)
										{
											_rows[i].Reset();
										}
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									if (_marker == index && result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									more = true;
								}
								else if (result == MeasureResult.Ok)
								{
									index++;
								}
							}
						}
						else
						{
							// fresh stays true only until a row measures Ok. keepStart marks the
							// first row of a KeepWithNext chain, and body.Mark records the body so
							// that Rollback can undo the chain.
							bool fresh = _freshBreak;
							int keepStart = -1;
							while (!more && index < count)
							{
								QuickTableRow row = _rows[index];
								if (index == count - 1 && _footer.Cells.Count > 0 && !_footer.Repeat)
								{
									footer = new Infragistics.Documents.Reports.Report.Projection.Composition();
									footer.Parent = frame;
									footer.Fake = true;
									footer.Left = frame.Scene.Left;
									footer.Top = frame.Scene.Top;
									footer.Width = frame.Scene.Width;
									footer.Height = frame.Scene.Height;
									footer.ResetScene();
									_footer.Reset();
									_footer.Measure(footer, graphics, MeasureMode.MasterFlush);
									footer.Height = _footer.ActiveHeight;
									body.Height -= footer.Height;
									body.Scene.Height -= footer.Height;
									if (body.Height < 0f)
									{
										body.Height = 0f;
									}
									if (body.Scene.Height < 0f)
									{
										body.Scene.Height = 0f;
									}
								}
								if (!fresh && row.KeepWithNext && keepStart == -1)
								{
									keepStart = index;
									body.Mark();
								}
								MeasureResult result = row.Measure(body, graphics, MeasureMode.Normal);
								if (result != MeasureResult.BreakBefore)
								{
									lastRow = row;
								}
								if (result != MeasureResult.Ok)
								{
									// At the top of a fresh region a row that still cannot start
									// is forced in with Flush so layout always makes progress; any
									// remaining rows go to the next region.
									if (fresh && result == MeasureResult.BreakBefore)
									{
										row.Measure(body, graphics, MeasureMode.Flush);
										keepStart = -1;
										index++;
										if (index < count)
										{
											more = true;
										}
									}
									else
									{
										// If the first row this call tried breaks before, the
										// whole table breaks before.
										if (_marker == index && result == MeasureResult.BreakBefore)
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
										if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
										{
											// A break inside a KeepWithNext chain undoes the chain
											// and resumes the next region at its first row.
											// Example: rows 3 and 4 keep with next and row 5
											// breaks before, so rows 3 to 5 all move.
											if (keepStart >= 0 && (row.KeepWithNext || result == MeasureResult.BreakBefore))
											{
												body.Rollback();
												for (int i = keepStart; i <= index; i++)
												{
													_rows[i].Reset();
												}
												index = keepStart;
												keepStart = -1;
												lastRow = index > 0 ? _rows[index - 1] : null;
											}
										}
										else
										{
											// Any other non-Ok result ends the chain; the loop
											// then stops and leaves the rest for the next region.
											keepStart = -1;
										}
										more = true;
									}
								}
								else
								{
									index++;
									fresh = false;
								}
								// A row without KeepWithNext ends any chain, so the next chain
								// starts afresh.
								if (!row.KeepWithNext)
								{
									keepStart = -1;
								}
							}
						}

						// A frame is added only if the body got content. _marker and the returned
						// result are updated either way.
						if (body.Content.Count != 0)
						{
							composition.Content.Add(frame);
							_bodyCounter++;
							if (header != null)
							{
								frame.Content.Add(header);
								header.Parent = frame;
								header.Top = frame.Scene.Top + frame.ActiveHeight;
								frame.ActiveHeight += header.Height;
							}
							frame.Content.Add(body);
							body.Parent = frame;
							// Without Stretch, the body shrinks to its content. With Stretch, the
							// last row is extended to the bottom of the body. When the table ends
							// here, the reserved divider height is given back first, because no
							// divider is shown.
							if (!_stretch)
							{
								if (body.ResidualHeight > 0f)
								{
									body.Height -= body.ResidualHeight;
								}
							}
							else if (lastRow != null)
							{
								if (divider != null && !more)
								{
									body.Height += divider.Height;
									body.Scene.Height += divider.Height;
								}
								lastRow.Stretch(body);
							}
							// The body goes directly below the header, if there is one, by using
							// the frame's running ActiveHeight.
							body.Top = frame.Scene.Top + frame.ActiveHeight;
							frame.ActiveHeight += body.Height;
							body.ResetScene();
							// The inner divider goes between the body and the footer; it is added
							// only when the table continues in another region.
							if (_divider.Inner && divider != null && more)
							{
								frame.Content.Add(divider);
								divider.Parent = frame;
								divider.Top = frame.Scene.Top + frame.ActiveHeight;
								frame.ActiveHeight += divider.Height;
							}
							// A footer that was reserved but does not repeat is added only to the
							// frame that finishes the table.
							if (footer != null && (_footer.Repeat || !more))
							{
								frame.Content.Add(footer);
								footer.Parent = frame;
								footer.Top = frame.Scene.Top + frame.ActiveHeight;
								frame.ActiveHeight += footer.Height;
							}
							if (!_divider.Inner && divider != null && more)
							{
								frame.Content.Add(divider);
								divider.Parent = frame;
								divider.Top = frame.Scene.Top + frame.ActiveHeight;
								frame.ActiveHeight += divider.Height;
							}
							// The frame shrinks from the full residual height to the space its
							// parts actually use.
							if (frame.ResidualHeight > 0f)
							{
								frame.Height -= frame.ResidualHeight;
							}
							// The surrounding composition is advanced by the frame plus its
							// margins only when _panel is null.
							if (_panel == null)
							{
								composition.ActiveHeight += frame.Height;
								if (_margins != null)
								{
									composition.ActiveHeight += _margins.Top + _margins.Bottom;
								}
							}
						}
						// Saving _marker lets the next call resume at the first row that was not
						// finished.
						_marker = index;
						if (more)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						continue;
					}

					case MeasureState.Flush:
					{
						// Every remaining row is measured in MasterFlush into the body, with no
						// break checks.
						int index = _marker;
						for (int count = _rows.Count; index < count; index++)
						{
							_rows[index].Measure(body, graphics, MeasureMode.MasterFlush);
						}
						composition.Content.Add(frame);
						_bodyCounter++;
						if (header != null)
						{
							frame.Content.Add(header);
							header.Parent = frame;
							header.Top = frame.Scene.Top + frame.ActiveHeight;
							frame.ActiveHeight += header.Height;
						}
						// With auto height, the body is trimmed to its content. Otherwise it fills
						// the rest of the frame, less the footer height if there is a footer.
						if (_height.Type == HeightType.Auto)
						{
							if (body.ResidualHeight > 0f)
							{
								body.Height -= body.ResidualHeight;
							}
						}
						else if (footer != null)
						{
							body.Height = frame.ResidualHeight - footer.Height;
						}
						else
						{
							body.Height = frame.ResidualHeight;
						}
						// A body of zero or negative height is left out of the frame.
						if (body.Height > 0f)
						{
							frame.Content.Add(body);
							body.Parent = frame;
							body.Top = frame.Scene.Top + frame.ActiveHeight;
							frame.ActiveHeight += body.Height;
							body.ResetScene();
						}
						if (footer != null)
						{
							frame.Content.Add(footer);
							footer.Parent = frame;
							footer.Top = frame.Scene.Top + frame.ActiveHeight;
							frame.ActiveHeight += footer.Height;
						}
						// Only an auto-height frame is trimmed; other height types keep the
						// frame's full height.
						if (_height.Type == HeightType.Auto && frame.ResidualHeight > 0f)
						{
							frame.Height -= frame.ResidualHeight;
						}
						if (_panel == null)
						{
							composition.ActiveHeight += frame.Height;
							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}
						_marker = index;
						_state = MeasureState.End;
						continue;
					}

					default:
						continue;
				}
			}
		}

		/// <summary>
		/// The visitor sees the table, then the header, footer and divider, then each row in order,
		/// then the table's Exit.
		/// </summary>
		public override void Process(Infragistics.Documents.Reports.Report.Visitor visitor)
		{
			visitor.Process(this);
			_header.Process(visitor);
			_footer.Process(visitor);
			_divider.Process(visitor);
			foreach (QuickTableRow row in _rows)
			{
				row.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override void Reset()
		{
			// Zeroing _bodyCounter shows a non-repeating header again, and zeroing _marker
			// restarts layout at the first row. The header, footer and divider are not reset here
			// because Measure resets them before each use.
			foreach (QuickTableRow row in _rows)
			{
				row.Reset();
			}
			_bodyCounter = 0;
			_marker = 0;
			base.Reset();
		}

		
		#endregion

		#region Properties and indexers
		/// <summary>
		/// The live list is returned, so changes to it affect later measures and bounds.
		/// </summary>
		public System.Collections.Generic.List<float> Columns
		{
			get
			{
				return _columns;
			}
		}

		public Infragistics.Documents.Reports.Report.IQuickTableDivider Divider
		{
			get
			{
				return _divider;
			}
		}

		public Infragistics.Documents.Reports.Report.IQuickTableFooter Footer
		{
			get
			{
				return _footer;
			}
		}

		public Infragistics.Documents.Reports.Report.IQuickTableHeader Header
		{
			get
			{
				return _header;
			}
		}

		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}
			set
			{
				_keepSolid = value;
			}
		}

		public object Parent
		{
			get
			{
				return _parent;
			}
		}

		public bool Stretch
		{
			get
			{
				return _stretch;
			}
			set
			{
				_stretch = value;
			}
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return Infragistics.Documents.Reports.Report.ElementType.QuickTable;
			}
		}

		#endregion

		#region Fields

		private QuickTableHeader _header;

		private QuickTableFooter _footer;

		private QuickTableDivider _divider;

		private System.Collections.Generic.List<float> _columns;

		private QuickTableRowCollection _rows;

		private bool _keepSolid;

		private bool _stretch;

		/// <summary>
		/// Number of frames added so far; while it is 0, a non-repeating header is still shown.
		/// </summary>
		private int _bodyCounter;

		/// <summary>
		/// Index of the next row to measure, carried between Measure calls.
		/// </summary>
		private int _marker;

		private object _parent;
		#endregion
	}
}

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	/// <summary>
	/// A plain list of rows in table order that adds no behavior of its own.
	/// </summary>
	internal class QuickTableRowCollection : System.Collections.Generic.List<Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow>
	{
		#region Methods and constructors
		public QuickTableRowCollection()
		{
		}
		
		#endregion
	}
}
