// Stand-in (not the maker's code): an explorer bar of groups and items; each group is a tab of a Windows
// Forms TabControl holding a ListView of its items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum UltraExplorerBarStyle { ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
	public enum UltraExplorerBarViewStyle { Default, Standard, XP, Office2003, Office2007, VisualStudio2005 }
	public enum ItemDragStyle { Default, None, WithinGroup, WithinAndAcrossGroups }
	public enum ItemSortType { None, Ascending, Descending }
	public enum ItemPosition { Above, Below }

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		public UltraExplorerBarItem Item { get; }
	}
	public class CancelableItemEventArgs : CancelEventArgs
	{
		public CancelableItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		public UltraExplorerBarItem Item { get; }
	}
	public class GroupEventArgs : EventArgs
	{
		public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
		public UltraExplorerBarGroup Group { get; }
	}
	public delegate void ItemDoubleClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDraggingEventHandler(object sender, CancelableItemEventArgs e);
	public delegate void SelectedGroupChangedEventHandler(object sender, GroupEventArgs e);

	public class ItemAppearances { public Appearance Appearance { get; } = new Appearance(); }

	public class UltraExplorerBarItemSettings
	{
		public ItemDragStyle AllowDragCopy { get; set; }
		public ItemDragStyle AllowDragMove { get; set; }
		public ItemAppearances AppearancesSmall { get; } = new ItemAppearances();
	}

	public class UltraExplorerBarGroupSettings
	{
		public ItemSortType ItemSort { get; set; }
		public IComparer ItemSortComparer { get; set; }
	}

	public class UltraExplorerBarItem
	{
		internal UltraExplorerBarItem(UltraExplorerBarGroup group, string key, string text) { Group = group; Key = key; m_text = text; }
		private string m_text;
		private bool m_checked;
		public UltraExplorerBarGroup Group { get; }
		public string Key { get; }
		public string Text { get { return m_text; } set { m_text = value; Group.Refill(); } }
		public string ToolTipText { get; set; }
		public object Tag { get; set; }
		public UltraExplorerBarItemSettings Settings { get; } = new UltraExplorerBarItemSettings();
		public int Index { get { return Group.Items.IndexOf(this); } }

		/// <summary>Whether the item is the chosen one of its bar (one item is checked at a time).</summary>
		public bool Checked
		{
			get { return m_checked; }
			set
			{
				if (value) foreach (UltraExplorerBarGroup g in Group.Bar.Groups) foreach (UltraExplorerBarItem i in g.Items) if (i != this) i.m_checked = false;
				m_checked = value;
				Group.Bar.ShowChecked();
			}
		}

		/// <summary>Moves the item above or below another item of its group.</summary>
		public void Reposition(UltraExplorerBarItem item, ItemPosition position) { Group.Items.Move(this, item, position); }
		public override string ToString() { return Text; }
	}

	public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>, IEnumerable
	{
		private readonly List<UltraExplorerBarItem> m_list = new List<UltraExplorerBarItem>();
		private readonly UltraExplorerBarGroup m_group;
		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { m_group = group; }
		public int Count { get { return m_list.Count; } }
		public UltraExplorerBarItem this[int index] { get { return m_list[index]; } }
		public UltraExplorerBarItem this[string key] { get { return m_list.Find(i => i.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(i => i.Key == key); }
		public bool Contains(string key) { return Exists(key); }
		public int IndexOf(UltraExplorerBarItem item) { return m_list.IndexOf(item); }

		/// <summary>Adds an item; a group whose bar sorts items keeps them in order.</summary>
		public UltraExplorerBarItem Add(string key, string text)
		{
			var item = new UltraExplorerBarItem(m_group, key, text);
			UltraExplorerBarGroupSettings s = m_group.Bar?.GroupSettings;
			int index = m_list.Count;
			if (s != null && s.ItemSort != ItemSortType.None)
			{
				index = 0;
				while (index < m_list.Count)
				{
					int c = s.ItemSortComparer != null ? s.ItemSortComparer.Compare(m_list[index], item) : string.Compare(m_list[index].Text, item.Text, StringComparison.CurrentCultureIgnoreCase);
					if (s.ItemSort == ItemSortType.Descending) c = -c;
					if (c > 0) break;
					index++;
				}
			}
			m_list.Insert(index, item);
			m_group.Refill();
			return item;
		}

		internal void Move(UltraExplorerBarItem item, UltraExplorerBarItem target, ItemPosition position)
		{
			if (item == target || !m_list.Contains(target)) return;
			m_list.Remove(item);
			int i = m_list.IndexOf(target);
			m_list.Insert(position == ItemPosition.Above ? i : i + 1, item);
			m_group.Refill();
		}

		public void Remove(UltraExplorerBarItem item) { m_list.Remove(item); m_group.Refill(); }
		public void Clear() { m_list.Clear(); m_group.Refill(); }
		public IEnumerator<UltraExplorerBarItem> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	public class UltraExplorerBarGroup
	{
		internal readonly TabPage Page;
		internal readonly ListView List = new ListView { Dock = DockStyle.Fill, View = View.List, MultiSelect = false, HideSelection = false, ShowItemToolTips = true };

		internal UltraExplorerBarGroup(UltraExplorerBar bar, string key, string text)
		{
			Bar = bar; Key = key;
			Items = new UltraExplorerBarItemsCollection(this);
			Page = new TabPage(text ?? key);
			List.SmallImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
			Page.Controls.Add(List);
			List.DoubleClick += delegate { if (List.FocusedItem?.Tag is UltraExplorerBarItem i) Bar.RaiseItemDoubleClick(i); };
			List.ItemDrag += (s, e) => { if (((ListViewItem)e.Item).Tag is UltraExplorerBarItem i) Bar.RaiseItemDragging(i); };
			List.SelectedIndexChanged += delegate { if (!Bar.Syncing && List.SelectedItems.Count > 0 && List.SelectedItems[0].Tag is UltraExplorerBarItem i) { Bar.ActiveItem = i; i.Checked = true; } };
		}

		public UltraExplorerBar Bar { get; }
		public string Key { get; }
		public string Text { get { return Page.Text; } set { Page.Text = value; } }
		public UltraExplorerBarItemsCollection Items { get; }
		public int Index { get { return Bar.Groups.IndexOf(this); } }
		public bool Selected { get { return Bar.SelectedGroup == this; } set { if (value) Bar.SelectedGroup = this; } }

		internal void Refill()
		{
			List.BeginUpdate();
			List.Items.Clear();
			foreach (UltraExplorerBarItem item in Items)
			{
				var v = new ListViewItem(item.Text) { Tag = item, ToolTipText = item.ToolTipText };
				if (item.Settings.AppearancesSmall.Appearance.Image is Image img)
				{
					string k = img.GetHashCode().ToString();
					if (!List.SmallImageList.Images.ContainsKey(k)) List.SmallImageList.Images.Add(k, img);
					v.ImageKey = k;
				}
				List.Items.Add(v);
			}
			List.EndUpdate();
			Bar.ShowChecked();
		}
		public override string ToString() { return Text; }
	}

	public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>, IEnumerable
	{
		private readonly List<UltraExplorerBarGroup> m_list = new List<UltraExplorerBarGroup>();
		private readonly UltraExplorerBar m_bar;
		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar) { m_bar = bar; }
		public int Count { get { return m_list.Count; } }
		public UltraExplorerBarGroup this[int index] { get { return m_list[index]; } }
		public UltraExplorerBarGroup this[string key] { get { return m_list.Find(g => g.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(g => g.Key == key); }
		public int IndexOf(UltraExplorerBarGroup group) { return m_list.IndexOf(group); }
		public UltraExplorerBarGroup Add(string key, string text) { return Insert(m_list.Count, key, text); }
		public UltraExplorerBarGroup Insert(int index, string key, string text)
		{
			if (Exists(key)) throw new ArgumentException("A group with key '" + key + "' already exists.");
			var g = new UltraExplorerBarGroup(m_bar, key, text);
			index = Math.Max(0, Math.Min(index, m_list.Count));
			m_list.Insert(index, g);
			m_bar.InsertPage(index, g);
			return g;
		}
		public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>Groups of items (a toolbox): one group shown at a time; a double click or drag on an item reaches the handlers with it.</summary>
	public class UltraExplorerBar : UserControl, ISupportInitialize
	{
		private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
		internal bool Syncing;

		public UltraExplorerBar()
		{
			Groups = new UltraExplorerBarGroupsCollection(this);
			Controls.Add(m_tabs);
			m_tabs.SelectedIndexChanged += delegate { if (!Syncing && SelectedGroup != null) SelectedGroupChanged?.Invoke(this, new GroupEventArgs(SelectedGroup)); };
		}

		public UltraExplorerBarGroupsCollection Groups { get; }

		// The designer code brackets its settings with these; nothing waits on them here.
		public void BeginInit() { }
		public void EndInit() { }

		public UltraExplorerBarGroupSettings GroupSettings { get; } = new UltraExplorerBarGroupSettings();
		public UltraExplorerBarStyle Style { get; set; }
		public UltraExplorerBarViewStyle ViewStyle { get; set; }
		public bool ShowDefaultContextMenu { get; set; }
		public UltraExplorerBarItem ActiveItem { get; set; }
		public UltraExplorerBarGroup ActiveGroup { get { return SelectedGroup; } set { SelectedGroup = value; } }

		public UltraExplorerBarGroup SelectedGroup
		{
			get { int i = m_tabs.SelectedIndex; return i >= 0 && i < Groups.Count ? Groups[i] : null; }
			set { if (value != null && m_tabs.SelectedTab != value.Page) m_tabs.SelectedTab = value.Page; }
		}

		public event ItemDoubleClickEventHandler ItemDoubleClick;
		public event ItemDraggingEventHandler ItemDragging;
		public event SelectedGroupChangedEventHandler SelectedGroupChanged;

		internal void InsertPage(int index, UltraExplorerBarGroup g)
		{
			Syncing = true;
			try { m_tabs.TabPages.Insert(index, g.Page); } finally { Syncing = false; }
		}

		internal void RaiseItemDoubleClick(UltraExplorerBarItem item) { ItemDoubleClick?.Invoke(this, new ItemEventArgs(item)); }
		internal void RaiseItemDragging(UltraExplorerBarItem item) { ItemDragging?.Invoke(this, new CancelableItemEventArgs(item)); }

		/// <summary>Selects the checked item in its group's list.</summary>
		internal void ShowChecked()
		{
			Syncing = true;
			try
			{
				foreach (UltraExplorerBarGroup g in Groups)
					foreach (ListViewItem v in g.List.Items) v.Selected = ((UltraExplorerBarItem)v.Tag).Checked;
			}
			finally { Syncing = false; }
		}
	}
}
