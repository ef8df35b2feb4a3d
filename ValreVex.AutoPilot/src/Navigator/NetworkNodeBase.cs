/*
 * Base for navigator nodes that stand for a whole network of remote control sites. It decides
 * whether connect, backup connect or disconnect makes sense by scanning the network's sites under
 * a reader lock, and hands delete and rename to the main form. Its static helpers turn one site's
 * connection state, or one unit's alarm and maintenance state, into a navigator icon, or into null
 * when nothing should show. The unit nodes in this document call these helpers from SetIcon.
 */
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    internal abstract class NetworkNodeBase : DataNodeBase<INetwork>, IConnectableNode, INodeSupportsContextMenu, IDeletableNode, IRenamableNode
    {
        #region IConnectableNode Members

        public abstract void Connect();
        public abstract void ConnectAs();
        public abstract void ConnectBackup();
        public abstract void Disconnect();
        public abstract void ShowTrafficMonitor();
        #endregion

        public string ContextMenuKey
        {
            get
            {
                return "NavNetworkPopup";
            }
        }

        /// <summary>
        /// The node text is the network's name at construction.
        /// </summary>
        protected NetworkNodeBase( INetwork network )
            : base( network.NetworkName, network )
        {
        }

        #region IConnectableNode Members


        /// <summary>
        /// True as soon as one site is NotConnected or PollConnected; an empty network gives false.
        /// </summary>
        public bool CanConnect()
        {
            bool can_connect = false;

            using ( NodeData.Sites.CreateReaderLock() )
            {
                foreach ( IRemoteControlSite site in NodeData.Sites )
                {
                    if ( ( site.SiteConnectionState ==
                        SiteConnectionState.NotConnected ) ||
                        ( site.SiteConnectionState ==
                        SiteConnectionState.PollConnected ) )
                    {
                        can_connect = true;
                        break;
                    }
                }
            }

            return can_connect;
        }

        public bool CanConnectBackup()
        {
            bool can_connect = false;

            using ( NodeData.Sites.CreateReaderLock() )
            {
                // The foreach casts each site to IUserConnectable, since backup availability is
                // read from that interface. A site qualifies only when it is NotConnected and has
                // a backup connection.
                foreach ( IUserConnectable site in NodeData.Sites )
                {
                    if ( site.SiteConnectionState == SiteConnectionState.NotConnected )
                    {
                        if ( site.BackupConnectionAvailable )
                        {
                            can_connect = true;
                            break;
                        }
                    }
                }
            }

            return can_connect;
        }

        /// <summary>
        /// True if any site is Connected or still Connecting, the same states the GSC node's
        /// Disconnect acts on.
        /// </summary>
        public bool CanDisconnect()
        {
            bool can_disconnect = false;

            using ( NodeData.Sites.CreateReaderLock() )
            {
                foreach ( IRemoteControlSite site in NodeData.Sites )
                {
                    if ( ( site.SiteConnectionState == SiteConnectionState.Connected ) ||
                        ( site.SiteConnectionState == SiteConnectionState.Connecting ) )
                    {
                        can_disconnect = true;
                        break;
                    }
                }
            }

            return can_disconnect;
        }
        #endregion

        #region IDeletableNode Members
        public void Delete( MainForm form )
        {
            form.DeleteNetwork( NodeData );
        }
        #endregion

        #region IRenamableNode Members
        public void Rename( MainForm form )
        {
            form.RenameNetwork( NodeData );
        }
        #endregion

        /// <summary>
        /// Network-wide alarm marker: NavigatorAlarm if any Connected site has a unit with
        /// uncleared alarms, otherwise null. Sites in any other state count as clear.
        /// </summary>
        protected object GetAlarmIcon()
        {
            bool hasAlarm = false;

            using ( NodeData.Sites.CreateReaderLock() )
            {
                foreach ( IRemoteControlSite site in NodeData.Sites )
                {
                    if ( site.SiteConnectionState == SiteConnectionState.Connected )
                    {
                        using ( site.Units.CreateReaderLock() )
                        {
                            foreach ( IUnit unit in site.Units )
                            {
                                if ( unit.AlarmList.UnclearedAlarmCount > 0 )
                                {
                                    hasAlarm = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The inner break only leaves the unit loop, so this check stops the site scan
                    // once an alarm is found.
                    if ( hasAlarm )
                        break;
                }
            }

            if ( hasAlarm )
                return Resources.NavigatorAlarm;
            else
                return null;
        }

        /// <summary>
        /// Maps a site's state to an icon: Connected picks the backup or primary variant,
        /// Connecting has its own icon, and unmapped states return null.
        /// </summary>
        public static object GetConnectionIcon( IUserConnectable site )
        {
            object icon = null;

            switch ( site.SiteConnectionState )
            {
                case SiteConnectionState.Connected:
                    if ( site.UsingBackupConnection )
                        icon = Resources.NavigatorConnectedBackup;
                    else
                        icon = Resources.NavigatorConnected;
                    break;

                case SiteConnectionState.Connecting:
                    icon = Resources.NavigatorConnecting;
                    break;

                case SiteConnectionState.NotConnected:
                    // A NotConnected site that was not closed locally shows an error. A locally
                    // closed one shows the poll icon only if some unit has polling enabled and its
                    // last poll succeeded. Example: unit A with polling off and unit B with
                    // polling on and a good last poll give NavigatorPollConnected; with only A
                    // present it returns null.
                    if ( site.DisconnectionCause != ValreVex.Core.IO.DisconnectCause.Local )
                        icon = Resources.NavigatorConnectionError;
                    else
                    {
                        // Units are enumerated under a reader lock, like the loops above.
                        using ( site.Units.CreateReaderLock() )
                        foreach ( IUnit unit in site.Units )
                        {
                            if ( unit is ISupportsPolling )
                            {
                                ISupportsPolling p = ( unit as ISupportsPolling );
                                if ( p.LastPollSucceeded && p.PollEnabled )
                                {
                                    icon = Resources.NavigatorPollConnected;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case SiteConnectionState.PollConnected:
                    // There is no break here, but every match sets the same icon, so the result
                    // equals stopping at the first match.
                    using ( site.Units.CreateReaderLock() )
                    foreach ( IUnit unit in site.Units )
                    {
                        if ( unit is ISupportsPolling )
                        {
                            ISupportsPolling p = ( unit as ISupportsPolling );
                            if ( p.LastPollSucceeded && p.PollEnabled )
                                icon = Resources.NavigatorPollConnected;
                        }
                    }
                    break;

                default:
                    break;
            };

            return icon;
        }

        /// <summary>
        /// Poll-connected units are judged by the critical plus warning counts, connected units by
        /// the total uncleared count. Example: 0 critical, 0 warning and an uncleared count of 2
        /// give null when the site is poll-connected, but NavigatorAlarm when it is connected.
        /// </summary>
        public static object GetAlarmIcon( IUnit unit )
        {
            if ( unit.MySite.SiteConnectionState == SiteConnectionState.PollConnected )
            {
                if ( ( unit.AlarmList.UnclearedCriticalAlarmCount
                    + unit.AlarmList.UnclearedWarningAlarmCount ) > 0 )
                    return Resources.NavigatorAlarm;
                else
                    return null;
            }
            else if ( ( unit.MySite.SiteConnectionState == SiteConnectionState.Connected )
                && ( unit.AlarmList.UnclearedAlarmCount > 0 ) )
            {
                return Resources.NavigatorAlarm;
            }
            return null;
        }

        /// <summary>
        /// Maintenance mode is only shown while the site is Connected.
        /// </summary>
        public static object GetMaintenanceIcon( IUnit unit )
        {
            if ( ( unit.MySite.SiteConnectionState == SiteConnectionState.Connected )
                && ( unit.MaintenanceMode ) )
                return Resources.NavigatorMaintenanceMode;

            return null;
        }


    }
}
