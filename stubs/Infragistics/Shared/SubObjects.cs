// Stand-in for the Infragistics core (Infragistics.Shared sub-objects): a plain replacement written from the
// callers in Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
	/// <summary>Describes one property change; Trigger is the change of a sub-object that caused it.</summary>
	public class PropChangeInfo
	{
		private readonly object source;
		private readonly object propId;
		private readonly PropChangeInfo trigger;

		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		public object Source { get { return this.source; } }
		public object PropId { get { return this.propId; } }
		public PropChangeInfo Trigger { get { return this.trigger; } }

		/// <summary>Walks down the trigger chain; null finds the innermost change.</summary>
		public PropChangeInfo FindTrigger(object source)
		{
			PropChangeInfo info = this;
			if (source == null)
			{
				while (info.trigger != null)
					info = info.trigger;
				return info;
			}
			for (; info != null; info = info.trigger)
				if (info.source == source)
					return info;
			return null;
		}

		/// <summary>First change in the chain with the given property id, or null.</summary>
		public PropChangeInfo FindPropId(object propId)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
				if (object.Equals(info.propId, propId))
					return info;
			return null;
		}
	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	public delegate void SubObjectDisposedEventHandler(SubObjectBase objectDisposed);

	/// <summary>Base of the objects that report their property changes to their owners.</summary>
	[Serializable]
	public abstract class SubObjectBase : IDisposable
	{
		private SubObjectPropChangeEventHandler subObjectPropChanged;
		private SubObjectPropChangeEventHandler handler;
		protected object tagValue;
		private bool disposed;
		private SubObjectDisposedEventHandler subObjectDisposed;

		protected SubObjectBase() { }

		/// <summary>Raised when the object is disposed.</summary>
		public event SubObjectDisposedEventHandler SubObjectDisposed
		{
			add { this.subObjectDisposed += value; }
			remove { this.subObjectDisposed -= value; }
		}

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		/// <summary>Handler that owners hook into their sub-objects' SubObjectPropChanged event.</summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.handler == null)
					this.handler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.handler;
			}
		}

		protected bool HasListeners { get { return this.subObjectPropChanged != null; } }

		[Browsable(false)]
		public bool Disposed { get { return this.disposed; } }

		[DefaultValue(null), Browsable(false)]
		public object Tag
		{
			get { return this.tagValue; }
			set
			{
				if (this.tagValue != value)
				{
					this.tagValue = value;
					this.NotifyPropChange("Tag");
				}
			}
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange) { }

		protected virtual void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected virtual void NotifyPropChange(object propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler h = this.subObjectPropChanged;
			if (h != null)
				h(new PropChangeInfo(this, propId, trigger));
		}

		protected bool ShouldSerializeTag()
		{
			return this.tagValue != null && (this.tagValue is string || this.tagValue.GetType().IsSerializable);
		}

		protected void ResetTag() { this.Tag = null; }

		protected void SerializeTag(SerializationInfo info)
		{
			if (this.ShouldSerializeTag())
				info.AddValue("Tag", this.tagValue);
		}

		protected void DeserializeTag(SerializationEntry entry)
		{
			this.tagValue = entry.Value;
		}

		protected virtual void OnDispose() { }

		public void Dispose()
		{
			if (this.disposed)
				return;
			this.disposed = true;
			this.OnDispose();
			SubObjectDisposedEventHandler h = this.subObjectDisposed;
			if (h != null)
				h(this);
			this.subObjectDisposed = null;
			this.subObjectPropChanged = null;
		}

		public override string ToString() { return string.Empty; }
	}

	/// <summary>Helpers for objects of the component assemblies.</summary>
	public abstract class DisposableObject
	{
		/// <summary>Whether the type's assembly is signed with the same public key as this assembly.</summary>
		public static bool HasSamePublicKey(Type type)
		{
			if (type == null)
				return false;
			byte[] mine = typeof(DisposableObject).Assembly.GetName().GetPublicKeyToken() ?? new byte[0];
			byte[] theirs = type.Assembly.GetName().GetPublicKeyToken() ?? new byte[0];
			if (mine.Length != theirs.Length)
				return false;
			for (int i = 0; i < mine.Length; i++)
				if (mine[i] != theirs[i])
					return false;
			return true;
		}
	}

	/// <summary>Sub-object with a key, kept in a keyed collection.</summary>
	[Serializable]
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		private string key;
		private KeyedSubObjectsCollectionBase primaryCollection;

		protected KeyedSubObjectBase() { }

		protected KeyedSubObjectBase(string key)
		{
			this.key = key;
		}

		[DefaultValue("")]
		public virtual string Key
		{
			get { return this.key == null ? string.Empty : this.key; }
			set
			{
				if (value == string.Empty)
					value = null;
				if (this.key == value)
					return;
				if (value != null && this.primaryCollection != null)
				{
					KeyedSubObjectBase other = this.primaryCollection.GetItem(value) as KeyedSubObjectBase;
					if (other != null && other != this)
						throw new ArgumentException("Key already exists in the collection: " + value);
				}
				this.key = value;
				this.NotifyPropChange("Key");
			}
		}

		/// <summary>Position in the primary collection, or -1.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return this.primaryCollection == null ? -1 : this.primaryCollection.IndexOf(this); }
		}

		protected KeyedSubObjectsCollectionBase PrimaryCollection { get { return this.primaryCollection; } }

		protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			this.primaryCollection = primaryCollection;
		}

		protected virtual void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			if (this.primaryCollection == primaryCollection)
				this.primaryCollection = null;
		}

		internal void AddedTo(KeyedSubObjectsCollectionBase c) { this.OnAddedToCollection(c); }
		internal void RemovedFrom(KeyedSubObjectsCollectionBase c) { this.OnRemovedFromCollection(c); }

		protected bool ShouldSerializeKey() { return this.key != null; }
		protected void ResetKey() { this.Key = null; }

		public override string ToString() { return this.Key; }
	}

	/// <summary>A collection of objects that is disposed with its owner.</summary>
	[Serializable]
	public abstract class DisposableObjectCollectionBase : SubObjectBase
	{
		public abstract int Count { get; }
	}

	/// <summary>List of sub-objects that passes their changes on.</summary>
	[Serializable]
	public abstract class SubObjectsCollectionBase : DisposableObjectCollectionBase, ICollection, IEnumerable
	{
		private ArrayList list;

		protected SubObjectsCollectionBase() { }

		protected ArrayList List
		{
			get
			{
				if (this.list == null)
					this.list = new ArrayList(Math.Max(0, this.InitialCapacity));
				return this.list;
			}
		}

		protected virtual int InitialCapacity { get { return 10; } }

		public abstract bool IsReadOnly { get; }

		public override int Count { get { return this.list == null ? 0 : this.list.Count; } }

		public virtual object GetItem(int index) { return this.List[index]; }

		public int IndexOf(object obj) { return this.list == null ? -1 : this.list.IndexOf(obj); }

		public bool Contains(object obj) { return this.IndexOf(obj) >= 0; }

		protected virtual object[] CreateArray() { return new object[this.Count]; }

		public object[] All
		{
			get
			{
				object[] a = this.CreateArray();
				if (this.list != null)
					this.list.CopyTo(a, 0);
				return a;
			}
		}

		protected virtual int InternalAdd(object obj)
		{
			this.InternalInsert(this.Count, obj);
			return this.Count - 1;
		}

		protected virtual void InternalInsert(int index, object obj)
		{
			this.List.Insert(index, obj);
			SubObjectBase sub = obj as SubObjectBase;
			if (sub != null)
				sub.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.OnItemAdded(obj);
		}

		protected virtual void InternalRemove(object obj)
		{
			int index = this.IndexOf(obj);
			if (index >= 0)
				this.InternalRemoveAt(index);
		}

		protected virtual void InternalRemoveAt(int index)
		{
			object obj = this.List[index];
			this.List.RemoveAt(index);
			SubObjectBase sub = obj as SubObjectBase;
			if (sub != null)
				sub.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.OnItemRemoved(obj);
		}

		protected virtual void InternalClear()
		{
			while (this.Count > 0)
				this.InternalRemoveAt(this.Count - 1);
		}

		internal virtual void OnItemAdded(object obj) { }
		internal virtual void OnItemRemoved(object obj) { }

		public void CopyTo(Array array, int index) { if (this.list != null) this.list.CopyTo(array, index); }

		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		public IEnumerator GetEnumerator()
		{
			// a copy, so the list may change while it is enumerated
			return this.All.GetEnumerator();
		}
	}

	/// <summary>Collection of keyed sub-objects, found by index or key.</summary>
	[Serializable]
	public abstract class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		protected KeyedSubObjectsCollectionBase() { }

		protected virtual bool AllowDuplicateKeys { get { return false; } }

		public object GetItem(string key)
		{
			int index = this.IndexOf(key);
			return index < 0 ? null : this.List[index];
		}

		public KeyedSubObjectBase this[string key]
		{
			get
			{
				KeyedSubObjectBase item = this.GetItem(key) as KeyedSubObjectBase;
				if (item == null)
					throw new ArgumentException("Key not found: " + key);
				return item;
			}
		}

		public int IndexOf(string key)
		{
			if (key == null || key.Length == 0)
				return -1;
			for (int i = 0; i < this.Count; i++)
			{
				KeyedSubObjectBase item = this.List[i] as KeyedSubObjectBase;
				if (item != null && string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public bool Exists(string key) { return this.IndexOf(key) >= 0; }

		protected virtual void ValidateKeyDoesNotExist(string key)
		{
			if (!this.AllowDuplicateKeys && this.Exists(key))
				throw new ArgumentException("Key already exists in the collection: " + key);
		}

		protected override void InternalInsert(int index, object obj)
		{
			KeyedSubObjectBase keyed = obj as KeyedSubObjectBase;
			if (keyed != null && keyed.Key.Length > 0)
				this.ValidateKeyDoesNotExist(keyed.Key);
			base.InternalInsert(index, obj);
		}

		internal override void OnItemAdded(object obj)
		{
			KeyedSubObjectBase keyed = obj as KeyedSubObjectBase;
			if (keyed != null)
				keyed.AddedTo(this);
		}

		internal override void OnItemRemoved(object obj)
		{
			KeyedSubObjectBase keyed = obj as KeyedSubObjectBase;
			if (keyed != null)
				keyed.RemovedFrom(this);
		}
	}

	/// <summary>Enumerator over a copy of a collection's items.</summary>
	public abstract class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
	{
		private readonly object[] items;
		private int position = -1;

		protected DisposableObjectEnumeratorBase(SubObjectsCollectionBase collection)
		{
			// a copy of the items, so the collection may change while it is enumerated
			this.items = collection == null ? new object[0] : collection.All;
		}

		public object Current
		{
			get
			{
				if (this.position < 0 || this.position >= this.items.Length)
					throw new InvalidOperationException();
				return this.items[this.position];
			}
		}

		public bool MoveNext()
		{
			if (this.position < this.items.Length)
				this.position++;
			return this.position < this.items.Length;
		}

		public void Reset() { this.position = -1; }

		public void Dispose() { this.position = this.items.Length; }
	}
}
