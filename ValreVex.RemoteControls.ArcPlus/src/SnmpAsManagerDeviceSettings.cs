/*
 * Exposes the settings of one SNMP device slot, chosen by a byte index, as typed properties backed
 * by the inherited ArcData store. Each property builds a Pid from its parameter and the slot's
 * Index, then reads or writes that entry through a conversion helper. Since the index is fixed at
 * construction, one instance addresses one slot for its whole life.
 */
using System;
using System.Net;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class SnmpAsManagerDeviceSettings : ArcPlusSettings
    {
        /// <summary>
        /// The length limits below repeat the sizes in the PidProperty attributes: 50 for the name,
        /// 32 for each community string, 16 for the OID prefix.
        /// </summary>
        public const int MaxSnmpDevices = 50;
        public const int MaxDeviceNameLength = 50;
        public const int MaxReadStringLength = 32;
        public const int MaxWriteStringLength = 32;
        public const int MaxOidPrefixLength = 16;
        /// <summary>
        /// The setter is private and only the constructor assigns it, so every property of an
        /// instance reads and writes the same slot.
        /// </summary>
        public byte Index { get; private set; }

        [PidProperty(PidParameter.SnmpAsManagerDeviceIPAddress, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public IPAddress IPAddress
        {
            // A fresh Pid is built on each access; getter and setter use the same parameter and
            // Index, so a written value is read back from the same entry.
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceIPAddress, Index)].ToIPAddress(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceIPAddress, Index)].SetData(value); }
        }

        [PidProperty(PidParameter.SnmpAsManagerDevicePort, 2, "5.0.2.4")]
        [RequiredPidProperty]
        public UInt16 Port
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDevicePort, Index)].ToUInt16(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDevicePort, Index)].SetData(value); }
        }

        [PidProperty(PidParameter.SnmpAsManagerDeviceSnmpVersion, 1, "5.0.16.1")]
        [RequiredPidProperty]
        public byte SnmpVersion
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceSnmpVersion, Index)].ToByte(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceSnmpVersion, Index)].SetData(value); }
        }

        public string SnmpVersionString
        {
            // Only a stored 1 maps to "v2c"; any other byte falls through to "v1". For example, a
            // stored 2 is shown as "v1".
            get { return SnmpVersion == 1 ? "v2c" : "v1"; }
        }

        [PidProperty(PidParameter.SnmpAsManagerDeviceName, 50, "5.0.2.4")]
        [RequiredPidProperty]
        public string Name
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceName, Index)].ToString(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceName, Index)].SetData(value); }
        }

        [PidProperty(PidParameter.SnmpAsManagerDeviceReadString, 32, "5.0.2.4")]
        [RequiredPidProperty]
        public string ReadString
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceReadString, Index)].ToString(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceReadString, Index)].SetData(value); }
        }

        [PidProperty(PidParameter.SnmpAsManagerDeviceWriteString, 32, "5.0.2.4")]
        [RequiredPidProperty]
        public string WriteString
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceWriteString, Index)].ToString(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceWriteString, Index)].SetData(value); }
        }

        /// <summary>
        /// The prefix length is kept as its own one-byte entry, apart from the 16-byte OidPrefix
        /// entry.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerDeviceOidPrefixLength, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public byte OidPrefixLength
        {
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceOidPrefixLength, Index)].ToByte(); }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceOidPrefixLength, Index)].SetData(value); }
        }

        [PidProperty(PidParameter.SnmpAsManagerDeviceOidPrefix, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public byte[] OidPrefix
        {
            // Unlike the other getters, no conversion helper is applied; the entry's Data is
            // returned as a byte array.
            get { return ArcData[new Pid(PidParameter.SnmpAsManagerDeviceOidPrefix, Index)].Data; }
            set { ArcData[new Pid(PidParameter.SnmpAsManagerDeviceOidPrefix, Index)].SetData(value); }
        }

        public override string ToString()
        {
            // The configured device name serves as the display text for the slot.
            return Name;
        }

        /// <summary>
        /// ArcData comes from the base class, which receives the unit; index then selects the slot
        /// that all properties address.
        /// </summary>
        public SnmpAsManagerDeviceSettings(ArcPlusUnit myArcPlus, byte index) : base(myArcPlus)
        {
            Index = index;
        }
    }
}
