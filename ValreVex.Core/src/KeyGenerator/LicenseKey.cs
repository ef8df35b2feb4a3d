using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace ValreVex.Core.KeyGenerator {
    /// <summary>
    /// An 8-byte key holds seed XOR product in bytes 0-3 and the first 4 bytes of SHA-1(seed) in
    /// bytes 4-7. It is shown as 16 characters in groups of four.
    /// </summary>
    public static class LicenseKey {
        public enum ProductCode {
            Invalid                     = 0,
            CustomViewComponents        = 1000,
            ArcPlusSdk                  = 2000,
            AutoPilotPlus               = 3000,
            WatchbandServer             = 4000,
            Arc16                       = 5000,
            Gsc                         = 6000,
            ArcPlusVersion3             = 7000,
            ArcSolo                     = 8000,
            SnmpAsManager               = 9000,
            ArcPlusCaptures             = 10000,
            Archer                      = 11000,
            SnmpAsAgent                 = 12000,
            ArcSoloTemperatureSensors   = 15000
        }

        /// <summary>
        /// The key bytes encode to two characters each, so KeyStringLength is twice KeyLength.
        /// </summary>
        private const int KeyLength = 8;
        private const int KeyStringLength = 16;
        private const int SeedLength = 4;
        private const int HashLength = 4;
        private static Random s_random = new Random();

        // Utilized by GetKeyString
        private static readonly string[] s_chars = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
                                                                  "A", "B", "C", "E", "F", "G", "H", "J", "K", "L", "M",
                                                                  "N", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        private static Dictionary<string,byte[]> s_keyCache = new Dictionary<string,byte[]>();
        private static object s_keyCacheLock = new object();

        /// <summary>
        /// Creates a random key for the given product code
        /// </summary>
        /// <param name="product">The product code to create a key for</param>
        /// <returns>A random key for the given product code</returns>
        public static string CreateKey(ProductCode product) {
            // The default seed is never negative, because Random.Next returns values from zero up
            // to int.MaxValue.
            return CreateKey(product, s_random.Next());
        }


        public static ProductCode GetProduct(int seed, string key) {
            // Enum.GetValues returns the codes in ascending value order, so Invalid is tried first
            // and the first match wins.
            foreach(ProductCode code in Enum.GetValues(typeof(ProductCode))) {
                if(CheckKey(code, key, seed)) return code;
            }

            return ProductCode.Invalid;
        }

        /// <summary>
        /// Creates a unique key based on the given product code and seed
        /// </summary>
        /// <param name="product">The product code to create a key for</param>
        /// <param name="seed">The seed to use for uniqueness</param>
        /// <returns>A unique key for the given product code and seed</returns>
        public static string CreateKey(ProductCode product, int seed) {
            using (SHA1CryptoServiceProvider cryptoService = new SHA1CryptoServiceProvider()) {
                byte[] seedBytes = BitConverter.GetBytes(seed);
                byte[] hashBytes = cryptoService.ComputeHash(seedBytes);

                // XORing with the product means a key's seed bytes decode correctly only under the
                // same product.
                seed ^= (int)product;
                seedBytes = BitConverter.GetBytes(seed);

                byte[] keyBytes = new byte[KeyLength];
                Buffer.BlockCopy(seedBytes, 0, keyBytes, 0, SeedLength);
                Buffer.BlockCopy(hashBytes, 0, keyBytes, SeedLength, HashLength);

                return GetKeyString(keyBytes);
            }
        }

        /// <summary>
        /// Determines if a given key is valid for the given product code
        /// </summary>
        /// <param name="product">The product code to use</param>
        /// <param name="key">The key to check</param>
        /// <returns>Returns true if the key is valid, otherwise returns false.</returns>
        public static bool CheckKey(ProductCode product, string key) {
            return IsValid(product, key);
        }

        /// <summary>
        /// Used to check if a key is valid for a specific seed
        /// </summary>
        /// <param name="product">The product code to use</param>
        /// <param name="key">The key to check</param>
        /// <param name="seed">The seed to check for the given key</param>
        /// <returns>Returns true if the key is valid for the given product and seed, otherwise returns false</returns>
        public static bool CheckKey(ProductCode product, string key, int seed) {
            key = key.Trim();
            return IsValid(product, key) && GetOriginalSeed(product, key) == seed;
        }

        private static bool IsValid(ProductCode product, string key) {
            if(key == null) return false;

            bool valid = false;
            try {
                key = key.Replace("-", "");
                if(key.Length == KeyStringLength) {
                    byte[] keyBytes = GetKeyArray(key);

                    // Undoes the product XOR to recover the seed. The hash of that seed must equal
                    // bytes 4-7.
                    int seedInt = BitConverter.ToInt32(keyBytes, 0) ^ (int)product;
                    byte[] seedBytes = BitConverter.GetBytes(seedInt);

                    using (SHA1CryptoServiceProvider cryptoService = new SHA1CryptoServiceProvider()) {
                        byte[] hashBytes = cryptoService.ComputeHash(seedBytes);

                        int hashInt = BitConverter.ToInt32(keyBytes, 4);
                        int hashCheckInt = BitConverter.ToInt32(hashBytes, 0);
                        valid = hashInt == hashCheckInt;
                    }
                }
            } catch (ArgumentException) { }

            return valid;
        }

        private static int GetOriginalSeed(ProductCode product, string key) {
            key = key.Replace("-","");

            // A malformed length gives 0 instead of throwing.
            if(key.Length != KeyStringLength) return 0;

            byte[] keyBytes = LicenseKey.GetKeyArray(key.Replace("-",""));
            return BitConverter.ToInt32(keyBytes, 0) ^ (int)product;
        }

        /// <summary>
        /// Translates the raw data into its character representation
        /// </summary>
        /// <param name="key">The byte array that you want as a string</param>
        /// <returns>String representation of the key</returns>
        public static string GetKeyString(byte[] key) {
            // Any array that is not exactly 8 bytes gives an empty string.
            if(key.Length != KeyLength) return "";

            StringBuilder keyString = new StringBuilder();
            for (int i = 0; i < KeyLength; i++) {
                // A dash goes before every even byte index, giving XXXX-XXXX-XXXX-XXXX (19
                // characters).
                if(i > 0 && (i%2 == 0)) keyString.Append("-");

                // The low nibble is written first, so 0x3A becomes "A" or "U" for the low nibble,
                // then "3" or "L" for the high nibble.
                byte val1 = (byte)(key[i] & (byte)0x0F);
                byte val2 = (byte)(key[i] >> 4);
                keyString.Append(LicenseKey.GetChar(val1));
                keyString.Append(LicenseKey.GetChar(val2));
            }

            return keyString.ToString();
        }

        /// <summary>
        /// Converts a string key into its raw data format
        /// </summary>
        /// <param name="key">The string representation of the key you want as raw data</param>
        /// <returns>The raw data for the given string key</returns>
        public static byte[] GetKeyArray(string key) {
            lock (s_keyCacheLock) {
                // Results are cached for the life of the process, and the same array instance is
                // returned to every caller.
                if (s_keyCache.ContainsKey(key)) return s_keyCache[key];
            }

            byte[] keyBytes = new byte[KeyLength];
            // Case and dashes are ignored. A wrong length leaves the array all zeros.
            key = (key??"").Replace("-","").ToUpper();
            if(key.Length == KeyStringLength) {
                for(int i = 0; i < KeyLength; i++) {
                    byte val1 = GetByte(key.Substring(i*2,1));
                    byte val2 = GetByte(key.Substring((i*2)+1,1));
                    // Rebuilds the byte low nibble first, matching GetKeyString.
                    keyBytes[i] = (byte)(val1 | (val2<<4));
                }
            }

            lock (s_keyCacheLock) {
                if(!s_keyCache.ContainsKey(key)) s_keyCache.Add(key,keyBytes);
            }

            return keyBytes;
        }

        /// <summary>
        /// Retrieves a valid character to display whose value is represented by the byte
        /// </summary>
        /// <param name="b">The byte to get a character for</param>
        /// <returns>A valid character for the given byte</returns>
        private static string GetChar(byte b) {
            string c = "";
            
            // A coin flip picks index b or b+16. Both decode to the same nibble, so the same bytes
            // can produce different key strings.
            if(s_random.Next()%2 == 0) {
                b += KeyStringLength;
            }

            if(b >= 0 && (b < s_chars.Length)) {
                c = s_chars[b];
            }
            return c;
        }

        /// <summary>
        /// Gets the byte value for a given string
        /// </summary>
        /// <param name="c">The string character to get a byte for</param>
        /// <returns>The byte value for a given string</returns>
        private static byte GetByte(string c) {
            byte b = 0;
            for(int i = 0; i < s_chars.Length; i++) {
                if(s_chars[i] == c) {
                    b = (byte)i;
                    break;
                }
            }
            // Masking folds indices 16-31 back onto 0-15.
            b = (byte)(b & ((byte)0x0F));
            return b;
        }
    }
}
