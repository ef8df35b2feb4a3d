/*
 * Guards configuration with an optional password, stored as a salted PBKDF2 hash in a user file
 * whose existence alone turns the password on. SetPassword writes "salt:hash" with a fresh 16-byte
 * salt, or deletes the file for an empty password. CheckPassword reads the file back, reuses the
 * stored salt and compares the whole recomputed string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.AutoPilot
{
	internal class ConfigSecurity
	{
		private ConfigSecurity()
		{
		}

		public static void SetPassword(string password)
		{
			string fileName = FileName;

			if (!String.IsNullOrEmpty(password))
			{
				string hash = GetPasswordHash(password, CreateSalt());

				File.WriteAllText(fileName, hash);
			}
			else
			{
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}
			}
		}

		public static bool PasswordEnabled
		{
			get
			{
				return File.Exists(FileName);
			}
		}

		protected static string FileName
		{
			get
			{
				return Framework.APPaths.UserFiles[Framework.AutoPilotUserFile.ConfigurePasswordFile];
			}
		}

		public static bool CheckPassword(string guess)
		{
			string pass = ReadPasswordHash();

			int separator = pass.IndexOf(':');
			// A missing or unreadable file yields an empty string, which has no separator and so
			// never matches.
			if (separator < 0)
			{
				return false;
			}

			byte[] salt;
			try
			{
				salt = Convert.FromBase64String(pass.Substring(0, separator));
			}
			catch (FormatException)
			{
				return false;
			}

			// Rfc2898DeriveBytes rejects salts shorter than 8 bytes, so such a file fails the
			// check instead of throwing.
			if (salt.Length < 8)
			{
				return false;
			}

			string hash = GetPasswordHash(guess, salt);

			return pass.Equals(hash);
		}

		protected static string ReadPasswordHash()
		{
			string hash = "";

			string fileName = FileName;

			if (File.Exists(fileName))
			{
				try
				{
					hash = File.ReadAllText(fileName);
				}
				catch (IOException)
				{ }
			}

			return hash;
		}

		protected static string GetPasswordHash(string password, byte[] salt)
		{
			using (var hashProvider = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password ?? ""), salt, 10000))
			{
				return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hashProvider.GetBytes(32));
			}
		}

		private static byte[] CreateSalt()
		{
			byte[] salt = new byte[16];

			using (var random = new RNGCryptoServiceProvider())
			{
				random.GetBytes(salt);
			}

			return salt;
		}
	}
}
