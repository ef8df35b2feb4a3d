using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>LicenseReport</c>
    /// </summary>
    public class LicenseReport : SetLicense
    {
        /// <summary>
        /// The version legnth
        /// </summary>
        public const int VersionLegnth = 8;


        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseReport"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public LicenseReport(byte[] buffer)
            : base(buffer)
        {
            // The version is the eight bytes that follow the six bytes handled by the base class.
            Version = Encoding.UTF8.GetString(Payload, 6, VersionLegnth);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseReport"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="version">The version.</param>
        public LicenseReport(PacketAddress address, string serialNumber, string version)
            : base(address, serialNumber)
        {
            // The base class sets its own packet type, so it is replaced here.
            PacketType = PacketType.LicenseReport;
            Version = version;
        }


        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Invalid serial number length</exception>
        public override byte[] GetBytes()
        {
            // The payload is sized first so that the version can be copied in after the base part.
            SetDataSize(6 + VersionLegnth);
            // Only the character count is checked, so a version with multi-byte UTF-8 characters
            // would encode to more than eight bytes and overflow the payload.
            if (string.IsNullOrEmpty(Version) || Version.Length != VersionLegnth)
            {
                throw new InvalidOperationException("Invalid serial number length");
            }
            Encoding.UTF8.GetBytes(Version).CopyTo(Payload, 6);
            return SetPayload();
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [License: {1} Adapter ver: {2}]",
                base.ToString(), SerialNumber, Version);
        }
    }
}
