using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ValreVex.Core.KeyGenerator
{
    /// <summary>
    /// Key layout, 8 bytes: bytes 0-3 hold the seed XORed with the product code, and bytes 4-7 hold
    /// the first 4 bytes of the SHA-1 hash of the unmodified seed. Both halves go through
    /// BitConverter, so byte order follows the machine.
    /// </summary>
    internal static class LicenseKey
    {
        // Licence Keys are 8 bytes long.  The first 4 bytes are the seed. The second 4 bytes
        // are proprietary business information that proves to us that the key was provided
        // from us.

        // NOTE: The These have to be 'Internal' in order to be used in the
        // KeyGenerator app.  The security flaw here is potentian given the length and
        // types of keys, brute-forcing the key is feasable.  To prevent that, each
        // application hould check the seed in a mathematically optimal way. (check every 1000th seed or
        // something).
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
            Archer = 11000
        }

        // Random number generator for seeds.
        private static readonly Random s_random = new Random();

        // Digits and letters, with letters easily confused with digits removed.
        private static readonly string[] s_chars = new[]
        {
            "0", "1", "2", "3", "4",
            "5", "6", "7", "8", "9",
            "A", "B", "C", "E", "F",
            "G", "H", "J", "K", "L",
            "M", "N", "P", "R", "S",
            "T", "U", "V", "W", "X",
            "Y", "Z"
        };

        // Length of the cd key byte structure. (seed + proprietary business byte) 4 + 4
        private const int KeyLength = 8;

        // Length of the string representation of the key. Two of them per byte - 16.
        private const int KeyStringLength = 16;

        // Length of the seed portion of the key. 4
        private const int SeedLength = 4;

        // Length of the proprietary business portion of the key. 4
        private const int HashLength = 4;

        // Keep a cache of mapped CD Keys to Byte arrays so we don't have to do the parsing 
        // over and over again.
        private static readonly Dictionary<string, byte[]> s_keyCache = new Dictionary<string, byte[]>();
        private static readonly object s_keyCacheLock = new object();

        /// <summary>
        /// Generate a CD Key string given the seed and CDKey secret
        /// </summary>
        public static string CreateKey(ProductCode product)
        {
            // Random.Next yields 0 to int.MaxValue - 1, so seeds from this overload are never
            // negative.
            return CreateKey(product, s_random.Next());
        }

        /// <summary>
        /// Generate a CD Key string given the seed and CDKey secret
        /// </summary>
        public static string CreateKey(ProductCode product, int seed)
        {
            using (var hash = new SHA1CryptoServiceProvider())
            {
                var bytes = BitConverter.GetBytes(seed);
                var secret = hash.ComputeHash(bytes);
                // The XOR comes after hashing. The hash covers the original seed, and the stored
                // seed gives it back only when XORed with the same product code. Example: seed
                // 5000 for product 1000 is stored as 5000 ^ 1000 = 4192.
                seed ^= (int) product;
                bytes = BitConverter.GetBytes(seed);
                var cdKey = new byte[8];
                Buffer.BlockCopy(bytes, 0, cdKey, 0, 4);
                Buffer.BlockCopy(secret, 0, cdKey, 4, 4);
                return GetKeyString(cdKey);
            }
        }

        /// <summary>
        /// Check a CD Key string
        /// </summary>
        public static bool CheckKey(ProductCode product, string key)
        {
            return IsValid(product, key);
        }

        /// <summary>
        /// Check a CD Key string
        /// </summary>
        public static bool CheckKey(ProductCode product, string key, int seed)
        {
            // The seed comparison runs only after IsValid passes, so GetOriginalSeed always sees a
            // 16-character key here.
            return IsValid(product, key) && (GetOriginalSeed(product, key) == seed);
        }

        /// <summary>
        /// Creates an activation code given a CD-Key and Machine ID.
        /// </summary>
        public static string CreateActivationCode(string key, string installID)
        {
            return GetKeyString(GetActivationHash(key, installID));
        }

        /// <summary>
        /// Validate an activation code given a CD-Key and Machine ID.
        /// </summary>
        public static bool CheckActivationCode(string activationCode, string cdKey, string installID)
        {
            var codeHash = GetKeyArray(activationCode);
            var cdKeyHash = GetActivationHash(cdKey, installID);
            var valid = true;

            // The activation code parses to 8 bytes like a key, and the comparison stops at the
            // first differing byte.
            if (codeHash.Length == cdKeyHash.Length)
            {
                for (var i = 0; i < codeHash.Length; i++)
                {
                    if (codeHash[i] != cdKeyHash[i])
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

        // Implementation object to generate activation code from the CD Key and Machine ID.
        private static byte[] GetActivationHash(string key, string installID)
        {
            using (var md5 = MD5.Create())
            {
                var installAndKey = Encoding.ASCII.GetBytes(key + installID);

                // Each byte is chained with the one before, so every byte depends on all earlier
                // ones. Example: ASCII "AB" (0x41, 0x42) becomes 0x41, 0x03.
                for (var i = 1; i < installAndKey.Length; i++)
                {
                    installAndKey[i] ^= installAndKey[i - 1];
                }

                var hashed = md5.ComputeHash(installAndKey);
                var cdKey = new byte[8];
                // Only the first 8 of MD5's 16 bytes are kept, so the result renders through
                // GetKeyString like a key.
                Buffer.BlockCopy(hashed, 0, cdKey, 0, 8);
                return cdKey;
            }
        }


        // Checks to see if the CD Key is valid
        //
        // There should be sanity checks to make sure the CD Key is properly formed in a future version
        // of this code.
        private static bool IsValid(ProductCode product, string key)
        {
            if (key == null)
            {
                return false;
            }

            var valid = false;
            try
            {
                // Dashes are optional: the grouped form and the same 16 characters without dashes
                // parse alike.
                key = key.Replace("-", "");
                if (key.Length == KeyStringLength)
                {
                    var fullKey = GetKeyArray(key);
                    // This XOR undoes the one applied in CreateKey. A key made for another product
                    // yields a different seed, and so, barring a 32-bit collision, a hash that
                    // does not match bytes 4-7.
                    var hashKey = BitConverter.GetBytes(BitConverter.ToInt32(fullKey, 0) ^ (int) product);
                    using (var hasher = new SHA1CryptoServiceProvider())
                    {
                        var hash = hasher.ComputeHash(hashKey);
                        var keyHash = BitConverter.ToInt32(fullKey, SeedLength);
                        var dataHash = BitConverter.ToInt32(hash, 0);
                        valid = keyHash == dataHash;
                    }
                }
            }
            catch (ArgumentException)
            {
            }

            return valid;
        }

        // Get the original seed value for the CD Key given the CDKey secret
        private static int GetOriginalSeed(ProductCode product, string key)
        {
            key = key.Replace("-", "");
            if (key.Length != KeyStringLength)
            {
                return 0;
            }

            var value = GetKeyArray(key.Replace("-", ""));
            return BitConverter.ToInt32(value, 0) ^ (int) product;
        }

        // Translate the key bytes into a CD Key string
        public static string GetKeyString(byte[] key)
        {
            // Any length other than 8 gives an empty string rather than an exception.
            if (key.Length != KeyLength)
            {
                return "";
            }

            var builder = new StringBuilder();

            for (var i = 0; i < KeyLength; i++)
            {
                // A dash goes before bytes 2, 4 and 6, giving four groups of four characters.
                if ((i > 0) && ((i % 2) == 0))
                {
                    builder.Append("-");
                }

                // The low nibble is written first, then the high nibble, and GetKeyArray reads
                // them back in the same order.
                var b1 = (byte) (key[i] & 0x0F);
                var b2 = (byte) (key[i] >> 4);

                builder.Append(GetChar(b1));
                builder.Append(GetChar(b2));
            }

            return builder.ToString();
        }

        // Translate the CD Key string into key bytes
        public static byte[] GetKeyArray(string key)
        {
            lock (s_keyCacheLock)
            {
                // A cached array is handed to every caller asking for the same key, so callers
                // must not modify it.
                if (key != null && s_keyCache.ContainsKey(key))
                {
                    return s_keyCache[key];
                }
            }

            var ret = new byte[KeyLength];
            // Null is treated as empty. Strings that are not 16 characters long after stripping
            // dashes leave the array as allocated, and that result is cached too.
            key = (key ?? "").Replace("-", "").ToUpper();
            if (key.Length == KeyStringLength)
            {
                for (var i = 0; i < KeyLength; i++)
                {
                    var b1 = GetByte(key.Substring(i*2, 1));
                    var b2 = GetByte(key.Substring(i*2 + 1, 1));
                    ret[i] = (byte) (b1 + (b2 << 4));
                }
            }

            // The lock is not held while parsing, so two threads may parse the same key. The
            // second check keeps Add from throwing on a duplicate.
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
            var c = "";

            // Each 4-bit value has two spellings, s_chars[b] or s_chars[b + 16], picked at random,
            // so the same bytes give different strings. Example: 5 becomes "5" or "N".
            if ((s_random.Next() % 2) == 0)
            {
                b += KeyStringLength;
            }

            if ((b >= 0) && (b < s_chars.Length))
            {
                c = s_chars[b];
            }

            return c;
        }

        private static byte GetByte(string c)
        {
            byte ret = 0;

            for (var i = 0; i < s_chars.Length; i++)
            {
                if (s_chars[i] == c)
                {
                    ret = (byte) i;
                    break;
                }
            }

            // Masking to 4 bits folds both spellings back to one value: "N" is index 21, and 21 &
            // 0x0F = 5. Characters not in s_chars, such as 'D', 'I', 'O' and 'Q', read as 0.
            ret = (byte) (ret & 0x0F);
            return ret;
        }
    }
}
