using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
    public partial class UltraDockManager
    {
		#region Private\Internal Methods   

            #region ResumeLayout

        /// <summary>
        /// Resumes inital layout caclulations of all child panes and controls.
        /// </summary>
        /// <remarks>
        /// <para class="body">Layout is suspended initially to improve performance since the child control layout is unnecessary while a panes relationships have not been fully established.</para>
        /// <para class="body">Once the docking control relationships in the <see cref="UltraDockManager"/> are established, you can call <see cref="ResumeLayout"/> to make the manager do its initial layout.</para>
        /// </remarks>
        public void ResumeLayout()
        {
            // A call made while not suspended, or from inside the resume itself through re-entrant
            // layout, does nothing; this keeps the suspend count from dropping below zero.
            if (this.IsLayoutSuspended == false || this.isResuming == true)
                return;

            this.layoutSuspendCount--;   

            // Suspend and resume calls nest, so layout only resumes when the outermost resume
            // brings the count to zero.
            if (this.IsLayoutSuspended == true)
                return;

            // Set before any work so that calls back into ResumeLayout from the steps below return
            // at the first check.
            this.isResuming = true;

            try
            {
                // We first need to increment the panes collection version so we don't
                // prevent updating the pane caches when UpdatePanesCollection is called
                // so it actually updates them.
                // 
                this.IncrementPanesCollectionVersion( );

                // The pane caches are rebuilt before the dock areas are walked, so the per-area
                // checks below see the current pane relationships.
                this.UpdatePanesCollection( );

                // Unreferenced areas are removed first so they are neither resumed nor verified.
                this.RemoveUnreferencedDockAreas();

                foreach (DockAreaPane paneGroup in this.DockAreas)
                {
                    paneGroup.ResumeLayout();

                    // Use recursive method to verify pane structure
                    // (i.e. cached pane relationships)
                    this.VerifyPaneControlElements(paneGroup.Container);
                }

                // Floating windows are only shown or hidden while the host and the manager are
                // alive; touching a disposing host would act on a torn-down handle.
                if (this.HostControl != null && !(this.HostControl.Disposing) && !(this.HostControl.IsDisposed) && !this.IsDisposing)
                    this.ResetFloatingWindowVisibility(this.IsHostControlVisible);

                // Tab order is assigned last, after every container has been verified and
                // parented.
                this.SetTabOrder();
            }
            finally
            {
                // Cleared in finally so a throw during resume does not leave every later
                // ResumeLayout call returning early.
                this.isResuming = false;
            }
        }
            #endregion ResumeLayout

            #region ShowAll

        /// <summary>
        /// Makes all of the <see cref="DockableControlPane"/> objects in the <see cref="DockAreas"/> visible.
        /// </summary>
        public void ShowAll()
        {
            // Panes that were closed while unpinned come back unpinned.
            this.ShowAll(false);            
        }

        /// <summary>
        /// Makes all of the <see cref="DockableControlPane"/> objects in the <see cref="DockAreas"/> visible.
        /// </summary>
        /// <param name="pinUnpinnedPanes">Determines whether child panes that were closed after being unpinned will be pinned.</param>
        public void ShowAll(bool pinUnpinnedPanes)
        {
            try
            {
                // IsInViewEvents are held back while many panes change state, then resumed in
                // finally so a throw cannot leave them suspended.
                this.SuspendIsInViewEvents();
                this.RemoveUnreferencedDockAreas();

                foreach ( DockAreaPane dockArea in this.DockAreas )
                {
                    // With pinUnpinnedPanes true, panes that were closed after being unpinned are
                    // shown pinned.
                    dockArea.ShowChildPanes(pinUnpinnedPanes);
                }
            }
            finally
            {
                this.ResumeIsInViewEvents(true);
            }
        }
            #endregion ShowAll
            #region HideAll

        /// <summary>
        /// Makes all of the <see cref="DockableControlPane"/> objects in the <see cref="DockAreas"/> hidden.
        /// </summary>
        public void HideAll()
        {
            try 
            {
                this.SuspendIsInViewEvents();
                this.RemoveUnreferencedDockAreas();

                // Close(true) is applied to each area; the same suspend and resume pair as in
                // ShowAll brackets the loop.
                foreach ( DockAreaPane dockArea in this.DockAreas )
                    dockArea.Close(true);
            }
            finally
            {
                this.ResumeIsInViewEvents(true);
            }
        }

            #endregion HideAll
            #region PinAll

        /// <summary>
        /// Pins any <see cref="DockableControlPane"/> that currently are in the UnpinnedTabArea objects.
        /// </summary>
        public void PinAll()
        {
            try
            {
                this.SuspendIsInViewEvents();
                this.RemoveUnreferencedDockAreas();

                foreach ( DockAreaPane dockArea in this.DockAreas )
                {
                    // Floating areas are skipped because only docked panes can be pinned or
                    // unpinned; UnpinPane throws for a floating pane.
                    if (dockArea.DockedState != DockedState.Floating)
                        dockArea.Pin();
                }
            }
            finally
            {
                this.ResumeIsInViewEvents(true);
            }
        }

        #endregion PinAll

        #region UnpinAll

        /// <summary>
        /// Unpins any <see cref="DockableControlPane"/> that currently are docked.
        /// </summary>
        public void UnpinAll()
        {
            try
            {
                this.SuspendIsInViewEvents();
                this.RemoveUnreferencedDockAreas();

                foreach ( DockAreaPane dockArea in this.DockAreas )
                {
                    // Floating areas are skipped; UnpinPane throws NotSupportedException for a
                    // floating pane, so including them would abort the loop.
                    if (dockArea.DockedState != DockedState.Floating)
                        dockArea.Unpin();
                }
            }
            finally
            {
                this.ResumeIsInViewEvents(true);
            }
        }

        #endregion UnpinAll

        #region ElementFromPoint

        /// <summary>
        /// Indexer that returns the <see cref="UIElement"/> stored at a specific coordinate.
        /// </summary>
        /// <param name="pt">The coordinate indicating the location of the element to be returned.</param>
        /// <returns>
        /// A reference to a <see cref="UIElement"/> if a element resides at the specified coordinates or null
        /// if no element resides at the specified coordinates.
        /// </returns>
        public UIElement ElementFromPoint(Point pt)
        {
            // The result travels through a field that DefaultFindElement sets, so it is cleared
            // before and after the search to leave no stale element behind.
            this.elementFromPoint = null;
            
            this.ElementFromPoint( pt, new FindElementHandler(this.DefaultFindElement) );

            UIElement result = this.elementFromPoint;
            this.elementFromPoint = null;
            return result;
        }

        /// <summary>
        /// Search order follows paint order from top to bottom: floating windows by z-order, then
        /// the auto-hide control, then docked areas, then unpinned tab areas. The first handler
        /// that returns true ends the search.
        /// </summary>
        internal void ElementFromPoint(Point pt, FindElementHandler handler)
        {
            // look through floating windows first since they paint first
            foreach (FloatingWindowContainer container in this.GetOrderedFloatingWindowsByZOrder())
            {
                if (this.InvokeProcessElement(pt, handler, container))
                    return;
            }

            // Now check the visible autohide button group controls
            if (this.AutoHideControl != null)
            {
                if (this.InvokeProcessElement(pt, handler, this.AutoHideControl))
                    return;
            }

            // Now lets look at the visible window dockingareas
            foreach( WindowDockingArea windowDockingArea in this.WindowDockingAreas)
            {
                // Floating areas were already searched through their floating window containers
                // above.
                if ( windowDockingArea.DockAreaPane.DockedState == DockedState.Floating)
                    continue;

                if (this.InvokeProcessElement(pt, handler, windowDockingArea))
                    return;
            }

            foreach (UnpinnedTabArea area in this.UnpinnedTabAreas)
            {
                if (this.InvokeProcessElement(pt, handler, area))
                    return;
            }
        }

        /// <summary>
        /// Returns true only when the handler accepted an element under pt. pt is in screen
        /// coordinates and is converted to client coordinates for each control.
        /// </summary>
        private bool InvokeProcessElement(Point pt, FindElementHandler handler, Control control)
        {
            if (control == null)
                return false;

            if (!control.Visible)
                return false;

            if (control.IsDisposed)
                return false;

            Point clientPt = control.PointToClient(pt);

            // first check the child controls, skipping invisible ones
            Control childControl = null;
            // Children are checked before the parent because they draw over it.
            childControl = control.GetChildAtPoint(clientPt, GetChildAtPointSkip.Invisible);

            // A dock control that belongs to another manager stops the search of this branch, so
            // its elements are never reported as this manager's.
            if (childControl is DockControlBase && ((DockControlBase)childControl).Owner != this)
                return false;

            // Recursion receives the screen point; a null child returns false at the first check.
            if (this.InvokeProcessElement(pt, handler, childControl))
                return true;

            // Now check the containing control
            IUltraControlElement ultraElement = control as IUltraControlElement;
            if (ultraElement == null)
                return false;

            UIElement mainElement = ultraElement.MainUIElement;
            if (mainElement == null)
                return false;

            UIElement element = mainElement.ElementFromPoint(clientPt);
            // The handler is offered the deepest element first, then each ancestor up to the root.
            return this.InvokeHandler(element, handler, control, pt );
        }

        private bool InvokeHandler(UIElement element, FindElementHandler handler, Control control, Point pt)
        {
            if (element == null)
                return false;

            if (handler(control, element, pt) == true)
                return true;

            // Walks up the parent chain until the handler accepts or the root's null parent is
            // reached.
            return this.InvokeHandler(element.Parent, handler, control, pt);
        }

        private bool DefaultFindElement(Control control, UIElement element, Point pt)
        {
            if (control != null)
            {
                // Elements from controls other than floating windows and dock controls are
                // rejected so the search goes on. A null control is accepted.
                if (control is FloatingWindowContainer == false &&
                    control is DockControlBase == false)
                    return false;
            }

            this.elementFromPoint = element;
            return true;
        }

        #endregion ElementFromPoint

            #region FlyIn

        /// <summary>
        /// Hides the current flyout pane using the <see cref="AnimationEnabled"/> setting to determine if animated hiding effect will be used.
        /// </summary>
        /// <remarks>
        /// <para class="note">Only one flyout pane can be displayed at a time.</para>
        /// </remarks>
        public void FlyIn()
        {
            this.FlyIn(this.AnimationEnabled);
        }

        /// <summary>
        /// Hides the current flyout pane.
        /// </summary>
        /// <param name="slide">Determines whether animated hiding effect will be used.</param>
        public void FlyIn(bool slide)
        {
            // Does nothing when there is no auto-hide control, which means there is no flyout to
            // hide.
            if (this.AutoHideControl != null)
                this.AutoHideControl.HideFlyoutPane(slide, true);
        }        
            #endregion FlyIn

            #region CreateDockArea
        /// <summary>
        /// Creates a <see cref="DockAreaPane"/> that contains the specified controls at the indicated location.
        /// </summary>
        /// <param name="controls">Array of controls that will have a <see cref="DockableControlPane"/> created for it.</param>
        /// <param name="location">A <see cref="DockedLocation"/> that indicates where the <see cref="DockAreaPane"/> is to be created.</param>
        /// <param name="paneStyle">A <see cref="ChildPaneStyle"/> indicating if tabs or buttons should be used to switch between tabs in the DockArea.</param>
        /// <returns>The newly created dock area.</returns>
        public DockAreaPane DockControls( Control[] controls, DockedLocation location, ChildPaneStyle paneStyle )
        {
            // An empty or null array creates no dock area and returns null instead of throwing.
            if (controls == null || controls.Length == 0)
                return null;

            // Checked before argument values so that a missing host is reported first.
            if (this.HostControl == null)
                throw new InvalidOperationException("Controls cannot be docked if the 'HostControl' has not been assigned.");

            if ( ! System.Enum.IsDefined( typeof(ChildPaneStyle), paneStyle ) )
                throw new InvalidEnumArgumentException("paneStyle", (int)paneStyle, typeof(ChildPaneStyle));            

            if ( ! System.Enum.IsDefined( typeof(DockedLocation), location ) )
                throw new InvalidEnumArgumentException("location", (int)location, typeof(DockedLocation));

            // Null entries are skipped, so the pane array is sized from a first counting pass.
            int numPanesToCreate = 0;

            // First lets verify that we're not creating a new dock area for an already docked pane
            //
            foreach ( Control control in controls )
            {
                if ( control == null )
                    continue;

                // Any already docked control aborts the whole call before any pane is created, so
                // a failed call leaves no partial dock area.
                if ( this.ControlPanes.Contains(control) )
                    throw new NotSupportedException("The 'CreateDockArea' method is only used with controls that are not already docked.");

                ++numPanesToCreate;
            }

            // An array holding only nulls returns null, the same as an empty one.
            if ( numPanesToCreate == 0)
                return null;

            int paneIndex = 0;
            DockableControlPane[] controlPanes = new DockableControlPane[numPanesToCreate];

            // Now that we know how many panes to create create a unique pane key and create
            // the control pane object
            //
            foreach ( Control control in controls )
            {
                if (control == null)
                    continue;

                // The control's Name becomes the pane's key argument; the first argument is passed
                // as null.
                controlPanes[paneIndex++] = new DockableControlPane(null, control.Name, control);
            }

            // Now create the new dock area with the specified dock location
            //
            DockAreaPane dockArea = new DockAreaPane(location);

            dockArea.ChildPaneStyle = paneStyle;

            dockArea.Panes.AddRange(controlPanes);

            // The area only joins the manager after its panes are set, so it is added in one
            // complete step.
            this.DockAreas.Add(dockArea);

            return dockArea;
        }
            #endregion CreateDockArea

            #region PaneFromId

        internal DockablePaneBase PaneFromId(Guid id)
        {
            // Ids are matched as their string form through DoesPaneIdMatch.
            return this.FindPaneWithCriteria(id.ToString(), new DoesPaneMeetCriteria(this.DoesPaneIdMatch));
        }

            #endregion PaneFromId

            #region PaneAdded
        internal void PaneAdded(DockablePaneBase pane)
        {
            // if the manager is initializing then we don't need to do anything yet
            if (this.IsInitializing == true)
                return;

            // if the panes parent is being changed don't prcoess until it's done
            if (pane.IsBeingRepositioned == true)
                return;

            // Increment the verion number
            //
            this.UpdatePanesCollection();

            // set our own is initialize flag to prevent layout until the
            // caller is done setting other properties
            bool oldIsUpdating = this.IsUpdating;

            // Begins an update only if none is open, so an outer update session is not ended early
            // here.
            if (!oldIsUpdating)
                this.BeginUpdate();

            // The matching resume is in finally. BeginUpdate and EndUpdate are outside the try, so
            // EndUpdate is skipped if SetupPaneControl throws.
            this.SuspendIsInViewEvents();
            
            try
            {
                // Wrap this call in a suspend/resume layout pair since the layout of
                // the child controls needs to be delayed until the child elements
                // are in a consistent state and since SetupPaneControl calls
                // methods that can reenter into the UltraDockManager.
                //
                // Don't modify the sequence of calls between SuspendHostControlLayout and 
                // ResumeHostControlLayout or you can break the logic of that method.
                //
                this.SuspendHostControlLayout();

                // Must stay between the host layout suspend and resume; see the comment above.
                this.SetupPaneControl(pane);

                this.ResumeHostControlLayout();
            }
            finally
            {
                this.ResumeIsInViewEvents(true);
            }

            // end our own updating session
            if (!oldIsUpdating)
                this.EndUpdate();

            // If the pane is being promoted to the parent group then it's still not
            // completely added to the parent group. Otherwise ensure that there is an
            // active control in the container after the pane gets added to its parent group.
            // 
            if ( ! pane.IsPromotingToParentGroup )
                this.EnsurePaneContainerHasActiveControl( pane );
        }

        /// <summary>
        /// Activates the pane only when its form is the active form and nothing in the container
        /// has focus, so it never steals focus from another form.
        /// </summary>
        private void EnsurePaneContainerHasActiveControl( DockablePaneBase pane )
        {
            Control container = pane.ContainingControl;

            if ( null == container )
                return;

            try 
            {
                // If the app doesn't have the needed permission then the code below
                // throws a security exception, which is caught and simply ignored.
                // 
                System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
                // The assert is made only when the environment allows it; without it, the calls
                // below may throw SecurityException, which is caught and ignored.
                if ( Infragistics.Win.Utilities.CanAssert )
                    permission.Assert( );

                Form containerForm = container.FindForm( );
				IContainerControl containingContainer = container.GetContainerControl( );

				// Check to see if the container has a form (it won't if it's not yet add to the panes tree)
				// and the form is the active form. Then if the container contains NULL active control then
				// activate the pane.
				// 
				if ( null != containingContainer && containerForm == Form.ActiveForm && null == containingContainer.ActiveControl )
				{
					// The assert is reverted before Activate so that pane code runs without the
					// elevated permission.
					CodeAccessPermission.RevertAssert( );
					
					pane.Activate( );
				}
			}
			catch ( SecurityException )
			{
				// Simply ignore security exception here because UI permission is not required.
				// 
			}
        }

            #endregion PaneAdded
            #region PaneRemoved
        internal void PaneRemoved(DockablePaneBase pane)
        {
            // if the manager is initializing then we don't need to do anything yet
            if (this.IsInitializing == true)
                return;

            // if the panes parent is being changed don't prcoess until it's done
            if (pane.IsBeingRepositioned == true)
                return;

            // Increment the verion number
            //
            this.UpdatePanesCollection();                

            // Container cleanup runs before the control pane check below, so the pane's container
            // is already detached when InitControl(null) runs.
            this.InternalPaneRemoved(pane); 
            
            DockableControlPane controlPane = pane as DockableControlPane;

            // Match the control pane based on its key not identity.
            // 
            if ( controlPane == null || ! ((KeyedSubObjectsCollectionBase)this.ControlPanes).Contains( controlPane ) )
            {
                // The pane drops its control, then every listed control pane is linked to this
                // manager again. This covers a listed pane that shares the control of the removed
                // one.
                pane.InitControl(null);
                this.ResetControlPaneManager();
            }
        }

        private void ResetControlPaneManager()
        {
            foreach (DockableControlPane pane in this.ControlPanes)
                pane.InitControl(this);
        }

        /// <summary>
        /// Removes the WindowDockingArea objects and removes the dockarea parent.
        /// </summary>
        private void RemoveDockAreaContainer(DockAreaPane dockArea)
        {
            // Links in both directions are cleared before the control is destroyed, so neither
            // side keeps a reference to a disposed object.
            WindowDockingArea container = dockArea.Container;
            
            if (container != null)
            {
                // The parent is read before the area is destroyed; afterwards it can no longer be
                // found.
                FloatingWindowContainer parent = Utilities.GetParent(container) as FloatingWindowContainer;
                container.DockAreaPane = null;
                dockArea.Container = null;

                this.RemoveContextMenu( container );

                this.WindowDockingAreas.Remove(container);
                this.DestroyControl(container);

                // A floating area's window only hosts that area, so it is removed and disposed
                // along with it.
                if (parent != null)
                {
                    this.FloatingWindows.Remove(parent);
                    parent.Dispose();
                }
            }
        }

        private void InternalPaneRemoved(DockablePaneBase pane)
		{
            DockableGroupPane groupPane;

            if (pane is DockableGroupPane)
            {				
                groupPane = (DockableGroupPane)pane;

                foreach (DockablePaneBase childPane in groupPane.Panes)
                {
                    // Children are detached according to the state of the group being removed, so
                    // only the matching parent link is cleared.
                    if (pane.DockedState == DockedState.Floating)
                        childPane.SetParentFloating(null);
                    else
                        childPane.SetParentDocked(null);

                    this.InternalPaneRemoved(childPane);
                }

                // Set IsBeingRepositioned to true to avoid re-entency into this
                // method when we call Panes.Clear below.
                // 
                bool oldIsBeingRepositioned = groupPane.IsBeingRepositioned;
                // The old value is restored afterwards, so a group that was already being
                // repositioned stays flagged.
                groupPane.IsBeingRepositioned = true;
                groupPane.Panes.Clear( );
                groupPane.IsBeingRepositioned = oldIsBeingRepositioned;				

                if ( pane is DockAreaPane )
                {
                    this.RemoveDockAreaContainer( (DockAreaPane)pane );

                    // The fill pane is checked again because a dock area was just removed.
                    this.VerifyFillPane( false );
                }
            }
            else if (pane is DockableControlPane)
            {
                DockableControlPane controlPane = (DockableControlPane)pane;

                // Pass the autoHideControl object as the new parent of the
                // control rather than null since reparenting the control to
                // a null parent will crash the CLR.
                //
                if (controlPane.Container != null)
                {
                    this.ReparentControl(controlPane.Container, this.AutoHideControl);

                    // Control containers are hidden when they are not needed.
                    // 
                    controlPane.Container.Visible = false;
                }
            }
		}

            #endregion PaneRemoved
            #region ControlPaneRemoved

        /// <summary>
        /// Order matters: the pane is pinned first so its container comes back from the auto-hide
        /// control, then it leaves its parent, then its container is destroyed, and last its
        /// control is released.
        /// </summary>
        internal void ControlPaneRemoved(DockableControlPane pane)
        {
			// if the manager is initializing then we don't need to do anything yet
            if (this.IsInitializing == true)
                return;

            // in this case we don't need to verify our containers because the panes collection
            // is going to verifiy the relationship down the road.  (It's iterating through all
            // the panes and this one is still in the collection)
            //
            if (this.initializingCollections == true)
                return;

            // if the pane is unpinned we should pin it first
            if (pane.IsUnpinned)
                pane.Pin();

            // if the pane is an mdi child then disable it
            if (pane.IsMdiChild)
                pane.IsMdiChild = false;

            DockableGroupPane parentPane = pane.Parent;

            if ( parentPane != null )
                parentPane.Panes.Remove(pane);

            this.RemoveControlPaneContainer(pane);

            pane.SetParentDocked(null);
            pane.SetParentFloating(null);

            pane.InitControl(null);
        }

        private void RemoveControlPaneContainer(DockableControlPane pane)
        {
            DockableWindow container = pane.Container;

            if ( container != null )
            {
                this.RemoveContextMenu( container );

                this.DockableWindows.Remove(container);
                pane.Container = null;
                
                this.DestroyControl(container);
            }
        }

            #endregion ControlPaneRemoved
            #region ShowFlyoutPane

        /// <summary>
        /// Displays a <see cref="DockableControlPane"/> as a flyout.        
        /// </summary>
        /// <param name="pane">The pane that is to be displayed as a flyout.</param>
        /// <param name="forceFocus">Determines whether the flyout pane will receive focus.</param>
        /// <param name="slide">Determines whether the flyout display will animate.</param>
        /// <param name="honorActiveState">Determines if the active state of a pane will be changed.</param>
        /// 
        internal void ShowFlyoutPane(DockableControlPane pane, bool forceFocus, bool slide, DefaultableBoolean honorActiveState )
        {
            // Thrown before the auto-hide control is used.
            if ( pane == null )
                throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_17"));

            // The tab area needs to be determined before the flyout is shown, since 
            // the state of the pane may change
            UnpinnedTabArea unpinnedArea = GetUnpinnedAreaForPane(pane);

            // Pass the UnpinnedTabArea along so we'll know on which edge the tab
            // is located
            this.AutoHideControl.ShowFlyoutPane(pane, unpinnedArea, slide && this.AnimationEnabled, honorActiveState);

            // Activation only happens if the flyout really displays the pane, so a pane that
            // failed to show is not focused.
            if (forceFocus && this.IsFlyoutPane(pane))
                pane.Activate();
        }

        internal void ShowFlyoutPane(DockableControlPane pane, bool forceFocus, bool slide)
        {
            // Forcing focus always honors the active state. Otherwise an unpinned pane that is
            // already active is shown without changing its active state (False), and any other
            // pane uses Default.
            DefaultableBoolean honorActiveState = forceFocus ? DefaultableBoolean.True : pane.IsUnpinned && pane.IsActive ? DefaultableBoolean.False : DefaultableBoolean.Default;
            this.ShowFlyoutPane(pane, forceFocus, slide, honorActiveState);
        }

        internal bool IsFlyoutPane(DockableControlPane pane)
        {
            if (this.AutoHideControl == null)
                return false;

            // The == true comparison allows for IsPaneDisplayed returning a nullable or
            // DefaultableBoolean-like value and counts only an explicit true.
            return this.AutoHideControl.IsPaneDisplayed(pane) == true;
        }

        internal void HideFlyoutPane(bool slide)
        {
            if (this.AutoHideControl != null)
                this.AutoHideControl.HideFlyoutPane(slide && this.AnimationEnabled);
        }

            #endregion ShowFlyoutPane
            #region PinPane

        /// <summary>
        /// Pins the specified <see cref="DockableControlPane"/> by removing the pane 
        /// from the <see cref="UnpinnedTabArea"/> objects <see cref="UnpinnedTabArea.UnpinnedPanes"/>
        /// collection and then parenting the pane's container to its new parent.
        /// </summary>
        /// <param name="pane">The pane that is to be pinned.</param>
        internal void PinPane(DockableControlPane pane)
        {
            // Pinning a pane that is already pinned does nothing.
            if (pane.IsUnpinned == false)
                return;

            // The flag is reset in finally, and the MDI tab stops are restored there too, even if
            // reparenting throws.
            this.isPinning = true;

			MdiTabStopHelper stopTabHelper;
			stopTabHelper = MdiTabStopHelper.PrepareTabStops(this.HostControl as Form);
			
			try
            { 				
                // first we should hide the autohide pane
                this.HideFlyoutPane(false);

                // reparent the pane's container first
                this.ReparentControl(pane.Container, pane.Parent.ContainingControl);

                // make the container top level and visble
                Control paneControl = pane.Container;

                if (paneControl != null)
                {
                    // Docking is cleared because, while unpinned, the container was docked inside
                    // the auto-hide control.
                    paneControl.Dock = DockStyle.None;
                    // Visibility follows the pane's own state instead of always being shown.
                    paneControl.Visible = pane.IsVisible;
                }

                // The tab area is looked up after reparenting; the pane must still be listed there
                // because the result is used without a null check.
                UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane(pane);

                // now remvove the pane from the tab area
                tabArea.RemoveUnpinnedPane(pane);

            }
            finally
            {
                this.isPinning = false;

				if (stopTabHelper != null)
					stopTabHelper.Restore();
			}
        }
            #endregion PinPane
            #region UnpinPane

        /// <summary>
        /// Softly pins the specified <see cref="DockableControlPane"/> by adding the pane 
        /// to  the <see cref="UnpinnedTabArea"/> objects <see cref="UnpinnedTabArea.UnpinnedPanes"/>
        /// collection and then parenting the pane's container to the <see cref="UltraDockManager"/>.
        /// </summary>
        /// <param name="pane">The pane that is to be unpinned.</param>
        internal void UnpinPane(DockableControlPane pane)
        {
            // if the pane is already unpinned then don't need to do anything
            if (pane.IsUnpinned == true)
                return;            

			// Exceptions should always be localized
			if (pane.DockedState == DockedState.Floating)
				throw new NotSupportedException(Infragistics.Shared.SR.GetString("LE_V2_Exception_45"));

            // Container is read before the pane joins the tab area.
            this.isUnpinning = true;
            Control unpinnedPaneControl = pane.Container;

			MdiTabStopHelper stopTabHelper;
			stopTabHelper = MdiTabStopHelper.PrepareTabStops(this.HostControl as Form);

            // The pane's own flag is saved and restored, so nested unpin calls keep an outer unpin
            // flag.
            bool oldIsUnpinning = pane.IsUnpinning;
            pane.IsUnpinning = true;

			try
			{
				// get the tab area closest to the pane
				UnpinnedTabArea tabArea = this.GetUnpinnedAreaForPane(pane);

				tabArea.AddUnpinnedPane(pane);

                if (unpinnedPaneControl != null)
                {
                    // Much better to hide the control before changing its parent control.
                    unpinnedPaneControl.Visible = false;
                    // Reparented to the auto-hide control because a null parent is avoided for
                    // pane containers (see InternalPaneRemoved).
                    ReparentControl(unpinnedPaneControl, this.AutoHideControl);

                    if (!pane.Closed)
                    {
                        // During a group unpin, only the pane chosen in BeginGroupUnpin is shown
                        // as the flyout. Outside a group unpin, no pane is chosen, so every
                        // unpinned pane is shown.
                        if (unpinnedPaneToDisplay == null || this.unpinnedPaneToDisplay == pane)
                        {
                            this.ShowFlyoutPane(pane, false, false);
                        }
                        else if (this.FlyoutPane != this.unpinnedPaneToDisplay)
                        {
                            // The flyout is hidden only if it shows something other than the
                            // chosen pane.
                            this.HideFlyoutPane(false);
                        }
                    }
                }                
			}
			finally
			{
                pane.IsUnpinning = oldIsUnpinning;

                this.isUnpinning = false;

				if (stopTabHelper != null)
					stopTabHelper.Restore();
            }
        }

            #endregion UnpinPane
            #region BeginGroupUnpin
        internal void BeginGroupUnpin(DockableGroupPane group)
        {
            // Nested or repeated begins are ignored. Only the group that started the unpin can end
            // it, which also resumes the host layout.
            if (this.groupBeingUnpinned != null)
                return;

            // When we unpin a group we want to prevent the manager from doing any set visiblity calls
            // since that will happen in the calls to do the re-parenting of the child pane's containers.
            // So suspend layout during the pinning opearation.
            //
            this.SuspendHostControlLayout();


            this.groupBeingUnpinned = group;

            // We want to activate the last active control pane within the group (note that it could be this pane)
            // since we want to have it become the flyout
            //
            if (group.IsActive)
            {
                // An active group shows the manager's active pane as the flyout.
                this.unpinnedPaneToDisplay = this.ActivePane;
                return;
            }

            // If the group is not active then find the last active pane and try
            // to display it in the flyout window
            //
            DockablePaneBase lastActivePane = group.SelectedTabPane;

            // if the last active pane was a group then keep looking for an active control pane
            //
            while ( lastActivePane is DockableGroupPane)
                lastActivePane = ((DockableGroupPane) lastActivePane).SelectedTabPane;

            // set the pane to be display as the last active control pane
            //
            this.unpinnedPaneToDisplay = lastActivePane as DockableControlPane;            
        }
            #endregion BeginGroupUnpin
            #region EndGroupUnpin

        internal void EndGroupUnpin(DockableGroupPane group)
        {
            // An end call for a group other than the one that began returns early, so the suspend
            // count stays balanced.
            if (this.groupBeingUnpinned != group)
                return;

            // Makes sure the chosen pane is the one selected in its tab area before the state is
            // cleared.
            UnpinnedTabArea area = this.unpinnedPaneToDisplay == null ? null : this.GetUnpinnedAreaForPane(this.unpinnedPaneToDisplay);

            if (area != null)
                area.VerifyPaneIsSelected(this.unpinnedPaneToDisplay);

            this.groupBeingUnpinned = null;
            this.unpinnedPaneToDisplay = null;

            // resume the suspended layout
            this.ResumeHostControlLayout();

        }

            #endregion EndGroupUnpin
            #region BeginGroupPin

        internal void BeginGroupPin(DockableGroupPane group)
        {
            // Only the first group pin is tracked. The layout suspend and the IsInViewEvents
            // suspend are undone together in EndGroupPin.
            if (this.groupBeingPinned != null)
                return;

            // When we pin a group we want to prevent the manager from doing any set visiblity calls
            // since that will happen in the calls to do the re-parenting of the child pane's containers.
            // So suspend layout during the pinning opearation.
            //
            this.SuspendHostControlLayout();


            this.groupBeingPinned = group;

            // Save the flyout pane
            //
            this.pinnedPaneToDisplay = this.FlyoutPane;

            // call the SuspendIsInViewEvents method
            //
            this.SuspendIsInViewEvents();
        }

            #endregion BeginGroupPin
            #region EndGroupPin

        internal void EndGroupPin(DockableGroupPane group)
        {
            // Only the group that began the pin ends it, so stray calls do not resume layout that
            // was never suspended.
            if (this.groupBeingPinned != group)
                return;

            // Activate the flyout pane now if it was pinned
            // 
            if (this.pinnedPaneToDisplay != null &&
                this.pinnedPaneToDisplay.IsVisible == true)
                this.pinnedPaneToDisplay.Activate();

            this.groupBeingPinned = null;
            this.pinnedPaneToDisplay = null;

            // resume the suspended layout
            this.ResumeHostControlLayout();

            // Call the ResumeIsInViewEvent
            //
            this.ResumeIsInViewEvents(true);
        }

            #endregion BeginGroupPin
            #region GetPaneUIElement

		/// <summary>
		/// Gets the PaneUIElement that is associated with the specified pane, or null if no
		/// PaneUIElement is associated with the pane.
		/// </summary>
		/// <param name="pane">A pane that may be associated with a PaneUIElement.</param>
        /// <param name="ignoreControlPaneContainer">
        /// BORDERLESSANDNAKEDWINDOWS: This parameter indicates whether or not we should take into consideration the 
        /// ControlPaneContainer when getting the PaneUIElement of a pane. The ControlPaneContainer allows for the 
        /// borders and nakedness. We need to take the border and naked properties into consideration for layout purposes, so 
        /// we don't want to ignore the ControlPaneContainer when getting the PaneUIElement when invoking layout methods, but
        /// when we just want the PaneUIElement regardless of layout, or when the user clicks on an element, we ignore.        
        /// </param>
		/// <returns>A PaneUIElement, or null if no PaneUIElement is associated with the pane.</returns>
		internal PaneUIElement GetPaneUIElement(DockablePaneBase pane, bool ignoreControlPaneContainer)
		{
			if (pane == null)
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_V2_Exception_46"));

			PaneUIElement paneElement = null;

			// Find the UIElement tree of the control that is associated with the pane
			IUltraControlElement ultraControlElement = null;
            // BORDERLESSANDNAKEDWINDOWS: In the case we're dealing with a control pane, we want to get the PaneUIElement
            // from the ControlPaneContainer (the outermost parent which is a DockableControl type), since this is the 
            // container UI that we modify when dealing with the border and naked properties.
            if (pane is DockableControlPane && !ignoreControlPaneContainer)
                ultraControlElement = pane.ContainingControl;
            else
            {
                DockAreaPane dockAreaPane = pane.DockAreaPane;

                if (dockAreaPane != null)
                    ultraControlElement = dockAreaPane.ContainingControl;
            }

			if (ultraControlElement != null)
			{
                // Don't force the creation of the main element of a dock control
                // that doesn't have one yet.
                // 
                UIElement descendant ;
                // HasControlUIElement is checked so that reading MainUIElement does not create an
                // element where none exists yet.
                if ( ultraControlElement is DockControlBase && ! ((DockControlBase)ultraControlElement).HasControlUIElement )
                    descendant = null;
                else
                    descendant = ultraControlElement.MainUIElement;

				if (descendant != null)
				{
                    paneElement = this.CustomGetDescendant(descendant, typeof(PaneUIElement), pane) as PaneUIElement;
				}
			}

			return paneElement;
		}

        #region CustomGetDescendant

        // Custom traversal that, unlike UIElement.GetDescendant, takes the context
        // into consideration. In this case, the context is the dock pane, so the
        // element returned always belongs to that pane.
        private UIElement CustomGetDescendant(UIElement element, Type type, object context)
        {
            Type t = element.GetType();

            // Subclasses also match. The first match in depth-first, pre-order traversal whose
            // context is the pane wins.
            if (Type.Equals(type, t) || t.IsSubclassOf(type))
            {
                if (element.HasContext(context, false) == true)
                {
                    return element;
                }
            }

            for (int i = 0; i < element.ChildElements.Count; i++)
            {
                UIElement desc = this.CustomGetDescendant(element.ChildElements[i], type, context);
                if (null != desc)
                {
                    return desc;
                }
            }

            return null;
        }
        #endregion //CustomGetDescendant

        #endregion GetPaneUIElement

            #region ResolveSplitterBarAppearance

        internal void ResolveSplitterBarAppearance(ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps, System.Windows.Forms.Orientation orientation, 
            StyleUtils.SplitterRole roleId)
        {
            WindowStyle resolvedWindowStyle = this.WindowStyleResolved;
            // Only one of these flags can be true. Any other style falls through to the
            // SystemColors defaults below.
            bool isOffice2003 = resolvedWindowStyle == WindowStyle.Office2003;
            bool isVS2005 = resolvedWindowStyle == WindowStyle.VisualStudio2005;
            bool isOffice2007 = resolvedWindowStyle == WindowStyle.Office2007;
            bool isVS2008 = resolvedWindowStyle == WindowStyle.VisualStudio2008;

			AppStyling.ResolutionOrderInfo appStylingResolutionOrder;
            AppStyling.UIRole splitterRole = StyleUtils.GetRole(this, roleId, out appStylingResolutionOrder);

			// App styling may take precedence over the control's own SplitterBarAppearance or
			// follow it, depending on the resolution order. Each step only fills properties still
			// requested.
			if (appStylingResolutionOrder.UseStyleBefore)
				splitterRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (appStylingResolutionOrder.UseControlInfo &&
				this.HasSplitterBarAppearance)
				this.SplitterBarAppearance.MergeData(ref appearance, ref requestedProps);

			if (appStylingResolutionOrder.UseStyleAfter)
				splitterRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);
			
            // Fallbacks apply only to properties still unset and requested, and each one clears
            // its flag so later resolvers leave it alone.
            if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor) && 
                ( 0 != (requestedProps & AppearancePropFlags.BackColor ) )  )
            {
                if (isOffice2003)
                    appearance.BackColor = this.MSColors.OutlookNavPaneLabelItemGradientLight;
                else if (isOffice2007)
                    appearance.BackColor = Office2007ColorTable.Colors.TabBorderColor;
                else
                    appearance.BackColor = System.Drawing.SystemColors.Control;

                requestedProps &= ~AppearancePropFlags.BackColor;
            }

			
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor) && 
                ( 0 != (requestedProps & AppearancePropFlags.BorderColor ) )  )
			{
				// Styles other than these four leave BorderColor requested and unset.
				if ( isOffice2003 || isVS2005 )
				{
					appearance.BorderColor = this.MSColors.ToolBorder;
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
				else if ( isOffice2007 || isVS2008 )
				{
					// Derived from the back color resolved above, so both stay in step.
					appearance.BorderColor = DrawUtility.Dark( appearance.BackColor );
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}

			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase) && 
                ( 0 != (requestedProps & AppearancePropFlags.BorderColor3DBase ) )  )
			{
				// The 3D base follows the resolved back color.
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}
        }

        #endregion ResolveSplitterBarAppearance

            #region ResolveUnpinnedTabAreaAppearance

        internal void ResolveUnpinnedTabAreaAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps, UnpinnedTabArea tabArea )
        {
			AppStyling.ResolutionOrderInfo appStylingResolutionOrder;
            AppStyling.UIRole role = StyleUtils.GetRole( tabArea, out appStylingResolutionOrder );

			if (appStylingResolutionOrder.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (appStylingResolutionOrder.UseControlInfo &&
				this.HasUnpinnedTabAreaAppearance)
				this.UnpinnedTabAreaAppearance.MergeData(ref appearance, ref requestedProps);

			if (appStylingResolutionOrder.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

            // This checks the windowStyle field, not WindowStyleResolved as splitter resolution
            // does.
            if (this.windowStyle == WindowStyle.VisualStudio2008)
            {                
                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor  )
                {
                    appearance.BackColor = ((VisualStudioBaseColorTable)VisualStudio2008ColorTable.Colors).DockManagerTabAreaGradientLight;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2  )
                {
                    appearance.BackColor2 = ((VisualStudioBaseColorTable)VisualStudio2008ColorTable.Colors).DockManagerTabAreaGradientDark;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }

                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle  )
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientAlignment) && (requestedProps & AppearancePropFlags.BackGradientAlignment) == AppearancePropFlags.BackGradientAlignment  )
                {
                    appearance.BackGradientAlignment = GradientAlignment.Element;
                    requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
                }
            }

            if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor) && 
                ( 0 != (requestedProps & AppearancePropFlags.BackColor ) )  )
            {
                Color systemControl = System.Drawing.SystemColors.Control;
                // Brightens Control by about 6.3%, capped at full brightness. For example, a
                // brightness of 0.9 becomes about 0.956, and 0.95 is capped at 1.0.
                float tabBrightness = (float)Math.Min(systemControl.GetBrightness() * 1.0627451f, 1f);
                appearance.BackColor = XPItemColor.ColorFromHLS( systemControl.GetHue(), tabBrightness, 
                    systemControl.GetSaturation() );
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase) && 
                ( 0 != (requestedProps & AppearancePropFlags.BorderColor3DBase ) )  )
			{
				// Set after the back color fallback so the 3D base matches the final tab area
				// color.
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

            if (this.windowStyle == WindowStyle.Office2003)
            {
                // The Office 2003 style defaults the gradient style of the tab area
                // if it has not be set by either the current control instance or a style.
                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && 
					(requestedProps & AppearancePropFlags.BackGradientStyle) != 0  )
                {
                    // The requested flag is left set here, unlike the other defaults, so a later
                    // resolver can still supply a gradient style.
                    appearance.BackGradientStyle = GradientStyle.None;
                }                
            }
        }
        #endregion ResolveUnpinnedTabAreaAppearance

		#endregion Private\Internal Methods
    }
}
