using System.Windows.Forms;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// This class is the node that models an ARC16 network
    /// </summary>
    sealed class Arc16NetworkNode : NetworkNodeBase, INodeSupportsConnectionDetails
    {
        /// <summary>
        /// Gets or sets the actual Arc16Network object itself. This data will be
        /// populated by the object that adds this node.
        /// </summary>
        public new Arc16Network NodeData
        {
            get { return (Arc16Network)base.NodeData; }
            set { base.NodeData = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Arc16NetworkNode" /> class.
        /// </summary>
        /// <param name="network">The actual data for this node.</param>
        public Arc16NetworkNode(Arc16Network network)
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

            // Draw a generic ARC16 network image
            AddLeftImage(Resources.Arc16Network);

            // Adds an empty alarm icon or an alarm icon if there are any alarms
            AddRightImage(GetAlarmIcon());
        }

        /// <summary>
        /// Connects the unit represented by this node
        /// </summary>
        public override void Connect()
        {
            // Every ARC16 network operation acts on its first site only; an empty Sites collection
            // throws here.
            ConnectionManager.Connect((Arc16Site)NodeData.Sites[0], ((Arc16Site)NodeData.Sites[0]).PrimaryConnection, false, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using another user name and password
        /// </summary>
        public override void ConnectAs()
        {
            // Passing true asks the connection manager to prompt for other credentials.
            ConnectionManager.Connect((Arc16Site)NodeData.Sites[0], ((Arc16Site)NodeData.Sites[0]).PrimaryConnection, true, this.Control);
        }

        /// <summary>
        /// Connects the unit represented by this node, using the backup connection
        /// </summary>
        public override void ConnectBackup()
        {
            // Same first-site rule as Connect, but it uses the backup connection instead of the
            // primary one.
            ConnectionManager.Connect((Arc16Site)NodeData.Sites[0], ((Arc16Site)NodeData.Sites[0]).BackupConnection, false, this.Control);
        }

        /// <summary>
        /// Disconnects the unit represented by this node
        /// </summary>
        public override void Disconnect()
        {
            // If the site is already connected then we want to disconnect
            if (((Arc16Site)NodeData.Sites[0]).SiteConnectionState == SiteConnectionState.Connected)
                ((Arc16Site)NodeData.Sites[0]).Disconnect();

            // If the site is attempting to connect then we want to cancel.
            if (((Arc16Site)NodeData.Sites[0]).SiteConnectionState == SiteConnectionState.Connecting)
                ((Arc16Site)NodeData.Sites[0]).CancelConnection();
        }

        /// <summary>
        /// Shows the traffic monitor for this node
        /// </summary>
        public override void ShowTrafficMonitor()
        {
            // This throws if the network has no sites, unlike CanShowConnectionDetails, which
            // checks the count first.
            var monitor = new TrafficMonitor((Arc16Site)NodeData.Sites[0]);

            monitor.Show(); 
        }

        public bool CanShowConnectionDetails
        {
            // The count check keeps Sites[0] from throwing on an empty network, and &&
            // short-circuits before the index is read.
            get { return (NodeData.Sites.Count>0 && NodeData.Sites[0].SiteConnectionState == SiteConnectionState.Connected);}
        }

        public void ShowConnectionDetails()
        {
            var site = (Arc16Site)NodeData.Sites[0];
            // The site's current connection is captured, so callers should check
            // CanShowConnectionDetails first.
            var d = new ConnectionDetails<Arc16Site>(site, site.Connection);
            d.Show();
        }
    }
}
