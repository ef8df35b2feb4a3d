/*
 * Presents a GSC unit in the navigator, with connect, disconnect and traffic monitor actions and
 * an icon made of a unit image plus an alarm marker. Every action goes to the unit's MySite rather
 * than to the unit itself.
 */
using System.Windows.Forms;

using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.Gsc;
using Protocol = ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.AutoPilot.Navigator
{
    internal class GscUnitNode : ConnectableUnitNodeBase
    {
        public override bool CanConfigureLogging
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Typed view over the base NodeData; the getter casts, so the base must only ever hold a
        /// GscUnit.
        /// </summary>
        public new GscUnit NodeData
        {
            get
            {
                return (GscUnit)base.NodeData;
            }
            set
            {
                base.NodeData = value;
            }
        }

        public override bool SupportsCustomView
        {
            get
            {
                return false;
            }
        }

        public override bool CanRunMacro
        {
            get
            {
                // Macros are allowed at any user level on the unit's site except Guest.
                return NodeData.MySite.ActiveUserLevel != Protocol.SecurityLevel.Guest;
            }
        }

        public override string ContextMenuKey
        {
            get
            {
                return "GscUnitPopup";
            }
        }

        public GscUnitNode( GscUnit unit )
            : base( unit )
        {

        }

        public override void SetIcon()
        {
            LeftImages.Clear();
            RightImages.Clear();

            AddLeftImage( Resources.GscUnit );
            // Unlike the Arc16 node, no connection state icon is added; the right image comes from
            // the site state and the unit's alarm counts.
            AddRightImage( NetworkNodeBase.GetAlarmIcon( NodeData ) );
            
            base.SetIcon();
        }

        public override void Connect()
        {
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.PrimaryConnection, false, Control );
        }

        public override void ConnectAs()
        {
            // Same call as Connect except for the true flag.
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.PrimaryConnection, true, Control );
        }

        public override void ConnectBackup()
        {
            ConnectionManager.Connect( NodeData.MySite, NodeData.MySite.BackupConnection, false, Control );
        }

        public override void Disconnect()
        {
            // The two states are tested separately: a connected site is disconnected, a site still
            // connecting has its attempt cancelled, and any other state is left untouched.
            if ( NodeData.MySite.SiteConnectionState == RemoteControls.ObjectModel.SiteConnectionState.Connected )
                NodeData.MySite.Disconnect();
            if ( NodeData.MySite.SiteConnectionState == RemoteControls.ObjectModel.SiteConnectionState.Connecting )
                NodeData.MySite.CancelConnection();
        }

        public override void ShowTrafficMonitor()
        {
            TrafficMonitor tm = new TrafficMonitor( NodeData.MySite );
            tm.Show();
        }
    }
}
