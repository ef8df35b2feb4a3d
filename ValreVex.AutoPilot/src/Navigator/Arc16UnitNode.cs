using System.Windows.Forms;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// Despite its name, this node works on an ARC Plus-style site through MySite and shows details
    /// as an ArcSite.
    /// </summary>
    sealed class Arc16UnitNode : ConnectableUnitNodeBase, INodeSupportsAlarms, INodeSupportsConnectionDetails
    {
        /// <summary>
        /// Gets or sets the actual Arc16Unit object itself. This data will be
        /// populated by the object that adds this node.
        /// </summary>
        public new Arc16Unit NodeData
        {
            get { return (Arc16Unit)base.NodeData; }
            set { base.NodeData = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Arc16UnitNode" /> class.
        /// </summary>
        /// <param name="unit">The actual data for this node.</param>
        public Arc16UnitNode(Arc16Unit unit)
            : base(unit)
        { }

        /// <summary>
        /// Performs an evaluation of the node state and sets the icon accordingly.
        /// This MUST be overridden for all nodes in order to ensure proper look.
        /// </summary>
        public override void SetIcon()
        {
            // Clear both the left and right images in case this function has been run before
            LeftImages.Clear();
            RightImages.Clear();

            // Add an icon indicating the connection state of this unit's site
            AddLeftImage(NetworkNodeBase.GetConnectionIcon(NodeData.MySite));
            // Both a connection-state icon and the fixed not-connected image are added, so two
            // left images are always shown.
            AddLeftImage(Resources.Arc16NotConnected);

            // Adds an empty alarm icon or an alarm icon if there are any alarms
            AddRightImage(NetworkNodeBase.GetAlarmIcon(NodeData));

            // Adds an empty maintenance icon or an maintenance icon if there are any alarms
            AddRightImage(NetworkNodeBase.GetMaintenanceIcon(NodeData));

            // Call the base function, which will make sure the control gets updated
            base.SetIcon();
        }

        /// <summary>
        /// Connects the unit represented by this node
        /// </summary>
        public override void Connect()
        {
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.PrimaryConnection, false, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using another user name and password
        /// </summary>
        public override void ConnectAs()
        {
            // The true argument prompts for a different user name and password; the site and
            // connection match Connect.
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.PrimaryConnection, true, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using the backup connection
        /// </summary>
        public override void ConnectBackup()
        {
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.BackupConnection, false, this.Control);
        }

        /// <summary>
        /// Disconnects the unit represented by this node
        /// </summary>
        public override void Disconnect()
        {
            // The state is read again before the second check, so a site that Disconnect leaves in
            // Connecting is also cancelled.
            if (NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected)
                NodeData.MySite.Disconnect();
            if (NodeData.MySite.SiteConnectionState == SiteConnectionState.Connecting)
                NodeData.MySite.CancelConnection();
        }

        /// <summary>
        /// Shows the traffic monitor for this node
        /// </summary>
        public override void ShowTrafficMonitor()
        {
            var monitor = new TrafficMonitor(NodeData.MySite);

            monitor.Show();
        }

        /// <summary>
        /// Shows list of alarms relevant to this node.
        /// </summary>
        public void ShowAlarmList()
        {
            // The dialog is modeless and is not disposed here; it is owned by the open window.
            var d = new AlarmListDialog(NodeData);
            d.Show();
        }

        public bool CanShowConnectionDetails
        {
            // The Connection given to ConnectionDetails is only meaningful while the site is
            // Connected.
            get { return NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected; }
        }

        public void ShowConnectionDetails()
        {
            var d = new ConnectionDetails<ArcSite>(NodeData.MySite, NodeData.MySite.Connection);
            d.Show();
        }

    }
}
