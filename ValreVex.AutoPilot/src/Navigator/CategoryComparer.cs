using ValreVex.AutoPilot.Framework.Navigator;
using System.Collections;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// Provides the ability to compare flex nodes so they can be sorted in a tree control
    /// </summary>
    internal class CategoryComparer : IComparer
    {
        /// <summary>
        /// Compares the specified objects, assuming they are visual navigator nodes.
        /// </summary>
        /// <param name="x">The first tree node.</param>
        /// <param name="y">The second tree node.</param>
        /// <returns>Zero if they are the same, 1 if X should appear before Y, -1 if Y should appear before X</returns>
        public int Compare(object x, object y)
        {
            // cast up the incoming objects
            var a = ((NavigatorNodeBase)x);
            // Both casts throw InvalidCastException if the tree hands in anything that is not a
            // NavigatorNodeBase.
            var b = ((NavigatorNodeBase)y);

            // A higher Order value returns -1, so with an ascending sort Folders come first and
            // Unknown last.
            Order nodeAOrder = ConvertToOrder(a);
            Order nodeBOrder = ConvertToOrder(b);

            // handle situations where one node is to be considered ahead of another because of its category
            if (nodeAOrder < nodeBOrder)
                return 1;
            if (nodeAOrder > nodeBOrder)
                return -1;

            // the nodes are the same category, so we'll return the compare of their text to sort them
            return a.Text.CompareTo(b.Text);
        }

        Order ConvertToOrder(NavigatorNodeBase n)
        {
            // The checks run in order and the first match wins, so a type deriving from two of
            // these node classes takes the earlier category.
            if (n is FlexFolderNode)
                return Order.Folders;

            if (n is ArcPlusFlexNode)
                return Order.ArcPlus;

            if (n is ArcSoloFlexNode)
                return Order.ArcSolo;

            if (n is SnmpUnitFlexNode)
                return Order.NetworkDevices;

            if (n is CustomViewFlexNode)
                return Order.CustomViews;

            // Nodes of any type not listed here fall into Unknown and sort after every known
            // category.
            return Order.Unknown;
        }

        /// <summary>
        /// Internal enum, placed in the order to appear on the tree control
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Gsc and Arc16 are never returned by ConvertToOrder, so nodes of those kinds sort as
            /// Unknown.
            /// </summary>
            Unknown = 0,
            CustomViews,
            NetworkDevices,
            Gsc,
            Arc16,
            ArcSolo,
            ArcPlus,
            Folders
        }
    }
}
