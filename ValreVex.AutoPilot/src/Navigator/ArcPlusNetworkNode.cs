using System.Windows.Forms;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// This class is the node that models an ARC Plus network
    /// </summary>
    sealed class ArcPlusNetworkNode : NetworkNodeBase, INodeSupportsAlarms
    {
        /// <summary>
        /// Gets or sets the actual ArcPlusNetwork object itself. This data will be
        /// populated by the object that adds this node.
        /// </summary>
        public new ArcPlusNetwork NodeData
        {
            get { return (ArcPlusNetwork)base.NodeData; }
            set { base.NodeData = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcPlusNetworkNode" /> class.
        /// </summary>
        /// <param name="network">The actual data for this node.</param>
        public ArcPlusNetworkNode(ArcPlusNetwork network)
            : base(network)
        { }

        /// <summary>
        /// Reviews the NodeData property and sets the icon accordingly
        /// </summary>
        public override void SetIcon()
        {
            // Clear both the left and right images in case this function has been run before
            LeftImages.Clear();
            RightImages.Clear();

            // Draw a generic ARC Plus image
            AddLeftImage(Resources.ArcPlusNetwork);

            // Adds an empty alarm icon or an alarm icon if there are any alarms
            AddRightImage(GetAlarmIcon());
        }

        /// <summary>
        /// Connects the unit represented by this node
        /// </summary>
        public override void Connect()
        {
            // This overload takes the whole network: the second flag asks for other credentials
            // and the third selects the backup connection.
            ConnectionManager.Connect(NodeData, false, false, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using another user name and password
        /// </summary>
        public override void ConnectAs()
        {
            ConnectionManager.Connect(NodeData, true, false, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using the backup connection
        /// </summary>
        public override void ConnectBackup()
        {
            // The flags are the reverse of ConnectAs, with no credential prompt and the backup
            // connection.
            ConnectionManager.Connect(NodeData, false, true, this.Control);
        }

        /// <summary>
        /// Disconnects the unit represented by this node
        /// </summary>
        public override void Disconnect()
        {
            // The reader lock is held for the whole loop so the site collection cannot change
            // while it is enumerated.
            using (NodeData.Sites.CreateReaderLock())
            {
                // Each site must also implement IUserConnectable, or the loop's cast throws.
                foreach (IUserConnectable site in NodeData.Sites)
                {
                    if (site.SiteConnectionState == SiteConnectionState.Connected)
                        site.Disconnect();
                    // The state is read again after Disconnect, so a site still Connecting is
                    // cancelled rather than left half-open.
                    if (site.SiteConnectionState == SiteConnectionState.Connecting)
                        site.CancelConnection();
                }
            }
        }

        /// <summary>
        /// Shows the traffic monitor for this node
        /// </summary>
        public override void ShowTrafficMonitor()
        {
            // Only sites carry traffic, so this only shows a warning owned by the tree control.
            MessageBox.Show(this.Control, "Cannot monitor traffic on an ARC Plus network. Please select a site.",
                "Traffic Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows list of alarms relevant to this node.
        /// </summary>
        public void ShowAlarmList()
        {
            var d = new AlarmListDialog(NodeData);
            d.Show();
        }
    }
}
