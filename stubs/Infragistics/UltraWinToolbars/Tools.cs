// Stand-in (not the maker's code): the toolbar tools, each shown through a Windows Forms ToolStrip item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, ImageAndText, TextOnlyAlways, TextOnlyInMenus, DefaultForToolType, ImageOnlyOnLeft }
	public enum DropDownArrowStyle { Default, None, Standard, Segmented }

	/// <summary>An appearance slot of a tool (small or large image).</summary>
	public class ToolAppearances
	{
		public Appearance Appearance { get; set; }
	}

	/// <summary>Settings shared by every instance of a tool (the tool in the manager's Tools and those on toolbars and menus).</summary>
	public class SharedProps
	{
		internal event EventHandler Changed;
		private void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(this, EventArgs.Empty); }
		private string m_caption = "", m_toolTip;
		private bool m_enabled = true, m_visible = true;
		private Shortcut m_shortcut;
		public string Caption { get { return m_caption; } set { Set(ref m_caption, value); } }
		public string Category { get; set; }
		public string ToolTipText { get { return m_toolTip; } set { Set(ref m_toolTip, value); } }
		public bool Enabled { get { return m_enabled; } set { Set(ref m_enabled, value); } }
		public bool Visible { get { return m_visible; } set { Set(ref m_visible, value); } }
		public Shortcut Shortcut { get { return m_shortcut; } set { Set(ref m_shortcut, value); } }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public bool ShowInCustomizer { get; set; } = true;
		public int Width { get; set; }
		public int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
		public ToolAppearances AppearancesLarge { get; } = new ToolAppearances();
	}

	/// <summary>Settings of one placement of a tool.</summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public int Width { get; set; }
	}

	/// <summary>
	/// A tool. The one in the manager's Tools is the root; the ones on toolbars and popup menus are instances
	/// with the same key that share its SharedProps and state.
	/// </summary>
	public abstract class ToolBase
	{
		private readonly SharedProps m_ownProps = new SharedProps();
		private readonly List<ToolStripItem> m_items = new List<ToolStripItem>();

		protected ToolBase(string key)
		{
			Key = key;
			m_ownProps.Changed += delegate { RefreshItems(); };
		}

		public string Key { get; }
		public object Tag { get; set; }
		internal object Owner { get; set; }
		public InstanceProps InstanceProps { get; } = new InstanceProps();

		/// <summary>The manager this tool belongs to, through the toolbar or menu that holds it.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				object o = Owner;
				while (o != null)
				{
					if (o is UltraToolbarsManager m) return m;
					if (o is UltraToolbar t) return t.Manager;
					if (o is ToolBase tb) { o = tb.Owner; continue; }
					return null;
				}
				return null;
			}
		}

		/// <summary>The root tool of this key (itself when no manager holds one).</summary>
		protected internal ToolBase Root
		{
			get
			{
				var m = ToolbarsManager;
				if (m == null || Owner == m) return this;
				var root = m.Tools.Exists(Key) ? m.Tools[Key] : null;
				return root ?? this;
			}
		}

		public SharedProps SharedProps { get { return Root.m_ownProps; } }
		public SharedProps SharedPropsInternal { get { return SharedProps; } }

		/// <summary>Makes the Windows Forms item that shows this instance.</summary>
		internal ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripItem item = CreateItemCore(inMenu);
			item.Tag = this;
			Root.m_items.Add(item);
			Root.UpdateItem(item);
			return item;
		}

		protected virtual ToolStripItem CreateItemCore(bool inMenu)
		{
			ToolStripItem item = inMenu ? (ToolStripItem)new MenuItem() : new ToolStripButton();
			item.Click += delegate { OnItemClick(); };
			return item;
		}

		/// <summary>
		/// A menu entry whose shortcut is looked up for keys typed on a form only, and not for Delete typed in a
		/// text box, which deletes text there. Mono looks the shortcuts up for every key, before the control that
		/// has it, and takes the window of the key to be on a form: a key typed in a control that a drop-down
		/// shows (PopupControlContainerTool) would throw.
		/// </summary>
		private class MenuItem : ToolStripMenuItem
		{
			protected override bool ProcessCmdKey(ref Message m, Keys keyData)
			{
				Control source = Control.FromHandle(m.HWnd), top = source?.TopLevelControl;
				return (top == null || top is Form) && !(source is TextBoxBase && keyData == Keys.Delete) && base.ProcessCmdKey(ref m, keyData);
			}
		}

		internal virtual void OnItemClick()
		{
			var m = ToolbarsManager ?? Root.ToolbarsManager;
			if (m != null) m.RaiseToolClick(this);
		}

		/// <summary>Removes menu entries (and those below them) from the tools that keep them up to date.</summary>
		internal static void Release(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				var tool = item.Tag as ToolBase;
				if (tool != null) tool.Root.m_items.Remove(item);
				if (item is ToolStripDropDownItem dd) Release(dd.DropDownItems);
			}
			items.Clear();
		}

		internal void RefreshItems()
		{
			foreach (ToolStripItem item in m_items.ToArray()) UpdateItem(item);
		}

		protected virtual void UpdateItem(ToolStripItem item)
		{
			SharedProps p = m_ownProps;
			if (!(item is ToolStripControlHost)) item.Text = p.Caption;
			item.ToolTipText = p.ToolTipText;
			item.Enabled = p.Enabled;
			item.Visible = p.Visible;
			Image image = p.AppearancesSmall.Appearance?.Image as Image;
			if (image != null && !(item is ToolStripControlHost)) item.Image = image;
			if (item is ToolStripMenuItem mi)
				mi.ShortcutKeys = (Keys)p.Shortcut;
			else if (item is ToolStripButton && image != null && p.DisplayStyle != ToolDisplayStyle.ImageAndText && p.DisplayStyle != ToolDisplayStyle.TextOnlyAlways)
				item.DisplayStyle = ToolStripItemDisplayStyle.Image;
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	/// <summary>A button that stays pressed; a click flips Checked before ToolClick is raised.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool m_checked;
		public StateButtonTool(string key) : base(key) { }
		public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
		public string OptionSetKey { get; }

		public bool Checked
		{
			get { return ((StateButtonTool)Root).m_checked; }
			set { var r = (StateButtonTool)Root; r.m_checked = value; r.RefreshItems(); }
		}

		internal override void OnItemClick()
		{
			Checked = !Checked;
			base.OnItemClick();
		}

		protected override void UpdateItem(ToolStripItem item)
		{
			base.UpdateItem(item);
			if (item is ToolStripMenuItem mi) mi.Checked = m_checked;
			else if (item is ToolStripButton b) b.Checked = m_checked;
		}
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
		protected override ToolStripItem CreateItemCore(bool inMenu) { return new ToolStripLabel(); }
	}

	/// <summary>A text box on a toolbar; a change of its text raises ToolValueChanged.</summary>
	public class TextBoxTool : ToolBase
	{
		private string m_text = "";
		public TextBoxTool(string key) : base(key) { }
		public Appearance EditAppearance { get; set; }

		public string Text
		{
			get { return ((TextBoxTool)Root).m_text; }
			set
			{
				var r = (TextBoxTool)Root;
				if (r.m_text == (value ?? "")) return;
				r.m_text = value ?? "";
				r.RefreshItems();
				ToolbarsManager?.RaiseToolValueChanged(this);
			}
		}

		protected override ToolStripItem CreateItemCore(bool inMenu)
		{
			var box = new ToolStripTextBox();
			int width = InstanceProps.Width > 0 ? InstanceProps.Width : SharedProps.Width;
			if (width > 0) box.Size = new Size(width, box.Height);
			box.TextChanged += delegate { Text = box.Text; };
			box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) OnItemClick(); };
			return box;
		}

		protected override void UpdateItem(ToolStripItem item)
		{
			base.UpdateItem(item);
			if (item is ToolStripTextBox box && box.Text != m_text) box.Text = m_text;
		}
	}

	/// <summary>A drop-down list on a toolbar, filled from its ValueList; picking an entry raises ToolValueChanged.</summary>
	public class ComboBoxTool : ToolBase
	{
		private ValueList m_valueList = new ValueList();
		public ComboBoxTool(string key) : base(key) { }

		public ValueList ValueList
		{
			get { return ((ComboBoxTool)Root).m_valueList; }
			set { ((ComboBoxTool)Root).m_valueList = value ?? new ValueList(); }
		}

		/// <summary>The index of the chosen entry of the ValueList; a change raises ToolValueChanged.</summary>
		public int SelectedIndex
		{
			get { var l = ValueList; return l.SelectedIndex < l.ValueListItems.Count ? l.SelectedIndex : -1; }
			set
			{
				var r = (ComboBoxTool)Root;
				if (r.m_valueList.SelectedIndex == value) return;
				r.m_valueList.SelectedIndex = value;
				r.RefreshItems();
				ToolbarsManager?.RaiseToolValueChanged(this);
			}
		}

		public ValueListItem SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : ValueList.ValueListItems[i]; } }

		public object Value
		{
			get { return SelectedItem?.DataValue; }
			set { SelectedIndex = ValueLists.IndexOfValue(ValueList, value); }
		}

		public string Text { get { return SelectedItem?.DisplayText ?? ""; } }

		protected override ToolStripItem CreateItemCore(bool inMenu)
		{
			var box = new ToolStripComboBox();
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			int width = InstanceProps.Width > 0 ? InstanceProps.Width : SharedProps.Width;
			if (width > 0) box.Size = new Size(width, box.Height);
			box.DropDown += delegate { Fill(box); };
			box.SelectedIndexChanged += delegate { if (box.Tag != null && box.SelectedIndex != SelectedIndex && box.Items.Count == ValueList.ValueListItems.Count) SelectedIndex = box.SelectedIndex; };
			return box;
		}

		private void Fill(ToolStripComboBox box)
		{
			object tag = box.Tag;
			box.Tag = null;
			box.Items.Clear();
			foreach (ValueListItem i in ValueList.ValueListItems) box.Items.Add(i.DisplayText);
			box.SelectedIndex = SelectedIndex;
			box.Tag = tag;
		}

		protected override void UpdateItem(ToolStripItem item)
		{
			base.UpdateItem(item);
			if (item is ToolStripComboBox box) Fill(box);
		}
	}

	/// <summary>A menu of tools: a drop-down on toolbars, a sub-menu in menus, a context menu through ShowPopup.</summary>
	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(this); }
		public ToolsCollection Tools { get; }

		protected override ToolStripItem CreateItemCore(bool inMenu)
		{
			ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			// the entries are made at once, so that their shortcut keys work before the menu is first opened
			var root = (PopupMenuTool)Root;
			root.FillMenu(item.DropDownItems);
			int filledWith = root.Tools.Count;
			item.DropDownOpening += delegate
			{
				ToolbarsManager?.RaiseBeforeToolDropdown(this);
				if (root.Tools.Count == filledWith) return;
				ToolBase.Release(item.DropDownItems);
				root.FillMenu(item.DropDownItems);
				filledWith = root.Tools.Count;
			};
			return item;
		}

		internal void FillMenu(ToolStripItemCollection items)
		{
			foreach (ToolBase tool in Tools)
			{
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0 && tool.SharedProps.Visible) items.Add(new ToolStripSeparator());
				items.Add(tool.CreateItem(true));
			}
		}
	}

	/// <summary>A menu of tools shown as a gallery; here a plain menu.</summary>
	public class PopupGalleryTool : PopupMenuTool
	{
		public PopupGalleryTool(string key) : base(key) { }
	}

	/// <summary>A drop-down that shows a control of the form (named by ControlName or given as Control).</summary>
	public class PopupControlContainerTool : ToolBase
	{
		public PopupControlContainerTool(string key) : base(key) { }
		public string ControlName { get; set; }
		public Control Control { get; set; }
		public DropDownArrowStyle DropDownArrowStyle { get; set; }

		private Control FindControl()
		{
			var r = (PopupControlContainerTool)Root;
			if (r.Control != null) return r.Control;
			Control container = ToolbarsManager?.DockWithinContainer;
			if (container == null || string.IsNullOrEmpty(r.ControlName)) return null;
			Control top = container.FindForm() ?? container;
			Control[] found = top.Controls.Find(r.ControlName, true);
			return found.Length > 0 ? (r.Control = found[0]) : null;
		}

		protected override ToolStripItem CreateItemCore(bool inMenu)
		{
			FindControl(); // found and kept while the form still holds it: the form may take it out of its panel later
			var item = new ToolStripDropDownButton();
			// Under Mono a self-closing drop-down closes on a click in a popup of the control it shows (a date
			// picker's calendar) before the popup takes it; this one closes on a click in a form (ClickOutside).
			var dropDown = new ToolStripDropDown { AutoClose = false };
			var closer = new ClickOutside { DropDown = dropDown };
			item.DropDown = dropDown;
			item.DropDownOpening += delegate
			{
				ToolbarsManager?.RaiseBeforeToolDropdown(this);
				dropDown.Items.Clear();
				Control c = FindControl();
				if (c != null) { c.Visible = true; dropDown.Items.Add(new ToolStripControlHost(c)); }
				Application.AddMessageFilter(closer);
			};
			item.DropDownClosed += delegate { Application.RemoveMessageFilter(closer); dropDown.Items.Clear(); ToolbarsManager?.RaiseAfterToolCloseup(this); };
			return item;
		}

		/// <summary>Closes the drop-down on a mouse button pressed in a form; one on its own button goes no further.</summary>
		private class ClickOutside : IMessageFilter
		{
			public ToolStripDropDown DropDown;

			public bool PreFilterMessage(ref Message m)
			{
				Control target = m.Msg == 0x201 || m.Msg == 0x204 ? Control.FromChildHandle(m.HWnd) : null; // left or right button down
				if (!(target?.TopLevelControl is Form)) return false;
				DropDown.Close();
				ToolStripItem button = DropDown.OwnerItem;
				return target == button.Owner && button.Bounds.Contains(target.PointToClient(Control.MousePosition));
			}
		}
	}

	/// <summary>A menu entry that lists the MDI children of the form; picking one activates it.</summary>
	public class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool(string key) : base(key) { }

		protected override ToolStripItem CreateItemCore(bool inMenu)
		{
			var item = new ToolStripMenuItem();
			item.DropDownItems.Add(new ToolStripSeparator());
			item.DropDownOpening += delegate
			{
				item.DropDownItems.Clear();
				Form form = ToolbarsManager?.DockWithinContainer as Form ?? ToolbarsManager?.DockWithinContainer?.FindForm();
				if (form == null) return;
				foreach (Form child in form.MdiChildren)
				{
					Form c = child;
					var entry = new ToolStripMenuItem(c.Text) { Checked = c == form.ActiveMdiChild };
					entry.Click += delegate { c.Activate(); };
					item.DropDownItems.Add(entry);
				}
			};
			return item;
		}
	}

	/// <summary>The tools of a manager, toolbar or popup menu (the base callers may name).</summary>
	public class ToolsCollection : ToolsCollectionBase
	{
		internal ToolsCollection(object owner) : base(owner) { }
	}

	/// <summary>Tools found by key or position.</summary>
	public abstract class ToolsCollectionBase : IEnumerable<ToolBase>, IEnumerable
	{
		private readonly List<ToolBase> m_tools = new List<ToolBase>();
		private readonly object m_owner;
		internal ToolsCollectionBase(object owner) { m_owner = owner; }

		public int Count { get { return m_tools.Count; } }
		public ToolBase this[int index] { get { return m_tools[index]; } }
		public ToolBase this[string key]
		{
			get
			{
				ToolBase t = m_tools.Find(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
				if (t == null) throw new KeyNotFoundException("No tool with key '" + key + "'.");
				return t;
			}
		}
		public bool Exists(string key) { return m_tools.Exists(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public int IndexOf(ToolBase tool) { return m_tools.IndexOf(tool); }

		public ToolBase Add(ToolBase tool)
		{
			if (m_owner is UltraToolbarsManager && Exists(tool.Key)) throw new ArgumentException("A tool with key '" + tool.Key + "' already exists.");
			tool.Owner = m_owner;
			m_tools.Add(tool);
			Changed();
			return tool;
		}

		/// <summary>Adds an instance of the manager's tool with this key (toolbars and menus).</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager m = m_owner is UltraToolbar t ? t.Manager : (m_owner as ToolBase)?.ToolbarsManager;
			if (m == null) throw new InvalidOperationException("The toolbar is not in a manager.");
			ToolBase root = m.Tools[key];
			var copy = (ToolBase)Activator.CreateInstance(root.GetType(), new object[] { key });
			return Add(copy);
		}

		public void AddRange(ToolBase[] tools) { foreach (ToolBase t in tools) Add(t); }
		public void Remove(ToolBase tool) { if (m_tools.Remove(tool)) { tool.Owner = null; Changed(); } }
		public void Clear() { m_tools.Clear(); Changed(); }

		private void Changed()
		{
			if (m_owner is UltraToolbar t) t.Manager?.RequestLayout();
			else if (m_owner is UltraToolbarsManager m) m.RequestLayout();
		}

		public IEnumerator<ToolBase> GetEnumerator() { return m_tools.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_tools.GetEnumerator(); }
	}
}
