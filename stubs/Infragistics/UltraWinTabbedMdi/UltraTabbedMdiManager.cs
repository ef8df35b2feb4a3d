// Stand-in (not the maker's code): shows the MDI children of a form as tabs of a Windows Forms TabControl.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007, VisualStudio2008 }

	/// <summary>The tab of one MDI child.</summary>
	public class MdiTab
	{
		internal MdiTab(Form form, TabPage page) { Form = form; Page = page; }
		public Form Form { get; }
		internal TabPage Page { get; }
		public string Text { get { return Form.Text; } }
		public string Key { get { return Form.Name; } }
		public void Activate() { Form.Activate(); }
		public void Close() { Form.Close(); }
	}

	public class MdiTabEventArgs : EventArgs
	{
		public MdiTabEventArgs(MdiTab tab) { Tab = tab; }
		public MdiTab Tab { get; }
	}
	public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);

	/// <summary>
	/// Puts a tab strip above the MDI client area of its parent form: one tab per child, the active child's
	/// tab selected; picking a tab activates that child, closing a child removes its tab.
	/// </summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		private readonly List<MdiTab> m_tabs = new List<MdiTab>();
		private readonly TabControl m_strip = new TabControl { Dock = DockStyle.Top, Height = 22 };
		private Form m_parent;
		private bool m_syncing;

		public UltraTabbedMdiManager() { m_strip.SelectedIndexChanged += Strip_SelectedIndexChanged; }
		public UltraTabbedMdiManager(IContainer container) : this() { container?.Add(this); }

		public ViewStyle ViewStyle { get; set; }
		public bool Enabled { get; set; } = true;
		public event MdiTabEventHandler TabSelected;
		public event MdiTabEventHandler TabClosed;

		public void BeginInit() { }
		public void EndInit() { }

		public Form MdiParent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) { m_parent.MdiChildActivate -= Parent_MdiChildActivate; m_parent.Controls.Remove(m_strip); }
				m_parent = value;
				if (value == null) return;
				value.MdiChildActivate += Parent_MdiChildActivate;
				value.Controls.Add(m_strip);
				m_strip.Visible = false;
			}
		}

		/// <summary>The tab of the active MDI child.</summary>
		public MdiTab ActiveTab
		{
			get
			{
				Form active = m_parent?.ActiveMdiChild;
				return active == null ? null : m_tabs.Find(t => t.Form == active);
			}
		}

		private MdiTab TabFromForm(Form form) { return m_tabs.Find(t => t.Form == form); }

		private void Parent_MdiChildActivate(object sender, EventArgs e)
		{
			Form child = m_parent.ActiveMdiChild;
			if (child == null) return;
			MdiTab tab = TabFromForm(child);
			if (tab == null)
			{
				var page = new TabPage(child.Text);
				tab = new MdiTab(child, page);
				m_tabs.Add(tab);
				child.TextChanged += delegate { page.Text = child.Text; };
				child.FormClosed += delegate { RemoveTab(tab); };
				m_syncing = true;
				try { m_strip.TabPages.Add(page); } finally { m_syncing = false; }
				m_strip.Visible = true;
			}
			m_syncing = true;
			try { m_strip.SelectedTab = tab.Page; } finally { m_syncing = false; }
			TabSelected?.Invoke(this, new MdiTabEventArgs(tab));
		}

		private void RemoveTab(MdiTab tab)
		{
			m_tabs.Remove(tab);
			m_syncing = true;
			try { m_strip.TabPages.Remove(tab.Page); } finally { m_syncing = false; }
			m_strip.Visible = m_tabs.Count > 0;
			TabClosed?.Invoke(this, new MdiTabEventArgs(tab));
		}

		private void Strip_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_syncing) return;
			MdiTab tab = m_tabs.Find(t => t.Page == m_strip.SelectedTab);
			tab?.Form.Activate();
		}
	}
}
