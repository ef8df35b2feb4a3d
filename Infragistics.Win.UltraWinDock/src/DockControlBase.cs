using System;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	#region DockControlBase Base class

	/// <summary>
	/// DockControl base class.
	/// </summary>
	public abstract class DockControlBase : ManagedContainerControlBase, 
		                                    IReceiveMouseMessage, IReceiveKeyMessage
    {								
		#region Private Members

		private DragManager dragManager;		
		private bool dragStarted;

		private IAsyncResult pendingVerifyChildElements;

		#endregion Private Members

		#region Constructor
		protected DockControlBase()
		{
			SetStyle( ControlStyles.Selectable, false );
		}		
		#endregion Constructor

		#region Methods
		#region Drag Methods
	
		internal bool PotentialStartDrag(DragManager dragManager)
		{
			return this.PotentialStartDrag(dragManager, false);
		}

		/// <summary>
		/// Takes focus so key input reaches the drag manager. The dock manager's
		/// PreventPaneSelectionOnFocus flag is only changed for this call and always restored in
		/// the finally block.
		/// </summary>
		internal bool PotentialStartDrag(DragManager dragManager, bool preventPaneSelectionOnFocus)
		{
			// Saved first so the finally block can put back the caller's value even if focusing
			// throws.
			bool savedPreventPaneSelectionOnFocus = false != DockManager.PreventPaneSelectionOnFocus;

			try
			{
				// Set the PreventPaneSelectionOnFocus flag during Focus method call
				// 
				DockManager.PreventPaneSelectionOnFocus = preventPaneSelectionOnFocus;

				this.dragManager = dragManager;

				// In design mode the control is not made selectable or focused, but the drag
				// manager is still recorded.
				if (this.DockManager.IsDesignMode)
					return true;

				// The control is normally not selectable (see the constructor), so it must become
				// selectable before it can take focus; EndDrag reverts this.
				SetStyle(ControlStyles.Selectable, true);

				// If there is a control that is currently active, set the active control to null
				// and focus on the control being dragged so if the dragged control has an edit
				// area, it can get the focus.
				//
				// --------------------------------------------------------------------------
				// We have to do this only in .Net 1 environment because in .Net 2 for some reason
				// if we set ActiveControl to null on this control, and also set focus to this
				// control, it won't forward the message but will eat it. Apparently it's trying
				// to allow only one control to process keyboard input (i.e. keyboard focus).
				//
				if ( Utilities.IsClr1 )
					Utilities.SetActiveControl( this, null );

				Utilities.FocusControl( this );
				// --------------------------------------------------------------------------
				return true;
			}
			catch 
			{
				// On failure no drag manager is kept, so IsInDrag reports false and no input is
				// forwarded.
				this.dragManager = null;
				return false;
			}
			finally
			{
				// Restore back to original.
				DockManager.PreventPaneSelectionOnFocus = savedPreventPaneSelectionOnFocus;
			}
		}
		
		/// <summary>
		/// Capture is posted to the message queue so it happens after the current mouse message
		/// finishes processing.
		/// </summary>
		internal void DelayedMouseCapture()
		{
			this.BeginInvoke( new MethodInvoker( this.InternalCapture ) );
		}

		private void InternalCapture()
		{
			// MouseCapture the control only if it's still in drag.
			//
			if ( this.IsInDrag )
			{
				this.ControlUIElement.CaptureMouseForElement( this.ControlUIElement );
			}
		}

		internal bool StartDrag()
		{
			try
			{
                // Normally the CaptureMouseForElement will set the overrideMouseCaptureElement but it occurs after the Capture occurs
                this.ControlUIElement.CaptureMouseForElement( this.ControlUIElement );

				// Capture reflects whether Windows actually granted capture; EndDrag only
				// terminates capture when this is true.
				this.dragStarted = this.Capture;
                return this.dragStarted;
			}
			catch
			{
				return false;
			}
		}

		internal void EndDrag()
		{
			try
			{
				// Cleared first so IsInDrag is false while capture is being released.
				this.dragManager = null;

				if ( this.dragStarted )
				{
                    // Normally the TerminateCapture will reset the overrideMouseCaptureElement but it occurs after the ReleaseCapture occurs
                    this.ControlUIElement.TerminateCapture();
				}

				this.dragStarted = false;
				
				if ( ! this.DockManager.IsDesignMode )
				{
					// Returns to non-selectable outside design mode, matching the constructor.
					SetStyle(ControlStyles.Selectable, false);
				}
			}
			catch 
			{
			}
		}	
		#endregion Drag Methods
		#endregion Methods
		#region Props

		#region HasControlUIElement

		protected internal abstract bool HasControlUIElement
		{
			get;
		}

		#endregion HasControlUIElement

		#region Brought over from UIElement

		/// <summary>
		/// True while this control's own drag manager has a drag pending or in progress.
		/// </summary>
		internal bool IsInDrag
		{
			get
			{
				DragManager drgMgr = this.DragManager;
				return null != drgMgr && ( drgMgr.IsDragPending || drgMgr.IsDragging );
			}
		}

		/// <summary>
		/// True when the owning dock manager's drag manager is dragging, even if this control
		/// started no drag.
		/// </summary>
		private bool IsDockManagerInDrag
		{
			get
			{
				DragManager drgMgr = null == this.DockManager ? null : this.DockManager.DragManager;
				return null != drgMgr && ( drgMgr.IsDragPending || drgMgr.IsDragging );
			}
		}

		private UltraDockManager DockManager
		{
			get { return this.Owner as UltraDockManager; }
		}

		#endregion Brought over from UIElement

        private DragManager DragManager
		{
			get { return this.dragManager; }
		}

		#region ControlElement
		internal ControlUIElementBase ControlElement
		{
			get { return this.ControlUIElement; }
		}
		#endregion ControlElement

		#region IsVerifyChildElementsPending

		/// <summary>
		/// True only between posting a deferred verify and that call running; used to avoid queuing
		/// duplicates.
		/// </summary>
		internal bool IsVerifyChildElementsPending
		{
			get
			{
				return null != this.pendingVerifyChildElements && false == this.pendingVerifyChildElements.IsCompleted;
			}
		}

		#endregion IsVerifyChildElementsPending
		#endregion Props
		#region Event Overrides

		#region OnKeyDown

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The drag manager sees keys first; if it marks the event handled, normal key
			// processing is skipped.
			if ( this.IsInDrag )
				this.DragManager.KeyDown( e );

			if ( e.Handled )
				return;

			base.OnKeyDown( e );
		}

		#endregion OnKeyDown

		#region OnKeyUp

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ( this.IsInDrag )
				this.DragManager.KeyUp( e );

			if ( e.Handled )
				return;

			base.OnKeyUp( e );
		}

		#endregion OnKeyUp

		#region OnLostFocus

		protected override void OnLostFocus(EventArgs e)
		{
			// Losing focus mid-drag is reported so the drag can react; design mode is excluded.
			if ( this.IsInDrag && ! this.DockManager.IsDesignMode )
				this.DragManager.LostFocus( e );

			base.OnLostFocus( e );
		}

		#endregion OnLostFocus

		#region OnMouseDown

		// Moved the OnMouseDown from UIElement to this class so we can process
		// Middle mouse button as well.
		//
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( this.IsInDrag )
				this.DragManager.MouseDown( e );

            base.OnMouseDown(e);

			// When the user left mouse button down and drags, if they release the left mouse
			// button while still within the drag threshold, the next time when the user 
			// drags cancel the dragging operations as the drag must have originated from
			// somewhere.
			//
			DragManager dockCtrlDragMgr = this.DragManager;
			// A drag still pending while the left button is up means the button was released
			// inside the drag threshold, so that stale drag is cancelled.
			if ( null != dockCtrlDragMgr && dockCtrlDragMgr.IsDragPending && 0 == ( MouseButtons.Left & Control.MouseButtons ) )
				dockCtrlDragMgr.CancelDrag( this.Focused );
		}

		#endregion OnMouseDown

		#region OnMouseMove

		// Moved the OnMouseMove from UIElement to this class so we can process
		// Middle mouse button as well.
		//
		protected override void OnMouseMove(MouseEventArgs e)
		{
            base.OnMouseMove(e);

			// If this control has no drag of its own, moves still go to the dock manager's drag so
			// dragging over this control keeps working.
			if ( this.IsInDrag )
				this.DragManager.MouseMove( e );
			else if ( this.IsDockManagerInDrag )
				this.DockManager.DragManager.MouseMove( e );
		}

		#endregion OnMouseMove

		#region OnMouseUp

		// Moved the OnMouseUp from UIElement to this class so we can process
		// Middle mouse button as well.
		//
		protected override void OnMouseUp(MouseEventArgs e)
		{
            base.OnMouseUp(e);

			if ( this.IsInDrag )
				this.DragManager.MouseUp( e );
		}

		#endregion OnMouseUp

		#region SetVisibleCore

		protected override void SetVisibleCore(bool value)
		{
			bool toggling = value != this.Visible;

			// The control stays visible while dragging, whatever value is requested.
			if ( this.IsInDrag )
				base.SetVisibleCore( true );
			else
				base.SetVisibleCore( value );

			// The fill pane is only checked again when visibility actually changes.
			if ( toggling && null != this.DockManager )
				this.DockManager.VerifyFillPane( false );

		}

		#endregion SetVisibleCore

		#region OnGotFocus

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus( e );
		}

		#endregion OnGotFocus

		#region OnClick

		protected override void OnClick(EventArgs e)
		{
			if ( this.IsInDrag )
				this.DragManager.Click();

			base.OnClick( e );
		}

		#endregion OnClick

		#region OnDoubleClick

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick( e );
		}

		#endregion OnDoubleClick

		#region ProcessTabKey
		
		/// <summary>
		/// Returning false means Tab is never handled here, so tab navigation is left to other
		/// controls.
		/// </summary>
		protected override bool ProcessTabKey(bool forward)
		{
			return false;
		}

		#endregion ProcessTabKey

		#region ProcessMnemonic

		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)] 		
		protected override bool ProcessMnemonic( char charCode )
		{
			UltraDockManager dockManager = this.DockManager;

			// Mnemonics go to the dock manager with this control as the source; the base handling
			// is used only when there is no owner.
			if ( null != dockManager )
				return dockManager.ProcessMnemonic( charCode, this );

			return base.ProcessMnemonic (charCode);
		}

		#endregion ProcessMnemonic

		#region OnDragOver

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			if ( this.DockManager != null )
				this.DockManager.ProcessDragDropAction( this, drgevent, DragDropAction.DragOver );

			base.OnDragOver( drgevent );
		}

		#endregion OnDragOver

		#region OnDragEnter

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if ( this.DockManager != null )
				this.DockManager.ProcessDragDropAction( this, drgevent, DragDropAction.DragEnter );

			base.OnDragEnter( drgevent );
		}

		#endregion OnDragEnter

		#region OnDragLeave

		protected override void OnDragLeave(EventArgs e)
		{
			if ( this.DockManager != null )
				this.DockManager.ProcessDragDropAction( this, null, DragDropAction.DragLeave );

			base.OnDragLeave( e );
		}

		#endregion OnDragLeave

		#region OnDragDrop

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if ( this.DockManager != null )
				this.DockManager.ProcessDragDropAction( this, drgevent, DragDropAction.DragDrop );

			base.OnDragDrop( drgevent );
		}

		#endregion OnDragDrop

		#region OnResize

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The verify is posted only when a handle exists, because BeginInvoke needs one.
			if ( this.Created && this.IsHandleCreated && ! this.Disposing && ! this.IsDisposed )
				this.WaitToVerifyChildElements();
		}		
		
		#endregion OnResize
		
		#region DelayVerifyChildElements

		/// <summary>
		/// Runs later from the message queue, so the control may have been disposed or hidden by
		/// then; each check avoids work that is not needed.
		/// </summary>
		private void DelayVerifyChildElements()
		{
			if ( this.Disposing || this.IsDisposed || ! this.IsHandleCreated )
				return;

			if ( ! this.HasChildren )
				return;

			if ( null == this.ControlUIElement || false == this.ControlUIElement.ChildElementsDirty )
				return;

			if ( ! this.Visible )
				return;

			this.ControlUIElement.VerifyChildElements();
		}

		#endregion DelayVerifyChildElements

		#region OnLayout

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout (e);

			if ( ! this.IsDisposed && this.Disposing == false && this.HasControlUIElement)
			{
				// The element's rect is only set when it differs, to avoid an extra relayout.
				if ( this.ControlUIElement.Rect != this.ClientRectangle )
					this.ControlUIElement.Rect = this.ClientRectangle;

				this.WaitToVerifyChildElements();
			}
		}

		/// <summary>
		/// Batches several layout, resize and child changes into one posted VerifyChildElements;
		/// nothing is posted while the dock manager's layout is suspended.
		/// </summary>
		internal void WaitToVerifyChildElements()
		{
			// A verify is already queued and will pick up this change too.
			if (IsVerifyChildElementsPending == true)
					return;

			if ((IsDisposed || Disposing) == false
				&& HasChildren
				&& IsHandleCreated
				&& null != this.DockManager
				&& false == this.DockManager.IsLayoutSuspended)
			{
				this.pendingVerifyChildElements = this.BeginInvoke( new MethodInvoker( this.DelayVerifyChildElements ));
			}
		}

		#endregion OnLayout

		#region OnControlAdded

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);

			if ( ! this.IsDisposed && this.Disposing == false && this.HasControlUIElement)
			{
				this.ControlUIElement.DirtyChildElements( false );

				this.WaitToVerifyChildElements();
			}

			// If any controls inside or our control become visible or invisible, dirty the control
			// elements and verify the child elements in case our appearances are what depend on the
			// child control visibilities.
			//
			e.Control.VisibleChanged += new EventHandler( this.OnChildControlVisibleChanged );
		}

		#endregion OnControlAdded

		#region OnControlRemoved

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);

			// If any controls inside or our control become visible or invisible, dirty the control
			// elements and verify the child elements in case our appearances are what depend on the
			// child control visibilities.
			//
			e.Control.VisibleChanged -= new EventHandler( this.OnChildControlVisibleChanged );

			if ( ! this.IsDisposed && this.Disposing == false && this.HasControlUIElement)
			{
				this.ControlUIElement.DirtyChildElements( false );

				this.WaitToVerifyChildElements();
			}
		}

		// If any controls inside or our control become visible or invisible, dirty the control
		// elements and verify the child elements in case our appearances are what depend on the
		// child control visibilities.
		//
		private void OnChildControlVisibleChanged( object sender, EventArgs e )
		{
			if ( ! this.IsDisposed && this.Disposing == false && this.HasControlUIElement)
			{
				this.ControlUIElement.DirtyChildElements( false );

				this.WaitToVerifyChildElements();
			}
		}

		#endregion OnControlRemoved

		#region IsInputKey

		protected override bool IsInputKey( Keys keyData )
		{
			// Escape is taken as an input key during a drag so it reaches OnKeyDown and the drag
			// manager instead of dialog handling.
			if ( Keys.Escape == ( Keys.Escape & keyData ) && this.IsInDrag )
				return true;

			return base.IsInputKey (keyData);
		}

		#endregion IsInputKey

		internal void SetContainerControlState( bool setOn )
		{
			this.SetStyle( ControlStyles.ContainerControl, setOn );
		}

		#region OnFontChanged

		// Added suspendOnFontChanged flag to prevent OnFontChanged from being called from within
		// the designer.
		//
		internal bool suspendOnFontChanged;

		/// <summary>
		/// Called when the font is changed.
		/// </summary>
		protected override void OnFontChanged( EventArgs e )
		{
			// Added suspendOnFontChanged flag to prevent OnFontChanged from being called from within
			// the designer.
			//
			if ( suspendOnFontChanged )
				return;

			base.OnFontChanged( e );
		}

		#endregion // OnFontChanged

		#region OwnerChanged

		protected override void OwnerChanged()
		{
			// Behaves as a container only in design mode; at run time it is not a container.
			if ( null != this.DockManager && this.DockManager.IsDesignMode )
				this.SetStyle( ControlStyles.ContainerControl, true );
			else 
				this.SetStyle( ControlStyles.ContainerControl, false );

			// Applies the style change to the existing window handle.
			this.UpdateStyles();

			base.OwnerChanged ();
		}

		#endregion OwnerChanged

		#endregion // Event Overrides
		#region IReceiveMouseMessage Members

		void IReceiveMouseMessage.MouseDown( MouseEventArgs e )
		{
			this.OnMouseDown( e );
		}

		void IReceiveMouseMessage.MouseMove( MouseEventArgs e )
		{
			this.OnMouseMove( e );			
		}

		void IReceiveMouseMessage.MouseUp( MouseEventArgs e )
		{
			this.OnMouseUp( e );
		}

		void IReceiveMouseMessage.DoubleClick( MouseEventArgs e )
		{
			// The mouse arguments are dropped; only an empty EventArgs goes to OnDoubleClick.
			this.OnDoubleClick( EventArgs.Empty );
		}

		#endregion // IReceiveMouseMessage Members

		#region IReceiveKeyMessage Members

		
		void IReceiveKeyMessage.KeyDown( KeyEventArgs e )
		{
			this.OnKeyDown( e );
		}
		
		
		void IReceiveKeyMessage.KeyUp( KeyEventArgs e )
		{
			this.OnKeyUp( e );
		}
		
		#endregion

		#region DestroyComponent

		/// <summary>
		/// Only works at design time: it needs an IDesignerHost service from the site.
		/// </summary>
		internal void DestroyComponent()
		{
			System.ComponentModel.Design.IDesignerHost designerHost 
				= this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;

			designerHost.DestroyComponent( this );

		}

		#endregion // DestroyComponent

		// Added this flag to avoid double notification from the base class.
		// 
		internal bool skipDestroyComponent = false;
    }


    #endregion DockControlBase Base class

}
