/*
 * Builds and checks 8-byte product license keys written as four dash-separated groups of four
 * characters. The first four bytes hold the seed XORed with the product code, and the last four
 * hold the start of the SHA-1 hash of the unmixed seed. Checking undoes the XOR with the claimed
 * product and recomputes the hash. Text and bytes convert through a 32-character alphabet in which
 * each nibble can be written as either of two characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.KeyGenerator
{
    public static class LicenseKey
    {
        private static System.Random s_random = new Random();

        /// <summary>
        /// This table has 32 entries, and entries n and n+16 encode the same nibble, so both '0'
        /// and 'H' decode to 0. D, I, O and Q are absent, and any character that is not listed
        /// decodes as 0.
        /// </summary>
        private static string[] s_chars = new string[] {"0", "1", "2", "3", "4", "5", "6", "7",
                                               "8", "9", "A", "B", "C", //skip D 
                                               "E", "F", "G", "H",      //skip I
                                               "J", "K", "L", "M", "N", //skip O
                                               "P",      "R", "S", "T", "U", //skip Q
                                               "V", "W", "X", "Y", "Z"};
        private const int KeyLength = 8;
        private const int KeyStringLength = 16;
        private const int SeedLength = 4;
        private const int HashLength = 4;

        /// <summary>
        /// Each value is XORed into the stored seed, so renumbering a product makes the keys
        /// already issued for it fail.
        /// </summary>
        public enum ProductCode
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
            SnmpAsAgent = 12000,
            ArcSoloTemperatureSensors = 15000
        }

        public static string CreateKey(ProductCode product)
        {
            return CreateKey(product, s_random.Next());
        }

        /// <summary>
        /// Tries every product code with CheckKey. Because the seed must equal the key's first four
        /// bytes XOR the product, at most one code can pass. Invalid, which is 0, is tried first,
        /// and a key made for it returns Invalid, the same result as no match.
        /// </summary>
        public static ProductCode GetProduct(int seed, string key)
        {
            ProductCode[] products = (ProductCode[])Enum.GetValues(typeof(ProductCode));

            foreach (ProductCode product in products)
            {
                if (CheckKey(product, key, seed))
                {
                    return product;
                }
            }

            return LicenseKey.ProductCode.Invalid;
        }

        /// <summary>
        /// The hash is taken from the seed before mixing, while the stored word is the mixed one.
        /// Example on a little-endian machine: Archer (0x2AF8) with seed 5 stores 0x2AFD as FD 2A
        /// 00 00, and writing each low nibble before its high nibble makes the first group EGA2,
        /// XZUK or another mix of the two halves.
        /// </summary>
        public static string CreateKey(ProductCode product, int seed)
        {
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                byte[] seedByte = BitConverter.GetBytes(seed);
                byte[] hashByte = sha1.ComputeHash(seedByte);
                seed = seed ^ (int)product;
                seedByte = BitConverter.GetBytes(seed);
                byte[] keyByte = new byte[KeyLength];
                Buffer.BlockCopy(seedByte, 0, keyByte, 0, SeedLength);
                Buffer.BlockCopy(hashByte, 0, keyByte, SeedLength, HashLength);
                return GetKeyString(keyByte);
            }
        }
        
        /// <summary>
        /// Checks only that the hash matches the embedded seed, whatever that seed is; unlike the
        /// seeded overload, it does not trim the key.
        /// </summary>
        public static bool CheckKey(ProductCode product, string key)
        {
            return IsValid(product, key);
        }

        public static bool CheckKey(ProductCode product, string key, int seed)
        {
            key = key.Trim();
            return IsValid(product, key)
                && GetOriginalSeed(product, key) == seed;
        }

        /// <summary>
        /// Recovers the seed by XORing the first four bytes with the product, hashes it as
        /// CreateKey did, and compares the first four hash bytes with key bytes four to seven.
        /// Lowercase is accepted because GetKeyArray upper-cases the key, and any length other than
        /// 16 after removing dashes fails.
        /// </summary>
        private static bool IsValid(ProductCode product, string key)
        {
            if (key == null)
            {
                return false;
            }

            bool retval = false;

            try
            {

                key = key.Replace("-", "");
                if (key.Length != KeyStringLength)
                {
                    return false;
                }

                byte[] keyByte = GetKeyArray(key);
                byte[] seedByte = BitConverter.GetBytes(BitConverter.ToInt32(keyByte, 0) ^ (int)product);

                using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
                {
                    byte[] hashByte = sha1.ComputeHash(seedByte);
                    int keyHash = BitConverter.ToInt32(keyByte, SeedLength);
                    int calculatedHash = BitConverter.ToInt32(hashByte, 0);
                    retval = (keyHash == calculatedHash);
                }
            }
            catch (ArgumentException)
            {
            }

            return retval;
        }

        private static int GetOriginalSeed(ProductCode product, string key)
        {
            key = key.Replace("-", "");
            if (key.Length != KeyStringLength)
            {
                return 0;
            }

            return BitConverter.ToInt32(GetKeyArray(key.Replace("-", "")), 0) ^ (int)product;
        }

        /// <summary>
        /// Writes each byte's low nibble before its high nibble and puts a dash before bytes 2, 4
        /// and 6, giving 19 characters. GetChar picks a half at random, so one byte array yields
        /// different strings on different calls; compare keys by their bytes, not their text.
        /// </summary>
        public static string GetKeyString(byte[] key)
        {
            if (key.Length != KeyLength)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < KeyLength; ++i)
            {
                if (i > 0 && i % 2 == 0)
                {
                    sb.Append("-");
                }
                byte highByte = (byte)(key[i] & 0x0f);
                byte lowByte = (byte)(key[i] >> 4);  //needs to be a byte to shift correctly

                sb.Append(GetChar(highByte));
                sb.Append(GetChar(lowByte));
            }

            return sb.ToString();
        }

        private static Dictionary<string, byte[]> s_keyCache = new Dictionary<string, byte[]>();
        private static object s_keyCacheLock = new object();

        /// <summary>
        /// Inverse of GetKeyString, in which the first character of each pair is the low nibble.
        /// Results are cached, and the same array instance goes to every caller, so callers must
        /// not modify it.
        /// </summary>
        public static byte[] GetKeyArray(string key)
        {
            lock (s_keyCacheLock)
            {
                if (s_keyCache.ContainsKey(key))
                {
                    return s_keyCache[key];
                }
            }

            byte[] retval = new byte[KeyLength];

            key = (key ?? "").Replace("-", "").ToUpper();
            if (key.Length == KeyStringLength)
            {
                for (int i = 0; i < KeyLength; i++)
                {
                    byte lowByte = GetByte(key.Substring(i * 2, 1));
                    byte highByte = GetByte(key.Substring((i * 2) + 1, 1));
                    retval[i] = (byte)(lowByte + (highByte << 4));
                }
            }

            lock (s_keyCacheLock)
            {
                if (!s_keyCache.ContainsKey(key))
                {
                    s_keyCache.Add(key, retval);
                }
            } 
            
            return retval;
        }


        /// <summary>
        /// Adds 16 half the time to use the upper half; callers pass a nibble, so the index stays
        /// within 0 to 31.
        /// </summary>
        private static string GetChar(byte b)
        {
            string retval = "";

            //randomly use the upper half of the character set;
            //both halves decode to the same value
            if (s_random.Next() % 2 == 0)
            {
                b += 16;
            } //end if

            if (b >= 0 && b < s_chars.Length)
            {
                retval = s_chars[b];
            }

            return retval;
        }

        private static byte GetByte(string c)
        {
            byte b = 0;
            for (int i = 0; i < s_chars.Length; i++)
            {
                if (s_chars[i] == c)
                {
                    b = (byte)i;
                    break;
                }
            }
            //characters from either half of the set map to
            //the same value, so only keep the lower four bits
            b &= 0x0f;
            return b;
        }
    }
}
