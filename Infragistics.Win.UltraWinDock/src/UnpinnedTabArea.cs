using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The area of the manager's bound control where unpinned tabs can appear for containers that have been minimized.
	/// </summary>
	[ Designer( "Infragistics.Win.UltraWinDock.Design.UnpinnedTabAreaControlDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner) ),
		  ToolboxItem( false ) ]
	public class UnpinnedTabArea : DockControlBase, IDockingArea, IUltraControlElement
	{
        #region Constants

        /// <summary>
        /// ExtraSpace is added to the computed tab extent to leave room for the resize bar.
        /// InterGroupSpace is the gap between tab groups.
        /// </summary>
        internal const int ExtraSpace = 2;
        internal const int InterGroupSpace = 11;

        #endregion // Constants

		#region Constructor

		/// <summary>
		/// Creates a new instance of an UnpinnedTabArea
		/// </summary>
		public UnpinnedTabArea() : base()
		{
			// The size of this control should only be based on the size of
			// unpinned tabs set in the area.
			this.SetStyle (ControlStyles.FixedHeight, true);
			// With fixed width and height, the size comes only from UpdateSize and not from
			// docking or layout.
			this.SetStyle (ControlStyles.FixedWidth, true);
			this.SetStyle (ControlStyles.Selectable, false);
			this.SetStyle (ControlStyles.StandardClick, true);
			this.SetStyle (ControlStyles.StandardDoubleClick, false);

			this.UpdateStyles();
		}

		#endregion // Constructor

        #region Private Variables

        private UnpinnedTabAreaUIElement controlElement;
        private TabGroupsCollection tabGroups;

        #endregion // Private Variables

		#region Properties

        #region Public Properties
        #endregion // Public Properties

        #region Protected Properties

        #region ControlUIElement

        /// <summary>
        /// Returns the root ui element associated with the control.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // The element is created lazily once an Owner exists. Before that the property
                // returns null, and HasControlUIElement reports false.
                if (this.controlElement == null && this.Owner != null)
                    this.controlElement = new UnpinnedTabAreaUIElement(this, this.Owner as UltraDockManager);

                return this.controlElement;
            }
        }

        #endregion //ControlUIElement

        #endregion // Protected Properties

        #region Internal Properties

        #region TopManagedGroupTabs

        internal TabGroupsCollection TabGroups
        {
            get
            {
                if (this.tabGroups == null)
                {
                    this.tabGroups = new TabGroupsCollection();
                }

                return this.tabGroups;
            }
        }

        #endregion //TopManagedGroupTabs

        #region IsVertical
        
        internal bool IsVertical { get { return this.Dock == DockStyle.Left || this.Dock == DockStyle.Right; } }

        #endregion // IsVertical

        #region Manager

		/// <summary>
		/// Returns the UltraDockManager that manages the object.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public UltraDockManager Manager
        {
            get
            {
                return this.Owner as UltraDockManager;
            }
        }

        #endregion //Manager

        #region HasControlUIElement

        internal protected override bool HasControlUIElement
        {
            get
            {
                // controlElement is checked first so that asking the question does not create the
                // element as a side effect.
                return this.controlElement != null && this.ControlUIElement != null;
            }
        }

        #endregion // HasControlUIElement

        #endregion // Internal Properties

        #region Private Properties



        #endregion // Private Properties

		#endregion Properties

		#region Methods

		#region Public Methods
		#endregion // Public Methods	

        #region Private Methods

        #region OnSubObjectPropChanged

        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {

            this.ControlUIElement.DirtyChildElements( true );
        }
                
        #endregion OnSubObjectPropChanged

        #endregion // Private Methods

        #region Internal Methods

        #region AddGroupTab

        /// <summary>
        /// The pane's tab moves from its group's tab list into this area's UnpinnedTabManager for
        /// that group. The manager is created on first use.
        /// </summary>
        internal void AddUnpinnedPane(DockableControlPane pane)
        {
            // If we are promoting back to the group
            // no need to readd for some reason when the 
            // tab is removed from the header area the header area
            // may incorrectly remove the pane from the visible indexes
            if ( pane.IsPromotingToParentGroup)
                return;

            DockableGroupPane group = pane.Parent;

            UnpinnedTabManager tabInfo = this.TabGroups.TabInfoFromPane(group);

            if (tabInfo == null)
            {
                tabInfo = new UnpinnedTabManager(group);
                tabInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                this.TabGroups.Add(tabInfo);
            }


            // The tab is removed from the group's own tabs before being added here, so a tab never
            // shows in both places.
            group.TabInfo.Tabs.Remove(pane.Tab);

            pane.ResetTabItemTag( );

            // Both the Contains check and the later Remove guard against subscribing the handler
            // twice when a pane is added again.
            if (tabInfo.Tabs.Contains(pane.Tab) == false)
            {
                tabInfo.Tabs.Add(pane.Tab);
                pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            tabInfo.SelectedTabItem = pane;

            // Scrolling is reset so the strip starts at its first visible tab.
            if (tabInfo.FirstVisibleTabItem != null)
                tabInfo.FirstDisplayedTabItem = tabInfo.FirstVisibleTabItem;

            tabInfo.Dirty( true, false, true );

            this.UpdateSize();
        }

        #endregion //RemoveGroupTab

        #region RemoveGroupTab

        /// <summary>
        /// This method assumes the group already has a manager in this area. tabInfo is used
        /// without a null check.
        /// </summary>
        internal void RemoveUnpinnedPane(DockableControlPane pane)
        {
            if (pane.IsPromotingToParentGroup)
                return;

            DockableGroupPane group = pane.Parent;

            UnpinnedTabManager tabInfo = this.TabGroups.TabInfoFromPane(group);

            tabInfo.Tabs.Remove(pane.Tab);

            pane.ResetTabItemTag( );

            // An empty group manager is removed, unsubscribed and disposed. Otherwise only its
            // layout is marked dirty.
            if (tabInfo.Tabs.Count == 0)
            {
                this.TabGroups.Remove(tabInfo);
                tabInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                tabInfo.Dispose();
            }
            else
            {
                tabInfo.Dirty( true, true, false );
            }

            pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// The tab is re-inserted into the group at the pane's visible index, so the original
			// order is kept when the pane is pinned again.
			int visibleIndex = group.GetVisibleIndexOf(pane);

			// add back into the group's tabinfo in the appropriate position
			if (!group.TabInfo.Tabs.Contains(pane.Tab))
				group.TabInfo.Tabs.Insert(visibleIndex, pane.Tab);

            this.UpdateSize();
        }

        #endregion //AddGroupTab		

        #region UpdateSize

		// Since the tabitems are offset within their own coordinate system
		// we keep track of the entire extent so we don't have to offset and we use the full
		// area of the area.
        internal void UpdateSize()
        {
            // When no groups remain, the area collapses to zero thickness on its docked axis and
            // is hidden.
            if ( this.TabGroups.Count == 0 )
            {
                if ( this.IsVertical )
                    this.Width = 0;
                else
                    this.Height = 0;

                this.Visible = false;
                return;
            }

            int tabHeight = 0;

            // Calculate the requrired size of each of the tab groups so we can determine
            // the height of the entire unpinned tab area. Reset the TabHeight on each
            // so the manager will know it needs to auto-size and discard any caching 
            // of the portion of the size that is a function of the tab height.
            foreach (UnpinnedTabManager tabInfo in this.TabGroups)
            {
				// Set the AvailableSize of the tab info even though we are not goint use it for now.
				// This will flush the cached size and GetRequiredSize will calculate the size.
				// 
				tabInfo.AvailableSize = System.Windows.Forms.SystemInformation.VirtualScreen.Size;

				// Setting TabHeight to -1 forces auto-sizing. Setting AvailableSize to the virtual
				// screen first flushes the cached size, so GetRequiredExtent measures against an
				// unconstrained area.
				tabInfo.TabHeight = -1;
                // The thickest group wins, so every group shares one tab height.
                tabHeight = Math.Max(tabInfo.GetRequiredExtent(), tabHeight);
            }

            Rectangle rect = Rectangle.Empty;

			// Reset the size of the tab groups and set the calculated height so that all
			// the tab groups will have the same size.
			foreach (UnpinnedTabManager tabInfo in this.TabGroups )
			{
				rect = new Rectangle( Point.Empty, tabInfo.GetRequiredSize() );			
				tabInfo.AvailableSize = rect.Size;
				tabInfo.TabHeight	  = tabHeight;			
			}

            // Add in the extra n pixels where we depict the resizing bar (in the docking area or tab area).
			//
			tabHeight += UnpinnedTabArea.ExtraSpace;
			// Example: an extent of 20 with 1-pixel borders gives 20 + 2 + 1 + 1 = 24 pixels of
			// width or height.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( this.Manager.BorderStyleUnpinnedTabAreaResolved, Border3DSide.All, this.ControlUIElement );
            if ( IsVertical )
            {
				tabHeight += borderWidths.Left + borderWidths.Right;
                this.Width = tabHeight;
            }
            else
            {
				tabHeight += borderWidths.Top + borderWidths.Bottom;
                this.Height = tabHeight;
            }

            // Visibility is left to the manager, so an area can have tabs and still be hidden.
            this.Visible = this.Manager.IsUnpinnedTabAreaVisible( this );
			this.ControlUIElement.DirtyChildElements();
        }

        #endregion //UpdateSize		

        #region ContainsPane

        internal bool ContainsPane( DockableControlPane pane )
        {
            DockableGroupPane group = pane.Parent;
            return this.TabGroups.TabInfoFromPane( group ) != null;
        }

		#endregion // ContainsPane

		#region ProcessRemovedGroupPane

		/// <summary>
		/// Removes any info associated with the indicated group.
		/// </summary>
		/// <param name="group">The group being removed</param>
		/// <returns>True if info was found</returns>
		internal bool ProcessRemovedGroupPane( DockableGroupPane group )
		{
			UnpinnedTabManager info = this.TabGroups.TabInfoFromPane( group );

			if (info == null)
				return false;

			// Store the active pane. We'll restore it back at the end.
			// When we set the parent on the parent pane, it'll go ahead and
			// add the pane back to the tab group since the item is still in the
			// main collection and it'll ask this to add it to its list at that time.
			// Then when it selects it, the selection will change in the group.
            //
            DockableControlPane activePane = null;
            DockablePaneBase activeTabItem;
			// The group's TemporaryUnpinnedTabInfo is set only while SelectedTabItem is read. This
			// lets the selection resolve against this manager before the manager is removed.
			if ( info.Tabs.Count > 0 ) {
                activeTabItem = info.Tabs[0] as DockablePaneBase;
                
                activeTabItem.Parent.TemporaryUnpinnedTabInfo = info;

                activePane = info.SelectedTabItem as DockableControlPane;

                activeTabItem.Parent.TemporaryUnpinnedTabInfo = null;
            }

            // The manager is removed before the loop, so AddUnpinnedPane builds a new manager for
            // the group instead of reusing this one.
            this.TabGroups.Remove(info);

            // This loop walks info.Tabs while AddUnpinnedPane moves each tab out. It depends on
            // that call not removing from info.Tabs.
            foreach (DockableControlPane pane in info.Tabs)
            {
                pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.AddUnpinnedPane(pane);
            }

            // The selection captured before the rebuild is restored, because adding panes again
            // selects each one in turn.
            if (activePane != null)
                this.VerifyPaneIsSelected(activePane);

            info.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            info.Dispose();
            return true;
        }

		#endregion // ProcessRemovedGroupPane

		#region VerifyInfoSelection

        internal void VerifyPaneIsSelected(DockableControlPane pane)
        {
            // Panes that are neither unpinned nor unpinning are ignored, so a pinned pane never
            // changes the tab selection.
            if (pane == null || (pane.IsUnpinned == false && pane.IsUnpinning == false))
                return;

            UnpinnedTabManager info = this.TabGroups.TabInfoFromPane(pane.Parent);

            if (info == null)
                return;

			info.SelectedTabItem = pane;
        }

		#endregion // VerifyInfoSelection

        #endregion // Internal Methods

        #endregion // Methods

        #region IDockingArea Implementation

        /// <summary>
        /// Indicates the take as sizing priortity when resizing the owner control of the Manager
        /// </summary>
        int IDockingArea.PriorityLevel
        {
            get
            {
                // Left and right areas rank above top and bottom, and any other dock style ranks
                // lowest.
                switch ( this.Dock )
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        return 300;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        return 200;
                    default:
                        return 0;
                }
            }
        }

        #endregion // IDockingArea Implementation

        #region IUltraControlElement Members

		/// <summary>
		/// Returns the element of the control that is derived from the control area (read-only).
		/// </summary>
        Infragistics.Win.ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get { return this.ControlUIElement; }
        }

		#endregion
	}

	#region UnpinnedTabTabGroupsCollection
	/// <summary>
	/// Returns a list of UnpinnedTabManager.
	/// </summary>
    internal class TabGroupsCollection : SubObjectsCollectionBase
    {
		#region Private Vars

        private int initialCapacity = 3;

		#endregion // Private Vars	

		#region Constructor

        /// <summary>
		/// Private constructor.
		/// </summary>
		internal TabGroupsCollection() {}

		/// <summary>
        /// Private constructor.
		/// </summary>
        /// <param name="initialCapacity">The initial capacity.</param>
        internal TabGroupsCollection( int initialCapacity )
            : this()
        {
            this.initialCapacity = initialCapacity;
        }

		#endregion //Constructor

		#region Base Class Overrides

		#region IsReadOnly
		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override	bool	IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion //IsReadOnly

        #region InitialCapacity
        /// <summary>
        /// Returns the initial capacity to use when creating the list. Default is 25.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                return this.initialCapacity;
            }
        }
        #endregion //InitialCapacity

		#endregion // Base Class Overrides

		#region Properties and Indexers

		#region Item

		/// <summary>
		/// Returns a specific depth info.
		/// </summary>
		internal UnpinnedTabManager this[int index]
		{
			get
			{
				return this.GetItem(index) as UnpinnedTabManager;
			}
		}


		#endregion //Item	
	
		#endregion //Properties and Indexers

		#region Methods

		#region Add

		/// <summary>
		/// Adds an UnpinnedTabManager to the end of the collection.
		/// </summary>
		/// <param name="info">The UnpinnedTabManager to add.</param>
		internal void	Add( UnpinnedTabManager info )
		{
			this.Insert( this.Count, info );
		}
		#endregion //Add

		#region Remove
		/// <summary>
		/// Removes the specified UnpinnedTabManager from the collection.
		/// </summary>
		/// <param name="info">The UnpinnedTabManager to remove</param>
		internal void	Remove( UnpinnedTabManager info )
		{
			if ( !this.Contains( info ) )
				return;

			this.InternalRemove( info );				
		}
		#endregion //Remove

		#region RemoveAt

		/// <summary>
		/// Removes an UnpinnedTabManager from a specific position in the collection.
		/// </summary>
		/// <param name="index">The index of the UnpinnedTabManager to remove.</param>
		internal void RemoveAt( int index )
		{
			this.Remove( this[ index ] );
		}

		#endregion //RemoveAt

		#region Clear

		/// <summary>
		/// Removes all UnpinnedTabManager from the collection.
		/// </summary>
		internal new void	Clear()
		{
			this.InternalClear();
		}

		#endregion //Clear

		#region Insert

		/// <summary>
        /// Inserts a UnpinnedTabManager into the collection at the specified position.
		/// </summary>
        /// <param name="index">Position in the collection where the item is to be inserted</param>
        /// <param name="info">The UnpinnedTabManager to insert.</param>
		internal void Insert( int index, UnpinnedTabManager info )
		{
			if ( this.Contains( info ) )
				return;

			this.InternalInsert( index, info );
		}
		#endregion //Insert

		#region TabInfoFromPane


		/// <summary>
		/// Returns a CachedGroupInfo for the indicated group.
		/// </summary>
		/// <param name="group">THe group we want the cached info for.</param>
		/// <returns>A CachedGroupInfo or null if not found</returns>
		internal UnpinnedTabManager TabInfoFromPane(DockableGroupPane group)
		{
			// A null group throws instead of returning null.
			if (group == null)
				throw new ArgumentNullException(Shared.SR.GetString("LE_V2_Exception_55"));

			foreach(UnpinnedTabManager info in this)
			{
				if (info.Group == group)
					return info;
			}

			return null;
		}
		#endregion //TabInfoFromGroup



		#region SortGroupsAndItems

		/// <summary>
		/// Restores the order of the groups and items based on the indicated info
		/// </summary>
		/// <param name="tabAreaInfo">The info to restore the groupd order</param>
		internal void SortGroupsAndItems( UnpinnedTabAreaInfo tabAreaInfo )
		{
			if ( tabAreaInfo == null ) return;
			if ( this.Count == 0 ) return;

			// First sort the tabs based on the info
			//
			this.List.Sort(new UnpinnedTabGroupSortComparer(tabAreaInfo));

			UnpinnedTabGroupInfo groupInfo;

			// Loop over each tabiteminfo in the collection and sort the tabs in the info collection
			//
			foreach ( UnpinnedTabManager item in this )
			{
				// Groups that are missing from the saved info keep their sorted position, and
				// their tab order and selection are left as they are.
				groupInfo = tabAreaInfo.GetGroup( item.Group );

				if ( groupInfo != null )
				{
					item.Tabs.Sort( new UnpinnedTabItemSortComparer( groupInfo ) );

					foreach ( DockablePaneBase pane in item.Tabs )
					{
						// Panes are matched by InternalId, because the saved info stores GUIDs
						// rather than references.
						if ( pane.InternalId == groupInfo.SelectedPaneId )
						{
							item.SelectedTabItem = pane;
							break;
						}
					}
				}
			}
		}
		#endregion //SortGroupsAndItems

		#endregion // Methods
	}
	#endregion //UnpinnedTabTabGroupsCollection

	#region UnpinnedTabAreaInfo

	/// <summary>
	/// Used to store information about the ordering and state of an unpinned tab area.
	/// </summary>
	[Serializable()]
	internal class UnpinnedTabAreaInfo
	{
		#region Members
		private UnpinnedTabGroupInfo[]	tabGroups;
		private DockedSide				tabAreaSide;
		#endregion //Members

		#region Constructors
	
		/// <summary>
		/// Captures the side, the group order and each group's tab order by ID, so the layout can
		/// be restored after the panes are recreated.
		/// </summary>
		internal UnpinnedTabAreaInfo( UnpinnedTabArea tabArea )
		{
            this.tabAreaSide = UltraDockManager.DockStyleToDockedSide(tabArea.Dock);
			this.tabGroups	 = new UnpinnedTabGroupInfo[ tabArea.TabGroups.Count ];

			for ( int i = 0; i < this.tabGroups.Length; i++ )
			{
				this.tabGroups[ i ] = new UnpinnedTabGroupInfo( tabArea.TabGroups[i] );
			}
		}
		#endregion //Constructors

		#region Properties
		internal DockedSide TabAreaSide 
		{
			get { return this.tabAreaSide; }
		}
		#endregion //Properties

		#region Methods

		#region GetGroupIndex
		
		internal int GetGroupIndex( DockableGroupPane group )
		{
			for ( int i = 0; i < this.tabGroups.Length; i++ )
			{
				if ( group.InternalId == this.tabGroups[ i ].GroupId )
					return i;
			}
			// An unknown group gets index 0, so it sorts with the first saved group and not at the
			// end.
			return 0;
		}
		#endregion //GetGroupIndex

		#region GetGroup
		
		internal UnpinnedTabGroupInfo GetGroup( DockableGroupPane group )
		{
			for ( int i = 0; i < this.tabGroups.Length; i++ )
			{
				if ( group.InternalId == this.tabGroups[ i ].GroupId )
					return this.tabGroups[      i ];
			}
			return null;
		}
		#endregion //GetGroup

		#endregion //Methods
	}
	#endregion // UnpinnedTabAreaInfo
	
	#region UnpinnedTabGroupInfo

	/// <summary>
	/// Used to store information about a tab group.
	/// </summary>
	[Serializable()]
	internal class UnpinnedTabGroupInfo
	{
		#region Member vars
		private Guid	groupPaneId;
		private Guid[]	controlPaneOrder;
		private Guid	selectedPaneId;
		#endregion //Member vars

		#region Constructor

		internal UnpinnedTabGroupInfo( UnpinnedTabManager tabGroup )
		{
			this.groupPaneId	= tabGroup.Group.InternalId;
			this.controlPaneOrder = new Guid[ tabGroup.Tabs.Count ];
            
			for ( int i = 0; i < this.controlPaneOrder.Length; i++ )
			{
				DockablePaneBase tabItem = (DockablePaneBase)tabGroup.Tabs[ i ];
				this.controlPaneOrder[ i ] = tabItem.InternalId;
			}

			// With no selection, the first tab is recorded. An empty group keeps Guid.Empty.
			if (tabGroup.SelectedTabItem != null)
			{
				this.selectedPaneId = ((DockablePaneBase)tabGroup.SelectedTabItem).InternalId;
			}
			else
			{
				if ( tabGroup.Tabs.Count > 0 )
				{
					this.selectedPaneId = ((DockablePaneBase)tabGroup.Tabs[0]).InternalId;
				}
			}			
		}

		#endregion //Constructor

		#region Private Constructor
		private UnpinnedTabGroupInfo() 
		{
		}
		#endregion //Private Constructor

		#region Properties
		internal Guid GroupId
		{ 
			get { return this.groupPaneId; }
		}

		internal Guid SelectedPaneId
		{ 
			get { return this.selectedPaneId; }
		}
		#endregion //Properties

		#region Methods

		#region GetPaneIndex

		internal int GetPaneIndex( DockablePaneBase pane )
		{
			for ( int i = 0; i < this.controlPaneOrder.Length; i++ )
			{
				if ( pane.InternalId == this.controlPaneOrder[ i ] )
					return i;
			}
			// An unknown pane gets index 0, so it sorts among the first tabs.
			return 0;
		}

		#endregion //GetPaneIndex

		#endregion //Methods
	}
	#endregion //UnpinnedTabGroupInfo

	#region UnpinnedTabGroupSortComparer

	/// <summary>
	/// IComparer implementation used to sort a list of TabGroupInfo objects 
	/// according to their previous order.
	/// </summary>
	internal class UnpinnedTabGroupSortComparer : System.Collections.IComparer
	{
		#region Member Vars

		private UnpinnedTabAreaInfo tabAreaInfo;

		#endregion // Member Vars

		#region Constructor

		internal UnpinnedTabGroupSortComparer( UnpinnedTabAreaInfo tabAreaInfo )
		{
			this.tabAreaInfo = tabAreaInfo;
		}

		#endregion // Constructor

		#region IComparer Members

		/// <summary>
		/// Both arguments are cast with as and used without null checks, so the list must hold only
		/// UnpinnedTabManager items.
		/// </summary>
		int System.Collections.IComparer.Compare(object x, object y)
		{
			UnpinnedTabManager item1 = x as UnpinnedTabManager;
			UnpinnedTabManager item2 = y as UnpinnedTabManager;

			int item1_Index = this.tabAreaInfo.GetGroupIndex( item1.Group );
			int item2_Index = this.tabAreaInfo.GetGroupIndex( item2.Group );

			if ( item1_Index < item2_Index )
				return -1;

			if ( item1_Index > item2_Index )
				return 1;

			return 0;
		}

		#endregion //IComparer Members
	}

	#endregion // UnpinnedTabGroupSortComparer
}
