/*
 * A remote unit: meter, status and command channel collections, identity (id, name, owning site
 * and network name), an alarm list, maintenance mode and channel count, with events for
 * maintenance-mode and link-status changes.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IUnit
    {
        ChannelCollection<IMeterChannel> MeterChannels { get; }

        ChannelCollection<IStatusChannel> StatusChannels { get; }

        ChannelCollection<ICommandChannel> CommandChannels { get; }

        string NetworkName { get; }

        int UnitId { get; set; }
        string UnitName { get; set; }
        bool MaintenanceMode { get; set; }   
        int ChannelCount { get; set; }
        IAlarmList AlarmList { get; }
        IRemoteControlSite MySite { get; }
        bool CommandsAllowed { get; }
        /// <summary>
        /// Read-only here, but ILoggableUnit also inherits ILoggable's settable UtcOffset, so one
        /// public get/set property serves both.
        /// </summary>
        int UtcOffset { get; }
        event EventHandler MaintenanceModeChanged;
        event EventHandler UnitLinkStatusChanged;
        bool IsUnitConnected();
        void ResetValueReceived(bool treatAsFirstUpdate);
    }
}
