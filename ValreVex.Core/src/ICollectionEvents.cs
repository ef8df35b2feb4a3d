/*
 * Declares paired events raised before and after adding or removing an item, each carrying
 * CollectionChangeEventArgs typed by T.
 */
using System;

namespace ValreVex.Core {
    public interface ICollectionEvents<T> {
        event EventHandler<CollectionChangeEventArgs<T>> ItemAdded;
        event EventHandler<CollectionChangeEventArgs<T>> AddingItem;
        event EventHandler<CollectionChangeEventArgs<T>> ItemRemoved;
        event EventHandler<CollectionChangeEventArgs<T>> RemovingItem;
    }
}
