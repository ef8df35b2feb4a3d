// Stand-in (not the maker's code): the layout objects of the grid (bands, columns, overrides, settings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AllowAddNew { Default, No, Yes, KeepRowsInSameBand, TemplateOnTop, TemplateOnBottom, FixedAddRowOnTop, FixedAddRowOnBottom, TemplateOnTopWithTabRepeat }
	public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSizing { Default, None, Free, Synchronized }
	public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnCellActivate, OnRowActivate }
	public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }
	public enum ColumnStyle { Default, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button, DropDownCalendar, Date, DateWithoutDropDown, DateTime, DateTimeWithoutDropDown, Time, TimeWithSpin, Double, Integer, Currency, Color, Font, Image, URL, FormattedText, MaskedDateTimeWithDropDown }
	public enum FixedHeaderIndicator { Default, Button, None, InSwapDropDown }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum HeaderPlacement { Default, RepeatOnBreak, FixedOnTop, OncePerRowIsland, OncePerGroupedRowIsland }
	public enum LoadStyle { PreloadRows, LoadOnDemand }
	public enum Nullable { Automatic, Null, EmptyString, Nothing, Disallow }
	public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
	public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ScrollStyle { Deferred, Immediate }
	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }
	public enum SortIndicator { Default, None, Ascending, Descending, Disabled }
	public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
	public enum ViewStyle { SingleBand, MultiBand }
	public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
	public enum DefaultableBooleanRowSelectors { Default, True, False }
	public enum AllowRowSummaries { Default, False, True, BasedOnDataType, SingleSummary, SingleSummaryBasedOnDataType }
	[Flags] public enum PropertyCategories { None = 0, AppearanceCollection = 1, Bands = 2, ColScrollRegions = 4, General = 8, Groups = 16, RowScrollRegions = 32, SortedColumns = 64, ValueLists = 128, UnboundColumns = 256, Summaries = 512, ColumnFilters = 1024, All = 0x7fffffff }
	public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }

	/// <summary>Settings a grid, band or column gives the rows, cells and headers below it.</summary>
	public class UltraGridOverride
	{
		public AllowAddNew AllowAddNew { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSizing AllowColSizing { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public AllowRowSummaries AllowRowSummaries { get; set; }
		public Appearance ActiveCellAppearance { get; set; }
		public Appearance ActiveRowAppearance { get; set; }
		public Appearance CardAreaAppearance { get; set; }
		public Appearance CellAppearance { get; set; }
		public Appearance GroupByRowAppearance { get; set; }
		public Appearance HeaderAppearance { get; set; }
		public Appearance RowAppearance { get; set; }
		public Appearance RowSelectorAppearance { get; set; }
		public Appearance SelectedRowAppearance { get; set; }
		public Appearance TemplateAddRowAppearance { get; set; }
		public Appearance FixedCellAppearance { get; set; }
		public Appearance FixedRowAppearance { get; set; }
		public Appearance FixedRowCellAppearance { get; set; }
		public Color FixedCellSeparatorColor { get; set; }
		public UIElementBorderStyle BorderStyleCardArea { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleFilterCell { get; set; }
		public UIElementBorderStyle BorderStyleFilterOperator { get; set; }
		public UIElementBorderStyle BorderStyleFilterRow { get; set; }
		public UIElementBorderStyle BorderStyleHeader { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
		public UIElementBorderStyle BorderStyleRowSelector { get; set; }
		public UIElementBorderStyle BorderStyleSpecialRowSeparator { get; set; }
		public UIElementBorderStyle BorderStyleSummaryFooter { get; set; }
		public UIElementBorderStyle BorderStyleSummaryFooterCaption { get; set; }
		public UIElementBorderStyle BorderStyleSummaryValue { get; set; }
		public UIElementBorderStyle BorderStyleTemplateAddRow { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public int CellPadding { get; set; }
		public int CellSpacing { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public ShowExpansionIndicator ExpansionIndicator { get; set; }
		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public HeaderPlacement HeaderPlacement { get; set; }
		public int MinRowHeight { get; set; }
		public int DefaultRowHeight { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
		public RowSizing RowSizing { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public DefaultableBoolean WrapHeaderText { get; set; }
		public ButtonDisplayStyle ButtonStyle { get; set; }
	}

	public class GroupByBox
	{
		public Appearance Appearance { get; set; }
		public Appearance BandLabelAppearance { get; set; }
		public Appearance PromptAppearance { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public bool Hidden { get; set; }
		public string Prompt { get; set; }
	}

	public class ColumnHeader
	{
		internal ColumnHeader(UltraGridColumn column) { Column = column; }
		public UltraGridColumn Column { get; }
		public UltraGridBand Band { get { return Column.Band; } }
		private string m_caption;
		public string Caption { get { return m_caption ?? Column.Key; } set { m_caption = value; Column.Band?.Layout?.Grid?.InvalidateView(); } }
		private int m_position = -1;
		public int VisiblePosition { get { return m_position < 0 ? (Column.Band == null ? 0 : Column.Band.Columns.IndexOf(Column)) : m_position; } set { m_position = value; Column.Band?.Layout?.Grid?.InvalidateView(); } }
		public bool Fixed { get; set; }
		public Appearance Appearance { get; set; }
		public string ToolTipText { get; set; }
	}

	/// <summary>A column of a band, bound by key to a column of the data source.</summary>
	public class UltraGridColumn
	{
		private bool m_hidden;
		private int m_width = 100;
		private SortIndicator m_sort;

		public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader(this); CellAppearance = new Appearance(); }
		public UltraGridColumn(string key, int groupIndex) : this(key) { }
		/// <summary>A column whose value list is the layout's list of that number (ValueList(int)), or the list given.</summary>
		public UltraGridColumn(string key, int groupIndex, object valueList) : this(key) { ValueList = valueList; }
		public UltraGridColumn(string key, int groupIndex, object valueList, string bandKey) : this(key) { ValueList = valueList; }
		public UltraGridColumn(string key, int groupIndex, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key) { ValueList = valueList; m_sort = sortIndicator; m_hidden = hidden; }

		public string Key { get; }
		public object Tag { get; set; }
		public UltraGridBand Band { get; internal set; }
		public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
		public ColumnHeader Header { get; }
		public bool Hidden { get { return m_hidden; } set { m_hidden = value; Band?.Layout?.Grid?.InvalidateView(); } }
		public int Width { get { return m_width; } set { m_width = value; Band?.Layout?.Grid?.InvalidateView(); } }
		public int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public object ValueList { get; set; }
		public ColumnStyle Style { get; set; }
		public Nullable Nullable { get; set; }
		public Activation CellActivation { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		public Appearance CellAppearance { get; set; }
		public Appearance CellButtonAppearance { get; set; }
		public string Format { get; set; }
		public IFormatProvider FormatInfo { get; set; }
		public string MaskInput { get; set; }
		public string NullText { get; set; }
		public DefaultableBoolean CellMultiLine { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public AutoCompleteMode AutoCompleteMode { get; set; }
		public bool LockedWidth { get; set; }
		public int ColSpan { get; set; } = 1;
		public Type DataType { get; set; }
		public bool IsBound { get; internal set; }
		public UltraGridOverride Override { get; } = new UltraGridOverride();
		public List<UltraGridColumn> Columns { get; } = new List<UltraGridColumn>();

		public SortIndicator SortIndicator
		{
			get { return m_sort; }
			set
			{
				m_sort = value;
				if (Band == null) return;
				if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
				{
					if (!Band.SortedColumns.Contains(this)) Band.SortedColumns.AddInternal(this);
				}
				else Band.SortedColumns.RemoveInternal(this);
				Band.Layout?.Grid?.InvalidateRows();
			}
		}
		internal void SetSortIndicator(SortIndicator value) { m_sort = value; }


		public override string ToString() { return Key; }
	}

	public class ColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
	{
		private readonly List<UltraGridColumn> m_list = new List<UltraGridColumn>();
		private readonly UltraGridBand m_band;
		internal ColumnsCollection(UltraGridBand band) { m_band = band; }
		public int Count { get { return m_list.Count; } }
		public UltraGridColumn this[int index] { get { return m_list[index]; } }
		public UltraGridColumn this[string key] { get { return Find(key) ?? throw new KeyNotFoundException("No column '" + key + "'."); } }
		internal UltraGridColumn Find(string key) { return m_list.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public bool Exists(string key) { return Find(key) != null; }
		public int IndexOf(UltraGridColumn column) { return m_list.IndexOf(column); }
		public int IndexOf(string key) { return m_list.FindIndex(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public UltraGridColumn Add(string key) { var c = new UltraGridColumn(key); Add(c); return c; }
		public UltraGridColumn Add(string key, string caption) { var c = Add(key); c.Header.Caption = caption; return c; }
		internal void Add(UltraGridColumn c)
		{
			c.Band = m_band;
			m_list.Add(c);
			if (c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending) m_band.SortedColumns.AddInternal(c);
			m_band.Layout?.Grid?.InvalidateRows();
		}
		public void AddRange(object[] columns) { foreach (object o in columns) Add((UltraGridColumn)o); }
		public void Remove(UltraGridColumn c) { m_list.Remove(c); m_band.Layout?.Grid?.InvalidateView(); }
		public IEnumerator<UltraGridColumn> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>The columns a band's rows are sorted by, in order, each ascending or descending.</summary>
	public class SortedColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
	{
		private readonly List<UltraGridColumn> m_list = new List<UltraGridColumn>();
		private readonly UltraGridBand m_band;
		internal SortedColumnsCollection(UltraGridBand band) { m_band = band; }
		public int Count { get { return m_list.Count; } }
		public UltraGridColumn this[int index] { get { return m_list[index]; } }
		public UltraGridColumn this[string key] { get { return m_list.Find(c => c.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(c => c.Key == key); }
		internal bool Contains(UltraGridColumn c) { return m_list.Contains(c); }
		internal void AddInternal(UltraGridColumn c) { if (!m_list.Contains(c)) m_list.Add(c); }
		internal void RemoveInternal(UltraGridColumn c) { m_list.Remove(c); }
		public int Add(string key, bool descending) { return Add(m_band.Columns[key], descending); }
		public int Add(UltraGridColumn column, bool descending)
		{
			column.SetSortIndicator(descending ? SortIndicator.Descending : SortIndicator.Ascending);
			AddInternal(column);
			m_band.Layout?.Grid?.InvalidateRows();
			return m_list.IndexOf(column);
		}
		public void Insert(int index, UltraGridColumn column) { Insert(index, column, column.SortIndicator == SortIndicator.Descending); }
		public void Insert(int index, UltraGridColumn column, bool descending)
		{
			m_list.Remove(column);
			column.SetSortIndicator(descending ? SortIndicator.Descending : SortIndicator.Ascending);
			m_list.Insert(Math.Min(index, m_list.Count), column);
			m_band.Layout?.Grid?.InvalidateRows();
		}
		public void Remove(string key) { var c = m_list.Find(x => x.Key == key); if (c != null) { c.SetSortIndicator(SortIndicator.None); m_list.Remove(c); m_band.Layout?.Grid?.InvalidateRows(); } }
		public void Clear() { foreach (var c in m_list) c.SetSortIndicator(SortIndicator.None); m_list.Clear(); m_band.Layout?.Grid?.InvalidateRows(); }
		public void RefreshSort(bool regroup) { m_band.Layout?.Grid?.InvalidateRows(); }

		/// <summary>Orders two rows of the band by the sorted columns.</summary>
		internal int Compare(UltraGridRow a, UltraGridRow b)
		{
			foreach (UltraGridColumn c in m_list)
			{
				int r = CompareValues(a.GetCellValue(c), b.GetCellValue(c));
				if (r != 0) return c.SortIndicator == SortIndicator.Descending ? -r : r;
			}
			return 0;
		}

		internal static int CompareValues(object x, object y)
		{
			bool xn = x == null || x is DBNull, yn = y == null || y is DBNull;
			if (xn || yn) return xn == yn ? 0 : (xn ? -1 : 1);
			if (x is IComparable cx && x.GetType() == y.GetType()) return cx.CompareTo(y);
			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
		}

		public IEnumerator<UltraGridColumn> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>A level of the grid: the columns of one band of the data source.</summary>
	public class UltraGridBand
	{
		public UltraGridBand(string key, int parentColumnIndex) { Key = key; Columns = new ColumnsCollection(this); SortedColumns = new SortedColumnsCollection(this); }
		public UltraGridBand(string key, int parentColumnIndex, string parentBandKey) : this(key, parentColumnIndex) { ParentBandKey = parentBandKey; }
		public string Key { get; internal set; }
		internal string ParentBandKey { get; set; }
		public UltraGridLayout Layout { get; internal set; }
		public int Index { get { return Layout == null ? 0 : Layout.Bands.IndexOf(this); } }
		public UltraGridBand ParentBand { get; internal set; }
		public ColumnsCollection Columns { get; }
		public SortedColumnsCollection SortedColumns { get; }
		public UltraGridOverride Override { get; } = new UltraGridOverride();
		public bool Hidden { get; set; }
		public bool Expandable { get; set; } = true;
		public int Indentation { get; set; }
		public bool ColHeadersVisible { get; set; } = true;
		public bool GroupHeadersVisible { get; set; } = true;
		public int ColHeaderLines { get; set; } = 1;
		public string Caption { get; set; }

		/// <summary>The shown columns, in header order (not those standing for a child band: its rows show below).</summary>
		internal List<UltraGridColumn> GetVisibleColumns()
		{
			var list = new List<UltraGridColumn>();
			foreach (UltraGridColumn c in Columns) if (!c.Hidden && Layout?.Bands.Find(c.Key)?.ParentBand != this) list.Add(c);
			list.Sort((a, b) => a.Header.VisiblePosition != b.Header.VisiblePosition ? a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition) : a.Index.CompareTo(b.Index));
			return list;
		}
		public override string ToString() { return Key; }
	}

	public class BandsCollection : IEnumerable<UltraGridBand>, IEnumerable
	{
		private readonly List<UltraGridBand> m_list = new List<UltraGridBand>();
		private readonly UltraGridLayout m_layout;
		internal BandsCollection(UltraGridLayout layout) { m_layout = layout; }
		public int Count { get { return m_list.Count; } }
		public UltraGridBand this[int index] { get { m_layout.Grid?.EnsureBands(); return m_list[index]; } }
		public UltraGridBand this[string key] { get { m_layout.Grid?.EnsureBands(); return m_list.Find(b => b.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(b => b.Key == key); }
		public int IndexOf(UltraGridBand band) { return m_list.IndexOf(band); }
		internal UltraGridBand Find(string key) { return m_list.Find(b => b.Key == key); }
		internal UltraGridBand At(int index) { return m_list[index]; }
		internal void Add(UltraGridBand band) { band.Layout = m_layout; m_list.Add(band); }
		public IEnumerator<UltraGridBand> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>Bands written by the designer before the grid is bound.</summary>
	public class BandsSerializer
	{
		private readonly UltraGridLayout m_layout;
		internal BandsSerializer(UltraGridLayout layout) { m_layout = layout; }
		public void Add(UltraGridBand band) { if (!m_layout.Bands.Exists(band.Key)) m_layout.Bands.Add(band); }
	}

	public class ValueListsCollection : IEnumerable<ValueList>, IEnumerable
	{
		private readonly List<ValueList> m_list = new List<ValueList>();
		public int Count { get { return m_list.Count; } }
		public ValueList this[int index] { get { return m_list[index]; } }
		public ValueList this[string key] { get { return m_list.Find(v => v.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(v => v.Key == key); }
		internal ValueList Find(int id) { return m_list.Find(v => v.Id == id); }
		public ValueList Add(string key) { var v = new ValueList { Key = key }; m_list.Add(v); return v; }
		public void AddRange(ValueList[] lists) { m_list.AddRange(lists); }
		public void AddRange(object[] lists) { foreach (object o in lists) m_list.Add((ValueList)o); }
		public IEnumerator<ValueList> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>The layout of a grid: its bands, overrides and general settings.</summary>
	public class UltraGridLayout
	{
		internal UltraGridLayout(UltraGrid grid) { Grid = grid; Bands = new BandsCollection(this); BandsSerializer = new BandsSerializer(this); }
		public UltraGrid Grid { get; }
		public BandsCollection Bands { get; }
		public BandsSerializer BandsSerializer { get; }
		public UltraGridOverride Override { get; } = new UltraGridOverride();
		public GroupByBox GroupByBox { get; } = new GroupByBox();
		public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
		public Appearance Appearance { get; set; }
		public AutoFitStyle AutoFitStyle { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public int InterBandSpacing { get; set; }
		public LoadStyle LoadStyle { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public RowConnectorStyle RowConnectorStyle { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public TabNavigation TabNavigation { get; set; }
		public bool UseFixedHeaders { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public ViewStyleBand ViewStyleBand { get; set; }
		public UltraGridUIElement UIElement { get { return new UltraGridUIElement(Grid); } }

		/// <summary>Writes the column layout (order, width, hidden, sort) of every band as XML.</summary>
		public void SaveAsXml(Stream stream, PropertyCategories categories)
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Layout");
			doc.AppendChild(root);
			foreach (UltraGridBand band in Bands)
			{
				XmlElement b = doc.CreateElement("Band");
				b.SetAttribute("Key", band.Key);
				root.AppendChild(b);
				foreach (UltraGridColumn c in band.Columns)
				{
					XmlElement e = doc.CreateElement("Column");
					e.SetAttribute("Key", c.Key);
					e.SetAttribute("Hidden", c.Hidden ? "1" : "0");
					e.SetAttribute("Width", c.Width.ToString());
					e.SetAttribute("Position", c.Header.VisiblePosition.ToString());
					e.SetAttribute("Sort", band.SortedColumns.Contains(c) ? ((int)c.SortIndicator).ToString() : "0");
					b.AppendChild(e);
				}
			}
			doc.Save(stream);
		}
		public void SaveAsXml(Stream stream) { SaveAsXml(stream, PropertyCategories.All); }

		/// <summary>Reads a layout that SaveAsXml wrote; columns it names keep the settings it holds.</summary>
		public void LoadFromXml(Stream stream, PropertyCategories categories)
		{
			var doc = new XmlDocument();
			doc.Load(stream);
			Grid?.EnsureBands();
			foreach (XmlElement b in doc.DocumentElement.SelectNodes("Band"))
			{
				UltraGridBand band = Bands.Find(b.GetAttribute("Key"));
				if (band == null) continue;
				foreach (XmlElement e in b.SelectNodes("Column"))
				{
					UltraGridColumn c = band.Columns.Find(e.GetAttribute("Key"));
					if (c == null) continue;
					c.Hidden = e.GetAttribute("Hidden") == "1";
					int v;
					if (int.TryParse(e.GetAttribute("Width"), out v)) c.Width = v;
					if (int.TryParse(e.GetAttribute("Position"), out v)) c.Header.VisiblePosition = v;
					if (int.TryParse(e.GetAttribute("Sort"), out v) && (v == (int)SortIndicator.Ascending || v == (int)SortIndicator.Descending)) band.SortedColumns.Add(c, v == (int)SortIndicator.Descending);
				}
			}
			Grid?.InvalidateView();
		}
		public void LoadFromXml(Stream stream) { LoadFromXml(stream, PropertyCategories.All); }
	}

	/// <summary>The grid's main element, for hit tests.</summary>
	public class UltraGridUIElement
	{
		private readonly UltraGrid m_grid;
		internal UltraGridUIElement(UltraGrid grid) { m_grid = grid; }

		/// <summary>The element at a point of the grid: its context is the row there (none over headers or empty space).</summary>
		public UIElement ElementFromPoint(Point point)
		{
			return new GridHitElement(m_grid?.RowFromPoint(point));
		}
	}

	/// <summary>What lies under a point of the grid.</summary>
	internal class GridHitElement : UIElement
	{
		internal GridHitElement(object context) : base(null, context) { }
	}
}
