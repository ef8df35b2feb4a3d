using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace ValreVex.Core;

public abstract class ThreadSafeKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>, ILockableObject, ICollectionEvents<TItem>
{
	private const int Timeout = 30000;

	/// <summary>
	/// <para>GetSorted.</para>
	/// </summary>
	public IEnumerable<TItem> GetSorted(Comparison<TItem> comparison)
	{
		// The items are copied under the reader lock and sorted outside it, so the comparison runs
		// without the lock held.
		var items = new List<TItem>();

		using (this.CreateReaderLock())
		{
			items.AddRange(this);
		}

		items.Sort(comparison);

		return items;
	}

	#region ILockableObject Members
	public void AcquireReaderLock()
	{
		// ReaderWriterLock throws ApplicationException when the 30-second wait expires.
		m_lock.AcquireReaderLock(Timeout);
	}

	public void AcquireWriterLock()
	{
		m_lock.AcquireWriterLock(Timeout);
	}

	public void ReleaseReaderLock()
	{
		m_lock.ReleaseReaderLock();
	}

	public void ReleaseWriterLock()
	{
		m_lock.ReleaseWriterLock();
	}

	public ILockHelper CreateReaderLock()
	{
		return new ReaderLockHelper(this);
	}

	public ILockHelper CreateWriterLock()
	{
		return new WriterLockHelper(this);
	}

	#endregion

	#region Public Methods and Properties


	public new TItem this[int index]
	{
		get
		{
			using (this.CreateReaderLock())
			{
				return base[index];
			}
		}
	}

	/// <summary>
	/// A missing key throws KeyNotFoundException from the base indexer. The using block still
	/// releases the lock.
	/// </summary>
	public TItem this[TKey key]
	{
		get
		{
			using (this.CreateReaderLock())
			{
				return base[key];
			}
		}
	}

	#endregion

	#region Protected Members

	/// <summary>
	/// 	<para>Clears the items in the collection.</para>
	/// </summary>
	protected override void ClearItems()
	{
		using (this.CreateWriterLock())
		{
			// RemovingItem is raised for each item before the base clear, which also empties the
			// key lookup. No ItemRemoved follows.
			foreach (var item in this)
			{
				this.OnRemovingItem(item);
			}

			base.ClearItems();
		}
	}

	/// <summary>
	/// 	<para>Inserts an item into the collection at the specified index.</para>
	/// </summary>
	/// <param name="index">
	/// 	<para>The zero-based index at which value should be inserted.</para>
	/// </param>
	/// <param name="item">
	/// 	<para>The object to insert. The value can be null for reference types.</para>
	/// </param>
	protected override void InsertItem(int index, TItem item)
	{
		using (this.CreateWriterLock())
		{
			// Handlers run inside the writer lock. An exception from AddingItem leaves the
			// collection unchanged.
			this.OnAddingItem(item);

			// The base call also records the item's key. A duplicate key throws here, after
			// AddingItem has fired and before ItemAdded.
			base.InsertItem(index, item);

			this.OnItemAdded(item);
		}
	}

	/// <summary>
	/// 	<para>Removes the item at the specified index of the collection.</para>
	/// </summary>
	/// <param name="index">
	/// 	<para>The zero-based index of the element to remove.</para>
	/// </param>
	protected override void RemoveItem(int index)
	{
		using (this.CreateWriterLock())
		{
			if (index >= 0 && index < this.Count)
			{
				// A reader lock is nested inside the writer lock here.
				TItem tValue = this[index];

				this.OnRemovingItem(tValue);

				base.RemoveItem(index);

				this.OnItemRemoved(tValue);
			}
		}
	}

	/// <summary>
	/// 	<para>Replaces the item at the specified index.</para>
	/// </summary>
	/// <param name="index">
	/// 	<para>The zero-based index of the item to replace.</para>
	/// </param>
	/// <param name="item">
	/// 	<para>The new value for the item at the specified index. The value can be null for reference types.</para>
	/// </param>
	protected override void SetItem(int index, TItem item)
	{
		using (this.CreateWriterLock())
		{
			// Replacing an item raises no events.
			base.SetItem(index, item);
		}
	}

	/// <summary>
	/// Determines whether the collection contained the specified item.
	/// </summary>
	public bool Contains(TItem item)
	{
		using (this.CreateReaderLock())
		{
			return base.Contains(item);
		}
	}

	/// <summary>
	/// Determines the index of a specific item in the collection.
	/// </summary>
	public int IndexOf(TItem item)
	{
		using (this.CreateReaderLock())
		{
			return base.IndexOf(item);
		}
	}

	/// <summary>
	/// Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array.
	/// </summary>
	/// <param name="array">An array that is the destination of the elements copied from collection. The array must have zero-based indexing.</param>
	/// <param name="index">The zero-based index in the array at which copying begins.</param>
	public void CopyTo(TItem[] array, int index)
	{
		using (this.CreateReaderLock())
		{
			base.CopyTo(array, index);
		}
	}
	#endregion

	#region ICollectionEvents<TItem> Members

	public event EventHandler<CollectionChangeEventArgs<TItem>> ItemAdded;
	public event EventHandler<CollectionChangeEventArgs<TItem>> AddingItem;
	public event EventHandler<CollectionChangeEventArgs<TItem>> ItemRemoved;
	public event EventHandler<CollectionChangeEventArgs<TItem>> RemovingItem;

	protected void OnItemAdded(TItem item)
	{
		if (this.ItemAdded != null)
		{
			this.ItemAdded(this, new CollectionChangeEventArgs<TItem>(item));
		}
	}

	protected void OnAddingItem(TItem item)
	{
		if (this.AddingItem != null)
		{
			this.AddingItem(this, new CollectionChangeEventArgs<TItem>(item));
		}
	}

	protected void OnItemRemoved(TItem item)
	{
		if (this.ItemRemoved != null)
		{
			this.ItemRemoved(this, new CollectionChangeEventArgs<TItem>(item));
		}
	}

	protected void OnRemovingItem(TItem item)
	{
		if (this.RemovingItem != null)
		{
			this.RemovingItem(this, new CollectionChangeEventArgs<TItem>(item));
		}
	}

	#endregion

	#region Private Members
	/// <summary>
	/// ReaderWriterLock lets the thread that holds the writer lock take the reader lock, as
	/// RemoveItem does through the indexer. A thread that holds only the reader lock cannot take
	/// the writer lock this way.
	/// </summary>
	private ReaderWriterLock m_lock = new ReaderWriterLock();
	#endregion
}
