/*
 * Converts one user record to and from its fixed instrument layout and back: a 32-byte name field,
 * then 9 password bytes, then one security level byte, always in that order.
 */
using System;
using System.Text;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Represents a username authorized to connect to a GSC03.
	/// </summary>
    public class GscUser : SetFileSubitem
    {
        public const int UserCount = 32;
        public const int UserNameLength = 32;
        /// <summary>
        /// 32 + 9 + 1 = 42 bytes; the reading constructor and GetBytes both depend on this exact
        /// field order.
        /// </summary>
        public const int GscUserSize = UserNameLength + 9 + 1;

        public string UserName { get; set; }
        public byte[] EncryptedPassword { get; set; }
        public SecurityLevel SecurityLevel { get; set; }

        public GscUser(byte[] buffer, int index) :
            this(buffer, ref index)
        {

        }

        /// <summary>
        /// The ref index moves forward by 42, so a caller can read UserCount records back to back
        /// from one buffer.
        /// </summary>
        public GscUser(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            UserName = GscString.GetString(buffer, ref index, UserNameLength);
            EncryptedPassword = new byte[9];
            System.Buffer.BlockCopy(buffer, index, EncryptedPassword, 0, 9);
            index += 9;
            SecurityLevel = (SecurityLevel)buffer[index++];
        }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[GscUserSize];
            int index = 0;

            GscString.CopyToArray(UserName, buffer, index);
            // Index moves by the full field width, not by the name's length, so the password
            // always starts at offset 32.
            index += UserNameLength;
            Buffer.BlockCopy(EncryptedPassword, 0, buffer, index, 9);
            index += 9;
            buffer[index++] = (byte)this.SecurityLevel;

            return buffer;
        }
    }
}
