using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// Keeps the node a drag is over and where on it the drop would land (above, on or below),
    /// for the custom navigator's drag and drop. The tree sets it as its DrawFilter.
    /// </summary>
    internal class UltraTree_DropHightLight_DrawFilter_Class
    {
        public delegate void QueryStateAllowedForNodeEventHandler(object sender, QueryStateAllowedForNodeEventArgs e);

        public class QueryStateAllowedForNodeEventArgs : EventArgs
        {
            public QueryStateAllowedForNodeEventArgs(UltraTreeNode node, DropLinePositionEnum dropLinePosition)
            {
                Node = node;
                DropLinePosition = dropLinePosition;
                StatesAllowed = DropLinePositionEnum.All;
            }

            public UltraTreeNode Node { get; private set; }
            public DropLinePositionEnum DropLinePosition { get; private set; }
            public DropLinePositionEnum StatesAllowed { get; set; }
        }

        /// <summary>Raised when the highlight changes, so the tree repaints.</summary>
        public event EventHandler Invalidate;

        /// <summary>Asks which drop positions the node under the cursor allows.</summary>
        public event QueryStateAllowedForNodeEventHandler QueryStateAllowedForNode;

        public UltraTreeNode DropHightLightNode { get; private set; }

        public DropLinePositionEnum DropLinePosition { get; private set; }

        /// <summary>
        /// Highlights the node under the point (client coordinates of its tree): the top quarter of
        /// its row drops above it, the bottom quarter below it, the rest onto it, among the
        /// positions the node allows.
        /// </summary>
        public void SetDropHighlightNode(UltraTreeNode node, Point point)
        {
            DropLinePositionEnum position = DropLinePositionEnum.OnNode;
            TreeView tree = node.Control;
            TreeNode row = tree == null ? null : tree.GetNodeAt(point);
            if (row != null)
            {
                Rectangle bounds = row.Bounds;
                int quarter = Math.Max(1, bounds.Height / 4);
                if (point.Y < bounds.Top + quarter)
                {
                    position = DropLinePositionEnum.AboveNode;
                }
                else if (point.Y >= bounds.Bottom - quarter)
                {
                    position = DropLinePositionEnum.BelowNode;
                }
            }

            var args = new QueryStateAllowedForNodeEventArgs(node, position);
            QueryStateAllowedForNode?.Invoke(this, args);
            if ((args.StatesAllowed & position) == 0)
            {
                if ((args.StatesAllowed & DropLinePositionEnum.OnNode) != 0)
                {
                    position = DropLinePositionEnum.OnNode;
                }
                else if ((args.StatesAllowed & DropLinePositionEnum.AboveNode) != 0)
                {
                    position = DropLinePositionEnum.AboveNode;
                }
                else if ((args.StatesAllowed & DropLinePositionEnum.BelowNode) != 0)
                {
                    position = DropLinePositionEnum.BelowNode;
                }
                else
                {
                    ClearDropHighlight();
                    return;
                }
            }

            if (DropHightLightNode != node || DropLinePosition != position)
            {
                DropHightLightNode = node;
                DropLinePosition = position;
                Invalidate?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ClearDropHighlight()
        {
            if (DropHightLightNode == null && DropLinePosition == DropLinePositionEnum.None)
            {
                return;
            }
            DropHightLightNode = null;
            DropLinePosition = DropLinePositionEnum.None;
            Invalidate?.Invoke(this, EventArgs.Empty);
        }
    }
}
