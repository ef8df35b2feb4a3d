/*
 * Creates and checks product license keys and install-bound activation codes. CreateKey builds
 * eight bytes from a seed and its SHA-1 hash, and GetKeyString prints them as sixteen characters.
 * IsValid decodes through GetKeyArray and recomputes the hash to compare. Activation codes reuse
 * the same text encoding over eight bytes of an MD5 hash. Decoded arrays are cached in a
 * dictionary guarded by a lock.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace ValreVex.Core.KeyGenerator
{
	internal static class LicenseKey
	{
		//NOTE: The KeyLength is the length of the key in BYTES, not in CHARACTERS!!!
		private const int KeyLength = 8;
		/// <summary>
		/// Sixteen characters, two per key byte; GetChar also adds this value to a nibble to reach
		/// the table's upper half.
		/// </summary>
		private const int KeyStringLength = 16;
		/// <summary>
		/// Bytes 0-3 of a key hold the seed XORed with the product code, and bytes 4-7 hold the
		/// first four bytes of the seed's SHA-1 hash.
		/// </summary>
		private const int SeedLength = 4;
		private const int HashLength = 4;

		internal enum ProductCode
		{
			Invalid = 0,
			CustomViewComponents = 1000,
			ArcPlusSdk = 2000,
			AutoPilotPlus = 3000,
			WatchbandServer = 4000,
			Arc16 = 5000,
			Gsc = 6000,
			ArcPlusVersion3 = 7000,
			ArcSolo = 8000,
			SnmpAsManager = 9000,
			ArcPlusCaptures = 10000,
            Archer = 11000,
        }

		public static string CreateKey(ProductCode product)
		{
			// The shared Random gives a non-negative seed.
			return CreateKey(product, s_random.Next());
		}

		public static string CreateKey(ProductCode product, int seed)
		{
			using (SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider())
			{
				byte[] seedArray = BitConverter.GetBytes(seed);
				byte[] seedHash = provider.ComputeHash(seedArray);

				// The hash above is taken before this XOR, so IsValid can undo it: seed 5 for
				// product 3000 stores 3005, and 3005 ^ 3000 gives 5 back.
				seed ^= (int)product;

				seedArray = BitConverter.GetBytes(seed);

				byte[] key = new byte[8];
				Buffer.BlockCopy(seedArray, 0, key, 0, SeedLength);
				Buffer.BlockCopy(seedHash, 0, key, SeedLength, HashLength);

				string keyStr = GetKeyString(key);
				return keyStr;
			}
		}
		public static bool CheckKey(ProductCode product, string key)
		{
			return IsValid(product, key);
		}

		public static bool CheckKey(ProductCode product, string key, int seed)
		{
			// Also requires the seed decoded from the key to equal the given one.
			return IsValid(product, key) && GetOriginalSeed(product, key) == seed;
		}


		public static string CreateActivationCode(string key, string installID)
		{
			return GetKeyString(GetActivationHash(key, installID));
		}

		public static bool CheckActivationCode(string activationCode, string cdKey, string installID)
		{
			// Parsing ignores dashes and letter case.
			byte[] existing = GetKeyArray(activationCode);
			byte[] created = GetActivationHash(cdKey, installID);

			bool valid = true;
			if (existing.Length == created.Length)
			{
				for (int i = 0; i < existing.Length; i++)
				{
					if (existing[i] != created[i])
					{
						valid = false;
						break;
					}
				}
			}
			else
			{
				valid = false;
			}

			return valid;
		}

		private static byte[] GetActivationHash(string key, string installID)
		{
			//get a hash of the key + installID
             using (MD5 md5 = MD5.Create())
            {
                // The key text is hashed exactly as passed, dashes and character choice included,
                // so creating and checking need the same spelling.
                byte[] keyBytes = Encoding.ASCII.GetBytes(key + installID);
                // Each byte ends up as the XOR of itself and every earlier byte, because
                // keyBytes[i - 1] has already been rewritten.
                for (int i = 1; i < keyBytes.Length; i++)
                {
                    //add some simple obfuscation
                    keyBytes[i] = (byte)(keyBytes[i] ^ keyBytes[i - 1]);
                }
                byte[] fullHash = md5.ComputeHash(keyBytes);

                //transfer the hash to a byte array of the length we want (8)
                byte[] actHash = new byte[KeyLength];
                Buffer.BlockCopy(fullHash, 0, actHash, 0, KeyLength);

                return actHash;
            }
		}

		private static bool IsValid(ProductCode product, string key)
		{
			if (key == null)
			{
				return false;
			}

			bool valid = false;

			try
			{
                key = key.Replace("-", "");

                if (key.Length == KeyStringLength)
                {
                    //we need to check the seed.
                    byte[] keyArray = GetKeyArray(key);

                    // XORing the stored int with the product code recovers the seed, so checking
                    // against another product hashes a different seed.
                    byte[] seedArray = BitConverter.GetBytes(BitConverter.ToInt32(keyArray, 0) ^ (int)product);

                    using (SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider())
                    {
                        byte[] seedHash = provider.ComputeHash(seedArray);

                        int keyHash = BitConverter.ToInt32(keyArray, SeedLength);
                        int hashCheck = BitConverter.ToInt32(seedHash, 0);

                        // Only the first four of SHA-1's twenty bytes are compared.
                        valid = keyHash == hashCheck;
                    }
                }
			}
			catch (ArgumentException) { }

			return valid;
		}


		private static int GetOriginalSeed(ProductCode product, string key)
		{
			key = key.Replace("-","");

			//check the passed key first
			if (key.Length != KeyStringLength)
			{
				// A key of the wrong length yields seed 0.
				return 0;
			}

			byte[] keyArray = GetKeyArray(key.Replace("-", ""));
			return BitConverter.ToInt32(keyArray, 0) ^ (int)product;
		}

		private static Random s_random = new Random();


		private static string[] s_chars = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};

		public static string GetKeyString(byte[] key)
		{
			if (key.Length != KeyLength)
			{
				return "";
			}
			
			StringBuilder ret = new StringBuilder();

			for (int i = 0; i < KeyLength; i++)
			{
				// A dash goes before bytes 2, 4 and 6, giving four groups of four characters.
				if ((i > 0) && (i % 2 == 0))
				{
					ret.Append("-");
				}
				// The low nibble is printed first, matching b1 + (b2 << 4) in GetKeyArray; for
				// example 0xA7 gives nibbles 7 and 10, printed as "7A", "7U", "RA" or "RU".
				byte b = (byte)(key[i] & 15);	//& 00001111
				byte b2 = (byte)(key[i] >> 4);

				ret.Append(GetChar(b));
				ret.Append(GetChar(b2));
			}
			
			return (ret.ToString());
		}

		private static string GetChar(byte b)
		{
			string ret = "";

			// Picking either half at random gives one key many spellings; GetByte masks the offset
			// off again.
			if ((s_random.Next() % 2) == 0)
			{
				b +=  KeyStringLength;
			}

			if ((b >= 0) && (b < s_chars.Length))
			{
				ret = s_chars[b];
			}

			return ret;
		}
		private static Dictionary<string, byte[]> s_keyCache = new Dictionary<string, byte[]>();
		private static object s_keyCacheLock = new object();

		public static byte[] GetKeyArray(string key)
		{
			lock (s_keyCacheLock)
			{
				if (key != null && s_keyCache.ContainsKey(key))
				{
					// Cached arrays go to every caller, so callers must not modify them.
					return s_keyCache[key];
				}
			}

			byte[] ret = new byte[KeyLength];
			key = (key ??  "").Replace("-", "").ToUpper(); 
			
			if (key.Length == KeyStringLength)
			{
				for (int i = 0; i < KeyLength; i++)
				{
					byte b1 = GetByte(key.Substring(i * 2, 1));
					byte b2 = GetByte(key.Substring(i * 2 + 1, 1));
					ret[i] = (byte)(b1 +  (b2 << 4));
				}
			}

			lock (s_keyCacheLock)
			{
				if (!s_keyCache.ContainsKey(key))
				{
					s_keyCache.Add(key, ret);
				}
			}

			return ret;
		}

		private static byte GetByte(string c)
		{
			// A character missing from the table decodes as 0.
			byte ret = 0;

			for (int i = 0; i< s_chars.Length; i++)
			{
				if (s_chars[i] == c)
				{
					ret = (byte)i;
					break;
				}
			}

			ret = (byte)(ret & 15);	//unset the control bit
			
			return ret;
		}
	}
}
