using System;
using System.Text;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Base class for fixed-size binary records. GetBytes must always return the same length for a
    /// given type, because callers size their outer buffers from that fixed length.
    /// </summary>
    public abstract class SetFileSubitem
    {
        /// <summary>
        /// Gets a byte array that represents the item.  Used for serialization / storage.
        /// </summary>
        public abstract byte[] GetBytes();

        /// <summary>
        /// Copies data to a larger array, usually to create a single array of multiple SetFileItems.
        /// </summary>
        /// <param name="destinationArray">The array to copy the data to</param>
        /// <param name="startingIndex">Index to start at</param>
        public void CopyToArray(byte[] destinationArray, int startingIndex)
        {
            this.CopyToArray(destinationArray, ref startingIndex);
        }

        /// <summary>
        /// Copies data to a larger array, usually to create a single array of multiple SetFileItems.
        /// </summary>
        /// <param name="destinationArray">The array to copy the data to</param>
        /// <param name="startingIndex">Index to start at</param>
        public void CopyToArray(byte[] destinationArray, ref int startingIndex)
        {
            byte[] temp = this.GetBytes();
            Buffer.BlockCopy(temp, 0, destinationArray, startingIndex, temp.Length);
            startingIndex += temp.Length;
        }
    }
}
