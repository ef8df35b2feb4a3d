using System;
using System.Collections;
using ValreVex.Core.UI;

namespace ValreVex.AutoPilot.Wizards.Snmp
{
    /// <summary>
    /// This is used to sort trees so the nodes are in order
    /// </summary>
    class TreeNodeSorter : IComparer
    {
        /// <summary>
        /// A null right sorts after the left, and a null left sorts after the right.
        /// </summary>
        public int Compare(object left, object right)
        {
            // The param are the TreeNode objects
            // bail if either are null
            if (right == null)
            {
                return -1;
            }
            else if (left == null)
            {
                return 1;
            }
            // We'll split the oid to compare
            string[] splitLeft = ((OidTreeNode)left).Oid.Split(new char[] { '.' });
            string[] splitRight = ((OidTreeNode)right).Oid.Split(new char[] { '.' });

            /// go through the chunks and see what is where
            /// We don't want the first element
            for (int i = 1; i < splitLeft.Length; i++)
            {
                // Right has no more segments while left still has some, so left sorts after.
                if (i >= splitRight.Length)
                {
                    return 1;
                }
                // Segments compare as integers, so "10" comes after "9" rather than before it.
                if (int.Parse(splitLeft[i]) < int.Parse(splitRight[i]))
                {
                    return -1;
                }
                else if (int.Parse(splitLeft[i]) > int.Parse(splitRight[i]))
                {
                    return 1;
                }
            }

            if (splitLeft.Length > splitRight.Length)
            {
                return 1;
            }

            return 0;
        }
    }
}
