namespace Infragistics.Win.UltraWinDock
{
	using System;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Security.Permissions;
	using System.Runtime.Serialization;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
    

	/// <summary>
	/// Collection of <see cref="DockableControlPane">DockableControlPane</see> instances.
	/// </summary>
	[Serializable()]
    [TypeConverter( typeof( PanesCollectionConverter ) )]
    [Editor( typeof( DockablePanesCollectionEditor ), typeof( UITypeEditor ) )]
	public class DockableControlPanesCollection : KeyedSubObjectsCollectionBase, ISerializable, System.Collections.IEnumerable, IDeserializationCallback
    {
        #region Member Variables

        private int initialCapacity = 5;
        [NonSerialized()]
		private UltraDockManager manager;

        #endregion Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <tt>DockableControlPanesCollection</tt> class.
		/// </summary>
        internal DockableControlPanesCollection() { }

		/// <summary>
		/// Constructor for deserialization
		/// </summary>
		protected DockableControlPanesCollection( SerializationInfo info, StreamingContext context )
		{
			// Loop through the SerializationInfo's collection to get its contents.
			SerializationInfoEnumerator infoEnumerator = info.GetEnumerator();
			// Panes are stored under their index as the name, so any entry whose value is a pane
			// is added in the order the entries are enumerated. Count and Tag are recognised by
			// their names instead.
			while (infoEnumerator.MoveNext())
			{
                SerializationEntry entry = infoEnumerator.Current;

                // save objects that got serialized with their key
                if (entry.Value is DockableControlPane)
                {
                    // A pane that deserializes to null is skipped, so the collection can end up
                    // holding fewer panes than the stored Count.
                    DockableControlPane newDefinition = (DockableControlPane)Utils.DeserializeProperty(entry, typeof(DockableControlPane), null);
                    if (newDefinition != null)
						this.InternalAdd(newDefinition);
                }
                else
                {
                    switch (entry.Name)
                    {
                        // InitialCapacity only ever grows here; the default of 5 is kept when the
                        // stored Count is smaller.
                        case "Count":
                            // in VB.NET, a reference to Form1 before its fully initialized 
                            // could mess things up, so we always store the Count, and since
                            // the Capacity of the underlying collection will dictate how many
                            // items it can hold before blowing up, we Max the two values together
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
                            break;
                        case "Tag":
							this.DeserializeTag(entry);
                            break;
                    }
                }
			}

		}
        #endregion //Constructor
        
        #region Base Class Property Implementations

		#region IsReadOnly

		/// <summary>
		/// Overridden. Returns false.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion IsReadOnly

        #region InitialCapacity

        /// <summary>
		/// Returns the initial number of items for which space will be reserved in the internal list. (Read Only)
		/// </summary>					
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }


        #endregion //InitialCapacity	

        #endregion Base Class Property Implementations

		#region Properties

        #region Indexer Props

        #region this[int index]
        /// <summary>
        /// Returns the Pane instance at the specified index. (Read Only)
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if index is less than 0 or greater than or equal to count.</exception>
        public DockableControlPane this[int index]
        {
            get { return this.GetItem(index) as DockableControlPane; }
        }
        #endregion //this[int index]

        #region this[string key]
        /// <summary>
        /// Returns the Pane instance with the specified key. (Read Only)
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if index is less than 0 or greater than or equal to count.</exception>
        public DockableControlPane this[string key]
        {
            get { return this.GetItem(key) as DockableControlPane; }
        }
        #endregion //this[string key]

        #region this[Control]
        /// <summary>
        /// Returns the Pane instance with the specified control, or null if there is none. (Read Only)
        /// </summary>
        public DockableControlPane this[Control control]
        {
            get
            {
				foreach ( DockableControlPane pane in this )
				{
                    // Matches by reference, so a null control finds the first pane that has no
                    // control.
                    if (pane.Control == control)
                        return pane;
				}

				return null;
            }
        }
		#endregion //this[Control control]

		#endregion Indexer Props
				
		#region Manager



		internal UltraDockManager Manager
		{
			get
			{
				return this.manager;
			}
		}
		#endregion Manager

		#region SerializablePaneCount

		/// <summary>
		/// Returns the count of DockableControlPane panes that should be serialized.
		/// </summary>
		internal int SerializablePaneCount
		{
			get
			{
				// Outside design mode, or with no manager, every pane counts, which matches
				// ShouldSerializePane returning true in that case.
				if ( this.Manager == null || ! this.Manager.IsDesignMode )
					return this.Count;

				// we already know that they are in IDE
				// determine how many panes will get serialized
				int paneCount = 0;
				for ( int i = 0, count = this.Count; i < count; i++ )
				{
					if ( this.ShouldSerializePane( this[i] ) )
						paneCount++;
				}

				return paneCount;
			}
		}

		#endregion Manager

        #endregion Properties

		#region Methods

		#region Contains(Control control)

		/// <summary>
		/// Returns true if a pane with the specified definition
		/// instance is already in the collection.
		/// </summary>
		/// <returns>True if the specified definition instance already exists in the collection.</returns>
		public bool Contains( Control control  )
		{
			foreach ( DockableControlPane pane in this )
			{
				if ( pane.Control == control )
					return true;
			}

			return false;
		}

		#endregion Contains(string key)	
        
        #region AddRange

		/// <summary>
		/// Adds an array of panes to the collection.
		/// </summary>
		/// <param name="panes">Array of panes to add.</param>
		public void AddRange( DockableControlPane[] panes)
		{
            // Panes are appended one at a time through the same rules as Add, so duplicates are
            // skipped. A single ControlPaneAdded notification is raised after the whole array has
            // been added.
            foreach (DockableControlPane pane in panes)
                this.InternalInsertPane(pane, this.Count);

            this.NotifyPropChange(PropertyIds.ControlPaneAdded);
		}

		#endregion AddRange	
        
        #region Add

        #region (DockableControlPane pane)

        /// <summary>
		/// Adds the specified Pane instance to the collection.
		/// </summary>
		/// <param name="pane">Pane that is to be added to the collection.</param>
		public int Add( DockableControlPane pane )
		{
            int index = this.InternalInsertPane(pane, this.Count);
            this.NotifyPropChange(PropertyIds.ControlPaneAdded);
			return index;
		}

		#endregion //Add (DockableControlPane pane)

        #region ()
        /// <summary>
        /// Adds a new document to the collection.
        /// </summary>
        /// <returns>The newly created document pane.</returns>
        public DockableControlPane Add()
        {
            return this.Add(null, null);
        }
        #endregion //()

        #region (string key)
        /// <summary>
        /// Adds a new document to the collection.
        /// </summary>
        /// <param name="key">The Key to assign to the new document</param>
        /// <returns>The newly created document pane.</returns>
        public DockableControlPane Add(string key)
        {
            return this.Add(key, null);
        }
        #endregion //(string key)

        #region (Control control)
        /// <summary>
        /// Adds a new document to the collection.
        /// </summary>
        /// <param name="control">The control to serve as the new document.</param>
        /// <returns>The newly created document pane.</returns>
        public DockableControlPane Add(Control control)
        {
            return this.Add(null, control);
        }
        #endregion //(Control control)

        #region (string key, Control control)
        /// <summary>
        /// Adds a new document to the collection.
        /// </summary>
        /// <param name="key">The Key to assign to the new document</param>
        /// <param name="control">The control to serve as the new document.</param>
        /// <returns>The newly created document pane.</returns>
        public DockableControlPane Add(string key, Control control)
        {
            return this.Add(key, string.Empty, control);
        }
        #endregion //(string key, Control control)

        #region (string key, string text, Control control)
        /// <summary>
        /// Adds a new document to the collection.
        /// </summary>
        /// <param name="key">The Key to assign to the new document</param>
        /// <param name="control">The control to serve as the new document.</param>
        /// <param name="text">The text to display on the tab of the new document</param>
        /// <returns>The newly created document pane.</returns>
        public DockableControlPane Add(string key, string text, Control control)
        {
            DockableControlPane pane = new DockableControlPane(key, text, control);
            this.Add(pane);
            return pane;
        }
        #endregion //(string key, string text, Control control)

        #endregion //Add
		
		#region Clear
		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
            // BeforeClear fires while the panes are still present, and AfterClear fires after
            // ControlPaneClear has been raised.
            this.OnBeforeClear(EventArgs.Empty);

			// Panes are detached and the manager is told only when a manager is set. Without one,
			// the list is simply emptied, and the pane handlers are not removed here.
			if ( this.manager != null )
			{
				foreach ( DockableControlPane pane in this )
				{
					pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					// notify the manager the pane has been removed
					this.manager.ControlPaneRemoved( pane );
				}
			}

			this.InternalClear();

            this.NotifyPropChange(PropertyIds.ControlPaneClear);

            this.OnAfterClear(EventArgs.Empty);
		}
		#endregion //Clear
        
        #region Insert, Remove
        /// <summary>
        /// Adds a pane to the collection.
        /// </summary>
        /// <param name="pane">Pane to be added.</param>
		/// <param name="index">Index of item in collection</param>
        public void Insert(DockableControlPane pane, int index)
        {
            this.InternalInsertPane(pane, index);

            this.NotifyPropChange(PropertyIds.ControlPaneInsert);
        }

		/// <summary>
		/// Removes the specified pane from the collection
		/// </summary>
        /// <param name="pane">Pane that is to be removed from the collection.</param>
		public void Remove( DockableControlPane pane )
		{
			// Detaching and notifying happen before removal, so the manager still sees the pane in
			// the collection when ControlPaneRemoved is called.
			pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// notify the manager the pane has been removed
			if ( this.manager != null )
				this.manager.ControlPaneRemoved( pane );
			

			this.InternalRemove( pane );

            this.NotifyPropChange(PropertyIds.ControlPaneRemoved);
		}
        #endregion //Insert, Remove

		#region Remove(Control control)

		/// <summary>
		/// Removes the control from the collection.
		/// </summary>
		public void Remove( Control control )
        {

            DockableControlPane pane = null;
            foreach ( DockableControlPane p in this )
            {
                if (p.Control == control)
                {
                    pane = p;
                    break;
                }
            }

			// if we didn't find a pane for the
			// control there is nothing to remove
			if ( pane == null )
				return; 

			// Only the first pane that hosts the control is removed.
			this.Remove( pane );
		}

		#endregion //Remove(Control control)

		#region Remove(string key)
		/// <summary>
		/// Removes the Pane with the specified key from the collection.
		/// </summary>
		/// <param name="key">Key of the item to be removed from the collection.</param>
		public void Remove( string key )
		{
			// A key that matches no pane passes whatever the string indexer returns straight to
			// Remove(pane).
			this.Remove( this[ key ] );
		}
		#endregion Remove(string key)

		#region RemoveAt(int index)
		/// <summary>
		/// Removes the Pane at the specified index from the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public void RemoveAt( int index )
		{
			this.Remove( this[ index ] );
		}
		#endregion //RemoveAt(int index)	
		
		#region GetEnumerator

        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>An System.Collections.IEnumerator that can be used to iterate through the collection.</returns>
		public DockableControlPaneEnumerator GetEnumerator()
		{
			return new DockableControlPaneEnumerator( this );
		}

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // At design time, plain IEnumerable enumeration, which the designer's serialization
            // goes through, yields only panes that should be saved. The typed GetEnumerator used
            // by foreach inside this class still visits every pane.
            if ( this.manager != null && this.manager.IsDesignMode )
                return new SerializableDockableControlPaneEnumerator( this );

            return this.GetEnumerator();
        }

        #endregion // GetEnumerator

		#region InitControl

		internal void InitControl( UltraDockManager manager )
		{
            // Binding to the same manager again is a no-op, so the panes are not re-initialized.
            if (manager == this.manager)
                return;

            this.manager = manager;

			foreach ( DockableControlPane pane in this )
				pane.InitControl( manager );
		}

		#endregion //InitControl	

		// Sort the serialized dockable control panes so that when you view the xml file
		// you can see the order of the tabs in the tab group in the order in which
		// they are stored in the xml file.
		// 		
		#region SortSerializedControlPanes

		internal void SortSerializedControlPanes( )
		{
			// This reorders the underlying list directly and raises no property-change
			// notification.
			List.Sort( new SerializedControlPaneComparer( ) );
		}

		#region SerializedControlPaneComparer Class
		
		private class SerializedControlPaneComparer : System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare ( object x, object y ) 
			{
				DockableControlPane pane1 = x as DockableControlPane;
				DockableControlPane pane2 = y as DockableControlPane;

				if ( null == pane1 && null == pane2 )
					return 0;

				if ( null == pane1 ) 
					return -1;

				if ( null == pane2 ) 
					return 1;

				// Panes are ordered by SerializedControlPaneIndex. Nulls sort before any pane, and
				// two nulls compare as equal.
				return pane1.SerializedControlPaneIndex.CompareTo( pane2.SerializedControlPaneIndex ); 
			}
		}

		#endregion SerializedControlPaneComparer Class

		#endregion // SortSerializedControlPanes

        #region ShouldSerializePane

		internal bool ShouldSerializePane( DockableControlPane pane )
		{
			// Runtime and unbound collections keep every pane. The design-time rules below apply
			// only inside the designer.
			if ( this.Manager == null || ! this.Manager.IsDesignMode )
				return true;

			// we already know that they are in IDE
			// we don't want to save reference controls that are added in the IDE
			if ( this.Manager != null && this.Manager.IsSerializing && this.Manager.IsInheritedPane( pane ) )
				return false;
			

			// verify that the control is not a child of another control
			// that is also in the ControlPanes collection
			return ! pane.HasParent;
		}

		#endregion // ShouldSerializePane

		#endregion Methods

        #region Base Class Overrides

		#region	CreateArray

		/// <summary>
		/// Creates an array of proper type.
		/// </summary>
		/// <returns>An array of <see cref="DockableControlPane">DockableControlPane</see> instances.</returns>
		protected override object[] CreateArray()
		{
			return new DockableControlPane[ this.Count ];
		}
		#endregion //CreateArray	
        
		#region	OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a sub object notifies of a property change.
		/// </summary>
		/// <param name="propChange">Object describing change.</param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
            // wrap the notification we are transmitting upwards...
            if (propChange.Source is DockableControlPane)
            {
                // A pane's change is wrapped under the DockableControlPane property id before the
                // base handling also processes it.
                this.NotifyPropChange(PropertyIds.DockableControlPane, propChange);
            }

			// Obey base's behavior.
			//
			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged	
        #endregion //Base Class Overrides

        #region Private Members
        private int InternalInsertPane(DockableControlPane pane, int index)
        {
            if (pane == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_V2_Exception_4"));

            // Adding a pane that is already in the collection does not move or duplicate it; its
            // current index is returned, and Add still raises ControlPaneAdded.
            if (this.Contains(pane))
                return this.IndexOf(pane);

            // A pane already bound to a different manager cannot join this collection. A pane that
            // has no manager, or a collection that has no manager yet, is accepted.
            if (pane.Manager != null && this.manager != null && pane.Manager != this.manager)
                throw new NotSupportedException(Shared.SR.GetString("LE_V2_Exception_5"));

            // An out-of-range index is clamped rather than rejected. For example, with 3 panes,
            // index 10 becomes 3 (append) and index -2 becomes 0.
            if (index > this.Count)
                index = this.Count;
            else if (index < 0)
                index = 0;

            base.InternalInsert(index, pane);

            // The handler is attached only after the pane is in the list, so that
            // OnSubObjectPropChanged can forward the pane's changes upward. Remove and Clear
            // detach it again.
            pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // If the collection has no manager yet, panes are bound later, when InitControl runs
            // for the whole collection.
            if (this.manager != null)
                pane.InitControl(this.manager);

            // Returns the clamped index at which the pane was inserted, not the index that was
            // passed in.
            return index;
        }
        #endregion //Private Members

        #region ISerializable interface implementation

        #region GetObjectData
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // Count is always written as the full count, even when panes with a parent are skipped
            // below. The reader only uses it to size the list, via Math.Max.
            Utils.SerializeProperty(info, "Count", this.Count);
            
            for (int i = 0; i < this.Count; i++)
            {
                DockableControlPane pane = this[i];

                // A pane with a parent is not written. The entry names are the original indexes,
                // so they can have gaps, for example "0" and "2" with no "1".
                if (!pane.HasParent)
                    Utils.SerializeProperty(info, i.ToString(), pane);
            }

			this.SerializeTag( info );
		}

		#endregion //GetObjectData

		#endregion //ISerializeable interface implementation
		
		#region Events

        #region BeforeClear/AfterClear Events
        internal event EventHandler BeforeClear;
        internal event EventHandler AfterClear;

        internal void OnBeforeClear(EventArgs e)
        {
            if (this.BeforeClear != null)
                this.BeforeClear(this, e);
        }

        internal void OnAfterClear(EventArgs e)
        {
            if (this.AfterClear != null)
                this.AfterClear(this, e);
        }
        #endregion //BeforeClear/AfterClear Events

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// Event handlers are not serialized, so they are attached again here once the whole graph
		/// has been deserialized. The constructor adds panes through InternalAdd, which does not
		/// attach them.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			foreach(DockableControlPane pane in this)
				pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion //IDeserializationCallback.OnDeserialization

        #endregion //Events
	}

    #region DockableControlPaneEnumerator

    /// <summary>
    /// Type-safe enumerator for enumerating DockableControlPanesCollection collections
    /// </summary>
	public class DockableControlPaneEnumerator : DisposableObjectEnumeratorBase
    {
        /// <summary>
        /// Initializes a new <see cref="DockableControlPaneEnumerator"/>
        /// </summary>
        /// <param name="collection">The collection over which to enumerate.</param>
        public DockableControlPaneEnumerator(DockableControlPanesCollection collection)
            : base(collection)
        {
        }

        /// <summary>Gets the current element in the collection.</summary>
        public new DockableControlPane Current { get { return (DockableControlPane)((System.Collections.IEnumerator)this).Current; } }
       
    }
    #endregion //DockableControlPaneEnumerator

	#region SerializableDockableControlPaneEnumerator

	/// <summary>
	/// Enumerator for enumerating DockableControlPane collections. (In Design Mode Only)
	/// </summary>
	public class SerializableDockableControlPaneEnumerator : System.Collections.IEnumerator
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SerializableDockableControlPaneEnumerator"/>
		/// </summary>
		/// <param name="collection">The collection over which to enumerate.</param>
		public SerializableDockableControlPaneEnumerator( DockableControlPanesCollection collection )
		{
			if ( collection == null )
				throw new ArgumentNullException();

			this.collection = collection;
		}

		#endregion Constructor

		#region Current

		private DockableControlPane Current
		{
			get { return ( (System.Collections.IEnumerator)this ).Current as DockableControlPane; }
        }

		#endregion Current

        #region Variables
		
		private DockableControlPanesCollection collection;
		private int index = -1;

        #endregion Variables

        #region MoveNext
        /// <summary>
        /// Moves to next element in the collection. 
        /// </summary>
        /// <returns>If no more elements are left returns false; otherwise true.</returns>
		bool System.Collections.IEnumerator.MoveNext()
		{
			// Starts from the last returned position, so each call resumes after the current pane.
			// A pane is returned only if the collection would save it; panes that would not be
			// saved are stepped over. If none remain, index is left unchanged and false is
			// returned.
			int startIndex = this.index;
			while ( startIndex < this.collection.Count )
			{
				startIndex++;
				// Checking again after the increment keeps the indexer from being called with a
				// position equal to Count.
				if ( startIndex >= this.collection.Count )
					break;

				DockableControlPane pane = this.collection[ startIndex ];
				if ( this.collection.ShouldSerializePane( pane ) )
					break;
			}

			// Reaching Count means no further pane was found, so the enumerator stays where it
			// was.
			if ( startIndex < this.collection.Count )
			{
                this.index = startIndex;
				return true;
			}

			return false;
        }
        #endregion //MoveNext

        #region Current
        /// <summary>Gets the current element in the collection.</summary>
        object System.Collections.IEnumerator.Current
        {
            get { return this.collection[this.index]; }
        }
        #endregion //Current

        #region Reset
        /// <summary>Resets the enumerator</summary>
        void System.Collections.IEnumerator.Reset()
        {
            this.index = -1;
        }
        #endregion //Reset
    }
	#endregion SerializableDockableControlPaneEnumerator
}
