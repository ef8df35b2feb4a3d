using System;
using System.Text;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Text in Gsc packets and set files: ASCII in a fixed-width field, ended or padded by zero
    /// bytes.
    /// </summary>
    public static class GscString
    {
        /// <summary>
        /// Reads the text of the whole array, up to its first zero byte.
        /// </summary>
        public static string GetString(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            return GetString(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Reads the text of the field of length bytes at index, up to its first zero byte.
        /// </summary>
        public static string GetString(byte[] buffer, int index, int length)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            int end = Array.IndexOf(buffer, (byte)0, index, length);
            return Encoding.ASCII.GetString(buffer, index, (end < 0 ? index + length : end) - index);
        }

        /// <summary>
        /// Reads the field of length bytes at index and moves index past it.
        /// </summary>
        public static string GetString(byte[] buffer, ref int index, int length)
        {
            string value = GetString(buffer, index, length);
            index += length;
            return value;
        }

        /// <summary>
        /// Writes the text at index, without moving any index; the bytes after it are left as
        /// they are.
        /// </summary>
        public static void CopyToArray(string value, byte[] buffer, int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            byte[] bytes = Encoding.ASCII.GetBytes(value ?? "");
            Buffer.BlockCopy(bytes, 0, buffer, index, Math.Min(bytes.Length, buffer.Length - index));
        }

        /// <summary>
        /// Writes the text into the field of length bytes at index, cut to the field and padded
        /// with zeros, and moves index past it.
        /// </summary>
        public static void CopyToArray(string value, int length, byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            byte[] bytes = Encoding.ASCII.GetBytes(value ?? "");
            int count = Math.Min(bytes.Length, length);
            Buffer.BlockCopy(bytes, 0, buffer, index, count);
            Array.Clear(buffer, index + count, length - count);
            index += length;
        }
    }
}
