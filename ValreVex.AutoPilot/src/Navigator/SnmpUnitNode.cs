/*
 * Presents an SNMP network device in the navigator, with an icon driven by its ping state and a
 * tooltip showing its address and last ping. The node listens to the unit's PingResponse event and
 * refreshes the icon on the control's thread. It moves that subscription when the unit is
 * replaced.
 */
using System;

using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.Navigator
{
    internal class SnmpUnitNode : DisplayableUnitNode, INodeSupportsContextMenu, IDeletableNode
    {
        #region ContextMenuKey Members

        public string ContextMenuKey
        {
            get
            {
                return "NavNetworkDevicePopup";
            }
        }
        #endregion

        public new SnmpUnit NodeData
        {
            get
            {
                return ( SnmpUnit )base.NodeData;
            }
            set
            {
                // The ping handler moves with the unit, so the icon follows the unit now shown.
                NodeData.PingResponse -= new EventHandler( unit_PingResponse );
                // value must not be null: the old handler is removed and the base updated before
                // the new unit is subscribed.
                base.NodeData = value;
                value.PingResponse += new EventHandler( unit_PingResponse );
            }
        }

        public SnmpUnitNode( SnmpUnit unit )
            : base( unit )
        {
            // Handler is attached on creation and removed only when the node takes another unit,
            // so the unit keeps this node alive.
            unit.PingResponse += new EventHandler( unit_PingResponse );
        }

        public override void SetIcon()
        {
            LeftImages.Clear();

            PingDeviceState pds = PingAdaptor.GetPingState( NodeData, 500 );

            // A ping state not handled below leaves icon null, so the node ends up with no left
            // image.
            object icon = null;
            switch ( pds )
            {
                case PingDeviceState.Online:
                    icon = Resources.NetworkDeviceOnline;
                    break;

                case PingDeviceState.Late:
                    icon = Resources.NetworkDeviceLate;
                    break;

                case PingDeviceState.MissedResponse:
                    icon = Resources.NetworkDeviceMissedResponse;
                    break;

                case PingDeviceState.Offline:
                    icon = Resources.NetworkDeviceOffline;
                    break;
            }

            if ( icon != null )
                LeftImages.Add( icon );
        }

        public override string GetToolTip()
        {
            string tip = NodeData.IPAddress.ToString();

            // Timing lines are added only when LastPing is later than DateTime.MinValue. Example:
            // a channel value of 12 reads as Response time: 12ms.
            if ( NodeData.LastPing > DateTime.MinValue )
            {
                tip += "\r\nLast ping at " + NodeData.LastPing.ToShortTimeString();
                tip += "\r\nResponse time: " + NodeData.PingResponseChannel.Value + "ms";
            }

            return tip;
        }

        private void unit_PingResponse( object sender, EventArgs e )
        {
            // Any exception from marshalling or refreshing is dropped here, so it never reaches
            // the code raising the event.
            try
            {
                // The event may arrive off the UI thread. The handler then re-posts itself with
                // BeginInvoke on the control's thread and returns, so SetIcon runs on that thread.
                if ( Control.InvokeRequired )
                {
                    Control.BeginInvoke( new EventHandler( unit_PingResponse ), new object[] { sender, e } );
                    return;
                }

                SetIcon();
            }
            catch ( Exception )
            {
            }
        }

        #region IDeletableNode Members

        public virtual void Delete( MainForm form )
        {
            form.DeleteNetworkDevice( NodeData );
        }
        #endregion
    }
}
