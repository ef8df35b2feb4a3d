/*
 * Shows a collection of site items as a check-box or plain tree in a WinForms TreeView. Each item
 * is nested under folder nodes built from its slash-separated Hierarchy string, below a single
 * "Sites" root. One LoadSites overload turns check boxes on and can pre-check given sites; the
 * other builds a plain tree. m_nodes maps each shown item to its node and is what GetSites and
 * GetSelectedSites read, so both depend on a LoadSites call first. Tree events are relayed:
 * BeforeSelect raises a cancellable event for the node being left, AfterSelect raises
 * SelectorUnitSelected, and checking a node cascades down to its children and one level up to its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.AutoPilot.Wizards
{
	/// <summary>
	/// Implements a generic site selector control.  This control is a wrapper on a TreeView control; the tree structure is determined by
	/// the site hierarchy strings
	/// </summary>
	public class ArcPlusSiteSelector : UserControl
	{
		/// <summary>
		/// The "Sites" folder made by InitializeTree; every hierarchy path starts from it.
		/// </summary>
		private TreeNode m_rootNode = null;
		/// <summary>
		/// Rebuilt by each AddSites call and keyed by item, so lookups in SetSelectedSites depend
		/// on SiteListItem equality.
		/// </summary>
		private Dictionary<SiteListItem, TreeNode> m_nodes = null;
		/// <summary>
		/// True while AfterCheck is pushing a node's state down to its children, so the nested
		/// AfterCheck calls for those children skip recomputing their parent.
		/// </summary>
		private bool m_ignoreParent = false;
		private IContainer components;
		private TreeView trvSiteList;

		/// <summary>
		/// Occurs after the selection has changed
		/// </summary>
		public event EventHandler<SelectorUnitSelectedEventArgs> SelectorUnitSelected;
		/// <summary>
		/// Occurs before the selection is changed
		/// </summary>
		public event EventHandler<CancelableSelectorUnitSelectedEventArgs> SelectorUnitsSelecting;

		/// <summary>
		/// Returns the ArcPlus unit currently selected, or null if nothing is selected
		/// </summary>
		public SiteListItem SelectedSite
		{
			get
			{
				SiteListItem unit = null;
				if (trvSiteList.SelectedNode != null)
				{
					// Folder nodes are not ArcPlusNode, so selecting a folder makes this property
					// return null.
					ArcPlusNode node = trvSiteList.SelectedNode as ArcPlusNode;
					if (node != null)
					{
						unit = node.Unit;
					}
				}
				return unit;
			}
		}

		public ArcPlusSiteSelector()
		{
			InitializeComponent();
			// Image indexes follow the order of these adds: 0 closed folder, 1 open folder, 2
			// ArcPlus unit, 3 Arc16 unit. The node classes and trvSiteList_AfterExpand use those
			// numbers, so the order must stay.
			trvSiteList.ImageList = new ImageList();
			trvSiteList.ImageList.Images.Add(Properties.Resources.ClosedFolder);
			trvSiteList.ImageList.Images.Add(Properties.Resources.OpenFolder);
			trvSiteList.ImageList.Images.Add(Properties.Resources.ArcPlusNotConnected);
			trvSiteList.ImageList.Images.Add(Properties.Resources.Arc16NotConnected);
			trvSiteList.ImageList.ColorDepth = ColorDepth.Depth32Bit;
		}

		protected void OnSelectorUnitSelected(SiteListItem unit)
		{
			if (SelectorUnitSelected != null)
			{
				SelectorUnitSelected(this, new SelectorUnitSelectedEventArgs(unit));
			}
		}

		/// <summary>
		/// cancel is only ever set to true here, never cleared, so a true passed in by the caller
		/// is kept.
		/// </summary>
		protected void OnSelectorUnitsSelecting(SiteListItem oldUnit, ref bool cancel)
		{
			if (SelectorUnitsSelecting != null)
			{
				CancelableSelectorUnitSelectedEventArgs e = new CancelableSelectorUnitSelectedEventArgs(oldUnit);
				SelectorUnitsSelecting(this, e);
				if (e.Cancel)
				{
					cancel = true;
				}
			}
		}

		public IList<SiteListItem> GetSelectedSites()
		{
			List<SiteListItem> ret = new List<SiteListItem>();
			foreach(KeyValuePair<SiteListItem, TreeNode> kvp in m_nodes)
			{
				if (kvp.Value.Checked)
				{
					ret.Add(kvp.Key);
				}
			}
			return ret;
		}

		public IList<SiteListItem> GetSites()
		{
			List<SiteListItem> ret = new List<SiteListItem>();
			foreach(KeyValuePair<SiteListItem, TreeNode> kvp in m_nodes)
			{
				ret.Add(kvp.Key);
			}
			return ret;
		}

		private class FolderNode : TreeNode
		{
			public FolderNode(string text) :
				base(text)
			{
				// A new node is not yet in a tree, so IsExpanded is false and the closed-folder
				// image 0 is picked.
				ImageIndex = IsExpanded ? 1 : 0;
				SelectedImageIndex = ImageIndex;
			}
		}

		private class ArcPlusNode : TreeNode
		{
			public SiteListItem Unit { get; private set; }

			public ArcPlusNode(SiteListItem unit) :
				base(unit.ToString())
			{
				Unit = unit;
				ImageIndex = 2;
				SelectedImageIndex = 2;
			}
		}

		/// <summary>
		/// Used for items whose SiteLetter is not the default value; only the icon differs from
		/// ArcPlusNode.
		/// </summary>
		private class Arc16Node : ArcPlusNode
		{
			public Arc16Node(SiteListItem unit) :
				base(unit)
			{
				ImageIndex = 3;
				SelectedImageIndex = 3;
			}
		}

		public void LoadSites(SiteListItemCollection siteList)
		{
			LoadSites(siteList, null);
		}

		private void InitializeTree()
		{
			trvSiteList.Nodes.Clear();
			m_rootNode = new FolderNode("Sites");
			trvSiteList.Nodes.Add(m_rootNode);
		}

		public void LoadSites(SiteListItemCollection siteList, IList<SiteListItem> selectedSites)
		{
			InitializeTree();
			
			// Check boxes are switched after the tree is cleared and the root added, and before
			// the site nodes are created.
			trvSiteList.CheckBoxes = true;

			AddSites(siteList);

			// Pre-checking has to follow AddSites because it looks nodes up in the m_nodes map
			// built there; each check raises AfterCheck and so cascades like a user click.
			if (selectedSites != null)
			{
				SetSelectedSites(selectedSites);
			}

			// Expanding raises AfterExpand, which switches the root FolderNode to the open-folder
			// image.
			trvSiteList.ExpandAll();
		}

		public void LoadSites(IList<SiteListItem> sites)
		{
			InitializeTree();

			trvSiteList.CheckBoxes = false;

			AddSites(sites);

			trvSiteList.ExpandAll();
		}

		private void AddSites(SiteListItemCollection siteList)
		{
			// Copies the collection into a list so the IList overload can walk it twice.
			List<SiteListItem> allSites = new List<SiteListItem>();
			foreach(SiteListItem unit in siteList)
			{
				allSites.Add(unit);
			}
			AddSites(allSites);
		}

		private void AddSites(IList<SiteListItem> siteList)
		{
			// Two passes put items with a default SiteLetter before the others, each group in
			// input order; items with SiteExists false are dropped. For input [B with a letter, A
			// without], A's node is added first, so in a shared folder ArcPlus nodes precede Arc16
			// nodes.
			List<SiteListItem> orderedUnits = new List<SiteListItem>();
			m_nodes = new Dictionary<SiteListItem, TreeNode>();
			foreach(SiteListItem unit in siteList)
			{
				if (unit.SiteExists && unit.SiteLetter == default(ArcUnitNumber))
				{
					orderedUnits.Add(unit);
				}
			}
			foreach(SiteListItem unit in siteList)
			{
				if (unit.SiteExists && unit.SiteLetter != default(ArcUnitNumber))
				{
					orderedUnits.Add(unit);
				}
			}

			foreach(SiteListItem unit in orderedUnits)
			{
				TreeNode parent = m_rootNode;
				// For Hierarchy "North/Plant 1/" the split gives "North", "Plant 1" and an empty
				// piece; the empty piece is skipped, so the item lands under Sites > North > Plant
				// 1. A null or empty Hierarchy puts the item straight under the root.
				if (!string.IsNullOrEmpty(unit.Hierarchy))
				{
					foreach(string s in unit.Hierarchy.Split('/'))
					{
						if (!string.IsNullOrEmpty(s))
						{
							// Folders are matched by exact, case-sensitive text, so "north" and
							// "North" become two separate folders.
							TreeNode folder = GetChildFolder(parent, s);
							if (folder == null)
							{
								// Creates a plain TreeNode, not a FolderNode, so
								// trvSiteList_AfterExpand never swaps this folder's icon.
								parent = parent.Nodes.Add(s, s);
							}
							else
							{
								parent = folder;
							}
						}
					}
				}
				ArcPlusNode node = unit.SiteLetter == default(ArcUnitNumber) ? new ArcPlusNode(unit) : new Arc16Node(unit);
				// Dictionary.Add throws ArgumentException if the same item appears twice in the
				// input.
				m_nodes.Add(unit, node);
				parent.Nodes.Add(node);
			}
		}

		/// <summary>
		/// Linear scan of the direct children only; returns the first node whose Text matches, or
		/// null.
		/// </summary>
		private static TreeNode GetChildFolder(TreeNode parent, string text)
		{
			TreeNode child = null;
			foreach(TreeNode node in parent.Nodes)
			{
				if (node.Text.Equals(text, StringComparison.CurrentCulture))
				{
					child = node;
					break;
				}
			}
			return child;
		}

		private void SetSelectedSites(IList<SiteListItem> sites)
		{
			foreach (SiteListItem site in sites)
			{
				// Items that were not loaded into the tree are silently skipped.
				if (m_nodes.ContainsKey(site))
				{
					m_nodes[site].Checked = true;
				}
			}
		}

		/// <summary>
		/// Wired to both AfterExpand and AfterCollapse; only FolderNode instances, in practice the
		/// root, change icon.
		/// </summary>
		private void trvSiteList_AfterExpand(object sender, TreeViewEventArgs e)
		{
			FolderNode f = e.Node as FolderNode;
			if (f != null)
			{
				f.ImageIndex = f.IsExpanded ? 1 : 0;
				f.SelectedImageIndex = f.ImageIndex;
			}
		}

		private void trvSiteList_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Saves the incoming flag so that after each child is set the flag is restored to what
			// this call saw.
			bool ignoreParent = m_ignoreParent;
			foreach (TreeNode node in e.Node.Nodes)
			{
				m_ignoreParent = true;
				// Setting Checked raises AfterCheck for the child, so the state spreads
				// recursively through the whole subtree.
				node.Checked = e.Node.Checked;
				m_ignoreParent = ignoreParent;
			}
			// Only the node changed directly updates its parent: the parent is checked exactly
			// when all its children are. With children A and B, checking A alone leaves the parent
			// unchecked; checking B as well checks it.
			if (!m_ignoreParent && e.Node.Parent != null)
			{
				bool parentChecked = true;
				foreach(TreeNode node in e.Node.Parent.Nodes)
				{
					if (!node.Checked)
					{
						parentChecked = false;
					}
				}

				// The handler is detached while setting the parent so the parent's change is not
				// pushed back down to its children; as a result the update goes only one level up.
				trvSiteList.AfterCheck -= trvSiteList_AfterCheck;
				e.Node.Parent.Checked = parentChecked;
				trvSiteList.AfterCheck += trvSiteList_AfterCheck;
			}
		}

		private void trvSiteList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SiteListItem unit = null;
			ArcPlusNode node = e.Node as ArcPlusNode;
			if (node != null)
			{
				unit = node.Unit;
			}
			OnSelectorUnitSelected(unit);
		}

		private void trvSiteList_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			bool cancel = false;
			// In BeforeSelect, SelectedSite still reports the node being left, so handlers get the
			// old unit.
			OnSelectorUnitsSelecting(SelectedSite, ref cancel);
			if (cancel)
			{
				e.Cancel = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.trvSiteList = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// trvSiteList
			this.trvSiteList.CheckBoxes = true;
			this.trvSiteList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvSiteList.HideSelection = false;
			this.trvSiteList.Location = new System.Drawing.Point(0, 0);
			this.trvSiteList.Name = "trvSiteList";
			this.trvSiteList.Size = new System.Drawing.Size(174, 171);
			this.trvSiteList.TabIndex = 0;
			this.trvSiteList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvSiteList_AfterCheck);
			this.trvSiteList.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.trvSiteList_AfterExpand);
			this.trvSiteList.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.trvSiteList_AfterExpand);
			this.trvSiteList.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvSiteList_BeforeSelect);
			this.trvSiteList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvSiteList_AfterSelect);
			// ArcPlusSiteSelector
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trvSiteList);
			this.Name = "ArcPlusSiteSelector";
			this.Size = new System.Drawing.Size(174, 171);
			this.ResumeLayout(false);

		}
	}

	/// <summary>
	/// Carries the selected item; Unit is null when a folder node was selected.
	/// </summary>
	public class SelectorUnitSelectedEventArgs : EventArgs
	{
		public SiteListItem Unit { get; private set; }

		public SelectorUnitSelectedEventArgs(SiteListItem unit)
		{
			Unit = unit;
		}
	}

	/// <summary>
	/// A SelectorUnitsSelecting handler sets Cancel to true to stop the tree selection from
	/// changing.
	/// </summary>
	public class CancelableSelectorUnitSelectedEventArgs : SelectorUnitSelectedEventArgs
	{
		public bool Cancel { get; set; }

		public CancelableSelectorUnitSelectedEventArgs(SiteListItem unit) :
			base(unit)
		{
		}
	}
}
