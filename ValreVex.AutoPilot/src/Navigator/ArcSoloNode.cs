/*
 * Navigator tree node for one ArcSolo unit, where every connection action works on the unit's site
 * (NodeData.MySite) rather than on the unit itself. Connect and ConnectAs both use the site's
 * primary connection and differ only in the flag that ConnectAs passes as true, while
 * ConnectBackup uses the backup connection. The alarm, traffic, connection-detail and polling
 * dialogs are built from NodeData or its site. Polling changes are written back to the unit and
 * saved through SiteManager.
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
    class ArcSoloNode : ConnectableUnitNodeBase, INodeSupportsAlarms, INodeSupportsConnectionDetails, IPollingNode

    {
        /// <summary>
        /// Retypes the base NodeData. The cast throws if the stored unit is not an ArcSoloBaseUnit;
        /// the constructor and this setter only accept one.
        /// </summary>
        public new ArcSoloBaseUnit NodeData
        {
            get { return (ArcSoloBaseUnit)base.NodeData; }
            set { base.NodeData = value; }
        }

        public ArcSoloNode(ArcSoloBaseUnit unit) : base(unit) { }

        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();
            // Both lists are cleared first, so repeated calls replace the images instead of adding
            // to them. The left side gets the site's connection icon and then the network icon,
            // and the right side gets alarm and then maintenance. The base call may add more
            // images after these.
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

        public void ShowAlarmList()
        {
            AlarmListDialog dlg = new AlarmListDialog(NodeData);
            dlg.Show();
        }

        public bool CanShowConnectionDetails
        {
            // Connection details are offered only while the site reports Connected.
            get { return NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected; }
        }

        public void ShowConnectionDetails()
        {
            ConnectionDetails<ArcSoloSite> dlg = new ConnectionDetails<ArcSoloSite>(NodeData.MySite, NodeData.MySite.Connection);
            dlg.Show();
        }

        public void ConfigurePolling()
        {
            // The using block disposes the dialog. Nothing on the unit changes unless the dialog
            // closes with OK.
            using(SelectPollChannels dlg = new SelectPollChannels(NodeData))
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    NodeData.PollEnabled = dlg.PollEnabled;
                    NodeData.PollRate = dlg.PollRate;
                    // Both channel lists are cleared and refilled from the dialog's selections,
                    // storing only channel numbers; an empty selection leaves an empty list.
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
                    // After the new settings are applied, the last poll is marked as failed and
                    // its time is reset to DateTime.MinValue. The whole site configuration is then
                    // saved.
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
