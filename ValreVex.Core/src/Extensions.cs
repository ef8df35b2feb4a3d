/*
 * Turns strings into raw Deflate-compressed UTF-8 bytes and back; DecompressToString expects input
 * in the format that CompressToByteArray produces.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace ValreVex.Core
{
    /// <summary>
    /// Extensions to built-in types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Compresses a string into a byte[].
        /// </summary>
        /// <param name="uncompressedString"></param>
        /// <returns></returns>
        public static byte[] CompressToByteArray(this string uncompressedString)
        {
            byte[] compressed;
            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(uncompressedString)))
            {
                using (var outStream = new MemoryStream())
                {
                    // The final Deflate block is written only when this stream is disposed, and
                    // leaveOpen true keeps outStream usable afterwards. Reading outStream inside
                    // this block would return truncated data.
                    using (var compressionStream = new DeflateStream(outStream, CompressionLevel.Fastest, true))
                    {
                        ms.CopyTo(compressionStream);
                    }
                    // Runs after the compression stream is disposed, so the output holds the
                    // complete compressed data.
                    compressed = outStream.ToArray();
                }
            }
            return compressed;
        }

        /// <summary>
        /// Decompresses a string from a byte[].
        /// </summary>
        /// <param name="compressedString"></param>
        /// <returns></returns>
        public static string DecompressToString(this byte[] compressedString)
        {
            if (compressedString == null)
            {
                // A null input gives an empty string instead of an exception.
                return "";
            }

            byte[] decompressed;

            using (var compressionStream = new DeflateStream(new MemoryStream(compressedString), CompressionMode.Decompress))
            {
                using (var ms = new MemoryStream())
                {
                    compressionStream.CopyTo(ms);
                    decompressed = ms.ToArray();
                }
            }

            // Decodes as UTF-8 to mirror the encoding used when compressing.
            return System.Text.Encoding.UTF8.GetString(decompressed);
        }
    }
}
