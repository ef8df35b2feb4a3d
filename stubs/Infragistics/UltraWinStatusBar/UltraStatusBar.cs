// Stand-in (not the maker's code): a status bar whose panels are the items of a Windows Forms StatusStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum ViewStyle { Default, Standard, Office2007, OutlookNavigationBar, VisualStudio2005 }
	public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }
	public enum PanelStyle { Text, AutoStatusText, ControlContainer, Date, Time, Progress, Button, StateButton, KeyState, Marquee, MDIList, CursorPosition, Default }

	public class PanelClickEventArgs : EventArgs
	{
		public PanelClickEventArgs(UltraStatusPanel panel, MouseButtons button) { Panel = panel; Button = button; }
		public UltraStatusPanel Panel { get; }
		public MouseButtons Button { get; }
	}
	public delegate void PanelClickEventHandler(object sender, PanelClickEventArgs e);

	/// <summary>One panel of the bar: a label, or a host for a control.</summary>
	public class UltraStatusPanel
	{
		private string m_text = "", m_toolTip;
		private bool m_visible = true, m_enabled = true;
		private int m_width = 100;
		internal ToolStripItem Item;
		internal UltraStatusBar Bar;

		public UltraStatusPanel() { }
		public string Key { get; set; }
		public object Tag { get; set; }
		public Appearance Appearance { get; set; }
		public PanelStyle Style { get; set; }
		public PanelSizingMode SizingMode { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public Control Control { get; set; }
		public string Text { get { return m_text; } set { m_text = value ?? ""; Update(); } }
		public string ToolTipText { get { return m_toolTip; } set { m_toolTip = value; Update(); } }
		public bool Visible { get { return m_visible; } set { m_visible = value; Update(); } }
		public bool Enabled { get { return m_enabled; } set { m_enabled = value; Update(); } }
		public int Width { get { return m_width; } set { m_width = value; Update(); } }
		public int Index { get { return Bar == null ? -1 : Bar.Panels.IndexOf(this); } }

		internal ToolStripItem CreateItem()
		{
			if (Style == PanelStyle.ControlContainer && Control != null) Item = new ToolStripControlHost(Control) { AutoSize = false };
			else Item = new ToolStripStatusLabel { AutoSize = SizingMode == PanelSizingMode.Automatic, Spring = SizingMode == PanelSizingMode.Spring, TextAlign = ContentAlignment.MiddleLeft };
			Item.Click += delegate { Bar?.RaisePanelClick(this); };
			Update();
			return Item;
		}

		private void Update()
		{
			if (Item == null) return;
			if (!(Item is ToolStripControlHost)) Item.Text = m_text;
			Item.ToolTipText = m_toolTip;
			Item.Visible = m_visible;
			Item.Enabled = m_enabled;
			Image image = Appearance?.Image as Image;
			if (image != null && !(Item is ToolStripControlHost)) Item.Image = image;
			if (SizingMode == PanelSizingMode.Fixed || Item is ToolStripControlHost) Item.Size = new Size(m_width, Item.Height > 0 ? Item.Height : 20);
		}
	}

	public class StatusPanelsCollection : IEnumerable<UltraStatusPanel>, IEnumerable
	{
		private readonly List<UltraStatusPanel> m_list = new List<UltraStatusPanel>();
		private readonly UltraStatusBar m_bar;
		internal StatusPanelsCollection(UltraStatusBar bar) { m_bar = bar; }
		public int Count { get { return m_list.Count; } }
		public UltraStatusPanel this[int index] { get { return m_list[index]; } }
		public UltraStatusPanel this[string key] { get { return m_list.Find(p => p.Key == key) ?? throw new KeyNotFoundException(key); } }
		public bool Exists(string key) { return m_list.Exists(p => p.Key == key); }
		public int IndexOf(UltraStatusPanel panel) { return m_list.IndexOf(panel); }
		public UltraStatusPanel Add(string key) { var p = new UltraStatusPanel { Key = key }; Add(p); return p; }
		public void Add(UltraStatusPanel panel) { panel.Bar = m_bar; m_list.Add(panel); m_bar.AddItem(panel); }
		public void AddRange(UltraStatusPanel[] panels) { foreach (var p in panels) Add(p); }
		public IEnumerator<UltraStatusPanel> GetEnumerator() { return m_list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>A status bar docked at the bottom of a form; its panels are shown by a StatusStrip.</summary>
	public class UltraStatusBar : Control, ISupportInitialize
	{
		private readonly StatusStrip m_strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };

		public UltraStatusBar()
		{
			Panels = new StatusPanelsCollection(this);
			Dock = DockStyle.Bottom;
			Height = 23;
			Controls.Add(m_strip);
		}

		public StatusPanelsCollection Panels { get; }
		public ViewStyle ViewStyle { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public Appearance Appearance { get; set; }
		public Appearance PanelAppearance { get; set; }
		public bool WrapText { get; set; }
		public event PanelClickEventHandler PanelClick;

		public void BeginInit() { }
		public void EndInit() { }

		internal void AddItem(UltraStatusPanel panel) { m_strip.Items.Add(panel.CreateItem()); }
		internal void RaisePanelClick(UltraStatusPanel panel) { PanelClick?.Invoke(this, new PanelClickEventArgs(panel, MouseButtons.Left)); }
	}
}
