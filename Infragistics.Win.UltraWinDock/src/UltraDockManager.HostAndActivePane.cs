#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Security.Permissions;   // for Permissions
using System.Windows.Forms;

using Infragistics.Shared;
using System.ComponentModel;
using System.Configuration;
#endregion //Using directives

namespace Infragistics.Win.UltraWinDock
{
    public partial class UltraDockManager : 
        Infragistics.Win.UltraComponentControlManagerBase, 
        Infragistics.Shared.IUltraLicensedComponent, 
        System.ComponentModel.ISupportInitialize, 
        System.Runtime.Serialization.ISerializable, 
        System.Runtime.Serialization.IDeserializationCallback,
        Infragistics.Win.IImageListProvider,
        IPersistComponentSettings
	{		
        #region Public Members

            /// <summary>
            /// Returns the host's display rectangle shrunk by every visible child docked to an edge
            /// whose priority level is at least lowestDockAreaValue. Lower-priority docked children
            /// and fill or undocked children do not reduce it. With a host display rect of
            /// 0,0,800,600, a Left child 150 wide and a Top child 40 high, the result is
            /// 150,40,650,560. If no host control is set, the result is Rectangle.Empty.
            /// </summary>
            internal Rectangle ContainingRect( int lowestDockAreaValue )
            {
                Control dockHost = this.HostControl;
                if ( null == dockHost )
                    return Rectangle.Empty;

				// Work with a copy of the display rect
				Rectangle rect = dockHost.DisplayRectangle;

				// Every qualifying child is subtracted once whether or not it overlaps another.
				// Only the Dock value and the current Bounds are used, so the result depends on
				// the children's current layout.
				for ( int i = 0; i < dockHost.Controls.Count; i++ )
				{
					Control c = dockHost.Controls[i];
					if ( !c.Visible )
						continue;

                    // Children below the requested priority are skipped, which lets the same walk
                    // produce the outer, inner and client bounds by changing only the threshold.
                    int pri = DockingAreaManager.GetPriorityLevel(c);
                    if (pri < lowestDockAreaValue)
						continue;
					
					Rectangle crect = c.Bounds;
					
					switch ( c.Dock )
					{
						case DockStyle.Left:
							// A Left child moves the left edge in, so X advances as the width
							// shrinks. A Right child only takes width off the far side.
							rect.Width -= crect.Width;
							rect.X += crect.Width;
							break;
						case DockStyle.Right:
							rect.Width -= crect.Width;
							break;
						case DockStyle.Top:
							// Top works like Left on the vertical axis. Bottom only takes height
							// off the far side.
							rect.Height -= crect.Height;
							rect.Y += crect.Height;
							break;
						case DockStyle.Bottom:
							rect.Height -= crect.Height;
							break;
					}
				}

				return rect;				
            }

		 	
			/// <summary>
			/// Get the bounds of the outer unpinned tab area rectangle location relative to the HostControl.
			/// </summary>
			/// <remarks>
			/// <p class="body">For internal use only.</p>
			/// </remarks>
            internal Rectangle OuterUnpinnedTabAreaBounds
		    {
			    get
			    {
                    // Only children with priority 301 or higher are removed here, so the rectangle
                    // stays larger than the inner tab area bounds, which use 199.
                    return ContainingRect(301);
			    }
		    }


			/// <summary>
			/// Get the bounds of the inner unpinned tab area rectangle location relative to the HostControl.
			/// </summary>
			/// <remarks>
			/// <p class="body">For internal use only.</p>
			/// </remarks>
            internal Rectangle InnerUnpinnedTabAreaBounds
		    {
			    get
			    {
                    // The lower threshold of 199 also removes the docked children with priority
                    // 199 to 300.
                    return ContainingRect(199);
			    }
		    }

			/// <summary>
			/// Gets the bounds of the client rectangle.
			/// </summary>
			/// <remarks>
			/// <p class="body">For internal use only.</p>
			/// </remarks>
            internal Rectangle InnerDockAreaBounds
			{
				get
				{
                    // The threshold drops by one for each window docking area, so the more areas
                    // there are, the more docked children fall at or above it and are subtracted.
                    // With 3 areas the threshold is 97.
                    return ContainingRect( 100 - WindowDockingAreas.Count );
				}
            }

            /// <summary>
            /// Gets the rectangle representing the inner rectangle in the host control inside the docked window area zones.
            /// </summary>
            internal Rectangle InnerDockedControlsBounds
            {
                get 
                { 
                    // Unlike ContainingRect, this applies no priority filter. It takes the
                    // innermost edge of each side from every visible docked child.
                    if (this.HostControl == null)
                        return Rectangle.Empty;
                    
                    ContainerControl dockHost = this.HostControl;
                    Rectangle innerRect = dockHost.DisplayRectangle;

                    // -1 means no child is docked on that side yet. Any docked child replaces the
                    // sentinel on its first pass.
                    int minLeft = -1;
                    int minRight = -1;
                    int minTop = -1;
                    int minBottom = -1;
				
				    foreach ( Control c in dockHost.Controls )
					{
						if ( !c.Visible  )
							continue;

						switch ( c.Dock )
						{
							case DockStyle.Left:
							{
								// For Left and Top the innermost edge is the largest Right or
								// Bottom. For Right and Bottom it is the smallest Left or Top.
								if ( -1 == minLeft || c.Right > minLeft )
									minLeft = c.Right;
								break;
							}
							case DockStyle.Right:
							{
								if ( -1 == minRight || c.Left < minRight )
									minRight = c.Left;
								break;
							}
							case DockStyle.Top:
							{
								if ( -1 == minTop || c.Bottom > minTop )
									minTop = c.Bottom;
								break;
							}
							case DockStyle.Bottom:
							{
								if ( -1 == minBottom || c.Top < minBottom )
									minBottom = c.Top;
								break;
							}
						}
					}

					// fill values in for each direction in case we didn't have one of the dock types
                    if (minLeft == -1)
                        minLeft = innerRect.Left;
                    // A side with no docked child falls back to the display rectangle's own edge.
                    if (minRight == -1)
                        minRight = innerRect.Right;
                    if (minTop == -1)
                        minTop = innerRect.Top;
                    if (minBottom == -1)
                        minBottom = innerRect.Bottom;

                    //Create and return retangle
                    Rectangle innerDockedControlsRect = Rectangle.FromLTRB(minLeft, minTop, minRight, minBottom);
                    
                    // FromLTRB does not clamp, so overlapping docked children on opposite sides
                    // give a zero or negative width or height.
                    return innerDockedControlsRect;
                }
            }

            
			/// <summary>
			/// Returns the unpinned tab area corresponding to the specified dock area location.
			/// </summary>
			/// <remarks>
			/// <p class="body">For internal use only.</p>
			/// </remarks>
			internal UnpinnedTabArea GetTabArea( DockedSide side )
			{
				// tabAreas is indexed by the DockedSide value, so the array must hold one slot for
				// each side value.
				return this.tabAreas[ (int)side ];

			}

            private void SetTabArea( UnpinnedTabArea tabArea )
            {
                // Since we no longer use a discrete property for each tab area anymore,
                // we'll simply figure out which array element to store it in.
                // 
                DockedSide side = DockStyleToDockedSide(tabArea.Dock);

                // The slot comes from the tab area's own Dock. A Dock other than the four edges
                // maps to the Left slot through DockStyleToDockedSide's fallback.
                int index = (int)side;
                this.tabAreas[ index ] = tabArea;
            }

            /// <summary>
            /// Gets the control that is used to implement auto-hide docking.
            /// </summary>
            /// <remarks>
            /// <para class="body">For internal use only.</para>
            /// </remarks>
            internal AutoHideControl AutoHideControl { get { return this.autoHideControl; } }

            /// <summary>
            /// Gets the list of window docking areas being managed by the DockManager.
            /// </summary>
            /// <remarks>
            /// <para class="body">For internal use only.</para>
            /// </remarks>
            internal ArrayList WindowDockingAreas
            {
                get 
                {
                    // Each list is created on first access, so these getters never return null and
                    // callers can enumerate them without checks.
                    if ( null == this.windowDockingAreas )
                        this.windowDockingAreas = new ArrayList( 4 );

                    return this.windowDockingAreas; 
                }
            }

            /// <summary>
            /// Gets the list of dockable windows being managed by the DockManager.
            /// </summary>
            /// <remarks>
            /// <para class="body">For internal use only.</para>
            /// </remarks>
            internal ArrayList DockableWindows
            {
                get 
                {
                    if ( null == this.dockableWindows )
                        this.dockableWindows = new ArrayList( 5 );

                    return this.dockableWindows; 
                }
            }

            /// <summary>
            /// Gets the list of floating windows being managed by the DockManager.
            /// </summary>
            /// <remarks>
            /// <para class="body">For internal use only.</para>
            /// </remarks>
            internal ArrayList FloatingWindows
            {
                get 
                {
                    if ( null == this.floatingWindows )
                        this.floatingWindows = new ArrayList( 5 );

                    return this.floatingWindows; 
                }
            }

			/// <summary>
			/// Gets the list of mdi child form windows being managed by the DockManager.
			/// </summary>
			/// <remarks>
			/// <para class="body">For internal use only.</para>
			/// </remarks>
            internal ArrayList MdiChildForms
            {
                get 
                {
                    if ( null == this.mdiChildForms )
                        this.mdiChildForms = new ArrayList( 5 );

                    return this.mdiChildForms; 
                }
            }

            /// <summary>
            /// Gets the collection of unpinned tab areas for the control.
            /// </summary>
            internal UnpinnedTabArea[] UnpinnedTabAreas
            {
                get 
                { 
                    return this.tabAreas; 
                }
            }


            /// <summary>
            /// Gets the list of unused dockable windows being managed by the DockManager.
            /// </summary>
            /// <remarks>
            /// <para class="body">For internal use only.</para>
            /// </remarks>
            internal ArrayList UnusedDockableWindows
            {
                get 
                {
                    if ( null == this.unusedDockableWindows )
                        this.unusedDockableWindows = new ArrayList( 3 );

                    return this.unusedDockableWindows; 
                }
            }

            /// <summary>
            /// Gets the list of unused window docking areas being managed by the DockManager.
            /// </summary>
            internal ArrayList UnusedWindowDockingAreas
            {
                get 
                {
                    if ( null == this.unusedWindowDockingAreas )
                        this.unusedWindowDockingAreas = new ArrayList( 3 );

                    return this.unusedWindowDockingAreas; 
                }
            }

            /// <summary>
            /// Gets the list of unused floating windows being managed by the DockManager.
            /// </summary>
            internal ArrayList UnusedFloatingWindows
            {
                get 
                {
                    if ( null == this.unusedFloatingWindows )
                        this.unusedFloatingWindows = new ArrayList( 3 );

                    return this.unusedFloatingWindows; 
                }
            }


            internal ArrayList UnusedUnpinnedTabAreas
            {
                get 
                { 
                    // The getter is named UnusedUnpinnedTabAreas but it backs the
                    // uninitializedTabAreas field.
                    if ( this.uninitializedTabAreas == null )
                        this.uninitializedTabAreas = new ArrayList( 4 );

                    return this.uninitializedTabAreas; 
                }
            }

            /// <summary>
            /// Takes the first control in the list that matches the inheritance filter and removes
            /// it from the list. Outside design mode every control matches. A control that is
            /// disposed or disposing is dropped from the list and the search starts again on what
            /// is left. The result is null when nothing matches.
            /// </summary>
            private Control GetControl( IList list, bool inherited )
            {
                foreach ( Control c in list )
                {
                    if ( !IsDesignMode || this.IsInheritedDesignComponent( c ) == inherited )
                    {
                        // The method returns straight after Remove, so the foreach enumerator is
                        // never advanced after the list changes.
                        list.Remove( c );
                        if ( c.IsDisposed || c.Disposing )
                            return this.GetControl( list, inherited );
                        else
                            return c;
                    }
                }

                return null;
            }

            /// <summary>
            /// A control found by name is still withheld when it is one of the internal docking
            /// types and allowInternal is false. In that case the result is null.
            /// </summary>
            internal Control GetControlFromName( string name, bool allowInternal )
            {
                // First, try to find the control in the user code.
                Control control = this.FindControlWithName( name, true );
                
                
                // The first search does not look inside nested UserControls. Only when it finds
                // nothing does the second search look inside them too.
                if ( control == null )
                {
                    // The created floating windows may not be available yet when
                    // InitializeComponent runs, so only do the wider search when control is null
                    control = this.FindControlWithName( name, false );
                }

                if ( !allowInternal && control != null )
                {
                    // Internal docking controls are not handed out since
                    // they are not serialized
                    //
                    if ( control is WindowDockingArea          ||
                         control is FloatingWindowContainer    ||
                         control is AutoHideControl            ||
                         control is DockableWindow             ||
                         control is UnpinnedTabArea )
                    {
                        control = null;
                    }
                }
                
                return control;
            }

            /// <summary>
            /// The search order is the host's children, then each floating window, then each
            /// docking area, then the auto-hide control. The first match wins, so a name that
            /// appears twice resolves to the earliest one in that order.
            /// </summary>
            private Control FindControlWithName( string name, bool skipNestedUserControls )
            {
                if (this.hostControl == null)
                    return null;
                
                Control foundControl =
                    this.FindControlWithName( this.hostControl, name, skipNestedUserControls );

                if ( foundControl != null )
                    return foundControl;

                foreach ( FloatingWindowContainer floater in this.FloatingWindows )
                {
                    if ( (foundControl = FindControlWithName( floater, name, skipNestedUserControls )) != null )
                        return foundControl;
                }

                foreach ( WindowDockingArea area in this.WindowDockingAreas )
                {
                    if ( (foundControl = this.FindControlWithName( area, name, skipNestedUserControls )) != null )
                        return foundControl;
                }

                // This relies on AutoHideControl being non-null once a host control is set,
                // because the recursive overload reads its Controls.
                if ( ( foundControl = FindControlWithName( this.AutoHideControl, name, skipNestedUserControls ) ) != null )
                    return foundControl;

                return null;
            }

            /// <summary>
            /// This is a depth-first search of the child tree. A child matches on either its Name
            /// or its designer Site name. Disposed and disposing children are skipped along with
            /// their subtrees.
            /// </summary>
            private Control FindControlWithName( Control control, string name, bool skipNestedUserControls )
            {
                Control foundControl;
                foreach ( Control childControl in control.Controls )
                {
                    if ( null == childControl || childControl.Disposing || childControl.IsDisposed )
                        continue;

                    if ( childControl.Name == name )
                        return childControl;

                    if (childControl.Site != null && childControl.Site.Name == name)
                        return childControl;

                    // The UserControl itself can still match by name. Only its descendants are
                    // skipped.
                    if ( skipNestedUserControls && childControl is System.Windows.Forms.UserControl )
                        continue;

                    if ( ( foundControl = FindControlWithName( childControl, name, skipNestedUserControls ) ) != null )
                        return foundControl;
                }

                return null;
            }

            /// <summary>
            /// Maps the four sides to the matching DockStyle. Any other value gives DockStyle.None.
            /// </summary>
            internal static DockStyle DockedSideToDockStyle( DockedSide side )
            {
                switch ( side )
                {
                    case DockedSide.Left:       return DockStyle.Left;
                    case DockedSide.Right:      return DockStyle.Right;
                    case DockedSide.Top:        return DockStyle.Top;
                    case DockedSide.Bottom:     return DockStyle.Bottom;
                }

                // Shouldn't execute if the enum type is validated.
                return DockStyle.None;
            }

            /// <summary>
            /// DockStyle.Fill and DockStyle.None have no side and fall back to Left. Callers that
            /// pass them get the Left slot.
            /// </summary>
            internal static DockedSide DockStyleToDockedSide( DockStyle dock )
            {
                switch ( dock )
                {
                    case DockStyle.Left:    		return DockedSide.Left;                      
                    case DockStyle.Right:			return DockedSide.Right;                      
                    case DockStyle.Top:				return DockedSide.Top;                      
                    case DockStyle.Bottom:			return DockedSide.Bottom;                     
                }

                // Shouldn't execute if the enum is validated.
                return DockedSide.Left;
            }

            /// <summary>
            /// Resets the mouse cursor to its current screen location. This is used to reactivate docking drag
            /// operations after they have been suspended (e.g. due to keyboard input or because the host form 
            /// has been deactivated).
            /// </summary>
            internal static void ResetCursorPosition()
            {
                // Moves the cursor to where it already is. This counts as cursor movement and lets
                // a suspended drag pick up tracking again.
                Utilities.SetCursorPosition( Cursor.Position );
            }

            internal void DesignerActivated( )
            {
                this.ResetFloatingWindowVisibility( true );
            }
            
            internal void DesignerDeactivated()
            {
                this.ResetFloatingWindowVisibility( false );
            }

            // Verifies whether the pane is still the active pane and
            // deactivates it if it is not.
            // 
            internal bool IsActivePane( DockableControlPane pane )
            {
                // Clears the active pane and fires PaneDeactivate only when this pane was the
                // active one and no longer qualifies. Otherwise the call just reports the verified
                // state with no side effects.
                bool isPaneActive = this.VerifyActivePane( pane );
                if ( activePane == pane && !isPaneActive )
                {
                    activePane = null;

                    if ( null != pane  )
                    {
                        ControlPaneEventArgs e = new ControlPaneEventArgs( pane );
                        this.FireEvent( DockManagerEventIds.PaneDeactivate, e );
                    }
                    
                    this.InvalidatePaneAndAncestors( pane );
                }

                return isPaneActive;                
            }

            private bool VerifyActivePane( DockableControlPane pane )
            {
                // While initializing, no pane counts as active.
                if (this.IsInitializing)
                    return false;

                // If the pane is being dragged or about to be dragged, then that
                // pane should remainf active until the drag ends.
                //
                if ( this.DragManager.IsDragging || this.DragManager.IsDragPending )
                {
                    // While a drag is pending or running, the drag, source and previously active
                    // panes all stay active. These checks run before the design-mode and
                    // drag-style rules below, so those rules cannot override them.
                    if ( this.DragManager.DragPane == pane )
                        return true;

                    if ( this.DragManager.SourcePane == pane )
                        return true;

                    if ( this.DragManager.PreviousActivePane == pane )
                        return true;
                }

                if ( this.IsDesignMode )
                {
                    return this.ContainsDesignTimeSelectedControl( pane );
                }
                // If we are dragging a group pane, then whatever pane
                // is the active pane should stay as it is.
                //
                else if ( this.DragManager.DragPane is DockableGroupPane )
                {
                    // Dragging a group pane keeps the current active pane as it is, so every other
                    // pane reports inactive.
                    return pane == activePane;
                }
                // If we are dragging a pane, then all the panes should be
                // deactivated no matter what.
                //
                else if ( this.DragManager.IsDragging && null != this.DragManager.DragPane )
                {
                    // Dragging a single pane deactivates every pane, but only once dragging has
                    // actually started rather than while it is pending.
                    return false;
                }
                else if ( null == pane.Container || null == pane.Control )
                {
                    return false;
                }
                else
                {
                    // A pane with no container or no control can never be active. Otherwise the
                    // pane is active only if it is on the active window.
                    return this.IsPaneOnActiveWindow( pane );
                }
            }

            /// <summary>
            /// At design time a pane is active when any selected designer component is its
            /// container or sits inside it. The result is false when no selection service is
            /// available or nothing is selected.
            /// </summary>
            private bool ContainsDesignTimeSelectedControl( DockableControlPane pane )
            {
                if ( ! this.IsDesignMode || pane.Container == null )
                {
                    return false;
                }

                System.ComponentModel.Design.ISelectionService selectionService =
                    this.GetService( typeof( System.ComponentModel.Design.ISelectionService ) ) as System.ComponentModel.Design.ISelectionService;

                if ( null == selectionService )
                    return false;

                ICollection comps = selectionService.GetSelectedComponents();
                if ( null == comps )
                    return false;

                foreach ( object o in comps )
                {
                    Control control = o as Control;
                    if ( control != null )
                    {
                        if ( pane.Container.Contains( control ) || pane.Container == control )
                            return true;
                    }                
                }

                return false;
            }

            internal void DesignTimeSelectionChanged( )
            {
                this.NotifyPossibleActivePaneChange( );
            }

            private void InvalidatePaneAndAncestors( DockablePaneBase pane )
            {
                // Invalidates the pane's element, its dock area and any floating window holding
                // it, the unpinned tab item, and the auto-hide control, so every place the active
                // state is drawn repaints.
                if ( null == pane )
                    return;

                // First equeue the paint of the Pane's ui element
                Infragistics.Win.UIElement paneElem = this.GetPaneUIElement( pane, false);
                if ( null != paneElem )
                    paneElem.Invalidate();

                // If it has an owner, then force that to be dirtied as well
                DockAreaPane owner = pane.DockAreaPane;
                if ( null != owner && null != owner.Container)
                {
                    // Get the owner's parent
                    Control parentControl = Utilities.GetParent( owner.Container );

                    // If it's a floater, then invalidate it too
                    if ( parentControl is FloatingWindowContainer )
                        parentControl.Invalidate();

                    // Force the Pane's dockarea UI element to paint if it has one
                    this.InvalidateUIElements( owner.Container, true, true, true );
                }

                if ( pane.IsUnpinned )
                {
                    TabManagerBase tabInfo = this.GetOwningTabInfo( pane );
                    if ( null != tabInfo )
                        tabInfo.InvalidateTabItem( (Infragistics.Win.UltraWinTabs.ITabItem)pane );
                }

                this.InvalidateAutoHideControl( true, false );
            }

            /// <summary>
            /// Notifies the DockManager that conditions have changed in which we may have to update to a 
            /// new active pane.
            /// </summary>
            internal void NotifyPossibleActivePaneChange( )
            {
                // Floating window visibility is synced with form activation before any of the
                // early returns, so it still happens when the active pane check is skipped.
                this.SyncFloatingPaneVisibilityWithFormActive( );

                // A reentrant call made while a pane is being activated is ignored, except on CLR
                // 1.
                if ( this.isActivatingPane && !Utilities.IsClr1 )
                {
                    return;
                }

                // if in the designer then ignore and just invalidate
                if ( this.IsDesignMode )
                {
                    // The designer keeps no activePane state. Pane controls are only repainted
                    // here.
                    this.InvalidatePaneControls( false, false, true );
                    return;
                }

                // Prevent recursive checks of the active pane.
                //
                if ( this.isCheckingActivePane )
                    return;

                // The flag is reset in finally, so an exception from an event handler cannot block
                // later checks.
                try
                {
                    this.isCheckingActivePane = true;

                    // First see if the already active pane needs to be deactivated
                    if ( null != this.activePane )
                    {
                        // Grab it off into a local for thread safety
                        DockableControlPane currentActivePane = this.activePane;

                        // See if it is still active
                        if ( currentActivePane.IsActive )
                            return;

                        // deactivate the pane
                        if ( null != this.activePane )
                        {
                            // PaneDeactivate is raised before activePane is cleared, so handlers
                            // still see the old pane as active.
                            ControlPaneEventArgs ea = new ControlPaneEventArgs( currentActivePane );
                            FireEvent( DockManagerEventIds.PaneDeactivate, ea );

                            // Redraw the ex-active pane
                            this.InvalidatePaneAndAncestors( currentActivePane );

                            // Set the active pane to null
                            this.activePane = null;
                        }
                    }

                    // Now see if there are any new active panes
                    this.activePane = this.FindPaneWithCriteria( null, new DoesPaneMeetCriteria( this.IsControlPaneActive ) ) as DockableControlPane;

                    // if we found a new active pane then force it's ui too be recreated
                    if ( null != activePane )
                    {

                        // Grab it off into a local for thread safety
                        DockableControlPane newActivePane = this.activePane;

                        
                        // Every tab group or sliding group that holds the new active pane, up to
                        // the root, selects its branch so the pane is visible.
                        DockablePaneBase pane = newActivePane;
                        ChildPaneStyle paneStyle;

                        // Walk the tree checking the parentage, if we have any TabGroups or SlidingGroups in our parentage
                        // then selected the subpane that is active in the child window associated with those groups.
                        while( null != pane )
                        {
                            paneStyle = pane.PaneStyle;

                            if ( paneStyle ==  ChildPaneStyle.TabGroup ||
                                 ChildPaneStyle.SlidingGroup == paneStyle )
                                pane.IsSelectedTab = true;

                            pane = pane.Parent;
                        }


                    
                        // The repaint happens before PaneActivate is raised, so the pane is
                        // already drawn as active when handlers run.
                        this.InvalidatePaneAndAncestors( newActivePane );

                        // Finally, fire the pane activate event
                        ControlPaneEventArgs e = new ControlPaneEventArgs( newActivePane );
                        FireEvent( DockManagerEventIds.PaneActivate, e );                    

                    }
                }
                finally
                {
                    this.isCheckingActivePane = false;
                }
            }

            /// <summary>
            /// Predicate for FindPaneWithCriteria. The criteria argument is ignored.
            /// </summary>
            private bool IsControlPaneActive( DockablePaneBase pane, object criteria )
            {

                return ( pane is DockableControlPane &&
                         ((DockableControlPane)pane).IsActive );
            }

            private void InitializeHostFormActivationState()
            {
                // Catch the exception and ignore it.
                //
                try
                {
                    // Reading focus state may need window permission. Any failure, including a
                    // security exception, leaves the form treated as inactive.
                    UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

                    if ( Infragistics.Win.Utilities.CanAssert )
                        permission.Assert();
                    Form form = this.HostControl == null ? null : this.HostControl.FindForm();
                    this.isHostFormActive = null != form && form.ContainsFocus;
                }
                catch
                {
                    this.isHostFormActive = false;
                }
            }

            /// <summary>
            /// The parent manager is created on first use and its three event hookups are made only
            /// once, at creation, so later accesses do not add them again.
            /// </summary>
            private ControlParentManager ParentManager
            {
                get
                {
                    if (this.parentManager == null)
                    {
                        this.parentManager = new ControlParentManager();
                        this.parentManager.ParentChainChanged += new ControlEventHandler(this.OnHostParentChainChanged);
                        this.parentManager.ParentChainVisibleChanged += new ControlEventHandler(this.OnHostParentVisibleChanged);
                        this.parentManager.ParentChainActivationChanged += new EventHandler(this.OnHostParentActivationChanged);
                    }
                    return this.parentManager;
                }
            }

            private void OnHostParentChainChanged(object sender, ControlEventArgs e) 
            { 
                // Changing the parent chain can change the owning form, so the form is hooked
                // again before visibility and the active pane are rechecked. Nothing is done while
                // the host or this manager is being disposed.
                if (this.HostControl!=null && !this.HostControl.Disposing && !this.HostControl.IsDisposed && !this.IsDisposing)
                {
                    this.HookHostControlForm();
                    this.ResetFloatingWindowVisibility(this.IsHostControlVisible); 
                    this.NotifyPossibleActivePaneChange(); 
                }
            }

            private void HookHostControl()
            {
                HookHostControlForm();
                
                if ( this.hostControl != null )
                {
                    // The parent chain is tracked before the child handlers are attached, so
                    // visibility and activation changes from the ancestors also reach this
                    // manager.
                    this.ParentManager.Initialize(this.hostControl);
                    
                    this.hostControl.FontChanged += new EventHandler(OnHostControlFontChanged);                    
                    // DockChanged is hooked on children that are not docking controls so that the
                    // fill pane is checked again when a user control's docking changes.
                    // ControlAdded below extends the same rule to later children.
                    foreach (Control child in this.hostControl.Controls)
                    {
                        if (!(child is DockControlBase))
                        child.DockChanged += new EventHandler(this.OnHostChildDockChanged);
                    }
                    this.hostControl.ControlAdded += new ControlEventHandler(this.OnHostControlControlAdded);
                    this.hostControl.ControlRemoved += new ControlEventHandler(this.OnHostControlControlRemoved);
                    this.hostControl.VisibleChanged += new EventHandler(this.OnHostVisibleChanged);
                    this.hostControl.BindingContextChanged += new EventHandler(this.OnHostBindingContextChanged);
                }
            }

            private void UnhookHostControl()
            {
                UnhookHostControlForm();

                if ( this.hostControl != null )
                {
                    this.ParentManager.Clear();

                    this.hostControl.FontChanged -= new EventHandler(OnHostControlFontChanged);
                    // Every child is unhooked, including docking controls that were never hooked.
                    // Removing a delegate that was never added has no effect.
                    foreach (Control child in this.hostControl.Controls)
                    {
                        child.DockChanged -= new EventHandler(this.OnHostChildDockChanged);
                    }
                    this.hostControl.ControlAdded -= new ControlEventHandler(this.OnHostControlControlAdded);
                    this.hostControl.ControlRemoved -= new ControlEventHandler(this.OnHostControlControlRemoved);
                    this.hostControl.VisibleChanged -= new EventHandler(this.OnHostVisibleChanged);
                    this.hostControl.BindingContextChanged -= new EventHandler(this.OnHostBindingContextChanged);
                }
            }

            private void OnHostBindingContextChanged(object sender, EventArgs e)
            {
                Control control = sender as Control;
                if (control == null)
                    return;

                // don't propagate for designer code; it will take care of itself
                //
                if (this.IsDesignMode)
                    return;

                // The host's BindingContext is copied to every live dockable window so data-bound
                // controls in them share it.
                BindingContext bc = control.BindingContext;
                // forward it on to all dock windows
                foreach (DockableWindow window in this.DockableWindows)
                {
                    if (!window.Disposing && !window.IsDisposed)
                        window.BindingContext = bc;
                }
            }

            private void OnHostParentActivationChanged(object sender, EventArgs e)
            {
                this.SyncFloatingPaneVisibilityWithFormActive( );
            }

            private void OnHostParentVisibleChanged(object sender, ControlEventArgs e)
            {

                // only react when a parent is hidden; the floating windows
                // are not hidden while the parent chain stays visible
                if (!e.Control.Visible)
                    this.OnHostVisibleChanged(e.Control, EventArgs.Empty);
            }

            private void OnHostVisibleChanged(object sender, EventArgs e)
            {
                if (this.HostControl != null && !this.IsDisposing && !this.HostControl.Disposing && !this.HostControl.IsDisposed)
                {
				    this.ResetFloatingWindowVisibility( this.IsHostControlVisible );

                    // When an MDI child host becomes visible again, the owner is cleared and set
                    // again. This forces Windows Forms to reattach the floating windows to the
                    // host form.
                    if ( ((Control)sender).Visible && this.hookedHostControlForm != null && 
                        this.hookedHostControlForm.IsMdiChild && this.HostControl != null && this.HostControl.Visible )
                    {
                        // Reset the owner of each floating window so that it
                        // is reassigned to the host form.
                        //
                        foreach ( FloatingWindowContainer fw in this.FloatingWindows )
                        {
                            fw.Owner = null;
                            fw.Owner = this.hookedHostControlForm;
                        }
                    }
                }
            }

            private void OnHostControlControlAdded(object sender, ControlEventArgs e)
            {
                if (e.Control is DockControlBase)
                    return;

                e.Control.DockChanged += new EventHandler(this.OnHostChildDockChanged);
            }

            private void OnHostControlControlRemoved(object sender, ControlEventArgs e)
            {
                e.Control.DockChanged -= new EventHandler(this.OnHostChildDockChanged);
            }

            private void OnHostChildDockChanged( object sender, EventArgs e )
            {
                // the hostcontrol's child has been modified, ensure the fill pane is still valid
                this.VerifyFillPane( false );
            }

            private void OnHostFormHandleCreated(object sender, EventArgs e)
            {
                InitializeFloatingWindowOwnerForm();
            }

            private void InitializeFloatingWindowOwnerForm()
            {
                foreach (FloatingWindowContainer container in this.FloatingWindows)
                    container.Owner = this.hookedHostControlForm;
            }

            /// <summary>
            /// Unhooking first makes this safe to call repeatedly, and it handles a move from one
            /// form to another. Any failure while hooking is swallowed and leaves the form partly
            /// hooked.
            /// </summary>
            private void HookHostControlForm()
            {
                // always start by unhooking - this will handle transitions 
                // from false to true or changing from one to another.
                //
                UnhookHostControlForm();

                if (this.HostControl==null)
                    return;

                try 
                {
                    Form form = Utilities.FindForm( this.HostControl );
                    if (form != null) 
                    {
                        this.hookedHostControlForm = form;

                        // Use the cached handlers for the forms Activated and Deactivated events
                        //
                        form.Activated += this.FormActivateHandler;
                        form.Deactivate += this.FormDeactivateHandler;

                        // Hook the parent changed event so that we are notified
                        // when the form gets parented.
                        //
                        form.ParentChanged += new EventHandler(this.OnFormParentChanged);

                        form.VisibleChanged += new EventHandler(this.OnHostVisibleChanged);

                        form.SizeChanged += new EventHandler( this.OnFormSizeChanged );

                        // Finally, if the form has not been created, then
                        // we need to hook into the load event so that we can do
                        // some final adjustments
                        //
                        if (!form.Created)
                        {
                            // FormLoadHandler is a cached delegate, so the unconditional removal
                            // in UnhookHostControlForm matches it.
                            form.Load += this.FormLoadHandler;
                        }
                        else
                        {
                            if ( form.Modal )
                                this.ResetOwnedFloatingWindows();
                        }

                    }

                    // Floating windows can only be given this form as their owner once its handle
                    // exists. Until then the assignment is deferred to HandleCreated.
                    if (this.hookedHostControlForm != null && !this.hookedHostControlForm.IsHandleCreated) 
                    {
                        // If the handle in the host form has not be created yet, then
                        // we need to hook into the handle created event of the form so that we can initialize
                        // the owner form of each floating window container.
                        //
                        this.hookedHostControlForm.HandleCreated += new EventHandler(this.OnHostFormHandleCreated);							
                    }
                    else
                    	this.InitializeFloatingWindowOwnerForm();

                    // When the form is shown modally, the floating windows are moved off to the screen
                    // (-32000, -32000) and the owner property becomes null as well. So wait until the
                    // host form gets showed.
                    // 
                    this.HookHostFormParent( );
                }
                catch 
                {}
            }

            private void UnhookHostControlForm()
            {
                if (this.hookedHostControlForm==null)
                    return;

                this.UnhookHostFormParent( );

                try 
                {
                    Form form = this.hookedHostControlForm;
                    if (form != null) 
                    {
                        // The field is cleared before the handlers are removed, so a reentrant
                        // call stops at the null check.
                        this.hookedHostControlForm = null;
                        // unhook the form
                        // Use the cached handlers
                        //
                        form.Activated -= this.FormActivateHandler;
                        form.Deactivate -= this.FormDeactivateHandler;
                        form.ParentChanged -= new EventHandler(this.OnFormParentChanged);

                        form.VisibleChanged -= new EventHandler(this.OnHostVisibleChanged);
                        form.SizeChanged -= new EventHandler( this.OnFormSizeChanged );

                        // Finally, unhook the optional OnFormLoad event
                        // 
                        form.Load -= this.FormLoadHandler;

                        // Unhook the handle created event
                        form.HandleCreated -= new EventHandler(this.OnHostFormHandleCreated);
                    }
                }
                catch 
                {}
            }

            private void DelayedHostFormHook()
            {
                this.HookHostControlForm();
            }

            private void OnFormParentChanged( object sender, EventArgs e )
            {
                this.NotifyPossibleActivePaneChange( );

                // When the form is shown modally, the floating windows are moved off to the screen
                // (-32000, -32000) and the owner property becomes null as well. So wait until the
                // host form gets showed.
                // 
                this.HookHostFormParent( );
            }

            private void OnFormMdiChildActivated( object sender, EventArgs e )
            {
                this.NotifyPossibleActivePaneChange( );
                
                
            }

            private void OnFormSizeChanged( object sender, EventArgs e )
            {
                
                // while the form is being sized to the designer, this
                // event can be fired before the host control has been
                // completely initialized which seems to cause an access violation
                //
                if ( this.HostControl != null && !this.IsDisposing && !this.HostControl.Disposing && !this.HostControl.IsDisposed )
                {
                    // A posted call lets the host finish its own resize before the floating
                    // windows are repositioned. A host without a handle cannot BeginInvoke, so it
                    // is reset straight away.
                    if ( this.HostControl.IsHandleCreated )
                    {
                        // While the form (not the host control) is being resized, the host control
                        // may not have it's bounds set back yet. Resetting the bounds here before
                        // the Host control gets it's OnSizeChanged event can restore the window
                        // to its original position. Therefore use BeingInvoke to do this
                        // to make sure the host control gets it's event first
                        //
                        this.HostControl.BeginInvoke( new MethodInvoker( this.DelayResetFloatingWindowVisibility ));
                    }
                    else
                    {
						this.ResetFloatingWindowVisibility( this.IsHostControlVisible );
                    }
                }
            }

            private void DelayResetFloatingWindowVisibility()
            {
                // This can be called after the dockmanager has been disposed.

                if (this.HostControl != null && !this.IsDisposing && !this.HostControl.Disposing && !this.HostControl.IsDisposed)
                {
                    this.ResetFloatingWindowVisibility( this.IsHostControlVisible );
                }

            }

            /// <summary>
            /// Hooks the form that contains the host form, for example an MDI parent, so
            /// activation, MDI child switches, visibility and size changes there also update the
            /// floating windows and the active pane.
            /// </summary>
            private void HookHostFormParent( )
            {
                this.UnhookHostFormParent( );

                if (this.hookedHostControlForm == null)
                    return;

                try 
                {
                    // Reading Parent may need window permission. Failures are swallowed and leave
                    // no parent hooked.
                    UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                    if ( Infragistics.Win.Utilities.CanAssert )
						permission.Assert();

                    // Get the form's parent 
                    Control parentControl = this.hookedHostControlForm.Parent;
                    // Sometimes the parent is not valid; return.
                    if ( null == parentControl )
                        return;

                    // Get the form from the parent.
                    Form form = parentControl.FindForm( );
                    if (form != null) 
                    {
                        this.hookedHostFormParent = form;

                        // Use the cached handlers for the forms Activated and Deactivated events
                        //
                        form.Activated += this.FormActivateHandler;
                        form.Deactivate += this.FormDeactivateHandler;

                        form.MdiChildActivate += new EventHandler(this.OnFormMdiChildActivated);

                        form.VisibleChanged += new EventHandler(this.OnHostVisibleChanged);
                        form.SizeChanged += new EventHandler( this.OnFormSizeChanged );
                    }
                }
                catch 
                {}
            }


            private void UnhookHostFormParent( )
            {
                if ( null == this.hookedHostFormParent )
                    return;

                // unhook the form
                // Use the cached handlers
                //
                this.hookedHostFormParent.Activated -= this.FormActivateHandler;
                this.hookedHostFormParent.Deactivate -= this.FormDeactivateHandler;
                this.hookedHostFormParent.MdiChildActivate -= new EventHandler(this.OnFormMdiChildActivated);

                this.hookedHostFormParent.VisibleChanged -= new EventHandler(this.OnHostVisibleChanged);
                this.hookedHostFormParent.SizeChanged -= new EventHandler(this.OnFormSizeChanged);


                // Cleared last so the handlers are removed from the form instance that was hooked.
                this.hookedHostFormParent = null;
            }

            private void OnFormDeactivated( object sender, EventArgs e )
            {
                // Set the flag to false
                this.isHostFormActive = false;

                this.NotifyPossibleActivePaneChange( );
            }

            private void OnFormActivated( object sender, EventArgs e )
            {
				// Set the flag to true so that this state is preserved
                //
                this.isHostFormActive = true;

                this.NotifyPossibleActivePaneChange( );
            }


            private EventHandler FormLoadHandler
            {
                get 
                { 
                    if ( null == this.formLoadHandler )
                        this.formLoadHandler = new EventHandler( this.OnFormLoad );

                    return this.formLoadHandler; 
                }
            }

            private void ResetOwnedFloatingWindows( )
            {
                this.BeginUpdate( );
                foreach (FloatingWindowContainer win in this.FloatingWindows)
                {
                    // Turning Enabled off and on again for each floating window happens inside
                    // BeginUpdate/EndUpdate, so the toggle is not drawn.
                    win.Enabled = false;
                    win.Enabled = true;
                }
                this.EndUpdate( );
            }


            private void OnFormLoad( object sender, EventArgs e )
            {
                // Only modal forms need the owned floating windows reset.
                //
                System.Windows.Forms.Form form = sender as System.Windows.Forms.Form;
                // A sender that is not a Form is not filtered out by this check.
                if ( null != form && ! form.Modal )
                    return;
                
                if (this.HostControl != null && !this.HostControl.Disposing && !this.HostControl.IsDisposed)
                {
                    if (!this.HostControl.IsHandleCreated)
                    {
                        // The reset waits for the host handle. The Disposed hook removes both
                        // one-shot handlers if the handle is never created.
                        this.HostControl.HandleCreated += new EventHandler(this.OnHostHandleCreatedAfterLoad);
                        this.HostControl.Disposed += new EventHandler(this.OnHostDisposedAfterLoad);
                    }
                    else
                    {
                        // This may execute before the host control
                        // gets it's size set after its parent form gets resized.
                        // Use BeginInvoke so thay the host control gets a chance to resize
                        // 
                        HostControl.BeginInvoke( new MethodInvoker( this.ResetOwnedFloatingWindows ) );
                    }
                }
            }

            private void OnHostHandleCreatedAfterLoad( object sender, EventArgs e )
            {
                Control host = sender as Control;
                // Both one-shot handlers are removed first, so this runs at most once for each
                // hookup.
                host.HandleCreated -= new EventHandler(this.OnHostHandleCreatedAfterLoad);
                host.Disposed -= new EventHandler(this.OnHostDisposedAfterLoad);
                
                // A modal host form is skipped here, even though OnFormLoad handles only modal
                // forms.
                if ( host is System.Windows.Forms.Form && ((System.Windows.Forms.Form)host).Modal )
                    return;

                if (host == this.HostControl)
                {
                    host.BeginInvoke( new MethodInvoker( this.ResetOwnedFloatingWindows ) );
                }
            }

            private void OnHostDisposedAfterLoad( object sender, EventArgs e )
            {
                Control host = sender as Control;
                host.HandleCreated -= new EventHandler(this.OnHostHandleCreatedAfterLoad);
                host.Disposed -= new EventHandler(this.OnHostDisposedAfterLoad);
            }


			private EventHandler FormDeactivateHandler
			{
				get
				{
					if ( null == this.formDeactivateHandler )
                        this.formDeactivateHandler = new EventHandler(this.OnFormDeactivated);

					return this.formDeactivateHandler;
				}
			}

			private EventHandler FormActivateHandler
			{
				get
				{
					if ( null == this.formActivateHandler )
                        this.formActivateHandler = new EventHandler(this.OnFormActivated);

					return this.formActivateHandler;
				}
			}

            /// <summary>
            /// Returns the first control in tab order under the container that can take focus and
            /// has TabStop set, or null if none is found or the search leaves the container. A
            /// security exception ends the search with null.
            /// </summary>
            private static Control GetContainedSelectableControl( Control container )
            {
                // This first call is outside the try, so a security exception it throws is not
                // caught here.
                Control currControl = container.GetNextControl( container, true );

                // Catch the security exception instead of failing.
                //
                try
                {
                    UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                    if ( Infragistics.Win.Utilities.CanAssert )
						permission.Assert();

                    // Each miss continues tab order from that control's parent and stops when the
                    // parent is null.
                    while ( null != currControl &&
                           ( !currControl.CanSelect || !currControl.TabStop ) &&
                           null != currControl.Parent )
                        currControl = currControl.Parent.GetNextControl( currControl, true );

                    if ( null != currControl )
                    {
                        // The ancestor walk makes sure the candidate really lies inside the
                        // container, because tab order can move outside it.
                        for ( Control tmpControl = currControl; null != tmpControl; tmpControl = tmpControl.Parent )
                        {
                            if ( tmpControl == container )
                                return currControl;
                        }
                    }
                }
                catch ( System.Security.SecurityException )
                {
                }

                return null;
            }
            #endregion // Public Members	
		}	
}
