/*
 * Base class for one SNMP manager output OID setting on an ArcPlus unit. It exposes the device,
 * OID bytes, data type and argument as abstract properties and turns them into display text.
 * GetFullOidString joins the device's prefix with the setting's own bytes. GetDataFormat describes
 * the argument according to SnmpCommandDataType, and ToString joins the device name, the OID and
 * the format. Failures while building the OID or the format produce empty text instead of
 * exceptions.
 */
#region Using Declarations
using System;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    public abstract class SnmpAsManagerOutputOidSetting : ArcPlusSettings
    {
        #region Public Properties
        public abstract byte DeviceAgent { get; set; }
        public abstract byte[] Oid { get; set; }
        public abstract byte OidLength { get; set; }
        public abstract SnmpCommandDataType DataType { get; set; }
        public abstract int DataArgument { get; set; }

        #endregion

        #region Constructors
        public SnmpAsManagerOutputOidSetting(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus)
        {
            Index = index;
        }
        #endregion

        #region Public properties
        public UInt16 Index { get; private set; }
        /// <summary>
        /// PID parameters for this setting are addressed by its index.
        /// </summary>
        public override ushort PidChannelNumber => Index;
        #endregion

        #region Utility Methods
        public string GetFullOidString()
        {
            string myOidString;
            try
            {
                var myDevices = MyArcPlus.SnmpAsManager.Devices;
                var myPrefix = myDevices[DeviceAgent].OidPrefix;
                var myOid = Oid;

                // Only the stored lengths count. For example, a prefix length of 6 plus an
                // OidLength of 4 allocates 10 bytes.
                var myFull = new byte[myDevices[DeviceAgent].OidPrefixLength + OidLength];
                System.Array.Copy(myPrefix, myFull, myDevices[DeviceAgent].OidPrefixLength);
                System.Array.Copy(myOid, 0, myFull, myDevices[DeviceAgent].OidPrefixLength, OidLength);

                Oid myOidFound = new Oid(myFull);
                string myOidFinalString = myOidFound.ToString();

                string FirstTwoNumbers = myOidFinalString.Substring(0, myOidFinalString.IndexOf('.'));
                string RemainingString = myOidFinalString.Substring(myOidFinalString.IndexOf('.'));

                // The first number is split into value/40 and value%40. For example, 81 becomes
                // "2.1", so "81.5" reads as "2.1.5".
                int FirstTwoNumbersVal = int.Parse(myOidFinalString.Split('.')[0]);

                string FirstOfFirstTwo = (FirstTwoNumbersVal / 40) + "";
                string SecondOfFirstTwo = (FirstTwoNumbersVal % 40) + "";

                myOidString = FirstOfFirstTwo + "." + SecondOfFirstTwo + RemainingString;
            }
            catch (Exception)//We couldn't build the Oid string.
            {
                myOidString = "";
            }

            return myOidString;
        }

        public override string ToString()
        {
            // An empty OID string, including one caused by a failed device lookup, returns ""
            // before Devices is read again. Otherwise the OID string is built twice.
            if (GetFullOidString().Length == 0)
                return "";

            string myDeviceName = MyArcPlus.SnmpAsManager.Devices[DeviceAgent].Name;
            string myOidString = GetFullOidString();
            string myDataFormat = GetDataFormat();

            return myDeviceName + ": " + myOidString + " " + myDataFormat;
        }

        public string GetDataFormat()
        {
            try
            {
                switch (DataType)
                {
                    case SnmpCommandDataType.Integer:
                        return "Integer: " + DataArgument.ToString();
                    case SnmpCommandDataType.IpAddress:
                        // The int is passed to IPAddress as a long address value, so 0x0100007F
                        // reads as 127.0.0.1. A negative argument makes the constructor throw, and
                        // the catch returns "".
                        return "IP Address: " + new System.Net.IPAddress(DataArgument).ToString();
                    case SnmpCommandDataType.Counter:
                        return "Counter: " + DataArgument.ToString();
                    case SnmpCommandDataType.String:
                        // The null-conditional keeps a null string entry from throwing, which
                        // leaves just "String: ".
                        return "String: " + MyArcPlus.SnmpAsManager.Strings[DataArgument]?.ToString();
                    case SnmpCommandDataType.MeterChannel:
                        // Channel arguments are zero-based but shown one-based, so 0 reads as
                        // "Meter Channel 1".
                        return "Meter Channel " + (DataArgument + 1).ToString();
                    case SnmpCommandDataType.StatusChannel:
                        return "Status Channel " + (DataArgument + 1).ToString();
                    case SnmpCommandDataType.Unsigned:
                        return "Unsigned: " + DataArgument.ToString();
                    default:
                        return "Unknown Data Type: " + DataType.ToString();

                }
            }
            catch (Exception)
            {
                // Any exception raised while formatting, for example from the string table lookup,
                // yields empty text.
                return "";
            }
            
        }
        #endregion
    }
}
