/*
 * A tree node that carries an OID string and an associated MIB object alongside the key and
 * display text of an UltraWinTree node.
 */
using Infragistics.Win.UltraWinTree;

namespace ValreVex.AutoPilot.Wizards.Snmp
{
    class OidTreeNode: UltraTreeNode
    {
        public string Oid { get; set; }
        public object MibObject { get; set; }

        public OidTreeNode(string key, string text, string oid, string oidName, object mibObject) :
            base(key, text)
        {
            Oid = oid;
            MibObject = mibObject;
        }

        /// <summary>
        /// Uses the OID as both the node key and the Oid value, with no MIB object attached.
        /// </summary>
        public OidTreeNode(string text, string oid) :
            this(oid, text, oid, text, null)
        {
        }
    }
}
