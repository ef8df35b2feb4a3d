using System;

namespace ValreVex.Core
{
    /// <summary>
    /// Big-endian conversions.
    /// </summary>
    /// <remarks>
    /// Windows machines are typically store values as little-endian.
    /// Data sent over serial ports or read from a file that isn't
    /// little-endian must be reversed.
    /// </remarks>
    public static class BigEndianConverter
    {
        /// <summary>
        /// Take an array of bytes and reverse a section of the bytes.
        /// </summary>
        /// <param name="value">The array of bytes.</param>
        /// <param name="startIndex">The zero-index at which to reverse.</param>
        /// <param name="length">The number of bytes to reverse.</param>
        /// <returns>The resulting array of bytes.</returns>
        public static byte[] ReverseByteArray(byte[] value, int startIndex, int length)
        {
            // Every conversion below goes through these checks, so the thrown exceptions describe
            // the section that was asked for, not the number type.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (startIndex < 0)
            {
                throw new ArgumentException("startIndex must be positive");
            }
            if (length <= 0)
            {
                throw new ArgumentException("length must be greater than zero");
            }
            // With length at least 1, this check rejects any empty array.
            if (startIndex >= value.Length)
            {
                throw new ArgumentException("startIndex must be less than the length of the value array");
            }
            // Example: a 6-byte array with startIndex 4 and length 4 fails, since it needs bytes 4
            // to 7.
            if (startIndex + length > value.Length)
            {
                throw new ArgumentException("length exceeds the range of the value array");
            }
            byte[] newValue = new byte[length];
            Buffer.BlockCopy(value, startIndex, newValue, 0, length);
            // Works on a copy, so the caller's array is never changed.
            Array.Reverse(newValue, 0, length);
            return newValue;
        }

        /// <summary>
        /// Converts a section of a byte array to an Int32, by reversing it.
        /// </summary>
        /// <param name="value">Array containing an Int32.</param>
        /// <param name="startIndex">Index of the first byte of the Int32.</param>
        /// <returns></returns>
        public static System.Int32 ToInt32(byte[] value, int startIndex)
        {
            // ToInt32 and ToSingle let bad input throw ArgumentException, while the unsigned and
            // 16-bit versions catch it and return 0.
            return BitConverter.ToInt32(ReverseByteArray(value, startIndex, 4), 0);
        }

        /// <summary>
        /// Converts a section of a byte array to a UInt32, by reversing it.
        /// </summary>
        /// <param name="value">Array containing a UInt32.</param>
        /// <param name="startIndex">Index of the first byte of the UInt32.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static System.UInt32 ToUInt32(byte[] value, int startIndex)
        {
            try
            {
                // A null array or an out-of-range index comes back as 0, which looks the same as a
                // stored zero.
                return BitConverter.ToUInt32(ReverseByteArray(value, startIndex, 4), 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a section of a byte array to an Int16, by reversing it.
        /// </summary>
        /// <param name="value">Array containing an Int16.</param>
        /// <param name="startIndex">Index of the first byte of the Int16.</param>
        /// <returns></returns>
        public static System.Int16 ToInt16(byte[] value, int startIndex)
        {
            try
            {
                // Example: bytes 0x01 0x02 become 0x0102, which is 258.
                return BitConverter.ToInt16(ReverseByteArray(value, startIndex, 2), 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a section of a byte array to a UInt16, by reversing it.
        /// </summary>
        /// <param name="value">Array containing a UInt16.</param>
        /// <param name="startIndex">Index of the first byte of the UInt16.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static System.UInt16 ToUInt16(byte[] value, int startIndex)
        {
            try
            {
                return BitConverter.ToUInt16(ReverseByteArray(value, startIndex, 2), 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a section of a byte array to an Single, by reversing it.
        /// </summary>
        /// <param name="value">Array containing a Single.</param>
        /// <param name="startIndex">Index of the first byte of the Single.</param>
        /// <returns></returns>
        public static System.Single ToSingle(byte[] value, int startIndex)
        {
            return BitConverter.ToSingle(ReverseByteArray(value, startIndex, 4), 0);
        }

        /// <summary>
        /// Converts an Int32 to a reversed byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns></returns>
        public static byte[] GetBytes(int value)
        {
            // Example: 1 becomes 00 00 00 01, with the most significant byte first.
            return ReverseByteArray(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>
        /// Converts an UInt32 to a reversed byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static byte[] GetBytes(uint value)
        {
            return ReverseByteArray(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>
        /// Converts an Int16 to a reversed byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns></returns>
        public static byte[] GetBytes(short value)
        {
            return ReverseByteArray(BitConverter.GetBytes(value), 0, 2);
        }

        /// <summary>
        /// Converts an UInt16 to a reversed byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static byte[] GetBytes(ushort value)
        {
            return ReverseByteArray(BitConverter.GetBytes(value), 0, 2);
        }

        /// <summary>
        /// Converts an Single to a reversed byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns></returns>
        public static byte[] GetBytes(float value)
        {
            return ReverseByteArray(BitConverter.GetBytes(value), 0, 4);
        }
    }
}
