using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace ValreVex.Core.Encryption
{
	/// <summary>
	/// Encapsulates the process of encrypting and decrypting passwords.
	/// </summary>
	internal static class PasswordEncryptor
	{
		/// <summary>
		/// Encrypts a password.
		/// </summary>
		/// <param name="password">The password to encrypt.</param>
		/// <returns>The encrypted password.</returns>
		/// <exception cref="PasswordEncryptionException">
		/// Thrown when an unexpected error occurs while encrypting the password.
		/// </exception>
		public static string EncryptPassword( string password )
		{
			try
			{
				using ( DESCryptoServiceProvider des = new DESCryptoServiceProvider() )
				{
					// A null password makes GetBytes throw; the exception surfaces as a
					// PasswordEncryptionException. An empty password still yields one padded
					// block, so the result is never empty.
					byte[] stringBytes = Encoding.UTF8.GetBytes( password );

					// The key and IV must stay identical to those in DecryptPassword, or
					// previously stored passwords can no longer be decrypted.
					byte[] key = new byte[]
						{0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88};
					byte[] iv = new byte[]
						{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

					using ( MemoryStream ms = new MemoryStream() )
					{
						using ( CryptoStream cs = new CryptoStream( ms, des.CreateEncryptor( key, iv ), CryptoStreamMode.Write ) )
						{
							cs.Write( stringBytes, 0, stringBytes.Length );
							// FlushFinalBlock must run before ms.ToArray(), or the last padded
							// block is missing from the output. DES works in 8-byte blocks with
							// padding, so a 5-byte password gives 8 bytes (12 Base64 characters)
							// and an 8-byte password gives 16 bytes (24 characters).
							cs.FlushFinalBlock();
							return Convert.ToBase64String(ms.ToArray());
						}
					}
				}
			}
			catch ( Exception ex )
			{
				throw new PasswordEncryptionException( "Unable to encrypt password", ex );
			}
		}

		/// <summary>
		/// Decrypts an encrypted password.
		/// </summary>
		/// <param name="password">The password to decrypt.</param>
		/// <returns>The decrypted password.</returns>
		/// <exception cref="PasswordEncryptionException">
		/// Thrown when an unexpected error occurs while decrypting the password.
		/// </exception>
		public static string DecryptPassword( string password )
		{
			try
			{
				// Null and empty input both decrypt to "", which EncryptPassword never produces.
				if ( password == null || password.Length == 0 )
				{
					return "";
				}

				using ( DESCryptoServiceProvider des = new DESCryptoServiceProvider() )
				{
					// Malformed Base64 or bad padding both throw here or at FlushFinalBlock and
					// are rethrown as PasswordEncryptionException.
					byte[] stringBytes = Convert.FromBase64String(password);

					byte[] key = new byte[]
						{0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88};
					byte[] iv = new byte[]
						{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

					using ( MemoryStream ms = new MemoryStream() )
					{
						using ( CryptoStream cs = new CryptoStream( ms, des.CreateDecryptor( key, iv ), CryptoStreamMode.Write ) )
						{
							cs.Write( stringBytes, 0, stringBytes.Length );
							cs.FlushFinalBlock();
							return Encoding.UTF8.GetString(ms.ToArray());
						}
					}
				}
			}
			catch ( Exception ex )
			{
				throw new PasswordEncryptionException( "Unable to decrypt password", ex );
			}
		}
	}
}
