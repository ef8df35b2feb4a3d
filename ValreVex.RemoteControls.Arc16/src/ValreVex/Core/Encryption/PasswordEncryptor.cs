/*
 * Converts a password to and from a Base64 string, using DES with a key and IV defined inline and
 * UTF-8 for the text. The encrypt and decrypt methods repeat the same key and IV bytes, and
 * changing one without the other makes stored values unreadable. Any failure is rethrown as
 * PasswordEncryptionException with the original as inner exception.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.Encryption
{
    internal static class PasswordEncryptor
    {
        /// <summary>
        /// A null password makes UTF8.GetBytes throw, and the exception is wrapped. An empty
        /// password still yields one padded 8-byte block, which becomes a 12-character Base64
        /// string.
        /// </summary>
        public static string EncryptPassword(string password)
        {
            try
            {
                using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
                {
                    byte[] source = Encoding.UTF8.GetBytes(password);
                    byte[] keyBytes = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
                    byte[] ivBytes = { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memStream, cryptoProvider.CreateEncryptor(keyBytes, ivBytes), CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(source, 0, source.Length);
                            // Writes the padded final block; without it the memory stream would be
                            // missing the last block.
                            cryptoStream.FlushFinalBlock();

                            // The array is read before the streams are disposed, while the buffer
                            // is still complete.
                            return System.Convert.ToBase64String(memStream.ToArray());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new PasswordEncryptionException("Unable to encrypt password", ex);
            }
        }


        /// <summary>
        /// Null or empty input returns an empty string without decrypting. Input that is not valid
        /// Base64 or has bad padding throws, and the exception is wrapped.
        /// </summary>
        public static string DecryptPassword(string password)
        {
            try
            {
                if (password == null || password.Length == 0)
                {
                    return "";
                }

                using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
                {
                    byte[] source = System.Convert.FromBase64String(password);
                    // Must match the encryption key and IV byte for byte.
                    byte[] keyBytes = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
                    byte[] ivBytes = { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memStream, cryptoProvider.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(source, 0, source.Length);
                            cryptoStream.FlushFinalBlock();

                            return Encoding.UTF8.GetString(memStream.ToArray());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new PasswordEncryptionException("Unable to decrypt password", ex);
            }
        }
    }
}
