/*
 * Navigator node for a GSC site, labelled with the site's network name. Connection actions go
 * through ConnectionManager with either the primary or the backup connection, and the buttons
 * offered depend on SiteConnectionState. The custom view path is stored on the site itself, and a
 * view is shown only when the path is set and the file exists. The icon combines the connection
 * state and a GSC image, and it adds alarm and maintenance marks only while the site is connected.
 */
using System.Windows.Forms;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.IO;
using ValreVex.RemoteControls;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Properties;
using System.IO;
using Settings = ValreVex.AutoPilot.Properties.Settings;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A Navigator node that represents a GSC site
    /// </summary>
    sealed class GscSiteNode :
        DataNodeBase<GscSite>, IConnectableNode, IDeletableNode, INodeSupportsConnectionDetails, INodeSupportsContextMenu, 
        INodeSupportsAlarms, IRenamableNode, IDisplayableNode, INodeSupportsLogging
    {
        /// <summary>
        /// Passes straight through to the base NodeData property.
        /// </summary>
        public new GscSite NodeData
        {
            get
            {
                return base.NodeData;
            }

            set
            {
                base.NodeData = value;
            }
        }

        public GscSiteNode(GscSite site) : base(site.NetworkName, site) { }

        #region IConnectableNode Members

        /// <summary>
        /// Unlike ConnectableUnitNodeBase, a site in the Error state is not offered Connect here;
        /// only NotConnected qualifies.
        /// </summary>
        public bool CanConnect()
        {
            return NodeData.SiteConnectionState == SiteConnectionState.NotConnected;
        }

        public bool CanConnectBackup()
        {
            return NodeData.SiteConnectionState == SiteConnectionState.NotConnected && NodeData.BackupConnectionAvailable;
        }

        public bool CanDisconnect()
        {
            return NodeData.SiteConnectionState == SiteConnectionState.Connected;
        }

        /// <summary>
        /// Connect and ConnectAs differ only in the third argument, false here and true there.
        /// ConnectBackup passes the backup connection instead.
        /// </summary>
        public void Connect()
        {
            ConnectionManager.Connect(NodeData, NodeData.PrimaryConnection, false, Control);
        }

        public void ConnectAs() 
        {
            ConnectionManager.Connect(NodeData, NodeData.PrimaryConnection, true, Control);
        }

        public void ConnectBackup()
        {
            ConnectionManager.Connect(NodeData, NodeData.BackupConnection, false, Control);
        }

        /// <summary>
        /// The state is read twice. A Connected site is disconnected, and a site still Connecting
        /// has its attempt cancelled. Any other state leaves the site untouched.
        /// </summary>
        public void Disconnect()
        {
            // We should be able to kinda fire and forget this....
            if (NodeData.SiteConnectionState == SiteConnectionState.Connected)
            {
                NodeData.Disconnect();
            }

            if (NodeData.SiteConnectionState == SiteConnectionState.Connecting)
            {
                NodeData.CancelConnection();
            }
        }

        /// <summary>
        /// Each call opens a new non-modal monitor window for this site.
        /// </summary>
        public void ShowTrafficMonitor()
        {
            TrafficMonitor mon = new TrafficMonitor(NodeData);
            mon.Show();
        }
        #endregion IConnectableNode Members

        #region NavigatorNodeBase Members

        /// <summary>
        /// Both image lists are cleared first so that each refresh replaces the previous images.
        /// The alarm and maintenance marks are added only while the site is connected.
        /// </summary>
        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();

            AddLeftImage(NetworkNodeBase.GetConnectionIcon(NodeData));
            AddLeftImage(Properties.Resources.GscNotConnected);
            
            if (NodeData.SiteConnectionState == SiteConnectionState.Connected)
            {
                if (NodeData.AlarmsPending)
                {
                    AddRightImage(Properties.Resources.NavigatorAlarm);
                }

                if (NodeData.MaintenanceMode)
                {
                    AddRightImage(Properties.Resources.NavigatorMaintenanceMode);
                }
            }
        }

        /// <summary>
        /// Removal is handled by the form, which is given the site object.
        /// </summary>
        public void Delete(MainForm form)
        {
            form.DeleteGscSite(NodeData);
        }
        #endregion NavigatorNodeBase Members

        #region INodeSupportsConnectionDetails Members

        /// <summary>
        /// Offered only while connected, because the dialog reads the site's current Connection.
        /// </summary>
        public bool CanShowConnectionDetails { get { return NodeData.SiteConnectionState == SiteConnectionState.Connected; } }

        public void ShowConnectionDetails()
        {
            ConnectionDetails<GscSite> dialog = new ConnectionDetails<GscSite>(NodeData, NodeData.Connection);
            dialog.Show();
        }
        #endregion INodeSupportsConnectionDetails Members

        #region INodeSupportsContextMenu Members

        public string ContextMenuKey { get { return "GscSitePopup"; } }

        #endregion INodeSupportsContextMenu Members

        #region INodeSupportsAlarms Members

        public void ShowAlarmList()
        {
            AlarmListDialog dialog = new AlarmListDialog(NodeData);
            dialog.Show();
        }

        #endregion INodeSupportsAlarms Members

        #region IRenamableNode Members
        /// <summary>
        /// Renaming goes through the form's network rename, since the node text is the site's
        /// network name.
        /// </summary>
        public void Rename(MainForm form)
        {
            form.RenameNetwork(NodeData);
        }
        #endregion IRenamableNode Members

        #region IDisplayableNode Members

        /// <summary>
        /// The path lives on the site, so SetCustomViewFile changes the site's CustomView property
        /// itself.
        /// </summary>
        public string CustomViewFile { get { return NodeData.CustomView; } }

        public bool DisplayOnSingleClick { get { return Settings.Default.DisplaySiteOnSingleClick; } }

        public bool SupportsCustomView { get { return true; } }

        public void SetCustomViewFile(string fileName)
        {
            NodeData.CustomView = fileName;
        }

        public void DisplayNode(MainForm mainForm)
        {
            DisplayNode(mainForm, false);
        }

        /// <summary>
        /// Nothing is shown when forceDefault is true, when no view is set, or when the file does
        /// not exist. This node has no default display of its own.
        /// </summary>
        public void DisplayNode(MainForm mainForm, bool forceDefault)
        {
            if (!forceDefault && !string.IsNullOrEmpty(CustomViewFile))
            {
                if (File.Exists(CustomViewFile))
                {
                    mainForm.DisplayView(CustomViewFile, mainForm.MainForm_Fill_Panel);
                }
            }
        }

        public void DisplayInNewWindow(MainForm mainForm)
        {
            DisplayInNewWindow(mainForm, false);
        }

        /// <summary>
        /// Follows the same conditions as DisplayNode but opens a separate window.
        /// </summary>
        public void DisplayInNewWindow(MainForm mainForm, bool forceDefault)
        {
            if (!forceDefault && !string.IsNullOrEmpty(CustomViewFile))
            {
                if (File.Exists(CustomViewFile))
                {
                    mainForm.DisplayViewNewWindow(CustomViewFile);
                }
            }
        }

        #endregion IDisplayableNode Members

        #region INodeSupportsLogging Members

        /// <summary>
        /// Logging can always be configured, and GetTarget hands the site itself over as the
        /// logging target.
        /// </summary>
        public bool CanConfigureLogging
        {
            get { return true; }
        }

        public ILoggable GetTarget()
        {
            return NodeData;
        }

        #endregion INodeSupportsLogging Members
    }
}
