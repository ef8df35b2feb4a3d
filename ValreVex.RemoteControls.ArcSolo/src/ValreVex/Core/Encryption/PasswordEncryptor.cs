/*
 * Turns passwords into a storable text form and back. The password's UTF-8 bytes are encrypted
 * with DES, using key and IV bytes fixed in code, and returned as Base64; decryption reverses each
 * step. Both methods wrap any failure in PasswordEncryptionException, with the cause as inner
 * exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.Encryption
{
    public static class PasswordEncryptor
	{
		public static string EncryptPassword(string password)
		{
			try
			{
				byte[] rgbKey = Encoding.ASCII.GetBytes("KEY-HERE");
				byte[] rgbIV = Encoding.ASCII.GetBytes("IV--HERE");

				using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
				{
					byte[] bytesToEncrypt = Encoding.UTF8.GetBytes(password);

					using (MemoryStream memoryStream = new MemoryStream())
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
						{
							cryptoStream.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
							// FlushFinalBlock writes the padded last 8-byte block, so the stream
							// must be flushed before it is read. A 5-byte password gives 8 bytes
							// and 12 Base64 characters; an 8-byte password gives 16 bytes.
							cryptoStream.FlushFinalBlock();
							return Convert.ToBase64String(memoryStream.ToArray());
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
				// Null or empty input returns "" without decrypting. EncryptPassword has no such
				// check: null throws there and is wrapped, while "" encrypts to one padding block.
				if ((password == null) || (password.Length == 0))
					return "";

				byte[] rgbKey = Encoding.ASCII.GetBytes("KEY-HERE");
				byte[] rgbIV = Encoding.ASCII.GetBytes("IV--HERE");
				// Text that is not valid Base64 throws here and is wrapped as a decrypt failure.
				byte[] decryptPassWord = Convert.FromBase64String(password);

				using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
						{
							cryptoStream.Write(decryptPassWord, 0, decryptPassWord.Length);
							cryptoStream.FlushFinalBlock();

							return Encoding.UTF8.GetString(memoryStream.ToArray());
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
