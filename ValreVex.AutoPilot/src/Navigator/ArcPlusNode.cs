using System;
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
    /// This class is the node that models an ARC Plus node
    /// </summary>
    class ArcPlusNode : ConnectableUnitNodeBase, INodeSupportsAlarms, INodeSupportsConnectionDetails, IPollingNode
    {
        /// <summary>
        /// Gets or sets the actual ArcPlusUnit object itself. This data will be
        /// populated by the object that adds this node.
        /// </summary>
        public new ArcPlusUnit NodeData
        {
            get { return (ArcPlusUnit)base.NodeData; }
            set { base.NodeData = value; }
        }

        /// <summary>
        /// Gets a value indicating whether someone on this node can mute alarms or not.
        /// </summary>
        public override bool CanMute
        {
            get
            {
                try
                {
                    // Any failure reading permissions, such as having none before login, counts as
                    // not permitted.
                    return NodeData.CurrentPermissions.GetPermission(UserPermissions.AlarmMute);
                }
                catch (Exception)
                { }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether someone on this node can add alarms or not.
        /// </summary>
        public override bool CanAddAlarm
        {
            get
            {
                try
                {
                    // Adding alarms and adding events are both governed by the AlarmHandle
                    // permission.
                    return NodeData.CurrentPermissions.GetPermission(UserPermissions.AlarmHandle);
                }
                catch (Exception)
                { }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether someone on this node can add events or not.
        /// </summary>
        public override bool CanAddEvent
        {
            get
            {
                try
                {
                    return NodeData.CurrentPermissions.GetPermission(UserPermissions.AlarmHandle);
                }
                catch (Exception)
                { }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether someone on this node can run macros or not.
        /// </summary>
        public override bool CanRunMacro
        {
            get
            {
                try
                {
                    return NodeData.CurrentPermissions.GetPermission(UserPermissions.MacroRun);
                }
                catch (Exception)
                { }

                return false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcPlusNode" /> class.
        /// </summary>
        /// <param name="unit">The actual data for this node.</param>
        public ArcPlusNode(ArcPlusUnit unit)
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
            AddLeftImage(Resources.ArcPlusNotConnected);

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
            // If the site is already connected then we want to disconnect
            if (NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected)
                NodeData.MySite.Disconnect();

            // If the site is attempting to connect then we want to cancel.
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
            var d = new AlarmListDialog(NodeData);
            d.Show();
        }

        public bool CanShowConnectionDetails
        {
            get { return NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected; }
        }

        public void ShowConnectionDetails()
        {
            var d = new ConnectionDetails<ArcSite>(NodeData.MySite, NodeData.MySite.Connection);
            d.Show();
        }

        public void ConfigurePolling()
        {
            // Only an OK result applies changes; Cancel leaves all poll settings as they were, and
            // the dialog is disposed either way.
            using (var d = new SelectPollChannels(NodeData))
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    // turn polling on or off
                    NodeData.PollEnabled = d.PollEnabled;
                    // set the poll rate
                    NodeData.PollRate = d.PollRate;

                    // remove any meter channels in our collection
                    NodeData.MeterChannelsToPoll.Clear();
                    // populate the meter polling collection with the new ones
                    foreach (var o in d.PollMeterChannels)
                    {
                        // With "as", an item that is not an IChannel gives null and throws on
                        // ChannelNumber rather than being skipped.
                        var c = o as IChannel;
                        // Only channel numbers are stored, so the lists are rebuilt from scratch
                        // and never keep stale entries.
                        NodeData.MeterChannelsToPoll.Add(c.ChannelNumber);
                    }

                    // remove all the status channels in our collection
                    NodeData.StatusChannelsToPoll.Clear();
                    // populate the status polling collection with the new ones
                    foreach (var o in d.PollStatusChannels)
                    {
                        var c = o as IChannel;
                        NodeData.StatusChannelsToPoll.Add(c.ChannelNumber);
                    }

                    // get the current state of our site
                    var originalSiteState = NodeData.MySite.SiteConnectionState;
                    // kick a site that is not connected back to not-connected so we don't
                    // have a mix of connected and disconnected channels to poll
                    if (originalSiteState != SiteConnectionState.Connected)
                    {
                        // Any site not fully Connected, including one still Connecting, is forced
                        // to NotConnected so polling does not run against a half-made connection.
                        NodeData.MySite.SiteConnectionState = SiteConnectionState.NotConnected;
                    }
                    // make sure that the next poll happens instantly
                    NodeData.LastPollTime = DateTime.MinValue;

                    // save our configuration
                    SiteManager.Save();
                }
            }
        }
    }
}
