using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
    #region DockablePanesCollection Class

	/// <summary>
	/// A collection of <see cref="DockablePaneBase"/> objects.
	/// </summary>
    [Serializable()]
    [System.ComponentModel.Editor(typeof(DockablePanesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.TypeConverter(typeof(PanesCollectionConverter))]
    public class DockablePanesCollection : KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback, IEnumerable
    {
        #region Member Variables

        /// <summary>
        /// Stays null until InitControl attaches a manager; until then adds and removes skip the
        /// manager callbacks.
        /// </summary>
        private UltraDockManager                        manager = null;
        private DockableGroupPane                       ownerPane = null;
        /// <summary>
        /// Raised by a deserialized Count so the restored list need not grow while it is filled.
        /// </summary>
        private int                                     initialCapacity = 5;

        #endregion // Member Variables

        #region Constructor

		/// <summary>
		/// Instantiates a new instance of a DockablePanesCollection.
		/// </summary>
		/// <param name="pane">The group pane that this panes collection belongs to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if pane parameter is null.</exception>
        internal DockablePanesCollection( DockableGroupPane pane )
        {
            if ( pane == null )
                throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_21") );

            this.ownerPane = pane;
        }

		/// <summary>
		/// Instantiates an instance of DockablePanesCollection, using the specified serialization information.
		/// </summary>
		/// <param name="info">A SerializationInfo object.</param>
		/// <param name="context">A SeralizationContext object.</param>
        protected DockablePanesCollection( SerializationInfo info, StreamingContext context )
        {
            // Entries are told apart by value type: pane entries carry their index as the name, so
            // they are matched by type rather than name.
            SerializationInfoEnumerator e = info.GetEnumerator();

            while ( e.MoveNext( ) )
            {
                SerializationEntry entry = e.Current;
                
                if ( entry.Value is DockablePaneBase )
                {
                    // Panes are added with InternalAdd, so no parent checks or manager
                    // notifications run while deserializing; handlers are attached later in
                    // OnDeserialization.
                    DockablePaneBase pane = (DockablePaneBase)Utils.DeserializeProperty( entry, typeof( DockablePaneBase ), null );

					if ( pane != null )
					{
                        base.InternalAdd( pane );
					}
                }
                else if ( entry.Name == "Count" )
                {
                    // Math.Max keeps the capacity at least 5 even when the stored count is
                    // smaller.
                    this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
                }
				// Need to persist tag otherwise the control data structures won't be serialized correctly.
				// 
                else if ( entry.Name == "Tag" )
                {
                    this.DeserializeTag( entry );
                }
            }
		} 

        #endregion // Constructor

		#region Base Class Overrides

        #region IsReadOnly

        /// <summary>
        /// Returns false.
        /// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property allows add/remove operations.
		/// </p>
		/// </remarks>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        #endregion // IsReadOnly

		#endregion // Base Class Overrides

        #region Indexer Properties

		/// <summary>
		/// Gets the item at the specific index in the collection.
		/// </summary>
        public DockablePaneBase this[ int index ] { get { return this.GetItem( index ) as DockablePaneBase; } }

		/// <summary>
		/// Gets the item with the specifed key from the collection.
		/// </summary>
        public DockablePaneBase this[ string key ] { get { return this.GetItem( key ) as DockablePaneBase; } }

        #endregion // Indexer Properties

		#region Properties

        #region Group

		/// <summary>
		/// Gets a <see cref="DockableGroupPane"/> object that contains the panes.
		/// </summary>
        public DockableGroupPane Group { get { return this.ownerPane; } }

        #endregion // Group

		#region InitialCapacity

		/// <summary>
		/// Gets the initial capacity of the collection.
		/// </summary>
        protected override int InitialCapacity { get { return this.initialCapacity; } }

        #endregion // InitialCapacity

		#endregion // Properties

        #region Methods

		/// <summary>
		/// Adds a pane to the collection.
		/// </summary>
		/// <param name="pane">The <see cref="DockablePaneBase"/> object to add to the collection.</param>
		public int Add( DockablePaneBase pane )
        {		
			// Appending at Count; if the pane is already present its current index is returned and
			// nothing moves.
			int index = this.InternalInsertPane( pane, this.Count );
			this.ownerPane.EnsureActiveTabIsSelected();
            this.NotifyPropChange( PropertyIds.PaneAdded );

			return index;
        }

		/// <summary>
		/// Adds a range of panes to the collection.
		/// </summary>
		/// <param name="panes">The panes to add to the collection.</param>
        public void AddRange( DockablePaneBase[] panes )
        {
            foreach ( DockablePaneBase pane in panes )
            {
				// Each pane runs the full insert checks, so a failing pane throws after the
				// earlier ones were already added.
				this.InternalInsertPane( pane, Count );
            }

			this.ownerPane.EnsureActiveTabIsSelected();
			this.NotifyPropChange( PropertyIds.PaneAddRange );
        }

		/// <summary>
		/// Removes all panes from the collection.
		/// </summary>
        public void Clear()
        {
			// Stays null when no manager is attached, so the ItemRemoved pass below is skipped
			// too.
			DockablePaneBase[] panesToClear = null;

            if ( this.manager != null )
            {
				// Copied to an array so the loops do not enumerate the collection while it is
				// changed.
				panesToClear = (DockablePaneBase[])this.All;

				foreach ( DockablePaneBase pane in panesToClear )
				{
					pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					// The group is told of each removal before the list is emptied and told it is
					// done only after.
					this.ownerPane.ItemRemoving( pane );

					// the pane may have been removed during an event
					if ( this.manager != null )
						this.manager.PaneRemoved( pane );
				}
            }

			// Panes are removed from the list only after all removing notifications have run.
			this.InternalClear();

			if ( panesToClear != null )
			{
				foreach ( DockablePaneBase pane in panesToClear )
					this.ownerPane.ItemRemoved( pane );
			}

			this.ownerPane.EnsureActiveTabIsSelected();
            this.NotifyPropChange( PropertyIds.PaneClear );
        }

		/// <summary>
		/// Inserts a pane to the collection at the specified index.
		/// </summary>
		/// <param name="pane">The <see cref="DockablePaneBase"/> object to insert.</param>
		/// <param name="index">The position on where to place the pane.</param>
        public void Insert( DockablePaneBase pane, int index )
        {		
			// Unlike Add, Insert does not call EnsureActiveTabIsSelected.
			this.InternalInsertPane( pane, index );
            this.NotifyPropChange( PropertyIds.PaneInsert );
        }

		/// <summary>
		/// Removes the specified pane from the collection.
		/// </summary>
        /// <param name="key">The key of the item to be removed.</param>
		/// <exception cref="System.ArgumentException">Thrown if key is not a member of the collection.</exception>
        public void Remove( string key )
        {
            // The key indexer returns null for a missing key, and Remove then throws
            // ArgumentException for it.
            this.Remove( this[ key ] );
        }

		/// <summary>
		/// Removes the specified pane from the collection.
		/// </summary>
		/// <param name="pane">The DockablePaneBase object to remove.</param>
		/// <exception cref="System.ArgumentException">Thrown if key is not a member of the collection.</exception>
        public void Remove( DockablePaneBase pane )
        {		
			// Also rejects null, since a null pane is never contained.
			if ( !this.Contains( pane ) )
				throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_22") );
            
			// Unhooked first so the pane's own change events during removal do not reach this
			// collection.
			pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// The group sees ItemRemoving while the pane is still in the list and ItemRemoved once
			// it is gone.
			this.ownerPane.ItemRemoving( pane );

			// the pane may have been removed during an event
			if ( this.manager != null )
			{
				this.manager.PaneRemoved( pane );
				
			}

			this.InternalRemove( pane );

			this.ownerPane.ItemRemoved( pane );

			this.ownerPane.EnsureActiveTabIsSelected();

            this.NotifyPropChange( PropertyIds.PaneRemove );
		}

		/// <summary>
		/// Removes the item at the specified position from the collection.
		/// </summary>
        /// <param name="index">The index of the item to remove from the collection.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown if index is less than zero or greater than the count of items in the collection.</exception>
        public void RemoveAt( int index )
		{
			// An out-of-range index fails in the indexer before Remove is reached.
			this.Remove( this[ index ] );
		}

		/// <summary>
		/// Returns the number of visible panes in the collection.
		/// </summary>
		/// <returns>The number of visible panes in the collection.</returns> 
		public int GetVisibleCount()
		{
			int count = 0;

			// Counts only panes whose IsVisible is true; hidden panes stay in the collection.
			foreach ( DockablePaneBase pane in this )
				if ( pane.IsVisible )
					++count;

			return count;
		}

		/// <summary>
		/// Returns the number of unpinned panes in the collection.
		/// </summary>
		/// <returns>The number of unpinned panes in the collection.</returns>
		public int GetUnpinnedCount()
		{
			int count = 0;

			foreach ( DockablePaneBase pane in this )
				if ( pane.IsUnpinned )
					++count;

			return count;
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the panes contained in the collection.
		/// </summary>
		/// <returns>An enumerator that can iterate through the panes contained in the collection.</returns>
        public new DockablePaneBaseEnumerator GetEnumerator( )
        {
            return new DockablePaneBaseEnumerator( this );
        }

		/// <summary>
		/// Returns the index of a pane that is in the "visible" list.  
		/// </summary>
		/// <param name="pane">The pane</param>
		/// <returns>The index of the specified pane in the collection of dockable panes that are visible.  If the pane is not 
		/// in that collection a -1 is returned.</returns>
		/// <remarks>
		/// <p class="body">
		/// The DockablePaneBase object has a visible property that is independent of whether it is parented to a DockableGroup. 
		/// This means it is possible to have panes that are included in a DockableGroupPane's Panes collection but returns
		/// false for it's Visible property.
		/// </p>
		/// <p class="body">
		/// When looking for all panes in the current UltraDockManager object that are visible, you need to first get the DockableGroup
		/// from the DockAreaCollection.Groups collection.  Then use its Panes collection. The panes collection includes all objects 
		/// independent of whether they are visible.  If you call the GetVisibleCount method on the DockablePanesCollection then the results 
		/// will not include those DockablePaneBase objects that are not visible.
		/// </p>
		/// <p class="body">
		/// The example below demonstrates this point.
		/// </p>
		/// <p class="code">
		/// [Visual Basic]
		/// Dim dockableGroup As DockableGroupPane = ultraDockManager.ControlContainer.DockAreaPanes.Groups( 0 )
		/// Dim count As Integer = dockableGroup.Panes.GetVisibleCount()
		/// 
		/// Dim pane As DockablePaneBase
		/// For Each pane In dockableGroup.Panes
		///     Dim position As Integer
		///     
		///     position = ( dockableGroup.Panes.GetVisiblePosition( pane ) )
		///     
		///     If pane.Visible Then
		///         'When the pane is visible then we can use the index from GetVisiblePosition
		///     Else
		///         'When the pane is not visible then we need to use some other index.
		///         position += dockableGroup.Panes.Count - count
		///     End If
		/// Next pane
		/// 
		/// [C#]
		/// DockableGroupPane dockableGroup = ( DockableGroupPane ) ultraDockManager.ControlContainer.DockAreaPanes.Groups[ 0 ];
		/// int count = dockableGroup.Panes.GetVisibleCount();
		/// 
		/// foreach ( DockablePaneBase pane in dockableGroup.Panes )
		/// {
		///     int position;
		///     
		///     position = dockableGroup.Panes.GetVisiblePosition( pane );
		///     
		///     if ( pane.Visible ) 
		///     {
		///         //When the pane is visible then we can use the index from GetVisiblePosition
		///     }
		///     else
		///     {
		///         //When the pane is not visible then we need to use some other index.
		///         position += dockableGroup.Panes.Count - count;
		///     }
		/// }
		/// </p>
		/// </remarks>	
		public int GetVisiblePosition( DockablePaneBase pane )
		{
			// Position among visible panes only, e.g. with panes A hidden, B visible, C visible, C
			// gets 1.
			int count = 0;

			foreach ( DockablePaneBase temp in this )
			{
				if ( temp.IsVisible )
				{
					if ( temp == pane )
						return count;

					++count;
				}
			}

			// A hidden pane or one not in this collection returns -1.
			return -1;
		}

        /// <summary>
        /// Attaches or detaches the manager; passing the current manager again does nothing.
        /// </summary>
        internal void InitControl( UltraDockManager manager, DockableGroupPane ownerPane )
        {
            // The early return also skips updating ownerPane when the manager is unchanged.
            if (manager == this.manager)
				return;

            this.manager = manager;
            this.ownerPane = ownerPane;

			// ensure the sub object's parents are correct
			foreach ( DockablePaneBase pane in this )
			{
				if ( this.manager != null )
				{
					// Each pane is reparented to match the group's docked state before it is given
					// the manager.
					if ( this.ownerPane.DockedState == DockedState.Floating )
						pane.SetParentFloating( this.ownerPane );
					else
						pane.SetParentDocked( this.ownerPane );
				}

				// Runs with a null manager too, so detaching passes null down to every pane.
				pane.InitControl( this.manager );
			}
        }

        #endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// Creates an typed array.
		/// </summary>
        protected override object[] CreateArray()
        {
            // A typed array lets callers such as Clear cast All to DockablePaneBase[].
            return new DockablePaneBase[ this.Count ];
        }

		/// <summary>
		/// Called when the prop change is raised by one of its child objects.
		/// </summary>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            // notify the page's owner that something changed
			if ( propChange.Source is DockablePaneBase )
				this.NotifyPropChange( PropertyIds.DockablePaneBase, propChange );

            // call the base to allow notifyprop to be called
            base.OnSubObjectPropChanged( propChange );
        }

        #endregion // Overrides

		#region Private Methods

		/// <summary>
		/// Inserts a pane into the collection.
		/// </summary>
		/// <param name="pane">The pane</param>
		/// <param name="index">The index where to insert the pane</param>
		/// <returns>The index to where the pane was inserted.</returns>
		private int InternalInsertPane( DockablePaneBase pane, int index )
		{
			// Checks run in order: null, dock area panes, already present, manager mismatch,
			// existing parent, then group rules.
			if ( pane == null )
				throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_23") );

			if ( pane is DockAreaPane )
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_24") );

			// A duplicate add is ignored and reports the existing index, not the requested one.
			if ( this.Contains( pane ) )
				return this.IndexOf( pane );

			// A pane may join only when either side has no manager or both share the same one.
			if ( pane.Manager != null && this.manager != null && pane.Manager != this.manager )
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_5"));

			// A pane must be detached from any other group before it is added.
			if ( pane.Parent != null)
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_25") );

			// the owning group must be able to parent the pane
			//
			if ( !this.ownerPane.CanParent( pane ) )
				throw new NotSupportedException( string.Format( Shared.SR.GetString("LE_V2_Exception_26"), pane, this.ownerPane ) );
                
            // respect all index limits
            if ( index > this.Count )
                index = this.Count;
            else if ( index < 0 )
                index = 0;

			// The index is clamped first, so out-of-range positions append or prepend instead of
			// throwing.
			this.InternalInsert( index, pane );

			this.ownerPane.ItemAdded( pane );

			// Hooked after ItemAdded, so changes made while the group takes the pane are not
			// forwarded.
			pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.manager != null )
			{
				// The pane gets the manager before the manager is told of it.
				pane.InitControl( this.manager );
				this.manager.PaneAdded( pane );
			}

			return index;
		}

		#endregion // Private Methods

        #region ISerializable Members

		/// <summary>
		/// Restricts direct callers to code holding serialization formatter permission.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			// Count is written first; entry names are the positions, e.g. "0", "1", matching what
			// the constructor reads.
			Utils.SerializeProperty(info, "Count", this.Count);
            for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString( ), this[ i ] );

			// Need to persist tag otherwise the control data structures won't be serialized correctly.
			//
			this.SerializeTag( info );
        } 

        #endregion // ISerializable Members

        #region IDeserializationCallback Members

		/// <summary>
		/// Runs after the whole graph is restored, so handlers attach to fully built panes.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
            foreach ( DockablePaneBase pane in this )
                pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion // IDeserializationCallback Members

        #region IEnumerable Members

        /// <summary>
        /// Non-generic enumeration is used by serialization, so while the manager is serializing a
        /// filtered enumerator is returned.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            // if we are serializing...then only return
            // the panes that are visible
            if (this.manager != null &&
                this.manager.IsSerializing)
            {
                return new SerializablePaneEnumerator(this, this.manager);
            }

            return this.GetEnumerator();
        }
        #endregion
    }
	#endregion // DockablePanesCollection Class

	#region DockablePaneBaseEnumerator Class

	/// <summary>
	/// Enumerator for DockablePanesCollection.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// This type supports the .NET Framework infrastructure and is not intended to be used directly from your code.
	/// </p>
	/// <p class="note">
	/// The enumerator returns values of type <see cref="DockablePaneBase"/>
	/// </p>
	/// </remarks>
	/// <seealso cref="DockablePanesCollection"/>
	/// <seealso cref="SerializablePaneEnumerator"/>
    public class DockablePaneBaseEnumerator : DisposableObjectEnumeratorBase
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="collection">The collection to enumerate.</param>
        public DockablePaneBaseEnumerator ( DockablePanesCollection collection ) : base( collection )
        {
        }

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
        public new DockablePaneBase Current 
        { 
            get 
            { 
                return (DockablePaneBase)base.Current; 
            } 
        }
    }
	#endregion // DockablePaneBaseEnumerator Class

	#region PanesCollectionConverter Class

	/// <summary>
	/// PanesCollectionConverter
	/// </summary>
    public class PanesCollectionConverter : TypeConverter
    {
		/// <summary>
		/// Constructor
		/// </summary>
        public PanesCollectionConverter() : base()
        {
        }

		/// <summary>
		/// Returns whether this object supports properties, using the specifed context.
		/// </summary>
		/// <param name="context">Type descripter context.</param>
		/// <returns></returns>
        public override bool GetPropertiesSupported( ITypeDescriptorContext context )
        {
            return true;
        }

		/// <summary>
		/// Returns a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext.</param>
		/// <param name="value">An Object that specifies the type of array for which to get properties.</param>
		/// <param name="attributes">An array of type Attribute that is used as a filter.</param>
		/// <returns></returns>
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection props = null;

            SubObjectsCollectionBase panesCollection = value as SubObjectsCollectionBase;

			if ( panesCollection != null && panesCollection.Count > 0 )
            {
                System.ComponentModel.PropertyDescriptor[] panes = new System.ComponentModel.PropertyDescriptor[panesCollection.Count];

                for (int i = 0; i < panesCollection.Count; i++ )
                {
                    DockablePaneBase pane = panesCollection.GetItem( i ) as DockablePaneBase;

                    if (pane != null)
                    {
                        // Names are type name plus position, e.g. "DockableControlPane[2]".
                        string name = pane.GetType( ).Name + string.Format( "[{0}]", i );

                        // Slots stay null for items that are not panes.
                        panes[ i ] = new DockablePanePropertyDescriptor( pane, name );
                    }
                }

                props = new System.ComponentModel.PropertyDescriptorCollection( panes );
            }

            return props;
        }
    }
	#endregion // PanesCollectionConverter Class

	#region DockablePanePropertyDescriptor Class

	/// <summary>
	/// PropertyDescriptor for a pane in a DockablePanesCollection.
	/// </summary>
    public class DockablePanePropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// The descriptor is bound to this one pane; the component argument of its overrides is
        /// ignored.
        /// </summary>
        DockablePaneBase pane = null;
        string name = null;
        Type objType;

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="pane">The <see cref="DockablePaneBase"/> object.</param>
		/// <param name="name">The name of the property.</param>
        public DockablePanePropertyDescriptor(DockablePaneBase pane, string name)
            : base( name, null )
        {
            this.pane = pane;
            this.name = name;
            this.objType = pane.GetType( );
        }

		#region Base Class Overrides

        #region Category

		/// <summary>
		/// When overridden in a derived class, gets the name of the category to which the member belongs, as specified in the CategoryAttribute.
		/// </summary>
        public override string Category
        {
            get
            {
                return this.objType.Name;
            }
        }

        #endregion //Category

        #region ComponentType

		/// <summary>
		/// When overridden in a derived class, gets the type of the component this property is bound to.
		/// </summary>
        public override Type ComponentType
        {
            get
            {
                return this.objType;
            }
        }

        #endregion //ComponentType

        #region IsReadOnly

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether this property is read-only.
		/// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        #endregion //IsReadOnly

        #region PropertyType

		/// <summary>
		/// When overridden in a derived class, gets the type of the property.
		/// </summary>
        public override Type PropertyType
        {
            get
            {
                return this.objType;
            }
        }

        #endregion //PropertyType

        #region CanResetValue

		/// <summary>
		/// When overridden in a derived class, returns whether resetting an object changes its value.
		/// </summary>
		/// <param name="component">The component to test for reset capability.</param>
		/// <returns></returns>
        public override bool CanResetValue(object component)
        {
            return true;
        }

        #endregion //CanResetValue

        #region GetValue

		/// <summary>
		/// When overridden in a derived class, gets the current value of the property on 
		/// a component.
		/// </summary>
		/// <param name="component">The component with the property for which to retrieve the value</param>
		/// <returns></returns>
        public override object GetValue(object component)
        {
            return this.pane;
        }

        #endregion //GetValue

        #region ResetValue
        
		/// <summary>
		/// When overridden in a derived class, resets the value for this property of 
		/// the component.
		/// </summary>
		/// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
            // Reset acts on the held pane, whatever component is passed.
            pane.Reset();
        }

        #endregion //ResetValue

        #region SetValue

		/// <summary>
		/// When overridden in a derived class, sets the value of the component to a different value.
		/// </summary>
		/// <param name="component">The component with the property value that is to be set.</param>
		/// <param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {
        }

        #endregion //SetValue

        #region ShouldSerializeValue

		/// <summary>
		/// When overridden in a derived class, indicates whether the value of this property needs to be persisted.
		/// </summary>
		/// <param name="component">The component with the property to be examined for persistence.</param>
		/// <returns></returns>
        public override bool ShouldSerializeValue(object component)
        {
            return pane.ShouldSerialize();
        }

        #endregion ShouldSerializeValue

        #endregion // Base Class Overrides
    }

	#endregion // DockablePanePropertyDescriptor Class

	#region DockablePanesCollectionEditor Class

	/// <summary>
	/// Description for DockablePanesCollectionEditor.
	/// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
	public class DockablePanesCollectionEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Gets the editor style used by the EditValue method
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			// None means the designer shows no drop-down or dialog button for this collection.
			return System.Drawing.Design.UITypeEditorEditStyle.None;
		}
	} 
	#endregion // DockablePanesCollectionEditor Class
}
