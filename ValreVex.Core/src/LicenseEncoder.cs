/*
 * Turns each byte into two characters, one per nibble, taken from a 32-symbol table, and turns
 * such text back into bytes. Each nibble may be written as either of two symbols chosen at random,
 * so the same bytes can encode to different strings but always decode back the same.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.Core
{
    /// <summary>
    /// Convert byte array into a string, and a string in to a byte array
    /// </summary>
    public class LicenseEncoder
    {
        /// <summary>
        /// Index i and index i + 16 both stand for nibble i; for example byte 0x3A may come out as
        /// 3A, 3U, LA or LU.
        /// </summary>
        static string[] s_chars = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        static Random s_random = new Random();

        /// <summary>
        /// convert byte array to string
        /// </summary>
        public static string Convert(byte[] arr)
        {
            StringBuilder output = new StringBuilder();
            foreach (byte b in arr)
            {
                output.Append(Convert(b));
            }
            return output.ToString();
        }

        /// <summary>
        /// string to byte array
        /// </summary>
        public static byte[] Convert(string str)
        {
            List<byte> arr = new List<byte>();
            if (str == null)
                return new byte[0];
            // Dashes are dropped first, so grouped text decodes the same as the bare string; an
            // odd count after that yields an empty array.
            str = str.Replace("-", "");
            if (str.Length % 2 != 0)
                return new byte[0];
            for (int i = 0; i < str.Length; i += 2)
            {
                byte val1 = GetByte(str.Substring(i, 1));
                byte val2 = GetByte(str.Substring(i + 1, 1));
                byte number = (byte)((val1 << 4) | val2);
                arr.Add(number);
            }
            return arr.ToArray();
        }

        static string Convert(byte b)
        {
            string output = "";
            output += GetChar((byte)(b >> 4));                      //high nibble
            output += GetChar((byte)(b & (byte)0x0F));
            return output;
        }

        static string GetChar(byte b)
        {
            string output = "";
            if (s_random.Next() % 2 == 0)
                b += 16;
            if (b >= 0 && b < s_chars.Length)
                output = s_chars[b];
            return output;
        }

        static byte GetByte(string c)
        {
            byte output = 0;
            for (int i = 0; i < s_chars.Length; i++)
            {
                if (s_chars[i] == c)
                {
                    output = (byte)i;
                    break;
                }
            }
            // Masking folds the upper half of the table onto the lower, e.g. U at index 26 gives
            // 10; a character not in the table, lowercase included, gives 0.
            output &= 0x0F;
            return output;
        }
    }
}
