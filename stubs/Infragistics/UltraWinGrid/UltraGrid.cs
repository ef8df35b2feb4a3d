// Stand-in (not the maker's code): a data grid over an UltraDataSource, shown through a Windows Forms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; }
	}
	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell) { Cell = cell; }
		public UltraGridCell Cell { get; }
	}
	public class BandEventArgs : EventArgs
	{
		public BandEventArgs(UltraGridBand band) { Band = band; }
		public UltraGridBand Band { get; }
	}
	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}
	public class AfterSelectChangeEventArgs : EventArgs
	{
		public AfterSelectChangeEventArgs(Type type) { Type = type; }
		public Type Type { get; }
	}
	public enum PosChanged { Moved, Sized, Swapped, HiddenStateChanged, Fixed, Unfixed }
	public class AfterColPosChangedEventArgs : EventArgs
	{
		public AfterColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] headers) { PosChanged = posChanged; ColumnHeaders = headers; }
		public PosChanged PosChanged { get; }
		public ColumnHeader[] ColumnHeaders { get; }
	}
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void BandEventHandler(object sender, BandEventArgs e);
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

	/// <summary>A cell of a grid row: the value of one column of the row's data.</summary>
	public class UltraGridCell
	{
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
		public UltraGridRow Row { get; }
		public UltraGridColumn Column { get; }
		public UltraGridBand Band { get { return Row.Band; } }
		public object Value { get { return Row.GetCellValue(Column); } set { Row.SetCellValue(Column, value); } }
		public string Text { get { return Row.Grid.FormatCell(Row, Column); } }
		private object m_valueList;
		/// <summary>The cell's own value list, in place of the column's.</summary>
		public object ValueList { get { return m_valueList; } set { m_valueList = value; Row.Grid.InvalidateView(); } }
		public Activation Activation { get; set; }
		public Appearance Appearance { get; } = new Appearance();
		public Appearance ButtonAppearance { get; } = new Appearance();
		public string ToolTipText { get; set; }
		public bool Selected { get; set; }
		public void Activate() { Row.Activate(); }
	}

	public class CellsCollection : IEnumerable<UltraGridCell>, IEnumerable
	{
		private readonly UltraGridRow m_row;
		private readonly Dictionary<UltraGridColumn, UltraGridCell> m_cells = new Dictionary<UltraGridColumn, UltraGridCell>();
		internal CellsCollection(UltraGridRow row) { m_row = row; }
		public int Count { get { return m_row.Band.Columns.Count; } }
		public UltraGridCell this[UltraGridColumn column]
		{
			get
			{
				UltraGridCell cell;
				if (!m_cells.TryGetValue(column, out cell)) { cell = new UltraGridCell(m_row, column); m_cells[column] = cell; }
				return cell;
			}
		}
		public UltraGridCell this[string key] { get { return this[m_row.Band.Columns[key]]; } }
		public UltraGridCell this[int index] { get { return this[m_row.Band.Columns[index]]; } }
		public bool Exists(string key) { return m_row.Band.Columns.Exists(key); }
		internal object ValueListOf(UltraGridColumn column) { UltraGridCell cell; return m_cells.TryGetValue(column, out cell) ? cell.ValueList : null; }
		public IEnumerator<UltraGridCell> GetEnumerator() { foreach (UltraGridColumn c in m_row.Band.Columns) yield return this[c]; }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>The rows of a child band under one row.</summary>
	public class UltraGridChildBand
	{
		internal UltraGridChildBand(UltraGridRow parent, UltraGridBand band) { ParentRow = parent; Band = band; }
		public UltraGridRow ParentRow { get; }
		public UltraGridBand Band { get; }
		public string Key { get { return Band.Key; } }
		public RowsCollection Rows { get { return ParentRow.Grid.ChildRows(ParentRow, Band); } }
	}

	public class ChildBandsCollection : IEnumerable<UltraGridChildBand>, IEnumerable
	{
		private readonly UltraGridRow m_row;
		internal ChildBandsCollection(UltraGridRow row) { m_row = row; }
		private List<UltraGridChildBand> List()
		{
			var list = new List<UltraGridChildBand>();
			foreach (UltraGridBand b in m_row.Grid.DisplayLayout.Bands) if (b.ParentBand == m_row.Band) list.Add(new UltraGridChildBand(m_row, b));
			return list;
		}
		public int Count { get { return List().Count; } }
		public UltraGridChildBand this[int index] { get { return List()[index]; } }
		public UltraGridChildBand this[string key] { get { return List().Find(c => c.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return List().Exists(c => c.Key == key); }
		public IEnumerator<UltraGridChildBand> GetEnumerator() { return List().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>A row of the grid, over one row of the data source.</summary>
	public class UltraGridRow
	{
		internal UltraGridRow(UltraGrid grid, UltraGridBand band, UltraDataRow data, UltraGridRow parent)
		{
			Grid = grid; Band = band; ListObject = data; ParentRow = parent;
			Cells = new CellsCollection(this);
			m_childBands = new ChildBandsCollection(this);
			// colours set on a row (alarm states) show at once
			Appearance.SubObjectPropChanged += delegate { Grid.InvalidateView(); };
		}
		internal UltraGrid Grid { get; }
		public UltraGridBand Band { get; }
		public UltraDataRow ListObject { get; }
		public UltraGridRow ParentRow { get; }
		public CellsCollection Cells { get; }
		private readonly ChildBandsCollection m_childBands;
		/// <summary>The row's child bands; null for a row of a band that has none (callers test for null).</summary>
		public ChildBandsCollection ChildBands { get { return m_childBands.Count == 0 ? null : m_childBands; } }
		public Appearance Appearance { get; } = new Appearance();
		public object Tag { get; set; }
		public int Height { get; set; }
		private bool m_expanded;
		/// <summary>An expanded row shows its child rows below it.</summary>
		public bool Expanded { get { return m_expanded; } set { m_expanded = value; Grid.InvalidateView(); } }

		private bool m_hidden;
		public bool Hidden { get { return m_hidden; } set { m_hidden = value; Grid.InvalidateView(); } }

		/// <summary>The row's place among its sibling rows as the grid shows them.</summary>
		public int Index { get { return Grid.SiblingRows(this).IndexOf(this); } }
		/// <summary>The row's place in its data-source collection.</summary>
		public int ListIndex { get { return ListObject.Index; } }

		public object GetCellValue(UltraGridColumn column)
		{
			UltraDataColumn dc = DataColumn(column);
			return dc == null ? null : ListObject.GetCellValue(dc);
		}
		public object GetCellValue(string key) { return GetCellValue(Band.Columns[key]); }
		internal void SetCellValue(UltraGridColumn column, object value)
		{
			UltraDataColumn dc = DataColumn(column);
			if (dc == null) return;
			ListObject.SetCellValue(dc, value);
		}
		internal UltraDataColumn DataColumn(UltraGridColumn column)
		{
			return ListObject.Band.Columns.Exists(column.Key) ? ListObject.Band.Columns[column.Key] : null;
		}

		public bool Selected
		{
			get { return Grid.Selected.Rows.Contains(this); }
			set { if (value) Grid.Selected.Rows.Add(this); else Grid.Selected.Rows.Remove(this); }
		}

		public void Activate() { Grid.ActiveRow = this; }
		public void ExpandAll() { Expanded = true; foreach (UltraGridChildBand b in m_childBands) foreach (UltraGridRow r in b.Rows) r.ExpandAll(); }
		public void Refresh() { Grid.InvalidateView(); }
		/// <summary>Removes the row's data from the data source.</summary>
		public bool Delete() { return Delete(true); }
		public bool Delete(bool displayPrompt)
		{
			UltraDataRowsCollection rows = ListObject.ParentRow == null ? ListObject.Band.DataSource.Rows : ListObject.ParentRow.GetChildRows(ListObject.Band);
			rows.Remove(ListObject);
			return true;
		}
		public RowsCollection ParentCollection { get { return Grid.SiblingRows(this); } }
	}

	/// <summary>Rows of one band under one parent (or the root rows), in the order the grid shows them.</summary>
	public class RowsCollection : IEnumerable<UltraGridRow>, IEnumerable
	{
		private readonly List<UltraGridRow> m_rows;
		internal RowsCollection(List<UltraGridRow> rows, UltraGridBand band) { m_rows = rows; Band = band; }
		public UltraGridBand Band { get; }
		public int Count { get { return m_rows.Count; } }
		public UltraGridRow this[int index] { get { return m_rows[index]; } }
		public int IndexOf(UltraGridRow row) { return m_rows.IndexOf(row); }
		public bool Contains(UltraGridRow row) { return m_rows.Contains(row); }
		public UltraGridRow GetRowWithListIndex(int listIndex) { return m_rows.Find(r => r.ListIndex == listIndex); }
		public UltraGridRow[] All { get { return m_rows.ToArray(); } }
		public void ExpandAll(bool recursive) { foreach (var r in m_rows) r.ExpandAll(); }
		public IEnumerator<UltraGridRow> GetEnumerator() { return m_rows.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_rows.GetEnumerator(); }
	}

	public class SelectedRowsCollection : IEnumerable<UltraGridRow>, IEnumerable
	{
		private readonly List<UltraGridRow> m_rows = new List<UltraGridRow>();
		private readonly UltraGrid m_grid;
		internal SelectedRowsCollection(UltraGrid grid) { m_grid = grid; }
		public int Count { get { m_grid.Prune(); return m_rows.Count; } }
		public UltraGridRow this[int index] { get { m_grid.Prune(); return m_rows[index]; } }
		public bool Contains(UltraGridRow row) { return m_rows.Contains(row); }
		public void Add(UltraGridRow row)
		{
			if (m_rows.Contains(row)) return;
			if (m_grid.RowSelectType(row.Band) != SelectType.Extended) m_rows.Clear();
			m_rows.Add(row);
			m_grid.SelectionChanged();
		}
		public void AddRange(UltraGridRow[] rows) { foreach (var r in rows) Add(r); }
		public void Remove(UltraGridRow row) { if (m_rows.Remove(row)) m_grid.SelectionChanged(); }
		public void Clear() { if (m_rows.Count == 0) return; m_rows.Clear(); m_grid.SelectionChanged(); }
		internal List<UltraGridRow> List { get { return m_rows; } }
		public IEnumerator<UltraGridRow> GetEnumerator() { m_grid.Prune(); return new List<UltraGridRow>(m_rows).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class Selected
	{
		internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }
		public SelectedRowsCollection Rows { get; }
	}

	/// <summary>The grid's scroll region of rows.</summary>
	public class RowScrollRegion
	{
		private readonly UltraGrid m_grid;
		internal RowScrollRegion(UltraGrid grid) { m_grid = grid; }
		/// <summary>Scrolls the view, once the rows are shown, so that the row is in sight.</summary>
		public void ScrollRowIntoView(UltraGridRow row) { m_grid.ScrollTo = row; m_grid.InvalidateView(); }
	}

	/// <summary>Base of the grid controls.</summary>
	public abstract class UltraGridBase : UserControl, ISupportInitialize
	{
		public abstract UltraGridLayout DisplayLayout { get; }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }
	}

	/// <summary>
	/// A grid bound to an UltraDataSource. Its rows are made from the data source's rows (sorted by the bands'
	/// sorted columns) and shown as the rows of a DataGridView; selection and clicks on the view reach them.
	/// </summary>
	public class UltraGrid : UltraGridBase
	{
		private readonly DataGridView m_view;
		private readonly UltraGridLayout m_layout;
		private object m_dataSource;
		private bool m_rowsDirty = true, m_viewPending, m_syncing, m_initialized;
		private int m_updateLevel, m_initLevel;
		private List<UltraGridRow> m_rootRows = new List<UltraGridRow>();
		private readonly Dictionary<UltraDataRow, UltraGridRow> m_rowFor = new Dictionary<UltraDataRow, UltraGridRow>();
		private readonly Dictionary<UltraGridRow, Dictionary<UltraGridBand, List<UltraGridRow>>> m_childRows = new Dictionary<UltraGridRow, Dictionary<UltraGridBand, List<UltraGridRow>>>();
		private UltraGridRow m_activeRow;
		internal UltraGridRow ScrollTo;

		public UltraGrid()
		{
			m_layout = new UltraGridLayout(this);
			Selected = new Selected(this);
			m_view = new DataGridView
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				AutoGenerateColumns = false,
				BackgroundColor = SystemColors.Window,
			};
			m_view.SelectionChanged += View_SelectionChanged;
			m_view.CellDoubleClick += View_CellDoubleClick;
			m_view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
			m_view.CellValueChanged += View_CellValueChanged;
			m_view.CellContentClick += View_CellContentClick;
			m_view.CellClick += View_CellClick;
			m_view.CellPainting += View_CellPainting;
			m_view.MouseClick += View_MouseClick;
			m_view.CellMouseUp += (s, e) => OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + CellOrigin(e).X, e.Y + CellOrigin(e).Y, e.Delta));
			m_view.DataError += (s, e) => e.ThrowException = false;
			m_view.ColumnWidthChanged += View_ColumnWidthChanged;
			m_view.ColumnDisplayIndexChanged += View_ColumnDisplayIndexChanged;
			Controls.Add(m_view);
		}

		public override UltraGridLayout DisplayLayout { get { return m_layout; } }
		public Selected Selected { get; }
		public string HelpString { get; set; }
		public bool UpdateMode { get; set; }

		public event InitializeLayoutEventHandler InitializeLayout;
		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event BandEventHandler AfterSortChange;
		public event DoubleClickRowEventHandler DoubleClickRow;
		public event CellEventHandler AfterCellUpdate;
		public event CellEventHandler CellChange;
		public event CellEventHandler ClickCellButton;
		public event AfterColPosChangedEventHandler AfterColPosChanged;
		public event LinkClickedEventHandler LinkClicked;

		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				if (m_dataSource is UltraDataSource old) { old.DataChanged -= Source_DataChanged; old.CellDataUpdated -= Source_CellDataUpdated; }
				m_dataSource = value;
				if (value is UltraDataSource uds) { uds.DataChanged += Source_DataChanged; uds.CellDataUpdated += Source_CellDataUpdated; }
				m_initialized = false;
				InvalidateRows();
			}
		}
		public string DataMember { get; set; }

		public void DataBind() { m_initialized = false; InvalidateRows(); }
		public void UpdateData() { if (m_view.IsCurrentCellInEditMode) m_view.EndEdit(); }
		public void BeginUpdate() { m_updateLevel++; }
		public void EndUpdate() { if (m_updateLevel > 0) m_updateLevel--; if (m_updateLevel == 0) InvalidateView(); }
		public override void BeginInit() { base.BeginInit(); m_initLevel++; }
		public override void EndInit() { base.EndInit(); if (m_initLevel > 0) m_initLevel--; InvalidateRows(); }

		private void Source_DataChanged(object sender, EventArgs e) { InvalidateRows(); }
		private void Source_CellDataUpdated(object sender, CellDataUpdatedEventArgs e) { }

		/// <summary>The root rows (band 0).</summary>
		public RowsCollection Rows { get { EnsureRows(); return new RowsCollection(m_rootRows, m_layout.Bands.Count > 0 ? m_layout.Bands.At(0) : null); } }

		public RowScrollRegion ActiveRowScrollRegion { get { return new RowScrollRegion(this); } }

		public UltraGridRow ActiveRow
		{
			get { EnsureRows(); return m_activeRow != null && m_rowFor.ContainsValue(m_activeRow) ? m_activeRow : null; }
			set { m_activeRow = value; if (value != null && !value.Selected && RowSelectType(value.Band) != SelectType.None) { } SyncViewSelection(); }
		}

		internal SelectType RowSelectType(UltraGridBand band)
		{
			SelectType t = band != null && band.Override.SelectTypeRow != SelectType.Default ? band.Override.SelectTypeRow : m_layout.Override.SelectTypeRow;
			return t == SelectType.Default ? SelectType.Extended : t;
		}

		/// <summary>Makes the bands and columns from the data source's bands (once per binding) and raises InitializeLayout.</summary>
		internal void EnsureBands()
		{
			var uds = m_dataSource as UltraDataSource;
			if (uds == null) return;
			AddBand(uds.Band, null);
			if (!m_initialized && m_initLevel == 0)
			{
				m_initialized = true;
				InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(m_layout));
			}
		}

		private void AddBand(UltraDataBand dataBand, UltraGridBand parent)
		{
			UltraGridBand band = parent == null ? (m_layout.Bands.Count > 0 ? m_layout.Bands.At(0) : null) : m_layout.Bands.Find(dataBand.Key);
			if (band == null)
			{
				band = new UltraGridBand(dataBand.Key, -1);
				m_layout.Bands.Add(band);
			}
			else if (parent == null && band.Key != dataBand.Key) band.Key = dataBand.Key;
			band.ParentBand = parent;
			foreach (UltraDataColumn dc in dataBand.Columns)
			{
				UltraGridColumn c = band.Columns.Find(dc.Key);
				if (c == null) { c = new UltraGridColumn(dc.Key); band.Columns.Add(c); }
				c.IsBound = true;
				c.DataType = dc.DataType;
			}
			foreach (UltraDataBand child in dataBand.ChildBands) AddBand(child, band);
		}

		internal void InvalidateRows()
		{
			m_rowsDirty = true;
			InvalidateView();
		}

		private void EnsureRows()
		{
			if (!m_rowsDirty) return;
			m_rowsDirty = false;
			EnsureBands();
			var old = new Dictionary<UltraDataRow, UltraGridRow>(m_rowFor);
			m_rowFor.Clear();
			m_childRows.Clear();
			var uds = m_dataSource as UltraDataSource;
			m_rootRows = uds == null || m_layout.Bands.Count == 0 ? new List<UltraGridRow>() : MakeRows(uds.Rows, m_layout.Bands.At(0), null, old);
		}

		private List<UltraGridRow> MakeRows(UltraDataRowsCollection dataRows, UltraGridBand band, UltraGridRow parent, Dictionary<UltraDataRow, UltraGridRow> old)
		{
			var list = new List<UltraGridRow>();
			foreach (UltraDataRow d in dataRows)
			{
				UltraGridRow r;
				if (!old.TryGetValue(d, out r)) r = new UltraGridRow(this, band, d, parent);
				m_rowFor[d] = r;
				list.Add(r);
				var children = new Dictionary<UltraGridBand, List<UltraGridRow>>();
				foreach (UltraDataBand db in d.Band.ChildBands)
				{
					UltraGridBand gb = m_layout.Bands.Find(db.Key);
					if (gb != null) children[gb] = MakeRows(d.GetChildRows(db), gb, r, old);
				}
				m_childRows[r] = children;
			}
			if (band.SortedColumns.Count > 0)
			{
				var keyed = new List<KeyValuePair<int, UltraGridRow>>();
				for (int i = 0; i < list.Count; i++) keyed.Add(new KeyValuePair<int, UltraGridRow>(i, list[i]));
				keyed.Sort((a, b) => { int c = band.SortedColumns.Compare(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
				list = keyed.ConvertAll(k => k.Value);
			}
			return list;
		}

		internal RowsCollection ChildRows(UltraGridRow parent, UltraGridBand band)
		{
			EnsureRows();
			Dictionary<UltraGridBand, List<UltraGridRow>> children;
			List<UltraGridRow> rows;
			if (m_childRows.TryGetValue(parent, out children) && children.TryGetValue(band, out rows)) return new RowsCollection(rows, band);
			return new RowsCollection(new List<UltraGridRow>(), band);
		}

		internal RowsCollection SiblingRows(UltraGridRow row)
		{
			return row.ParentRow == null ? Rows : ChildRows(row.ParentRow, row.Band);
		}

		/// <summary>Drops selected and active rows whose data is gone.</summary>
		internal void Prune()
		{
			EnsureRows();
			Selected.Rows.List.RemoveAll(r => !m_rowFor.ContainsKey(r.ListObject) || m_rowFor[r.ListObject] != r);
		}

		internal void SelectionChanged()
		{
			SyncViewSelection();
			AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}

		/// <summary>The cell's value list, else the column's (a number names one of the layout's lists).</summary>
		internal ValueList ListOf(UltraGridRow row, UltraGridColumn column)
		{
			object list = row.Cells.ValueListOf(column) ?? column.ValueList;
			return list as ValueList ?? (list is int id ? m_layout.ValueLists.Find(id) : null);
		}

		internal string FormatCell(UltraGridRow row, UltraGridColumn column)
		{
			object value = row.GetCellValue(column);
			if (value == null || value is DBNull) return column.NullText ?? "";
			var vl = ListOf(row, column);
			if (vl != null) return ValueLists.TextFor(vl, value);
			if (!string.IsNullOrEmpty(column.Format) && value is IFormattable f) return f.ToString(column.Format, column.FormatInfo);
			return value.ToString();
		}

		// ---- the view ----

		/// <summary>
		/// Shows the rows again once the grid is shown (and not while it is being initialised or updated), so
		/// the form's InitializeLayout handler is attached before the layout is first made.
		/// </summary>
		internal void InvalidateView()
		{
			if (m_updateLevel > 0 || m_initLevel > 0 || !IsHandleCreated || IsDisposed || m_viewPending) return;
			m_viewPending = true;
			BeginInvoke((MethodInvoker)delegate { m_viewPending = false; RefreshView(); });
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			RefreshView();
		}

		/// <summary>Repaints; the rows are shown again later on the grid's own thread (Mono calls Refresh on every Enabled change, from any thread).</summary>
		public override void Refresh() { InvalidateView(); base.Refresh(); }

		private List<UltraGridColumn> m_viewColumns = new List<UltraGridColumn>();
		private readonly Dictionary<UltraGridBand, List<UltraGridColumn>> m_slots = new Dictionary<UltraGridBand, List<UltraGridColumn>>();
		private UltraGridBand m_head;

		/// <summary>
		/// Shows the rows in the DataGridView: the root rows and, under each expanded row, its child rows. The view's
		/// columns are those of the first band that shows headers.
		/// </summary>
		private void RefreshView()
		{
			if (IsDisposed) return;
			EnsureRows();
			m_syncing = true;
			try
			{
				List<UltraGridColumn> cols = MakeSlots();
				UltraGridBand band = m_head;
				if (!SameColumns(cols))
				{
					m_view.Rows.Clear();
					m_view.Columns.Clear();
					foreach (UltraGridColumn c in cols)
					{
						DataGridViewColumn vc = c?.Style == ColumnStyle.Button ? (DataGridViewColumn)new DataGridViewButtonColumn() : c?.DataType == typeof(bool) ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
						vc.Name = c?.Key;
						vc.SortMode = DataGridViewColumnSortMode.Programmatic;
						m_view.Columns.Add(vc);
					}
					m_viewColumns = cols;
				}
				AllowColMoving moving = band == null || band.Override.AllowColMoving == AllowColMoving.Default ? m_layout.Override.AllowColMoving : band.Override.AllowColMoving;
				m_view.AllowUserToOrderColumns = moving != AllowColMoving.NotAllowed;
				for (int i = 0; i < cols.Count; i++)
				{
					// a column is as wide as the widest least width of the bands' columns shown in it
					int width = cols[i]?.Width ?? 0;
					foreach (List<UltraGridColumn> slots in m_slots.Values) if (i < slots.Count && slots[i] != null) width = Math.Max(width, slots[i].MinWidth);
					m_view.Columns[i].HeaderText = cols[i]?.Header.Caption ?? "";
					if (m_layout.AutoFitStyle != AutoFitStyle.ResizeAllColumns && m_view.Columns[i].Width != Math.Max(width, 5)) m_view.Columns[i].Width = Math.Max(width, 5);
					m_view.Columns[i].HeaderCell.SortGlyphDirection = cols[i] == null || !band.SortedColumns.Contains(cols[i]) ? SortOrder.None : cols[i].SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.Ascending;
				}
				m_view.AutoSizeColumnsMode = m_layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				m_view.MultiSelect = band == null || RowSelectType(band) == SelectType.Extended;
				m_view.ColumnHeadersVisible = band == null || band.ColHeadersVisible;

				var shown = new List<UltraGridRow>();
				AddShown(shown, m_rootRows);
				m_view.RowHeadersVisible = shown.Exists(HasChildren);
				// Mono keeps the view scrolled past fewer rows: making the first row current scrolls back (the active row is made current below)
				if (m_view.Rows.Count > shown.Count) { while (m_view.Rows.Count > shown.Count) m_view.Rows.RemoveAt(m_view.Rows.Count - 1); if (shown.Count > 0 && cols.Count > 0) m_view.CurrentCell = m_view.Rows[0].Cells[0]; }
				else if (m_view.Rows.Count < shown.Count && cols.Count > 0) m_view.Rows.Add(shown.Count - m_view.Rows.Count);
				if (cols.Count == 0) return;
				for (int i = 0; i < shown.Count; i++)
				{
					DataGridViewRow vr = m_view.Rows[i];
					UltraGridRow r = shown[i];
					vr.Tag = r;
					for (int c = 0; c < cols.Count; c++)
					{
						UltraGridColumn col = SlotColumn(r, c);
						object v = col == null ? null : r.GetCellValue(col);
						object display = vr.Cells[c] is DataGridViewCheckBoxCell ? (v is bool ? v : false) : (object)(col == null ? "" : FormatCell(r, col));
						if (!Equals(vr.Cells[c].Value, display)) vr.Cells[c].Value = display;
						// a cell with a value list takes its value from the list (a click shows it)
						bool readOnly = col == null || !CanEdit(r, col) || ListOf(r, col) != null;
						if (vr.Cells[c].ReadOnly != readOnly) vr.Cells[c].ReadOnly = readOnly;
					}
					Color fore = r.Appearance.ForeColor, back = r.Appearance.BackColor;
					if (back.IsEmpty && r.Band.Override.RowAppearance != null) back = r.Band.Override.RowAppearance.BackColor;
					vr.DefaultCellStyle.ForeColor = fore;
					vr.DefaultCellStyle.BackColor = back;
				}
				SyncViewSelectionCore();
				ScrollTo = null;
			}
			finally { m_syncing = false; }
		}

		/// <summary>
		/// Gives each shown band its column under each column of the view: the column of the header band's key, else
		/// (where the header band has no column of its key) its own column of that place. Gives the header columns.
		/// </summary>
		private List<UltraGridColumn> MakeSlots()
		{
			m_slots.Clear();
			var bands = new List<UltraGridBand>();
			foreach (UltraGridBand b in m_layout.Bands) if (!b.Hidden && (b.ParentBand != null || b.Index == 0)) bands.Add(b);
			m_head = bands.Find(b => b.ColHeadersVisible && b.GetVisibleColumns().Count > 0) ?? (bands.Count > 0 ? bands[0] : null);
			List<UltraGridColumn> cols = m_head == null ? new List<UltraGridColumn>() : m_head.GetVisibleColumns();
			int n = cols.Count;
			foreach (UltraGridBand b in bands)
			{
				List<UltraGridColumn> own = b.GetVisibleColumns(), slots = new List<UltraGridColumn>();
				for (int i = 0; i < Math.Max(own.Count, cols.Count); i++)
				{
					UltraGridColumn same = i < cols.Count ? own.Find(c => c.Key == cols[i].Key) : null;
					slots.Add(same ?? (i < own.Count && !cols.Exists(c => c.Key == own[i].Key) ? own[i] : null));
				}
				m_slots[b] = slots;
				n = Math.Max(n, slots.Count);
			}
			while (cols.Count < n) cols.Add(null);
			return cols;
		}

		private UltraGridColumn SlotColumn(UltraGridRow row, int slot)
		{
			List<UltraGridColumn> slots;
			return row != null && m_slots.TryGetValue(row.Band, out slots) && slot >= 0 && slot < slots.Count ? slots[slot] : null;
		}

		/// <summary>Adds the rows to show (those of a band that shows a column), each expanded one followed by its child rows.</summary>
		private void AddShown(List<UltraGridRow> shown, List<UltraGridRow> rows)
		{
			foreach (UltraGridRow r in rows)
			{
				List<UltraGridColumn> slots;
				if (r.Hidden || !m_slots.TryGetValue(r.Band, out slots)) continue;
				if (slots.Exists(c => c != null)) shown.Add(r);
				if (r.Expanded) foreach (List<UltraGridRow> children in m_childRows[r].Values) AddShown(shown, children);
			}
		}

		private bool HasChildren(UltraGridRow row)
		{
			foreach (List<UltraGridRow> children in m_childRows[row].Values) if (children.Count > 0) return true;
			return false;
		}

		private bool SameColumns(List<UltraGridColumn> cols)
		{
			if (cols.Count != m_viewColumns.Count || cols.Count != m_view.Columns.Count) return false;
			for (int i = 0; i < cols.Count; i++) if (cols[i] != m_viewColumns[i]) return false;
			return true;
		}

		private bool CanEdit(UltraGridRow r, UltraGridColumn c)
		{
			if (c.CellActivation == Activation.NoEdit || c.CellActivation == Activation.Disabled || c.CellActivation == Activation.ActivateOnly) return false;
			if (r.DataColumn(c)?.ReadOnly == DefaultableBoolean.True) return false;
			DefaultableBoolean allow = c.Band.Override.AllowUpdate != DefaultableBoolean.Default ? c.Band.Override.AllowUpdate : m_layout.Override.AllowUpdate;
			CellClickAction click = c.CellClickAction != CellClickAction.Default ? c.CellClickAction : m_layout.Override.CellClickAction;
			return allow != DefaultableBoolean.False && click != CellClickAction.RowSelect;
		}

		private void SyncViewSelection()
		{
			if (m_syncing) return;
			m_syncing = true;
			try { SyncViewSelectionCore(); } finally { m_syncing = false; }
		}

		/// <summary>Selects the selected rows in the view; the active row is the view's current row, and shows selected.</summary>
		private void SyncViewSelectionCore()
		{
			foreach (DataGridViewRow vr in m_view.Rows)
				if (vr.Tag == m_activeRow && m_activeRow != null && m_view.CurrentCell?.RowIndex != vr.Index)
					m_view.CurrentCell = vr.Cells[Math.Max(0, m_view.CurrentCell?.ColumnIndex ?? 0)];
			// the row to scroll to is made current: Mono scrolls the view to its current cell only (it keeps
			// FirstDisplayedScrollingRowIndex without scrolling); the selection below stays the grid's
			foreach (DataGridViewRow vr in m_view.Rows)
				if (vr.Tag == ScrollTo && ScrollTo != null && !vr.Displayed)
					m_view.CurrentCell = vr.Cells[Math.Max(0, m_view.CurrentCell?.ColumnIndex ?? 0)];
			foreach (DataGridViewRow vr in m_view.Rows)
			{
				var r = vr.Tag as UltraGridRow;
				bool sel = r != null && (Selected.Rows.Contains(r) || r == m_activeRow);
				if (vr.Selected != sel) vr.Selected = sel;
			}
		}

		private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			UltraGridColumn col = e.Column.Index < m_viewColumns.Count ? m_viewColumns[e.Column.Index] : null;
			if (m_syncing || col == null) return;
			m_syncing = true;
			try { col.Width = e.Column.Width; } finally { m_syncing = false; }
			AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(PosChanged.Sized, new[] { col.Header }));
		}

		/// <summary>A column dragged to another place of the view takes that place among the band's headers.</summary>
		private void View_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
		{
			UltraGridColumn col = e.Column.Index < m_viewColumns.Count ? m_viewColumns[e.Column.Index] : null;
			if (m_syncing || col == null) return;
			m_syncing = true;
			try
			{
				foreach (DataGridViewColumn vc in m_view.Columns)
					if (vc.Index < m_viewColumns.Count && m_viewColumns[vc.Index] != null) m_viewColumns[vc.Index].Header.VisiblePosition = vc.DisplayIndex;
			}
			finally { m_syncing = false; }
			AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(PosChanged.Moved, new[] { col.Header }));
		}

		private void View_SelectionChanged(object sender, EventArgs e)
		{
			if (m_syncing) return;
			var rows = Selected.Rows.List;
			rows.Clear();
			foreach (DataGridViewRow vr in m_view.SelectedRows) if (vr.Tag is UltraGridRow r) rows.Add(r);
			if (m_view.CurrentRow?.Tag is UltraGridRow cur) m_activeRow = cur;
			AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}

		private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			if (m_view.Rows[e.RowIndex].Tag is UltraGridRow r) DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(r));
		}

		private void View_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			UltraGridRow r = m_view.Rows[e.RowIndex].Tag as UltraGridRow;
			UltraGridColumn col = SlotColumn(r, e.ColumnIndex);
			if (m_view.Columns[e.ColumnIndex] is DataGridViewButtonColumn && col != null) ClickCellButton?.Invoke(this, new CellEventArgs(r.Cells[col]));
		}

		/// <summary>A click on an editable cell with a value list drops the list down over it; the item picked gives the cell its data value.</summary>
		private void View_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridRow r = e.RowIndex >= 0 ? m_view.Rows[e.RowIndex].Tag as UltraGridRow : null;
			UltraGridColumn col = SlotColumn(r, e.ColumnIndex);
			if (col == null || !PicksFromList(r, col)) return;
			ValueList list = ListOf(r, col);
			var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = m_view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false) };
			foreach (ValueListItem item in list.ValueListItems) box.Items.Add(item.DisplayText);
			box.SelectedIndex = ValueLists.IndexOfValue(list, r.GetCellValue(col));
			box.SelectionChangeCommitted += delegate { if (box.SelectedIndex >= 0) SetCell(r.Cells[col], list.ValueListItems[box.SelectedIndex].DataValue); };
			box.DropDownClosed += delegate { BeginInvoke((MethodInvoker)delegate { m_view.Focus(); box.Dispose(); }); };
			m_view.Controls.Add(box);
			box.Focus();
			box.DroppedDown = true;
		}

		private bool PicksFromList(UltraGridRow r, UltraGridColumn col) { return CanEdit(r, col) && ListOf(r, col) != null; }

		/// <summary>Draws the drop-down button of a cell that picks from a list, and the expansion sign of a row with child rows.</summary>
		private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			UltraGridRow r = e.RowIndex >= 0 ? m_view.Rows[e.RowIndex].Tag as UltraGridRow : null;
			UltraGridColumn col = SlotColumn(r, e.ColumnIndex);
			bool list = col != null && PicksFromList(r, col);
			if (r == null || (e.ColumnIndex >= 0 ? !list : !HasChildren(r))) return;
			e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
			if (list) ControlPaint.DrawComboButton(e.Graphics, e.CellBounds.Right - 17, e.CellBounds.Top + 1, 16, e.CellBounds.Height - 3, ButtonState.Normal);
			else TextRenderer.DrawText(e.Graphics, r.Expanded ? "-" : "+", m_view.Font, e.CellBounds, e.CellStyle.ForeColor);
			e.Handled = true;
		}

		/// <summary>A click on the header of a row with child rows expands or collapses it.</summary>
		private void View_MouseClick(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hit = m_view.HitTest(e.X, e.Y);
			if (hit.Type == DataGridViewHitTestType.RowHeader && m_view.Rows[hit.RowIndex].Tag is UltraGridRow r && HasChildren(r)) r.Expanded = !r.Expanded;
		}

		private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (m_syncing || e.RowIndex < 0 || e.ColumnIndex < 0) return;
			var r = m_view.Rows[e.RowIndex].Tag as UltraGridRow;
			UltraGridColumn col = SlotColumn(r, e.ColumnIndex);
			if (col != null) SetCell(r.Cells[col], m_view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
		}

		/// <summary>Stores a value the user gave a cell, as the column's data type.</summary>
		private void SetCell(UltraGridCell cell, object v)
		{
			Type t = cell.Column.DataType;
			try { if (t != null && v != null && !t.IsInstanceOfType(v)) v = Convert.ChangeType(v, t); } catch (Exception) { return; }
			CellChange?.Invoke(this, new CellEventArgs(cell));
			cell.Value = v;
			AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
		}

		private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			UltraGridBand band = m_head;
			if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || band == null || m_viewColumns[e.ColumnIndex] == null) return;
			HeaderClickAction action = band.Override.HeaderClickAction != HeaderClickAction.Default ? band.Override.HeaderClickAction : m_layout.Override.HeaderClickAction;
			if (action != HeaderClickAction.SortSingle && action != HeaderClickAction.SortMulti) return;
			UltraGridColumn col = m_viewColumns[e.ColumnIndex];
			bool descending = band.SortedColumns.Contains(col) && col.SortIndicator == SortIndicator.Ascending;
			if (action == HeaderClickAction.SortSingle || (ModifierKeys & Keys.Control) == 0) band.SortedColumns.Clear();
			band.SortedColumns.Add(col, descending);
			AfterSortChange?.Invoke(this, new BandEventArgs(band));
		}

		private Point CellOrigin(DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0 && e.ColumnIndex < 0) return Point.Empty;
			Rectangle r = m_view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			return r.Location;
		}

		internal UltraGridRow RowFromPoint(Point p)
		{
			DataGridView.HitTestInfo hit = m_view.HitTest(p.X, p.Y);
			return hit.RowIndex >= 0 ? m_view.Rows[hit.RowIndex].Tag as UltraGridRow : null;
		}

		internal UltraGridCell CellFromPoint(Point p)
		{
			DataGridView.HitTestInfo hit = m_view.HitTest(p.X, p.Y);
			if (hit.RowIndex < 0 || hit.ColumnIndex < 0) return null;
			var r = m_view.Rows[hit.RowIndex].Tag as UltraGridRow;
			UltraGridColumn col = SlotColumn(r, hit.ColumnIndex);
			return col == null ? null : r.Cells[col];
		}
	}
}
