using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading;

namespace ValreVex.Core;

public class ThreadSafeCollection<T> : Collection<T>, ILockableObject, ICollectionEvents<T>
{
	/// <summary>
	/// Lock wait limit in milliseconds.
	/// </summary>
	private const int Timeout = 30000;

	/// <summary>
	/// <para>GetSorted.</para>
	/// </summary>
	public IEnumerable<T> GetSorted(Comparison<T> comparison)
	{
		// The items are copied under the read lock and sorted outside it, so the comparison runs
		// without the lock held. The result does not follow later changes.
		var items = new List<T>();

		using (this.CreateReaderLock())
		{
			items.AddRange(this);
		}

		items.Sort(comparison);

		return items;
	}

	/// <summary>
	/// The action runs with the read lock held. ReaderWriterLockSlim refuses the write lock to a
	/// thread that holds the read lock, so the action must not add or remove items.
	/// </summary>
	public void ForEach(Action<T> p)
	{
		using (this.CreateReaderLock())
		{
			foreach (var i in this)
			{
				p(i);
			}
		}
	}

	#region ILockableObject Members
	public void AcquireReaderLock()
	{
		if (!m_lock.TryEnterReadLock(Timeout))
		{
			throw new ApplicationException("Unable to acquire a lock before the timeout expired.");
		}

		m_readers++;
	}

	public void AcquireWriterLock()
	{
		// Taking the write lock throws after 30 seconds instead of waiting forever.
		if (!m_lock.TryEnterWriteLock(Timeout))
		{
			throw new ApplicationException("Unable to acquire a lock before the timeout expired.");
		}

		m_writers++;
	}

	public void ReleaseReaderLock()
	{
		m_readers--;

		m_lock.ExitReadLock();
	}

	public void ReleaseWriterLock()
	{
		m_writers--;

		m_lock.ExitWriteLock();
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


	/// <summary>
	/// Only a getter is declared. Assignment goes through a base-type reference and reaches
	/// SetItem.
	/// </summary>
	public new T this[int index]
	{
		get
		{
			using (this.CreateReaderLock())
			{
				return base[index];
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
			// RemovingItem is raised for each item under the write lock. Clearing raises no
			// ItemRemoved.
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
	protected override void InsertItem(int index, T item)
	{
		using (this.CreateWriterLock())
		{
			// Events run inside the write lock, so other threads wait until the handlers return.
			// AddingItem fires before the insert, so an exception from a handler leaves the
			// collection unchanged.
			this.OnAddingItem(item);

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
			// An out-of-range index returns without raising events.
			if (index >= 0 && index < this.Count)
			{
				// The locked indexer is used here, which nests a read lock inside the write lock.
				T tValue = this[index];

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
	protected override void SetItem(int index, T item)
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
	public bool Contains(T item)
	{
		using (this.CreateReaderLock())
		{
			return base.Contains(item);
		}
	}

	/// <summary>
	/// Determines the index of a specific item in the collection.
	/// </summary>
	public int IndexOf(T item)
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
	public void CopyTo(T[] array, int index)
	{
		using (this.CreateReaderLock())
		{
			base.CopyTo(array, index);
		}
	}
	#endregion

	#region ICollectionEvents<T> Members

	public event EventHandler<CollectionChangeEventArgs<T>> ItemAdded;
	public event EventHandler<CollectionChangeEventArgs<T>> AddingItem;
	public event EventHandler<CollectionChangeEventArgs<T>> ItemRemoved;
	public event EventHandler<CollectionChangeEventArgs<T>> RemovingItem;

	protected void OnItemAdded(T item)
	{
		if (this.ItemAdded != null)
		{
			this.ItemAdded(this, new CollectionChangeEventArgs<T>(item));
		}
	}

	protected void OnAddingItem(T item)
	{
		if (this.AddingItem != null)
		{
			this.AddingItem(this, new CollectionChangeEventArgs<T>(item));
		}
	}

	protected void OnItemRemoved(T item)
	{
		if (this.ItemRemoved != null)
		{
			this.ItemRemoved(this, new CollectionChangeEventArgs<T>(item));
		}
	}

	protected void OnRemovingItem(T item)
	{
		if (this.RemovingItem != null)
		{
			this.RemovingItem(this, new CollectionChangeEventArgs<T>(item));
		}
	}

	#endregion

	#region Private Members
	/// <summary>
	/// SupportsRecursion lets a thread that holds the write lock take the read lock, as RemoveItem
	/// does through the indexer.
	/// </summary>
	private System.Threading.ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

	private int m_readers;
	private int m_writers;
	#endregion
}
