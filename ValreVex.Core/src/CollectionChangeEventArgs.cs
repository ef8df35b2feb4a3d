using System;

namespace ValreVex.Core
{
    /// <summary>
    /// Provides data for the <see cref="IHaveCollection{TItem}.CollectionChanged" /> event.
    /// </summary>
    /// <typeparam name="T">The item type</typeparam>
    public class CollectionChangeEventArgs<T>: EventArgs
    {
        /// <summary>
        /// Item is assigned only by the constructor, so it never changes afterwards.
        /// </summary>
        public T Item { get; private set; }

        public CollectionChangeEventArgs(T item)
        {
            Item = item;
        }
    }
}
