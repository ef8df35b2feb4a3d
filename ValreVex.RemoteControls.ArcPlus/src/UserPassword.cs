using System;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Converts user passwords between strings, fixed-length byte arrays and their XOR-keyed form.
    /// </summary>
    internal static class UserPassword
    {
        private static readonly byte[] s_key = new byte[] { 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="version">The ArcSite version.</param>
        public static string EncryptPassword(string password, System.Version version)
        {
            // Length follows the firmware: 8 characters before ArcSite.Version3 and 32 from it on.
            return EncryptPassword(password, User.GetMaxPasswordLength(version));
        }

        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="length">The length of the encrypted password.</param>
        public static string EncryptPassword(string password, int length)
        {
            // The output always has exactly length chars. For example, "abc" with length 8 becomes
            // abc plus five NULs before keying.
            if (password.Length > length)
            {
                password = password.Substring(0, length);
            }
            else
            {
                password = password.PadRight(length, '\0');
            }
            var result = new StringBuilder();
            for (int i = 0; i < password.Length; i++)
            {
                // Each char is XORed with key byte i mod 4. Applying the step twice restores the
                // input, so DecryptPassword uses the same step.
                result.Append((char)(password[i] ^ s_key[i % 4]));
            }
            return result.ToString();
        }
        /// <summary>
        /// Decrypts the password.
        /// </summary>
        /// <param name="encryptedPassword">The encrypted password.</param>
        public static string DecryptPassword(string encryptedPassword)
        {
            var result = new StringBuilder();
            if (encryptedPassword == null)
            {
                encryptedPassword = "";
            }
            for (int i = 0; i < encryptedPassword.Length; i++)
            {
                result.Append((char)(encryptedPassword[i] ^ s_key[i % 4]));
            }
            return result.ToString();
        }
        /// <summary>
        /// Resizes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="length">The length.</param>
        public static byte[] Resize(byte[] data, int length)
        {
            // Re-fits stored bytes to a new length by removing the key, padding or cutting, then
            // keying again.
            return ToArray(EncryptPassword(DecryptPassword(FromArray(data)), length), length);
        }
        /// <summary>
        /// Converts the byte array to a string.
        /// </summary>
        /// <param name="data">The data.</param>
        public static string FromArray(byte[] data)
        {
            StringBuilder s = new StringBuilder(data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte becomes one char from 0 to 255, and ToArray reverses this.
                s.Append((char)data[i]);
            }
            return s.ToString();
        }
        public static byte[] ToArray(string password, System.Version version)
        {
            return ToArray(password, User.GetMaxPasswordLength(version));
        }
        /// <summary>
        /// Converts the string to a byte array.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="length">The length.</param>
        public static byte[] ToArray(string password, int length)
        {
            if (password == null)
            {
                password = "";
            }
            if (password.Length > length)
            {
                password = password.Substring(0, length);
            }
            var b = new byte[length];
            for (int i = 0; i < password.Length; i++)
            {
                // Keeps only the low byte of each char, and the rest of b stays zero. For example,
                // "ab" with length 8 leaves six zero bytes.
                b[i] = (byte)password[i];
            }
            return b;
        }
    }
}
