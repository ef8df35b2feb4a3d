// Stand-in (not the maker's code): toolbars manager that lays its toolbars out as Windows Forms ToolStrips/MenuStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007, Office2010, WindowsVista }
	public enum GrabHandleStyle { Default, None, Standard, Caption, Hidden, VisualStudio2005, Office2007 }
	[Flags] public enum RuntimeCustomizationOptions { None = 0, AllowCustomizeDialog = 1, AllowAltClickToolDragging = 2, AllowImageEditing = 4, AllowToolbarFloating = 8, Default = 15 }

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { Tool = tool; ListToolItem = listToolItem; }
		public ToolBase Tool { get; }
		public ListToolItem ListToolItem { get; }
	}
	public class ListToolItem { public string Key { get; set; } public string Text { get; set; } }
	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}
	public class ToolDropdownEventArgs : ToolEventArgs
	{
		public ToolDropdownEventArgs(ToolBase tool) : base(tool) { }
	}
	public class BeforeToolDropdownEventArgs : CancelEventArgs
	{
		public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}
	public class ToolbarEventArgs : EventArgs
	{
		public ToolbarEventArgs(UltraToolbar toolbar) { Toolbar = toolbar; }
		public UltraToolbar Toolbar { get; }
	}
	public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs { }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
	public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);
	public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

	/// <summary>Settings of a toolbar (or of all toolbars, on the manager).</summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public DefaultableBoolean UseLargeImages { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
		public Appearance Appearance { get; set; }
	}

	/// <summary>One toolbar (or the main menu bar) of a manager.</summary>
	public class UltraToolbar
	{
		public UltraToolbar(string key) { Key = key; Text = key; NonInheritedTools = new ToolsCollection(this); }
		public string Key { get; }
		public string Text { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public DockedPosition DockedPosition { get; set; }
		public bool IsMainMenuBar { get; set; }
		public bool ShowInToolbarList { get; set; } = true;
		private bool m_visible = true;
		public bool Visible { get { return m_visible; } set { m_visible = value; Manager?.RequestLayout(); } }
		public ToolsCollection NonInheritedTools { get; }
		public ToolsCollection Tools { get { return NonInheritedTools; } }
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public UltraToolbarsManager Manager { get; internal set; }
		internal ToolStrip Strip { get; set; }
	}

	public class ToolbarsCollection : IEnumerable<UltraToolbar>, IEnumerable
	{
		private readonly List<UltraToolbar> m_list = new List<UltraToolbar>();
		private readonly UltraToolbarsManager m_manager;
		internal ToolbarsCollection(UltraToolbarsManager manager) { m_manager = manager; }
		public int Count { get { return m_list.Count; } }
		public UltraToolbar this[int index] { get { return m_list[index]; } }
		public UltraToolbar this[string key]
		{
			get { return m_list.Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)) ?? throw new KeyNotFoundException(key); }
		}
		public bool Exists(string key) { return m_list.Exists(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); }
		public void AddRange(UltraToolbar[] toolbars) { foreach (var t in toolbars) { t.Manager = m_manager; m_list.Add(t); } m_manager.RequestLayout(); }
		public UltraToolbar Add(string key) { var t = new UltraToolbar(key); AddRange(new[] { t }); return t; }
		public IEnumerator<UltraToolbar> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>
	/// Holds the tools and toolbars of a form or panel. Each visible toolbar is shown as a ToolStrip (the main
	/// menu bar as a MenuStrip) in the dock area of its position; a click on a tool raises ToolClick with that tool.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly List<UltraToolbarsDockArea> m_dockAreas = new List<UltraToolbarsDockArea>();
		private readonly Dictionary<Control, string> m_contextMenus = new Dictionary<Control, string>();
		private int m_initializing;
		private Control m_container;

		public UltraToolbarsManager() { Tools = new ToolsCollection(this); Toolbars = new ToolbarsCollection(this); }
		public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

		public ToolsCollection Tools { get; }
		public ToolbarsCollection Toolbars { get; }
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public Control DockWithinContainer { get { return m_container; } set { m_container = value; RequestLayout(); } }
		public Type DockWithinContainerBaseType { get; set; }
		public ToolbarStyle Style { get; set; }
		public int DesignerFlags { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public bool LockToolbars { get; set; }
		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
		public bool SaveSettings { get; set; }
		public string SettingsKey { get; set; }
		public SaveSettingsFormat SaveSettingsFormat { get; set; }
		public bool Enabled { get; set; } = true;

		private bool m_visible = true;
		/// <summary>Shows or hides every toolbar of the manager (with the areas that hold them).</summary>
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; foreach (UltraToolbarsDockArea area in m_dockAreas) area.Visible = value; }
		}

		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;
		public event ToolDropdownEventHandler AfterToolCloseup;
		public event ToolbarEventHandler AfterToolbarReset;
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;

		public void BeginInit() { m_initializing++; }
		public void EndInit() { if (m_initializing > 0) m_initializing--; RequestLayout(); }

		/// <summary>The stand-in keeps no layout store; the toolbars stay as designed.</summary>
		public void LoadComponentSettings() { }

		/// <summary>
		/// Raises BeforeDisplayCustomizeDialog and, unless a handler cancels, lists the toolbars (not the main menu
		/// bar) with a check that shows or hides each.
		/// </summary>
		public void ShowCustomizeDialog()
		{
			var args = new BeforeDisplayCustomizeDialogEventArgs();
			BeforeDisplayCustomizeDialog?.Invoke(this, args);
			if (args.Cancel) return;
			using (var form = new Form { Text = "Customize", FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(240, 180) })
			{
				var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
				var toolbars = new List<UltraToolbar>();
				foreach (UltraToolbar toolbar in Toolbars)
				{
					if (toolbar.IsMainMenuBar || !toolbar.ShowInToolbarList) continue;
					toolbars.Add(toolbar);
					list.Items.Add(toolbar.Text, toolbar.Visible);
				}
				list.ItemCheck += (s, e) => toolbars[e.Index].Visible = e.NewValue == CheckState.Checked;
				form.Controls.Add(list);
				form.ShowDialog(m_container?.FindForm());
			}
		}

		internal void RaiseToolClick(ToolBase tool) { if (Enabled) ToolClick?.Invoke(this, new ToolClickEventArgs(tool, null)); }
		internal void RaiseToolValueChanged(ToolBase tool) { ToolValueChanged?.Invoke(this, new ToolEventArgs(tool)); }
		internal void RaiseBeforeToolDropdown(ToolBase tool) { BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(tool)); }
		internal void RaiseAfterToolCloseup(ToolBase tool) { AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool)); }

		internal void Register(UltraToolbarsDockArea area) { if (!m_dockAreas.Contains(area)) m_dockAreas.Add(area); RequestLayout(); }

		/// <summary>Rebuilds the strips of every toolbar (after initialisation ends).</summary>
		internal void RequestLayout()
		{
			if (m_initializing > 0 || m_container == null) return;
			foreach (UltraToolbarsDockArea area in m_dockAreas) area.ClearStrips();
			var sorted = new List<UltraToolbar>(Toolbars);
			sorted.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));
			foreach (UltraToolbar toolbar in sorted)
			{
				if (!toolbar.Visible) continue;
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Text = toolbar.Text;
				strip.GripStyle = ToolStripGripStyle.Hidden;
				foreach (ToolBase tool in toolbar.NonInheritedTools)
				{
					if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					strip.Items.Add(tool.CreateItem(toolbar.IsMainMenuBar));
				}
				toolbar.Strip = strip;
				DockAreaFor(toolbar.DockedPosition).AddStrip(strip);
			}
			foreach (UltraToolbarsDockArea area in m_dockAreas) area.FitToStrips();
		}

		private UltraToolbarsDockArea DockAreaFor(DockedPosition position)
		{
			if (position == DockedPosition.Floating) position = DockedPosition.Top;
			UltraToolbarsDockArea area = m_dockAreas.Find(a => a.DockedPosition == position);
			if (area == null)
			{
				area = new UltraToolbarsDockArea { DockedPosition = position, Visible = m_visible };
				m_dockAreas.Add(area);
				area.ToolbarsManager = this;
				m_container.Controls.Add(area);
			}
			return area;
		}

		/// <summary>Shows a popup menu tool as a context menu at a screen point.</summary>
		public void ShowPopup(string key) { ShowPopup(key, Cursor.Position, null); }
		public void ShowPopup(string key, Point screenLocation) { ShowPopup(key, screenLocation, null); }
		public void ShowPopup(string key, Control owner) { ShowPopup(key, Cursor.Position, owner); }
		public void ShowPopup(string key, Point screenLocation, Control owner)
		{
			ContextMenuStrip menu = BuildContextMenu(key);
			if (menu != null) menu.Show(screenLocation);
		}

		internal ContextMenuStrip BuildContextMenu(string key)
		{
			var popup = Tools[key] as PopupMenuTool;
			if (popup == null) return null;
			RaiseBeforeToolDropdown(popup);
			var menu = new ContextMenuStrip();
			popup.FillMenu(menu.Items);
			menu.Closed += delegate { menu.BeginInvoke((MethodInvoker)delegate { ToolBase.Release(menu.Items); menu.Dispose(); }); };
			return menu;
		}

		/// <summary>Gives a control the popup menu tool with this key as its right-click menu.</summary>
		public void SetContextMenuUltra(Control control, string key)
		{
			if (control == null) return;
			bool had = m_contextMenus.ContainsKey(control);
			m_contextMenus[control] = key;
			if (!had) control.MouseUp += Control_MouseUp;
		}

		private void Control_MouseUp(object sender, MouseEventArgs e)
		{
			var control = (Control)sender;
			string key;
			if (e.Button == MouseButtons.Right && m_contextMenus.TryGetValue(control, out key) && !string.IsNullOrEmpty(key))
				ShowPopup(key, control.PointToScreen(e.Location), control);
		}
	}

	/// <summary>The strip of a form where the manager puts the toolbars of one position.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition m_position;
		private UltraToolbarsManager m_manager;
		private readonly List<ToolStrip> m_strips = new List<ToolStrip>();

		public UltraToolbarsDockArea() { Dock = DockStyle.Top; Height = 0; }

		public DockedPosition DockedPosition
		{
			get { return m_position; }
			set
			{
				m_position = value;
				Dock = value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : DockStyle.Top;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return m_manager; }
			set { m_manager = value; value?.Register(this); }
		}

		internal void ClearStrips()
		{
			foreach (ToolStrip s in m_strips) { ToolBase.Release(s.Items); Controls.Remove(s); s.Dispose(); }
			m_strips.Clear();
		}

		internal void AddStrip(ToolStrip strip)
		{
			bool vertical = m_position == DockedPosition.Left || m_position == DockedPosition.Right;
			strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
			if (vertical) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			m_strips.Add(strip);
			Controls.Add(strip);
			strip.BringToFront();
		}

		internal void FitToStrips()
		{
			int size = 0;
			foreach (ToolStrip s in m_strips) size += (Dock == DockStyle.Left || Dock == DockStyle.Right) ? s.PreferredSize.Width : s.PreferredSize.Height;
			if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = size; else Height = size;
		}

		/// <summary>The strips shown here (for the program's own layout code).</summary>
		internal IList<ToolStrip> Strips { get { return m_strips; } }
	}
}
