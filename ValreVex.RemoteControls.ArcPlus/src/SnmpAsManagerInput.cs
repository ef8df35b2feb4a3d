/*
 * Base class for one SNMP manager input channel on an ArcPlus unit. Subclasses bind the device,
 * OID bytes, data type and argument to unit parameters, and this class turns those values into
 * text. The full OID is the selected device's prefix bytes followed by the input's own bytes,
 * taken from MyArcPlus.SnmpAsManager. The conversion text depends on DataType together with
 * DataArgument. The channel index also serves as the PID channel number.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using System;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    public abstract class SnmpAsManagerInput : ArcPlusSettings
    {
        #region Enums
        /// <summary>
        /// Subclasses cast the stored byte directly to this enum, so changing a number changes what
        /// an existing stored value means.
        /// </summary>
        public enum SnmpDataTypes
        {
            Scalar = 0,
            MatchByValue = 1,
            MatchByString = 2,
            IeeOpaqueFloat = 3
        }
        #endregion

        #region Properties
        public abstract byte DeviceAgent { get; set; }
        public abstract byte OidLength { get; set; }
        public abstract byte[] Oid { get; set; }
        public abstract SnmpDataTypes DataType { get; set; }
        public abstract Int16 DataArgument { get; set; }

        public UInt16 Index { get; private set; }
        public override ushort PidChannelNumber => Index;

        #endregion

        #region Constructor
        public SnmpAsManagerInput(ArcPlusUnit myArcPlus, UInt16 index)
            : base(myArcPlus)
        {
            Index = index;
        }


        #endregion

        #region Utility Methods
        public string GetFullOidString()
        {
            string myOidString;
            // Get prefix
            try
            {
                ArcPlusSettingsCollection<SnmpAsManagerDeviceSettings> myDevices = MyArcPlus.SnmpAsManager.Devices;
                // Any exception from the device lookup or the copies is caught and gives an empty
                // string. One example is a stored length longer than the bytes actually held.
                byte[] myPrefix = myDevices[DeviceAgent].OidPrefix;
                byte[] myOid = Oid;

                // The size comes from the stored length fields, not from the arrays, so only that
                // many bytes of each array are used. For example, a prefix length of 6 and an
                // OidLength of 3 give a 9-byte OID.
                byte[] myFull = new byte[myDevices[DeviceAgent].OidPrefixLength + OidLength];
                System.Array.Copy(myPrefix, myFull, myDevices[DeviceAgent].OidPrefixLength);
                System.Array.Copy(myOid, 0, myFull, myDevices[DeviceAgent].OidPrefixLength, OidLength);


                myOidString = ConvertOidToString(myFull);


            }
            catch (Exception)
            {
                myOidString = "";
            }

            return myOidString;
        }

        public static string ConvertOidToString(byte[] oidArray)
        {
            Oid myOid = new Oid(oidArray);
            string myOidString = myOid.ToString();
            string FirstTwoNumbers = myOidString.Substring(0, myOidString.IndexOf('.'));
            string RemainingString = myOidString.Substring(myOidString.IndexOf('.'));


            int FirstTwoNumbersVal = int.Parse(myOidString.Split('.')[0]);

            string FirstOfFirstTwo = (FirstTwoNumbersVal / 40) + "";
            string SecondOfFirstTwo = (FirstTwoNumbersVal % 40) + "";
            return FirstOfFirstTwo + "." + SecondOfFirstTwo + RemainingString;

        }

        /// <summary>
        /// After a reset, GetDataConversion reads "Scale by 1", because Scalar with argument 0
        /// picks the first table entry.
        /// </summary>
        public void Reset()
        {
            Oid = new byte[0];
            OidLength = 0;
            DeviceAgent = byte.MaxValue;
            DataType = SnmpDataTypes.Scalar;
            DataArgument = 0;
        }

        private string ConvertScalarToString(int scalar)
        {
            // DataArgument indexes this table of scale factors. Negative or past-the-end indexes
            // give empty text, so 13 yields "Scale by ".
            string[] myScalars = { "1", "10", "100", "1000", "1e6", "1e9", "1e12", "0.1", "0.01", "0.001", "1e-6", "1e-9", "1e-12" };

            if (scalar >= myScalars.Length || scalar < 0)
                return "";

            return myScalars[scalar];

        }

        #endregion

        #region Reflection Methods
        public string GetDataConversion()
        {
            switch (DataType)
            {
                case SnmpDataTypes.Scalar:
                    return "Scale by " + ConvertScalarToString(DataArgument);
                case SnmpDataTypes.MatchByValue:
                    return "Match to value: " + DataArgument.ToString();
                case SnmpDataTypes.MatchByString:
                    // For MatchByString, DataArgument is used as an index into the unit's SNMP
                    // string table.
                    return "Match to string: " + MyArcPlus.SnmpAsManager.Strings[DataArgument].String;
                case SnmpDataTypes.IeeOpaqueFloat:
                    return "IEEE Float";
                default:
                    return "Unknown Type: " + DataType.ToString();

            }

        }
        #endregion

    }
}
