using System;
using System.Drawing;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides support for reading Color values from GSC settings in the GSC03.
	/// </summary>
    public static class GscColor
    {
        /// <summary>
        /// Gets a Drawing.Color from the given buffer.
        /// </summary>
        /// <param name="buffer">Data with Color values.</param>
        /// <param name="index">Index to start reading bytes into a Color value.</param>
        /// <returns>Drawing.Color constitutted from 3 bytes</returns>
        public static Color GetColor(byte[] buffer, int index)
        {
            // This overload is only meant to override the GSC03 behavior where the index parameter
            // is incremented after use.  Discard the result.
            return GetColor(buffer, ref index);
        }

        /// <summary>
        /// Gets a Drawing.Color from the given buffer.
        /// </summary>
        /// <param name="buffer">Data with Color values.</param>
        /// <param name="index">Index to start reading bytes into a Color value. On exit, updated to point to the next valid byte in the buffer..</param>
        /// <returns>Drawing.Color constitutted from 3 bytes</returns>
        public static Color GetColor(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Each colour takes exactly three bytes, and index moves forward by 3.
            byte alpha = buffer[index++];
            int red = buffer[index++];
            int blue = buffer[index++];

            return Color.FromArgb(alpha, red, blue);
        }

        /// <summary>
        /// Copy the 3-byte value of the Drawing.Color to the destination array.
        /// </summary>
        /// <param name="color">Drawing.Color to extract three byte values from.</param>
        /// <param name="destinationArray">Destination array of bytes for this data.</param>
        /// <param name="startIndex">Index of first location in the destination array to place this information.</param>
        /// <remarks>The resulting GSC color object has 3 bytes: red, green and blue intensities.</remarks>
        public static void CopyToArray(Color color, byte[] destinationArray, ref int startIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException("destinationArray");
            }

            // Writes only the R, G and B components. Alpha is not stored.
            destinationArray[startIndex++] = color.R;
            destinationArray[startIndex++] = color.G;
            destinationArray[startIndex++] = color.B;
        }
    }
}
