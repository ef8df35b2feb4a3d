using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace ValreVex.Core
{
    /// <summary>
    /// Serial Number Encryptor
    /// </summary>
    public class LicenseWithExpiration
    {
        public const int Invalid = 0;
        public const int ArcadiaWeb = 13000;
        public const int NocConnection = 14000;

        public int ProductCode { get; private set; }

        public string SerialNumber { get; private set; }

        public DateTime Expiration { get; private set; }

        public bool RescueCodeFlag { get; private set; }

        /// <summary>
        /// 4-byte hash computed from productCode, serialNumber and expiration
        /// </summary>
        public byte[] Hash { get; private set; }

        public string AuthCode
        {
            get
            {
                string authCode = LicenseEncoder.Convert(this.Get());
                // Dashes are inserted from the end so earlier positions stay valid. The 20
                // characters of 10 bytes become five groups of four, XXXX-XXXX-XXXX-XXXX-XXXX.
                authCode = authCode.Insert(16, "-").Insert(12, "-").Insert(8, "-").Insert(4, "-");
                return authCode;
            }
        }

        /// <summary>
        /// Decodes a 10-byte code: bytes 0-2 hold the product code, bytes 3-5 the day count with
        /// the rescue flag, and bytes 6-9 the stored hash. Any other length returns early with Hash
        /// left null, so IsValid returns false.
        /// </summary>
        public LicenseWithExpiration(string serialNumber, byte[] authCode)
        {
            this.SerialNumber = serialNumber;

            if (authCode.Length != 10)
                return;

            byte[] serialNumberValue = this.ConvertToAuthCodeValue(this.SerialNumber);

            //////////////////////////////////////////////////////////////////////

            byte[] productCodeAuthCode = new byte[4];
            // Only three bytes are carried, so the fourth stays zero and product codes must fit in
            // 24 bits. The XOR below undoes the one applied in Get.
            Array.Copy(authCode, 0, productCodeAuthCode, 0, 3);

            //xor the value with the first three bytes of the serial number
            productCodeAuthCode[0] ^= serialNumberValue[0];
            productCodeAuthCode[1] ^= serialNumberValue[1];
            productCodeAuthCode[2] ^= serialNumberValue[2];

            this.ProductCode = BitConverter.ToInt32(productCodeAuthCode, 0);

            //////////////////////////////////////////////////////////////////////

            byte[] expAuthCode = new byte[4];
            Array.Copy(authCode, 3, expAuthCode, 0, 3);

            //xor the value with the first three bytes of the serial number
            expAuthCode[0] ^= serialNumberValue[0];
            expAuthCode[1] ^= serialNumberValue[1];
            expAuthCode[2] ^= serialNumberValue[2];

            // The top bit of byte 5 is the rescue flag, which leaves 23 bits for days since
            // 2000-01-01. The bit must be cleared before the day count is read.
            this.RescueCodeFlag = (expAuthCode[2] & 0x80) != 0;
            expAuthCode[2] &= 0x7F;

            try
            {
                // A day count beyond DateTime's range leaves Expiration at its default value.
                int expDayCount = BitConverter.ToInt32(expAuthCode, 0);
                this.Expiration = new DateTime(2000, 1, 1) + new TimeSpan(expDayCount, 0, 0, 0);
            }
            catch
            { }

            //////////////////////////////////////////////////////////////////////

            byte[] hash = new byte[4];
            Array.Copy(authCode, 6, hash, 0, 4);
            this.Hash = hash;
        }

        public LicenseWithExpiration(int productCode, string serialNumber, DateTime expiration, bool rescueCode)
        {
            this.ProductCode = productCode;
            this.SerialNumber = serialNumber;
            this.Expiration = expiration;
            this.RescueCodeFlag = rescueCode;

            this.Hash = GetHash();
        }

        public byte[] Get()
        {
            byte[] output = new byte[10];

            //bytes #0-2: product code xor serial number value
            byte[] productCode = BitConverter.GetBytes(this.ProductCode);

            byte[] serialNumber = ConvertToAuthCodeValue(this.SerialNumber);

            //bytes #3-5: expiration day count xor serial number value
            byte[] expirationDate = BitConverter.GetBytes((int)(this.Expiration - new DateTime(2000, 1, 1)).TotalDays);
            // The day count is truncated toward zero, so any time of day is lost. GetHash
            // truncates the same way, so a decoded license still hashes equal.
            if (this.RescueCodeFlag)
                expirationDate[2] |= 0x80;      //set the high bit to indicate this as the highest priority license number: This license number can replace any others

            // The XOR with the serial value ties the code to one serial number. The constructor
            // that takes an auth code reverses it with the same three bytes.
            output[0] = (byte)(productCode[0] ^ serialNumber[0]);
            output[1] = (byte)(productCode[1] ^ serialNumber[1]);
            output[2] = (byte)(productCode[2] ^ serialNumber[2]);
            output[3] = (byte)(expirationDate[0] ^ serialNumber[0]);
            output[4] = (byte)(expirationDate[1] ^ serialNumber[1]);
            output[5] = (byte)(expirationDate[2] ^ serialNumber[2]);

            //note, no need to XOR because it is already a hash
            Array.Copy(GetHash(), 0, output, 6, 4);

            return output;
        }

        /// <summary>
        /// True only when the hash of the decoded fields matches the stored four bytes and the
        /// product code is the expected one.
        /// </summary>
        public bool IsValid(int productCode)
        {
            if (this.Hash == null)
                return false;

            byte[] hash = GetHash();
            bool hashCheck = hash.SequenceEqual(this.Hash);
            bool codeCheck = productCode == this.ProductCode;

            return hashCheck && codeCheck;
        }

        public static bool IsValid(int productCode, string authCode, string serialNumber)
        {
            // A malformed string decodes to an empty array, which the constructor rejects, so this
            // returns false rather than throwing.
            byte[] convertedAuthCode = LicenseEncoder.Convert(authCode);
            LicenseWithExpiration encryptor = new LicenseWithExpiration(serialNumber, convertedAuthCode);
            bool valid = encryptor.IsValid(productCode);

            return valid;
        }

        public byte[] GetHash()
        {
            // Hashes 9 bytes: the low three bytes each of the product code, the serial value, and
            // the day count with the rescue bit. It keeps the first 4 bytes of the SHA-1 digest.
            // Changing this layout makes every previously issued code fail validation.
            byte[] buffer = new byte[9];
            byte[] output = new byte[4];

            //bytes 0-2 of the buffer
            byte[] productCode = BitConverter.GetBytes(this.ProductCode);

            //bytes 3-5 of the buffer
            byte[] serialNumber = ConvertToAuthCodeValue(this.SerialNumber);

            //bytes 6-8 of the buffer
            byte[] expirationDate = BitConverter.GetBytes((int)(this.Expiration - new DateTime(2000, 1, 1)).TotalDays);
            if (this.RescueCodeFlag)
                expirationDate[2] |= 0x80;      //set the high bit to indicate this as the highest priority license number: This license number can replace any others

            Array.Copy(productCode, 0, buffer, 0, 3);
            Array.Copy(serialNumber, 0, buffer, 3, 3);
            Array.Copy(expirationDate, 0, buffer, 6, 3);

            using (SHA1Managed hasher = new SHA1Managed())
            {
                byte[] hash = hasher.ComputeHash(buffer);
                Array.Copy(hash, 0, output, 0, 4);
            }

            return output;
        }

        /// <summary>
        /// Only two-character keys can equal the two-character prefix. The value is shifted into
        /// the upper four bits of the third serial byte.
        /// </summary>
        private static readonly Dictionary<string, int> PrefixToUnitTypeEnum = new Dictionary<string, int>
                                                                      {
                                                                        { "Reserved",       0b0000 },
                                                                        { "AG",             0b0001 },
                                                                        { "AY",             0b0010 },
                                                                        { "BZ",             0b0011 },
                                                                        { "CD",             0b0100 },
                                                                        { "Unused5",        0b0101 },
                                                                        { "Unused6",        0b0110 },
                                                                        { "Unused7",        0b0111 },
                                                                        { "Unused8",        0b1000 },
                                                                        { "Unused9",        0b1001 },
                                                                        { "Unused10",       0b1010 },
                                                                        { "Unused11",       0b1011 },
                                                                        { "Unused12",       0b1100 },
                                                                        { "Unused13",       0b1101 },
                                                                        { "Unused14",       0b1110 },
                                                                        { "Unused15",       0b1111 }
                                                                      };

        /// <summary>
        /// Converts Serial Number into Auth Code Value
        /// (lower 20 bits serial number, upper 4 bits unit type)
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private byte[] ConvertToAuthCodeValue(string serialNumber)
        {
            // For example, "AG12345" gives type 1 and 12345 = 0x003039, so the output is {0x39,
            // 0x30, 0x10}. A string without a known prefix is parsed whole with type 0. A null
            // string, one shorter than two characters, or one with a non-numeric rest leaves all
            // three bytes zero.
            byte[] output = new byte[3];
            byte typeOfUnit = 0;

            try
            {
                //the serial number has a 2-character type prefix at the beginning of it
                var typePrefix = serialNumber.Substring(0, 2);

                //number of prefix characters to skip before the numeric part
                int substringOffset = 0;

                //if the unit type is in our list of known unit types...
                if (PrefixToUnitTypeEnum.ContainsKey(typePrefix))
                {
                    substringOffset = 2;
                    //bit shift the bits left to put them in the right spot
                    typeOfUnit = (byte)(PrefixToUnitTypeEnum[typePrefix] << 4);
                }

                //remove the prefix and copy the output array into the lower 3 bytes of the value
                Array.Copy(BitConverter.GetBytes(int.Parse(serialNumber.Substring(substringOffset))), output, 3);

                //apply the unit type prefix to the upper four bits of the value
                output[2] = (byte)(output[2] | typeOfUnit);
            }
            catch
            {
            }

            return output;
        }
    }
}
