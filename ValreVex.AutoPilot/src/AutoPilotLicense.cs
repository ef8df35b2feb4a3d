/*
 * Represents a license whose key is the DES encryption of one 32-bit code packing the license type
 * and expiration date. The type-and-date overloads of CreateLicense build such a key through
 * CreateKey and GetDateCode; the key-and-company overload reverses it through ReadDateCode. A key
 * that does not decrypt to four bytes of valid code leaves the license Invalid with a MinValue
 * date. Because the DES key is derived from the upper-cased company name, a key reads back only
 * with the same company name, ignoring case.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using ValreVex.Core.KeyGenerator;

namespace ValreVex.AutoPilot
{
	internal sealed class AutoPilotLicense
	{
		public AutoPilotLicenseType LicenseType { get; private set; }
		public string CompanyName { get; private set; }
		public string LicenseKey { get; private set; }

		public DateTime ExpirationDate { get; private set; }
		public bool Expires
		{
			get
			{
				// MinValue and MaxValue both mean "never expires"; the two-argument type overload
				// of CreateLicense uses MaxValue.
				return ExpirationDate > DateTime.MinValue && ExpirationDate < DateTime.MaxValue;
			}
		}
		public bool Expired
		{
			get
			{
				// Compares dates only, so the license is still valid throughout its expiration
				// day.
				return Expires ? DateTime.Now.Date > ExpirationDate : false;
			}
		}
		/// <summary>
		/// Returns -1 when the license never expires, 0 when expired, else whole days from today.
		/// Ten days before the expiration date it gives 10; on the day itself it gives 0 while
		/// Expired is still false.
		/// </summary>
		public int DaysRemaining
		{
			get
			{
				if (!Expires)
				{
					return -1;
				}
				else if (Expired)
				{
					return 0;
				}
				else
				{
					return (int)(ExpirationDate.Subtract(DateTime.Now.Date).TotalDays);
				}
			}
		}

		/// <summary>
		/// These defaults are the invalid state kept whenever a key fails to decode.
		/// </summary>
		private AutoPilotLicense()
		{
			LicenseType = AutoPilotLicenseType.Invalid;
			ExpirationDate = DateTime.MinValue;
			CompanyName = "";
			LicenseKey = "";
		}

		public static AutoPilotLicense CreateLicense(string licenseKey, string companyName)
		{
			if (!string.IsNullOrEmpty(licenseKey))
			{
				// Upper-casing lets a key typed in lower case decode the same way as the key
				// string CreateKey produced.
				licenseKey = licenseKey.ToUpper();
			}
			AutoPilotLicense license = new AutoPilotLicense();
			license.LicenseKey = licenseKey;
			license.CompanyName = companyName;

			byte[] keyArray = ValreVex.Core.KeyGenerator.LicenseKey.GetKeyArray(licenseKey);
			byte[] decryptionKey = license.GetEncryptionKey();
			byte[] IV = new byte[8] { 0x01, 0x28, 0x20, 0x1B, 0x13, 0x69, 0xDD, 0xC1 };

			try
			{
				// With the default padding the four-byte code was padded to one 8-byte DES block
				// on encryption; decrypting strips that padding, so a good key yields exactly 4
				// bytes.
				using (DES des = new DESCryptoServiceProvider())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(decryptionKey, IV), CryptoStreamMode.Write))
						{
							cs.Write(keyArray, 0, keyArray.Length);
							cs.FlushFinalBlock();
							byte[] data = ms.ToArray();
							// Any other length leaves the license invalid without raising an
							// error.
							if (data.Length == 4)
							{
								license.ReadDateCode(BitConverter.ToInt32(data, 0));
							}
						}
					}
				}
			}
			catch (CryptographicException)
			{
				// may throw a cryptographic exception if the key does not match
			}
			// Returned whether or not decoding worked; callers must check LicenseType.
			return license;
		}

		public static AutoPilotLicense CreateLicense(AutoPilotLicenseType licenseType, string companyName)
		{
			return CreateLicense(licenseType, companyName, DateTime.MaxValue);
		}

		public static AutoPilotLicense CreateLicense(AutoPilotLicenseType licenseType, string companyName, DateTime expirationDate)
		{
			// The object initializer runs after the private constructor, overriding its invalid
			// defaults.
			AutoPilotLicense license = new AutoPilotLicense()
			{
				LicenseType = licenseType,
				CompanyName = companyName,
				ExpirationDate = expirationDate
			};
			license.CreateKey();
			return license;
		}

		private void CreateKey()
		{
			// Encrypts the four bytes of the packed code into one padded DES block, which
			// LicenseKey.GetKeyString turns into the key text.
			byte[] unencrypted = BitConverter.GetBytes(GetDateCode());
			byte[] encryptionKey = GetEncryptionKey();
			byte[] IV = new byte[8] { 0x01, 0x28, 0x20, 0x1B, 0x13, 0x69, 0xDD, 0xC1 };

			using (DES des = new DESCryptoServiceProvider())
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(encryptionKey, IV), CryptoStreamMode.Write))
					{
						cs.Write(unencrypted, 0, unencrypted.Length);
						cs.FlushFinalBlock();
						LicenseKey = ValreVex.Core.KeyGenerator.LicenseKey.GetKeyString(ms.ToArray());
					}
				}
			}
		}

		private int GetDateCode()
		{
			// Bits 0 to 4 hold the day, 5 to 8 the month, 9 to 22 the year and 24 up the type. For
			// month 3, day 15 the low bits are (3 << 5) + 15 = 111; year 9999 fits within the 14
			// bits.
			return (((int)LicenseType) << 24) + (ExpirationDate.Year << 9) + (ExpirationDate.Month << 5) + ExpirationDate.Day;
		}

		private void ReadDateCode(int code)
		{
			// Every field is range-checked before use, so a garbled decryption gives an invalid
			// license instead of an exception from the DateTime constructor.
			int type = code >> 24;
			int year = (code >> 9) & 0x3FFF;
			int month = (code >> 5) & 0xF;
			int day = code & 0x1F;
			if (Enum.IsDefined(typeof(AutoPilotLicenseType), type) &&
				year >= DateTime.MinValue.Year && year <= DateTime.MaxValue.Year &&
				month > 0 && month <= 12 &&
				day > 0 && day <= DateTime.DaysInMonth(year, month))
			{
				LicenseType = (AutoPilotLicenseType)type;
				ExpirationDate = new DateTime(year, month, day);
			}
			else
			{
				LicenseType = AutoPilotLicenseType.Invalid;
				ExpirationDate = DateTime.MinValue;
			}
		}

		/// <summary>
		/// Takes the first 8 bytes of the SHA-1 hash of the upper-cased company name plus a fixed
		/// suffix, 8 bytes being the DES key size; a null name is hashed as if it were empty.
		/// </summary>
		private byte[] GetEncryptionKey()
		{
			byte[] encryptionKey = new byte[8];
			string s = (CompanyName ?? "").ToUpper() + " AutoPilot License Key";
			Buffer.BlockCopy(System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(s)), 0, encryptionKey, 0, 8);
			return encryptionKey;
		}
	}
}
