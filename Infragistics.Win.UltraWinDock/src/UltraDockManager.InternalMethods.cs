/*
 * Implements the dock manager's internal behaviour: activating a pane, tracking which pane
 * caption, tab or sliding group the mouse is over, deciding whether a pane sits on the active
 * window, repainting the manager's docking areas, floating windows, unpinned tab areas and
 * auto-hide control, keeping a lookup of panes by id, and showing tooltips and the shared context
 * menu. ActivatePane selects tabs up the group chain or flies out an unpinned pane, then sets the
 * active control and focus. The pane lookup is rebuilt lazily: IncrementPanesCollectionVersion
 * bumps a counter and clears the cache, and UpdatePanesCollection rebuilds only when that counter
 * differs from the last one it saw. A single tooltip instance is disposed and recreated on each
 * show, while one context menu is created once and restyled on every access.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.IGControls;
#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
    #region UltraDockManager

    /// <summary>
    /// Represents a component used to create designer-enabled dockable user interfaces. 
    /// </summary>
    public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
    {
        #region Internal Methods
		
        #region ActivatePane

		internal bool ActivatePane( DockableControlPane pane, bool force )
        {
            // A pane without a control has nothing to select or focus, so activation fails.
            if ( pane.Control == null )
            {
                return false;
            }

            // Activation is refused for a closed pane, for an MDI child pane that is not visible
            // in its MDI child, and for a pinned, non-MDI pane under a closed ancestor; unpinned
            // panes skip the ancestor check and take the flyout path below.
            if (pane.Closed ||
                (pane.IsMdiChild && !pane.IsVisibleInMdiChild) ||
                (!pane.IsMdiChild && !pane.IsUnpinned && pane.IsAncestorClosed))
            {
                return false;
            }

            // An already active pane counts as success; passing force repeats the selection and
            // focus steps anyway.
            if ( pane.IsActive && !force )
            {
                return true;
            }

            // The following code is specifically for the design environment.
            //
            if ( this.IsDesignMode )
            {
                // At design time, activation only makes the pane's control the designer selection,
                // replacing whatever was selected; no flyout, tab selection or focus happens.
                ISelectionService selection = this.GetService( typeof( ISelectionService ) ) as ISelectionService;
                selection.SetSelectedComponents( new Component[] { pane.Control }, SelectionTypes.Replace );

                return true;
            }

            // The previous flag value is restored in finally rather than reset to false, so a
            // nested activation does not clear the flag while an outer activation is still
            // running.
            bool wasActivatingPane = this.isActivatingPane;

            try
            {
                this.isActivatingPane = true;

                if ( pane.IsUnpinned )
                {
                    // An unpinned pane is shown by flying it out, unless it is already the flyout
                    // pane.
                    if ( this.IsFlyoutPane( pane ) == false )
                        this.ShowFlyoutPane( pane, true, true );
                }
                else if ( pane.IsMdiChild == false )
                {
                    // Walks up from the pane, making each group select the child on the path so
                    // every enclosing tab group shows the pane. Example: pane P in group G1 inside
                    // group G2 sets G1.SelectedTabPane = P, then G2.SelectedTabPane = G1, and
                    // stops when the parent is null.
                    DockableGroupPane parent = pane.Parent;
                    DockablePaneBase child = pane;

                    while ( parent != null )
                    {
                        parent.SelectedTabPane = child;
                        child = parent;
                        parent = parent.Parent;
                    }
                }

                // A selectable control inside the pane's container is preferred as the control to
                // activate; the pane's own control is the fallback.
                Control activeControl = GetContainedSelectableControl( pane.Container );
                Control activeControlResolved = null;

                if ( activeControl != null )
                {
                    activeControlResolved = activeControl;
                }
                else
                {
                    activeControlResolved = pane.Control;
                }

                Form paneForm = Utilities.FindForm( pane.Container );

                // When the container sits on a form, an MDI child form is activated first, then
                // the form's active control is set, unless the form itself is the resolved
                // control.
                if ( paneForm != null )
                {
                    if ( paneForm.IsMdiChild )
                        Utilities.ActivateForm( paneForm );

                    if ( paneForm != activeControlResolved )
                        Utilities.SetActiveControl( paneForm, activeControlResolved );
                }
                else
                {
                    // Without a form, the nearest container control gets the active control, and
                    // failing that the pane's container itself.
                    IContainerControl container = Utilities.GetContainerControl( pane.Container );
                    if ( container != null )
                        Utilities.SetActiveControl( container, activeControlResolved );
                    else
                        Utilities.SetActiveControl( pane.Container, activeControlResolved );
                }

                // The container is made visible before focusing, because a hidden control cannot
                // take focus.
                pane.Container.Visible = true;
                Utilities.FocusControl( activeControlResolved );

                return true;
            }
            catch
            {
                // Any exception during activation is swallowed and reported as a failed
                // activation.
                return false;
            }
            finally
            {
                this.isActivatingPane = wasActivatingPane;

                // The active-pane notification runs after success, failure or an exception alike,
                // unless Utilities.IsClr1 is true.
                if ( Utilities.IsClr1 == false )
                    this.NotifyPossibleActivePaneChange();
            }
		}

		#endregion ActivatePane

        #region Host Control
        /// <summary>
        /// A font change on the host is copied to the manager's controls, and the tab managers are
        /// then marked dirty with the Font change type.
        /// </summary>
        private void OnHostControlFontChanged( object sender, EventArgs e )
        {
            this.InitializeControlFonts();

            this.DirtyTabManagers( Utilities.TabManagerChangeType.Font );
        }

        private void InitializeControlFonts()
        {
            // With no host control nothing is changed.
            if ( this.HostControl == null )
                return;

            Font controlFont = this.HostControl.Font;

            // Every unpinned tab area, window docking area and the auto-hide control take the
            // host's font; null entries are skipped.
            foreach ( UnpinnedTabArea area in this.UnpinnedTabAreas )
            {
                if ( area != null )
                    area.Font = controlFont;
            }

            foreach ( WindowDockingArea area in this.WindowDockingAreas )
            {
                if ( area != null )
                    area.Font = controlFont;
            }

            if ( this.AutoHideControl != null )
                this.AutoHideControl.Font = controlFont;
        }

        #endregion Host Control

		#region IsPaneOnActiveWindow

		/// <summary>
		/// Starts at the innermost active control of the active form and climbs, moving to the
		/// Owner for an IOwnedForm and to the Parent otherwise, returning true once potentialOwner
		/// is reached. Example: a text box inside a form owned by the host form climbs text box,
		/// then form, then host, and returns true.
		/// </summary>
		internal static bool ContainsOwnedForm( Control potentialOwner )
		{
			if ( potentialOwner != null )
			{
				try
				{
					UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

                    // The window permission is asserted only when Utilities.CanAssert allows it; a
                    // SecurityException from reading the active form makes the method return
                    // false.
                    if (Infragistics.Win.Utilities.CanAssert)
					    uiPermission.Assert( );

					Form activeForm = Form.ActiveForm;
					if ( activeForm != null )
					{
						Control activeWindow = UltraDockManager.GetActiveControlResolved( activeForm );
						while ( activeWindow != null )
						{
							// Find out if the active window is owned and check if its owner is
							// the given potential owner
							//
							if ( activeWindow == potentialOwner )
								return true;
							else if ( activeWindow is IOwnedForm )
								activeWindow = ( (IOwnedForm)activeWindow ).Owner;
							else
								activeWindow = activeWindow.Parent;
						}
					}
				}
				catch ( SecurityException ) { }
			}

			return false;
		}

        /// <summary>
        /// Follows ActiveControl through nested container controls down to the innermost one;
        /// returns the argument itself when it is not a container or has no active control.
        /// </summary>
        private static Control GetActiveControlResolved( Control parent )
        {
            IContainerControl parentAsContainer = parent as IContainerControl;
            if ( parentAsContainer != null && parentAsContainer.ActiveControl != null )
                return GetActiveControlResolved( parentAsContainer.ActiveControl );

            return parent;
        }

		/// <summary>
		/// Determines whether the specified pane is on the active window.
		/// </summary>
		/// <param name="pane">The pane to check.</param>
		/// <returns>True if the pane is on the active window; otherwise false.</returns>
		protected virtual bool IsPaneOnActiveWindow( DockableControlPane pane )
		{
			Form controlForm = null;

			try
			{
				UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

                if (Infragistics.Win.Utilities.CanAssert)
					uiPermission.Assert( );

				// Any exception in the checks below, including a pane whose control is null, is
				// swallowed and yields false.
				controlForm = pane.Control.FindForm( );

				// In cases where the container for the pane is a user control, the FindForm for
				// the pane's control does not seem to function properly, so this temporary workaround
				// is put into place.
				//
				if ( controlForm != null && controlForm == pane.Control )
					controlForm = controlForm.ParentForm;

				// The pane's form must contain the focus before anything else is considered.
				if ( controlForm == null || !controlForm.ContainsFocus )
				{
					return false;
				}

				Form activeForm = Form.ActiveForm;

				// For an MDI child form, its MDI parent must be the active form and the form must
				// be the active MDI child; any other form must itself be the active form.
				if ( controlForm.IsMdiChild )
				{
					Form mdiParent = controlForm.MdiParent;

					if ( mdiParent != activeForm || mdiParent.ActiveMdiChild != controlForm )
						return false;
				}
				else if ( controlForm != activeForm )
				{
					return false;
				}

				Control activeWindow = controlForm.ActiveControl;

				// A floating window of this manager with no active control counts as active for
				// its first visible control pane.
				if ( activeWindow == null &&
					activeForm is FloatingWindowContainerEx &&
					( (FloatingWindowContainerEx)activeForm ).Manager == this &&
					( (FloatingWindowContainerEx)activeForm ).DockAreaPane.FirstVisibleControlPane == pane )
				{
					return true;
				}

                // First make sure the pane control has focus itself
                for (Control control = activeWindow; control != null; control = control.Parent)
                {
                    // Succeeds when the active control or any of its ancestors is the pane's
                    // container or lies inside it.
                    if (pane.Container == control || pane.Container.Contains(control))
                        return true;
                }

                // Iterate through the ActiveControls of each container until we get null.
                while (activeWindow != null)
                {
                    // Descends through the ActiveControl of each container and stops at the first
                    // control that is not a container.
                    if (activeWindow == pane.Container)
                        return true;
                    else if (pane.Container.Contains(activeWindow))
                        return true;
                    else if (activeWindow is IContainerControl)
                        activeWindow = ((IContainerControl)activeWindow).ActiveControl;
                    else
                        break;
                }
			}
			catch { }

			// Reached when no check matched or an exception was swallowed above.
			return false;
		}

		#endregion IsPaneOnActiveWindow

		#region HotTrack

        /// <summary>
        /// Hot tracking is reported only when it is enabled, no drag is under way and the manager
        /// is not updating; the tracked pane and area are still recorded while it is off.
        /// </summary>
        internal bool CanHotTrack
		{
			get
			{
				return this.HotTracking && 
					!this.DragManager.IsDragging && 
					!this.IsUpdating;
			}
		}

		internal bool IsHotTracking( DockablePaneBase pane, HotTrackPaneArea area )
		{
			if ( !this.CanHotTrack )
				return false;

			// Both the pane and the area must match the recorded ones; a tab hover does not make
			// the same pane's caption hot.
			if ( pane != this.hotTrackingPane || area != this.hotTrackingArea )
				return false;

			return true;
		}

		internal void InternalMouseEnterElement( UIElementEventArgs e)
		{
			// Every entered element is remembered, including ones that are not hot tracked.
			this.lastEnteredElement = e.Element;
			UIElement element = e.Element;

			// Only captions, tab items and sliding groups are tracked, and the pane comes from the
			// element's context, so it may be null; other elements leave the tracked pane and area
			// unchanged.
			if ( element is PaneCaptionUIElement || element is TabItemUIElement || element is PaneSlidingGroupUIElement )
				this.hotTrackingPane = element.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase;
			else
				return;

			if ( element is PaneCaptionUIElement )
				this.hotTrackingArea = HotTrackPaneArea.Caption;
			else if ( element is TabItemUIElement )
				this.hotTrackingArea = HotTrackPaneArea.Tab;
			else if ( element is PaneSlidingGroupUIElement )
				this.hotTrackingArea = HotTrackPaneArea.SlidingGroup;

			// The element repaints only when hot tracking is currently allowed.
			if ( this.CanHotTrack )
				element.Invalidate( );	
		}

		internal void InternalMouseLeaveElement( UIElementEventArgs e)
		{
			// Leaving any element clears the last entered element; leaving a tracked kind also
			// clears the pane and area, repaints it and hides the tooltip.
			this.lastEnteredElement = null;
			UIElement element = e.Element;			
			if ( element is PaneCaptionUIElement || element is TabItemUIElement || element is PaneSlidingGroupUIElement )
			{
				this.hotTrackingPane = null;
				this.hotTrackingArea = HotTrackPaneArea.None;

				if ( this.CanHotTrack )
					element.Invalidate( );

				this.HideToolTip( );
			}
		}

		#endregion HotTrack

		#region FlyoutPane

		/// <summary>
		/// Gets the pane that is currently flown out, or null if there is none.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DockableControlPane FlyoutPane
		{
			get
			{
                // Without an auto-hide control there is no flyout pane.
                if (this.AutoHideControl == null)
                    return null;

                return this.AutoHideControl.FlyoutPane;
			}
		}
		#endregion // FlyoutPane

		#region InvalidateUIElements
        /// <summary>
        /// Invalidates the UIElements for the specified provider.
        /// </summary>
        /// <param name="provider">Object that manages the UIElement.</param>
        /// <param name="dirtyChildElements">True if the control child elements should be dirtied.</param>
        /// <param name="recursive">True if invalidation should be recursive to all child controls.</param>
        /// <param name="invalidateChildControls">True if all child controls should be invalidated when a UI element is dirtied.</param>
		private void InvalidateUIElements( IUltraControlElement provider,
			bool dirtyChildElements,
			bool recursive,
            bool invalidateChildControls )
		{
			// Stops silently for a null provider, a dock control that has no control UI element,
			// or a provider without a main UI element.
			if ( provider == null )
				return;

            if (provider is DockControlBase && !((DockControlBase)provider).HasControlUIElement)
                return;

			ControlUIElementBase mainUIElement = provider.MainUIElement;

			if ( mainUIElement == null )
				return;

			// Optionally dirties the child elements, then always invalidates the element's
			// control.
			if ( dirtyChildElements )
				mainUIElement.DirtyChildElements();

			mainUIElement.Control.Invalidate();

			if ( recursive )
			{
				foreach ( Control childControl in mainUIElement.Control.Controls )
				{
                    // Recursion reaches only child controls that are both dock controls and UI
                    // element providers, passing the same flags down.
                    if ( childControl is IUltraControlElement && childControl is DockControlBase)
						this.InvalidateUIElements( childControl as IUltraControlElement,
							dirtyChildElements, recursive, invalidateChildControls );
				}
			}
		}

        /// <summary>
        /// Invalidates the UIElements for the auto-hide control
        /// </summary>
        /// <param name="dirtyChildElements">True if the control child elements should be dirtied.</param>
        /// <param name="recalculateSize">True if the control bounds should be synchronized.</param>
        private void InvalidateAutoHideControl( bool dirtyChildElements, bool recalculateSize )
        {
            if (this.AutoHideControl == null)
                return;

            // Control bounds are synchronized before invalidating, so the repaint uses the new
            // size; the auto-hide control is not invalidated recursively.
            if (recalculateSize)
                this.AutoHideControl.SyncControlBounds();
 
            this.InvalidateUIElements(this.AutoHideControl, dirtyChildElements, false, true);
        }

        /// <summary>
        /// Invalidates the UIElements for the unpinned areas
        /// </summary>
        /// <param name="dirtyChildElements">True if the control child elements should be dirtied.</param>
        /// <param name="recalculateSize">True if the visible tab group size should be recalculated.</param>
        private void InvalidateUnpinnedTabAreas( bool dirtyChildElements, bool recalculateSize )
        {
            // Nothing is recalculated or repainted while the manager is initializing.
            if (this.IsInitializing)
                return;

            UnpinnedTabArea[] tabAreas = this.UnpinnedTabAreas;
            foreach ( UnpinnedTabArea area in tabAreas )
            {
                if (recalculateSize)
                {
                    // Recalculating dirties every tab group manager of the area and updates the
                    // area's size before the area is invalidated.
                    foreach ( UnpinnedTabManager manager in area.TabGroups )
                    {
                        manager.Dirty( true, false, true );
                    }

                    area.UpdateSize();
                }

                this.InvalidateUIElements( area, dirtyChildElements, false, false );
            }
        }

        /// <summary>
        ///  Invalidates the UIElements for the dockable windows and floating panes.
        /// </summary>
        /// <param name="dirtyChildElements">True if the control child elements should be dirtied.</param>
        /// <param name="invalidateChildControls">True if all child controls should be invalidated when a UI element is dirtied.</param>
        /// <param name="includeDockableWindows">True includes all the dockable windows in the invalidation.</param>
        private void InvalidatePaneControls(
            bool dirtyChildElements, 
            bool invalidateChildControls, 
            bool includeDockableWindows)
        {
            // Docking areas and floating windows are always invalidated, dockable windows only
            // when requested; none recursively, and nothing during initialization.
            if ( this.IsInitializing )
                return;

            foreach ( WindowDockingArea dockingArea in this.WindowDockingAreas )
            {
                this.InvalidateUIElements( dockingArea, dirtyChildElements, false, invalidateChildControls );
            }

            foreach ( FloatingWindowContainer floatingWindow in this.FloatingWindows )
            {
                this.InvalidateUIElements( floatingWindow, dirtyChildElements, false, invalidateChildControls );
            }

            if (includeDockableWindows)
            {
                foreach ( DockableWindow window in this.DockableWindows )
                {
                    this.InvalidateUIElements( window, dirtyChildElements, false, invalidateChildControls );
                }
            }
        }
		#endregion InvalidateUIElements

		#region Panes Collection Version

		private void IncrementPanesCollectionVersion()
		{
			// The counter wraps from Int32.MaxValue to Int32.MinValue instead of overflowing;
			// UpdatePanesCollection only compares for equality, so the wrap still forces a
			// rebuild. Example: 2147483647 becomes -2147483648.
			if ( this.panesCollectionVersion == Int32.MaxValue )
			{
				this.panesCollectionVersion = Int32.MinValue;
			}
			else
				this.panesCollectionVersion++;

            // Clear the panes collection so it can be updated when next accessed.
            if (this.panesCollection != null)
            {
                // Clearing the cache eagerly keeps stale panes out even before the next rebuild.
                this.panesCollection.Clear();
            }
		}

		private void UpdatePanesCollection()
		{
			// No rebuild happens while the manager is unhooking.
			if ( this.IsUnhooking )
				return;

			// Rebuilds only when the version moved since the last check. Example: version 5 with
			// last checked 5 returns at once; after an increment to 6 the cache is rebuilt and 6
			// is recorded.
			if ( this.lastCheckedPanesCollectionVersion == this.panesCollectionVersion )
				return;

			this.lastCheckedPanesCollectionVersion = this.panesCollectionVersion;

			if ( this.panesCollection == null )
			{
				// Initial size 10 with case-sensitive keys.
				this.panesCollection = new HybridDictionary( 10, false );
			}
			else
			{
				this.panesCollection.Clear();
			}

			// Dock areas and all their descendant panes are added first, keyed by
			// InternalIdString; Add throws on a duplicate key, so ids in the pane tree must be
			// unique.
			if ( this.dockAreas != null )
			{
				foreach ( DockAreaPane pane in this.DockAreas )
				{
					this.panesCollection.Add( pane.InternalIdString, pane ); 
 
					if ( pane.HasChildPanes() )
						this.AddChildPanes( pane );
				}
			}


			if ( this.controlPanes != null )
			{
				foreach ( DockableControlPane pane in this.controlPanes )
				{
                    // Control panes not already found through the dock area tree are added, with
                    // Contains preventing a duplicate-key exception.
                    if ( !this.panesCollection.Contains( pane.InternalIdString ) )
                        this.panesCollection.Add(pane.InternalIdString, pane);
				}
			}

            // Don't rely on the pane's parent. Make sure the parent's id is valid
            foreach( System.Collections.DictionaryEntry de in this.panesCollection )
			{
				// Validates the stored parent ids of every pane except dock areas: panes in a
				// docked dock area check ParentDockedId, all others ParentFloatingId, and an id
				// missing from the lookup is cleared. The lookup uses the Guid's string form, so
				// it matches only keys built the same way.
				DockablePaneBase pane = de.Value as DockablePaneBase;
				if ( pane is DockAreaPane )
					continue;

                DockAreaPane dockAreaPane = pane.DockAreaPane;

                // Panes that have no dock area are left unchecked.
                if (dockAreaPane == null)
                    continue;

                if (dockAreaPane.DockedState == DockedState.Docked)
                {
                    if (pane.ParentDockedId != Guid.Empty &&
                        !this.panesCollection.Contains(pane.ParentDockedId.ToString()))
                    {
                            pane.SetParentDocked(null);
                    }
                }
                else
                {
                    if (pane.ParentFloatingId != Guid.Empty &&
                        !this.panesCollection.Contains(pane.ParentFloatingId.ToString()))
                    {
                            pane.SetParentFloating(null);
                    }
                }
            
            }
		}

		/// <summary>
		/// Adds the group's panes depth-first, recursing into nested groups; duplicate ids throw as
		/// above.
		/// </summary>
		private void AddChildPanes( DockableGroupPane group )
        {
            if (group == null)
                return;

            foreach ( DockablePaneBase pane in group.Panes )
            {
                this.panesCollection.Add( pane.InternalIdString, pane );

                if (pane is DockableGroupPane)
				    this.AddChildPanes( pane as DockableGroupPane );
			}
		}
		/// <summary>
		/// Read-only access to the current version counter.
		/// </summary>
		private int PanesCollectionVersion
		{
			get
			{
                return this.panesCollectionVersion;
			}
		}

		/// <summary>
		/// Read-only access to the version seen by the last rebuild.
		/// </summary>
		private int LastCheckedPanesCollectionVersion
		{
			get
			{
                return this.lastCheckedPanesCollectionVersion;
			}
		}

		#endregion Panes Collection Version

        #region Unpinned Methods

		#region ShowUnpinnedToolTip

		internal void ShowUnpinnedToolTip( DockableControlPane pane, string tooltip )
		{
			// Only unpinned panes that have an unpinned tab area get a tooltip, and it is shown
			// with showAlways set.
			if ( pane == null )
				return;

			if ( !pane.IsUnpinned )
				return;

			UnpinnedTabArea unpinnedarea = this.GetUnpinnedAreaForPane( pane );
			if ( unpinnedarea == null )
				return;

            this.ShowToolTip((Control)unpinnedarea, tooltip, true);
		}

		#endregion ShowUnpinnedToolTip

		#endregion Unpinned Methods

        #region ToolTip

        /// <summary>
		/// Shows the tooltip
		/// </summary>
		/// <param name="element">UI Element whose Control will be the parent control for the ToolTips.</param>
		/// <param name="tooltip">The text for the tooltip. No tooltip will be displayed if this is an empty or null string. </param>
		/// <param name="showAlways">True to show the ToolTip even if another Form is currently selected.</param>
        internal void ShowToolTip(UIElement element, string tooltip, bool showAlways)
        {
            // A null element throws with a localized message.
            if (element == null)
                throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_49"));

            this.ShowToolTip( element == null ? null : element.Control, tooltip, showAlways );
        }

		/// <summary>
		/// Shows the tooltip
		/// </summary>
		/// <param name="control">Parent control for the ToolTips.</param>
		/// <param name="tooltip">The text for the tooltip. No tooltip will be displayed if this is an empty or null string. </param>
		/// <param name="showAlways">True to show the ToolTip even if another Form is currently selected.</param>
		internal void ShowToolTip( Control control, string tooltip, bool showAlways )
		{
			// Nothing is shown in design mode or for a null control.
			if ( this.IsDesignMode )
				return;

			if ( control == null )
				return;

			// The current tip is hidden before the ShowToolTips and text checks, so a call with
			// empty text also removes the visible tip.
			HideToolTip( );

			if ( !this.ShowToolTips )
				return;

			if ( tooltip == null || tooltip.Length == 0 )
				return;

			// With showAlways set, the tip is still skipped when there is no active form; a
			// SecurityException skips that check and the tip is shown.
			if ( showAlways )
			{
                // We should assert the permission before using it.
				UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

				try
				{
                    if (Infragistics.Win.Utilities.CanAssert)
						uiPermission.Assert();

					if ( Form.ActiveForm == null )
						return;

					CodeAccessPermission.RevertAssert();
				}
				catch ( SecurityException ) {}
			}

			// HideToolTip above disposes and nulls the field, so a new tooltip is created for the
			// current control on each call.
			if ( this.tooltip == null )
				this.tooltip = new Infragistics.Win.ToolTip( control, this.ComponentRole );

			this.tooltip.ToolTipText = tooltip;
			this.tooltip.Show( );
			UltraDockManager.ResetCursorPosition( );
		}

		/// <summary>
		/// Hides the tooltip
		/// </summary>
		internal void HideToolTip( )
		{
			if ( this.IsDesignMode )
				return;

			if ( this.tooltip == null )
				return;

			// Hiding disposes the tooltip and clears the field, so the next show starts fresh.
			this.tooltip.Hide( );
			this.tooltip.Dispose( );
			this.tooltip = null;
		}

        #endregion ToolTip

        #region ContextMenu

        internal IGContextMenu ContextMenu
		{
			get
			{
				// The menu and its Popup handler are created once; the style is recomputed on
				// every access from WindowStyleResolved, with unmatched styles falling back to
				// OfficeXP.
				if ( this.contextMenuManager == null )
				{
					this.contextMenuManager = new IGContextMenu();
					this.contextMenuManager.Popup += new EventHandler( OnMenuPopup );
				}

				switch ( this.WindowStyleResolved)
				{
					case WindowStyle.Office2003:
                        this.contextMenuManager.Style = Infragistics.Win.IGControls.MenuStyle.Office2003;
						break;
					case WindowStyle.VisualStudio2005:
                        this.contextMenuManager.Style = Infragistics.Win.IGControls.MenuStyle.VisualStudio2005;
						break;
					case WindowStyle.Office2007:
                        this.contextMenuManager.Style = Infragistics.Win.IGControls.MenuStyle.Office2007;
						break;
					case WindowStyle.VisualStudio2008:
                        this.contextMenuManager.Style = Infragistics.Win.IGControls.MenuStyle.VisualStudio2008;
						break;
					default:
						this.contextMenuManager.Style = Infragistics.Win.IGControls.MenuStyle.OfficeXP;
						break;
				}

				return this.contextMenuManager;
			}
		}       

		private void AddContextMenu( Control control )
		{
			// Attaching and removing menus are no-ops at design time.
			if ( this.IsDesignMode )
				return;

			if ( control == null )
				return;

            control.ContextMenu = this.ContextMenu;
        }

		private void RemoveContextMenu( Control control )
		{
			if ( this.IsDesignMode )
				return;

            // Only this manager's menu is removed, so a control's own context menu is left in
            // place; reading ContextMenu creates the shared menu if it does not exist yet.
            if ( control != null && control.ContextMenu == this.ContextMenu )
                control.ContextMenu = null;
		}

		private void InitializeContextMenu( Control control )
		{
			// useDefaultContextMenus decides whether the control gets or loses the shared menu.
			if ( this.useDefaultContextMenus )
				AddContextMenu( control );
			else
				RemoveContextMenu( control );
		}

		private void InitializeContextMenus()
		{
			if ( this.IsDesignMode )
				return;

            // Applies the setting to unpinned tab areas, dockable windows, window docking areas
            // and MDI child forms.
            foreach ( UnpinnedTabArea area in this.UnpinnedTabAreas )
            {
                InitializeContextMenu( area );
            }

            foreach ( DockableWindow window in this.DockableWindows )
            {
                InitializeContextMenu( window );
            }

            foreach ( WindowDockingArea area in this.WindowDockingAreas )
            {
                InitializeContextMenu( area );
            }

            foreach ( MdiChildFormBase form in this.MdiChildForms )
            {
                InitializeContextMenu( form );
            }
		}

		/// <summary>
		/// Gets a reference to the EventHandler to be attached to MenuItem's
		/// Click event. 
		/// </summary>
		private EventHandler MenuItemClickHandler
		{
			get
			{
                // The handler is created once and the same delegate is returned on every later
                // access.
                if ( this.menuItemClickHandler == null )
                    this.menuItemClickHandler = new EventHandler( this.OnMenuItemClick );
				return this.menuItemClickHandler;
			}
		}    

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			// Clicks from anything other than a menu item are ignored.
			IGMenuItem item = sender as IGMenuItem;
			if ( item == null )
				return;

			try
			{
                // IsInView events are suspended for the action and resumed in finally, so they
                // resume even when the action throws; any exception, including a Tag that is not
                // menu item info, is swallowed.
                this.SuspendIsInViewEvents();
				
				UltraDockManager.MenuItemInfo itemInfo = (UltraDockManager.MenuItemInfo)item.Tag;

				DockablePaneBase pane = itemInfo.pane;
				UltraDockManager.MenuItemAction action = itemInfo.action;

				switch ( action )
				{
					case UltraDockManager.MenuItemAction.MdiChild:
					{
						// Toggles whether the control pane is shown as an MDI child; group panes
						// are ignored.
						DockableControlPane controlPane = pane as DockableControlPane;
						if ( controlPane != null )
							controlPane.IsMdiChild = !controlPane.IsMdiChild;
						break;
					}
					case UltraDockManager.MenuItemAction.Activate:
					{
                        DockableControlPane controlPane = pane as DockableControlPane;
                        // Unpinned control panes are flown out rather than activated directly.
                        if ( controlPane != null && controlPane.IsUnpinned )
                        {
                            controlPane.Flyout( true, true );
                        }
                        else
                            pane.Activate();
                        break;
					}
					case UltraDockManager.MenuItemAction.AutoHide:
					{
                        // Auto-hide, and hide further down, run the same path as clicking the
                        // pane's pin or close button.
                        pane.ProcessButtonClick(PaneButton.Pin, null);
						break;
					}
					case UltraDockManager.MenuItemAction.Float:
					{
						// Float switches the pane between its docked and floating states.
						pane.ToggleDockState();
						break;
					}
					case UltraDockManager.MenuItemAction.Hide:
					{
						pane.ProcessButtonClick( PaneButton.Close, null );
						break;
					}
				}
			
			}
			catch{}
			finally 
			{
				this.ResumeIsInViewEvents( true );
			}
		}
		#endregion ContextMenu        

        #endregion Internal Methods
    }

	#endregion // UltraDockManager
}
