/*
 * Presents an Arc16 unit in the navigator, with connect, disconnect, traffic monitor and
 * connection details actions that all act on the unit's site. Its icon stacks the site's
 * connection state and an Arc16 image on the left, and alarm and maintenance markers on the right.
 */
using System.Windows.Forms;

using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.Arc16;

namespace ValreVex.AutoPilot.Navigator
{
    internal sealed class NativeArc16UnitNode : ConnectableUnitNodeBase, INodeSupportsConnectionDetails
    {
        public new Arc16Unit NodeData
        {
            get
            {
                return (Arc16Unit)base.NodeData;
            }
            set
            {
                base.NodeData = value;
            }
        }

        public NativeArc16UnitNode( Arc16Unit unit )
            : base( unit )
        {

        }

        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();

            // GetConnectionIcon returns null when the site state has no icon, such as a locally
            // closed link with no successfully polled unit.
            AddLeftImage( NetworkNodeBase.GetConnectionIcon( NodeData.MySite ) );
            AddLeftImage( Resources.Arc16NotConnected );
            AddRightImage( NetworkNodeBase.GetAlarmIcon( NodeData ) );
            AddRightImage( NetworkNodeBase.GetMaintenanceIcon( NodeData ) );

            base.SetIcon();
        }

        public override void Connect()
        {
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.PrimaryConnection, false, Control );
        }

        public override void ConnectAs()
        {
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.PrimaryConnection, true, Control );
        }

        public override void ConnectBackup()
        {
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.BackupConnection, false, Control );
        }

        public override void Disconnect()
        {
            // Disconnects without checking state, unlike the GSC node, which cancels a pending
            // attempt instead when the site is still connecting.
            NodeData.MySite.Disconnect();
        }

        public override void ShowTrafficMonitor()
        {
            TrafficMonitor tm = new TrafficMonitor( NodeData.MySite );
            tm.Show();
        }

        #region INodeSupportsConnectionDetails Members

        public bool CanShowConnectionDetails
        {
            get
            {
                // Details are offered only while the site is Connected, since the form is handed
                // the site's current Connection.
                return ( NodeData.MySite.SiteConnectionState ==
                    RemoteControls.ObjectModel.SiteConnectionState.Connected );
            }
        }

        public void ShowConnectionDetails()
        {
            ConnectionDetails<Arc16Site> form =
                new ConnectionDetails<Arc16Site>( NodeData.MySite, NodeData.MySite.Connection );
            form.Show();
        }
        #endregion
    }
}
