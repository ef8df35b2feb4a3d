/*
 * Base for navigator nodes that wrap a connectable unit. It decides whether connect, backup
 * connect and disconnect are offered from the SiteConnectionState of the unit's site, and leaves
 * the actual connect and disconnect actions to subclasses. The icon refresh is handed to the
 * parent network node. The tooltip is built as a multi-line string from the connection, alarm,
 * logging and capture state of the unit.
 */
using System;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Logging;
using ValreVex.RemoteControls;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A base node for connectable units
    /// </summary>
    abstract class ConnectableUnitNodeBase : DisplayableUnitNode, IConnectableNode, INodeSupportsContextMenu
    {
        /// <summary>
        /// Virtual so that subclasses can name a different popup menu.
        /// </summary>
        public virtual string ContextMenuKey { get { return "NavSitePopup"; } }

        protected ConnectableUnitNodeBase(IUnit unit) : base(unit) { }

        #region IConnectableNode Members

        public abstract void Connect();

        public abstract void ConnectBackup();

        public abstract void ConnectAs();

        /// <summary>
        /// Returns true only when the unit has a site that is NotConnected or in Error, so a failed
        /// site can be connected again. Any exception raised while reading the state gives false.
        /// </summary>
        public bool CanConnect()
        {
            try
            {
                return NodeData.MySite != null &&
                    (NodeData.MySite.SiteConnectionState == SiteConnectionState.NotConnected ||
                        NodeData.MySite.SiteConnectionState == SiteConnectionState.Error);
            }
            catch (Exception ex)
            {
            }

            return false; // Safe default;
        }

        /// <summary>
        /// Requires a site that implements IUserConnectable. Unlike CanConnect, the Error state
        /// does not qualify: only NotConnected together with BackupConnectionAvailable.
        /// </summary>
        public bool CanConnectBackup()
        {
            IUserConnectable site = NodeData.MySite as IUserConnectable;
            return site != null && site.SiteConnectionState == SiteConnectionState.NotConnected && site.BackupConnectionAvailable;
        }

        /// <summary>
        /// Offered both while connected and while a connection is still in progress.
        /// </summary>
        public bool CanDisconnect()
        {
            return NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected ||
                NodeData.MySite.SiteConnectionState == SiteConnectionState.Connecting;
        }

        public abstract void Disconnect();

        public abstract void ShowTrafficMonitor();

        #endregion IConnectableNode Members

        #region NavigatorNodeBase Member

        /// <summary>
        /// The node draws no icon of its own. It asks a parent NetworkNodeBase to refresh instead,
        /// and does nothing when the parent is missing or is another node type.
        /// </summary>
        public override void SetIcon()
        {
            if (Parent != null)
            {
                if (Parent is NetworkNodeBase)
                {
                    (Parent as NetworkNodeBase).SetIcon();
                }
            }
        }

        /// <summary>
        /// Appends sections in order (connection, logging, capture), each starting with "\r\n".
        /// Example: a connected unit with 3 uncleared alarms and no logging or capture interfaces
        /// gives its description, the "Connected since" line, then "3 alarm(s) pending".
        /// </summary>
        public override string GetToolTip()
        {
            string tip = "";

            if (NodeData.MySite.SiteConnectionState == SiteConnectionState.Connected)
            {
                tip = NodeData.ToString();
                tip += "\r\nConnected since " + NodeData.MySite.ConnectionTime.ToString();
                
                if (NodeData.MaintenanceMode)
                {
                    tip += "\r\nSite is in maintenance mode";
                }

                if (NodeData.AlarmList.UnclearedAlarmCount > 0)
                {
                    tip += "\r\n" + NodeData.AlarmList.UnclearedAlarmCount + " alarm(s) pending";
                }
                else
                {
                    tip += "\r\nNo alarms";
                }
            }
            else
            {
                // A unit that is not connected gets only this line here, with no unit description.
                tip += "\r\nNot connected";
            }

            ILoggableUnit loggable = NodeData as ILoggableUnit;
            if (loggable != null)
            {
                // The global Logger switch is checked before the unit's own LoggingEnabled flag.
                if (Logger.Instance.LoggingEnabled)
                {
                    if (loggable.LoggingEnabled)
                    {
                        tip += "\r\nLast log: ";
                        // DateTime.MinValue marks a time that has never been set, and it is shown
                        // as N/A.
                        tip += loggable.LastLog.Equals(DateTime.MinValue) ? "N/A" : loggable.LastLog.ToString();
                        tip += "\r\nNext log: ";
                        if (loggable.LastLogSuccessful)
                        {
                            tip += loggable.NextLog.Equals(DateTime.MinValue) ? "N/A" : loggable.NextLog.ToString();
                        }
                        else
                        {
                            // After a failed log, the next log time is taken as the last
                            // connection attempt plus LoggingDelay minutes. For example, an
                            // attempt at 10:00 with a delay of 15 gives 10:15.
                            DateTime next = loggable.MySite.ConnectionAttemptTime + new TimeSpan(0, Logger.Instance.LoggingDelay, 0);
                            tip += next.ToString();
                        }
                    }
                    else
                    {
                        tip += "\r\nLogging disabled";
                    }
                }
                else
                {
                    tip += "\r\nGlobal logging disabled";
                }
            }

            ICaptureable captureable = NodeData as ICaptureable;
            // Capture lines appear only for units that implement ICaptureable and report some
            // capture ability.
            if (captureable != null && captureable.AbleToCapture != AbleToCaptureEnum.NoCaptureAvailable)
            {
                if (captureable.DownloadCapturesEnabled)
                {
                    tip += "\r\nLast Capture Download: ";
                    tip += captureable.LastCaptureDownloadTime.Equals(DateTime.MinValue) ? "N/A" : captureable.LastCaptureDownloadTime.ToString();
                    tip += "\r\nNext Capture Download: ";
                    tip += captureable.NextCaptureDownloadTime.Equals(DateTime.MinValue) ? "N/A" : captureable.NextCaptureDownloadTime.ToString();
                }
                else
                {
                    tip += "\r\nCapture Download disabled";
                }
            }        
            return tip;
        }

        #endregion NavigatorNodeBase Member
    }
}
