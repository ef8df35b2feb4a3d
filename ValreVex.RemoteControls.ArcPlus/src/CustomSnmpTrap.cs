using System;
using System.Linq;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// ArcPlus Custom SNMP Trap list entry.
    /// Use these properties to read/write contents of Index'th Custom SNMP Trap.
    /// </summary>
    public class CustomSnmpTrap : ArcPlusSettings
    {
        /// <summary>
        /// Maximum number of custom SNMP traps.
        /// </summary>
        public const int MaxCustomSnmpTraps = 64;

        /// <summary>
        /// Maximum length of OID data.
        /// </summary>
        public const int MaxOidDataLength = 16;

        /// <summary>
        /// The custom SNMP trap object identifier (OID).
        /// </summary>
        [PidProperty(PidParameter.SnmpV1Oid, MaxOidDataLength, "3.0")]
        [BulkPidProperty]
        public Oid Oid
        {
            // The indexer is keyed by this object, so PidChannelNumber (the index) selects which
            // of the 64 traps is read.
            get { return ArcData[PidParameter.SnmpV1Oid, this].ToOid(); }
            set { ArcData[PidParameter.SnmpV1Oid, this].SetData(value); }
        }

        /// <summary>
        /// The alarm type and channel association bit mask.  
        /// Used by the UI for customizing channel and alarm type per custom SNMP trap.
        /// Individual properties, such as ChannelNumber and AlarmType should be used when possible.
        /// </summary>
        [PidProperty(PidParameter.SnmpV1Channel, 2, "3.0")]
        [BulkPidProperty]
        public ushort ChannelData
        {
            get { return ArcData[PidParameter.SnmpV1Channel, this].ToUInt16(); }
            set { ArcData[PidParameter.SnmpV1Channel, this].SetData(value); }
        }

        /// <summary>
        /// The alarm type which triggers the custom SNMP trap.
        /// </summary>
        public CustomSnmpTrapAlarmType AlarmType
        {
            // The low four bits of ChannelData hold the alarm type; for example 0x0305 gives alarm
            // type 5.
            get { return (CustomSnmpTrapAlarmType)(ChannelData & 0xF); }
            // Only the low nibble is cleared, so a value above 15 would spill into bits 4 and up;
            // the channel in the high byte is kept.
            set { ChannelData = (ushort)((ChannelData & 0xFFF0) + (int)value); }
        }

        /// <summary>
        /// The input channel on which to listen for the alarm type.
        /// </summary>
        public int ChannelNumber
        {
            // The channel lives in the high byte, so 0x0305 gives channel 3; bits 4 to 7 are
            // ignored here.
            get { return ChannelData >> 8; }
            // Masking with 0xF keeps the alarm type but clears bits 4 to 7; channel 3 with alarm
            // type 5 stores 0x0305.
            set { ChannelData = (ushort)((ChannelData & 0xF) + (value << 8)); }
        }

        /// <summary>
        /// Custom trap number starting at 0.
        /// </summary>
        public override ushort PidChannelNumber { get { return (ushort)Index; } }

        /// <summary>
        /// Custom trap number.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Construct a CustomSnmpTrap on the specified device.
        /// </summary>
        /// <param name="myArcPlus">The device of which this object represents the Index'th Custom SNMP Trap.</param>
        /// <param name="index">The index in the list of the Custom SNMP Trap from 0 - 63.</param>
        public CustomSnmpTrap(ArcPlusUnit myArcPlus, int index) : base(myArcPlus)
        {
            // Index is not range checked here; the documented range is 0 to 63, below
            // MaxCustomSnmpTraps.
            Index = index;
        }
    }
}
