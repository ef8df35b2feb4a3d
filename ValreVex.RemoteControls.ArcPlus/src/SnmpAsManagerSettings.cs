/*
 * Holds the SNMP-manager configuration of one ArcPlus unit: fixed tables of device slots,
 * per-channel OIDs for meters, statuses and four command outputs, a string table and trap
 * settings, each entry reading and writing its own parameters in ArcData. Each channel OID is
 * stored as a device prefix plus a per-channel suffix of at most 16 bytes. NormalizeOid therefore
 * recomputes a device's shared prefix whenever one channel's OID changes, and
 * CreateDuplicateDevice moves a channel onto a copied device slot. ConvertStringToOid turns dotted
 * text into the byte form these methods take. The constructor must run first, since the methods
 * index every table by slot number.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.Core;
    using ValreVex.RemoteControls.ArcPlus.Protocol;
    using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
    using ValreVex.RemoteControls.ObjectModel;
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;

    public class SnmpAsManagerSettings : ArcPlusSettings
    {
        /// <summary>
        /// Matches the version string in the PidProperty attributes of Authorization and of the OID
        /// slot properties.
        /// </summary>
        public const string MinimumVersionForSnmpAsManager = "5.0.2.4";
        /// <summary>
        /// Matches the version string in the PollRate attribute.
        /// </summary>
        public const string MinimumVersionForSnmpAsManagerPollRate = "5.0.7.0";
        public const string MinimumVersionForSnmpTraps = "5.0.9.0";
        public const string MinimumVersionForDeviceSnmpVersion = "5.0.16.1";
        /// <summary>
        /// The number of device slots and of entries in each OID table that the constructor builds.
        /// </summary>
        public const int MaxDevices = 50;
        /// <summary>
        /// Slots per meter, status and command OID table: 256 each.
        /// </summary>
        public const int MaxOids = 0x100;
        /// <summary>
        /// Longest suffix, 16 bytes, that a channel slot stores after its device's prefix. A longer
        /// OID needs a prefix on its device.
        /// </summary>
        public const int MaxOidSuffixLength = 0x10;
        /// <summary>
        /// Longest whole OID, 32 bytes, that NormalizeOid accepts.
        /// </summary>
        private const int MaxOidLength = 0x20;
        /// <summary>
        /// Indexed by device slot. A channel's DeviceAgent names a position here, and 0xff is
        /// written when a channel's OID is cleared.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpAsManagerDeviceSettings> Devices;
        /// <summary>
        /// Filled with SnmpAsManagerMeterOidSettings, which GetAllOidListItemsExcept casts back to.
        /// Position i is both OID slot i and meter channel i.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpAsManagerInput> MeterOids;
        /// <summary>
        /// Filled with SnmpAsManagerStatusSettings. Position i is also status channel i.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpAsManagerInput> StatusOids;
        /// <summary>
        /// String table used by AddStringToTable. An entry counts as free when it is empty or
        /// contains a control character.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpAsManagerStringSettings> Strings;
        /// <summary>
        /// Command output OIDs, one table per output state. Position i is also command channel i in
        /// CreateListItemFromOid.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting> RaiseOnOids;
        public ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting> RaiseOffOids;
        public ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting> LowerOnOids;
        public ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting> LowerOffOids;
        public ArcPlusSettingsCollection<SnmpAsManagerV1TrapSetting> V1Traps;
        public ArcPlusSettingsCollection<SnmpAsManagerV2TrapSetting> V2Traps;

        /// <summary>
        /// Stored as a string parameter. Its attribute carries the same version as
        /// MinimumVersionForSnmpAsManager.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerAuthorization, 0, "5.0.2.4"), BulkPidProperty]
        public string Authorization
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerAuthorization, this].ToString();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerAuthorization, this].SetData(value);
            }
        }

        /// <summary>
        /// One byte. Its attribute carries the version of MinimumVersionForSnmpAsManagerPollRate.
        /// </summary>
        [BulkPidProperty, PidProperty(PidParameter.SnmpAsManagerPollRate, 1, "5.0.7.0")]
        public byte PollRate
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerPollRate, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerPollRate, this].SetData(value);
            }
        }

        /// <summary>
        /// Refreshes the base parameters first, then the device, OID and string tables. It then
        /// queues a one-shot subscription for the agent-forward parameter at index 0, addressed
        /// with this unit's site letter.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            this.Devices.RefreshData();
            this.MeterOids.RefreshData();
            this.StatusOids.RefreshData();
            this.RaiseOnOids.RefreshData();
            this.RaiseOffOids.RefreshData();
            this.LowerOnOids.RefreshData();
            this.LowerOffOids.RefreshData();
            this.Strings.RefreshData();
            base.MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.SnmpAgentForward, 0)), base.MyArcPlus.SiteLetter);
        }

        /// <summary>
        /// Creates default parameter entries for each slot type, using the same counts as the
        /// tables the constructor builds.
        /// </summary>
        public override void CreateDefaultData()
        {
            base.CreateDefaultData();
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerDeviceSettings), 0, MaxDevices);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerMeterOidSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerStatusSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerRaiseOnSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerRaiseOffSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerLowerOnSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerLowerOffSettings), 0, MaxOids);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerStringSettings), 0, SnmpAsManagerStringSettings.MaxSnmpStrings);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerV1TrapSetting), 0, SnmpAsManagerV1TrapSetting.MaxV1Traps);
            base.ArcData.CreateDefaultPidProperties(typeof(SnmpAsManagerV2TrapSetting), 0, SnmpAsManagerV2TrapSetting.MaxV2Traps);
        }

        /// <summary>
        /// Builds every table with slot i at position i. The position lookups in NormalizeOid,
        /// AddStringToTable and CreateDuplicateDevice rely on this.
        /// </summary>
        public SnmpAsManagerSettings(ArcPlusUnit myArcPlus) : base(myArcPlus)
        {
            this.Devices = new ArcPlusSettingsCollection<SnmpAsManagerDeviceSettings>();
            this.Devices.Clear();
            // Device slots are numbered with bytes, matching the byte DeviceAgent that refers to
            // them.
            for (byte i = 0; i < MaxDevices; i = (byte) (i + 1))
            {
                SnmpAsManagerDeviceSettings aiDevice = new SnmpAsManagerDeviceSettings(myArcPlus, i);
                this.Devices.Add(aiDevice);
            }
            this.MeterOids = new ArcPlusSettingsCollection<SnmpAsManagerInput>();
            this.MeterOids.Clear();
            for (ushort j = 0; j < MaxOids; j = (ushort) (j + 1))
            {
                SnmpAsManagerMeterOidSettings miMeterOid = new SnmpAsManagerMeterOidSettings(myArcPlus, j);
                this.MeterOids.Add(miMeterOid);
            }
            this.StatusOids = new ArcPlusSettingsCollection<SnmpAsManagerInput>();
            this.StatusOids.Clear();
            for (ushort k = 0; k < MaxOids; k = (ushort) (k + 1))
            {
                SnmpAsManagerStatusSettings status = new SnmpAsManagerStatusSettings(myArcPlus, k);
                this.StatusOids.Add(status);
            }
            this.RaiseOnOids = new ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting>();
            this.RaiseOnOids.Clear();
            for (ushort m = 0; m < MaxOids; m = (ushort) (m + 1))
            {
                SnmpAsManagerRaiseOnSettings ro = new SnmpAsManagerRaiseOnSettings(myArcPlus, m);
                this.RaiseOnOids.Add(ro);
            }
            this.RaiseOffOids = new ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting>();
            this.RaiseOffOids.Clear();
            for (ushort n = 0; n < MaxOids; n = (ushort) (n + 1))
            {
                SnmpAsManagerRaiseOffSettings rf = new SnmpAsManagerRaiseOffSettings(myArcPlus, n);
                this.RaiseOffOids.Add(rf);
            }
            this.LowerOnOids = new ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting>();
            this.LowerOnOids.Clear();
            for (ushort p = 0; p < MaxOids; p = (ushort) (p + 1))
            {
                SnmpAsManagerLowerOnSettings lo = new SnmpAsManagerLowerOnSettings(myArcPlus, p);
                this.LowerOnOids.Add(lo);
            }
            this.LowerOffOids = new ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting>();
            this.LowerOffOids.Clear();
            for (ushort q = 0; q < MaxOids; q = (ushort) (q + 1))
            {
                SnmpAsManagerLowerOffSettings lf = new SnmpAsManagerLowerOffSettings(myArcPlus, q);
                this.LowerOffOids.Add(lf);
            }
            this.Strings = new ArcPlusSettingsCollection<SnmpAsManagerStringSettings>();
            this.Strings.Clear();
            // The string table's size comes from SnmpAsManagerStringSettings, not from MaxOids.
            for (ushort r = 0; r < SnmpAsManagerStringSettings.MaxSnmpStrings; r = (ushort) (r + 1))
            {
                SnmpAsManagerStringSettings item = new SnmpAsManagerStringSettings(myArcPlus, r);
                this.Strings.Add(item);
            }
            this.V1Traps = new ArcPlusSettingsCollection<SnmpAsManagerV1TrapSetting>();
            this.V1Traps.Clear();
            for (ushort s = 0; s < SnmpAsManagerV1TrapSetting.MaxV1Traps; s = (ushort) (s + 1))
            {
                SnmpAsManagerV1TrapSetting v1Trap = new SnmpAsManagerV1TrapSetting(myArcPlus, s);
                this.V1Traps.Add(v1Trap);
            }
            this.V2Traps = new ArcPlusSettingsCollection<SnmpAsManagerV2TrapSetting>();
            this.V2Traps.Clear();
            for (ushort t = 0; t < SnmpAsManagerV2TrapSetting.MaxV2Traps; t = (ushort) (t + 1))
            {
                SnmpAsManagerV2TrapSetting v2Trap = new SnmpAsManagerV2TrapSetting(myArcPlus, t);
                this.V2Traps.Add(v2Trap);
            }
        }

        /// <summary>
        /// Returns true at the first character that char.IsControl reports, and false for an empty
        /// string. A null string throws, so callers test IsNullOrEmpty first.
        /// </summary>
        public static bool ContainsControlCharacters(string str)
        {
            foreach (char c in str)
            {
                if (char.IsControl(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the string-table index holding str, or -1 if no entry can be found or freed. An
        /// exact match is reused first. Otherwise the first empty or control-character entry is
        /// overwritten, and failing that, the first entry no channel references. Example: every
        /// entry is non-empty and entries 0 and 1 are referenced, so entry 2 is replaced by str and
        /// 2 is returned.
        /// </summary>
        public int AddStringToTable(string str)
        {
            foreach (SnmpAsManagerStringSettings settings in this.Strings)
            {
                // CompareTo is a culture-aware comparison. A result of 0 means the entry already
                // equals str, so its index is reused and nothing is written.
                if (settings.String.CompareTo(str) == 0)
                {
                    return settings.Index;
                }
            }
            foreach (SnmpAsManagerStringSettings settings in this.Strings)
            {
                // The short-circuit keeps ContainsControlCharacters from receiving a null string.
                if (string.IsNullOrEmpty(settings.String) || ContainsControlCharacters(settings.String))
                {
                    settings.String = str;
                    return settings.Index;
                }
            }
            // Starts from every index and strikes each one a channel still references, leaving
            // only those that may be overwritten.
            List<int> unusedStringIndex = new List<int>();
            for (int i = 0; i < SnmpAsManagerStringSettings.MaxSnmpStrings; i++)
            {
                unusedStringIndex.Add(i);
            }
            foreach (SnmpAsManagerInput input in this.MeterOids)
            {
                if (input.DataType == SnmpAsManagerInput.SnmpDataTypes.MatchByString)
                {
                    // For MatchByString slots, DataArgument is a string index. Remove does nothing
                    // if that index is already gone or out of range.
                    unusedStringIndex.Remove(input.DataArgument);
                }
            }
            foreach (SnmpAsManagerInput input in this.StatusOids)
            {
                if (input.DataType == SnmpAsManagerInput.SnmpDataTypes.MatchByString)
                {
                    unusedStringIndex.Remove(input.DataArgument);
                }
            }
            this.RemoveUsedStrings(unusedStringIndex, this.RaiseOnOids);
            this.RemoveUsedStrings(unusedStringIndex, this.RaiseOffOids);
            this.RemoveUsedStrings(unusedStringIndex, this.LowerOnOids);
            this.RemoveUsedStrings(unusedStringIndex, this.LowerOffOids);
            // -1 means every entry is referenced by some channel. The table is left unchanged.
            if (unusedStringIndex.Count <= 0)
            {
                return -1;
            }
            // Position equals slot index, so the first remaining index picks its table entry
            // directly.
            this.Strings[unusedStringIndex[0]].String = str;
            return unusedStringIndex[0];
        }

        /// <summary>
        /// Command outputs mark string use with SnmpCommandDataType.String rather than
        /// MatchByString. Each such DataArgument is struck from the list.
        /// </summary>
        private void RemoveUsedStrings(List<int> unusedStringIndex, ArcPlusSettingsCollection<SnmpAsManagerOutputOidSetting> OidCollection)
        {
            foreach (SnmpAsManagerOutputOidSetting setting in OidCollection)
            {
                if (setting.DataType == SnmpCommandDataType.String)
                {
                    unusedStringIndex.Remove(setting.DataArgument);
                }
            }
        }

        /// <summary>
        /// Comparison that puts longer OIDs first, so after Sort index 0 holds the longest.
        /// NormalizeOid sizes the prefix from that item. It never returns 0, so items of equal
        /// length have no set order.
        /// </summary>
        private int OidListItemSorter(OidListItem x, OidListItem y)
        {
            if (x.FullOid.Length > y.FullOid.Length)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Sets one channel's OID and rebuilds the prefix of device DeviceIndex so that every
        /// SNMP-mode channel on it fits the prefix-plus-16-byte-suffix layout. It rebuilds the
        /// other channels' full OIDs, adds the new one and chooses the prefix from the longest. On
        /// any error it returns before any setting is written. An empty NewOid clears the channel
        /// and sets its agent to 0xff.
        /// </summary>
        public NormalizeResult NormalizeOid(byte DeviceIndex, byte[] NewOid, int OidIndex, OidChannelType ChannelType, out string message)
        {
            // A one-byte OID is rejected. Zero bytes is allowed and means the channel is being
            // cleared.
            if ((NewOid.Length != 0) && (NewOid.Length < 2))
            {
                message = "Invalid OID.  OIDs must have at least 3 numbers separated by periods.";
                return NormalizeResult.InvalidOid;
            }
            if (NewOid.Length > MaxOidLength)
            {
                message = "The new OID is too long.";
                return NormalizeResult.TooLong;
            }
            // DeviceIndex is used as a position in Devices, so it must be below MaxDevices.
            SnmpAsManagerDeviceSettings settings = this.Devices[DeviceIndex];
            // Full OIDs of all other channels on this device. The edited slot is left out so that
            // its old value cannot constrain the new prefix.
            List<OidListItem> itemList = this.GetAllOidListItemsExcept(ChannelType, OidIndex, settings);
            OidListItem item = new OidListItem {
                OidIndex = OidIndex,
                FullOid = new byte[NewOid.Length]
            };
            // The list keeps its own copy of NewOid, and that copy is what gets written to the
            // slot.
            Array.Copy(NewOid, item.FullOid, item.FullOid.Length);
            item.ChannelType = ChannelType;
            itemList.Add(item);
            // After sorting, itemList[0] is the longest OID, the new one included.
            itemList.Sort(new Comparison<OidListItem>(this.OidListItemSorter));
            // Every OID fits in a 16-byte suffix, so the device gets no prefix. Each channel then
            // stores its whole OID with this device as agent. Example: if the longest is 12 bytes,
            // the prefix length is 0.
            if (itemList[0].FullOid.Length <= MaxOidSuffixLength)
            {
                // A zero-filled prefix buffer of full size, with length 0 marking it unused.
                settings.OidPrefix = new byte[SnmpAsManagerDeviceSettings.MaxOidPrefixLength];
                settings.OidPrefixLength = 0;
                foreach (OidListItem listItem in itemList)
                {
                    switch (listItem.ChannelType)
                    {
                        case OidChannelType.Status:
                            // The length is written before the bytes. The whole OID goes in as the
                            // suffix because the prefix is empty.
                            this.StatusOids[listItem.OidIndex].OidLength = (byte) listItem.FullOid.Length;
                            this.StatusOids[listItem.OidIndex].Oid = listItem.FullOid;
                            this.StatusOids[listItem.OidIndex].DeviceAgent = settings.Index;
                            break;

                        case OidChannelType.Meter:
                            this.MeterOids[listItem.OidIndex].OidLength = (byte) listItem.FullOid.Length;
                            this.MeterOids[listItem.OidIndex].Oid = listItem.FullOid;
                            this.MeterOids[listItem.OidIndex].DeviceAgent = settings.Index;
                            break;

                        case OidChannelType.RaiseOn:
                            this.AssignOidToChannel(this.RaiseOnOids[listItem.OidIndex], settings, listItem);
                            break;

                        case OidChannelType.LowerOn:
                            this.AssignOidToChannel(this.LowerOnOids[listItem.OidIndex], settings, listItem);
                            break;

                        case OidChannelType.RaiseOff:
                            this.AssignOidToChannel(this.RaiseOffOids[listItem.OidIndex], settings, listItem);
                            break;

                        case OidChannelType.LowerOff:
                            this.AssignOidToChannel(this.LowerOffOids[listItem.OidIndex], settings, listItem);
                            break;
                    }
                }
                // An empty OID was written above as a zero-length slot bound to this device. Its
                // agent is now reset so it no longer belongs to the device.
                if (NewOid.Length == 0)
                {
                    this.SetChannelAgent(ChannelType, OidIndex, 0xff);
                }
                message = "";
                return NormalizeResult.NoError;
            }
            // The prefix is the longest OID minus 16 bytes, so that OID's suffix is exactly 16
            // bytes. Example: a 20-byte longest OID gives a 4-byte prefix, and an 18-byte OID
            // sharing it keeps a 14-byte suffix.
            byte[] dst = new byte[itemList[0].FullOid.Length - MaxOidSuffixLength];
            Array.Copy(itemList[0].FullOid, dst, itemList[0].FullOid.Length - MaxOidSuffixLength);
            foreach (OidListItem listItem in itemList)
            {
                // A non-empty OID shorter than the prefix cannot share it; empty OIDs are skipped
                // here and below.
                if ((listItem.FullOid.Length > 0) && (listItem.FullOid.Length < dst.Length))
                {
                    message = "The OIDs for this device must be split into 2 devices.";
                    return NormalizeResult.NeedToSplitDevice;
                }
                // Each non-empty OID must begin with the prefix bytes. One mismatch means no
                // common prefix exists, and nothing has been written yet.
                if (listItem.FullOid.Length >= dst.Length)
                {
                    for (int i = 0; i < dst.Length; i++)
                    {
                        if (listItem.FullOid[i] != dst[i])
                        {
                            message = "The OIDs for this device must be split into 2 devices.";
                            return NormalizeResult.NeedToSplitDevice;
                        }
                    }
                }
            }
            // All checks have passed, so only now are the device and channel slots written.
            settings.OidPrefixLength = (byte) dst.Length;
            settings.OidPrefix = dst;
            // Other channels keep their agent, which already names this device. Only their suffix
            // and its length change.
            foreach (OidListItem listItem in itemList)
            {
                if (listItem.FullOid.Length >= dst.Length)
                {
                    byte[] suffix = new byte[listItem.FullOid.Length - dst.Length];
                    Array.Copy(listItem.FullOid, dst.Length, suffix, 0, listItem.FullOid.Length - dst.Length);
                    switch (listItem.ChannelType)
                    {
                        case OidChannelType.Status:
                            // The length is the OID minus the prefix, which is at most 16 because
                            // the prefix was cut from the longest OID.
                            this.StatusOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.StatusOids[listItem.OidIndex].Oid = suffix;
                            break;

                        case OidChannelType.Meter:
                            this.MeterOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.MeterOids[listItem.OidIndex].Oid = suffix;
                            break;

                        case OidChannelType.RaiseOn:
                            this.RaiseOnOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.RaiseOnOids[listItem.OidIndex].Oid = suffix;
                            break;

                        case OidChannelType.LowerOn:
                            this.LowerOnOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.LowerOnOids[listItem.OidIndex].Oid = suffix;
                            break;

                        case OidChannelType.RaiseOff:
                            this.RaiseOffOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.RaiseOffOids[listItem.OidIndex].Oid = suffix;
                            break;

                        case OidChannelType.LowerOff:
                            this.LowerOffOids[listItem.OidIndex].OidLength = (byte) (listItem.FullOid.Length - dst.Length);
                            this.LowerOffOids[listItem.OidIndex].Oid = suffix;
                            break;
                    }
                }
            }
            // The edited channel gets this device as agent, or 0xff when its OID was cleared.
            if (NewOid.Length == 0)
            {
                DeviceIndex = 0xff;
            }
            this.SetChannelAgent(ChannelType, OidIndex, DeviceIndex);
            message = "";
            return NormalizeResult.NoError;
        }

        /// <summary>
        /// Writes a whole OID, with no prefix, into a command slot and binds that slot to the
        /// device.
        /// </summary>
        private OidListItem AssignOidToChannel(SnmpAsManagerOutputOidSetting Oid, SnmpAsManagerDeviceSettings device, OidListItem item)
        {
            Oid.OidLength = (byte) item.FullOid.Length;
            Oid.Oid = item.FullOid;
            Oid.DeviceAgent = device.Index;
            return item;
        }

        /// <summary>
        /// Sets only the agent of one slot in the table chosen by ChannelType. An unlisted type
        /// changes nothing.
        /// </summary>
        private void SetChannelAgent(OidChannelType ChannelType, int OidIndex, byte Agent)
        {
            switch (ChannelType)
            {
                case OidChannelType.Status:
                    this.StatusOids[OidIndex].DeviceAgent = Agent;
                    break;

                case OidChannelType.Meter:
                    this.MeterOids[OidIndex].DeviceAgent = Agent;
                    break;

                case OidChannelType.RaiseOn:
                    this.RaiseOnOids[OidIndex].DeviceAgent = Agent;
                    break;

                case OidChannelType.RaiseOff:
                    this.RaiseOffOids[OidIndex].DeviceAgent = Agent;
                    break;

                case OidChannelType.LowerOn:
                    this.LowerOnOids[OidIndex].DeviceAgent = Agent;
                    break;

                case OidChannelType.LowerOff:
                    this.LowerOffOids[OidIndex].DeviceAgent = Agent;
                    break;
            }
        }

        /// <summary>
        /// Collects, as full OIDs, every slot whose agent is this device, skipping the slot at
        /// OidIndex in the ChannelType table. Meter and status slots count only when their
        /// channel's VirtualChannelMode is Snmp. Command slots count only when the command
        /// channel's OverrideMode is Snmp. Channels not in SNMP mode therefore never constrain the
        /// prefix.
        /// </summary>
        private List<OidListItem> GetAllOidListItemsExcept(OidChannelType ChannelType, int OidIndex, SnmpAsManagerDeviceSettings Device)
        {
            List<OidListItem> listOfOidItems = new List<OidListItem>();
            foreach (SnmpAsManagerInput input in this.MeterOids)
            {
                if ((ChannelType != OidChannelType.Meter) || (input.Index != OidIndex))
                {
                    // Slots whose stored suffix length or device prefix length exceeds its limit
                    // are left out rather than joined.
                    if ((input.DeviceAgent == Device.Index) && ((input.OidLength <= MaxOidSuffixLength) && (Device.OidPrefixLength <= SnmpAsManagerDeviceSettings.MaxOidPrefixLength)))
                    {
                        OidListItem item = CreateOidListItem(Device, (SnmpAsManagerMeterOidSettings) input);
                        // Meter OID slot i belongs to meter channel i. The list item is built
                        // first but kept only in SNMP mode.
                        if (((ArcPlusMeterChannel) base.MyArcPlus.MeterChannels[input.Index]).VirtualChannelMode == VirtualChannelMode.Snmp)
                        {
                            listOfOidItems.Add(item);
                        }
                    }
                }
            }
            foreach (SnmpAsManagerInput input in this.StatusOids)
            {
                if ((ChannelType != OidChannelType.Status) || (input.Index != OidIndex))
                {
                    if ((input.DeviceAgent == Device.Index) && ((input.OidLength <= MaxOidSuffixLength) && (Device.OidPrefixLength <= SnmpAsManagerDeviceSettings.MaxOidPrefixLength)))
                    {
                        OidListItem item = CreateOidListItem(Device, (SnmpAsManagerStatusSettings) input);
                        if (((ArcPlusStatusChannel) base.MyArcPlus.StatusChannels[input.Index]).VirtualChannelMode == VirtualChannelMode.Snmp)
                        {
                            listOfOidItems.Add(item);
                        }
                    }
                }
            }
            foreach (SnmpAsManagerOutputOidSetting setting in this.RaiseOnOids)
            {
                this.CreateListItemFromOid(ChannelType, OidChannelType.RaiseOn, OidIndex, Device, listOfOidItems, setting);
            }
            foreach (SnmpAsManagerOutputOidSetting setting in this.RaiseOffOids)
            {
                this.CreateListItemFromOid(ChannelType, OidChannelType.RaiseOff, OidIndex, Device, listOfOidItems, setting);
            }
            foreach (SnmpAsManagerOutputOidSetting setting in this.LowerOnOids)
            {
                this.CreateListItemFromOid(ChannelType, OidChannelType.LowerOn, OidIndex, Device, listOfOidItems, setting);
            }
            foreach (SnmpAsManagerOutputOidSetting setting in this.LowerOffOids)
            {
                this.CreateListItemFromOid(ChannelType, OidChannelType.LowerOff, OidIndex, Device, listOfOidItems, setting);
            }
            return listOfOidItems;
        }

        /// <summary>
        /// Command-output counterpart of the meter and status loops. TargetChannelType names the
        /// table being scanned, and a slot is skipped only when both the table and the index match
        /// the edited one.
        /// </summary>
        private void CreateListItemFromOid(OidChannelType ChannelType, OidChannelType TargetChannelType, int OidIndex, SnmpAsManagerDeviceSettings Device, List<OidListItem> listOfOidItems, SnmpAsManagerOutputOidSetting oid)
        {
            if ((ChannelType != TargetChannelType) || (oid.Index != OidIndex))
            {
                if ((oid.DeviceAgent == Device.Index) && ((oid.OidLength <= MaxOidSuffixLength) && (Device.OidPrefixLength <= SnmpAsManagerDeviceSettings.MaxOidPrefixLength)))
                {
                    ArcPlusCommandChannel channel = (ArcPlusCommandChannel) base.MyArcPlus.CommandChannels[oid.Index];
                    OidListItem item = CreateOidListItem(Device, oid, TargetChannelType);
                    if (channel.OverrideMode == CommandOverrideMode.Snmp)
                    {
                        listOfOidItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a full OID as the device prefix followed by the slot's stored suffix. Example:
        /// a 4-byte prefix and a 12-byte suffix give 16 bytes.
        /// </summary>
        private static OidListItem CreateOidListItem(SnmpAsManagerDeviceSettings Device, SnmpAsManagerOutputOidSetting oid, OidChannelType ChannelType)
        {
            OidListItem item;
            item.OidIndex = oid.Index;
            item.FullOid = new byte[Device.OidPrefixLength + oid.OidLength];
            Array.Copy(Device.OidPrefix, item.FullOid, (int) Device.OidPrefixLength);
            Array.Copy(oid.Oid, 0, item.FullOid, Device.OidPrefixLength, (int) oid.OidLength);
            item.ChannelType = ChannelType;
            return item;
        }

        /// <summary>
        /// Same join for a meter slot, with the item tagged Meter.
        /// </summary>
        private static OidListItem CreateOidListItem(SnmpAsManagerDeviceSettings Device, SnmpAsManagerMeterOidSettings oid)
        {
            OidListItem item;
            item.OidIndex = oid.Index;
            item.FullOid = new byte[Device.OidPrefixLength + oid.OidLength];
            Array.Copy(Device.OidPrefix, item.FullOid, (int) Device.OidPrefixLength);
            Array.Copy(oid.Oid, 0, item.FullOid, Device.OidPrefixLength, (int) oid.OidLength);
            item.ChannelType = OidChannelType.Meter;
            return item;
        }

        /// <summary>
        /// Same join for a status slot, with the item tagged Status.
        /// </summary>
        private static OidListItem CreateOidListItem(SnmpAsManagerDeviceSettings Device, SnmpAsManagerStatusSettings oid)
        {
            OidListItem item;
            item.OidIndex = oid.Index;
            item.FullOid = new byte[Device.OidPrefixLength + oid.OidLength];
            Array.Copy(Device.OidPrefix, item.FullOid, (int) Device.OidPrefixLength);
            Array.Copy(oid.Oid, 0, item.FullOid, Device.OidPrefixLength, (int) oid.OidLength);
            item.ChannelType = OidChannelType.Status;
            return item;
        }

        /// <summary>
        /// Turns dotted OID text into the encoded bytes that NormalizeOid takes, allowing one
        /// leading dot. CryptoConfig.EncodeOID returns a DER object identifier with the tag and
        /// length bytes first, and those two bytes are removed. Any failure, including a null
        /// string, gives an empty array, which NormalizeOid treats as clearing the channel.
        /// </summary>
        public static byte[] ConvertStringToOid(string str)
        {
            try
            {
                if (str.StartsWith("."))
                {
                    str = str.Substring(1);
                }
                byte[] buffer = CryptoConfig.EncodeOID(str);
                // Dropping two bytes matches DER's short length form, which covers contents of up
                // to 127 bytes.
                byte[] dst = new byte[buffer.Length - 2];
                Array.Copy(buffer, 2, dst, 0, dst.Length);
                return dst;
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Moves one channel onto a new device slot copied from device. It takes the first slot
        /// with an empty or control-character name, and if there is none it returns false and
        /// changes nothing. The copy's prefix is the OID minus its last 16 bytes, and the channel
        /// keeps the rest as its suffix, with the new slot as agent. Example: a 22-byte OID gives a
        /// 6-byte prefix and a 16-byte suffix, while a 10-byte OID gives no prefix.
        /// </summary>
        public bool CreateDuplicateDevice(SnmpAsManagerDeviceSettings device, byte[] Oid, int ChannelOidIndex, OidChannelType ChannelType)
        {
            SnmpAsManagerDeviceSettings emptyDeviceForTemp = null;
            byte[] suffix;
            foreach (SnmpAsManagerDeviceSettings settings in this.Devices)
            {
                if (string.IsNullOrEmpty(settings.Name) || ContainsControlCharacters(settings.Name))
                {
                    emptyDeviceForTemp = settings;
                    break;
                }
            }
            if (emptyDeviceForTemp == null)
            {
                return false;
            }
            // The name is copied too, so this slot no longer counts as free on the next search.
            emptyDeviceForTemp.IPAddress = device.IPAddress;
            emptyDeviceForTemp.Name = device.Name;
            emptyDeviceForTemp.Port = device.Port;
            emptyDeviceForTemp.ReadString = device.ReadString;
            emptyDeviceForTemp.WriteString = device.WriteString;
            // When the prefix length is 0, the whole OID becomes the suffix.
            emptyDeviceForTemp.OidPrefixLength = (Oid.Length > MaxOidSuffixLength) ? ((byte) (Oid.Length - MaxOidSuffixLength)) : ((byte) 0);
            emptyDeviceForTemp.OidPrefix = new byte[emptyDeviceForTemp.OidPrefixLength];
            Array.Copy(Oid, emptyDeviceForTemp.OidPrefix, (int) emptyDeviceForTemp.OidPrefixLength);
            switch (ChannelType)
            {
                case OidChannelType.Status:
                    this.StatusOids[ChannelOidIndex].OidLength = (byte) (Oid.Length - emptyDeviceForTemp.OidPrefixLength);
                    suffix = new byte[this.StatusOids[ChannelOidIndex].OidLength];
                    Array.Copy(Oid, emptyDeviceForTemp.OidPrefixLength, suffix, 0, this.StatusOids[ChannelOidIndex].OidLength);
                    this.StatusOids[ChannelOidIndex].Oid = suffix;
                    this.StatusOids[ChannelOidIndex].DeviceAgent = emptyDeviceForTemp.Index;
                    return true;

                case OidChannelType.Meter:
                    this.MeterOids[ChannelOidIndex].OidLength = (byte) (Oid.Length - emptyDeviceForTemp.OidPrefixLength);
                    suffix = new byte[this.MeterOids[ChannelOidIndex].OidLength];
                    Array.Copy(Oid, emptyDeviceForTemp.OidPrefixLength, suffix, 0, this.MeterOids[ChannelOidIndex].OidLength);
                    this.MeterOids[ChannelOidIndex].Oid = suffix;
                    this.MeterOids[ChannelOidIndex].DeviceAgent = emptyDeviceForTemp.Index;
                    return true;

                case OidChannelType.RaiseOn:
                    this.CopyCommandOid(this.RaiseOnOids[ChannelOidIndex], Oid, emptyDeviceForTemp);
                    return true;

                case OidChannelType.RaiseOff:
                    this.CopyCommandOid(this.RaiseOffOids[ChannelOidIndex], Oid, emptyDeviceForTemp);
                    return true;

                case OidChannelType.LowerOn:
                    this.CopyCommandOid(this.LowerOnOids[ChannelOidIndex], Oid, emptyDeviceForTemp);
                    return true;

                case OidChannelType.LowerOff:
                    this.CopyCommandOid(this.LowerOffOids[ChannelOidIndex], Oid, emptyDeviceForTemp);
                    return true;
            }
            // An unlisted channel type still returns true after the device copy, with no channel
            // moved.
            return true;
        }

        /// <summary>
        /// Command-slot form of the status and meter cases. The suffix is everything after the new
        /// device's prefix.
        /// </summary>
        private void CopyCommandOid(SnmpAsManagerOutputOidSetting TargetOid, byte[] Oid, SnmpAsManagerDeviceSettings newDevice)
        {
            TargetOid.OidLength = (byte) (Oid.Length - newDevice.OidPrefixLength);
            byte[] buffer = new byte[TargetOid.OidLength];
            Array.Copy(Oid, newDevice.OidPrefixLength, buffer, 0, TargetOid.OidLength);
            TargetOid.Oid = buffer;
            TargetOid.DeviceAgent = newDevice.Index;
        }

        /// <summary>
        /// Outcome of NormalizeOid. NoError means the slots were written, TooLong means above 32
        /// bytes and InvalidOid means a one-byte OID. NeedToSplitDevice means the device's OIDs
        /// share no prefix that leaves every suffix within 16 bytes.
        /// </summary>
        public enum NormalizeResult
        {
            NoError,
            TooLong,
            NeedToSplitDevice,
            InvalidOid
        }

        /// <summary>
        /// Selects which table an OidIndex refers to.
        /// </summary>
        public enum OidChannelType
        {
            Status,
            Meter,
            LowerOn,
            RaiseOn,
            LowerOff,
            RaiseOff
        }

        /// <summary>
        /// One channel's OID during normalization. FullOid is the whole OID with any device prefix
        /// joined in. OidIndex is the slot position within the table named by ChannelType.
        /// </summary>
        private struct OidListItem
        {
            public byte[] FullOid;
            public int OidIndex;
            public SnmpAsManagerSettings.OidChannelType ChannelType;
        }
    }
}
