// Stand-in (not the maker's code): an in-memory data source of bands, columns and rows that the grid shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDataSource
{
	public class CellDataUpdatedEventArgs : EventArgs
	{
		public CellDataUpdatedEventArgs(UltraDataRow row, UltraDataColumn column, object newValue) { Row = row; Column = column; NewValue = newValue; }
		public UltraDataRow Row { get; }
		public UltraDataColumn Column { get; }
		public object NewValue { get; }
	}
	public delegate void CellDataUpdatedEventHandler(object sender, CellDataUpdatedEventArgs e);

	public class UltraDataColumn
	{
		public UltraDataColumn(string key) { Key = key; }
		public string Key { get; }
		public Type DataType { get; set; } = typeof(string);
		public DefaultableBoolean ReadOnly { get; set; }
		public object DefaultValue { get; set; }
		public bool AllowDBNull { get; set; } = true;
		public object Tag { get; set; }
		public UltraDataBand Band { get; internal set; }
		public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
		public override string ToString() { return Key; }
	}

	public class UltraDataColumnsCollection : IEnumerable<UltraDataColumn>, IEnumerable
	{
		private readonly List<UltraDataColumn> m_list = new List<UltraDataColumn>();
		private readonly UltraDataBand m_band;
		internal UltraDataColumnsCollection(UltraDataBand band) { m_band = band; }
		public int Count { get { return m_list.Count; } }
		public UltraDataColumn this[int index] { get { return m_list[index]; } }
		public UltraDataColumn this[string key] { get { return m_list.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public int IndexOf(UltraDataColumn column) { return m_list.IndexOf(column); }
		public int IndexOf(string key) { return m_list.FindIndex(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public UltraDataColumn Add(string key) { return Add(key, typeof(string)); }
		public UltraDataColumn Add(string key, Type dataType) { var c = new UltraDataColumn(key) { DataType = dataType }; Add(c); return c; }
		internal void Add(UltraDataColumn c)
		{
			if (Exists(c.Key)) throw new ArgumentException("A column with key '" + c.Key + "' already exists.");
			c.Band = m_band;
			m_list.Add(c);
			m_band.OnColumnsChanged();
		}
		public void AddRange(object[] columns) { foreach (object o in columns) Add(o as UltraDataColumn ?? new UltraDataColumn(o.ToString())); }
		public void Remove(string key) { int i = IndexOf(key); if (i >= 0) RemoveAt(i); }
		public void RemoveAt(int index) { m_list[index].Band = null; m_list.RemoveAt(index); m_band.OnColumnsChanged(); }
		public void Clear() { m_list.Clear(); m_band.OnColumnsChanged(); }
		public IEnumerator<UltraDataColumn> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>A level of the data: its columns and its child bands.</summary>
	public class UltraDataBand
	{
		public UltraDataBand(string key) { m_key = key; Columns = new UltraDataColumnsCollection(this); ChildBands = new UltraDataBandsCollection(this); }
		private string m_key;
		public string Key { get { return m_key; } set { m_key = value; DataSource?.OnChanged(); } }
		public UltraDataColumnsCollection Columns { get; }
		public UltraDataBandsCollection ChildBands { get; }
		public UltraDataBand ParentBand { get; internal set; }
		public UltraDataSource DataSource { get { return ParentBand != null ? ParentBand.DataSource : m_source; } }
		internal UltraDataSource m_source;
		public int Index { get { return ParentBand == null ? 0 : ParentBand.Index + 1 + ParentBand.ChildBands.IndexOf(this); } }
		internal void OnColumnsChanged() { DataSource?.OnChanged(); }
		public override string ToString() { return Key; }
	}

	public class UltraDataBandsCollection : IEnumerable<UltraDataBand>, IEnumerable
	{
		private readonly List<UltraDataBand> m_list = new List<UltraDataBand>();
		private readonly UltraDataBand m_parent;
		internal UltraDataBandsCollection(UltraDataBand parent) { m_parent = parent; }
		public int Count { get { return m_list.Count; } }
		public UltraDataBand this[int index] { get { return m_list[index]; } }
		public UltraDataBand this[string key] { get { return m_list.Find(b => b.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(b => b.Key == key); }
		public int IndexOf(UltraDataBand band) { return m_list.IndexOf(band); }
		public UltraDataBand Add(string key) { var b = new UltraDataBand(key); Add(b); return b; }
		private void Add(UltraDataBand b) { b.ParentBand = m_parent; m_list.Add(b); m_parent.DataSource?.OnChanged(); }
		public void AddRange(object[] bands) { foreach (object o in bands) Add(o as UltraDataBand ?? new UltraDataBand(o.ToString())); }
		public IEnumerator<UltraDataBand> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>A row of a band: one value for each column, and the rows of each child band.</summary>
	public class UltraDataRow
	{
		private readonly Dictionary<UltraDataColumn, object> m_values = new Dictionary<UltraDataColumn, object>();
		private readonly Dictionary<UltraDataBand, UltraDataRowsCollection> m_children = new Dictionary<UltraDataBand, UltraDataRowsCollection>();

		internal UltraDataRow(UltraDataBand band, UltraDataRow parentRow, UltraDataRowsCollection collection)
		{
			Band = band; ParentRow = parentRow; ParentCollection = collection;
		}

		public UltraDataBand Band { get; }
		public UltraDataRow ParentRow { get; }
		internal UltraDataRowsCollection ParentCollection { get; set; }
		public object Tag { get; set; }
		public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }

		public object GetCellValue(UltraDataColumn column)
		{
			object v;
			if (m_values.TryGetValue(column, out v)) return v;
			return column.DefaultValue ?? (column.DataType != null && column.DataType.IsValueType && !column.AllowDBNull ? Activator.CreateInstance(column.DataType) : DBNull.Value);
		}
		public object GetCellValue(string key) { return GetCellValue(Band.Columns[key]); }
		public object GetCellValue(int index) { return GetCellValue(Band.Columns[index]); }

		public void SetCellValue(UltraDataColumn column, object value) { SetCellValue(column, value, true); }
		public void SetCellValue(string key, object value) { SetCellValue(Band.Columns[key], value, true); }
		public void SetCellValue(int index, object value) { SetCellValue(Band.Columns[index], value, true); }
		internal void SetCellValue(UltraDataColumn column, object value, bool notify)
		{
			m_values[column] = value ?? DBNull.Value;
			if (notify) Band.DataSource?.OnCellUpdated(this, column);
		}

		public object this[string key] { get { return GetCellValue(key); } set { SetCellValue(key, value); } }
		public object this[int index] { get { return GetCellValue(index); } set { SetCellValue(index, value); } }
		public object this[UltraDataColumn column] { get { return GetCellValue(column); } set { SetCellValue(column, value); } }

		public UltraDataRowsCollection GetChildRows(UltraDataBand band)
		{
			UltraDataRowsCollection rows;
			if (!m_children.TryGetValue(band, out rows)) { rows = new UltraDataRowsCollection(band, this); m_children[band] = rows; }
			return rows;
		}
		public UltraDataRowsCollection GetChildRows(string bandKey) { return GetChildRows(Band.ChildBands[bandKey]); }
		public UltraDataRowsCollection GetChildRows(int bandIndex) { return GetChildRows(Band.ChildBands[bandIndex]); }
	}

	/// <summary>The rows of a band (the root rows of the source, or the child rows of one row).</summary>
	public class UltraDataRowsCollection : IEnumerable<UltraDataRow>, IEnumerable
	{
		private readonly List<UltraDataRow> m_rows = new List<UltraDataRow>();
		internal UltraDataRowsCollection(UltraDataBand band, UltraDataRow parentRow) { Band = band; ParentRow = parentRow; }
		public UltraDataBand Band { get; }
		public UltraDataRow ParentRow { get; }
		public int Count { get { return m_rows.Count; } }
		public UltraDataRow this[int index] { get { return m_rows[index]; } }
		public int IndexOf(UltraDataRow row) { return m_rows.IndexOf(row); }

		public UltraDataRow Add() { return Add(null); }
		public UltraDataRow Add(object[] values) { return Insert(m_rows.Count, values); }
		public UltraDataRow Insert(int index, object[] values)
		{
			var row = new UltraDataRow(Band, ParentRow, this);
			if (values != null)
			{
				if (values.Length > Band.Columns.Count) throw new ArgumentException("More values than columns.");
				for (int i = 0; i < values.Length; i++) row.SetCellValue(Band.Columns[i], values[i], false);
			}
			m_rows.Insert(index, row);
			Band.DataSource?.OnChanged();
			return row;
		}
		public void Remove(UltraDataRow row) { int i = m_rows.IndexOf(row); if (i >= 0) RemoveAt(i); }
		public void RemoveAt(int index) { m_rows[index].ParentCollection = null; m_rows.RemoveAt(index); Band.DataSource?.OnChanged(); }
		public void Clear() { foreach (var r in m_rows) r.ParentCollection = null; m_rows.Clear(); Band.DataSource?.OnChanged(); }
		public IEnumerator<UltraDataRow> GetEnumerator() { return m_rows.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_rows.GetEnumerator(); }
	}

	/// <summary>Data held in memory for a grid: a root band of columns (with child bands) and its rows.</summary>
	public class UltraDataSource : Component, ISupportInitialize
	{
		private int m_suspend;
		public UltraDataSource() { Band = new UltraDataBand("Band 0") { m_source = this }; Rows = new UltraDataRowsCollection(Band, null); }
		public UltraDataSource(IContainer container) : this() { container?.Add(this); }

		public UltraDataBand Band { get; }
		public UltraDataRowsCollection Rows { get; }

		/// <summary>Raised after the rows or columns change.</summary>
		public event EventHandler DataChanged;
		public event CellDataUpdatedEventHandler CellDataUpdated;

		public void BeginInit() { m_suspend++; }
		public void EndInit() { if (m_suspend > 0) m_suspend--; OnChanged(); }

		internal void OnChanged() { if (m_suspend == 0) DataChanged?.Invoke(this, EventArgs.Empty); }
		internal void OnCellUpdated(UltraDataRow row, UltraDataColumn column)
		{
			CellDataUpdated?.Invoke(this, new CellDataUpdatedEventArgs(row, column, row.GetCellValue(column)));
			OnChanged();
		}
	}
}
