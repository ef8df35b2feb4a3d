/*
 * Converts a password string to Base64 text with DES and back again, using the same fixed key and
 * IV in both methods so each output feeds the other. Text passes through UTF-8 on both sides. Any
 * failure is rethrown as PasswordEncryptionException with the original as the inner exception, and
 * decrypting null or empty input gives an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.Encryption
{
    /// <summary>
    /// Encrypts passwords using static keys
    /// </summary>
    internal static class PasswordEncryptor
    {
        #region Public Methods and Operators

        /// <summary>
        /// DES pads to whole 8-byte blocks, so an empty password still gives 12 Base64 characters,
        /// and a 10-byte one gives 16 bytes, or 24 characters. A null password throws inside the
        /// try and surfaces as PasswordEncryptionException.
        /// </summary>
        public static string EncryptPassword(string password)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    byte[] clearText = Encoding.UTF8.GetBytes(password);
                    // These bytes must match those in DecryptPassword exactly, or passwords that
                    // are already stored can no longer be decrypted.
                    byte[] Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                    byte[] IV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
                    using (MemoryStream mem = new MemoryStream())
                    {
                        using (CryptoStream crypt = new CryptoStream(mem, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                        {
                            crypt.Write(clearText, 0, clearText.Length);
                            crypt.FlushFinalBlock();
                            string encryptedPassword = Convert.ToBase64String(mem.ToArray());

                            return encryptedPassword;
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
                // Null and empty both return empty without touching DES.
                if (password == null)
                {
                    return "";
                }
                else if (password.Length == 0)
                {
                    return "";
                }

                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    // Text that is not valid Base64, or that has bad padding after decryption,
                    // throws and is rewrapped below.
                    byte[] cipherText = Convert.FromBase64String(password);
                    byte[] Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                    byte[] IV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
                    using (MemoryStream mem = new MemoryStream())
                    {
                        using (CryptoStream crypt = new CryptoStream(mem, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write))
                        {
                            crypt.Write(cipherText, 0, cipherText.Length);
                            crypt.FlushFinalBlock();
                            string decodedPassword = Encoding.UTF8.GetString(mem.ToArray());
                            return decodedPassword;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new PasswordEncryptionException("Unable to decrypt password", ex);
            }
        }
        #endregion
    }
}
