/*
 * Wraps one API token slot of a unit. Index picks the slot and doubles as the PID channel, so each
 * property reads or writes that slot's parameter through the unit's ArcData. The PidProperty
 * attributes give each value's byte length and the minimum firmware version it needs. ApiMetric
 * decodes the usage counters stored for the slot.
 */
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class ApiSettings : ArcPlusSettings
    {
        public const string MinimumVersionForApi = "5.0.19.0";
        public const int MaxApiTokens = 10;
        public const int ApiTokenLen = 16;

        public ushort Index { get; private set; }

        /// <summary>
        /// ArcData[parameter, this] addresses data by this channel, so settings objects with
        /// different Index values read and write separate tokens.
        /// </summary>
        public override ushort PidChannelNumber { get { return Index; } }

        public ApiSettings(ArcPlusUnit myArcPlus, ushort i)
            : base(myArcPlus)
        {
            Index = i;
        }

        /// <summary>
        /// The token occupies ApiTokenLen bytes, which is 16.
        /// </summary>
        [PidProperty(PidParameter.ApiToken,
                         ApiTokenLen, MinimumVersionForApi)]
        [RequiredPidProperty]
        public string Token
        {
            get { return ArcData[PidParameter.ApiToken, this].ToString(); }
            set { ArcData[PidParameter.ApiToken, this].SetData(value); }
        }

        [PidProperty(PidParameter.ApiPermission,
                         1, MinimumVersionForApi)]
        [RequiredPidProperty]
        public byte Permission
        {
            get { return ArcData[PidParameter.ApiPermission, this].ToByte(); }
            set { ArcData[PidParameter.ApiPermission, this].SetData(value); }
        }

        [PidProperty(PidParameter.ApiMetric,
                         80, MinimumVersionForApi)]
        [RequiredPidProperty]
        public ApiMetric Metrics
        {
            get
            {
                // A new ApiMetric is decoded on every read, so each read is a snapshot of the data
                // held at that moment. The property has no setter.
                return new ApiMetric(ArcData[PidParameter.ApiMetric, this].Data);
            }
        }

        [PidProperty(PidParameter.ApiDescription,
                         32, MinimumVersionForApi)]
        [RequiredPidProperty]
        public string Description
        {
            get { return ArcData[PidParameter.ApiDescription, this].ToString(); }
            set { ArcData[PidParameter.ApiDescription, this].SetData(value); }
        }

        [PidProperty(PidParameter.ApiEnabled,
                        1, MinimumVersionForApi)]
        [RequiredPidProperty]
        public bool Enabled
        {
            get { return ArcData[PidParameter.ApiEnabled, this].ToBool(); }
            set { ArcData[PidParameter.ApiEnabled, this].SetData(value); }
        }

        public override string ToString()
        {
            // Falls back to an empty string, so a missing token never shows as null.
            return Token ?? string.Empty;
        }

        public static string GetPermissionString(byte permissionByte)
        {
            // Any nonzero byte counts as Operator, not only 1; only 0 gives Observer.
            if (permissionByte != 0)
            {
                return "Operator";
            }
            return "Observer";
        }
    }

    /// <summary>
    /// Holds thirteen counters for one API token, decoded from the bytes of the metric parameter.
    /// </summary>
    public class ApiMetric
    {
        /// <summary>
        /// Get Meter
        /// </summary>
        public uint GetMeter { get; private set; }

        /// <summary>
        /// Get Status
        /// </summary>
        public uint GetStatus{ get; private set; }

        /// <summary>
        /// Get Command
        /// </summary>
        public uint GetCommand{ get; private set; }

        /// <summary>
        /// Get a Macro
        /// </summary>
        public uint GetMacro{ get; private set; }

        /// <summary>
        /// Set a Meter
        /// </summary>
        public uint SetMeter{ get; private set; }

        /// <summary>
        /// Change a Status
        /// </summary>
        public uint SetStatus{ get; private set; }

        /// <summary>
        /// Send a command
        /// </summary>
        public uint SetCommand{ get; private set; }

        /// <summary>
        /// Start a macro
        /// </summary>
        public uint SetMacro{ get; private set; }

        /// <summary>
        /// Invalid Action
        /// </summary>
        public uint InvalidAction{ get; private set; }

        /// <summary>
        /// Invalid Format Message
        /// </summary>
        public uint InvalidFormat{ get; private set; }

        /// <summary>
        /// Missing Parameter
        /// </summary>
        public uint MissingParameter{ get; private set; }

        /// <summary>
        /// Insufficient permissions
        /// </summary>
        public uint InsufficientPermissions { get; private set; }

        /// <summary>
        /// Invalid Parameter
        /// </summary>
        public uint InvalidParameter { get; private set; }

        /// <summary>
        /// Reads 13 big-endian 32-bit values at offsets 0 to 48 in steps of 4. That uses the first
        /// 52 of the 80 bytes declared for the parameter, and the remaining bytes are not read. For
        /// example, bytes 00 00 01 02 at offset 0 give GetMeter = 258.
        /// </summary>
        public ApiMetric(byte[] data)
        {
            GetMeter                = BigEndianConverter.ToUInt32(data, 0);
            GetStatus               = BigEndianConverter.ToUInt32(data, 4);
            GetCommand              = BigEndianConverter.ToUInt32(data, 8);
            GetMacro                = BigEndianConverter.ToUInt32(data, 12);
            SetMeter                = BigEndianConverter.ToUInt32(data, 16); 
            SetStatus               = BigEndianConverter.ToUInt32(data, 20);
            SetCommand              = BigEndianConverter.ToUInt32(data, 24);
            SetMacro                = BigEndianConverter.ToUInt32(data, 28);
            InvalidAction           = BigEndianConverter.ToUInt32(data, 32);
            InvalidFormat           = BigEndianConverter.ToUInt32(data, 36);
            MissingParameter        = BigEndianConverter.ToUInt32(data, 40);
            InsufficientPermissions = BigEndianConverter.ToUInt32(data, 44);
            InvalidParameter        = BigEndianConverter.ToUInt32(data, 48);
        }
    }
}
