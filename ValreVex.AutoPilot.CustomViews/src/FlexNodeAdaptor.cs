using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing.Design;

using System.Windows.Forms;

using ValreVex.Core;

using ValreVex.RemoteControls.ObjectModel;

using ValreVex.AutoPilot.CustomViews;
using System.Security.Permissions;
using ValreVex.AutoPilot.Framework;

using Infragistics.Win.UltraWinTree;

using ValreVex.AutoPilot.Framework.Navigator;


namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// An Adaptor which examines the Flex Tree
    /// </summary>
    [System.ComponentModel.Editor(typeof(FlexNodeAdaptorEditor), typeof(UITypeEditor))]
    public class FlexNodeAdaptor : ChannelAdaptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlexNodeAdaptor"/> class.
        /// </summary>
        public FlexNodeAdaptor()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FlexNodeAdaptor"/> class.
        /// </summary>
        /// <param name="networkName">Name of the network.</param>
        /// <param name="unitNumber">The unit number.</param>
        /// <param name="channelNumber">The channel number.</param>
        /// <param name="autoSetProperties">if set to <c>true</c> [automatic set properties].</param>
        public FlexNodeAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
            : base(networkName, unitNumber, channelNumber, autoSetProperties)
        {
        }

        /// <summary>
        /// Gets the active critical alarm count.
        /// </summary>
        /// <value>The active critical alarm count.</value>
        public int ActiveCriticalAlarmCount
        {
            get 
            {
                int result = 0;
                foreach (IUnit unit in Units)
                {
                    // Units at a site that is not getting channel data are skipped, so stale
                    // alarms from a disconnected site never add to the totals.
                    if (unit.MySite.IsSiteGettingChannelData())
                        result += unit.AlarmList.ActiveCriticalAlarmCount;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the active critical alarm site count.
        /// </summary>
        /// <value>The active critical alarm site count.</value>
        public int ActiveCriticalAlarmSiteCount
        {
            get 
            {
                int result = 0;
                foreach (IUnit unit in Units)
                {
                    // A unit counts once here however many critical alarms it has, so three units
                    // with 2, 0 and 5 alarms give 2, not 7.
                    if (unit.MySite.IsSiteGettingChannelData() && unit.AlarmList.ActiveCriticalAlarmCount > 0)
                        result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the active warning alarm count.
        /// </summary>
        /// <value>The active warning alarm count.</value>
        public int ActiveWarningAlarmCount
        {
            get 
            {
                int result = 0;
                foreach (IUnit unit in Units)
                {
                    if (unit.MySite.IsSiteGettingChannelData())
                        result += unit.AlarmList.ActiveWarningAlarmCount;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the active warning alarm site count.
        /// </summary>
        /// <value>The active warning alarm site count.</value>
        public int ActiveWarningAlarmSiteCount
        {
            get 
            {
                int result = 0;
                foreach (IUnit unit in Units)
                {
                    if (unit.MySite.IsSiteGettingChannelData() && unit.AlarmList.ActiveWarningAlarmCount > 0)
                        result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the unconnected count.
        /// </summary>
        /// <value>The unconnected count.</value>
        public int UnconnectedCount
        {
            get 
            {
                int result = 0;
                // Every unit whose site is not getting channel data counts, so this and
                // ConnectedCount always add up to SiteCount.
                foreach (IUnit unit in Units)
                {
                    if ( ! unit.MySite.IsSiteGettingChannelData())
                        result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the connected count.
        /// </summary>
        /// <value>The connected count.</value>
        public int ConnectedCount
        {
            // Derived rather than counted directly; with 10 units of which 3 are unconnected this
            // gives 7. Throws if Resolve has not yet filled Units.
            get { return Units.Count - UnconnectedCount; }
        }

        /// <summary>
        /// Gets the site count.
        /// </summary>
        /// <value>The site count.</value>
        public int SiteCount
        {
            get { return Units.Count; }
        }

        /// <summary>
        /// Stays null until Resolve succeeds, so every count property throws before then.
        /// </summary>
        List<IUnit> Units;

        /// <summary>
        /// Resolves the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        public override void Resolve (IComponent component)
        {
            try
            {
                // Units must be collected before the handlers are attached; each unit is cast to
                // UnitBase, so any other IUnit ends the loop in the catch below.
                Component = component;
                Units = GetUnitsFromTree();
                foreach (IUnit rawunit in Units)
                {
                    UnitBase unit = (UnitBase)rawunit;

                    unit.AlarmList.AlarmInactivated += new EventHandler<AlarmEventArgs>(AlarmList_AlarmInactivated);
                    unit.AlarmList.AlarmRemoved += new EventHandler<AlarmEventArgs>(AlarmList_AlarmRemoved);
                    unit.AlarmList.NewAlarm += new EventHandler<AlarmEventArgs>(AlarmList_NewAlarm);
                    unit.AlarmList.ActiveAlarmCountChanged += new EventHandler(AlarmList_ActiveAlarmCountChanged);

                    unit.MySite.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(MySite_ConnectionStateChanged);
                    // Reports the current connection state at once, so the view starts from the
                    // real state instead of waiting for the first change event.
                    OnConnectionStateChanged(unit.MySite.SiteConnectionState);
                }

                OnDataChanged();
                // Set only after all handlers are attached and data has been raised; any exception
                // leaves IsResolved unchanged and is swallowed.
                IsResolved = true;
            }
            catch
            {
            } 
        }

        private List<IUnit> GetUnitsFromTree()
        {
            List<IUnit> result = new List<IUnit>();

            // An empty list, not null, comes back when there is no tree, so the count properties
            // all read zero.
            if (SiteManager.FlexTree == null)
                return result;

            UltraTreeNode Node = FindTreeNode(NetworkName, SiteManager.FlexTree.Nodes);

            try
            {
                    // The chosen node itself counts if it is a unit, then its whole subtree is
                    // walked. A null Node fails on Node.Nodes and is caught, leaving the list
                    // empty or partial.
                    if (Node is UnitNodeBase)
                    {
                        UnitNodeBase unitNode = Node as UnitNodeBase;
                        result.Add(unitNode.NodeData);
                    }

                    GetUnitsFromTree(result, Node.Nodes);
            }
            catch (Exception)
            {
                // Not what we expected -- do nothing.
            }

            return result;
        }

        private void GetUnitsFromTree(List<IUnit>list, TreeNodesCollection Nodes)
        {
            // Depth first, parent before children; a unit that appears under two nodes is added
            // twice and counted twice.
            foreach (UltraTreeNode Node in Nodes)
            {
                if (Node is UnitNodeBase)
                {
                    UnitNodeBase unitNode = Node as UnitNodeBase;
                    list.Add(unitNode.NodeData);
                }
                GetUnitsFromTree(list, Node.Nodes);
            }
        }

        void AlarmList_AlarmInactivated(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

        void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

        void AlarmList_AlarmRemoved(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

        void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            OnDataChanged();
        }

        void AlarmList_ActiveAlarmCountChanged(object sender, EventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(NetworkName) && SiteManager.FlexTree != null)
            {
                UltraTreeNode Node = FindTreeNode(NetworkName, SiteManager.FlexTree.Nodes);
                if (Node != null)
                {
                    return Node.ToString();
                }
            }
            return "Navigator Node Adaptor";
        }

        private UltraTreeNode FindTreeNode (string Guid, TreeNodesCollection Collection)
        {
            if (Collection == null)
                return null;

            foreach (UltraTreeNode Node in Collection)
            {
                // Matches on the node tag as a string; a node with a null tag throws here rather
                // than being skipped.
                if (Guid == Node.Tag.ToString())
                    return Node;

                UltraTreeNode ChildResult = FindTreeNode(Guid, Node.Nodes);
                if (ChildResult != null)
                    return ChildResult;
            }

            return null;
        }
    }
}
