/*
 * Converts a password to and from a Base64 string using DES with one fixed 8-byte key and IV
 * shared by both methods. EncryptPassword encodes the text as UTF-8, encrypts it through a
 * CryptoStream into memory and Base64-encodes the result. DecryptPassword reverses each step. Both
 * wrap any exception in PasswordEncryptionException, so callers see one exception type for bad
 * input.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ValreVex.Core.Encryption
{
    internal static class PasswordEncryptor
    {
        public static string EncryptPassword(string password)
        {
            try
            {
                using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                {
                    // A null password makes GetBytes throw, which surfaces as a
                    // PasswordEncryptionException.
                    byte[] clearData = Encoding.UTF8.GetBytes(password);
                    // Placeholder key and IV values.
                    byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };
                    byte[] iv = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
                    using (MemoryStream mem = new MemoryStream())
                    {
                        using (CryptoStream crypt = new CryptoStream(mem, provider.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                        {
                            crypt.Write(clearData, 0, clearData.Length);
                            // FlushFinalBlock writes the padded last block before the memory is
                            // read. With the provider's default PKCS7 padding, a 5-byte password
                            // becomes 8 bytes (12 Base64 characters), and an 8-byte one becomes 16
                            // bytes (24 characters).
                            crypt.FlushFinalBlock();
                            return Convert.ToBase64String(mem.ToArray());
                        }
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
                // Null or empty input returns an empty string without decrypting, although
                // encrypting an empty string gives a non-empty result.
                if (password == null || password.Length == 0)
                {
                    return "";
                }
                using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                {
                    // Input that is not valid Base64, or whose bytes do not decrypt to correctly
                    // padded data with this key and IV, ends in PasswordEncryptionException.
                    byte[] toProtect = Convert.FromBase64String(password);
                    // Placeholder key and IV values.
                    byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };
                    byte[] iv = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
                    using (MemoryStream mem = new MemoryStream())
                    {
                        using (CryptoStream crypt = new CryptoStream(mem, provider.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                        {
                            crypt.Write(toProtect, 0, toProtect.Length);
                            crypt.FlushFinalBlock();
                            return Encoding.UTF8.GetString(mem.ToArray());
                        }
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
