using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>ModemVersionString</c>
    /// </summary>
    public class ModemVersionString : Packet
    {
        /// <summary>
        /// The maximum size of the string.
        /// </summary>
        public const int MaxStringSize = 244;

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemVersionString"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public ModemVersionString(byte[] buffer)
            : base(buffer)
        {
            // The whole payload is read as the string, with DataSize as its length.
            Version = GscString.GetString(Payload, 0, DataSize);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ModemVersionString"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="version">The version.</param>
        public ModemVersionString(PacketAddress address, string version)
            : base(PacketType.ModemVersionString, address)
        {
            // A null version is stored as empty so that GetBytes can read its Length.
            if (version == null)
            {
                version = "";
            }
            Version = version;
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), Version);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            // Longer versions are cut to 244 characters, and the property itself is changed.
            if (Version.Length > MaxStringSize)
            {
                Version = Version.Substring(0, MaxStringSize);
            }
            // The size is the character count, which assumes GscString writes one byte per
            // character.
            SetDataSize(Version.Length);
            if (!string.IsNullOrEmpty(Version))
            {
                GscString.CopyToArray(Version, Payload, 0);
            }
            return base.GetBytes();
        }
    }
}
