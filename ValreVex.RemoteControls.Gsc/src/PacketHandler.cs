/*
 * Dispatches incoming protocol packets to handler methods that update the units of one GscSite.
 * The constructor scans this class's public methods for PacketHandlerAttribute and stores one
 * delegate per packet type, bound to this instance. HandlePacket(Packet) then looks up the
 * packet's type and calls the matching delegate. Most handlers cast the packet to its expected
 * class and find the unit by the packet's source node, doing nothing if either step yields null.
 * Captures from IO update notifications, capture notifications or direct HandleCaptureData calls
 * write meter, status and relay channels by index. Network configuration packets add or remove
 * whole units.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    internal sealed class PacketHandler
    {
        private readonly GscSite m_site;

        /// <summary>
        /// Keyed by packet type, so a method carrying several attributes is stored once per type.
        /// If two methods claim the same type, Dictionary.Add throws and construction fails.
        /// </summary>
        private readonly Dictionary<PacketType, PacketHandlerMethod> m_handlers = new Dictionary<PacketType, PacketHandlerMethod>();

        public PacketHandler(GscSite site)
        {
            m_site = site;

            // Type.GetMethods() with no binding flags returns only public methods, so a handler
            // must be public to be registered.
            foreach (MethodInfo methodInfo in GetType().GetMethods())
            {
                foreach (PacketHandlerAttribute handlerAttribute in methodInfo.GetCustomAttributes(typeof(PacketHandlerAttribute), false))
                {
                    // The delegate is bound to this instance so handlers can reach m_site. A
                    // marked method whose signature differs from PacketHandlerMethod makes
                    // CreateDelegate throw.
                    m_handlers.Add(handlerAttribute.PacketType, (PacketHandlerMethod) Delegate.CreateDelegate(typeof(PacketHandlerMethod), this, methodInfo.Name));
                }
            }
        }

        public void HandlePacket(Packet packet)
        {
            // Packet types with no registered handler are ignored without error.
            if (m_handlers.ContainsKey(packet.PacketType))
            {
                m_handlers[packet.PacketType](packet);
            }
        }

        /// <summary>
        /// Real-time updates do not pass through the handler table. Meter values carry their own
        /// channel numbers, but status values are positional, so the third entry of StatusValues
        /// updates status channel 2. Unknown unit numbers are ignored, and only LastUpdate is
        /// stamped, not LastFullUpdate.
        /// </summary>
        public void HandlePacket(RealTimeUpdate packet)
        {
            GscUnit unit = m_site.GetUnit(packet.UnitNumber);
            if (unit != null)
            {
                foreach (RealTimeMeterValue value in packet.MeterValues)
                {
                    UpdateMeterValue(unit, value.ChannelNumber, value.RawMeterValue);
                }
                for (int channel = 0; channel < packet.StatusValues.Count; channel++)
                {
                    UpdateStatusValue(unit, channel, packet.StatusValues[channel]);
                }
                unit.LastUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// Used for real-time updates. It skips channels the unit lacks, but unlike the
        /// four-argument overload it writes without checking ConfigurationAvailable and without a
        /// muted flag.
        /// </summary>
        private static void UpdateMeterValue(GscUnit unit, int channel, ushort rawValue)
        {
            if (unit.MeterChannels.Contains(channel))
            {
                UpdateMeterValue((GscMeterChannel) unit.MeterChannels[channel], rawValue);
            }
        }

        /// <summary>
        /// Used for captures: writes only when the channel exists and its configuration is
        /// available, and passes the muted flag along.
        /// </summary>
        private static void UpdateMeterValue(GscUnit unit, int channel, ushort rawValue, bool muted)
        {
            if (unit.MeterChannels.Contains(channel))
            {
                GscMeterChannel meterChannel = (GscMeterChannel) unit.MeterChannels[channel];
                if (meterChannel.ConfigurationAvailable)
                {
                    meterChannel.SetValue(rawValue, muted);
                }
            }
        }

        private static void UpdateMeterValue(GscMeterChannel channel, ushort rawValue)
        {
            channel.SetValue(rawValue);
        }

        /// <summary>
        /// Status counterparts of the meter overloads above, with the same split: the real-time
        /// path writes directly, while the capture path checks ConfigurationAvailable.
        /// </summary>
        private static void UpdateStatusValue(GscUnit unit, int channel, StatusChannelValue value)
        {
            if (unit.StatusChannels.Contains(channel))
            {
                UpdateStatusValue((GscStatusChannel) unit.StatusChannels[channel], value);
            }
        }

        private static void UpdateStatusValue(GscUnit unit, int channel, StatusChannelValue value, bool muted)
        {
            if (unit.StatusChannels.Contains(channel))
            {
                GscStatusChannel statusChannel = (GscStatusChannel) unit.StatusChannels[channel];
                if (statusChannel.ConfigurationAvailable)
                {
                    statusChannel.SetValue(value, muted);
                }
            }
        }

        private static void UpdateStatusValue(GscStatusChannel channel, StatusChannelValue value)
        {
            channel.SetValue(value);
        }

        /// <summary>
        /// Relay states are written to an existing command channel with no configuration check and
        /// no muted flag.
        /// </summary>
        private static void UpdateRelayState(GscUnit unit, int channel, RelayState value)
        {
            if (unit.CommandChannels.Contains(channel))
            {
                ((GscCommandChannel) unit.CommandChannels[channel]).SetValue(value);
            }
        }

        /// <summary>
        /// Each index of capture.Values is one channel number, applied to the meter, status and
        /// command channel of that number. A channel missing from one collection is skipped in that
        /// collection only. Being internal and static, this can apply capture data without a
        /// packet.
        /// </summary>
        internal static void HandleCaptureData(GscUnit unit, Capture capture)
        {
            for (int channel = 0; channel < capture.Values.Count; channel++)
            {
                IOUpdateValue value = capture.Values[channel];
                UpdateMeterValue(unit, channel, value.RawMeterValue, value.MeterMuted);
                UpdateStatusValue(unit, channel, value.StatusValue, value.StatusMuted);
                UpdateRelayState(unit, channel, value.RelayState);
            }
            unit.LastFullUpdate = DateTime.Now;
            // Copying LastFullUpdate rather than reading DateTime.Now again stamps both properties
            // from one clock reading.
            unit.LastUpdate = unit.LastFullUpdate;
        }

        #region Handlers

        /// <summary>
        /// Both alarm and cleared-alarm notifications land here. Nothing happens unless the packet
        /// is an AlarmNotification and its source node is a known unit.
        /// </summary>
        [PacketHandlerAttribute(PacketType.AlarmNotification)]
        [PacketHandlerAttribute(PacketType.ClearedAlarmNotification)]
        public void HandleAlarm(Packet packet)
        {
            AlarmNotification notification = packet as AlarmNotification;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    unit.AlarmList.HandleAlarmNotification(notification);
                }
            }
        }

        /// <summary>
        /// No cast is needed: any packet of this type marks every alarm of its source unit as
        /// cleared.
        /// </summary>
        [PacketHandlerAttribute(PacketType.ClearAllAlarmsNotification)]
        public void HandleAlarmsCleared(Packet packet)
        {
            GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
            if (unit != null)
            {
                unit.AlarmList.MarkAllAsCleared();
            }
        }

        /// <summary>
        /// IO value updates and the capture notifications below both end in HandleCaptureData, so
        /// they write channels the same way.
        /// </summary>
        [PacketHandlerAttribute(PacketType.IOValueUpdateNotification)]
        public void HandleIOValueUpdate(Packet packet)
        {
            IOUpdate notification = packet as IOUpdate;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    HandleCaptureData(unit, notification.Capture);
                }
            }
        }

        [PacketHandlerAttribute(PacketType.TakeCaptureNotification)]
        public void HandleCaptureNotification(Packet packet)
        {
            CaptureNotification notification = packet as CaptureNotification;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    HandleCaptureData(unit, notification.Capture);
                }
            }
        }

        /// <summary>
        /// A Scan configuration is treated as the full unit list and only removes units. An Auto
        /// configuration only adds units, and other sources change nothing. For example, with site
        /// units 1, 2 and 3, a Scan listing 1 and 3 removes unit 2, and an Auto listing 1 and 4
        /// adds unit 4.
        /// </summary>
        [PacketHandlerAttribute(PacketType.NetworkConfigurationNotification)]
        public void HandleNetworkConfiguration(Packet packet)
        {
            NetworkConfiguration config = packet as NetworkConfiguration;
            if (config != null)
            {
                var affectedUnits = config.GetAffectedUnits();
                if (config.Source == NetworkConfigurationSource.Scan)
                {
                    // Check for missing units (they've been disconnected)
                    List<int> unitsLost = new List<int>();
                    // Lost units are collected while the reader lock is held. RemoveLostUnits is
                    // called only after the lock is disposed, so the site is not changed during
                    // this enumeration.
                    using (var readerLock = m_site.Units.CreateReaderLock())
                    {
                        foreach (GscUnit unit in m_site.Units)
                        {
                            if (!affectedUnits.Contains(unit.UnitNumber))
                            {
                                unitsLost.Add(unit.UnitNumber);
                            }
                        }
                    }
                    // An empty result skips the site call; the check for new units below does the
                    // same.
                    if (unitsLost.Count > 0)
                    {
                        m_site.RemoveLostUnits(unitsLost);
                    }
                }
                else if (config.Source == NetworkConfigurationSource.Auto)
                {
                    // Add missing units
                    List<int> newUnits = new List<int>();
                    foreach (int unitNumber in affectedUnits)
                    {
                        // A null from GetUnit marks a unit number the site does not yet hold.
                        if (m_site.GetUnit(unitNumber) == null)
                        {
                            newUnits.Add(unitNumber);
                        }
                    }
                    if (newUnits.Count > 0)
                    {
                        m_site.AddFoundUnits(newUnits);
                    }
                }
            }
        }

        /// <summary>
        /// LocalMode true puts the unit into maintenance mode. Either way, an event is logged whose
        /// text is the unit's string form followed by "is in local mode." or "is in remote mode."
        /// </summary>
        [PacketHandlerAttribute(PacketType.RelayMaintenanceNotification)]
        public void HandleCommandSuspend(Packet packet)
        {
            CommandSuspend notification = packet as CommandSuspend;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    unit.MaintenanceMode = notification.LocalMode;

                    string me
                        = $"{unit} is in {(notification.LocalMode ? "local" : "remote")} mode.";
                    unit.EventList.AddNewEvent(me, EventSeverity.Normal, EventCategory.Command);
                }
            }
        }

        /// <summary>
        /// This handles responses to querying a unit's status.
        /// </summary>
        [PacketHandlerAttribute(PacketType.QueryUnitConfigurationResponse)]
        public void HandleUnitStatus(Packet packet)
        {
            UnitStatus status = packet as UnitStatus;
            if (status != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    // Copies the unit's name, local-control flag (as MaintenanceMode), firmware
                    // string and pending-capture value from the response.
                    unit.UnitName = status.UnitName;
                    unit.MaintenanceMode = status.LocalControl;
                    unit.FirmwareVersion = status.FirmwareVersionString;

                    unit.CapturesPending = status.CapturesPending;

                    // Reconciles alarms in one direction only. Uncleared local alarms are all
                    // cleared when the unit reports none pending, but pending alarms with an empty
                    // local list are left alone here.
                    if (unit.AlarmList.UnclearedAlarmCount > 0 && !status.AlarmsPending)
                    {
                        unit.AlarmList.MarkAllAsCleared();
                    }
                }
            }
        }

        /// <summary>
        /// The response lists running macros. Every macro of the unit is set from membership in
        /// that list, so a macro not listed is marked not running.
        /// </summary>
        [PacketHandlerAttribute(PacketType.QueryCommandChannelsResponse)]
        public void HandleMacroExecutionList(Packet packet)
        {
            MacroExecutionList notification = packet as MacroExecutionList;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    foreach (GscMacro macro in unit.Macros)
                    {
                        macro.SetRunning(notification.RunningMacros.Contains(macro.MacroNumber));
                    }
                }
            }
        }

        /// <summary>
        /// Updates only the first macro whose number matches, then returns. Any state other than
        /// Running marks it not running, and an unmatched number changes nothing.
        /// </summary>
        [PacketHandlerAttribute(PacketType.VirtualRelayStateNotification)]
        public void HandleMacroNotification(Packet packet)
        {
            MacroNotification notification = packet as MacroNotification;
            if (notification != null)
            {
                GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                if (unit != null)
                {
                    foreach (GscMacro macro in unit.Macros)
                    {
                        if (macro.MacroNumber == notification.MacroNumber)
                        {
                            macro.SetRunning(notification.MacroState == MacroState.Running);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes reach the unit only when site synchronization is enabled. Changes to the
        /// InitilizationHistory set file are always ignored.
        /// </summary>
        [PacketHandlerAttribute(PacketType.DataTransferNotification)]
        public void HandleBlockModification(Packet packet)
        {
            BlockModification notification = packet as BlockModification;
            if (notification != null)
            {
                if (m_site.EnableSynchronization)
                {
                    if (SetFile.GetSetFileName(notification.BlockName) != SetFileName.InitilizationHistory)
                    {
                        GscUnit unit = m_site.GetUnit(packet.Address.SourceNode);
                        if (unit != null)
                        {
                            unit.HandleSetFileChange(notification);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Signature every attributed handler must have to be turned into a delegate in the
        /// constructor.
        /// </summary>
        private delegate void PacketHandlerMethod(Packet packet);
    }
}
