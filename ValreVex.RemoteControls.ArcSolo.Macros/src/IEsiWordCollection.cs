using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Defines a collection of IEsiWord objects indexed by the IEsiWord Index property.
    /// </summary>
    internal interface IEsiWordCollection : ICollection<IEsiWord>
    {
        /// <summary>
        /// Gets all of the items in the collection as an array of strings, sorted by Index.
        /// </summary>
        /// <returns>All of the items in the collection as an array of strings, sorted by Index.</returns>
        string[] ToStringArray();

        /// <summary>
        /// Gets a list of a subset of the items in the collection as an
        /// array of strings, sorted by Index.
        /// </summary>
        /// <param name="startsWith">The case-insensitive string value of the
        /// beginning of the word to return.</param>
        /// <returns>A list of a subset of the items in the collection as an
        /// array of strings, sorted by Index.</returns>
        string[] ToStringArray(string startsWith);

        /// <summary>
        /// Gets a fixed-length list of the items in the collection with the index
        /// sequenced by item (0, 1, 2, ...).
        /// </summary>
        /// <param name="length">The length of the list that will be returned. If the
        /// return value has fewer items than this given length, blank entries are
        /// added to the end of the list; if it has greater than this length
        /// (unlikely), it is truncated </param>
        int[] ToIntArray(int length);

        /// <summary>
        /// Gets the word at the given index.
        /// </summary>
        string FindWord(int wordIndex);

        /// <summary>
        /// Gets the item in the collection with the given text.
        /// </summary>
        /// <param name="text">The text of the word to find.</param>
        /// <returns>The item in the collection with the given text, or null if it does
        /// not exist in the collection.</returns>
        IEsiWord FindWord(string text);
    }
}
