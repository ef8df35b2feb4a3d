using ValreVex.RemoteControls.ObjectModel;
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the SNMP managers that an ArcPlus master unit sends traps to.
    /// </summary>
    public class SnmpManager : ArcPlusSettings
    {
        /// <summary>
        /// The max number of SNMP managers that ArcPlus master supports.
        /// </summary>
        public const int MaxSnmpManagers = 4;

        /// <summary>
        /// The index is narrowed to ushort for the channel, so it must be non-negative and below
        /// MaxSnmpManagers.
        /// </summary>
        public override ushort PidChannelNumber => (ushort)Index;

        /// <summary>
        /// The index of the item in a collection.
        /// </summary>
        public int Index { get; private set; }


        #region NonVolatilePidValues
        /// <summary>
        /// A single IP address or host name that was assigned to a device.
        /// </summary>
        [PidProperty(PidParameter.SnmpManagerAddress, 1, "3.0")]
        [BulkPidProperty]
        public string Host
        {
            get
            {
                // The same field holds either an IP address or a host name as text.
                return ArcData[PidParameter.SnmpManagerAddress, this].ToString();
            }

            set
            {
                ArcData[PidParameter.SnmpManagerAddress, this].SetData(value);
            }
        }

        /// <summary>
        /// The UDP receive port of the respective SNMP manager
        /// </summary>
        [PidProperty(PidParameter.SnmpManagerPort, 2, "3.0")]
        [BulkPidProperty]
        public ushort Port
        {
            get
            {
                // Stored in 2 bytes, which covers the full UDP port range.
                return ArcData[PidParameter.SnmpManagerPort, this].ToUInt16();
            }

            set
            {
                ArcData[PidParameter.SnmpManagerPort, this].SetData(value);
            }
        }


        /// <summary>
        /// Intitializes a new instance of the SnmpManager class.
        /// </summary>
        /// <param name="myArcPlus">The ArcPlus unit that owns the settings.</param>
        public SnmpManager(ArcPlusUnit myArcPlus, int index) : base(myArcPlus)
        {
            // The index picks which of the manager slots this instance reads and writes.
            Index = index;
        }
        #endregion




    }
}
