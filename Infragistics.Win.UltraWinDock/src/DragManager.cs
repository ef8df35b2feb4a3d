#region Infragistics Source Cleanup Region

#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;

#endregion // Using directives

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Win.UltraWinDock
{
    // the DragManager as a class handles the mouse events for docking, floating, and pane moving.
    #region DragManager
    
	internal class DragManager
    {
        private DragState dragState = DragState.None;
        private Color                   dragColor = SystemColors.Highlight;
        private DragWindowStyle         dragStyle;
        private DockablePaneBase        sourcePane;
        private DockablePaneBase        dragPane;
        private Form                    dragForm;
        private DockControlBase         dragPaneControl;
        private bool                    controlKeyDown;
        private Rectangle               lastRect = Rectangle.Empty;
        private bool                    lastRectWasTab;
        private Location                lastRectTabLocation;
        private decimal                 offsetX;
        private decimal                 offsetY;
        private double                  dragOpacity = .5;
        private Point                   initialMousePosition = Point.Empty;
        private DropLocation            dropLocation;
        private DockableControlPane     previousActivePane;
        private DockingIndicatorManager dockingIndicatorManager;
        private bool                    ignoreLostFocus;

        // Events raised when dropping
		//
		internal event CancelEventHandler   Dropping;
		internal event EventHandler Dropped;

        internal DragManager()
        {
        }

        #region Properties

            #region Public

                #region IsDragging

                internal bool IsDragging
                {
                    get
                    {
                        return DragState.Dragging == this.dragState;
                    }
                }

                #endregion // IsDragging

                #region IsDragPending

                internal bool IsDragPending
                {
                    get
                    {
                        return DragState.Pending == this.dragState;
                    }
                }

                #endregion // IsDragPending

				#region IsFloatingDragFormVisible

				private bool IsFloatingDragFormVisible
				{
					get
					{
						DockAreaPane floatingPane = this.dragPane as DockAreaPane;

						// True only when the dragged floating form is shown opaque, which means it
						// has not been made translucent yet. This assumes GetFloatingDockAreaForm
						// returns a form for a floating pane.
						return null != floatingPane
							&& DockedState.Floating == floatingPane.DockedState
							&& ! ( ( Form )this.GetFloatingDockAreaForm( floatingPane ) ).AllowTransparency;
					}
				}

				#endregion // IsFloatingDragFormVisible
			
				#region CanDragLayeredWindow

				private bool CanDragLayeredWindow
				{
					get
					{
						try
						{
							SecurityPermission requiredPermission = new SecurityPermission( 
								SecurityPermissionFlag.UnmanagedCode );

							Utilities.VerifyPermission( requiredPermission );

							return true;
						}
						catch
						{
							// Ignore any SecurityExceptions or any other exceptions
						}

						return false;
					}
				}

				#endregion // CanDragLayeredWindow
            
                #region SourcePane
                
                internal DockablePaneBase SourcePane
                {
                    get
                    {
                        return this.sourcePane;
                    }
                }

                #endregion SourcePane

                #region DragPane
                
                internal DockablePaneBase DragPane
                {
                    get
                    {
                        return this.dragPane;
                    }
                }

                #endregion DragPane

            #endregion Public

            #region Private

                #region DragForm
                
                private Form DragForm
                {
                    get
                    {
						// The form is recreated when it is missing or being disposed. Its handle
						// is forced so the form can be shown without activation right away.
						if ( null == this.dragForm || this.dragForm.Disposing )
						{
							this.dragForm = new OutlineForm( );
							this.dragForm.StartPosition = FormStartPosition.Manual;
							this.dragForm.FormBorderStyle = FormBorderStyle.None;
							this.dragForm.ShowInTaskbar = false;
							this.InitializeDragForm( );

							( this.dragForm as OutlineForm ).ForceHandleCreation( );
						}

						return this.dragForm;
                    }
                }

                #endregion DragForm

                #region IsControlKeyDown
                
                protected bool IsControlKeyDown
                {
                    get
                    {
                        return this.controlKeyDown;
                    }
                }

                #endregion IsControlKeyDown

                #region DragPaneControl
                
                internal DockControlBase DragPaneControl
                {
                    get
                    {
                        return this.dragPaneControl;
                    }
                }

                #endregion DragPaneControl

                #region Manager

                private UltraDockManager Manager
                {
                    get
                    {
                        if (this.SourcePane != null)
                            return this.SourcePane.Manager;

                        return null;
                    }
                }

                #endregion // Manager

                #region PreviousActivePane

                internal DockableControlPane PreviousActivePane
                {
                    get
                    {
                        return this.previousActivePane;
                    }
                }

                #endregion // PreviousActivePane

                #region DockingIndicatorManager

                internal DockingIndicatorManager DockingIndicatorManager
                {
                    get
                    {
                        if (this.dockingIndicatorManager == null)
                            this.dockingIndicatorManager = new DockingIndicatorManager(this.Manager, this);
                        return this.dockingIndicatorManager;
                    }
                }

                #endregion // DockingIndicatorManager

                #region UseLayeredWindows

                internal bool UseLayeredWindows
                {
                    get
                    {
                        return this.dragStyle == DragWindowStyle.LayeredWindow ||
                            this.dragStyle == DragWindowStyle.LayeredWindowWithIndicators;
                    }
                }

                #endregion // UseLayeredWindows

				// Indicates whether the drag repositions the floating form, which is the
				// case when a layered window with indicators is used for the drag outline.
				//
				#region DragRepositionsFloatingForm

				private bool DragRepositionsFloatingForm
				{
                    get
                    {
						return DragWindowStyle.LayeredWindowWithIndicators == this.dragStyle;
					}
				}

				#endregion // DragRepositionsFloatingForm

				#region CanHideFloatingFormDuringDrag

				internal bool CanHideFloatingFormDuringDrag
				{
					get
					{
						return this.DragRepositionsFloatingForm;
					}
				}

				#endregion // CanHideFloatingFormDuringDrag
			
            #endregion Private

        #endregion Properties

        #region Methods

            #region Public

                #region ChangeFloatingDragPaneVisible
				private void ChangeFloatingDragPaneVisible( bool visible )
				{
					DockAreaPane floatingPane = this.dragPane as DockAreaPane;

					if ( null != floatingPane &&
						DockedState.Floating == floatingPane.DockedState )
					{
						// Changing AllowTransparency recreates the window and fires focus and
						// capture changes, so LostFocus is ignored meanwhile.
						bool oldIgnoreLostFocus = this.ignoreLostFocus;
						this.ignoreLostFocus = true;

						try
						{
							Form hostForm = this.GetFloatingDockAreaForm( floatingPane );

							if ( visible )
							{
								hostForm.Opacity = 1;
								hostForm.AllowTransparency = false;
							}
							else
							{
								hostForm.AllowTransparency = true;
								// When hidden, the floating form stays on screen but becomes
								// translucent at the manager's drag opacity, instead of being
								// removed.
								hostForm.Opacity = this.Manager.DragWindowOpacity;
							}

							// When we change the form transparency, MouseCaptureChanged gets called
							// so we need to capture the mouse again.
							//
							( ( IUltraControlElement )this.DragPaneControl ).MainUIElement.CaptureMouseForElement( ( ( IUltraControlElement )this.DragPaneControl ).MainUIElement );
						}
						finally
						{
							this.ignoreLostFocus = oldIgnoreLostFocus;
						}
					}
				}
                #endregion ChangeFloatingDragPaneVisible

				#region GetFloatingDockAreaForm
				internal Form GetFloatingDockAreaForm( DockAreaPane dockArea )
				{
					return null != dockArea 
						&& DockedState.Floating == dockArea.DockedState ? 
						Utilities.FindForm( dockArea.Container ) : null;
				}
				#endregion GetFloatingDockAreaForm

				#region InitializeDragForm
				
				private void InitializeDragForm( )
				{
					Form form = this.dragForm;
					if ( null == form ) return;

					try
					{
						// Opacity is only set below 1, so a fully opaque setting leaves the form
						// non-layered.
						if ( this.dragOpacity < 1 )
							form.Opacity = this.dragOpacity;

						form.BackColor = this.dragColor;
					}
						// Setting Color.Transparent as the back color doesn't work so the
						// exception is suppressed.
						//
					catch { }
				}

				#endregion InitializeDragForm
			
				#region DisposeDragForm
				
				private void DisposeDragForm( )
				{
					if ( null == this.dragForm ) return;

					this.dragForm.Dispose();
					this.dragForm = null;
				}

				#endregion DisposeDragForm

                #region PaneFromElement
                
                private DockablePaneBase PaneFromElement( UIElement element )
                {
                    if( element == null )
                        return null;
                    
                    return element.GetContext( typeof(DockablePaneBase), true ) as DockablePaneBase;
                }

                #endregion PaneFromElement

                #region ShowForm
                
                private void ShowForm( Rectangle rect )
                {
                    this.ShowForm(rect, true);
                }
                
                private void ShowForm( Rectangle rect, bool topmost )
                {
                    // The method does nothing before the drag form is created or when it is
                    // already shown at the same bounds, which keeps the indicators from being
                    // re-shown on every mouse move.
                    if( dragForm == null || (dragForm.Visible && dragForm.Bounds == rect) )
                        return;

                    this.ShowForm(rect, topmost, this.dragForm);

                    // since we are showing the form then redraw the docking indicators
                    // that may be being displayed. we have to do this because we get dragging
                    // flickering when showing the dragging outline window.
                    //
                    if( this.Manager != null && this.Manager.ShowDockingIndicators )
                        this.DockingIndicatorManager.ReshowDockingIndicators();
                }

                internal void ShowForm( Point pt, bool topmost, Form form )
				{
                    this.ShowForm(new Rectangle(pt, form.Size), topmost, form);
				} // ShowForm()

				internal void ShowForm( Rectangle rect, bool topmost, Form form )
				{
                    
					// Showing the window can steal focus or capture. ignoreLostFocus stops
					// LostFocus from cancelling the drag meanwhile, and the earlier value is
					// restored so nested calls behave correctly.
					bool oldIgnoreLostFocus = this.ignoreLostFocus;
					this.ignoreLostFocus = true;

					try
					{
                        // After showing the form, focus the drag pane control and
                        // make sure it still captures the mouse.
                        // 
                        NativeWindowMethods.ShowNoActivate(form, rect, topmost);

                        if ( null != this.dragPaneControl && ! this.dragPaneControl.Focused )
                            Utilities.FocusControl( this.dragPaneControl );

                        // Capture is taken back through StartDrag if showing the window released
                        // it.
                        if ( null != this.dragPaneControl && ! this.dragPaneControl.Capture )
                            this.dragPaneControl.StartDrag( );
					}
					finally
					{
						this.ignoreLostFocus = oldIgnoreLostFocus;
					}
				} // ShowForm()


                #endregion ShowForm

				#region ShowDragOutline

                private void ShowDragOutline( Rectangle rect, bool tab, Location tabLocation, bool clear )
				{
					
					if ( this.UseLayeredWindows )
					{
						Form form = this.DragForm;

                        if ( ! clear )
						    this.ShowForm( rect );
                        else
                            form.Hide();

                        if ( ! clear )
						{
                            if ( tab )
                            {
                                // Set a tab region.
                                //
                                bool redraw = rect != this.lastRect
								    || ! this.lastRectWasTab || tabLocation != this.lastRectTabLocation;

                                if ( redraw )
                                {
                                    Region region = NativeWindowMethods.GetTabRegion( rect, tabLocation );

                                    Region oldRegion = form.Region;
                                    try
                                    {
                                        form.Region = region;
                                    }
                                    catch ( System.Security.SecurityException )
                                    {
                                        // Ignore the security exception. The code is probably being called from
                                        // a semi-trust scenario and therefore a demand for full trust will be
                                        // done which we don't want.
                                        //
                                    }

                                    if ( null != oldRegion )
                                        oldRegion.Dispose( );
                                }
                            }
                            else if ( null != form.Region )
                            {
                                try
                                {
                                    form.Region = null;
                                }
                                catch ( System.Security.SecurityException )
                                {
                                    // Ignore the security exception. The code is probably being called from
                                    // a semi-trust scenario and therefore a demand for full trust will be
                                    // done which we don't want.
                                    //
                                }
                            }
						}
					}
					else
					{
						// Nothing is redrawn when the outline has not changed. An XOR frame drawn
						// twice in the same place would erase itself.
						if ( ! clear && rect == this.lastRect
							&& tab == this.lastRectWasTab && tabLocation == this.lastRectTabLocation )
						{
							return;
						}

						// Clear it
						
						if ( clear )
						{
							// A reversible frame is erased by drawing it again with the same
							// shape, so the clear uses the last tab or rectangle state.
							if ( !this.lastRect.IsEmpty )
							{
								if ( this.lastRectWasTab )
									NativeWindowMethods.DrawTabRectFrame( lastRect, lastRectTabLocation );
								else
									NativeWindowMethods.DrawReversibleFrame( this.lastRect );
							}
						}
						else // Draw it
						{
							// Always clear last rect
							//
							if ( this.lastRectWasTab )
								NativeWindowMethods.DrawTabRectFrame( lastRect, lastRectTabLocation );
							else if ( tab && ! this.lastRect.IsEmpty )
								NativeWindowMethods.DrawReversibleFrame( this.lastRect );

							if ( tab )
							{
								NativeWindowMethods.DrawTabRectFrame( rect, tabLocation );
							}
							else if( clear || this.lastRectWasTab || this.lastRect.IsEmpty )
							{
								NativeWindowMethods.DrawReversibleFrame( rect );
							}
							else
							{
								// The two-rectangle overload moves a plain frame from the old spot
								// to the new one in a single step.
								NativeWindowMethods.DrawReversibleFrame( rect, this.lastRect );
							}
						}
					}

					// Record current as last
					//
					if ( clear )
					{
						this.lastRect = Rectangle.Empty;
						this.lastRectWasTab = false;
                        this.lastRectTabLocation = Location.Default;
					}
					else
					{
						this.lastRect = rect;
						this.lastRectWasTab = tab;
						this.lastRectTabLocation = tabLocation;
					}
				} // ShowDragOutline()

				#endregion ShowDragOutline

                #region InitiateDrag
                
                private bool InitiateDrag()
                {
                    // last chance to end the drag operation
                    UltraDockManager manager = this.Manager;
                    if (manager == null)
                        return false;
                    
                    // fire the before dock change event
                    CancelablePaneEventArgs args = new CancelablePaneEventArgs(this.dragPane);
                    manager.FireEvent(DockManagerEventIds.BeforeDockChangeStart, args);

                    // it was cancelled so abort
                    if (args.Cancel)
                        return false;

                    // The BeforeDockChangeStart handler can cancel the drag through reentrancy,
                    // for example by losing focus, so the state is checked again after the event
                    // fires.
                    if (this.dragState == DragState.None)
                        return false;

                    // open the capture state
                    if (this.DragPaneControl.StartDrag())
                        dragState = DragState.Dragging;
                    else
                    {
                        this.CancelDrag();
                        return false;
                    }

                    // store the settings
                    dragStyle = manager.DragWindowStyleResolved;
                    dragColor = manager.DragWindowColor;
                    dragOpacity = manager.DragWindowOpacity;

                    // if we are using layered windows then lets verify if they are supported on the system.
                    // if not we'll go back to an outline form
                    if (UseLayeredWindows)
                    {
						// Verify the ability to drag layered windows
						//
						if ( ! this.CanDragLayeredWindow )
						{
							if ( manager.ShowDockingIndicators )
								this.dragStyle = DragWindowStyle.OutlineWithIndicators;
							else
								this.dragStyle = DragWindowStyle.Outline;
						}
						else
						{
							this.InitializeDragForm( );
						}
                    }
                    
                    // The drop location keeps the relative offsets so it can position the outline
                    // under the mouse at the same relative point.
                    this.dropLocation = new DropLocation(this.DragPane, this.offsetX, this.offsetY);

                    // before initiating the drag operation, make sure any graphics from the pane are refreshed
                    //
                    this.DragPaneControl.Update();

                    // start looking for the drop point
                    this.UpdateDropPoint();

                    return true;
                }

                #endregion InitiateDrag

                #region TransferDragToFloatingPane

                /// <summary>
                /// Transfers the drag to a floating pane (as opposed to having the pane initially floating).  This
                /// method is only called in the situation where the pane is being re-arranged on the floating DockArea pane
                /// </summary>
                /// <param name="initialBounds">Specifies the initial bounds to float the pane at.</param>
                /// <returns>The floating pane relative to the DockablePane being dragged.</returns>
                internal DockAreaPane TransferDragToFloatingPane(Rectangle initialBounds)
                {
                    // Get the first visible control pane in the drag pane
                    //
                    DockableControlPane controlPane = dragPane as DockableControlPane;
                    if (controlPane == null)
                        controlPane = FindFirstVisibleControlPane(dragPane as DockableGroupPane);

                    // Floating the pane destroys and recreates its container, which would fire
                    // LostFocus and cancel the drag, so LostFocus is ignored until the transfer
                    // finishes.
                    bool oldIgnoreLostFocus = this.ignoreLostFocus;
                    this.ignoreLostFocus = true;

			        bool isUpdating = this.Manager.IsUpdating;
                    DockControlBase sourceControl = controlPane.DockAreaPane.Container;

                    try
                    {
                        // The drag is ended on the old control before the pane moves to a new
                        // floating container. After the move, drag and capture are restarted on
                        // the new container and the drop location is pointed at the new dock area.
                        this.dragPaneControl.EndDrag();
				        if (!isUpdating)
					        this.Manager.BeginUpdate();
				        this.Manager.SuspendLayout();
                        this.Manager.FloatPane(
                            this.dragPane, false, initialBounds);
                        // The dock area pane is read after FloatPane, so it is the new floating
                        // area rather than the one the pane came from.
                        DockAreaPane newDragPane = controlPane.DockAreaPane;

                        this.dragPane = newDragPane;
                        this.sourcePane = newDragPane;
                        this.dragPaneControl = newDragPane.Container;
                        this.dragPaneControl.PotentialStartDrag(this);
                        this.dragPaneControl.StartDrag();
                        this.dropLocation.ResetDragPane(this.dragPane);

                        // At design time the designer is told that the drag now belongs to the new
                        // control.
                        if (this.Manager.IsDesignMode && this.Manager.Site != null)
                        {
                            IDesignerHost host = this.Manager.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                            Design.IDockableControlDesignerBase designer = 
                                host == null ? null : host.GetDesigner(this.dragPaneControl) as Design.IDockableControlDesignerBase;

                            if (designer != null)
                                designer.StartDrag();
                        }

				        return newDragPane;
                    }
                    finally
                    {
				        this.Manager.ResumeLayout();
				        if (!isUpdating)
				            this.Manager.EndUpdate();
                        this.ignoreLostFocus = oldIgnoreLostFocus;
                    }

                } // TransferDragToFloatingPane(Rectangle initialBounds)

                #endregion //TransferDragToFloatingPane

                #region FindFirstVisibleControlPane

                private DockableControlPane FindFirstVisibleControlPane( DockableGroupPane group )
                {
                    foreach( DockablePaneBase pane in group.Panes )
                    {
                        if( pane is DockableControlPane && pane.IsVisible )
                            return pane as DockableControlPane;

                        if( pane is DockableGroupPane && pane.IsVisible )
                            return FindFirstVisibleControlPane(pane as DockableGroupPane);
                    }

                    return null;
                }

                #endregion // FindFirstVisibleControlPane

                #region UpdateDragOutline
                
                internal void UpdateDragOutline()
                {
                    if(! this.UseLayeredWindows)
                        this.ShowDragOutline(lastRect, lastRectWasTab, lastRectTabLocation, true);
                }

                #endregion UpdateDragOutline

                #region UpdateDropPoint
                
                private void UpdateDropPoint()
                {
                    DropLocation drop = this.dropLocation;

                    // make sure we have some drop points
                    if (drop == null || !drop.HitTest())
                        return;

                    // we are finished already so don't bother updating
                    if (!this.IsDragging)
                        return;

                    if (drop.IsValidDropLocation)
                    {
                        Rectangle rect = drop.DisplayRect;
                        Location tabLocation = drop.TabLocation;
                        bool showAsTabs = tabLocation != Location.Default;

						// Reposition the floating form so the drop location
						// is directly under the mouse.
						//
						if ( this.DragRepositionsFloatingForm )
						{
							DockAreaPane draggedArea = this.dragPane as DockAreaPane;
							
							// A floating drop that only moves the window moves the real floating
							// form under the mouse, instead of an outline. NewGroup and
							// NewDockArea drops still use an outline.
							if ( DockedLocation.Floating == drop.DropDockLocation 
								&& DockChangeType.NewGroup != drop.ChangeType
								&& DockChangeType.NewDockArea != drop.ChangeType )
							{
								this.ShowDragOutline( Rectangle.Empty, false, Location.Default, true );

								// A docked pane is first turned into a floating pane at the drop
								// rectangle. From then on, the drag moves that form.
								if ( null == draggedArea
									|| DockedState.Floating != draggedArea.DockedState )
								{
									draggedArea = this.TransferDragToFloatingPane( rect );
								}
								else if ( DockChangeType.FloatingWindowReposition == drop.ChangeType )
								{
									Form floatingForm = this.GetFloatingDockAreaForm( draggedArea );
									floatingForm.Location = rect.Location;
								}

								this.Manager.UpdateHostAndOwnedForms( );

								if ( this.CanHideFloatingFormDuringDrag )
									this.ChangeFloatingDragPaneVisible( true );
							}
							else
							{
								// Hide the dragged form if it is a floating form. Use ChangeFloatingDragPaneVisible.
								//
								if ( this.CanHideFloatingFormDuringDrag 
									&& null != draggedArea
									&& DockedState.Floating == draggedArea.DockedState
									&& this.IsFloatingDragFormVisible )
								{
									// Need to clear the outline before hiding the floating drag form because
									// ChangeFloatingDragPaneVisible call Focus on the floating drag form and
									// that will take out the indicators.
									//
									if ( ! this.UseLayeredWindows )
										this.ShowDragOutline( Rectangle.Empty, false, Location.Default, true );

									this.ChangeFloatingDragPaneVisible( false );

									// Again, don't know why we need to call this, but bad things seem to 
									// happen without this.
									//
									this.Manager.UpdateHostAndOwnedForms( );
								}

								this.ShowDragOutline(rect, showAsTabs, tabLocation, false);
							}
						}
						else
						{
							this.ShowDragOutline(rect, showAsTabs, tabLocation, false);

						}
                        // The cursor is changed only when it differs, because every change makes
                        // extra mouse moves through ResetCursorPosition.
                        if (Cursor.Current != Cursors.Default)
                        {
                            Cursor.Current = Cursors.Default;

                            // we called SetCursorPos which is intended to just reposition the cursor
                            // but it should generate a pair of WM_MOUSEMOVEs one set to the passed
                            // in position and the other back. However, without the cursor being pushed,
                            // we would get 2 mouse moves (one to the location and one to the location
                            // we are currently at). The 2nd one just being natural. when we make the 
                            // cursor update we get 3 mouse moves.
                            //
                            UltraDockManager.ResetCursorPosition();
                        }
                    }
                    else
                    {
                        this.ShowDragOutline(Rectangle.Empty, false, Location.Default, true);

						// Over an invalid spot, the floating form is made opaque again so the user
						// can see it while no outline is shown.
						if ( this.DragRepositionsFloatingForm && this.CanHideFloatingFormDuringDrag )
						    this.ChangeFloatingDragPaneVisible( true );

                        if (Cursor.Current != Cursors.No)
                        {
                            Cursor.Current = Cursors.No;

                            // we called SetCursorPos which is intended to just reposition the cursor
                            // but it should generate a pair of WM_MOUSEMOVEs one set to the passed
                            // in position and the other back. However, without the cursor being pushed,
                            // we would get 2 mouse moves (one to the location and one to the location
                            // we are currently at). The 2nd one just being natural. when we make the 
                            // cursor update we get 3 mouse moves.
                            //
                            UltraDockManager.ResetCursorPosition();
                        }
                    }
                }

                #endregion UpdateDropPoint

                #region InitializeControlKeyState
                
                private void InitializeControlKeyState()
                {
                    this.controlKeyDown = (Control.ModifierKeys & Keys.Control) != 0;
                }
                
                #endregion InitializeControlKeyState

                #region ProcessMouseDown
                
                internal bool ProcessMouseDown( UIElement element, MouseEventArgs e )
                {
                    // only left-button-down operations are valid
                    if( (e.Button & MouseButtons.Left) != MouseButtons.Left )
                        return false;

					// If a drag is pending or we are already dragging, end the drag.
					// 
					if ( this.IsDragPending || this.IsDragging )
						this.CancelDrag( false );

                    // don't start a drag in response to a double-click
                    if ( e.Clicks > 1 )
                        return false;

                    DockablePaneBase pane = this.PaneFromElement( element );

                    // unpinned panes can't be dragged
                    if (pane == null || pane.IsUnpinned)
                        return false;

                    // make sure the pane allows dragging
                    if ( pane.SettingsResolved.AllowDragging != DefaultableBoolean.True )
                        return false;
					
					DockControlBase control = null;
                    // At design time the control is taken from the element that was hit. At run
                    // time it is the pane's containing control.
                    if (pane.Manager.IsDesignMode)
                        control = element.Control as DockControlBase;
                    else
                        control = pane.ContainingControl;

                    // The state is set to Pending before PotentialStartDrag is called and cleared
                    // right after, so the control sees a pending drag while it decides. If either
                    // check below fails, the state stays Pending with no drag pane or control
                    // recorded.
                    this.dragState = DragState.Pending;

					// The active pane is recorded as soon as the mouse goes down.
					//
					this.previousActivePane = pane.Manager.ActivePane;

                    if ( null == control || control.IsDisposed )
                        return false;
					
                    if ( ! control.PotentialStartDrag( this, true ) )
                        return false;
                    
                    // The state is cleared here and set back to Pending only after the drag pane,
                    // control, mouse position and offsets have all been recorded.
                    this.dragState = DragState.None;

                    this.InitializeControlKeyState();
                    this.dragPane = this.GetDragPane( pane, element );

                    // At design time the screen position is read directly. At run time the event
                    // point is turned from control to screen coordinates.
                    this.initialMousePosition = pane.Manager.IsDesignMode 
                        ? Control.MousePosition 
                        : element.Control.PointToScreen(new Point(e.X, e.Y));
                    this.dragPaneControl = control;
                    this.sourcePane = pane;

                    // calculate our offsets
                    UIElement innerElement = element.GetAncestor( typeof( PaneUIElement ) );
                    Rectangle bounds = innerElement.Control.RectangleToScreen(innerElement.Rect);

                    // The offset is stored as a fraction of the pane size, not in pixels, so the
                    // drop location can place a resized pane under the mouse at the same relative
                    // point. Example: a click 50 px from the left of a 200 px wide pane gives
                    // 0.25. Math.Max guards against division by zero when the pane has no width or
                    // height.
                    this.offsetX = (initialMousePosition.X - bounds.Left) / (decimal)Math.Max(bounds.Width, 1);
                    this.offsetY = (initialMousePosition.Y - bounds.Top) / (decimal)Math.Max(bounds.Height, 1);

                    // if we are holding down the control key at this point then initiate the drag
                    // if not then wait
                    if ( ! this.IsControlKeyDown )
                    {
                        this.dragState = DragState.Pending;
						return false;
                    }
                    
                    if (!this.InitiateDrag())
                        return false;

                    return true;
                }

                #endregion ProcessMouseDown
            
                #region GetFloatingPaneSize
                
                private Size GetFloatingPaneSize( DockablePaneBase pane )
                {
                    DockablePaneBase floating = pane.ParentFloating;
                    return floating.DisplaySize;
                }

                #endregion GetFloatingPaneSize

                #region GetDragPane

                // Determines which pane is dragged based on the pane and the element under the mouse.
                private DockablePaneBase GetDragPane( DockablePaneBase pane, UIElement element )
                {
                    DockableGroupPane parentPane = pane.Parent;
                    DockablePaneBase dragPane = pane;

                    // if the pane doesn't have a parent then its fine, we are dragging that pane
                    if( parentPane == null )
                    {
                        dragPane = pane;
                    }
                        // otherwise we are dragging the tabitem so dragging from the tab area
                        // drags the single item
                    else if( element is Infragistics.Win.UltraWinTabs.TabItemUIElement || 
                            element is Infragistics.Win.UltraWinTabs.TabItemButtonUIElement ||
                            element.GetContext(typeof(Infragistics.Win.UltraWinTabs.ITabItem), false) == pane )
                    {
                        dragPane = pane;
                    }
                    else
                    {
                        if( element is PaneCaptionUIElement )
                        {
                            // A caption drag in a tab group whose own caption is hidden moves the
                            // whole group.
                            if( pane.SettingsResolved.ShowCaption == DefaultableBoolean.True )
                            {
							    // When the pane is in a tab group whose caption is hidden, the
							    // whole parent group is dragged.
							    //
							    if ( null != pane.Parent &&
									pane.Parent.ChildPaneStyle == ChildPaneStyle.TabGroup &&
									pane.Parent.SettingsResolved.ShowCaption == DefaultableBoolean.False )
								{
									dragPane = parentPane;
							    }
								else 
								{
								    // Need to drag the pane containing the element so that the entire
								    // pane will be dragged at once
								    //
								    dragPane = pane;
								}
                            }
						    else
                            {
							    // With a hidden caption, a tab group drags its parent while
							    // vertical/horizontal splits drag the pane itself.
							    //
							    switch ( pane.PaneStyle )
							    {
								    case ChildPaneStyle.TabGroup:
									    dragPane = parentPane;
									    break;
								    case ChildPaneStyle.VerticalSplit:
								    case ChildPaneStyle.HorizontalSplit:
									    dragPane = pane;
									    break;
							    }
                            }
                        }
                        else if( element is PaneSlidingGroupUIElement )
                        {
                            // we should never allow dragging on the sliding group but just in case
                            dragPane = pane;
                        }
                    }

					// When the dragged floating pane holds every visible pane of its dock area,
					// the whole dock area is dragged instead, so the floating form itself moves.
					if ( DockedState.Floating == dragPane.DockedState && !( dragPane is DockAreaPane ) )
					{
						int visiblePaneCount = ( dragPane is DockableGroupPane ) 
							? ((DockableGroupPane)dragPane).GetVisibleControlPaneCount( )
							: 1;

						DockAreaPane dockArea = dragPane.DockAreaPane;

						// If all the visible panes in the dock area are the part of the drag
						// pane then drag the dock area pane instead. That ensures proper
						// floating form is dragged.
						// 
						if ( dockArea.GetVisibleControlPaneCount( ) == visiblePaneCount )
							dragPane = dockArea;
					}

                    return dragPane;
                }
                #endregion GetDragPane


                #region ProcessMouseMove
                
                internal void ProcessMouseMove(  )
                {
                    // check if the mouse button has been released.
					// Only activate the previous pane if the drag pane control is still
					// valid and has focus.
					if (this.IsDragging && (System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
						this.CancelDrag(this.DragPaneControl != null && this.DragPaneControl.Focused);

					// if the left mouse button isn't down then cancel the drag
					if (this.IsDragPending && !NativeWindowMethods.IsLeftButtonDown())
                        this.CancelDrag(this.DragPaneControl != null && this.DragPaneControl.Focused);

                    switch (dragState)
                    {
                        case DragState.None:
                            return;
                        case DragState.Pending:
                            // Holding Control skips the drag threshold, so a pending drag starts
                            // on the first move.
                            if (!IsControlKeyDown && IsOutsideDragRect())
                                return;

                            if (!this.InitiateDrag())
                                return;

                            break;
                        default:
                            break;
                    }

                    // by this point we are in the middle of a drag operation
                    this.UpdateDropPoint();

                    // make sure we are allowing the display of the docking indicators
                    if( this.Manager != null && this.Manager.ShowDockingIndicators)
                        this.DockingIndicatorManager.ProcessMouseMove();
                }

                #endregion ProcessMouseMove

                #region IsOutsideDragRect
                
				private bool IsOutsideDragRect( ) 
                { 
                    Point p = Control.MousePosition; 
                    Size dragSize = SystemInformation.DragSize; 
                    Rectangle dragRect = new Rectangle( p.X - dragSize.Width, 
                    p.Y - dragSize.Height, dragSize.Width * 
                    2, dragSize.Height * 2 ); 

                    // The rectangle is centred on the current mouse position and is twice the
                    // system drag size, so "contains the start point" means the mouse has not yet
                    // moved far enough to start a drag. Despite the name, a true result means
                    // still inside the threshold, which is why the pending case returns early when
                    // this is true.
                    return dragRect.Contains( this.initialMousePosition ); 
                }
                #endregion IsOutsideDragRect

                #region ProcessMouseUp
                
                internal void ProcessMouseUp(MouseEventArgs e)
                {
                    // determine if this is an up event or just a MouseUp that is required for
                    // capturing the mouse buttons
                    //
                    bool isUpEvent = (e.Button & MouseButtons.Left) != 0;

                    switch (dragState)
                    {
                        case DragState.None:
                            break;
                        case DragState.Pending:
                            if (isUpEvent)
                                CancelDrag(this.DragPaneControl != null && this.DragPaneControl.Focused);
                            break;
                        case DragState.Dragging:
                            // A non-left button up during a drag does not end it. Capture is taken
                            // again later because the up event released it.
                            if (isUpEvent)
                                EndDrag();
                            else
                                DragPaneControl.DelayedMouseCapture();
                            break;
                    }
                }

                #endregion ProcessMouseUp
               
                #region OnDropping
				internal void OnDropping( CancelEventArgs e )
				{
					if ( null != this.Dropping )
						this.Dropping( this, e );
				}
				#endregion OnDropping

				#region OnDropped
				internal void OnDropped( EventArgs e )
				{
					if ( null != this.Dropped )
						this.Dropped( this, e );
				}
				#endregion OnDropped

                #region EndDrag
                
                private void EndDrag()
                {
                    switch (dragState)
                    {
                        case DragState.None:
                            return;
                        case DragState.Pending:
                            CancelDrag(this.DragPaneControl != null && this.DragPaneControl.Focused);
                            return;
                        default:
                            break;
                    }

                    UltraDockManager manager = this.Manager;

                    this.ShowDragOutline(lastRect, lastRectWasTab, lastRectTabLocation, true);

					if ( this.CanHideFloatingFormDuringDrag && this.DragRepositionsFloatingForm )
						this.ChangeFloatingDragPaneVisible( true );

                    if (manager != null && manager.ShowDockingIndicators && 
                        this.DockingIndicatorManager.IsDisplayingIndicators())
                        this.DockingIndicatorManager.DestroyDockingIndicators();

                    // The state is cleared before the drop is processed, so mouse or focus events
                    // raised while the layout changes are treated as if no drag is running.
                    dragState = DragState.None;

                    // The source pane and drop location are read into locals because Reset below
                    // clears both fields.
                    DockablePaneBase source = this.sourcePane;
                    DropLocation drop = this.dropLocation;

                    if (this.DragPaneControl != null)
                        this.DragPaneControl.EndDrag();

                    // Reset also disposes the drag form and clears the outline state, so it runs
                    // before the Dropping event and before the layout is rebuilt.
                    this.Reset();

					// notify anyone that is interested that we are going to start re-structuring things
					// give them a chance to cancel if they want to
					CancelEventArgs cargs = new CancelEventArgs();
					this.OnDropping( cargs ); 
					// When a handler cancels Dropping, the drag has already ended and been reset,
					// and no pane is activated.
					if( !cargs.Cancel )
					{
                    
						// BeginUpdate and EndUpdate are paired only when the manager was not
						// already updating, so an outer update batch is left to its owner.
						bool wasUpdating = manager.IsUpdating;

						if( !wasUpdating )
							manager.BeginUpdate();

						try
						{
							// The IsInView events are held back while the panes move and released
							// once the drop finishes, even if ProcessDrop throws.
							manager.SuspendIsInViewEvents();

							drop.ProcessDrop();
						}
						finally
						{
							manager.ResumeIsInViewEvents(true);
						}

						if( !wasUpdating )
							manager.EndUpdate();

						// re-use the original active pane or at the very least activate
						// the original pane
						//
						if ( this.previousActivePane != null )
						{
							manager.ActivatePane( this.previousActivePane, true );
						}
						else if ( source != null )
						{
							if ( source is DockableControlPane )
								manager.ActivatePane( source as DockableControlPane, true );
							else
								source.Activate();
						}

						this.OnDropped( EventArgs.Empty );
					}


					if ( null != manager )
					{
						// We may need to take the focus away from the active control if the active 
						// control is no longer(after the drag) contained in the active pane.
						// 
						manager.NotifyPossibleActivePaneChange( );

						// This is required so we get not-in-view event for floating panes when we drag/dock
						// them. Otherwise we get not-in-view event eventually only after the user moves the
						// mouse over and out of the floating pane.
						//
						manager.AfterDragChange( );
					}

					// The host forms are refreshed only when the outline was drawn as a reversible
					// frame directly on the screen.
					if ( ! this.UseLayeredWindows && null != manager )
						manager.RefreshHostAndOwnedForms( );
                }

                #endregion EndDrag
                
                #region CancelDrag
                
				internal void CancelDrag( ) 
				{
					this.CancelDrag( true );
				}

                internal void CancelDrag( bool activatePreviousPane )
                {
                    if (this.IsDragging)
                    {
						// Restore floating form to it's old state on cancel.
						//
						if ( this.CanHideFloatingFormDuringDrag
							&& this.DragRepositionsFloatingForm )
						{
							this.ChangeFloatingDragPaneVisible( true );
						}

                        this.ShowDragOutline(lastRect, lastRectWasTab, lastRectTabLocation, true);

                        // destroy any docking indicators that may be visible
                        //
                        if (this.Manager.ShowDockingIndicators)
                            this.DockingIndicatorManager.DestroyDockingIndicators();
                    }

                    // A local copy of the state is kept because the field is cleared next, while
                    // RefreshHostAndOwnedForms below must run only for a drag that really started,
                    // not one that was only pending.
                    DragState dragState = this.dragState;

                    this.dragState = DragState.None;

                    UltraDockManager manager = this.Manager;

                    // The field is cleared before activation so that any reentrant cancel or drag
                    // triggered by ActivatePane sees no pane to restore.
                    DockableControlPane previousActivePane = this.previousActivePane;
                    this.previousActivePane = null;

                    // end the drag on the control, if this is a control pane
                    if (this.DragPaneControl != null)
                        this.DragPaneControl.EndDrag();

                    this.Reset();

                    // revert the active pane back to what it was before
                    if (activatePreviousPane && manager != null && previousActivePane != null && !previousActivePane.Disposed && previousActivePane.IsVisible)
                        manager.ActivatePane(previousActivePane, true);

                    if (!this.UseLayeredWindows && manager != null && dragState == DragState.Dragging)
                        manager.RefreshHostAndOwnedForms();

					// Call NotifyPossibleActivePaneChange on the manager to give indicators
					// a chance to hide themselves.
					// 
					if ( null != manager )
					{
						manager.NotifyPossibleActivePaneChange( );

						// This runs only in the style that moves the floating form during the
						// drag, to raise the in-view events it changed.
						if ( this.DragRepositionsFloatingForm )
						{
							manager.AfterDragChange( );
						}
					}
                }
                    
                #endregion CancelDrag

                #region Reset
                
                private void Reset()
                {
                    this.controlKeyDown = false;
                    this.dragColor = Color.Empty;

					this.DisposeDragForm( );

                    this.dragOpacity = 0.5;
                    this.dragPane = null;
                    this.dragPaneControl = null;
                    this.dragState = DragState.None;
                    this.dragStyle = DragWindowStyle.Outline;
                    this.lastRect = Rectangle.Empty;
                    // Reset uses Location.Bottom here while a cleared outline uses
                    // Location.Default. This does not matter because lastRect is empty.
                    this.lastRectTabLocation = Location.Bottom;
                    this.lastRectWasTab = false;
                    this.sourcePane = null;
                    this.initialMousePosition = Point.Empty;
                    this.offsetX = 0;
                    this.offsetY = 0;
                    this.dropLocation = null;
                    Cursor.Current = Cursors.Default;

                    // we called SetCursorPos which is intended to just reposition the cursor
                    // but it should generate a pair of WM_MOUSEMOVEs one set to the passed
                    // in position and the other back. However, without the cursor being pushed,
                    // we would get 2 mouse moves (one to the location and one to the location
                    // we are currently at). The 2nd one just being natural. when we make the 
                    // cursor update we get 3 mouse moves.
                    //
                    UltraDockManager.ResetCursorPosition();
                }

                #endregion Reset

                #region CanDragPaneBeDockedAsTab
                
                internal bool CanDragPaneBeDockedAsTab
                {
                    get
                    {
                        if (this.DragPane == null)
                            return false;

                        return this.DragPane.SettingsResolved.AllowDockAsTab != DefaultableBoolean.False;
                    }
                }

                #endregion CanDragPaneBeDockedAsTab

                #region CanDragPaneDisplayAsMdiChild
                
                internal bool CanDragPaneDisplayAsMdiChild
                {
                    get
                    {
                        UltraDockManager manager = this.Manager;
                        return manager != null &&
                            this.DragPane != null && 
                            manager.CanCreateMdiChildForms &&
                           this.DragPane.SettingsResolved.CanDisplayAsMdiChild == DefaultableBoolean.True;
                    }
                }

                #endregion // CanDragPaneDisplayAsMdiChild

                #region IsDropLocationValid

                internal bool IsDropLocationValid
                {
                    get
                    {
                        return this.dropLocation != null && this.dropLocation.IsValidDropLocation;
                    }
                }

                #endregion // IsDropLocationValid

                #region KeyDown
                
                internal void KeyDown(KeyEventArgs e)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            this.CancelDrag();
                            break;
                        case Keys.ControlKey:
                            // Pressing Control while a drag is pending starts the drag at once. If
                            // it cannot start, the drag is cancelled.
                            if( !this.IsDragging )
                            {
                                if( !this.InitiateDrag() )
                                    this.CancelDrag();
                            }

                            this.controlKeyDown = true;
                            this.ProcessMouseMove();
                            break; 
                    }
                }

                #endregion KeyDown

                #region KeyUp
                
                internal void KeyUp(KeyEventArgs e)
                {
                    if (e.KeyCode != Keys.ControlKey)
                        return;

                    this.controlKeyDown = false;
                }

                #endregion KeyUp

                #region LostFocus
                
                internal void LostFocus(EventArgs e)
                {
                    // Showing the drag windows and changing form transparency raise LostFocus, so
                    // those steps set this flag to keep the drag from being cancelled.
                    if (this.ignoreLostFocus)
                        return;

                    this.CancelDrag(false);
                }

                #endregion LostFocus

                #region MouseDown
                
                internal void MouseDown(MouseEventArgs e)
                {
                }

                #endregion MouseDown

                #region MouseMove
                
                internal void MouseMove(MouseEventArgs e)
                {
                    this.ProcessMouseMove();
                }

                #endregion MouseMove

                #region MouseUp
                
                internal void MouseUp(MouseEventArgs e)
                {
                    this.ProcessMouseUp(e);
                }

                #endregion MouseUp

                #region Click
                
                internal void Click()
                {
                    // A click ends the drag only when the left button has already been released.
                    if ((Control.MouseButtons & MouseButtons.Left) == 0)
                        this.EndDrag();
                }

                #endregion Click

            #endregion Public
        #endregion Methods
    }

    #endregion //DragManager


    #region OutlineForm
    // Outline form whose handle can be created on demand.
    internal class OutlineForm : Form
    {
        internal OutlineForm() 
        {
        }

        internal void ForceHandleCreation() 
        {
            this.CreateHandle();
        }
    }
    #endregion OutlineForm

	#region DropInfo struct
    // this DropInfo struct is used to define the drop location and drop type for any drag operations.
    #region DropInfo
	
    internal struct DropInfo
	{
        #region Member Variables

            private DockedLocation dockLocation;
            public bool IsValidLocation;
            public DockChangeType DockType;
            public DockableGroupPane NewParent;
            public DockablePaneBase NewSibling;
            public Point Location; // coordinate point for where a drop location is valid (dependent on the screen coordinates)
            public int PaneIndex;
            public ChildPaneStyle PaneStyle;

        #endregion Member Variables

        #region Methods

            // method to reset the member variables
            //
            public void Reset()
            {
                this.DockLocation       = DockedLocation.Floating;
                this.IsValidLocation    = false;
                this.DockType           = DockChangeType.NewDockArea;
                this.NewParent          = null;
                this.NewSibling         = null;
                this.PaneIndex          = 0;
                this.PaneStyle          = ChildPaneStyle.HorizontalSplit;
            }

        #endregion Methods

        #region Properties

            #region DockState

            /// <summary>
            /// Returns whether the pane will eventually be docked (i.e. not in the floating/hidden states). Read-only
            /// </summary>
            public Infragistics.Win.UltraWinDock.DockedState DockState
            {
                get
                { 
                    // Every location other than Floating means docked.
                    if( this.dockLocation != DockedLocation.Floating )
                        return DockedState.Docked;
                    else
                        return DockedState.Floating;
                }
            }

            #endregion DockState


            #region DockLocation
            /// <summary>
            /// Gets/sets where the pane will eventually be docked. 
            /// </summary>
                public DockedLocation DockLocation
                {
                    get
                    {
                        return this.dockLocation; 
                    }
                    set
                    {
                        this.dockLocation = value; 
                    }
                }
            #endregion DockLocation

        #endregion Properties
    }

    #endregion DropInfo

    #endregion // DropInfo struct
}
