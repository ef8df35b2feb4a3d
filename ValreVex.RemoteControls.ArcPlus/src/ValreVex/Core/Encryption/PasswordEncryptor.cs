/*
 * Turns a password into a Base64 string by encrypting its UTF-8 bytes with DES, and turns such a
 * string back into the password. Both methods build the same fixed key and IV, and these must stay
 * identical or stored values stop decrypting. Any failure is rethrown as
 * PasswordEncryptionException with the original as inner exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.Encryption
{
    /// <summary>
    /// Encrypts passwords using DES encryption.
    /// </summary>
    static class PasswordEncryptor
    {
        public static string EncryptPassword(string password)
        {
            try
            {
                using (var provider = new DESCryptoServiceProvider())
                {
                    // A null password makes GetBytes throw, and that surfaces as
                    // PasswordEncryptionException.
                    byte[] ret = Encoding.UTF8.GetBytes(password);
                    byte[] Key = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
                    byte[] IV = new byte[] { 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98 };
                    using (var ms = new MemoryStream())
                    using (var encStream = new CryptoStream(ms, provider.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                    {
                        encStream.Write(ret, 0, ret.Length);
                        // FlushFinalBlock writes the final padded block before ms is read. With
                        // the provider's default PKCS7 padding, a 5-byte password becomes 8 bytes,
                        // or 12 Base64 characters. An empty password becomes one full 8-byte pad
                        // block.
                        encStream.FlushFinalBlock();
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new PasswordEncryptionException("Unable to encrypt password", ex);
            }
        }

        public static string DecryptPassword(string password)
        {
            try
            {
                // Null or empty input returns an empty string without calling DES, so an empty
                // stored value decrypts to an empty password.
                if (password == null || password.Length == 0)
                {
                    return string.Empty;
                }
                using (var provider = new DESCryptoServiceProvider())
                {
                    // Input that is not valid Base64, or not a whole number of 8-byte blocks,
                    // fails here or at FlushFinalBlock and is wrapped like any other error.
                    byte[] inp = Convert.FromBase64String(password);
                    byte[] Key = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
                    byte[] IV = new byte[] { 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98 };
                    using (var ms = new MemoryStream())
                    using (var cStream = new CryptoStream(ms, provider.CreateDecryptor(Key, IV), CryptoStreamMode.Write))
                    {
                        cStream.Write(inp, 0, inp.Length);
                        cStream.FlushFinalBlock();
                        return Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new PasswordEncryptionException("Unable to decrypt password", ex);
            }
        }
    }
}
