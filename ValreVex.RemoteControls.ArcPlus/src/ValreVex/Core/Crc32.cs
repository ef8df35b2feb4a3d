using System;
using Force.Crc32;

namespace ValreVex.Core
{
    /// <summary>
    /// The standard CRC-32 (IEEE 802.3: reflected, initial value and final XOR 0xFFFFFFFF) of a
    /// buffer, computed by the Crc32.NET package. Appending the complement of a CRC in little-endian
    /// order makes the CRC of the whole buffer 0xFFFFFFFF.
    /// </summary>
    public static class Crc32
    {
        public static uint CalculateCrc(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            return CalculateCrc(buffer, 0, buffer.Length);
        }

        public static uint CalculateCrc(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            return Crc32Algorithm.Compute(buffer, offset, count);
        }
    }
}
