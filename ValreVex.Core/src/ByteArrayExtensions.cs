namespace ValreVex.Core
{
    /// <summary>
    /// Provides extension methods for byte arrays to be used to
    /// manipulate the values inside.
    /// </summary>
    /// <remarks>
    /// This is most useful as a way to manipulate bitfields.
    /// </remarks>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Return a bool representing if a bit in the array is set.
        /// </summary>
        /// <param name="array">The array to check.</param>
        /// <param name="bitPos">The bit to check.  Number
        /// can be greater than the length of the array, with a 65 bit
        /// location resulting in the second bit of array[1].</param>
        /// <returns></returns>
        public static bool IsBitSet(this byte[] array, int bitPos)
        {
            // Bit 0 is the least significant bit of array[0]; example: bitPos 9 tests mask 0x02 in
            // array[1]. A bitPos past the array's bits throws IndexOutOfRangeException.
            if ((array[bitPos / 8] & (1 << (bitPos % 8))) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set a specific bit in the input array, and then return a cloned copy of the array with
        /// the bit set.
        /// </summary>
        /// <param name="array">The array to check.</param>
        /// <param name="bitPos">The bit to set.  Number
        /// can be greater than the length of the array, with a 65 bit
        /// location resulting in the second bit of array[1].</param>
        /// <returns>A copy of the array with the specific bit set.</returns>
        public static byte[] SetBit(this byte[] array, int bitPos)
        {
            // The input is cloned and never changed, so callers must use the returned array.
            byte[] result = (byte[])array.Clone();
            result[bitPos / 8] = (byte)(result[bitPos / 8] | (1 << (bitPos % 8)));
            return result;
        }

        /// <summary>
        /// Clear a specific bit in the input array, and then return a cloned copy of the array with
        /// the bit cleared.
        /// </summary>
        /// <param name="array">The array to check.</param>
        /// <param name="bitPos">The bit to clear.  Number
        /// can be greater than the length of the array, with a 65 bit
        /// location resulting in the second bit of array[1].</param>
        /// <returns>A copy of the array with the specific bit cleared.</returns>
        public static byte[] ClearBit(this byte[] array, int bitPos)
        {
            byte[] result = (byte[])array.Clone();
            // Example: clearing bitPos 3 in the byte 0x0F gives 0x07.
            result[bitPos / 8] = (byte)(result[bitPos / 8] & ~(1 << (bitPos % 8)));
            return result;
        }

        /// <summary>
        /// Set or clear a specific bit in the input array based on the value of an input value.
        /// </summary>
        /// <param name="array">The array to check.</param>
        /// <param name="bitPos">The bit to set.  Number
        /// can be greater than the length of the array, with a 65 bit
        /// location resulting in the second bit of array[1].</param>
        /// <param name="b">The value to set on the bit.</param>
        /// <returns>A copy of the array with the specific bit set or cleared.</returns>
        public static byte[] SetBit(this byte[] array, int bitPos, bool b)
        {
            if (b)
            {
                return array.SetBit(bitPos);
            }
            return array.ClearBit(bitPos);
        }
    }
}
