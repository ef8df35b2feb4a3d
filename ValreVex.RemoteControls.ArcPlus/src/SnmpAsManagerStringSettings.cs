using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Linq;

namespace ValreVex.RemoteControls.ArcPlus
{
   /// <summary>
   /// Represents the SNMP Trap Names that an ArcPlus master unit shares with its subunits.
   /// </summary>
   public class SnmpAsManagerStringSettings : ArcPlusSettings
    {
        /// <summary>
        /// The max number of strings for a +SNMP AsManager
        /// </summary>
        public const int MaxSnmpStrings = 256;

        /// <summary>
        /// Each string is addressed on the device by its index, so two instances with the same
        /// index read and write the same stored value.
        /// </summary>
        public override ushort PidChannelNumber => Index;

        /// <summary>
        /// The index of the item in a collection.
        /// </summary>
        public ushort Index { get; private set; }

        #region NonVolatilePidValues
        /// <summary>
        /// The device name displayed in all alarms received from a subunit.Accepts Unicode strings(display name).
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerStringPidNumber, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public string String
        {
            get
            {
                // Reads from the unit's cached parameter data, so the value is only current after
                // that data has been refreshed.
                return ArcData[PidParameter.SnmpAsManagerStringPidNumber, this].ToString();
            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerStringPidNumber, this].SetData(value);
            }
        }
        #endregion
        public override string ToString()
        {
            // Returns the stored string itself so a list of these settings shows the trap names
            // directly.
            return String;
        }

        /// <summary>
        /// Initializes a new instance of the SnmpAsManagerStringSettings class.
        /// </summary>
        /// <param name="myArcPlus">The ArcPlus unit that owns the settings.</param>
        /// <param name="index">The index of the item in a collection.</param>
        public SnmpAsManagerStringSettings(ArcPlusUnit myArcPlus, ushort index) : base(myArcPlus)
        {
            // The index is fixed at construction and also serves as the parameter channel, so it
            // must stay within MaxSnmpStrings.
            Index = index;
        }
    }
}
