/*
 * Navigator node for an Archer unit that repeats ArcSoloNode member for member but reads NodeData
 * as ArcherUnit. The overridden members (icons, macro flag, connect, disconnect, traffic monitor)
 * replace the base versions through virtual dispatch. ShowAlarmList, CanShowConnectionDetails,
 * ShowConnectionDetails and ConfigurePolling are declared with new, so they run only when called
 * through an ArcherNode reference. Calls made through an ArcSoloNode reference, or through the
 * interfaces ArcSoloNode implements, reach the ArcSoloNode versions.
 */
using System;

using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Properties;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

using Infragistics.Win.UltraWinToolbars;

namespace ValreVex.AutoPilot.Navigator
{
    class ArcherNode : ArcSoloNode
    {
        /// <summary>
        /// The cast throws InvalidCastException if the stored unit is not an ArcherUnit. The
        /// constructor only accepts an ArcherUnit, but the ArcSoloNode setter accepts any
        /// ArcSoloBaseUnit.
        /// </summary>
        public new ArcherUnit NodeData
        {
            get { return (ArcherUnit)base.NodeData; }
            set { base.NodeData = value; }
        }


        public ArcherNode(ArcherUnit unit) : base(unit) { }

        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();
            // The call to base.SetIcon runs ArcSoloNode.SetIcon, which clears both lists and adds
            // the same four images again before its own base call. The images shown are therefore
            // the ones that method builds.
            AddLeftImage(NetworkNodeBase.GetConnectionIcon(this.NodeData.MySite));
            AddLeftImage(Resources.ArcSoloNetwork);
            AddRightImage(NetworkNodeBase.GetAlarmIcon(NodeData));
            AddRightImage(NetworkNodeBase.GetMaintenanceIcon(NodeData));
            base.SetIcon();
        }

        
        public override bool CanRunMacro
        {
            get { return true; }
        }

        public override void Connect()
        {
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.PrimaryConnection, false, this.Control);
        }

        public override void ConnectAs()
        {
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.PrimaryConnection, true,
                                      this.Control);
        }

        public override void ConnectBackup()
        {
            // Differs from Connect only in taking the site's BackupConnection.
            ConnectionManager.Connect(NodeData.MySite, NodeData.MySite.BackupConnection, false, Control);
        }

        public override void Disconnect()
        {
            if (this.NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected)
            {
                this.NodeData.MySite.Disconnect();               
            }
        }

        public override void ShowTrafficMonitor()
        {
            TrafficMonitor tm = new TrafficMonitor(NodeData.MySite);
            tm.Show();
        }

        public new void ShowAlarmList()
        {
            AlarmListDialog dlg = new AlarmListDialog(NodeData);
            dlg.Show();
        }

        public new bool CanShowConnectionDetails
        {
            get { return NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected; }
        }

        public new void ShowConnectionDetails()
        {
            ConnectionDetails<ArcSoloSite> dlg = new ConnectionDetails<ArcSoloSite>(NodeData.MySite, NodeData.MySite.Connection);
            dlg.Show();
        }

        public new void ConfigurePolling()
        {
            // As in ArcSoloNode, settings change only when the disposable dialog returns OK; here
            // the dialog is given the NodeData typed as ArcherUnit.
            using(SelectPollChannels dlg = new SelectPollChannels(NodeData))
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    NodeData.PollEnabled = dlg.PollEnabled;
                    NodeData.PollRate = dlg.PollRate;
                    // Each channel list is rebuilt from scratch using the channel numbers of the
                    // dialog's selections.
                    NodeData.MeterChannelsToPoll.Clear();
                    foreach (Object obj in dlg.PollMeterChannels)
                    {
                        IChannel channel = obj as IChannel;
                        NodeData.MeterChannelsToPoll.Add(channel.ChannelNumber);
                    }

                    NodeData.StatusChannelsToPoll.Clear();
                    foreach (Object obj in dlg.PollStatusChannels)
                    {
                        IChannel channel = obj as IChannel;
                        NodeData.StatusChannelsToPoll.Add(channel.ChannelNumber);
                    }

                    SiteConnectionState oldState = NodeData.MySite.SiteConnectionState;
                    // The unit is then marked as not having a successful poll, and its poll time
                    // is reset to DateTime.MinValue. SiteManager.Save then persists the change.
                    NodeData.LastPollSucceeded = false;

                    if (oldState != SiteConnectionState.Connected)
                    {
                        NodeData.MySite.SiteConnectionState = SiteConnectionState.NotConnected;
                        if (oldState == SiteConnectionState.Connected)
                            NodeData.MySite.SiteConnectionState = oldState;
                    }

                    NodeData.LastPollTime = DateTime.MinValue;
                    SiteManager.Save();
                }
            }
        }
    }
}
