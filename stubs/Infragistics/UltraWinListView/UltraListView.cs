// Stand-in (not the maker's code): a list of items shown through a Windows Forms ListView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	public enum UltraListViewStyle { Details, List, Icons, Thumbnails, Tiles }

	public class UltraListViewItem
	{
		internal UltraListViewItem(UltraListView owner, string key, object value) { Owner = owner; Key = key; Value = value; }
		internal UltraListView Owner { get; }
		internal ListViewItem View;
		public string Key { get; }
		public object Value { get; set; }
		public object Tag { get; set; }
		public string Text { get { return Value?.ToString() ?? ""; } }
		public int Index { get { return Owner.Items.IndexOf(this); } }
		public Appearance Appearance { get; } = new Appearance();
		public bool IsSelected { get { return Owner.SelectedItems.Contains(this); } }
		/// <summary>Makes the item the active one and scrolls it into view.</summary>
		public void Activate() { Owner.ActiveItem = this; View?.EnsureVisible(); }
		public override string ToString() { return Text; }
	}

	public class ItemDoubleClickEventArgs : EventArgs
	{
		public ItemDoubleClickEventArgs(UltraListViewItem item) { Item = item; }
		public UltraListViewItem Item { get; }
	}
	public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);

	public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>, IEnumerable
	{
		private readonly List<UltraListViewItem> m_list = new List<UltraListViewItem>();
		private readonly UltraListView m_owner;
		internal UltraListViewItemsCollection(UltraListView owner) { m_owner = owner; }
		public int Count { get { return m_list.Count; } }
		public UltraListViewItem this[int index] { get { return m_list[index]; } }
		public int IndexOf(UltraListViewItem item) { return m_list.IndexOf(item); }
		public UltraListViewItem Add(string key, object value)
		{
			var item = new UltraListViewItem(m_owner, key, value);
			m_list.Add(item);
			m_owner.Refill();
			return item;
		}
		public void RemoveAt(int index) { m_owner.SelectedItems.Remove(m_list[index]); m_list.RemoveAt(index); m_owner.Refill(); }
		public void Clear() { m_owner.SelectedItems.Clear(); m_list.Clear(); m_owner.Refill(); }
		public IEnumerator<UltraListViewItem> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>, IEnumerable
	{
		private readonly List<UltraListViewItem> m_list = new List<UltraListViewItem>();
		private readonly UltraListView m_owner;
		internal UltraListViewSelectedItemsCollection(UltraListView owner) { m_owner = owner; }
		public int Count { get { return m_list.Count; } }
		public UltraListViewItem this[int index] { get { return m_list[index]; } }
		public bool Contains(UltraListViewItem item) { return m_list.Contains(item); }
		public void Add(UltraListViewItem item) { if (!m_list.Contains(item)) { m_list.Add(item); m_owner.SyncSelection(); } }
		public void Remove(UltraListViewItem item) { if (m_list.Remove(item)) m_owner.SyncSelection(); }
		public void Clear() { m_list.Clear(); m_owner.SyncSelection(); }
		internal List<UltraListViewItem> List { get { return m_list; } }
		public IEnumerator<UltraListViewItem> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	public class UltraListViewItemSettings { public DefaultableBoolean AllowEdit { get; set; } public bool HideSelection { get; set; } = true; }
	public class UltraListViewDetailsSettings { public bool FullRowSelect { get; set; } }
	public class UltraListViewListSettings { public bool MultiColumn { get; set; } = true; }

	/// <summary>A list of items over a ListView; a double click on an item raises ItemDoubleClick with it.</summary>
	public class UltraListView : UserControl, System.ComponentModel.ISupportInitialize
	{
		// The designer code brackets its settings with these; nothing waits on them here.
		public void BeginInit() { }
		public void EndInit() { }

		private readonly ListView m_view = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.List, HideSelection = false, MultiSelect = false, SmallImageList = new ImageList() };
		private bool m_syncing;
		private UltraListViewStyle m_style = UltraListViewStyle.List;

		public UltraListView()
		{
			Items = new UltraListViewItemsCollection(this);
			SelectedItems = new UltraListViewSelectedItemsCollection(this);
			Controls.Add(m_view);
			m_view.DoubleClick += delegate { var item = m_view.FocusedItem?.Tag as UltraListViewItem; if (item != null) ItemDoubleClick?.Invoke(this, new ItemDoubleClickEventArgs(item)); };
			m_view.SelectedIndexChanged += delegate
			{
				if (m_syncing) return;
				SelectedItems.List.Clear();
				foreach (ListViewItem v in m_view.SelectedItems) SelectedItems.List.Add((UltraListViewItem)v.Tag);
			};
		}

		public UltraListViewItemsCollection Items { get; }
		public UltraListViewSelectedItemsCollection SelectedItems { get; }
		public UltraListViewItemSettings ItemSettings { get; } = new UltraListViewItemSettings();
		public UltraListViewDetailsSettings ViewSettingsDetails { get; } = new UltraListViewDetailsSettings();
		public UltraListViewListSettings ViewSettingsList { get; } = new UltraListViewListSettings();
		public UltraListViewItem ActiveItem { get; set; }
		public event ItemDoubleClickEventHandler ItemDoubleClick;

		public UltraListViewStyle View
		{
			get { return m_style; }
			set { m_style = value; m_view.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : value == UltraListViewStyle.Icons ? System.Windows.Forms.View.LargeIcon : System.Windows.Forms.View.List; }
		}

		internal void Refill()
		{
			m_syncing = true;
			try
			{
				m_view.BeginUpdate();
				m_view.Items.Clear();
				foreach (UltraListViewItem item in Items)
				{
					var v = new ListViewItem(item.Text) { Tag = item };
					item.View = v;
					m_view.Items.Add(v);
				}
				m_view.EndUpdate();
			}
			finally { m_syncing = false; }
			SyncSelection();
			Refresh();
		}

		internal void SyncSelection()
		{
			m_syncing = true;
			try { foreach (ListViewItem v in m_view.Items) v.Selected = SelectedItems.Contains((UltraListViewItem)v.Tag); }
			finally { m_syncing = false; }
		}

		/// <summary>Shows the items' appearance (colour, italics, image).</summary>
		public override void Refresh()
		{
			foreach (UltraListViewItem item in Items)
			{
				if (item.View == null) continue;
				if (!item.Appearance.ForeColor.IsEmpty) item.View.ForeColor = item.Appearance.ForeColor;
				if (item.Appearance.FontData.Italic == DefaultableBoolean.True) item.View.Font = new Font(Font, FontStyle.Italic);
				else if (item.View.Font.Italic) item.View.Font = Font;
				if (item.Appearance.Image is Image img)
				{
					if (!m_view.SmallImageList.Images.ContainsKey(img.GetHashCode().ToString())) m_view.SmallImageList.Images.Add(img.GetHashCode().ToString(), img);
					item.View.ImageKey = img.GetHashCode().ToString();
				}
			}
			base.Refresh();
		}
	}
}
