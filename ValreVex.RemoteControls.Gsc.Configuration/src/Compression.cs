using System;
using System.Text;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Reference class for performing string compression/decompression on GSC array settings values.
    /// 
    /// Allows sending and receiving macro source code in compressed format to reduce download time or page count.
    /// 
    /// Refers to the GSCExp DLL to perform compression/decompression of strings and general arrays of data.
    /// This compression algorithm must be used to read and write macro data to/from the GSC03 meter.
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// The native GSCExp.DLL can't be had, so its two exports come from the managed stand-in
        /// assembly GSCExp (same signatures). It returns a pointer to the output and its length
        /// through out parameters.
        /// </summary>
        private static bool GZCompressString(byte[] inputValue, out IntPtr outputValue, uint inputLength, out uint outputLength)
        {
            return GSCExp.Exports.GZCompressString(inputValue, out outputValue, inputLength, out outputLength);
        }

        private static bool GZDecompressString(byte[] inputValue, out IntPtr outputValue, uint inputLength, out uint outputLength)
        {
            return GSCExp.Exports.GZDecompressString(inputValue, out outputValue, inputLength, out outputLength);
        }

        /// <summary>
        /// Method accessing GZCompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">String to compress.</param>
        /// <returns>Compressed string</returns>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.CompressData(byte[])"/>
        public static byte[] CompressString(string value)
        {
            // The string is turned into UTF-8 bytes before compressing. DecompressString decodes
            // with UTF-8 to match.
            return CompressData(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// Method accessing GZCompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Data to compress.</param>
        /// <returns>Compressed data</returns>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.CompressString(string)"/>
        public static byte[] CompressData(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            return CompressData(value, 0, value.Length);
        }

        /// <summary>
        /// Method accessing GZCompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Data to compress.</param>
        /// <param name="offset">Offset in the value byte array to start compression.</param>
        /// <param name="length">Count of bytes to start compression.</param>
        /// <returns>Compressed data</returns>
        public static byte[] CompressData(byte[] value, int offset, int length)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Compression routine does not support offsets into the source array, so copy data to a new 
            // buffer in the proper range to performance compression.
            // Is this a performance hit? Yes, yet this minimizes changes needed at the macro level.
            byte[] dataToCompress = value;
            // A copy is made only when a sub-range is requested. When the whole array is used, it
            // is passed as is.
            if ((offset != 0) || (length != value.Length))
            {
                dataToCompress = new byte[length];
                Buffer.BlockCopy(value, offset, dataToCompress, 0, length);
            }

            byte[] outValue = new byte[0];

            // A false return from the native call becomes a FormatException, so callers never
            // receive a partial result.
            if (!GZCompressStringInvoke(dataToCompress, out outValue, dataToCompress.Length))
            {
                throw new FormatException();
            }

            return outValue;
        }

        /// <summary>
        /// Method accessing GZDecompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Compressed data, encoded to a string using UTF8 encoding.</param>
        /// <param name="offset">Offset into raw buffer for start of compressed data.</param>
        /// <param name="length">Number of bytes occupied by compressed data.</param>
        /// <returns>Decompressed string</returns>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.DecompressData(byte[])"/>
        public static string DecompressString(byte[] value, int offset, int length)
        {
            // The decompressed bytes are decoded as UTF-8, the same encoding CompressString uses.
            return Encoding.UTF8.GetString(DecompressData(value, offset, length));
        }

        /// <summary>
        /// Method accessing GZDecompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Compressed data, encoded to a string using UTF8 encoding.</param>
        /// <returns>Decompressed string</returns>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.DecompressData(byte[])"/>
        public static string DecompressString(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            return DecompressString(value, 0, value.Length);
        }

        /// <summary>
        /// Method accessing GZDecompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Compressed data.</param>
        /// <param name="offset">Offset into the byte array of the start of the compression data.</param>
        /// <param name="length">Length of bytes that constitute the compressed data.</param>
        /// <returns>Decompressed data</returns>
        public static byte[] DecompressData(byte[] value, int offset, int length)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Decompression routine does not support offsets into the source array, so copy data to a new 
            // buffer in the proper range before decompressing.
            byte[] inValue = value;
            // The native routine reads from the start of the array, so a sub-range is copied out
            // first.
            if ((offset != 0) || (length != value.Length))
            {
                inValue = new byte[length];
                Buffer.BlockCopy(value, offset, inValue, 0, length);
            }

            byte[] outValue = new byte[0];

            // Any decompression failure is reported as a FormatException.
            if (!GZDecompressStringInvoke(inValue, out outValue))
            {
                throw new FormatException();
            }

            return outValue;
        }

        /// <summary>
        /// Method accessing GZDecompressString function from the GSCExp.DLL.
        /// </summary>
        /// <param name="value">Compressed data.</param>
        /// <returns>Decompressed data</returns>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.DecompressString(byte[])"/>
        /// <seealso cref="ValreVex.RemoteControls.Gsc.Configuration.Compression.DecompressString(byte[], int, int)"/>
        public static byte[] DecompressData(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            return DecompressData(value, 0, value.Length);
        }

        private static bool GZCompressStringInvoke(byte[] inputValue, out byte[] outputValue, int inputLength)
        {
            outputValue = new byte[0];

            IntPtr outValue;
            uint outLength;
            // On success, outValue points to native memory holding outLength bytes. These are
            // copied into a managed array.
            bool success = GZCompressString(inputValue, out outValue, (uint)inputLength, out outLength);
            if (success)
            {
                // The length is given as uint. Copy takes an int, so a length above Int32.MaxValue
                // would not fit the cast.
                outputValue = new byte[outLength];
                System.Runtime.InteropServices.Marshal.Copy(outValue, outputValue, 0, (int)outLength);
            }

            return success;
        }

        private static bool GZDecompressStringInvoke(byte[] inputValue, out byte[] outputValue)
        {
            outputValue = new byte[0];

            IntPtr outValue;
            uint outLength;
            // The full length of inputValue is always passed, so callers must give an exact-size
            // array.
            bool success = GZDecompressString(inputValue, out outValue, (uint)inputValue.Length, out outLength);
            if (success)
            {
                outputValue = new byte[outLength];
                System.Runtime.InteropServices.Marshal.Copy(outValue, outputValue, 0, (int)outLength);
            }

            return success;
        }
    }
}
