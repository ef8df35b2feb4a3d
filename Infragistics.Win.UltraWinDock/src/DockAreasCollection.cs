#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions; // for serialization
using System.Runtime.Serialization; // for serialization
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion Using directives

namespace Infragistics.Win.UltraWinDock
{
	#region DockAreasCollection class

	/// <summary>
	/// Collection of <see cref="DockAreaPane"/> instances.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( PanesCollectionConverter ) )]
    [Editor(typeof(DockablePanesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class DockAreasCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback, System.Collections.IEnumerable
	{

		#region Private Variables
		private UltraDockManager manager;
		private int initialCapacity = 5;
		#endregion

		#region Constructors
		internal DockAreasCollection ( )
		{
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Panes are recognised by their value type, not by entry name, and are added in the order
		/// the entries are read. InternalAdd is used here, so the SubObjectPropChanged handlers are
		/// attached later, in OnDeserialization.
		/// </summary>
		protected DockAreasCollection( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) 
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				if (entry.Value is DockAreaPane) 
				{
					DockAreaPane pane = (DockAreaPane)Utils.DeserializeProperty( entry, typeof(DockAreaPane), null );

					if (pane != null)
						this.InternalAdd( pane );
				}
				else switch (entry.Name)
				{
					case "Count":
						// The stored count can only raise the capacity. A saved count of 12 gives
						// 12, and a saved count of 2 keeps the default of 5.
						this.initialCapacity =  Math.Max( initialCapacity, 
							(int)Utils.DeserializeProperty( entry, typeof(int),this.initialCapacity ) );
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
				}
			}
		}
		#endregion

		#region IsReadOnly

		/// <summary>
		/// Indicates whether the collection is read only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		#endregion IsReadOnly

		#region this[int]

		/// <summary>
		/// Indexer for the collection.
		/// </summary>
		public DockAreaPane this[ int index ]
		{
			get { return this.GetItem( index ) as DockAreaPane; }
		}
		#endregion this[int]

		#region this[string]

		/// <summary>
		/// Indexer for the collection. Note this method is case-sensitive.
		/// </summary>
		public new DockAreaPane this[ string key ]
		{
			get { return this.GetItem( key ) as DockAreaPane; }
		}
		#endregion this[string]

		#region InitialCapacity

		/// <summary>
		/// Specifies the initial capacity of the internal array when items first get added to the array.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		#endregion InitialCapacity

		#region Add

		/// <summary>
		/// Adds the spcified docked area pane item to the collection.
		/// </summary>
		/// <param name="pane">Pane to add to the collection.</param>
		public int Add( DockAreaPane pane )
		{
			// Always add it at the end
			int index = this.InternalInsertPane( pane, this.Count );
			// Returns the append index. RepositionBasedOnDockedBefore may move the pane afterwards
			// when it runs.
			this.RepositionBasedOnDockedBefore( );
			this.NotifyPropChange( PropertyIds.DockAreaAdded );

			return index;
		}

		/// <summary>
		/// Adds an array of docked area panes to the collection.
		/// </summary>
		/// <param name="panes">Collection of DockAreaPanes to add.</param>
		public void AddRange( DockAreaPane[] panes )
		{
			foreach ( DockAreaPane pane in panes )
			// Always add it at the end
				this.InternalInsertPane( pane, this.Count );
			
			this.RepositionBasedOnDockedBefore( );
			this.NotifyPropChange( PropertyIds.DockAreaAddRange );
		}		

		/// <summary>
		/// Adds a new <see cref="DockAreaPane"/>, docks it at the specified location and returns it to the caller.
		/// </summary>
		/// <param name="location">Location to dock the new DockAreaPane at.</param>
		/// <returns>A new <see cref="DockAreaPane"/> instance.</returns>
		public DockAreaPane Add( DockedLocation location )
		{
			return this.Add( location, null );
		}

		/// <summary>
		/// Adds a new <see cref="DockAreaPane"/>, docks it at the specified location with the specified key and returns it to the caller.
		/// </summary>
		/// <param name="location">Location to dock the new DockAreaPane at.</param>
		/// <param name="key">Key of the new DockAreaPane object being created.</param>
		/// <returns>A new <see cref="DockAreaPane"/> instance.</returns>
		public DockAreaPane Add( DockedLocation location, string key )
		{
			DockAreaPane pane = new DockAreaPane ( location, key );

			this.Add( pane );

			return pane;
		}

		#endregion Add

		#region Clear

		/// <summary>
		/// Clears the collection. 
		/// </summary>
		public void Clear( )
		{
			// Panes are detached and reported to the manager while the list still holds them, and
			// only then is the list emptied.
			if ( null != this.manager )
			{
				foreach ( DockAreaPane pane in this )
				{
					pane.DockedBefore = Guid.Empty;
					pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.manager.PaneRemoved( pane );
				}
			}

			this.InternalClear( );

			this.NotifyPropChange( PropertyIds.DockAreaClear );
		}

		#endregion Clear

		#region Insert

		/// <summary>
		/// Inserts an element (DockArea) at the specified index within the collection
		/// </summary>
		/// <param name="pane">Pane to insert.</param>
		/// <param name="index">Index to insert the pane at.</param>
		public void Insert( DockAreaPane pane, int index )
		{
			// Unlike Add, Insert neither reorders by DockedBefore nor rewrites the links.
			this.InternalInsertPane( pane, index );
			this.NotifyPropChange( PropertyIds.DockAreaInsert );
		}

		#endregion Insert

		#region Remove

		/// <summary>
		/// Removes the item with the specified key.
		/// </summary>
		/// <param name="key">Value of the key to compare.</param>
		/// <exception cref="ArgumentException">
		/// Thrown if no pane with the specified key exists in the collection.
		/// </exception>
		public void Remove( string key )
		{
			DockAreaPane pane = this[ key ];
			this.Remove( pane );
		}

		/// <summary>
		/// Removes the specified pane from the docked area collection.
		/// </summary>
		/// <param name="pane">Pane to removes from the collection.</param>
		/// <exception cref="ArgumentException">
		/// Thrown if the pane doesn't exist in the collection.
		/// </exception>
		public void Remove( DockAreaPane pane )
		{
			if ( !this.Contains( pane ) )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_22" ) );

			pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			pane.DockedBefore = Guid.Empty;

			// tell the manager that the pane is being removed from the collection
			//
			if ( null != this.manager )
				this.manager.PaneRemoved( pane );			

			this.InternalRemove( pane );
			// Relink the remaining panes so that no DockedBefore still names the removed pane.
			this.UpdateDockAreaPositions( );

			this.NotifyPropChange( PropertyIds.DockAreaRemove );
		}

		/// <summary>
		/// Removes an item from the collection at the specified index.
		/// </summary>
		/// <param name="index">Zero based index of the item to delete.</param>
		public void RemoveAt( int index )
		{
			this.Remove( this[index] );
		}


		#endregion Remove

		#region GetEnumerator

		/// <summary>
		/// Returns a collection enumerator
		/// </summary>
		/// <returns>Returns a <see cref="DockAreaPaneEnumerator"/> to enumerate the collection.</returns>
		public DockAreaPaneEnumerator GetEnumerator( )
		{
			return new DockAreaPaneEnumerator( this );
		}

		#endregion GetEnumerator

		#region InitControl

		/// <summary>
		/// Setting the same manager again does nothing, so panes are not announced twice through
		/// PaneAdded. Passing null re-initializes the panes with null and announces nothing.
		/// </summary>
		internal void InitControl ( UltraDockManager manager )
		{
			if ( manager == this.manager )
			{
				return;
			}

			this.manager = manager;

			// SSP 8/28/02 UWD53
			//
			foreach ( DockAreaPane pane in this )
			{
				pane.InitControl( this.manager );

				if ( null != this.manager )
					this.manager.PaneAdded( pane );
			}
		}

		#endregion InitControl	
	
		#region CreateArray

		/// <summary>
		/// Creates an array based on the prototype Type specified via the constructor.
		/// </summary>
		/// <returns>An array based on the prototype Type.</returns>
		protected override object[] CreateArray ( )
		{
			return new DockAreaPane[ this.Count ];
		}
		#endregion // CreateArray

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method gets called when any property on any sub object gets changed. 
		/// This is an appropraite place to forward the property change notifications 
		/// of the sub objects.
		/// </summary>
		/// <param name="propChange">An object containing prop ID, source and other information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only pane changes are forwarded, under PropertyIds.DockAreaPane with the original
			// change nested inside.
			if ( propChange.Source is DockAreaPane )
			{
				base.NotifyPropChange( PropertyIds.DockAreaPane, propChange );
			}
		}

		#endregion // OnSubObjectPropChanged
		
		#region Private Functions

		#region InternalInsertPane
		/// <summary>
		/// Adding a pane that is already present returns its current index and does not move it.
		/// Without a manager, or at design time, a pane whose InternalIdString matches an existing
		/// pane is not added either. A pane owned by another manager is rejected, and the index is
		/// clamped to 0..Count.
		/// </summary>
		private int InternalInsertPane ( DockAreaPane pane, int index )
		{
			if ( null == pane )
				throw new ArgumentNullException( SR.GetString( "LE_V2_Exception_27" ) );
			else if ( this.Contains( pane ) )
				return this.IndexOf( pane );

			// If the manager is null or we are at design time, then if there is an
			// existing pane with the same id, return its index.
			//
			if ( null == this.manager || this.manager.IsDesignMode )
			{				
				foreach ( DockAreaPane existingPane in this )
				{
					if ( pane.InternalIdString == existingPane.InternalIdString )
						return this.IndexOf( existingPane );
				}
			}

			// SSP 8/28/02 UWD53
			// If the pane already belongs to a different manager, throw an exception.
			//
			if ( null != pane.Manager && null != this.manager && pane.Manager != this.manager )
				throw new NotSupportedException( SR.GetString( "LE_V2_Exception_5" ) );

			// keep the index within the valid range
			if ( index > this.Count ) index = this.Count;
			else if ( index < 0 ) index = 0;

			this.InternalInsert( index, pane );

			// we need to subscribe after we place it in the list 
			// to avoid event handlers due to pane init with no area
			//
			pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			// SSP 8/28/02 UWD53
			//
			if ( null != this.manager )
			{
				pane.InitControl( this.manager );
				this.manager.PaneAdded( pane );
			}

			return index;
		}
		#endregion // InternalInsertPane

		#region FromId
		private static DockAreaPane FromId( Guid id, IList collection )
		{
			if ( id != Guid.Empty )
			{
				foreach ( DockAreaPane pane in collection )
				{
					if ( pane.InternalId == id )
						return pane;
				}
			}
			
			return null;
		}

		#endregion // FromId

		#region RepositionBasedOnDockedBefore
		
		/// <summary>
		/// Rebuilds the order from the DockedBefore links, back to front. Each pass picks one
		/// remaining pane and inserts it at index 0, so after count passes every pane is placed
		/// exactly once, even when links are missing or circular. Example: A→B, B→C, C→SentinalEnd,
		/// plus an appended D with an empty link. Pass 1 scans from the end, finds D unresolved and
		/// places it last. C's link also resolves to nothing, so C comes next, then B and A, giving
		/// A, B, C, D.
		/// </summary>
		private void RepositionBasedOnDockedBefore( )
		{
			int count = this.Count;

			if ( count == 0 )
				return;

			// SSP 5/6/03 - Optimizations
			// Only rearrange if initializing the manager.
			// 
			if ( null != this.manager && !this.manager.IsInitializing )
				return;

			// Take a snapshot before InternalClear empties the list. original shrinks as panes are
			// placed, while target keeps every pane so a link to an already placed pane still
			// resolves.
			ArrayList original = new ArrayList( this.All );
			ArrayList target = (ArrayList)original.Clone();

			// clear out the list
			//
			this.InternalClear( );

			DockAreaPane prevPane = null;
			
			// check the docked before guid to ensure the right order of items
			//
			for ( int i = 0; i < count; i++ )
			{
				DockAreaPane last = null;
				
				// find pane that was docked before the last pane placed in collection
				//
				for ( int n = original.Count -1; n>= 0; n-- ) 
				{
					DockAreaPane pane = original[n] as DockAreaPane;
					// An empty link, or an id that matches no pane in target, resolves to null and
					// is treated like the end of the chain.
					DockAreaPane dockedBefore = DockAreasCollection.FromId( pane.DockedBefore, target );

					if ( null == dockedBefore || dockedBefore == prevPane ) 
					{
						last = pane;
						break;
					} 

					// When no pane matches, last keeps being replaced while the scan moves down,
					// unless it holds a pane linked to SentinalEnd. Either way a pane is still
					// chosen for this pass.
					if ( last == null ) 
					{
						last = pane;
					}
					else if ( last != null && last.DockedBefore != SentinalEnd )
					{
						last = pane;
					}

				}
				
				this.InternalInsert(0, last );
				original.Remove( last );
				prevPane = last;
			}

			// make sure all panes point ahead
			//
			this.UpdateDockAreaPositions();
		}

		/// <summary>
		/// Points every pane's link at the pane after it, and gives the last pane SentinalEnd. For
		/// A, B, C this gives A→B.id, B→C.id, C→SentinalEnd, which is the form
		/// RepositionBasedOnDockedBefore reads back. An empty collection is left untouched.
		/// </summary>
		private void UpdateDockAreaPositions()
		{
			DockAreaPane prevPane = null;

			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				DockAreaPane last = this[i];

				last.DockedBefore = prevPane == null ? 
					DockAreasCollection.SentinalEnd : prevPane.InternalId;

				prevPane = last;
			}
		}

		#endregion // RepositionBasedOnDockedBefore

		#endregion Private Functions

		#region ISerializable interface

		[SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Save the Count.
			Utils.SerializeProperty( info, "Count", this.Count );

			// Panes follow Count and are named by their index ("0", "1", ...), so the constructor
			// adds them back in this order.
			for ( int i= 0; i < this.Count; i++ )
			{
				Utils.SerializeProperty( info, i.ToString(), this[i] );
			}

			// SSP 2/27/04 - Designer Support
			// Serialize the tag.
			//
			this.SerializeTag( info );
		}

		/// <summary>
		/// Reattaches the handlers that the deserialization constructor skipped by using
		/// InternalAdd.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			foreach ( DockAreaPane pane in this )
			{
				pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}		


		#endregion ISerializable interface	
	
		#region Private Vars

		/// <summary>
		/// Link value for the final pane. It is distinct from Guid.Empty, which Remove and Clear
		/// write to detached panes.
		/// </summary>
		internal static Guid SentinalEnd = new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff");

		#endregion // Private Vars

		/// <summary>
		/// Only the non-generic path is filtered: while the manager serializes, inherited panes are
		/// skipped. A foreach typed on the collection binds to the public GetEnumerator and sees
		/// every pane.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ( )
		{
			if ( null != this.manager && this.manager.IsSerializing )
				return new SerializablePaneEnumerator( this, this.manager );
			
			return this.GetEnumerator( );
		}
	}
	#endregion // DockAreasCollection

	#region SerializablePaneEnumerator Class
	internal class SerializablePaneEnumerator : IEnumerator
	{
		internal SerializablePaneEnumerator( SubObjectsCollectionBase collection, UltraDockManager manager ) 
		{
 			this.manager = manager;
			this.collection = collection;
		}

		#region IEnumerator Implementation
		/// <summary>
		/// Steps past every pane the manager reports as inherited. At the end it returns false and
		/// leaves index unchanged.
		/// </summary>
		bool IEnumerator.MoveNext() 
		{
			int i = this.index;
			while ( i < this.collection.Count )
			{
				i++;
				if ( i >= this.collection.Count )
					break;

				DockablePaneBase pane = this.collection.GetItem( i ) as DockablePaneBase;
				if ( false == this.manager.IsInheritedPane( pane ) )
					break;
			}
			
			if ( i < this.collection.Count )
			{
				this.index = i;
				return true;
			}

			return false;
		}

		object IEnumerator.Current
		{
			get { return this.collection.GetItem( this.index ); }
		}

		void IEnumerator.Reset()
		{
			this.index = -1;
		}
		#endregion // IEnumerator Implementation
		
		private SubObjectsCollectionBase collection;
		private UltraDockManager manager;
		private int index = -1;
	}
	#endregion // SerializablePaneEnumerator Class

	#region DockAreaPaneEnumerator Class

	/// <summary>
	/// Enumerator used to enumerate a static collection using For Each
	/// </summary>
	public class DockAreaPaneEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Constructor that assigns a collection to a member variable.
		/// </summary>
		/// <param name="collection">The collection to enumerate at run time.</param>
		public DockAreaPaneEnumerator( DockAreasCollection collection ) : base( collection )
		{
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <returns>A <see cref="DockAreaPane"/> instance.</returns>
		public new DockAreaPane Current
		{
			get{ return (DockAreaPane)((IEnumerator)this).Current; }
		}
	}

	#endregion DockAreaPaneEnumerator Class
}
