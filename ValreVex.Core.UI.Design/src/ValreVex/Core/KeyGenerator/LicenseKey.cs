/*
 * Creates and checks 16-character keys that tie a 32-bit seed to a product code. A key is 8 bytes:
 * the seed XORed with the product code, then the first 4 bytes of the SHA-1 hash of the unaltered
 * seed. GetKeyString writes each byte as two characters and adds dashes, and GetKeyArray reverses
 * that. IsValid XORs the product back out of the first 4 bytes and recomputes the hash to compare,
 * and GetOriginalSeed recovers the seed the same way. GetProduct tries each product code in turn
 * against a key and seed. Decoded keys are kept in a static dictionary behind a lock.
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
        /// <summary>
        /// Supplies random seeds for CreateKey and the random choice between the two characters
        /// each nibble can be written as.
        /// </summary>
        static Random s_random = new Random();
        /// <summary>
        /// 8 bytes are SeedLength plus HashLength. At two characters per byte this gives
        /// KeyStringLength 16, not counting dashes.
        /// </summary>
        const int KeyLength = 8;
        const int KeyStringLength = 16;
        const int SeedLength = 4;
        const int HashLength = 4;
        /// <summary>
        /// 32 entries: a nibble n is written as the entry at index n or at index n + 16.
        /// </summary>
        static string[] s_chars = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        /// <summary>
        /// License key product codes.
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

        /// <summary>
        /// Creates a new key for the specified product, with a random seed.
        /// </summary>
        public static string CreateKey(ProductCode product)
        {
            // Random.Next returns only non-negative values, so keys made here always carry a seed
            // from 0 to int.MaxValue - 1.
            return CreateKey(product, s_random.Next());
        }

        /// <summary>
        /// Gets the product code for a key matching the specified seed.
        /// </summary>
        public static ProductCode GetProduct(int seed, string key)
        {
            // Codes are tried in ascending value order, and the first code whose check passes is
            // returned.
            foreach (ProductCode code in Enum.GetValues(typeof(ProductCode)))
            {
                if (CheckKey(code, key, seed))
                {
                    return code;
                }
            }

            return ProductCode.Invalid;
        }

        /// <summary>
        /// Creates a new key for the specified product and seed.
        /// </summary>
        public static string CreateKey(ProductCode product, int seed)
        {
            using (SHA1CryptoServiceProvider cryptoService = new SHA1CryptoServiceProvider())
            {
                // Create the components
                byte[] seedBytes = BitConverter.GetBytes(seed);
                byte[] hash = cryptoService.ComputeHash(seedBytes);

                // The hash was taken from the unaltered seed before this XOR. Example: seed 5 with
                // code 1000 shares no set bits, so the stored value is 1005.
                seed = seed ^ (int)product;
                seedBytes = BitConverter.GetBytes(seed);

                // Assemble the key
                byte[] key = new byte[8];
                // Seed
                Buffer.BlockCopy(seedBytes, 0, key, 0, SeedLength);
                // Hash
                Buffer.BlockCopy(hash, 0, key, SeedLength, HashLength);

                // Each call can return a different string for the same bytes, because GetChar
                // picks characters at random.
                return GetKeyString(key);
            }
        }

        /// <summary>
        /// Checks a key string for a particular product.
        /// </summary>
        public static bool CheckKey(ProductCode product, string key)
        {
            return IsValid(product, key);
        }

        /// <summary>
        /// Checks a key string for a particular product and seed.
        /// </summary>
        public static bool CheckKey(ProductCode product, string key, int seed)
        {
            // Surrounding whitespace is removed here. Dashes are removed later, in IsValid.
            key = key.Trim();
            // The hash check alone passes for any well-formed key of this product. Comparing the
            // recovered seed then ties the key to one given seed.
            return IsValid(product, key) && GetOriginalSeed(product, key) == seed;
        }

        private static bool IsValid(ProductCode product, string key)
        {
            if (key == null)
            {
                return false;
            }

            bool ret = false;

            try
            {
                // Dashes are removed wherever they appear, so the length check counts only the key
                // characters.
                key = key.Replace("-", "");

                if (key.Length == KeyStringLength)
                {
                    // Get the key
                    byte[] keyBytes = GetKeyArray(key);

                    // Get the seed
                    byte[] seedBytes = BitConverter.GetBytes(BitConverter.ToInt32(keyBytes, 0) ^ (int)product);

                    using (SHA1CryptoServiceProvider cryptoService = new SHA1CryptoServiceProvider())
                    {
                        // Get the hash for the hashed (false) seed
                        byte[] hash = cryptoService.ComputeHash(seedBytes);

                        // 4 bytes after the seed-1, are the hash - 8 bytes total
                        int originalHash = BitConverter.ToInt32(keyBytes, SeedLength);
                        // Only the first 4 hash bytes are compared, read as one int in the same
                        // byte order used when the key was made.
                        int compHash = BitConverter.ToInt32(hash, 0);

                        // Compare the hash from the key and the generated hash
                        ret = (originalHash == compHash);
                    }
                }
            }
            catch (ArgumentException)
            {
                // Bad key string - do nothing
            }
            return ret;
        }

        private static int GetOriginalSeed(ProductCode product, string key)
        {
            key = key.Replace("-", "");

            // A wrong length gives seed 0. Through CheckKey this is reached only after IsValid has
            // passed.
            if (key.Length != KeyStringLength)
            {
                return 0;
            }

            // The first 4 bytes == the obfuscated seed
            int seed = BitConverter.ToInt32(GetKeyArray(key.Replace("-", "")), 0);

            // Get the original seed
            seed = seed ^ (int)product;

            return seed;
        }

        /// <summary>
        /// Converts a key from a byte array to a string.
        /// </summary>
        public static string GetKeyString(byte[] key)
        {
            // An array of any length other than 8 gives an empty string.
            if (key.Length != KeyLength)
            {
                return "";
            }

            StringBuilder ret = new StringBuilder();
            for (int i = 0; i < KeyLength; i++)
            {
                // A dash goes before bytes 2, 4 and 6, which gives four groups of four characters.
                if (i > 0 && i % 2 == 0)
                {
                    ret.Append("-");
                }
                byte nibble1, nibble2;
                // The low nibble is written first. Example: byte 0x3A writes nibble 10 and then
                // nibble 3.
                nibble1 = (byte)(key[i] & 0xf); // Get the first nibble
                nibble2 = (byte)(key[i] >> 4); // Get the second nibble

                ret.Append(GetChar(nibble1));
                ret.Append(GetChar(nibble2));
            }
            return ret.ToString();
        }

        public static byte[] GetKeyArray(string key)
        {
            // The lookup uses the key exactly as passed in, but entries are stored under the
            // trimmed, uppercased form, so only callers that pass that form get a cache hit.
            lock (s_keyCacheLock)
            {
                if (s_keyCache.ContainsKey(key))
                {
                    return s_keyCache[key];
                }
            }

            byte[] ret = new byte[KeyLength];

            // A null key is treated as empty. Uppercasing lets lowercase input decode the same
            // way.
            key = (key ?? "").Replace("-", "").ToUpper();
            if (key.Length == KeyStringLength)
            {
                for (int i = 0; i < KeyLength; i++)
                {
                    byte nibble1 = GetByte(key.Substring(i * 2, 1));
                    byte nibble2 = GetByte(key.Substring(i * 2 + 1, 1));

                    // The first character is the low nibble. Example: nibbles 10 and 3 give 10 +
                    // (3 << 4) = 58, which is 0x3A, the byte GetKeyString started from.
                    ret[i] = (byte)(nibble1 + (nibble2 << 4));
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

        private static string GetChar(byte b)
        {
            string ret = "";
            // About half the time the nibble moves to the upper half of the table, so one byte has
            // four possible spellings. GetByte undoes this by masking.
            if (s_random.Next() % 2 == 0)
            {
                b += 16;
            }
            // b is at most 15 + 16 = 31, so for nibble input the index is always inside the
            // 32-entry table.
            if (b >= 0 && b < s_chars.Length)
            {
                ret = s_chars[b];
            }
            return ret;
        }

        private static byte GetByte(string c)
        {
            byte ret = 0;
            // A character not in the table leaves ret at 0, so it decodes as nibble 0 instead of
            // failing.
            for (int i = 0; i < s_chars.Length; i++)
            {
                if (s_chars[i] == c)
                {
                    ret = (byte)i;
                    break;
                }
            }
            // Masking maps indexes 16 to 31 onto 0 to 15, so both spellings of a nibble decode to
            // the same value.
            ret = (byte)(ret & 0xf);
            return ret;
        }

        private static Dictionary<string, byte[]> s_keyCache = new Dictionary<string, byte[]>();
        private static object s_keyCacheLock = new object();
    }
}
