/*
 * Shows a copy of the site manager's Flex tree so the user can pick a node, and reports the pick
 * as the Tag string of the matching node in the live tree. The constructor copies the top-level
 * nodes once. SetSource highlights the node whose Tag equals the adaptor's network name. The
 * Network getter maps the selection back by position rather than by reference, so it relies on the
 * copy and the live tree having the same shape.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.RemoteControls.ObjectModel;

#endregion // Using Directives

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Control for selecting a network in the Flex
    /// </summary>
    public partial class NavigatorNodeSelector : AdaptorEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigatorNodeSelector"/> class.
        /// </summary>
        public NavigatorNodeSelector()
            : base()
        {
            InitializeComponent();
            LoadTree();
        }

        private void LoadTree()
        {
            foreach (UltraTreeNode Node in SiteManager.FlexTree.Nodes)
            {
                trvTree.Nodes.Add(Node.Clone());
            }
        }

        /// <summary>
        /// Sets the source for this Adaptor Editor.
        /// This method SHOULD read the data from the adaptor and 
        /// configure the user interface accordingly.
        /// </summary>
        /// <param name="adaptor">The adaptor to edit.</param>
        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);

            FlexNodeAdaptor flexAdaptor = adaptor as FlexNodeAdaptor;
            if (flexAdaptor != null)
            {
                UltraTreeNode SelectedNode = FindTreeNode(flexAdaptor.NetworkName, trvTree.Nodes);
                if (SelectedNode != null)
                {
                    SelectedNode.Selected = true;
                }
            }
        }

        private UltraTreeNode FindTreeNode(string Guid, TreeNodesCollection Nodes)
        {
            foreach (UltraTreeNode Node in Nodes)
            {
                // The search is depth-first, checking a parent before its children. It returns the
                // first node whose Tag equals the given string, or null when none does.
                if (((string)Node.Tag) == Guid)
                    return Node;

                UltraTreeNode ChildResult = FindTreeNode(Guid, Node.Nodes);
                if (ChildResult != null)
                    return ChildResult;
            }
            return null;
        }

        /// <summary>
        /// Gets or sets the network.
        /// </summary>
        /// <value>The network.</value>
        override public string Network
        {
            get
            {
                if (trvTree.SelectedNodes.Count == 0)
                    return "";

                // For example, selecting the second child of the first child of the third root
                // gives [2, 0, 1]. The loop below then walks FlexTree.Nodes[2].Nodes[0].Nodes[1].
                List<int> Index = new List<int>();
                GetIndexList(Index, trvTree.SelectedNodes[0]);


                UltraTreeNode result = null;
                foreach (int i in Index)
                {
                    if (result == null)
                        result = SiteManager.FlexTree.Nodes[i];
                    else
                        result = result.Nodes[i];
                }
                
                if (result == null)
                    return "";
                return (string)result.Tag;
            }
            // Assignments are ignored, because the value always comes from the tree selection.
            set
            {
            }


        }

        private void GetIndexList(List<int> Index, UltraTreeNode Node)
        {
            // Recursing to the parent before adding this node's index makes the list run from the
            // root down.
            if (Node.Parent != null)
                GetIndexList(Index, Node.Parent);
            Index.Add(Node.Index);

        }
    }
}
