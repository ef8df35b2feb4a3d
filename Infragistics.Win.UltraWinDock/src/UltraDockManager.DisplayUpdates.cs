using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;

using System.Windows.Forms;



using System.Runtime.Serialization;



using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinDock
{	
	#region CLASS : UltraDockManager
	
	/// <summary>
	/// Provides a user interface that supports a dockable window architecture.
	/// </summary>
	public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, System.Configuration.IPersistComponentSettings
	{		
		#region ResolveCaptionButtonAppearance

		internal void ResolveCaptionButtonAppearance( 
			ref AppearanceData	appearance, 
			ref AppearancePropFlags	requestedProps,
			DockablePaneBase pane,
			UIElementButtonState state )
		{
			CaptionStyle style = this.CaptionStyleResolved;			
			bool isVC6Style = CaptionStyle.VC6 == style;
			bool isWindowStyle = CaptionStyle.Windows == style;
			bool isVS2008Style = CaptionStyle.VisualStudio2008 == style;

			bool isActive = pane.IsActive;

			// Back Color
			//
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
				&& ( AppearancePropFlags.BackColor ) == ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				if ( isVC6Style || isWindowStyle )
				{
					appearance.BackColor = SystemColors.Control;
				}
				else if ( isVS2008Style )
				{
					switch ( state )
					{
						case UIElementButtonState.HotTracked:
						case UIElementButtonState.ActiveAndHotTracked:
							if ( ! isActive )
								appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionButtonActive;
							else
								appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerActiveCaptionButtonActive;
							break;

						case UIElementButtonState.Pressed :
							appearance.BackColor = VisualStudio2008ColorTable.Colors.DockManagerActiveCaptionButtonPressed;
							break;

						default :
							appearance.BackColor = Color.Transparent;
							break;
					}
				}
                else
                {
                    appearance.BackColor = Color.Transparent;
                }

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// For conflict resolution in controlpaneextentsprovider
			//
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
				&& ( AppearancePropFlags.ForeColor ) == ( requestedProps & AppearancePropFlags.ForeColor ) )
			{
				if ( isVC6Style || isWindowStyle )
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			// For conflict resolution in controlpaneextentsprovider
			//
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase )
				&& ( AppearancePropFlags.BorderColor3DBase ) == ( requestedProps & AppearancePropFlags.BorderColor3DBase ) )
			{
				if ( isVC6Style || isWindowStyle )
				{
					appearance.BorderColor3DBase = appearance.BackColor;					
					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}
			}

			// Border Color
			//
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
				&& ( AppearancePropFlags.BorderColor ) == ( requestedProps & AppearancePropFlags.BorderColor ) )
			{				
				if ( isVS2008Style )
				{
					switch ( state )
					{
						case UIElementButtonState.HotTracked:
						case UIElementButtonState.ActiveAndHotTracked:
                            if (!isActive)
                                appearance.BorderColor = VisualStudio2008ColorTable.Colors.DockManagerCaptionButtonActiveBorder;
                            else
                                appearance.BorderColor = VisualStudio2008ColorTable.Colors.DockManagerActiveCaptionButtonActiveBorder;
							break;

						case UIElementButtonState.Pressed:
							appearance.BorderColor = VisualStudio2008ColorTable.Colors.DockManagerActiveCaptionButtonPressedBorder;
							break;

						default:
							appearance.BorderColor = Color.Transparent;
							break;
					}

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}
		}

		#endregion // ResolveCaptionButtonAppearance

		#region DrawCaptionImageAndText
		// Imitates MFC's image/text drawing
		internal bool DrawCaptionImageAndText( DockablePaneBase pane )
		{
			if ( pane == null )
				return false;

			if ( this.CaptionStyleResolved != CaptionStyle.VC6 )
				return true;

			// if it's a floating dockarea. Draw the container text.
			if ( this.IsFloatingDockAreaCaption( pane ) )
				return true;

			return false;
		}

		/// <summary>
		/// Internal function based on MFC's implementation.  Honestly not pretty!
		/// </summary>
		internal bool IsFloatingDockAreaCaption( DockablePaneBase pane )
		{
			// A floating dock area always draws the container text in its own caption.
			if ( pane is DockAreaPane && pane.DockAreaPane.DockedState == DockedState.Floating )
			{
				return true;
			}

			DockAreaPane dockArea = pane.DockAreaPane;

			if ( dockArea == null )
				return false;

			// we need to check for the docked state
			//
			if ( dockArea.DockedState == DockedState.Docked )
				return false;

			// If the dock area shows its own caption, the pane's caption
			// should not draw the container text.
			//
			if ( dockArea.SettingsResolved.ShowCaption == DefaultableBoolean.True )
				return false;

			// check to see
			// if this is the first visible pane.
			//

			if ( dockArea.FirstVisiblePane == pane )
				return true;

			if ( this.IsFirstVisiblePaneWithCaption( dockArea, pane ) )
				return true;
			// If this pane is not the first pane or the first visible pane within
			// the dock area then we are VC6 and the caption should not be drawn.
			//
			return false;
		}

		private bool IsFirstVisiblePaneWithCaption( DockableGroupPane group, DockablePaneBase pane )
		{
			bool isTabGroup = group.ChildPaneStyle == ChildPaneStyle.TabGroup;

			foreach ( DockablePaneBase childPane in group.Panes )
			{
				// The visibility test is on each child pane; in a tab group
				// only the selected tab is considered.
				if ( childPane.IsVisible && ( ! isTabGroup || childPane == group.SelectedTabPane ) )
				{
					// The first candidate that shows a caption decides the answer: true only when
					// it is the pane asked about.
					if ( childPane.SettingsResolved.ShowCaption == DefaultableBoolean.True )				
						return childPane == pane;

					if ( childPane is DockableGroupPane 
						&& this.IsFirstVisiblePaneWithCaption( (DockableGroupPane)childPane, pane ) )
					{
						return true;
					}
				}
			}
			return false;
		}

		#endregion DrawCaptionImageAndText

		#region GetImageColorMapTable
		// used to mimic MFC
		internal ColorMap[] GetImageColorMapTable( object appearanceImage )
		{
			Color transparentColor = this.ImageTransparentColor;
			// use the imagelist transparency if available
			//
			if ( this.ImageList != null && this.ImageList.TransparentColor != Color.Transparent 
				&& appearanceImage != null && !( appearanceImage is System.Drawing.Image ) )
			{				
				transparentColor = this.ImageList.TransparentColor;
			}


			if ( transparentColor == Color.Transparent 
				|| transparentColor == Color.Empty )
				return null;

			ColorMap cm = new ColorMap();
			cm.NewColor = Color.Transparent;
			cm.OldColor = transparentColor;

			return new System.Drawing.Imaging.ColorMap[] {cm};

		}

		#endregion GetImageColorMapTable

		#region GetOwningTabInfo

		// Helper function to determine what tabinfo is
		// associated with a pane that is docked to an unpinnedtabarea. 
		// This helper function returns the temp tabgroup when it exists.
		//
		internal TabManagerBase GetOwningTabInfo( DockablePaneBase pane )
		{			
			// While pinning or unpinning, a control pane is looked up as if unpinned, so the tab
			// info stays found during the change.
			if ( pane is DockableControlPane && ( pane.IsUnpinned || this.isPinning || this.isUnpinning ) )
			{
				DockAreaPane dockArea = ((DockableControlPane)pane).DockAreaPane;
				if ( dockArea != null && dockArea.DockedState == DockedState.Docked )
				{
					DockableGroupPane group = pane.Parent;
					// A temporary unpinned tab group takes precedence over the master groups held
					// by the four unpinned tab areas.
					if ( group.TemporaryUnpinnedTabInfo != null )
						return group.TemporaryUnpinnedTabInfo;

					// The unpinnedtabarea gets the master tabgroup
					// from the dockmanager.
					for (int i=0; i<4; i++)
					{
						UnpinnedTabArea tabArea = this.tabAreas[i];	
						if ( tabArea != null && tabArea.TabGroups != null )
						{
							TabManagerBase tabInfo = tabArea.TabGroups.TabInfoFromPane( group );
							if ( tabInfo != null && tabInfo.Tabs.Contains( pane ) )
								return tabInfo;
						}
					}
				}
			}			

			// Falls back to the parent's tab info; a pane with no parent gets null.
			if ( pane.Parent != null )
				return pane.Parent.TabInfo;
			else
				return null;
		}

		#endregion GetOwningTabInfo

		#region ToggleMDIChildState

		internal bool ToggleMdiChildState( DockableControlPane pane, bool newState )
		{						
			// Set the isTogglingMdiChildState flag so in InitializeFloatingWindowContainer we
			// can tell that the initialization of the floating window container is because
			// we are toggling mdi child state and take appropriate action accordingly.
			//
			bool orgIsTogglingMdiChildState = this.isTogglingMdiChildState;
			this.isTogglingMdiChildState = true;
			try
			{
				// In-view events stay suspended until the finally block, so the pane's state is
				// checked once after the whole switch.
				this.SuspendIsInViewEvents( );

				if ( newState )
				{
					// Only starts an update batch when none is open, and only ends the one it
					// started, so an outer BeginUpdate is not closed early.
					bool updating = this.IsUpdating;
					if ( ! updating )
						this.BeginUpdate( );

					// A floating pane is docked first before being made an MDI child.
					if ( pane.DockedState == DockedState.Floating )
						pane.Dock( true );

					this.SetupMdiChildPane( pane );

					if ( ! updating )
						this.EndUpdate( );

					return true;
				}

				// The MDI child form is read before reparenting, since the container's parent
				// changes on the next call.
				MdiChildFormBase mdiChildForm = Utilities.GetParent( pane.Container ) as MdiChildFormBase;

				// reparent the container to the floatingwindowcontainer
				this.ReparentControl( pane.Container, pane.Parent.ContainingControl );

				if ( pane.Container != null )
				{
					// Dock is cleared so the container keeps its own bounds under the new parent
					// instead of following the MDI child layout.
					pane.Container.Dock = DockStyle.None;
					pane.Container.Visible = pane.IsVisible;
				}

				if ( mdiChildForm != null )
				{
					// The form is removed from MdiChildForms before it is disposed, so the
					// collection never holds a disposed form.
					this.MdiChildForms.Remove( mdiChildForm );
					mdiChildForm.Dispose( );
				}

				return false;
			}
			finally
			{
				this.isTogglingMdiChildState = orgIsTogglingMdiChildState;

				// Make sure the pane's in-view state is verified.
				// 
				pane.VerifyIsInViewState( );

				// Resumes the in-view events suspended at the start, on every path including
				// exceptions.
				this.ResumeIsInViewEvents( false );
			}
		}

		#endregion // ToggleMDIChildState

		#region UpdateControlPaneVisibility

		internal void UpdateControlPaneVisibility( DockablePaneBase pane )
		{
			// Control panes are handled directly; group panes recurse into every child, so a whole
			// subtree is refreshed.
			if ( pane is DockableControlPane )
			{
				DockableControlPane controlPane = pane as DockableControlPane;

				// We toggle mdi child states when control pane container or its parents 
				// become visible or invisible. So reset the state by calling the SetupMdiChildPane.
				// SetupMdiChildPane will take appropriate course of action if the IsMdiChild
				// property is false.
				// 
				if ( controlPane.IsMdiChild )
				{
					this.SetupMdiChildPane( controlPane );
				}
				else
				{
					controlPane.DirtyUIElement( );
				}
			}
			else if ( pane is DockableGroupPane )
			{
				foreach ( DockablePaneBase contentPane in ((DockableGroupPane)pane).Panes )
					this.UpdateControlPaneVisibility( contentPane );
			}
		}

		#endregion // UpdateControlPaneVisibility

		#region VerifyFillPane

		internal bool IsSplitterBarRequired( DockAreaPane dockArea )
		{
			// The fill pane takes the remaining space and so never gets a splitter bar.
			if ( this.IsFillPane( dockArea ) )
				return false;

			// splitterbars are only drawn for docked panes
			//
			return dockArea.DockedLocation != DockedLocation.Floating;
		}

		internal bool IsFillPane( DockAreaPane dockArea )
		{
			return this.FillPane == dockArea;
		}

		internal void VerifyFillPane( bool reset )
		{
			if ( this.IsDisposing )
				return;

			// With layout style None the dock styles are left alone unless a reset is asked for.
			if ( ! reset && this.LayoutStyle == DockAreaLayoutStyle.None )
				return;

			DockAreaPane newFillPane = this.FillPane;

			bool dirtyAreas = false;
			
			// Walks from the last dock area to the first so the area chosen as fill pane matches
			// FillPane, which also picks the last docked, visible area.
			for ( int i = this.DockAreas.Count - 1; i >= 0; i-- )
			{	
				DockStyle	dockStyle = DockStyle.Fill;

				DockAreaPane dockArea = this.DockAreas[i];

				if ( dockArea.DockedState == DockedState.Floating )
					continue;

				if ( newFillPane == dockArea )
				{
					dockStyle = DockStyle.Fill;
				}
				else
				{
					dockStyle = DockAreaPane.DockedLocationToDockStyle( dockArea.DockedLocation );
				}

				if ( dockArea.Container != null 
					&& ! dockArea.Container.IsDisposed 
					&& ! dockArea.Container.Disposing
					&& dockArea.Container.Dock != dockStyle )
				{
					dirtyAreas = true;

					// Stores the size held before filling so it can be put back when this area
					// stops being the fill pane; skipped while the component is initializing.
					if ( dockStyle == DockStyle.Fill && ! this.InitializingComponent )
						dockArea.UnfilledSize = dockArea.Container.Size;

					dockArea.Container.Dock = dockStyle;

					// When transitioning to Fill, Windows Forms gets behind our backs
					//  and sets the size of the pane to the size of the HostControl.
					//  We can't stop this behavior, unless we actually remove the Dock
					//  code above, so we just restore the size after the fact as a post-process
					if (dockStyle != DockStyle.Fill)
					{
						// The size saved on entering Fill is restored here and then cleared, so a
						// stale size is not reused the next time.
						dockArea.Container.Size = dockArea.UnfilledSize;
						dockArea.ResetUnfilledSize();
					}
				}
			}

			// Pane controls are invalidated once, after all dock styles change, rather than once
			// per area.
			if ( dirtyAreas )
				this.InvalidatePaneControls( true, false, false );
		}

		internal DockAreaPane FillPane
		{
			get
			{
				if ( this.LayoutStyle == DockAreaLayoutStyle.None )
					return null;

				if ( this.DoesHostControlHaveFilledControl )
					return null;

				// The last docked, visible area fills the remaining space; floating or hidden
				// areas never fill, and none fills when the host already has a fill control or the
				// layout style is None.
				for ( int i = this.DockAreas.Count - 1; i >= 0; i-- )
				{
					DockAreaPane dockArea = this.DockAreas[i];
				
					if ( dockArea.DockedState == DockedState.Floating || !dockArea.IsVisible )
						continue;

					return dockArea;
				}

				return null;
			}
		}

		private bool DoesHostControlHaveFilledControl
		{
			get
			{
				if ( this.HostControl == null )
					return false;

				// Windows form can contain more than one mdi client, if you drop
				// ultradockmanager on an mdi form, the dockmanager wraps the client
				// area's of the form into a control
				//
				if ( this.HostControl is System.Windows.Forms.Form && ((System.Windows.Forms.Form)this.HostControl).IsMdiContainer )
					return true;

				// Only controls that are not DockControlBase count, so a dock area already set to
				// Fill does not stop itself from being chosen again.
				foreach( Control control in this.HostControl.Controls )
				{
					// If there is a control with fill then return true
					//
					if ( ! ( control is DockControlBase ) && control.Dock == DockStyle.Fill )
						return true;
				}

				return false;
			}
		}
		#endregion //VerifyFillPane

		#region VerifyPaneControlElements

		internal void VerifyPaneControlElements( Control control )
		{
			this.VerifyPaneControlElements( control, false );
		}

		internal void VerifyPaneControlElements( Control control, bool forceControlElementCreation )
		{
			if ( control is DockControlBase ) 
			{
				// check to see if control has been disposed
				//
				if ( control.IsDisposed )
					return;

				// Don't need to do anything if this control
				// does not have a ui element.
				if ( ! forceControlElementCreation && ! ((DockControlBase)control).HasControlUIElement )
					return;

				// If the control is not Visible don't bother with this stuff
				// since it will cause the UIElement to attach and we might not actually be visible.
				if ( !control.Visible )
					return;

				((DockControlBase)control).MainUIElement.Rect = new Rectangle(Point.Empty, control.ClientSize);

				((DockControlBase)control).MainUIElement.VerifyChildElements( true );

				// Child controls are verified without forcing creation, even when the parent was
				// forced.
				foreach ( Control c in control.Controls )
					this.VerifyPaneControlElements( c );
			}
		}

		#endregion VerifyPaneControlElements

		#region OnFlyoutSizeChanged

		// Added this method in order to get around the SizeChanged event not getting fired.
		internal void OnFlyoutSizeChanged( DockableControlPane pane )
		{
            if ( null == pane || pane != this.FlyoutPane )
                return;

			if ( this.IsInitializing || this.IsLoadingFromStream )
				return;

			if ( this.IsLayoutSuspended || this.IsDisposing )
				return;

			if ( null == this.autoHideControl )
				return;

			this.autoHideControl.ResynchronizeFlyoutSize( );
		}
		
		#endregion // OnFlyoutSizeChanged

		#region SuspendHostControlLayout

		internal void SuspendHostControlLayout( )
		{
			Control hostControl = this.HostControl;
			if ( null != hostControl )
			{
				// The counter mirrors the host's SuspendLayout calls; every call must be matched
				// by ResumeHostControlLayout.
				this.hostControlLayoutCount++;
				hostControl.SuspendLayout( );
			}
		}

		#endregion // SuspendHostControlLayout

		#region ResumeHostControlLayout

		internal void ResumeHostControlLayout( )
		{
			this.ResumeHostControlLayout( DefaultableBoolean.Default );
		}

		internal void ResumeHostControlLayout( bool performLayout )
		{
			this.ResumeHostControlLayout( performLayout ? DefaultableBoolean.True : DefaultableBoolean.False );
		}

		private void ResumeHostControlLayout( DefaultableBoolean performLayout )
		{
			Control hostControl = this.HostControl;
			if ( null != hostControl )
			{
				// The counter is decremented only when a host exists, matching
				// SuspendHostControlLayout.
				this.hostControlLayoutCount--;

				// Default calls the plain ResumeLayout; True or False passes the performLayout
				// choice explicitly.
				if ( DefaultableBoolean.Default == performLayout )
					hostControl.ResumeLayout( );
				else
					hostControl.ResumeLayout( DefaultableBoolean.True == performLayout );
			}
		}

		#endregion // ResumeHostControlLayout

		#region IsHostLayoutSuspended

		internal bool IsHostLayoutSuspended
		{
			get
			{
				return this.hostControlLayoutCount > 0;
			}
		}

		#endregion // IsHostLayoutSuspended

		#region DelayInvalidateOverlayControl

		// InvalidateOverlayControl
		//
		internal void InvalidateOverlayControl( )
		{
			// Only used in the designer, where the selection handles must follow the host.
			if ( !this.IsDesignMode )
				return;

			// Invalidate the selection UI thus causing the designer handles 
			// to be readjusted if the host control has moved or was resized.
			//
			// SelectionUIService is an interface in designer namespace which
			// ultradockmanner cannot access thus we use reflection.
			// 
			System.Type ti = System.Type.GetType( "System.Windows.Forms.Design.ISelectionUIService, System.Design" );
			if ( null == ti )
				return;

			object obj = this.GetService( ti );
			if ( null == obj )
				return;

			try
			{
				System.Reflection.MethodInfo method = ti.GetMethod( "SyncSelection" );
				if ( null != method )
					method.Invoke( obj, new object[] { } );
			}
			catch ( Exception )
			{
			}
		}

		// DelayInvalidateOverlayControl
		//
		internal void DelayInvalidateOverlayControl( )
		{
			// A pending invalidation is not queued twice; the next one can queue only after the
			// first finishes.
			if ( null != this.delayedOverlayInvalidation 
				&& ! this.delayedOverlayInvalidation.IsCompleted )
				return;

			// If the control is being disposed then don't call BeginInvoke.
			if ( null != this.HostControl && this.HostControl.IsHandleCreated
				&& this.IsDesignMode && ! this.HostControl.Disposing && ! this.HostControl.IsDisposed && ! this.IsDisposing )
				this.HostControl.BeginInvoke( new MethodInvoker( this.InvalidateOverlayControl ) );
		}

		#endregion // DelayIVOC

		#region RefreshHostAndOwnedForms

		internal void RefreshHostAndOwnedForms( )
		{
			if ( null != this.HostControl && this.HostControl.IsHandleCreated && !this.HostControl.IsDisposed )
				this.HostControl.Refresh( );

			if ( null != this.hookedHostControlForm && this.hookedHostControlForm.IsHandleCreated && !this.hookedHostControlForm.IsDisposed )
			{
				// Owned forms, such as floating windows, are redrawn with the host.
				foreach ( System.Windows.Forms.Form form in this.hookedHostControlForm.OwnedForms )
				{
					if ( null != form && form.IsHandleCreated && !form.IsDisposed )
						form.Refresh( );
				}
			}
		}

		#endregion // RefreshHostAndOwnedForms

		#region UpdateHostAndOwnedForms

		internal void UpdateHostAndOwnedForms( )
		{
			if ( null != this.HostControl && this.HostControl.IsHandleCreated && !this.HostControl.IsDisposed )
				this.HostControl.Update( );

			if ( null != this.hookedHostControlForm && this.hookedHostControlForm.IsHandleCreated && !this.hookedHostControlForm.IsDisposed )
			{
				foreach ( System.Windows.Forms.Form form in this.hookedHostControlForm.OwnedForms )
				{
					if ( null != form && form.IsHandleCreated && !form.IsDisposed )
						form.Update( );
				}
			}
		}

		#endregion // UpdateHostAndOwnedForms

		#region BeginGroupClose/EndGroupClose/OnPaneClosed/ChangeActivePaneIfHidden

		internal void BeginGroupClose( DockableGroupPane group )
		{
			// Suspends in-view events even when no group or another close is in progress;
			// EndGroupClose always resumes them, so the calls must pair.
			this.SuspendIsInViewEvents( );

			if ( null != this.activeGroupBeingClosed || null == group )
				return;

			// Only an active group is remembered, so focus moves once after the whole group closes
			// and not once per pane.
			if ( group.IsActive )
				this.activeGroupBeingClosed = group;
		}

		internal void EndGroupClose( DockableGroupPane group )
		{
			try
			{
				// The finally block still resumes in-view events when this returns early.
				if ( this.activeGroupBeingClosed != group || null == group )
					return;

				this.activeGroupBeingClosed = null;
			}
			finally
			{
				this.ResumeIsInViewEvents( true );
			}

			// Runs even when another group was recorded; it does nothing unless the active pane is
			// closed.
			this.ChangeActivePaneIfHidden( );
		}

		internal void OnPaneClosed( DockablePaneBase pane )
		{
			// While an active group is closing, focus changes wait for EndGroupClose.
			if ( null != this.activeGroupBeingClosed )
				return;

			this.ChangeActivePaneIfHidden( );
		}

		private void ChangeActivePaneIfHidden( )
		{
			DockableControlPane activePane = this.ActivePane;

			if ( null == activePane )
				return;

			if ( activePane.Closed || activePane.IsAncestorClosed )
			{
				// Check the active pane's parent groups.
				//
				bool activeControlChanged;
				// An unpinned pane has no siblings to take focus, so focus moves to the next
				// control in the host.
				if ( activePane.IsUnpinned )
					activeControlChanged = true;
				else if ( activePane.IsMdiChild )
				{
					activeControlChanged = false;

					MdiChildForm parentForm = Utilities.GetParent( activePane.Container ) as MdiChildForm;
					// The MDI child form loses its active control; the host focus is left
					// unchanged.
					if ( null != parentForm )
						Utilities.SetActiveControl( parentForm, null as DockControlBase );
				}
				else
				{
					activeControlChanged = true;

					DockableGroupPane parentGroup = activePane.Parent;
					DockablePaneBase lastPane = activePane;
					// Climbs the parent groups, trying the next visible sibling and then the
					// previous one at each open level; the first found is activated.
					while ( null != parentGroup )
					{
						if ( ! parentGroup.Closed )
						{
							DockablePaneBase paneToActivate = null;

							DockablePaneBase nextPane = parentGroup.GetNextVisiblePane( lastPane );
							if ( null != nextPane )
								paneToActivate = nextPane;
							else
							{
								DockablePaneBase prevPane = parentGroup.GetPreviousVisiblePane( lastPane );
								if ( null != prevPane )
									paneToActivate = prevPane;
							}

							if ( null != paneToActivate )
							{
								paneToActivate.Activate( );
								activeControlChanged = false;
								break;
							}
						}

						lastPane = parentGroup;
						parentGroup = parentGroup.Parent;
					}
				}

				if ( activeControlChanged )
				{
					if ( null != activePane.Container )
					{
						// Tab stops are prepared around SelectNextControl and restored in finally.
						MdiTabStopHelper mth = MdiTabStopHelper.PrepareTabStops( this.HostControl as Form );
						try
						{
							// Moves forward from the closed pane's container, among tab-stop
							// controls, into nested children, wrapping at the end.
							this.HostControl.SelectNextControl( activePane.Container, true, true, true, true );
						}
						finally
						{
							if ( null != mth )
								mth.Restore( );
						}
					}
					else
					{
						// With no container to start from, the host's active control is cleared.
						Utilities.SetActiveControl( this.HostControl, null as DockControlBase );
					}
				}
			}
		}

		#endregion // BeginGroupClose/EndGroupClose/OnPaneClosed/ChangeActivePaneIfHidden
	
		#region SetControlVisibility

		// SetControlVisibility
		// 
		internal void SetControlVisibility( Control control, bool isVisible )
		{
			MdiTabStopHelper mth = MdiTabStopHelper.PrepareTabStops( this.HostControl as Form );
			try
			{
				if ( isVisible )
				{
					// A floating container takes the dock area's properties before being shown, so
					// it does not appear with old ones.
					FloatingWindowContainer container = Utilities.GetParent( control ) as FloatingWindowContainer;
					if ( null != container )
					{
						container.SynchronizeDockAreaProperties( );
					}
				}

				control.Visible = isVisible;
			}
			finally
			{
				if ( null != mth )
					mth.Restore( );
			}
		}

		#endregion // SetControlVisibility

		#region OnAppStyleChanged

		internal void OnAppStyleChanged( )
		{
			if ( this.IsInitializing )
				return;

			// A style change can change fonts and tab metrics, so tab managers recalculate sizes
			// and repaint, not just repaint.
			Utilities.TabManagerChangeType changeType = Utilities.TabManagerChangeType.AllMetrics
				| Utilities.TabManagerChangeType.Invalidate
				| Utilities.TabManagerChangeType.Font;

			StyleUtils.DirtyCachedPropertyVals( this );
			this.DirtyUnpinnedTabManagers( changeType );
			this.DirtyTabManagers( changeType );
			this.InvalidateUnpinnedTabAreas( true, true );
			this.InvalidateAutoHideControl( true, true );
			this.InvalidatePaneControls( true, false, true );
		}

		#endregion // OnAppStyleChanged

		#region ChangeControlsVisibleState

		protected override void ChangeControlsVisibleState( )
		{
			if ( !this.IsInitialized )
				return;

			this.UpdatePanesCollection( );

			// Dock areas stay hidden when the manager is hidden; otherwise they follow their
			// pane's visibility.
			bool visible = this.Visible;

			bool orgUpdating = this.IsUpdating;
			if ( ! orgUpdating )
				this.BeginUpdate( );

			try
			{
				// Update the tab area sizes so that stale cached sizes are not reused.
				//
				for ( int i = 0; i < 4; i++ )
				{
					// The four tab areas are read without a null check, so they must exist once
					// initialized.
					UnpinnedTabArea tabArea = this.tabAreas[i];
					tabArea.UpdateSize( );
				}

				foreach( WindowDockingArea area in this.WindowDockingAreas )
				{
					if ( visible && null != area.DockAreaPane )
						area.Visible = area.DockAreaPane.IsVisible;
					else
						area.Visible = false;
				}

				this.ResetFloatingWindowVisibility( visible );
			}
			finally
			{
				if ( ! orgUpdating )
					this.EndUpdate( );

				// In-view state is checked after EndUpdate, so it sees the final visibility.
				this.VerifyIsInViewState( );
			}
		}

		#endregion // ChangeControlsVisibleState

		#region ChangeControlsEnabledState

		protected override void ChangeControlsEnabledState( )
		{
			if ( !this.IsInitialized )
				return;

			this.UpdatePanesCollection( );

			bool enabled = this.Enabled;

			bool orgUpdating = this.IsUpdating;
			if ( ! orgUpdating )
				this.BeginUpdate( );

			try
			{
				for ( int i = 0; i < 4; i++ )
				{
					UnpinnedTabArea tabArea = this.tabAreas[i];
					tabArea.Enabled = enabled;
				}

				foreach( WindowDockingArea area in this.WindowDockingAreas )
					area.Enabled = enabled;

				foreach( FloatingWindowContainer container in this.FloatingWindows )
					container.Enabled = enabled;
			}
			finally
			{
				if ( ! orgUpdating )
					this.EndUpdate( );
			}
		}

		#endregion // ChangeControlsEnabledState

		#region DirtyChildElements

		protected override void DirtyChildElements()
		{
			// dirty child elements
			if (!this.IsInitialized)
				return;
			this.InvalidateAutoHideControl( true, false );
			this.InvalidateUnpinnedTabAreas( true, false );
			this.InvalidatePaneControls( true, false, true );
		}

		#endregion //DirtyChildElements

		#region InitializeFloatingWindowContainer

		// Override point for derived classes to initialize a floating window container.
		//
		protected virtual void InitializeFloatingWindowContainer( FloatingWindowContainer floatingWindowContainer )
		{
		}

		#endregion InitializeFloatingWindowContainer
		
		#region InvalidateControl
		protected override void InvalidateControls()
		{
			if (!this.IsInitialized)
				return;
			this.InvalidateUnpinnedTabAreas( false, false );
			this.InvalidatePaneControls( false, false, true );
		}
		#endregion //InvalidateControl

		#region OnSubObjectPropChanged
        /// <summary>
        /// PropChangeEventHandler method.
        /// </summary>
        /// <param name="propChangeInfo">Pro information</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Only the first PropId is checked, so removals are caught even if later items in the
			// chain are other changes.
			if ( !this.IsInitializing )
			{// Just to make sure ControlPaneRemoved is getting called, 
				// we check only the first prop in the PropChangeInfo.
                switch ( propChangeInfo.PropId as PropertyIds? )
				{
					case PropertyIds.ControlPaneRemoved:
					case PropertyIds.ControlPaneClear:
						// Dock areas left without control panes are removed after a pane is
						// removed or the collection is cleared.
						this.RemoveUnreferencedDockAreas();
						break;
				}
			}

			// Pinned, ShowCaption and Size tests look at the innermost trigger of the change
			// chain, so a nested change still matches; the "is PropertyIds" test keeps the cast
			// from throwing on other id types.
			if ( propChangeInfo.FindTrigger( null ).PropId is PropertyIds
                && (PropertyIds)propChangeInfo.FindTrigger( null ).PropId == PropertyIds.Pinned )
			{
				this.InvalidateUnpinnedTabAreas( true, true );				
			}

			// check for show caption changes
			//
			if ( propChangeInfo.FindTrigger( null ).PropId is PropertyIds
				&& ! this.IsLayoutSuspended
                && (PropertyIds)propChangeInfo.FindTrigger( null ).PropId == PropertyIds.ShowCaption )
			{
				// update the panes
				this.DirtyChildElements();
				
				// get each dockarea's owning dockpane
				foreach ( DockAreaPane dockArea in this.DockAreas )
				{
					if ( dockArea.Container != null && !dockArea.Container.IsDisposed )
						this.VerifyPaneControlElements( dockArea.Container );
				}
			}

			// Size changes at design time need no further processing.
			//
			if ( this.IsDesignMode && propChangeInfo.FindTrigger( null ).PropId is PropertyIds
                && (PropertyIds)propChangeInfo.FindTrigger( null ).PropId == PropertyIds.Size )
			{
				// Design-time size changes skip the rest, including the change notification for
				// the source.
				return;
			}

			if ( this.HasSplitterBarAppearance && propChangeInfo.Source == this.splitterBarAppearanceHolder.RootAppearance )
			{
				this.InvalidateAutoHideControl( true, false );

				this.InvalidatePaneControls( false, false, false );

				this.NotifyPropChange( PropertyIds.SplitterBarAppearance, propChangeInfo );
			}
			else if ( this.HasUnpinnedTabAreaAppearance && propChangeInfo.Source == this.unpinnedTabAreaAppearanceHolder.RootAppearance )
			{
				this.InvalidateUnpinnedTabAreas( true, false );
				this.NotifyPropChange( PropertyIds.UnpinnedTabAreaAppearance, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.controlPanes )
			{				
				// Increment the sorted panes version on regular propchanges and not initialize stream
				// related prop changes.
				//
				if ( null == propChangeInfo.Trigger )
					this.IncrementPanesCollectionVersion( );

				this.NotifyPropChange( PropertyIds.ControlPanes, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.appearances )
				this.NotifyPropChange( PropertyIds.Appearances, propChangeInfo );
			else if ( propChangeInfo.Source == this.dockAreas )
			{
				// Increment the sorted panes version.
				//
				this.IncrementPanesCollectionVersion( );

				this.NotifyPropChange( PropertyIds.DockAreas, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.defaultGroupSettings )
			{
				this.InvalidatePaneControls( true, false, true );
				this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.DefaultGroupSettings, propChangeInfo ) );
				StyleUtils.DirtyCachedPropertyVals( this );

				// Reset the layout of all the dockarea panes
				//
				foreach( DockAreaPane c in this.DockAreas )
					c.ResumeLayout();
					
				this.NotifyPropChange( PropertyIds.DefaultGroupSettings, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.defaultPaneSettings )
			{
				this.InvalidateUnpinnedTabAreas( true, true );
				this.InvalidatePaneControls( true, false, true );
				this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.DefaultPaneSettings, propChangeInfo ) );
				StyleUtils.DirtyCachedPropertyVals( this );

				// Reset the layout of all the dockarea panes
				//
				foreach( DockAreaPane c in this.DockAreas )
					c.ResumeLayout();
				
				this.NotifyPropChange( PropertyIds.DefaultPaneSettings, propChangeInfo );
			}
            else if (propChangeInfo.Source == this.navigatorSettings)
            {
                this.NotifyPropChange(PropertyIds.NavigatorSettings, propChangeInfo);
            }
            
		}

		#endregion OnSubObjectPropChanged

		#region SyncFloatingPaneVisibilityWithFormActive

		internal void SyncFloatingPaneVisibilityWithFormActive( )
		{
			// Does nothing at design time or when floating panes are meant to stay visible.
			if ( !this.HideFloatingPanesWhenDeactivated || this.DesignMode )
				return;

			Form form = null;
			if ( null != this.HostControl )
				form = Utilities.FindForm( this.HostControl );

			// The form's owned forms are taken into account as well.
			//
			bool formOrOwnedIsActive = Infragistics.Win.Utilities.IsFormOrOwnedFormActive( form, this.floatingWindows );
			this.ResetFloatingWindowVisibility( formOrOwnedIsActive );
		}
		#endregion	// SyncFloatingPaneVisibilityWithFormActive
	}

	#endregion //UltraDockManager
}
