/*
 * Navigator tree node for a whole ArcSolo network. It shows the network and alarm icons, hands
 * connect requests for the network to ConnectionManager, disconnects each connected site, and
 * opens an alarm list for the network. The NodeData property retypes the base value as
 * ArcSoloNetwork, so whatever is stored there must be one or the getter throws
 * InvalidCastException.
 */
using ValreVex.RemoteControls.ObjectModel;

using Infragistics.Shared;

using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Properties;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

using Infragistics.Win.UltraWinToolbars;

namespace ValreVex.AutoPilot.Navigator
{
    class ArcSoloNetworkNode : NetworkNodeBase, INodeSupportsAlarms
    {
        public new ArcSoloNetwork NodeData
        {
            get { return (ArcSoloNetwork)base.NodeData; }

            set { base.NodeData = value; }
        }

        public ArcSoloNetworkNode(ArcSoloNetwork network) : base(network)
        {
        }

        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();
            AddLeftImage(Resources.ArcSoloNetwork);
            // The right-hand image is the alarm icon that NetworkNodeBase gives for this network
            // node.
            AddRightImage(GetAlarmIcon());
        }


        public override void Connect()
        {
            ConnectionManager.Connect(NodeData, false, false, Control);
        }

        public override void ConnectBackup()
        {
            ConnectionManager.Connect(NodeData, false, false, Control);
        }

        public override void ConnectAs()
        {
            // Same call as Connect except that the first flag is passed as true.
            ConnectionManager.Connect(NodeData, true, false, Control);
        }

        public override void Disconnect()
        {
            // Sites is enumerated while holding its reader lock. Only sites that report Connected
            // are told to disconnect; all other sites are left in whatever state they are in.
            using (NodeData.Sites.CreateReaderLock())
            {
                foreach (IUserConnectable site in NodeData.Sites)
                {
                    if (site.SiteConnectionState == SiteConnectionState.Connected)
                    {
                        site.Disconnect();
                    }
                }
            }
        }

        public override void ShowTrafficMonitor()
        {
            System.Windows.Forms.MessageBox.Show(Control, "Cannot monitor traffic on an ARC Plus network. Please select a site.", "Traffic Monitor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        public void ShowAlarmList()
        {
            AlarmListDialog dlg = new AlarmListDialog(NodeData);
            dlg.Show();
        }
    }
}
