using System;
using System.Text;

namespace ValreVex.Core
{
    /// <summary>
    /// Formats bytes as hex dump lines of lineLength entries, each line optionally followed by its
    /// printable characters.
    /// </summary>
    public static class HexFormatter
    {
        private const string Spacing = "   ";
        private const char UnprintableCharacter = '.';
        private const int DefaultLength = 8;

        /// <summary>
        /// Get the input byte array as visible hexadecimal number separated by whitespace, with ascii representation
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string GetString(byte[] buffer)
        {
            return GetString(buffer, true);
        }

        /// <summary>
        /// Get the input byte array as visible hexadecimal number separated by whitespace, with (or without) ascii representation
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string GetString(byte[] buffer, bool showAscii)
        {
            return GetString(buffer, DefaultLength, showAscii, 0);
        }

        /// <summary>
        /// Get the input byte array as visible hexadecimal number separated by whitespace, with (or without) ascii representation
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string GetString(byte[] buffer, int lineLength, bool showAscii, int maxLength)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            if (lineLength <= 0)
                throw new ArgumentOutOfRangeException("lineLength", "Line length must be greater than zero.");

            var sbString = new StringBuilder();
            var sbAscii = new StringBuilder();

            // A maxLength of zero or less means no limit; otherwise the smaller of the two is
            // used. For example, 100 bytes with maxLength 16 shows 16. An empty buffer yields an
            // empty string.
            int limit = maxLength > 0 ? (buffer.Length > maxLength ? maxLength : buffer.Length) : buffer.Length;

            for (int i = 0; i < limit; i++)
            {
                // A line break comes before every lineLength-th byte except the first, so the
                // output never ends with a newline.
                if (i % lineLength == 0 && i > 0)
                {
                    sbString.AppendLine(showAscii ? Spacing + sbAscii : "");
                    sbAscii = new StringBuilder();
                }

                sbString.Append(string.Format("{0:X2} ", buffer[i]));

                if (showAscii)
                {
                    sbAscii.Append(GetPrintableAsciiCharacter(buffer[i]));
                    if (i == limit - 1)
                    {
                        // Pads each missing byte with three spaces, the width of "XX ", and adds
                        // one more Spacing as a separator. With 10 bytes and lineLength 8, the
                        // last line gets 6 + 1 = 7 pads. i changes only on the last iteration, so
                        // the loop ends right after.
                        while (i++ % lineLength != 0)
                            sbString.Append(Spacing);
                        sbString.Append(sbAscii);
                    }
                }
            }
            return sbString.ToString();
        }

        public static char GetPrintableAsciiCharacter(byte value)
        {
            // Only bytes 33..126 are shown; space, control and non-ASCII bytes become '.'. A
            // single byte in that range decodes to the same ASCII character in UTF-8.
            return (value > 32) && (value < 127) ? Encoding.UTF8.GetString(new byte[] { value })[0] : UnprintableCharacter;
        }
    }
}
