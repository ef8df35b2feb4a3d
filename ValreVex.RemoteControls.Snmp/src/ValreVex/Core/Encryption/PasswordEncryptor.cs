/*
 * Converts a password to and from Base64 text with DES, using the same fixed key and IV in both
 * methods so that DecryptPassword reverses EncryptPassword. Encryption writes UTF-8 bytes through
 * a CryptoStream into memory and Base64-encodes the padded output, and decryption runs the same
 * steps backwards. Any failure is rethrown as PasswordEncryptionException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.Encryption
{
    static class PasswordEncryptor
    {
        /// <summary>
        /// The cipher pads to 8-byte blocks, so an empty password yields 8 bytes, which is 12
        /// Base64 characters, and an 8-character ASCII password yields 16 bytes, which is 24
        /// characters. A null password fails in GetBytes and is wrapped.
        /// </summary>
        public static string EncryptPassword(string password)
        {
            try
            {
                using (var encoder = new DESCryptoServiceProvider())
                {
                    var source = Encoding.UTF8.GetBytes(password);
                    var key = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
                    var iv = new byte[] { 1, 40, 32, 27, 19, 105, 221, 193 };

                    using (var destinationStream = new MemoryStream())
                    {
                        using (var transform = new CryptoStream(destinationStream, encoder.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                        {
                            transform.Write(source, 0, source.Length);
                            // Without this flush the final padded block would be missing from the
                            // memory stream when ToArray is read.
                            transform.FlushFinalBlock();
                            return Convert.ToBase64String(destinationStream.ToArray());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new PasswordEncryptionException("Unable to encrypt password", ex);
            }
        }

        /// <summary>
        /// Null or empty input returns "" without decrypting; text that isn't valid Base64 or has
        /// bad padding throws, and the error is wrapped.
        /// </summary>
        public static string DecryptPassword(string password)
        {
            if (password == null || password.Length == 0) return "";

            try
            {
                using (var encoder = new DESCryptoServiceProvider())
                {
                    var source = Convert.FromBase64String(password);
                    var key = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
                    var iv = new byte[] { 1, 40, 32, 27, 19, 105, 221, 193 };

                    using (var destinationStream = new MemoryStream())
                    {
                        using (var transform = new CryptoStream(destinationStream, encoder.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                        {
                            transform.Write(source, 0, source.Length);
                            transform.FlushFinalBlock();
                            return Encoding.UTF8.GetString(destinationStream.ToArray());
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
