/*
 * Models a dockable pane that holds other panes and lays them out as a horizontal split, a
 * vertical split, a tab group or a sliding group. The child collection, the default child settings
 * and the group settings are created on first read, and each subscribes to SubObjectPropChanged so
 * that OnSubObjectPropChanged can turn child changes into resizing, tab refreshes and change
 * notifications. Sizing runs from InternalProcessPaneSize, which syncs the tab manager, to
 * AdjustChildPaneSize, which hands each child its share of the contents area; the min and max size
 * properties and GetSplitterRange bound that split. The selected tab is kept as a raw index that
 * SelectedTabPane resolves to a visible child and writes back, so the field and the tab manager
 * follow that getter. Serialization writes only non-default state, and the deserialization
 * constructor fills fields directly, so event handlers are re-attached in
 * OnDeserializationCallback.
 */
using System;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win.UltraWinTabs;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
    #region DockableGroupPane Class
    /// <summary>
	/// A logical grouping of <see cref="DockablePaneBase"/> objects.
	/// </summary>
	[Serializable()]
    public class DockableGroupPane : DockablePaneBase, ISerializable, IDeserializationCallback 
	{
        #region MemberVars

		/// <summary>
		/// Matches the initial value of childPaneStyle, the DefaultValue attribute on
		/// ChildPaneStyle and the value GetObjectData treats as not worth writing, so all four need
		/// to change together.
		/// </summary>
		internal const ChildPaneStyle ChildPaneStyleDefault = ChildPaneStyle.HorizontalSplit;
        /// <summary>
        /// Used only by the DefaultValue attribute on SelectedTabIndex; Reset assigns -1 instead,
        /// which SelectedTabPane reads as "first visible pane".
        /// </summary>
        private const int SelectedTabIndexDefault = 0;

        /// <summary>
        /// These three sub-objects stay null until their property getter runs, so the Has*,
        /// ShouldSerialize* and Reset* members can test the fields without creating anything.
        /// </summary>
        private DockablePanesCollection panes;
        private PaneSettings defaultPaneSettings;
        private GroupSettings groupSettings;
        /// <summary>
        /// Created on demand by GroupSettingsResolved; unlike the other sub-objects it gets no
        /// manager initialization and no change subscription here.
        /// </summary>
        private GroupSettingsResolved groupSettingsResolved;

        /// <summary>
        /// May hold a negative or out-of-range value; only SelectedTabPane clamps it, and that
        /// getter writes the resolved index back into this field.
        /// </summary>
        private int selectedTabIndex = 0;

        private ChildPaneStyle childPaneStyle = ChildPaneStyle.HorizontalSplit;
        /// <summary>
        /// Created on demand by TabInfo; DirtyTabInfo checks this field directly so that dirtying
        /// never creates a tab manager.
        /// </summary>
        private GroupTabManager tabInfo;
        private TabPaneComparer tabComparer;
        /// <summary>
        /// Only stored and returned through TemporaryUnpinnedTabInfo; nothing in this class reads
        /// it for layout.
        /// </summary>
        private UnpinnedTabManager tempUnpinnedTabInfo;
        #endregion // MemberVars	

        #region Constructor
        /// <summary>
		/// Initializes a new instance of <see cref="DockableGroupPane"/>.
		/// </summary>
		public DockableGroupPane(Guid internalId, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) : base(internalId, floatingParentId, floatingIndex, dockedParentId, dockedIndex)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DockableGroupPane"/>.
		/// </summary>
		public DockableGroupPane() 
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DockableGroupPane"/> with the specified key.
		/// </summary>
		/// <param name="key">A string that uniquely identifies this pane.</param>
		public DockableGroupPane(string key) : base(key)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DockableGroupPane"/> with the specified key and text.
		/// </summary>
		/// <param name="key">A string that uniquely identifies this pane.</param>
		/// <param name="text">The text associated with this pane.</param>
		public DockableGroupPane(string key, string text) : base(key, text)
		{
		}

		#endregion // Constructor

		#region Deserialization Ctor
		/// <summary>
		/// ISerializable constructor
		/// </summary>
		protected DockableGroupPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// get the properties
			foreach (SerializationEntry entry in info)
			{
				// Entries with names not listed are ignored, and a property that was not written
				// keeps its field initializer, such as selectedTabIndex 0 and HorizontalSplit.
				switch ( entry.Name )
				{
					case "Panes":
						// The fields are assigned directly rather than through the lazy getters,
						// so no SubObjectPropChanged handler is attached here;
						// OnDeserializationCallback attaches them later.
						this.panes = (DockablePanesCollection)Utils.DeserializeProperty( entry, typeof(DockablePanesCollection), this.panes );
						break;
					case "DefaultPaneSettings":
						this.defaultPaneSettings = (PaneSettings)Utils.DeserializeProperty( entry, typeof(PaneSettings), this.defaultPaneSettings );
						break;
					case "GroupSettings":
						this.groupSettings = (GroupSettings)Utils.DeserializeProperty( entry, typeof(GroupSettings), this.groupSettings );
						break;
					case "ChildPaneStyle":
						this.childPaneStyle = (ChildPaneStyle)Utils.DeserializeProperty( entry, typeof(ChildPaneStyle), this.childPaneStyle );
						break;
					case "SelectedTabIndex":
						this.selectedTabIndex = (int)Utils.DeserializeProperty( entry, typeof(int), this.selectedTabIndex );					
						break;
				}
			}
		}
		#endregion // Deserialization Ctor

        #region Properties

        #region Public

        #region FirstVisiblePane

        /// <summary>
		/// Returns the first visible child pane.
		/// </summary>
        [Browsable(false)]
        public DockablePaneBase FirstVisiblePane
        {
            // Scans children in collection order and returns the first whose IsVisible is true, or
            // null for an empty collection or one with no visible child. Reading Panes creates the
            // collection if it does not exist yet.
            get
            {
                foreach (DockablePaneBase pane in this.Panes)
                {
                    if (pane.IsVisible == false)
                        continue;

                    return pane;
                }

                return null;
            }
        }
        #endregion //FirstVisiblePane

        #region LastVisiblePane

        /// <summary>
		/// Returns the last visible child pane.
		/// </summary>
        [Browsable(false)]
        public DockablePaneBase LastVisiblePane
        {
            get
            {
                // Mirror of FirstVisiblePane, scanning from the last index down to 0.
                for (int i = this.Panes.Count - 1; i >= 0; i--)
                {
                    DockablePaneBase pane = this.Panes[i];

                    if (pane.IsVisible == false)
                        continue;

                    return pane;
                }

                return null;
            }
        }
        #endregion // LastVisiblePane 
   
        #region Panes

        /// <summary>
		/// Collection of child <see cref="DockablePaneBase"/> objects.
		/// </summary>
		[LocalizedDescription("LD_DockableGroupPane_P_Panes")]
        [LocalizedCategory("LC_Collection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DockablePanesCollection Panes
		{
			get
			{
				// The collection is created on first access. It gets the manager now only if one
				// is already set; otherwise InitControl passes the manager later. The handler is
				// attached so that adds, removes and child property changes reach
				// OnSubObjectPropChanged.
				if (this.panes == null)
				{
                    this.panes = new DockablePanesCollection(this);

                    if (this.Manager != null)
                        this.panes.InitControl(this.Manager, this);

                    this.panes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.panes;
			}
		}

        /// <summary>
		/// Returns true if there are any child panes. 
		/// </summary>
        public bool HasChildPanes()
        {
            // Reads the field instead of the Panes property, so asking the question never
            // allocates an empty collection.
            return ( this.panes != null && this.panes.Count > 0 );
        }

        /// <summary>
        /// Used by the property grid to determine if the property should be serialized.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializePanes()
        {
            return this.HasChildPanes();
        }

        /// <summary>
		/// Resets the Panes property to its default value, which is empty collection
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPanes()
		{
            // Clears an existing collection but does not create one, so a never-touched group
            // stays unallocated.
            if (this.panes != null)
                this.panes.Clear();
		}

		#endregion // Panes

		#region DefaultPaneSettings
		/// <summary>
		/// An object containing default settings for child panes.
		/// </summary>
		[LocalizedDescription("LD_DockableGroupPane_P_DefaultPaneSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PaneSettings DefaultPaneSettings
		{
			get
			{
				// Same lazy pattern as Panes: create, initialize with the manager if present, then
				// subscribe so setting changes are routed to OnSubObjectPropChanged.
				if (this.defaultPaneSettings == null)
				{
					this.defaultPaneSettings = new PaneSettings();

					if ( this.Manager != null )
						this.defaultPaneSettings.InitControl( this.Manager );

					this.defaultPaneSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.defaultPaneSettings;
			}
		}

		/// <summary>
		/// Returns true if there is an instance of the <see cref="PaneSettings"/> object has been
		/// allocated.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public bool HasDefaultPaneSettings
		{
			get
			{
				return this.defaultPaneSettings != null;
			}
		}

		/// <summary>
		/// Used by the property grid to determine if the property should be serialized.
		/// </summary>
		/// <returns></returns>
        protected bool ShouldSerializeDefaultPaneSettings()
		{
			// Serialized only when the object exists and reports non-default content; an allocated
			// but untouched settings object is skipped.
			return this.HasDefaultPaneSettings && this.defaultPaneSettings.ShouldSerialize();
		}

        /// <summary>
        /// Resets the DefaultPaneSettings property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDefaultPaneSettings()
        {
            // Resets in place instead of dropping the instance, so the existing change
            // subscription stays attached.
            if (this.HasDefaultPaneSettings)
            {
                this.defaultPaneSettings.Reset();
            }
        }

		#endregion // DefaultPaneSettings

		#region GroupSettings
		/// <summary>
		/// An object containing settings for the group.
		/// </summary>
		[LocalizedDescription("LD_DockableGroupPane_P_GroupSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupSettings GroupSettings
		{
			get
			{
				// Created on first read, given the manager if there is one, and subscribed so
				// group setting changes reach OnSubObjectPropChanged.
				if (this.groupSettings == null)
				{
					this.groupSettings = new GroupSettings();

					if ( this.Manager != null )
						this.groupSettings.InitControl( this.Manager );

					this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.groupSettings;
			}
		}

		/// <summary>
		/// Returns true if there is an instance of the <see cref="GroupSettings"/> object has been
		/// allocated.
		/// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public bool HasGroupSettings
		{
			get
			{
				return this.groupSettings != null;
			}
		}

		/// <summary>
		/// Used by the property grid to determine if the property should be serialized.
		/// </summary>
		/// <returns></returns>
        protected bool ShouldSerializeGroupSettings()
		{
			return this.HasGroupSettings && this.groupSettings.ShouldSerialize();
		}

        /// <summary>
        /// Resets the GroupSettings property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupSettings()
        {
            if (this.HasGroupSettings)
            {
                this.groupSettings.Reset();
            }
        }
		#endregion // GroupSettings

		#region GroupSettingsResolved

		/// <summary>
        /// Returns an object the resolved settings for this group pane.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupSettingsResolved GroupSettingsResolved
		{
			get
            {
                // The resolved wrapper is created once and kept for the life of the group.
                if (this.groupSettingsResolved == null)
                    this.groupSettingsResolved = new GroupSettingsResolved(this);

                return this.groupSettingsResolved;
			}
		}
		#endregion // GroupSettingsResolved	
         
        #region ChildPaneStyle
        /// <summary>
		/// Determines how child panes are arranged by this container.
		/// </summary>
		[LocalizedDescription("LD_DockableGroupPane_P_ChildPaneStyle")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue( ChildPaneStyle.HorizontalSplit)]
		public ChildPaneStyle ChildPaneStyle
		{
			get
			{
				return this.childPaneStyle;
			}
			set
			{
				// Assigning the current value returns at once. The enum check runs before the
				// field is written, so an undefined value such as (ChildPaneStyle)99 throws and
				// leaves the old style in place.
				if (this.childPaneStyle != value)
				{
					if ( Enum.IsDefined( typeof( ChildPaneStyle ), value ) == false )
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ChildPaneStyle));


					this.childPaneStyle = value;

					// Resizes the children under the new arrangement; PropertyChanged for this id
					// then calls SyncPaneSize again and dirties the UI element.
					this.SyncPaneSize();
                    this.PropertyChanged(PropertyIds.ChildPaneStyle);
				}
			}
		}

		#endregion // ChildPaneStyle

        #region IsVisible

        /// <summary>
		/// Returns true if there is at least one pane visible in the group.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="DockablePaneBase.IsVisible"/> will return false if none of its child panes are
		/// visible (even if the group itself is visible). 
		/// </p>
		/// </remarks>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsVisible
		{
			get 
			{
                // A closed group, or one not yet attached to a manager, is invisible whatever its
                // children say; otherwise the group is visible only while at least one child is.
                if (this.Closed)
					return false;

				if ( null == this.Manager )
					return false;

                foreach (DockablePaneBase pane in this.Panes)
				{
					if ( pane.IsVisible )
						return true;
				}

				return false;
			}
		}

        #endregion // IsVisible

        #region IsActive

        /// <summary>
        /// Returns true if any of the child panes are active.
        /// </summary>
        [Browsable(false)]
        public override bool IsActive
        {
            get 
            {
                // Derived from ActivePane, so an unpinned MDI child that is active does not make
                // the group active.
                return this.ActivePane != null;
            }
        }
        #endregion // IsActive

        #region ActualMinimumSize

        /// <summary>
		/// Returns the minimum size for the control pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns the <see cref="DockablePaneBase.MinimumSize"/> unless it is empty in which case
		/// the collective result of the child panes' actual minimum sizes is returned.
		/// 
		/// </p>
		/// </remarks>
        protected internal override Size ActualMinimumSize
		{
			get
			{
				// Combines the children's minimums according to the arrangement. Example:
				// horizontal split with child minimums (100,50) and (80,30) gives (100,80); with a
				// base minimum of (120,60) the result is (120,80), and with an empty base it is
				// (100,80).
				int visibleCount	= this.Panes.GetVisibleCount();
				Size minRect		= base.ActualMinimumSize;
				
				if (visibleCount == 0)
					return minRect;

				Size groupMinSize	= Size.Empty;
				ChildPaneStyle style = this.ChildPaneStyle;

                foreach (DockablePaneBase pane in this.Panes)
				{
					if (pane.IsVisible == false)
						continue;

					// A child whose minimum is empty adds nothing on either axis.
					Size paneMinRect = pane.ActualMinimumSize;
					if (paneMinRect.IsEmpty == false)
					{
						switch (style)
						{
							// Stacked vertically, so heights add up and the widest child sets the
							// width.
							case ChildPaneStyle.HorizontalSplit:
								groupMinSize.Height = groupMinSize.Height + paneMinRect.Height;					
								groupMinSize.Width = Math.Max(groupMinSize.Width, paneMinRect.Width);
								break;

							// Side by side, so widths add up and the tallest child sets the
							// height.
							case ChildPaneStyle.VerticalSplit:
								groupMinSize.Width = groupMinSize.Width + paneMinRect.Width;
								groupMinSize.Height = Math.Max(groupMinSize.Height, paneMinRect.Height);
								break;

							// Only one child is shown at a time, so the group needs the largest
							// child on each axis.
							case ChildPaneStyle.TabGroup:
							case ChildPaneStyle.SlidingGroup:
								groupMinSize.Width	= Math.Max(groupMinSize.Width, paneMinRect.Width);
								groupMinSize.Height	= Math.Max(groupMinSize.Height, paneMinRect.Height);
								break;
						}
					}
				}
				
				// If no child contributed, or the base minimum is empty, the other value is
				// returned as is; otherwise each axis of the base minimum is raised to the child
				// total.
				if (groupMinSize.IsEmpty)
					return minRect;

				if (minRect.IsEmpty)
					return groupMinSize;

				if (minRect.Width < groupMinSize.Width)
					minRect.Width = groupMinSize.Width;

				if (minRect.Height < groupMinSize.Height)
					minRect.Height = groupMinSize.Height;

				return minRect;
			}
		}

		#endregion // ActualMinimumSize

        #region ActualMaximumSize
        /// <summary>
		/// Returns the estimated maximum size of the pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the <see cref="DockablePaneBase.MaximumSize"/> is empty, the actual maximum will default
		/// to a result gathered from child panes.
		/// </p>
		/// <p class="note">The resulting size will never be less than the <see cref="ActualMinimumSize"/>.</p>
		/// </remarks>
		protected internal override Size ActualMaximumSize
		{
			get
			{
				// Zero on an axis means unbounded throughout this getter. Example: horizontal
				// split with child maximums (200,100) and (150,80) gives width 150, the smaller,
				// and height 180, the sum; with an empty base maximum (150,180) is returned.
				int visibleCount = this.Panes.GetVisibleCount();
				Size maxSize = base.ActualMaximumSize;
				if ( visibleCount == 0 )
					return maxSize;

				bool infiniteWidth = false;
				bool infiniteHeight = false;
				Size paneMax;
				Size groupMaxRect = Size.Empty;
				ChildPaneStyle style = this.ChildPaneStyle;

                foreach (DockablePaneBase pane in this.Panes)
				{
					if ( pane.IsVisible )
					{
						paneMax = pane.ActualMaximumSize;
						switch (style)
						{
							// In a horizontal split, an empty child maximum sets infiniteWidth,
							// which further down clears the group height to zero, and that child
							// adds nothing to the running totals.
							case ChildPaneStyle.HorizontalSplit:
								if ( paneMax.IsEmpty )
								{
									infiniteWidth = true;
									continue;
								}

								// Heights add up; the width takes the smaller value, a zero
								// already in groupMaxRect counting as not yet set.
								groupMaxRect.Height = groupMaxRect.Height + paneMax.Height;

								// zero is used for infinite
								if ( (groupMaxRect.Width > paneMax.Width) || (groupMaxRect.Width == 0))
									groupMaxRect.Width = paneMax.Width;

								break;
							// Mirror of the horizontal case with the axes swapped: an empty child
							// sets infiniteHeight, widths add up and the height takes the smaller
							// value.
							case ChildPaneStyle.VerticalSplit:
								if ( paneMax.IsEmpty )
								{
									infiniteHeight = true;
									continue;								
								}

								groupMaxRect.Width = groupMaxRect.Width + paneMax.Width;

								// zero is used for infinite
								if ( (groupMaxRect.Height > paneMax.Height) || (groupMaxRect.Height == 0))
									groupMaxRect.Height = paneMax.Height;
									
								break;
							// Both axes take the smallest child maximum, a zero already in
							// groupMaxRect counting as not yet set.
							case ChildPaneStyle.TabGroup:
							case ChildPaneStyle.SlidingGroup:
								// zero is used for infinite
								if ( (groupMaxRect.Width > paneMax.Width) || (groupMaxRect.Width == 0))
									groupMaxRect.Width = paneMax.Width;
								if ( (groupMaxRect.Height > paneMax.Height) || (groupMaxRect.Height == 0))
									groupMaxRect.Height = paneMax.Height;
								break;
						}						
					}
				}

				// A base maximum smaller than the group minimum is raised to it, so the result is
				// not below ActualMinimumSize.
				Size groupMinRect = this.ActualMinimumSize;
				if ( maxSize.IsEmpty == false )
				{
					if ( maxSize.Width < groupMinRect.Width )
						maxSize.Width = groupMinRect.Width;

					if ( maxSize.Height < groupMinRect.Height )
						maxSize.Height = groupMinRect.Height;
				}

				// A zero width left after the loop marks the opposite flag, which keeps the final
				// merge from clamping height against that axis.
				if ( groupMaxRect.Width == 0 )
					infiniteHeight = true;

				if ( groupMaxRect.Height == 0 )
					infiniteWidth = true;

				// The collected child maximum is also raised to the group minimum on each axis.
				if ( groupMaxRect.IsEmpty == false )
				{
					if ( groupMaxRect.Width < groupMinRect.Width )
						groupMaxRect.Width = groupMinRect.Width;

					if ( groupMaxRect.Height < groupMinRect.Height )
						groupMaxRect.Height = groupMinRect.Height;
				}

				// Each flag writes zero, meaning unbounded, into the matching axis so the merge
				// below treats it that way.
				if ( infiniteWidth )
					groupMaxRect.Height = 0;

				if ( infiniteHeight )
					groupMaxRect.Width = 0;
				
				// An empty base maximum yields the child result, and an empty child result yields
				// the base. Otherwise each base axis shrinks to the child value unless that axis
				// was marked unbounded. Example: base (300,400), child (250,0) with infiniteWidth
				// gives (250,400).
				if (maxSize.IsEmpty )
					return groupMaxRect;		
				else if (groupMaxRect.IsEmpty) 
					return maxSize;

				if ( maxSize.Width > groupMaxRect.Width && !infiniteHeight )
					maxSize.Width = groupMaxRect.Width;

				if ( maxSize.Height > groupMaxRect.Height && !infiniteWidth )
					maxSize.Height = groupMaxRect.Height;

				return maxSize;
			}
		}

		#endregion // ActualMaximumSize

        #endregion //Public

        #region Private/Internal

        #region ActivePane
        internal DockablePaneBase ActivePane
        {
            get
            {
                // Checks the field first so that asking for the active pane never creates the
                // collection. Returns the first active child in collection order, skipping control
                // panes that are both unpinned and MDI children.
                if (this.panes != null)
                {
                    foreach (DockablePaneBase pane in this.Panes)
                    {
                        if (pane.IsActive == false)
                            continue;

                        if (pane is DockableControlPane && ((DockableControlPane)pane).Pinned == false && ((DockableControlPane)pane).IsMdiChild == true)
                            continue;

                        return pane;
                    }
                }

                return null;
            }
        }
        #endregion // ActivePane

        #region SelectedTabIndex

		/// <summary>
		/// Returns the index of the tab displayed in a tabbed group.
		/// </summary>
        [Browsable(false)]
        [DefaultValue(SelectedTabIndexDefault)]
		public int SelectedTabIndex
		{
			get
			{
				return this.selectedTabIndex;
			}
			set
			{
				// The new index is stored without a range check; clamping happens when
				// SelectedTabPane is next read. With no manager, nothing beyond the field is
				// updated.
				if ( value == this.selectedTabIndex )
					return;

                this.selectedTabIndex = value;

				if (this.Manager == null)
					return;

				// Reading SelectedTabPane resolves the index just stored, skipping hidden or
				// moving panes and possibly rewriting selectedTabIndex, and the result is pushed
				// into the tab manager.
				DockablePaneBase oldTab = this.SelectedTabPane;
                this.TabInfo.SelectedTabItem = (ITabItem)oldTab;
                this.TabInfo.Dirty(true, false, true);

				// Only tab and sliding groups show one child at a time, so only they need their
				// child sizes and elements refreshed when the selection moves.
				switch ( this.ChildPaneStyle )
				{
					case ChildPaneStyle.TabGroup:
					case ChildPaneStyle.SlidingGroup:
						this.SyncPaneSize();

						UIElement element = this.Element;

						if ( null != element )
						{
							element.DirtyChildElements();

							// Only verify right away if we are not
							// in the process of resuming layout.
							if ( false == Manager.IsResumingLayout &&
								false == Manager.IsLayoutSuspended )
							{
                                // Verify the main element of the dock control since the
                                // visibility of other tab items changes as well.
                                //
                                DockControlBase pwndDockControlBase = element.Control as DockControlBase;
								// The main element of the owning dock control is re-verified only
								// when the element's control is a DockControlBase that has a main
								// element.
								if (null != pwndDockControlBase)
								{
									ControlUIElementBase uiElem = ((IUltraControlElement)pwndDockControlBase).MainUIElement;
									if (null != uiElem)
										uiElem.VerifyChildElements();
								}
							}
						}

						break;
				}
			}
		}
        #endregion // SelectedTabIndex

        #region SelectedTabPane
        internal DockablePaneBase SelectedTabPane
		{
			get
			{
                // With no children, or a collection that was never created, there is nothing to
                // select and nothing is allocated.
                if (this.panes == null || this.panes.Count == 0)
					return null;

				// A negative index, such as the -1 set by Reset, means "first visible pane"; the
				// field and the tab manager are left untouched on this path.
				if (this.selectedTabIndex < 0)
					return this.FirstVisiblePane;

                // Clamps the stored field itself; for example index 5 with three children becomes
                // 2.
                if (this.selectedTabIndex >= this.panes.Count)
                    this.selectedTabIndex = this.panes.Count - 1;

				DockablePaneBase pane = this.panes[this.selectedTabIndex];

				// A pane that is hidden, being repositioned or unpinning cannot be shown, so the
				// next visible sibling is tried and then the previous one; if neither exists the
				// getter returns null.
				if ( ! pane.IsVisible || pane.IsBeingRepositioned || ( pane is DockableControlPane && ((DockableControlPane)pane).IsUnpinning ) ) 
				{
					DockablePaneBase p = this.GetNextVisiblePane( pane );

					if ( p != null )
						pane = p;
					else
						pane = this.GetPreviousVisiblePane( pane );
				}

				if ( pane != null )
				{
                    // Writes the resolved position back, so the field tracks the tab actually
                    // shown; this getter therefore has side effects.
                    this.selectedTabIndex = this.Panes.IndexOf(pane);

					// Any exception while syncing the tab manager is swallowed, so the getter
					// still returns the resolved pane.
					try
					{
                        if (pane.Tab != this.TabInfo.SelectedTabItem)
						{
                            this.TabInfo.SelectedTabItem = pane.Tab;
                            this.TabInfo.Dirty(true, false, true);
						}
					}
					catch{}
				}

				return pane;
			}
			set
			{
				// If focus is inside the old pane's containing control and its child controls fail
				// validation, the change is dropped and the old tab stays selected.
				DockablePaneBase oldPane = this.SelectedTabPane;

				if ( oldPane != null && oldPane != value )
				{
					ContainerControl cont = oldPane.ContainingControl;

					if ( cont.ContainsFocus && ! cont.ValidateChildren( ValidationConstraints.Selectable | ValidationConstraints.Visible )
                        )
						return;
						
				}

				// A pane that is not a child gives -1, which makes later reads fall back to the
				// first visible pane.
				this.SelectedTabIndex = this.Panes.IndexOf( value );
			}
		}
		#endregion // SelectedTabPane

        #region ContainingControl

        /// <summary>
		/// Returns the <see cref="DockControlBase"/> that contains this group.
		/// </summary>
        internal protected override DockControlBase ContainingControl
		{
			get
			{
				// Walks up through parent groups; a group with no parent yields null here.
				DockableGroupPane parent = this.Parent;
				return parent != null ? parent.ContainingControl : null;
			}
		}
		#endregion // ContainingControl

        #region MaximizedChild

        internal DockablePaneBase MaximizedChild
        {
            get
            {
                // The first visible pane that is maximized and not minimized wins. If every
                // visible pane is minimized, which includes the case of no visible panes, any
                // maximized child is taken even if hidden, and failing that the first visible
                // pane, which may be null.
                int minimizedPanes = 0;
                int visPanes = 0;
                DockablePaneBase paneToBeMaximized = null;

                foreach (DockablePaneBase pane in this.Panes)
                {
                    // only consider visible panes
                    if (pane.IsVisible == false)
                        continue;

                    // accumulate the number of visible panes
                    visPanes++;

                    if (pane.Minimized == true)
                        minimizedPanes++;
                    else if (pane.Maximized == true)
                    {
                        paneToBeMaximized = pane;
                        break;
                    }
                }

                // if all visible panes are minimized, then we want the last pane opened
                // so that this group's element will be visible
                if (minimizedPanes == visPanes)
                {
                    foreach (DockablePaneBase pane in this.Panes)
                    {
                        if (pane.Maximized == true)
                        {
                            paneToBeMaximized = pane;
                            break;
                        }
                    }

                    // If the group has no maximized pane then return the first
                    // visible pane to make sure the group gets its display
                    // area invalidated.
                    if (paneToBeMaximized == null)
                        return this.FirstVisiblePane;

                }

                return paneToBeMaximized;
            }
        }

        #endregion // MaximizedChild

        #region HasMaximizedChild

        internal bool HasMaximizedChild
        {
            get
            {
                // Also true when every visible child is minimized and at least one child is
                // visible, because MaximizedChild then falls back to the first visible pane.
                return this.MaximizedChild != null;
            }
        }
        #endregion // HasMaximizedChild

        #region TabInfo
        internal GroupTabManager TabInfo
        {
            get
            {
                // Created on first use and wired to the selection events; OnSelectedTabChanged
                // refreshes in-view state for the old and new tab panes.
                if (this.tabInfo == null)
                {
                    this.tabInfo = new GroupTabManager(this);
                    this.tabInfo.SelectedTabItemChanging += new UltraWinTabs.TabManager.SelectedTabItemChangingEventHandler(this.OnSelectedTabChanging);
                    this.tabInfo.SelectedTabItemChanged += new UltraWinTabs.TabManager.SelectedTabItemChangedEventHandler(this.OnSelectedTabChanged);
                }

                return this.tabInfo;
            }
        }

        #endregion // TabInfo

        #region HasChildControlPane
        internal bool HasChildControlPane(bool recursive)
        {
            // Returns on the first direct control pane; nested groups are searched only when
            // recursive is true.
            foreach (DockablePaneBase pane in this.Panes)
            {
                if (pane is DockableControlPane)
                    return true;

                if (recursive && pane is DockableGroupPane && ((DockableGroupPane)pane).HasChildControlPane(recursive))
                    return true;
            }

            return false;
        }
        #endregion // HasChildControlPane

        #region HasVisibleChildControlPane
        internal bool HasVisibleChildControlPane
        {
            get
            {
                // This check and the three below always recurse into child groups, whatever the
                // group's own visibility, and stop at the first matching control pane.
                foreach (DockablePaneBase pane in this.Panes)
                {
                    if (pane is DockableControlPane && pane.IsVisible == true)
                        return true;

                    if (pane is DockableGroupPane && ((DockableGroupPane)pane).HasVisibleChildControlPane)
                        return true;
                }

                return false;
            }
        }
        #endregion // HasVisibleChildControlPane

        #region HasControlPaneWithFloatingParent
        internal bool HasControlPaneWithFloatingParent
        {
            get
            {
                foreach (DockablePaneBase pane in this.Panes)
                {
                    // Matches a control pane with a floating parent set; the next three differ
                    // only in whether they test for the docked parent or for a missing parent.
                    if (pane is DockableControlPane && pane.ParentFloating != null)
                        return true;

                    if (pane is DockableGroupPane && ((DockableGroupPane)pane).HasControlPaneWithFloatingParent)
                        return true;
                }

                return false;
            }
        }
        #endregion // HasControlPaneWithFloatingParent

        #region HasControlPaneWithDockedParent
        internal bool HasControlPaneWithDockedParent
        {
            get
            {
                foreach (DockablePaneBase pane in this.Panes)
                {
                    if (pane is DockableControlPane && pane.ParentDocked != null)
                        return true;

                    if (pane is DockableGroupPane && ((DockableGroupPane)pane).HasControlPaneWithDockedParent)
                        return true;
                }

                return false;
            }
        }
        #endregion // HasControlPaneWithDockedParent

        #region HasControlPaneWithoutFloatingParent
        internal bool HasControlPaneWithoutFloatingParent
        {
            get
            {
                foreach (DockablePaneBase pane in this.Panes)
                {
                    if (pane is DockableControlPane && pane.ParentFloating == null)
                        return true;

                    if (pane is DockableGroupPane && ((DockableGroupPane)pane).HasControlPaneWithoutFloatingParent)
                        return true;
                }

                return false;
            }
        }
        #endregion // HasControlPaneWithoutFloatingParent

        #region HasControlPaneWithoutDockedParent
        internal bool HasControlPaneWithoutDockedParent
        {
            get
            {
                foreach (DockablePaneBase pane in this.Panes)
                {
                    if (pane is DockableControlPane && pane.ParentDocked == null)
                        return true;

                    if (pane is DockableGroupPane && ((DockableGroupPane)pane).HasControlPaneWithoutDockedParent)
                        return true;
                }

                return false;
            }
        }
        #endregion // HasControlPaneWithoutDockedParent

        #region TabItemComparer
        internal TabPaneComparer TabItemComparer
        {
            get
            {
                // One comparer is created and reused for every SortTabs call in
                // SynchronizeChildPaneInfo.
                if (this.tabComparer == null)
                    this.tabComparer = new TabPaneComparer();

                return this.tabComparer;
            }
        }
        #endregion // TabItemComparer

        #region FirstVisibleControlPane

        internal DockableControlPane FirstVisibleControlPane
        {
            get
            {
                // Follows the first visible child down through nested groups; ends with null if
                // nothing is visible or the leaf reached is not a control pane.
                DockablePaneBase pane = this.FirstVisiblePane;
                while ( null != pane && pane is DockableGroupPane )
                    pane = ((DockableGroupPane)pane).FirstVisiblePane;
                return pane as DockableControlPane;
            }
        }
        #endregion // FirstVisibleControlPane

        #endregion // Private/Internal

        #region Protected

        #region UIRole

        /// <summary>
        /// Gets the <see cref="UIRole"/> to use for the element for the current instance.
        /// </summary>
        protected internal override UIRole UIRole
        {
            get
            {
                // The style role comes from the manager's style settings instead of being fixed
                // here.
                return StyleUtils.GetRole(this.Manager, StyleUtils.Role.GroupPane);
            }
        }
        #endregion //UIRole

        #region UIRoleContentArea

        /// <summary>
        /// Gets the <see cref="UIRole"/> to use for the content area of the element for the current instance.
        /// </summary>
        protected internal override UIRole UIRoleContentArea
        {
            get
            {
                return StyleUtils.GetRole(this.Manager, StyleUtils.Role.GroupPaneContent);
            }
        }
        #endregion //UIRoleContentArea

        #region UIRoleChildSlidingGroupHeader

        internal UIRole UIRoleChildSlidingGroupHeader
        {
            get
            {
                GroupSettingsResolved settingsResolved = this.GroupSettingsResolved;
                // The sliding group header role follows the resolved sliding orientation, vertical
                // or horizontal.
                return StyleUtils.GetRole( this, settingsResolved.SlidingGroupOrientation == DefaultableOrientation.Vertical ? StyleUtils.Role.SlidingGroupHeaderVert : StyleUtils.Role.SlidingGroupHeaderHorz );
            }
        }

        #endregion // UIRoleSlidingGroupHeader

        #region TemporaryUnpinnedTabInfo

        internal UnpinnedTabManager TemporaryUnpinnedTabInfo
        {
            get
            {
                return this.tempUnpinnedTabInfo;
            }
            set
            {
                this.tempUnpinnedTabInfo = value;
            }
        }
        #endregion //TemporaryUnpinnedTabInfo

        #region ContentsMargins

        /// <summary>
        /// Returns the margins of the contents area, including the tab area of a tabbed group.
        /// </summary>
        protected internal override Margins ContentsMargins
        {
            get
            {
                Margins margins = base.ContentsMargins;

                // The tab strip takes space only in a tab group with more than one visible child.
                // Its width is added for left or right tabs and its height for top or bottom tabs;
                // for example top tabs with a strip of (200,24) add 24 to Top.
                if (this.ChildPaneStyle == ChildPaneStyle.TabGroup && this.Panes.GetVisibleCount() > 1)
                {
                    GroupSettingsResolved settingsResolved = this.GroupSettingsResolved;
                    Size tabAreaSize = this.TabInfo.TabAreaSize;

                    switch (settingsResolved.TabLocation)
                    {
                        case Location.Left:
                            margins.Left += tabAreaSize.Width;
                            break;
                        case Location.Right:
                            margins.Right += tabAreaSize.Width;
                            break;
                        case Location.Top:
                            margins.Top += tabAreaSize.Height;
                            break;
                        case Location.Bottom:
                            margins.Bottom += tabAreaSize.Height;
                            break;
                    }
                }

                return margins;
            }
        }
        #endregion // ContentsMargins

        #endregion //Protected

        #endregion // Properties

        #region Methods

        #region Public
        #region GetObjectData
        /// <summary>
        /// This is the ISerializable implementation for serializing a control
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base state is written first; each sub-object is then written only when its
            // ShouldSerialize check passes, so empty collections and default settings are left
            // out.
            base.GetObjectData(info, context);

			if (this.ShouldSerializePanes())
				Utils.SerializeProperty(info, "Panes", this.panes);

			if ( this.ShouldSerializeDefaultPaneSettings() )
				Utils.SerializeProperty( info, "DefaultPaneSettings", this.defaultPaneSettings );

			if ( this.ShouldSerializeGroupSettings() )
				Utils.SerializeProperty( info, "GroupSettings", this.groupSettings );

			// The default style is not written; the deserialization constructor's field
			// initializer restores it when the entry is missing.
			if ( this.childPaneStyle != ChildPaneStyle.HorizontalSplit )
				Utils.SerializeProperty( info, "ChildPaneStyle", this.childPaneStyle );

			// Always serialize the selected tab index property because the tab info
			// is not stored within this object.
			// 
			Utils.SerializeProperty( info, "SelectedTabIndex", this.SelectedTabIndex );
        }
        #endregion // GetObjectData

        #region Reset
        /// <summary>
        /// Resets all editable properties to their default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Reset()
        {
            // Sub-objects are reset in place. The style is assigned through the property so the
            // children resize, and the index -1 makes SelectedTabPane fall back to the first
            // visible child.
            base.Reset();
            this.ResetPanes();
            this.ResetDefaultPaneSettings();
            this.ResetGroupSettings();
            this.ChildPaneStyle = ChildPaneStyle.HorizontalSplit;
            this.SelectedTabIndex = -1;
        }

        #endregion // Reset

        #region Close
        /// <summary>
		/// Closes the pane.
		/// </summary>
		/// <param name="closeChildPanes">True to close any contained child panes.</param>
		public override void Close( bool closeChildPanes )
		{
			// Children are closed only on request; the manager's BeginGroupClose and EndGroupClose
			// bracket the loop, and the finally block runs EndGroupClose even if a child throws.
			if ( closeChildPanes )
			{
				UltraDockManager manager = this.Manager;

				try
				{
					if ( null != manager )
						manager.BeginGroupClose( this );

                    foreach (DockablePaneBase pane in this.Panes)
					{
						// Unpinned panes and panes shown inside an MDI child are left open.
						if ( pane.IsUnpinned || pane.IsVisibleInMdiChild )
							continue;

						pane.Close( closeChildPanes );
					}
				}
				finally
				{
					if ( null != manager )
						manager.EndGroupClose( this );
				}
			}
			
			// The group itself is closed in both cases, after its children.
			base.Close( closeChildPanes );
		}
		#endregion // Close

		#region GetNextVisiblePane
		/// <summary>
		/// Returns the next visible pane following the specified pane.
		/// </summary>
		/// <param name="pane"></param>
		/// <returns></returns>
		/// <remarks>
		/// <p class="note"><b>Note:</b> The specified pane must be an immediate child pane of this pane or the 
		/// method will return null.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public DockablePaneBase GetNextVisiblePane( DockablePaneBase pane )
		{
			// A null argument starts the search at the beginning, which equals FirstVisiblePane; a
			// pane that is not a direct child gives null instead of throwing.
			if ( pane == null )
				return this.FirstVisiblePane;

			int index = this.Panes.IndexOf( pane );

			if ( index < 0 )
				return null;

			for ( int i = index + 1; i < this.Panes.Count; i++ )
			{
				DockablePaneBase p = this.Panes[i];

				if ( ! p.IsVisible )
					continue;

				return p;
			}
		
			return null;
		}
		#endregion // GetNextVisiblePane

		#region GetPreviousVisiblePane
		/// <summary>
		/// Returns the previous visible pane located before the specified pane.
		/// </summary>
		/// <param name="pane"></param>
		/// <returns></returns>
		/// <remarks>
		/// <p class="note"><b>Note:</b> The specified pane must be an immediate child pane of this pane or the 
		/// method will return null.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public DockablePaneBase GetPreviousVisiblePane( DockablePaneBase pane )
		{
			// A null argument starts from the end, which equals LastVisiblePane; a pane that is
			// not a direct child gives null.
			if ( pane == null )
				return this.LastVisiblePane;

			int index = this.Panes.IndexOf( pane );

			if ( index < 0 )
				return null;

			for ( int i = index - 1; i >= 0; i-- )
			{
				DockablePaneBase p = this.Panes[i];

				if ( ! p.IsVisible )
					continue;

				return p;
			}
		
			return null;
		}
		#endregion // GetPreviousVisiblePane

		#region Pin
		/// <summary>
		/// Restores the pane to its pinned state and sets the <see cref="DockablePaneBase.Pinned"/> property to true.
		/// </summary>
        /// <seealso cref="UltraDockManager.BeforePaneUnpinnedEvent"/>
        /// <seealso cref="UltraDockManager.AfterPaneUnpinnedEvent"/>
        /// <seealso cref="UltraDockManager.BeforePaneUnpinned(CancellableUnpinPaneEventArgs)" />
        /// <seealso cref="UltraDockManager.AfterPaneUnpinned(UnpinPaneEventArgs)" />
        public override void Pin()
		{
			// The group is pinned before its children, and the manager's BeginGroupPin and
			// EndGroupPin bracket the child loop.
			base.Pin();

			UltraDockManager manager = this.Manager;

			if ( null != manager )
				manager.BeginGroupPin( this );

			try
			{
                foreach (DockablePaneBase pane in this.Panes)
				{
					// Closed children stay as they are, and MDI child control panes are skipped.
					if ( ! pane.Closed )
					{
						// Mdi child control panes are pinned by their windows.
						if ( !(pane is DockableControlPane && ((DockableControlPane)pane).IsMdiChild == true) )
						{
							pane.Pin();
						}
					}
				}

                // Unpinning removes the tab from the parent group's tabs collection
                // so add it back when pinning.
                //
				DockableGroupPane parentGroup = this.Parent;
				// The group's own tab is restored in the parent's tab strip only if it is missing,
				// so repeated pins add no duplicate tabs.
				if (null != parentGroup && parentGroup.TabInfo.Tabs.Contains(this.Tab) == false)
				{
					parentGroup.TabInfo.Tabs.Add(this.Tab);
				}
			}
			finally
			{
				if ( null != manager )
					manager.EndGroupPin( this );
			}
		}
		#endregion // Pin

		#region Unpin
        /// <summary>
		/// Unpins the child panes belonging to the group.
		/// </summary>
        /// <seealso cref="UltraDockManager.BeforePaneUnpinnedEvent"/>
        /// <seealso cref="UltraDockManager.AfterPaneUnpinnedEvent"/>
        /// <seealso cref="UltraDockManager.BeforePaneUnpinned(CancellableUnpinPaneEventArgs)" />
        /// <seealso cref="UltraDockManager.AfterPaneUnpinned(UnpinPaneEventArgs)" />
        public override void Unpin()
		{
			// Same shape as Pin: the group first, then every open child that is not an MDI child
			// control pane, inside BeginGroupUnpin and EndGroupUnpin.
			base.Unpin();

			UltraDockManager manager = this.Manager;
			
			if ( null != manager )
                manager.BeginGroupUnpin(this);

			try
			{
                foreach (DockablePaneBase pane in this.Panes)
				{
					if ( ! pane.Closed )
					{
						// Mdi child control panes are unpinned by their windows.
						if ( !(pane is DockableControlPane && ((DockableControlPane)pane).IsMdiChild == true) )
						{
							pane.Unpin();
						}
					}
				}
			}
			finally
			{
				if ( null != manager )
					manager.EndGroupUnpin( this );
			}
		}
		#endregion // Unpin

		#region ShowChildPanes
		/// <summary>
		/// Unhides any pinned children and sets their Closed state to false.
		/// </summary>
		public virtual void ShowChildPanes()
		{
			// Shows the children without changing their pinned state.
			this.ShowChildPanes(false);
		}
		/// <summary>
		/// Walks the tree depth first: control panes are reopened and pinned on request, nested
		/// groups recurse, and only after all children are handled is the group reopened and
		/// resized.
		/// </summary>
		public virtual void ShowChildPanes(bool pinChildPanes)
		{
            foreach (DockablePaneBase pane in this.Panes)
			{
				if ( pane is DockableControlPane )
				{
					if ( pinChildPanes )
						((DockableControlPane)pane).Pinned = true;

					pane.Closed = false;
				}
				else if ( pane is DockableGroupPane )
				{
					((DockableGroupPane)pane).ShowChildPanes(pinChildPanes);
				}
			}

			this.Closed = false;
			this.SyncPaneSize();
		}
		#endregion // ShowChildPanes

		#region ToString
		/// <summary>
		/// Overridden. Returns a string representation of the group pane.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Includes the key only when it is non-empty, e.g. "DockableGroupPane (TabGroup) -
			// left"; otherwise only the style is shown.
			if (this.Key != null && this.Key.Length > 0)
				return string.Format("DockableGroupPane ({0}) - {1}", this.ChildPaneStyle.ToString(), this.Key);

			return string.Format("DockableGroupPane - {0}", this.ChildPaneStyle.ToString());
		}
		#endregion // ToString

		#region Activate
		/// <summary>
		/// Activates the child pane that has focus, otherwise activates the first visible pane.
		/// </summary>
		/// <returns>True if a child pane was activated.</returns>
		public override bool Activate()
		{
			// An already active group reports success without moving focus.
			if (this.IsActive)
				return true;

			// In tab and sliding groups the shown tab is tried first so activation does not switch
			// tabs needlessly; if that fails, each visible child is tried in order.
			if ( this.ChildPaneStyle == ChildPaneStyle.TabGroup ||
				this.ChildPaneStyle == ChildPaneStyle.SlidingGroup )
			{
				DockablePaneBase pane = this.SelectedTabPane;
				if ( pane != null && pane.Activate() )
					return true;
			}

            foreach (DockablePaneBase pane in this.Panes)
			{
				if ( ! pane.IsVisible )
					continue;

				if ( pane.Activate() )
					return true;
			}
			
			return false;
		}
		#endregion // Activate

        #region Other

        #region Contains
        /// <summary>
		/// Returns true if the specified pane is a child pane.
		/// </summary>
		/// <param name="pane">The pane to whose existence is being checked.</param>
		/// <param name="recursive">True to recursively look though groups for the given pane.</param>
        public bool Contains(DockablePaneBase pane, bool recursive)
        {
            // Tests direct children by reference; when recursive, nested groups are searched depth
            // first.
            foreach (DockablePaneBase childPane in this.Panes)
            {
                if (pane == childPane)
                    return true;

                if (recursive && childPane is DockableGroupPane && ((DockableGroupPane)childPane).Contains(pane, recursive))
                    return true;
            }

            return false;
        }
        #endregion // Contains

        #region InitControl
        internal protected override void InitControl(UltraDockManager manager)
		{
			// Returns early when the manager is unchanged. Only sub-objects that already exist are
			// initialized here, because the lazy getters initialize the ones they create later.
			if ( manager == this.Manager )
				return;

			base.InitControl (manager);

			if ( null != this.panes )
				this.panes.InitControl( manager, this );

			if ( null != this.defaultPaneSettings )
				this.defaultPaneSettings.InitControl( manager );

			if ( null != this.groupSettings )
				this.groupSettings.InitControl( manager );
				
			this.SyncPaneSize();
		}
		#endregion // InitControl

		#region HideControls
		internal protected override void HideControls()
		{
			DockablePaneBase pane;
            // Only visible children are asked to hide their controls; hidden ones are skipped.
            foreach (DockablePaneBase pChildPane in this.Panes)
			{
				pane = pChildPane;

				if ( pane.IsVisible )
					pane.HideControls();
			}
		}

		#endregion // HideControls

		#region CanParent
		/// <summary>
		/// Rejects null and the group itself, then asks each ancestor the same question, so a pane
		/// cannot be placed under itself or under one of its own descendants.
		/// </summary>
		internal protected override bool CanParent(DockablePaneBase pane)
		{
			// Trivial cases;
			if ((pane == this) || (pane == null))
				return false;

			if (this.Parent == null)
				return true;

			return this.Parent.CanParent(pane);
		}
		#endregion // CanParent

		#region CanMaximizePane
		internal bool CanMaximizePane(DockablePaneBase pane)
		{
			// Maximizing needs a direct child, at least two visible children and a split layout;
			// tab and sliding groups already show a single child.
			if ( ! this.Panes.Contains( pane ) )
				return false;

			if ( this.Panes.GetVisibleCount() < 2 )
				return false;

			switch ( this.ChildPaneStyle )
			{
				case ChildPaneStyle.TabGroup:
				case ChildPaneStyle.SlidingGroup:
					return false;
			}

			return true;
		}
		#endregion /CanMaximizePane

		#region IsPaneMinimized
		internal bool IsPaneMinimized(DockablePaneBase pane)
		{
			// Null and non-child arguments throw. When some child is maximized, every other child
			// counts as minimized; otherwise the pane's own Minimized flag decides.
			if ( pane == null )
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_6"));

			if ( ! this.Panes.Contains( pane ) )
				throw new NotSupportedException(Infragistics.Shared.SR.GetString("LE_V2_Exception_7"));

			DockablePaneBase maxPane = this.MaximizedChild;

			if ( pane == maxPane )
				return false;

			if ( maxPane != null )
				return true;

			return pane.Minimized;
		}
		#endregion /IsPaneMinimized

		#region GetVisibleIndexOf
		internal int GetVisibleIndexOf( DockablePaneBase pane )
		{
			// Counts children shown in the dock area ahead of the pane. The pane itself counts
			// even when hidden. Example: A shown, B hidden, C shown gives C index 1, B index 1,
			// and -1 for a non-child.
			int visCount = 0;

            foreach (DockablePaneBase childPane in Panes)
			{
				if ( childPane.IsVisibleInDockArea || childPane == pane )
				{
					if ( childPane == pane )
						return visCount;
					
					visCount++;
				}
			}

			return -1;
		}
		#endregion //GetVisibleIndexOf

		#region CreateNewPane
		internal protected override DockablePaneBase CreateNewPane()
        {
            return new DockableGroupPane();
        }

		#endregion //CreateNewPane

		#region InitializeFrom
		/// <summary>
		/// Overridden. Used by Load to instantiate a DockablePaneBase that matches the basic settings of this one.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="categories"></param>
        internal protected override void InitializeFrom(DockablePaneBase source, PropertyCategories categories)
		{
			// Nothing is copied for empty categories. Settings are copied only when the source has
			// non-default values; otherwise this group's non-default settings are reset so both
			// end up matching.
			if ( categories == 0 )
				return;
			
			base.InitializeFrom (source, categories);

			DockableGroupPane src = source as DockableGroupPane;

			if ( src == null )
				return;

			// GroupSettings
			if ( ( categories & PropertyCategories.GroupSettings ) != 0 )
			{
				if ( src.HasGroupSettings && src.ShouldSerializeGroupSettings() )
					this.GroupSettings.InitializeFrom( src.GroupSettings );
				else if ( this.ShouldSerializeGroupSettings() )
					this.GroupSettings.Reset();
			}

			// DefaultPaneSettings
			if ( ( categories & PropertyCategories.DefaultPaneSettings ) != 0 )
			{
				if ( src.HasDefaultPaneSettings && src.ShouldSerializeDefaultPaneSettings() )
					this.DefaultPaneSettings.InitializeFrom( src.DefaultPaneSettings );
				else if ( this.ShouldSerializeDefaultPaneSettings() )
					this.DefaultPaneSettings.Reset();
			}

			if ( ( categories & PropertyCategories.General ) != 0 )
			{
				// Fields are copied directly, so no resize or change notification runs for the new
				// style or index.
				this.childPaneStyle = src.childPaneStyle;
				this.selectedTabIndex = src.selectedTabIndex;
			}

		}
		#endregion //InitializeFrom

		#region GetVisibleControlPaneCount
		internal int GetVisibleControlPaneCount( )
		{
			return GetVisibleControlPaneCount ( this );
		}
		/// <summary>
		/// Adds visible control panes at every depth, but descends only into nested groups that are
		/// themselves visible.
		/// </summary>
		private int GetVisibleControlPaneCount(DockableGroupPane group )
		{
			int count = 0;
            foreach (DockablePaneBase pane in group.Panes)
			{
				if ( pane is DockableControlPane && pane.IsVisible)
				{
					count++;
				}
				else if ( pane is DockableGroupPane && pane.IsVisible)
				{
					count += GetVisibleControlPaneCount( pane as DockableGroupPane );
				}
			}
			return count;
		}
		#endregion //GetVisibleControlPaneCount

        #region DirtyTabInfo

        internal void DirtyTabInfo(Utilities.TabManagerChangeType changeType, bool recursive)
        {
            // A group whose tab manager was never created has nothing to dirty. Only tab groups
            // dirty their own tabs, but recursion into child groups happens for every style.
            if (this.tabInfo == null)
                return;

            if (this.ChildPaneStyle == ChildPaneStyle.TabGroup)
            {
                this.TabInfo.DirtyTabInfo(changeType);
            }

            if (recursive == false)
                return;

            foreach (DockablePaneBase pane in this.Panes)
            {
                if (pane is DockableGroupPane)
                {
                    ((DockableGroupPane)pane).DirtyTabInfo(changeType, true);
                }
            }
        }
        #endregion // DirtyTabInfo

		#region ResolveClientAreaAppearance
		// Similar to UIElement's ResolveAppearance except it only looks at client area
		// related appearance properties on the group pane.
		// 
		internal void ResolveClientAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolutionOrderInfo orderInfo;
			// The client area role depends on whether the resolved tabs are vertical; its
			// appearance is applied only when the resolution order says styles are used before or
			// after.
			UIRole clientAreaRole = StyleUtils.GetRole( this.Manager, 
				this.GroupSettingsResolved.IsVerticalTab 
				? StyleUtils.Role.GroupPaneTabClientAreaVert 
				: StyleUtils.Role.GroupPaneTabClientAreaHorz,
				out orderInfo );

			if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
			{
				clientAreaRole.ResolveAppearance( ref appearance, ref requestedProps,
					 RoleState.Normal );
			}
			
			// Only with the VisualStudio2005 window style and tab style: a border alpha that was
			// requested and not yet set becomes transparent.
			if ( null != this.Manager && this.Manager.WindowStyleResolved == WindowStyle.VisualStudio2005 
				&& GroupSettingsResolved.TabStyle == Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) 
					&& 0 != ( (long)AppearancePropFlags.BorderAlpha & (long)requestedProps ) )
				{
					appearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
					// The flag is removed from requestedProps so later resolution steps do not
					// replace the transparent value.
					requestedProps = requestedProps & ~AppearancePropFlags.BorderAlpha;
				}
			}
		}
		#endregion // ResolveClientAreaAppearance

		/// <summary>
		/// In-view events are held back while the children are updated and are resumed in the
		/// finally block even if a child throws.
		/// </summary>
		internal override void OnIsInViewChanged( )
		{
			UltraDockManager manager = this.Manager;

			try
			{
				manager.SuspendIsInViewEvents( );

				// Iterate over the pane collection by index rather than using foreach
				// because checking a pane's IsInView state can change the selected tab
				// of the group while we are iterating.
				for ( int i = 0; i < this.Panes.Count; i++ )
				{
					DockablePaneBase pane = this.Panes[i];
					DockableControlPane controlPane = pane as DockableControlPane;

					// MDI child and unpinned control panes are left alone.
					if ( null != controlPane && ( controlPane.IsMdiChild || controlPane.IsUnpinned ) )
						continue;
					
					// Tab and sliding groups show only the selected child, so it alone takes the
					// group's in-view state and the rest are set out of view; split layouts pass
					// the group's state to every child.
					switch ( this.ChildPaneStyle )
					{
						case ChildPaneStyle.TabGroup:
						case ChildPaneStyle.SlidingGroup:
						{
							if ( this.SelectedTabPane == pane )
								pane.SetIsInView( this.IsInViewInternal );
							else
								pane.SetIsInView( false );
						}
						break;
						case ChildPaneStyle.VerticalSplit:
						case ChildPaneStyle.HorizontalSplit:
							pane.SetIsInView( this.IsInViewInternal );
							break;
						default:
							pane.SetIsInView( this.IsInViewInternal );
							break;
					}
				}
			}
			finally
			{
				manager.ResumeIsInViewEvents( false );
			}
		}

		#region VerifyTabInfoCollection

		internal void VerifyTabInfoCollection()
		{
			// Nested groups are repaired first; then any pinned child whose tab is missing from
			// this group's tab strip is added back.
			foreach ( DockablePaneBase dockPane in this.Panes )
			{
				if ( dockPane is DockableGroupPane )
					((DockableGroupPane)dockPane).VerifyTabInfoCollection();

				if ( dockPane.IsUnpinned == false )
                    if ( this.TabInfo.Tabs.Contains( dockPane.Tab ) == false )
                        this.TabInfo.Tabs.Add( dockPane.Tab );
			}
		}

		#endregion //VerifyTabInfoCollection

		#endregion // Other

		#endregion // Public

		#region Protected

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property on sub object has changed.
		/// </summary>
		/// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
            // Changes from the child collection: when the collection itself raised the change,
            // such as an add or remove, the children are resized; when it came from a direct child
            // pane, the property id decides.
            if (propChange.Source == this.panes)
			{
				PropChangeInfo trigger = propChange.FindTrigger( null );

				if ( propChange == trigger )
				{
					this.SyncPaneSize( );
				}
				else if (trigger.PropId is PropertyIds)
				{
					DockablePaneBase sourcePane = trigger.Source as DockablePaneBase;

					if ( sourcePane != null && this.Panes.Contains( sourcePane ) )
					{
						switch ( (PropertyIds)trigger.PropId )
						{
							case PropertyIds.Maximized:
								// if the pane is being maximized turn off maximize on all
								// over visible panes
								//
								if ( sourcePane.Maximized == true )
								{
									// Maximizing is exclusive: every other visible child is set
									// back to not maximized before the resize.
									foreach (DockablePaneBase pane in this.Panes)
									{
										if ( pane.IsVisible && pane != sourcePane )
											pane.Maximized = false;
									}
								}

								this.SyncPaneSize();
								break;

                            // Any change that can move space between children triggers a resize.
                            case PropertyIds.Closed:
							case PropertyIds.IsSelectedTab:
							case PropertyIds.Minimized:
							case PropertyIds.MinimumSize:
							case PropertyIds.MaximumSize:
							case PropertyIds.Size:
								this.SyncPaneSize();
								break;
						}						
					}
				}

				// Whatever the case, the change is passed on under the Panes id so listeners above
				// this group see it.
				this.NotifyPropChange(PropertyIds.Panes, propChange );
			}
            else if (propChange.Source == this.defaultPaneSettings)
			{
                // Child defaults can change appearance and tab content, so cached style values,
                // tab info and the element are dirtied and the size is re-applied with min and max
                // enforced.
                StyleUtils.DirtyCachedPropertyVals(this);

                // The tab appearance may change, so verify the tab info.
                //
                this.DirtyTabInfo(Utilities.GetTabChangeType(PropertyIds.DefaultPaneSettings, propChange), false);

                this.DirtyUIElement( );

                this.ProcessPaneSize(true, this.Size);

                this.NotifyPropChange(PropertyIds.DefaultPaneSettings, propChange);
			}
            else if (propChange.Source == this.groupSettings)
            {
                // Cached property values are cleared and tabs, element and size refreshed the same
                // way.
                PropertyCache.ClearCachedPropertyValues();

                // The tab appearance may change, so verify the tab info.
                //
                this.DirtyTabInfo(Utilities.GetTabChangeType(PropertyIds.DefaultPaneSettings, propChange), false);

                this.DirtyUIElement( );

                this.ProcessPaneSize(true, this.Size);

                this.NotifyPropChange(PropertyIds.GroupSettings, propChange);
            }

			// The base handler runs after the group-specific handling for every source.
			base.OnSubObjectPropChanged (propChange);
		}
		#endregion // OnSubObjectPropChanged

		#region PropertyChanged
		/// <summary>
		/// Performs additional processing based on the specified property change.
		/// </summary>
		/// <param name="propId"></param>
		protected override void PropertyChanged( PropertyIds propId )
		{
			switch (propId)
			{
				// A new arrangement needs both new child sizes and a repaint.
				case PropertyIds.ChildPaneStyle:
					this.SyncPaneSize( );

					this.DirtyUIElement();
					break;
			}

			base.PropertyChanged (propId);
		}
		#endregion //PropertyChanged

		#region ItemAdded
		internal protected virtual void ItemAdded(DockablePaneBase pane)
		{
			// Parent links and manager set-up run only once the group has a manager and sits in a
			// dock area; docked or floating parent is chosen from the group's current state.
			if ( null != this.Manager && null != this.DockAreaPane )
			{
                if (this.DockedState == DockedState.Floating)
                    pane.SetParentFloating(this);
                else
                    pane.SetParentDocked(this);

				pane.InitControl(this.Manager);
			}

            // Unpinned panes get no tab here; their tab is restored when pinned or during
            // InternalProcessPaneSize.
            if (pane.IsUnpinned == false)
            {
				if ( false == this.TabInfo.Tabs.Contains( pane.Tab ) )
					this.TabInfo.Tabs.Add( pane.Tab );
            }

            // Passing true re-selects the active child's tab after the tabs are re-sorted.
            this.SynchronizeChildPaneInfo(true);
		}
		#endregion // ItemAdded

		#region ItemRemoved
		internal protected virtual void ItemRemoved(DockablePaneBase pane)
		{
            // Removes the child's tab and clears the pane's tab tag before re-syncing the strip.
            this.TabInfo.Tabs.Remove(pane.Tab);

			pane.ResetTabItemTag();

            this.SynchronizeChildPaneInfo();
		}

        #endregion //ItemRemoved

        #region ItemRemoving

        internal void ItemRemoving(DockablePaneBase pane)
        {
            // An unpinned control pane is removed from its unpinned tab area before it leaves the
            // collection; pinned panes and panes without a manager need nothing here.
            DockableControlPane ctrlPane = pane as DockableControlPane;

            if (this.Manager != null &&
                ctrlPane != null && 
                ctrlPane.Pinned == false)
            {
                UnpinnedTabArea area = this.Manager.GetUnpinnedAreaForPane(ctrlPane);

                if (area != null)
                    area.RemoveUnpinnedPane(ctrlPane);
            }
        }
        #endregion ItemRemoving

        #region EnsureActiveTabIsSelected

        internal void EnsureActiveTabIsSelected()
        {
            // Uses the active pane's Index as its position in this group's collection.
            DockablePaneBase activePane = this.ActivePane;

            if (activePane != null && this.SelectedTabPane != activePane)
                this.SelectedTabIndex = activePane.Index;
        }
        #endregion // EnsureActiveTabIsSelected

        #region SynchronizeChildPaneInfo
        void SynchronizeChildPaneInfo()
        {
            this.SynchronizeChildPaneInfo(false);
        }

        void SynchronizeChildPaneInfo(bool ensureActiveTabIsSelected)
        {
            // No work without a manager. Tabs are re-sorted with the shared comparer before the
            // selection is checked, so the tab order follows the pane order.
            if (this.Manager == null)
                return;

            this.TabInfo.Tabs.SortTabs(this.TabItemComparer);

            if (ensureActiveTabIsSelected)
                this.EnsureActiveTabIsSelected();

            // Reading SelectedTabPane may itself update the tab manager; this pushes the resolved
            // pane across if the two still differ.
            if (this.TabInfo.SelectedTabItem != this.SelectedTabPane)
            {
                this.TabInfo.SelectedTabItem = (ITabItem)this.SelectedTabPane;
                this.TabInfo.Dirty(true, false, true);
            }

            // If the first displayed tab item is not visible, assign the first
            // visible tab item as the first displayed tab item.
            ITabItem firstDisplayedTab = this.TabInfo.FirstDisplayedTabItem;

			// A missing or hidden first displayed tab is replaced by the first visible tab, if
			// there is one.
			if ( null == firstDisplayedTab || ! firstDisplayedTab.Visible )
			{
				ITabItem firstVisibleTab = this.TabInfo.FirstVisibleTabItem;

				if ( null != firstVisibleTab )
					this.TabInfo.FirstDisplayedTabItem = firstVisibleTab;
			}
        }

        #endregion // SynchronizeChildPaneInfo

        #region UpdateParent

		internal void UpdateParent( DockedState stateChanging )
		{
            // Sets every descendant's docked or floating parent link to its own parent group,
            // depth first.
            foreach (DockablePaneBase pane in this.Panes)
			{
                if (stateChanging == DockedState.Docked)
                    pane.SetParentDocked(this);
                else
                    pane.SetParentFloating(this);
							
				if ( pane is DockableGroupPane )
					((DockableGroupPane)pane).UpdateParent( stateChanging);
			}
		}

		#endregion // UpdateParent

		#region OnAddedToCollection
		/// <summary>
		/// Used internally when the object is added to a collection.
		/// </summary>
		/// <param name="primaryCollection">The collection in which the object was added.</param>
		protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			// Parent links can be set only after the base has placed the group in the collection;
			// outside a dock area they stay unchanged.
			base.OnAddedToCollection (primaryCollection);

			// If this object was just added to a dock area we need to
			// update our parent ptr 
			if (this.DockAreaPane != null)
				this.UpdateParent(this.DockedState);
		}
		#endregion // OnAddedToCollection

        #endregion // Protected

        #region Internal

        #region DeserializationCallback
        internal protected override void DeserializationCallback(DockableGroupPane parentPane)
		{
			// The base callback runs first; each child is then given this group as its parent, so
			// the whole tree is processed top down.
			base.DeserializationCallback (parentPane);

            foreach (DockablePaneBase pane in this.Panes)
			{
				pane.DeserializationCallback( this );
			}
		}
		#endregion // DeserializationCallback

        #region OnSelectedTabChanging / OnSelectedTabChanged

        /// <summary>
        /// The changing event needs no handling; the work happens once the change is done.
        /// </summary>
        private void OnSelectedTabChanging(object sender, UltraWinTabs.TabManager.SelectedTabItemChangingEventArgs e)
        {
        }

        private void OnSelectedTabChanged(object sender, UltraWinTabs.TabManager.SelectedTabItemChangedEventArgs e)
        {
            // Both the tab being hidden and the tab being shown re-check their in-view state, and
            // either may be a non-pane item, which is skipped.
            DockablePaneBase previousPane = e.PreviousSelectedTabItem as DockablePaneBase;
            DockablePaneBase newPane = e.TabItem as DockablePaneBase;

            if (previousPane != null)
                previousPane.VerifyIsInViewState();

            if (newPane != null)
                newPane.VerifyIsInViewState();
        }
        #endregion // OnSelectedTabChanging / OnSelectedTabChanged

        #region GetSplitterRange


        internal void GetSplitterRange(
               DockablePaneBase paneBefore, 
               DockablePaneBase paneAfter, 
               out int beforeExtent, 
               out int afterExtent )
        {
            // Gives how far the splitter may move: beforeExtent is zero or negative, afterExtent
            // zero or positive. Example: before height 100, min 40, max 0; after height 150, min
            // 50, max 200 gives beforeExtent -50 and afterExtent 100.
            bool isVerticalSplit = ( this.ChildPaneStyle == ChildPaneStyle.VerticalSplit );

            System.Drawing.Size sizeMinimumBefore = paneBefore.MinimumSizeResolved;
            System.Drawing.Size sizeMaximumBefore = paneBefore.MaximumSizeResolved;
            System.Drawing.Size sizeMinimumAfter  = paneAfter.MinimumSizeResolved;
            System.Drawing.Size sizeMaximumAfter  = paneAfter.MaximumSizeResolved;
			System.Drawing.Size sizeBefore		= paneBefore.DisplaySize;
			System.Drawing.Size sizeAfter		= paneAfter.DisplaySize;

            int nMinimumBefore = isVerticalSplit ? sizeMinimumBefore.Width : sizeMinimumBefore.Height;
            int nMaximumBefore = isVerticalSplit ? sizeMaximumBefore.Width : sizeMaximumBefore.Height;
            int nMinimumAfter  = isVerticalSplit ? sizeMinimumAfter.Width  : sizeMinimumAfter.Height;
            int nMaximumAfter  = isVerticalSplit ? sizeMaximumAfter.Width  : sizeMaximumAfter.Height;
            int nBefore =        isVerticalSplit ? sizeBefore.Width      : sizeBefore.Height;
			int nAfter =		isVerticalSplit ? sizeAfter.Width		: sizeAfter.Height;

            // If either pane has no room to adjust, do not allow the
            // user to move the splitter bar at all.
            //
			if ( ( nMinimumBefore >= nMaximumBefore && nMaximumBefore != 0 )
                || ( nMinimumAfter  >= nMaximumAfter && nMaximumAfter != 0 ) 
               )
			{
				// A pane whose minimum reaches its non-zero maximum cannot change size, so the
				// splitter is locked at both ends.
				beforeExtent=afterExtent=0;
				return ;
			}

            // Moving toward the after pane stops when the before pane is at its maximum or the
            // after pane at its minimum; otherwise it is limited by both remaining margins.
            if ( nMaximumBefore != 0 && nBefore >= nMaximumBefore )
            {
                afterExtent = 0;
            }
            else if ( nAfter <= nMinimumAfter )
            {
                afterExtent = 0;
            }
            else if ( nMaximumBefore != 0 )
            {
                afterExtent = System.Math.Min( nAfter - nMinimumAfter, nMaximumBefore - nBefore );
            }
            else
            {
                afterExtent = nAfter - nMinimumAfter ;
            }

            // Moving toward the before pane mirrors this, using the after pane's maximum and the
            // before pane's minimum, and is negated.
            if ( nMaximumAfter !=  0 && nAfter >= nMaximumAfter )
            {
                beforeExtent = 0;
            }
            else if ( nBefore <= nMinimumBefore )
            {
                beforeExtent = 0;
            }
            else if ( nMaximumAfter != 0 )
            {
                beforeExtent = -System.Math.Min( nBefore - nMinimumBefore, nMaximumAfter - nAfter );
            }
            else
            {
                beforeExtent = -( nBefore - nMinimumBefore ) ;
            }


		}
		#endregion // GetSplitterRange


        #region SetSlidingGroupItemsSize
        void SetSlidingGroupItemsSize(System.Drawing.Size availableSize)
        {
            // Falls back to the first visible child when no tab resolves; with no visible child
            // nothing is sized.
            DockablePaneBase selectedTabPane = this.SelectedTabPane;

            if (selectedTabPane == null)
            {
                selectedTabPane = this.FirstVisiblePane;

                if (selectedTabPane == null)
                    return;
            }


            // The selected pane's button orientation sets the stacking axis for every child.
            bool isVertical = selectedTabPane.HasVerticalSlidingGroupButton;
            System.Drawing.Size itemSize = availableSize;

            foreach (DockablePaneBase pane in this.Panes)
            {
                if (pane.IsVisible == false || pane == selectedTabPane)
                    continue;

                System.Drawing.Size currentItemSize = pane.Metrics.SlidingGroupSize;

                if (isVertical)
                {
                    currentItemSize.Height = itemSize.Height;
                }
                else
                {
                    currentItemSize.Width = itemSize.Width;
                }

                // Each other visible child keeps its header size on the stacking axis and is
                // stretched across the other axis.
                pane.InternalProcessPaneSize(false, currentItemSize, currentItemSize);

                if (isVertical)
                {
                    itemSize.Width -= currentItemSize.Width;
                }
                else
                {
                    itemSize.Height -= currentItemSize.Height;
                }
            }

            // Space taken by headers is subtracted and clamped at zero before the rest goes to the
            // selected pane. Example: (300,200) with two vertical headers 20 wide leaves
            // (260,200).
            itemSize.Width = Math.Max(itemSize.Width, 0);
            itemSize.Height = Math.Max(itemSize.Height, 0);

            selectedTabPane.InternalProcessPaneSize(false, itemSize, itemSize);
        }
        #endregion // SetSlidingGroupItemsSize

        #region InternalProcessPaneSize

        internal protected override void InternalProcessPaneSize(
            bool enforceMinMax, 
            System.Drawing.Size newSize, 
            System.Drawing.Size displaySize)
        {
            // Do not bother if the layout is suspended because when the manager
            // resumes layout, it will force re-sync of everything.
            //
            if ( this.IsLayoutSuspended )
                return; 

            // Tabs are restored for pinned children before syncing, except for control panes still
            // unpinning, whose tabs are being removed.
            foreach ( DockablePaneBase dockPane in this.Panes )
            {
                if ( ! dockPane.IsUnpinned )
                {
					// Do not re-add the tab of a pane that is in the process of unpinning.
					if ( ! ( dockPane is DockableControlPane ) || ! ( (DockableControlPane)dockPane ).IsUnpinning )
					{
						if ( ! this.TabInfo.Tabs.Contains( dockPane.Tab ) )
							this.TabInfo.Tabs.Add( dockPane.Tab );
					}
                }
            }
            
			// The child panes need to be processed before the available size of the
			// tabs is set.
			// 
			this.SynchronizeChildPaneInfo();

            // Set after the sync and before the base call, so the tab metrics match the new size
            // when the children are laid out.
            this.TabInfo.AvailableSize = newSize;

            base.InternalProcessPaneSize (enforceMinMax, newSize, displaySize);
		}
		#endregion // InternalProcessPaneSize

		#region AdjustChildPaneSize
		protected override void AdjustChildPaneSize() 
        {
			// The tab group case sizes every child, hidden ones included, to the whole contents
			// area.
			System.Drawing.Size availableSize = this.ContentsAreaSize;

			switch (this.ChildPaneStyle)
			{
				case ChildPaneStyle.SlidingGroup:
                    this.SetSlidingGroupItemsSize(availableSize);
					break;
				case ChildPaneStyle.TabGroup:
                    foreach (DockablePaneBase pane in this.Panes)
                        pane.InternalProcessPaneSize(false, availableSize, availableSize);
                    
					break;
				case ChildPaneStyle.VerticalSplit:
				case ChildPaneStyle.HorizontalSplit:
					this.AdjustSplitGroupPaneSize(availableSize);
					break;
			}
		}

		/// <summary>
		/// Sets the child panes sizes when splitting.
		/// </summary>
		/// <param name="availableSize">Available contents area size.</param>
		private void AdjustSplitGroupPaneSize(System.Drawing.Size availableSize) 
		{
			// Splits the contents area along one axis in proportion to the current sizes, within
			// each child's min and max.
			if ( this.Manager == null )
				return;
						
			int visCount = this.Panes.GetVisibleCount();
			
			if (visCount == 0)
				return;
			
			// if there is only one visible pane, just give it the available size.
			if (visCount == 1)
			{
				// A single visible child keeps its stored size and displays at the full available
				// size.
				DockablePaneBase pane = this.FirstVisiblePane;
				pane.InternalProcessPaneSize(false, pane.Size, availableSize);
				return;
			}

			// One splitter bar lies between each pair of visible children, and their total width
			// is removed from the space; a negative result becomes zero.
			int count = visCount - 1;
			
			// take the current manager's splitter bar width into account
			//
			int splitterBarWidth = count * this.Manager.SplitterBarWidth;

			bool isVertical = this.ChildPaneStyle == ChildPaneStyle.VerticalSplit;

			// The split axis is width for vertical splits and height for horizontal ones; the
			// other axis is given whole to every child.
			int totalSpace = isVertical ? availableSize.Width : availableSize.Height;
			int extendedSpaceSize = isVertical ? availableSize.Height : availableSize.Width;

			// modify the available width to account for the splitter bars
			//
			totalSpace -= splitterBarWidth;
			if ( totalSpace < 0 )
				totalSpace = 0;

			// Parallel arrays indexed by visible position; itemAssigned marks children whose final
			// size is fixed.
			int[] minSizes		= new int[visCount];

			int[] maxSizes		= new int[visCount];

			int[] currentSizes  = new int[visCount];

			int[] proportionalSizes = new int[visCount];

			int[] paneSizes		= new int[visCount];

			decimal[] newSizesRatios = new decimal[visCount];

			bool[] isItemMin	= new bool[visCount];

			bool[] itemAssigned = new bool[visCount];

			// the sizes of the captions
			//
			int[] captionSize = new int[visCount];

			DockablePaneBase[] visiblePanes = new DockablePaneBase[visCount];

			int sumSizes = 0;

			int j = 0;

			foreach (DockablePaneBase pane in this.Panes)
			{
				if (pane.IsVisible == false)
					continue;

				visiblePanes[j] = pane;

				// Child limits are read on the split axis; a non-zero max below the min is raised
				// to the min.
				isItemMin[j] = pane.MinimizedResolved;
							
				if (isVertical)
				{
					minSizes[j]		= pane.ActualMinimumSize.Width;
					maxSizes[j]		= pane.ActualMaximumSize.Width;
					currentSizes[j] = pane.Size.Width;
					
					captionSize[j]	= pane.SettingsResolved.ShowCaption == DefaultableBoolean.True ? pane.Metrics.CaptionSize.Width : 0;
				}
				else
				{
					minSizes[j]		= pane.ActualMinimumSize.Height;
					maxSizes[j]		= pane.ActualMaximumSize.Height;
					currentSizes[j] = pane.Size.Height;

					captionSize[j]	= pane.SettingsResolved.ShowCaption == DefaultableBoolean.True ? pane.Metrics.CaptionSize.Height : 0;
				}

				if (maxSizes[j] < minSizes[j] && maxSizes[j] > 0)
					maxSizes[j] = minSizes[j];

				sumSizes += currentSizes[j];

				j++;
			}

			// Calculate the proportional sizes based on the current size ratios
			//
			for (j = 0; j < visCount; j++)
			{
				// calculate new ratio
				newSizesRatios[j] = Math.Max( (decimal).01, (decimal)currentSizes[j] / (decimal)Math.Max(sumSizes, 1));

				// Shares of the current sizes, at least 1%. Example: sizes 100 and 300 with 200
				// space give ratios .25 and .75 and sizes 50 and 150; these become the stored
				// sizes, while paneSizes become display sizes.
				proportionalSizes[j] = (int)( (decimal)totalSpace * newSizesRatios[j]);
			}

			// Make one pass to identify any minimized panes
			int minMaxCount = 0;

			int sumSizesNoMin = 0;

			// Determine amount of space needed for the minimized panes, 
			// Subtracting that space from totalspace
		
			for (int jj=0; jj<visCount; jj++ )
			{
				// Minimized children take only their caption size, or zero without a caption, and
				// are fixed.
				if ( isItemMin[jj] == false )
				{
					sumSizesNoMin += currentSizes[jj];
				}
				else
				{
					paneSizes[jj] = captionSize[jj];

					itemAssigned[jj] = true;

					totalSpace -= paneSizes[jj];

					minMaxCount++;
				}
			}

			int totalSpaceNoMin = totalSpace;

			// Reserve the minimum size of each remaining pane
			int jjj;
			// Each remaining child's minimum is reserved, or whatever space is left if less.
			for (jjj=0; jjj<visCount; jjj++ )
			{
				if ( ! itemAssigned[jjj] && minSizes[jjj] > 0 )
				{
					int newSize = 0;
					if ( minSizes[jjj] > totalSpace )
						newSize = totalSpace;
					else
						newSize = minSizes[jjj];

					paneSizes[jjj] = newSize;

					totalSpace -= newSize;
                    if ( totalSpace <= 0 )
                        break;
				}
			}

			// Then determine the sizes for the remaining panes first pass
			for (int jj=0; jj<visCount; jj++ )
			{
				if ( !itemAssigned[jj] )
				{
					// Each child's share of space left after minimized panes. Example: sizes 100
					// and 300, 200 space, first min 80: 80 reserved, 120 left; first child's share
					// 50 returns its 80, is raised to 80, leaving 120; second's share 150 is cut
					// to 120.
					int newPaneSize = (int)( (decimal)currentSizes[jj] / (decimal)( Math.Max(sumSizesNoMin, 1) ) * (decimal)totalSpaceNoMin );

					// A child that had space reserved gives it back before taking its share, so it
					// is not counted twice.
					if ( paneSizes[jj] > 0 || newPaneSize > totalSpace )
					{
						// we can only have the amount we are given in paneSizes so putback remaining space
						totalSpace += paneSizes[jj];

						if ( newPaneSize > totalSpace )
							newPaneSize = totalSpace;
						else if ( newPaneSize < minSizes[jj] )
							newPaneSize = Math.Min( totalSpace, minSizes[jj] );

						if ( newPaneSize > maxSizes[jj] && maxSizes[jj] > 0 )
						{
							newPaneSize = maxSizes[jj];

							// apply the size
							itemAssigned[jj] = true;

							minMaxCount++;
						}
					}
					else
					{
						if (newPaneSize < minSizes[jj])
						{
							newPaneSize = minSizes[jj];

							// apply the size
							itemAssigned[jj] = true;

							minMaxCount++;
						}
						else if (newPaneSize > maxSizes[jj] && maxSizes[jj] > 0)
						{
							newPaneSize = maxSizes[jj];

							// apply the size
							itemAssigned[jj] = true;

							minMaxCount++;
						}
					}

					paneSizes[jj] = newPaneSize;

					totalSpace -= newPaneSize;

					if (totalSpace <= 0)
					{
						break;
					}
				}
			}

			// Leftover space is dealt one unit at a time, in turn, to children not fixed yet; a
			// child reaching its maximum is fixed and drops out.
			if (totalSpace > 0 )
			{
				int i = visCount - minMaxCount;

				while (totalSpace > 0 && i > 0)
				{
					for (j=0; j<visCount; j++)
					{
						if ( !itemAssigned[j] )
						{
							paneSizes[j]++;
							totalSpace--;
							
							if (paneSizes[j] == maxSizes[j])
							{
								// decrement our pane count - this is done to remove
								// the item from the e/col to get correct proportions
								i--;
								itemAssigned[j] = true;
							}
							
							if (totalSpace == 0)
								break;
						}
					}
				}
			}

			// Each child gets its proportional size as stored size and its constrained size as
			// display size, with the full cross axis.
			for (int k=0; k<visCount;k++)
			{
				System.Drawing.Size curSz;
				System.Drawing.Size curDisplaySz;

				if (isVertical)
				{
					curSz = new System.Drawing.Size( proportionalSizes[k], extendedSpaceSize );
					curDisplaySz = new System.Drawing.Size (paneSizes[k], extendedSpaceSize );
				}
				else
				{
					curSz = new System.Drawing.Size ( extendedSpaceSize, proportionalSizes[k] );
					curDisplaySz = new System.Drawing.Size ( extendedSpaceSize, paneSizes[k] );
				}

				visiblePanes[k].InternalProcessPaneSize ( false, curSz, curDisplaySz );
			}
		}
		#endregion // AdjustChildPaneSize

		
		#region SplitterBarMoved

		internal protected virtual void SplitterBarMoved( 
			DockablePaneBase childBefore, 
			DockablePaneBase childAfter,
			System.Drawing.Point ptDelta )
		{
			// Moves the delta between the two display sizes, then splits their combined stored
			// size by the new display ratio. Example: display 100 and 100, delta 20 gives 120 and
			// 80; stored 300 and 100 become 240 and 160.
			System.Drawing.Size sizeBefore			 = childBefore.Size;
			System.Drawing.Size sizeAfter			 = childAfter.Size;
			System.Drawing.Size displaySizeBefore	 = childBefore.DisplaySize;
			System.Drawing.Size displaySizeAfter	 = childAfter.DisplaySize;

			bool isVertical = ( this.ChildPaneStyle == ChildPaneStyle.VerticalSplit );
			int nSizeBefore			 = isVertical ? sizeBefore.Width			: sizeBefore.Height;
			int nSizeAfter			 = isVertical ? sizeAfter.Width				: sizeAfter.Height;
			int nDisplaySizeBefore	 = isVertical ? displaySizeBefore.Width		: displaySizeBefore.Height;
			int nDisplaySizeAfter	 = isVertical ? displaySizeAfter.Width		: displaySizeAfter.Height;
			
			int nDelta = isVertical ? ptDelta.X : ptDelta.Y;

			int nDisplaySumSize = nDisplaySizeBefore + nDisplaySizeAfter;

			nDisplaySizeBefore += nDelta;
			nDisplaySizeAfter -= nDelta;

			decimal nNewBefore = ((decimal)nDisplaySizeBefore) / Math.Max( nDisplaySumSize, 1 ); 

			int nSumSize = nSizeBefore + nSizeAfter;
			int nNew = ((int)( nNewBefore * nSumSize));

			if (isVertical)
			{
				sizeBefore.Width = nNew;
				sizeAfter.Width = nSumSize - nNew;

				displaySizeBefore.Width = nDisplaySizeBefore;
				displaySizeAfter.Width  = nDisplaySizeAfter;
			}
			else
			{
				sizeBefore.Height = nNew;
				sizeAfter.Height = nSumSize - nNew;

				displaySizeBefore.Height = nDisplaySizeBefore;
				displaySizeAfter.Height = nDisplaySizeAfter;
			}

            // Each pane's ShouldUpdateSizeField is forced true for the resize so its stored size
            // changes, then put back.
            bool shouldSetSizeDockableSavelBefore = childBefore.ShouldUpdateSizeField;
            bool shouldSetSizeDockableSavelAfter = childAfter.ShouldUpdateSizeField;

            childBefore.ShouldUpdateSizeField = true;
            childAfter.ShouldUpdateSizeField = true;

            childBefore.InternalProcessPaneSize(false, sizeBefore, displaySizeBefore);
            childAfter.InternalProcessPaneSize(false, sizeAfter, displaySizeAfter);

            childBefore.ShouldUpdateSizeField = shouldSetSizeDockableSavelBefore;
            childAfter.ShouldUpdateSizeField = shouldSetSizeDockableSavelAfter;

			// The group's element is dirtied so the new splitter position is drawn.
			this.DirtyUIElement( );
		}

		#endregion // SplitterBarMoved

        #endregion // Internal

        #endregion // Methods

		#region ISerializable Implementation

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Explicit interface entry that defers to the virtual GetObjectData, so overrides also
			// apply to ISerializable.
			this.GetObjectData(info, context);
		}


		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			// The formatter's callback is routed to the overridable OnDeserializationCallback.
			this.OnDeserializationCallback();
		}
		
		#region OnDeserializationCallback

		/// <summary>
		/// Called after deserializtion so that any object referenced by this object can be properly hooked up
		/// </summary>
		protected override void OnDeserializationCallback()
        {
            // The deserialization constructor set these fields without the lazy getters, so their
            // change handlers are attached here, before the base callback runs.
            if (this.panes != null)
                this.panes.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.defaultPaneSettings != null)
                this.defaultPaneSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.groupSettings != null)
                this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            base.OnDeserializationCallback();
	    }
	    #endregion // OnDeserializationCallback 

	    #endregion // ISerializable Implementation
	}
	#endregion // DockableGroupPane Class
}
