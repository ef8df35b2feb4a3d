using System;
using System.IO;

namespace ValreVex.Core
{
    /// <summary>
    /// Provides methods for formatting data for display.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// Returns a string representing the .NET format
        /// to use for the ToString method.
        /// </summary>
        /// <param name="decimalPlaces"></param>
        /// <returns></returns>
        public static string GetDecimalFormat(int decimalPlaces)
        {
            String format = "0";
            if (decimalPlaces > 0)
            {
                // Example: 2 decimal places gives "0.00"; zero or a negative count gives "0",
                // which rounds to a whole number.
                format += String.Format(".{0}", new string('0', decimalPlaces));
            }
            return format;
        }

        /// <summary>
        /// Formats a double into a string with a certain amount of trailing
        /// decimal points.
        /// </summary>
        /// <param name="value">The value to format.</param>
        /// <param name="decimalPlaces">How many decimal places to include in the formatting.</param>
        /// <returns></returns>
        public static string FormatDecimalValue(double value, int decimalPlaces)
        {
            // Uses the current culture, so the decimal separator depends on the machine.
            return value.ToString(GetDecimalFormat(decimalPlaces));
        }

        /// <summary>
        /// Remove restricted values from a string that
        /// aren't suitable for a file name, and replace
        /// them with underscores
        /// </summary>
        /// <param name="value">String to turn into a filename</param>
        /// <returns></returns>
        public static string ToFileName(string value)
        {
            return ToFileName(value, '_');
        }

        /// <summary>
        /// Remove restricted values from a string that
        /// aren't suitable for a file name, and replace
        /// them with the replacement character
        /// </summary>
        /// <param name="value">String to turn into a filename</param>
        /// <param name="replacementCharacter"></param>
        /// <returns></returns>
        public static string ToFileName(string value, char replacementCharacter)
        {
            if (value == null)
            {
                return "";
            }

            // Path separators are in this set, so any directory part of the string is flattened
            // into one name.
            char[] invalidFileChars = Path.GetInvalidFileNameChars();

            foreach (char invalidChar in invalidFileChars)
            {
                // The result can still be empty or a reserved name, since only single characters
                // are replaced.
                value = value.Replace(invalidChar, replacementCharacter);
            }
            return value;
        }
    }
}
