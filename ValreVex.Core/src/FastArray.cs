using System;

namespace ValreVex.Core
{
    /// <summary>
    /// Address the inabilities of the default platform.
    /// </summary>
    public static class FastArray
    {
        /// <summary>
        /// Clone a byte[] using a block copy.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static byte[] CloneBuffer(byte[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            byte[] result = new byte[source.Length];
            // BlockCopy suits byte arrays only, since it copies bytes rather than elements.
            Buffer.BlockCopy(source, 0, result, 0, source.Length);
            return result;
        }

        /// <summary>
        /// Clone a typed array.
        /// </summary>
        /// <typeparam name="T">Type of the array.</typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        ///<exception cref="System.ArgumentNullException">source - The source array is null reference (Nothing in Visual Basic). </exception>
        public static T[] Clone<T>(T[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            T[] result = new T[source.Length];
            // A shallow copy, so reference-type elements are shared with the source.
            source.CopyTo(result, 0);
            return result;
        }
    }
}
