// Stand-in (not the maker's code): a tree control and its nodes, shown through a Windows Forms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
	public enum SortType { Default, None, Ascending, Descending }
	public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
	public enum NodePosition { First, Last, Previous, Next }
	public enum UltraTreeDisplayStyle { Standard, WindowsVista }

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}
	public class CancelableNodeEventArgs : CancelEventArgs
	{
		public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}
	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
		public SelectedNodesCollection NewSelections { get; }
	}
	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
	public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	/// <summary>Settings that a node collection (or the whole tree) gives its nodes.</summary>
	public class Override
	{
		internal event EventHandler SortChanged;
		private SortType m_sort;
		private IComparer m_comparer;
		public SortType Sort { get { return m_sort; } set { m_sort = value; SortChanged?.Invoke(this, EventArgs.Empty); } }
		public IComparer SortComparer { get { return m_comparer; } set { m_comparer = value; SortChanged?.Invoke(this, EventArgs.Empty); } }
		public SelectType SelectionType { get; set; }
		public DefaultableBoolean ShowExpansionIndicator { get; set; }
	}

	/// <summary>Images shown beside a node (Image objects or image-list indexes).</summary>
	public class ImagesCollection : CollectionBase
	{
		internal event EventHandler Changed;
		public int Add(object image) { int i = List.Add(image); return i; }
		public object this[int index] { get { return List[index]; } }
		protected override void OnClearComplete() { Changed?.Invoke(this, EventArgs.Empty); }
		protected override void OnInsertComplete(int index, object value) { Changed?.Invoke(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { Changed?.Invoke(this, EventArgs.Empty); }
	}

	/// <summary>
	/// A node of an UltraTree. It is shown by a real TreeNode of the tree's TreeView while it is in the tree.
	/// </summary>
	public class UltraTreeNode
	{
		private string m_text = "";
		private bool m_expanded, m_selected, m_visible = true, m_enabled = true;
		internal TreeNode View;

		public UltraTreeNode() : this(null, null) { }
		public UltraTreeNode(string key) : this(key, null) { }
		public UltraTreeNode(string key, string text)
		{
			Key = key;
			m_text = text ?? "";
			Nodes = new TreeNodesCollection(this);
			m_leftImages.Changed += delegate { UpdateView(); };
		}

		private ImagesCollection m_leftImages = new ImagesCollection(), m_rightImages = new ImagesCollection();

		public string Key { get; set; }
		public object Tag { get; set; }
		public TreeNodesCollection Nodes { get; private set; }
		public UltraTreeNode Parent { get { return ParentCollection?.ParentNode; } }
		internal TreeNodesCollection ParentCollection { get; set; }
		public UltraTree Control { get { return ParentCollection?.Tree; } }
		public Override Override { get; } = new Override();
		public ImagesCollection LeftImages { get { return m_leftImages; } }
		public ImagesCollection RightImages { get { return m_rightImages; } }
		public Appearance Appearance { get; set; }
		public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }
		public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }

		public string Text { get { return m_text; } set { m_text = value ?? ""; UpdateView(); ParentCollection?.Resort(); } }

		/// <summary>The keys (or texts) of the node and its ancestors, joined by the tree's separator.</summary>
		public string FullPath
		{
			get
			{
				string own = Key ?? Text;
				string sep = Control?.PathSeparator ?? "\\";
				return Parent == null ? own : Parent.FullPath + sep + own;
			}
		}

		public bool Expanded
		{
			get { return m_expanded; }
			set
			{
				if (m_expanded == value) return;
				m_expanded = value;
				if (View != null && View.IsExpanded != value) { if (value) View.Expand(); else View.Collapse(); }
			}
		}

		public bool Visible { get { return m_visible; } set { m_visible = value; } }
		public bool Enabled { get { return m_enabled; } set { m_enabled = value; UpdateView(); } }

		public bool Selected
		{
			get { return m_selected; }
			set
			{
				if (m_selected == value) return;
				UltraTree tree = Control;
				if (tree != null) tree.SetSelected(this, value);
				else m_selected = value;
			}
		}
		internal void SetSelectedFlag(bool value) { m_selected = value; }

		public void ExpandAll() { Expanded = true; foreach (UltraTreeNode n in Nodes) n.ExpandAll(); }
		public void Remove() { ParentCollection?.Remove(this); }

		/// <summary>Moves the node to the end of another collection.</summary>
		public void Reposition(TreeNodesCollection collection)
		{
			Remove();
			collection.Add(this);
		}

		/// <summary>Moves the node beside (or to the first/last place of the siblings of) another node.</summary>
		public void Reposition(UltraTreeNode node, NodePosition position)
		{
			if (node == this) return;
			TreeNodesCollection target = node.ParentCollection;
			if (target == null) throw new InvalidOperationException("The node is not in a tree.");
			Remove();
			int index = target.IndexOf(node);
			switch (position)
			{
				case NodePosition.First: target.Insert(0, this); break;
				case NodePosition.Last: target.Add(this); break;
				case NodePosition.Previous: target.Insert(index, this); break;
				default: target.Insert(index + 1, this); break;
			}
		}

		/// <summary>A copy of the node and its descendants, in no collection.</summary>
		public virtual UltraTreeNode Clone()
		{
			var copy = (UltraTreeNode)MemberwiseClone();
			copy.View = null;
			copy.ParentCollection = null;
			copy.m_selected = false;
			copy.m_leftImages = new ImagesCollection();
			copy.m_rightImages = new ImagesCollection();
			foreach (object image in m_leftImages) copy.m_leftImages.Add(image);
			foreach (object image in m_rightImages) copy.m_rightImages.Add(image);
			copy.m_leftImages.Changed += delegate { copy.UpdateView(); };
			copy.Nodes = new TreeNodesCollection(copy);
			copy.Nodes.Override.Sort = Nodes.Override.Sort;
			copy.Nodes.Override.SortComparer = Nodes.Override.SortComparer;
			foreach (UltraTreeNode child in Nodes) copy.Nodes.Add(child.Clone());
			return copy;
		}

		/// <summary>Called once the node is in a collection.</summary>
		protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection) { }
		internal void AddedToCollection(TreeNodesCollection collection) { OnAddedToCollection(collection); }

		internal void UpdateView()
		{
			if (View == null) return;
			if (View.Text != m_text) View.Text = m_text;
			View.ForeColor = m_enabled ? Color.Empty : SystemColors.GrayText;
			UltraTree tree = Control;
			if (tree != null)
			{
				int index = LeftImages.Count > 0 ? tree.ImageIndexOf(LeftImages[0]) : -1;
				View.ImageIndex = index < 0 ? tree.BlankImageIndex : index;
				View.SelectedImageIndex = View.ImageIndex;
			}
		}

		public override string ToString() { return Text; }
	}

	/// <summary>The child nodes of a node (or the root nodes of a tree).</summary>
	public class TreeNodesCollection : KeyedSubObjectsCollectionBase, IEnumerable<UltraTreeNode>
	{
		private readonly List<UltraTreeNode> m_nodes = new List<UltraTreeNode>();
		private UltraTree m_tree;

		internal TreeNodesCollection(UltraTreeNode parent) { ParentNode = parent; Override.SortChanged += delegate { Resort(); }; }
		internal TreeNodesCollection(UltraTree tree) { m_tree = tree; Override.SortChanged += delegate { Resort(); }; }

		public UltraTreeNode ParentNode { get; }
		public Override Override { get; } = new Override();
		internal UltraTree Tree { get { return m_tree ?? ParentNode?.Control; } }
		internal TreeNodeCollection ViewNodes
		{
			get
			{
				if (m_tree != null) return m_tree.BaseNodes;
				return ParentNode?.View?.Nodes;
			}
		}

		public override bool IsReadOnly { get { return false; } }
		public new int Count { get { return m_nodes.Count; } }
		public UltraTreeNode this[int index] { get { return m_nodes[index]; } }
		public new UltraTreeNode this[string key] { get { return m_nodes.Find(n => n.Key == key) ?? throw new KeyNotFoundException(key); } }
		public new bool Exists(string key) { return m_nodes.Exists(n => n.Key == key); }
		public int IndexOf(UltraTreeNode node) { return m_nodes.IndexOf(node); }
		public bool Contains(UltraTreeNode node) { return m_nodes.Contains(node); }

		public UltraTreeNode Add() { return Add(new UltraTreeNode()); }
		public UltraTreeNode Add(string key) { return Add(new UltraTreeNode(key)); }
		public UltraTreeNode Add(string key, string text) { return Add(new UltraTreeNode(key, text)); }
		public UltraTreeNode Add(UltraTreeNode node) { Insert(m_nodes.Count, node); return node; }
		public void AddRange(UltraTreeNode[] nodes) { foreach (var n in nodes) Add(n); }

		public void Insert(int index, UltraTreeNode node)
		{
			if (node == null) throw new ArgumentNullException(nameof(node));
			if (node.ParentCollection != null) throw new ArgumentException("The node is already in a collection.");
			if (index < 0 || index > m_nodes.Count) index = m_nodes.Count;
			if (IsSorted) index = SortedIndexFor(node);
			m_nodes.Insert(index, node);
			node.ParentCollection = this;
			UltraTree tree = Tree;
			if (tree != null) tree.Attach(node, ViewNodes, index);
			node.AddedToCollection(this);
		}

		public void Remove(UltraTreeNode node)
		{
			int index = m_nodes.IndexOf(node);
			if (index >= 0) RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			UltraTreeNode node = m_nodes[index];
			UltraTree tree = Tree;
			if (tree != null) tree.Detach(node, true);
			m_nodes.RemoveAt(index);
			node.ParentCollection = null;
		}

		public void Clear()
		{
			for (int i = m_nodes.Count - 1; i >= 0; i--) RemoveAt(i);
		}

		private bool IsSorted { get { return Override.Sort == SortType.Ascending || Override.Sort == SortType.Descending; } }

		private int Compare(UltraTreeNode a, UltraTreeNode b)
		{
			int c = Override.SortComparer != null ? Override.SortComparer.Compare(a, b) : string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase);
			return Override.Sort == SortType.Descending ? -c : c;
		}

		private int SortedIndexFor(UltraTreeNode node)
		{
			int i = 0;
			while (i < m_nodes.Count && Compare(m_nodes[i], node) <= 0) i++;
			return i;
		}

		/// <summary>Puts the nodes back in order after the sort settings or a node's text change.</summary>
		internal void Resort()
		{
			if (!IsSorted || m_nodes.Count < 2) return;
			var sorted = new List<UltraTreeNode>(m_nodes);
			// a stable sort keeps equal nodes in their order
			var keyed = new List<KeyValuePair<int, UltraTreeNode>>();
			for (int i = 0; i < sorted.Count; i++) keyed.Add(new KeyValuePair<int, UltraTreeNode>(i, sorted[i]));
			keyed.Sort((x, y) => { int c = Compare(x.Value, y.Value); return c != 0 ? c : x.Key.CompareTo(y.Key); });
			bool same = true;
			for (int i = 0; i < keyed.Count; i++) if (keyed[i].Value != m_nodes[i]) { same = false; break; }
			if (same) return;
			UltraTree tree = Tree;
			var all = new List<UltraTreeNode>(m_nodes);
			foreach (var n in all) { if (tree != null) tree.Detach(n, false); }
			m_nodes.Clear();
			foreach (var kv in keyed)
			{
				m_nodes.Add(kv.Value);
				if (tree != null) tree.Attach(kv.Value, ViewNodes, m_nodes.Count - 1);
			}
		}

		public new IEnumerator<UltraTreeNode> GetEnumerator() { return m_nodes.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_nodes.GetEnumerator(); }
	}

	/// <summary>The selected nodes of a tree.</summary>
	public class SelectedNodesCollection : IEnumerable<UltraTreeNode>, IEnumerable, ICloneable
	{
		private readonly List<UltraTreeNode> m_nodes = new List<UltraTreeNode>();
		public int Count { get { return m_nodes.Count; } }
		public UltraTreeNode this[int index] { get { return m_nodes[index]; } }
		internal void Add(UltraTreeNode node) { if (!m_nodes.Contains(node)) m_nodes.Add(node); }
		internal bool Remove(UltraTreeNode node) { return m_nodes.Remove(node); }
		/// <summary>Unselects every node.</summary>
		public void Clear() { foreach (UltraTreeNode n in m_nodes.ToArray()) n.Selected = false; m_nodes.Clear(); }
		public bool Contains(UltraTreeNode node) { return m_nodes.Contains(node); }
		public object Clone() { var c = new SelectedNodesCollection(); c.m_nodes.AddRange(m_nodes); return c; }
		public IEnumerator<UltraTreeNode> GetEnumerator() { return m_nodes.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_nodes.GetEnumerator(); }
	}

	/// <summary>
	/// A tree control. Its nodes are UltraTreeNode objects; each one in the tree is shown by a TreeNode of
	/// this TreeView, and a click, expansion or selection on the view reaches the UltraTreeNode.
	/// </summary>
	public class UltraTree : TreeView, ISupportInitialize
	{
		private readonly TreeNodesCollection m_nodes;
		private readonly SelectedNodesCollection m_selected = new SelectedNodesCollection();
		private readonly Dictionary<object, int> m_imageIndexes = new Dictionary<object, int>();
		private bool m_syncing;

		public UltraTree()
		{
			m_nodes = new TreeNodesCollection(this);
			ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
			ImageList.Images.Add(new Bitmap(16, 16));
			HideSelection = false;
		}

		public new TreeNodesCollection Nodes { get { return m_nodes; } }
		internal TreeNodeCollection BaseNodes { get { return base.Nodes; } }
		public SelectedNodesCollection SelectedNodes { get { return m_selected; } }
		public Override Override { get; } = new Override();
		public UltraTreeDisplayStyle DisplayStyle { get; set; }
		public Size RightImagesSize { get; set; }
		public object DrawFilter { get; set; }
		public Appearance Appearance { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }

		/// <summary>The active (focused) node: the selected one.</summary>
		public UltraTreeNode ActiveNode
		{
			get { return m_selected.Count > 0 ? m_selected[0] : null; }
			set { if (value != null) value.Selected = true; }
		}

		public new event AfterNodeSelectEventHandler AfterSelect;
		public new event AfterNodeChangedEventHandler AfterExpand;
		public new event AfterNodeChangedEventHandler AfterCollapse;
		public event EventHandler SelectionDragStart;

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Puts every sorted node collection back in order.</summary>
		public void RefreshSort() { Resort(m_nodes); }
		private static void Resort(TreeNodesCollection nodes) { nodes.Resort(); foreach (UltraTreeNode n in nodes) Resort(n.Nodes); }

		public UltraTreeNode GetNodeFromPoint(int x, int y) { return GetNodeAt(x, y)?.Tag as UltraTreeNode; }
		public UltraTreeNode GetNodeFromPoint(Point point) { return GetNodeFromPoint(point.X, point.Y); }

		internal int BlankImageIndex { get { return 0; } }

		internal int ImageIndexOf(object image)
		{
			if (image is int i) return i;
			var img = image as Image;
			if (img == null) return -1;
			int index;
			if (!m_imageIndexes.TryGetValue(img, out index))
			{
				ImageList.Images.Add(img);
				index = ImageList.Images.Count - 1;
				m_imageIndexes[img] = index;
			}
			return index;
		}

		/// <summary>Makes the TreeNodes of a node and its descendants and puts them in a view collection.</summary>
		internal void Attach(UltraTreeNode node, TreeNodeCollection viewNodes, int index)
		{
			if (viewNodes == null) return;
			var view = new TreeNode(node.Text) { Tag = node };
			node.View = view;
			viewNodes.Insert(Math.Min(index, viewNodes.Count), view);
			node.UpdateView();
			for (int i = 0; i < node.Nodes.Count; i++) Attach(node.Nodes[i], view.Nodes, i);
			if (node.Expanded) view.Expand();
			if (node.Selected) { m_selected.Add(node); SelectView(node); }
		}

		/// <summary>Takes the TreeNodes of a node and its descendants out of the view; a node that leaves the tree is unselected.</summary>
		internal void Detach(UltraTreeNode node, bool leaving)
		{
			foreach (UltraTreeNode child in node.Nodes) Detach(child, leaving);
			if (m_selected.Remove(node) && leaving) node.SetSelectedFlag(false);
			if (node.View != null) { node.View.Remove(); node.View = null; }
		}

		internal void SetSelected(UltraTreeNode node, bool value)
		{
			if (value)
			{
				foreach (UltraTreeNode other in new List<UltraTreeNode>(m_selected)) if (other != node) other.SetSelectedFlag(false);
				m_selected.Clear();
				m_selected.Add(node);
				node.SetSelectedFlag(true);
				SelectView(node);
			}
			else
			{
				m_selected.Remove(node);
				node.SetSelectedFlag(false);
				if (node.View != null && base.SelectedNode == node.View) { m_syncing = true; try { base.SelectedNode = null; } finally { m_syncing = false; } }
			}
			AfterSelect?.Invoke(this, new SelectEventArgs(m_selected));
		}

		private void SelectView(UltraTreeNode node)
		{
			if (node.View == null || base.SelectedNode == node.View) return;
			m_syncing = true;
			try { base.SelectedNode = node.View; } finally { m_syncing = false; }
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (m_syncing) return;
			var node = e.Node?.Tag as UltraTreeNode;
			if (node != null) SetSelected(node, true);
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			var node = e.Node?.Tag as UltraTreeNode;
			if (node == null) return;
			node.Expanded = true;
			AfterExpand?.Invoke(this, new NodeEventArgs(node));
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			var node = e.Node?.Tag as UltraTreeNode;
			if (node == null) return;
			node.Expanded = false;
			AfterCollapse?.Invoke(this, new NodeEventArgs(node));
		}

		/// <summary>The node dragged is selected first (Mono's TreeView selects it only on mouse up).</summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if ((e.Item as TreeNode)?.Tag is UltraTreeNode node && !node.Selected) node.Selected = true;
			SelectionDragStart?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// a right click selects the node under the mouse, as it does in Explorer
			if (e.Button == MouseButtons.Right)
			{
				UltraTreeNode node = GetNodeFromPoint(e.X, e.Y);
				if (node != null) node.Selected = true;
			}
			base.OnMouseDown(e);
		}
	}
}
