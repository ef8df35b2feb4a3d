using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Represents a window that is the surface of a floating UltraDockManager pane.
	/// </summary>
	[ToolboxItem(false)]
	public class FloatingWindowContainer : Form, IUltraControlElement, IReceiveMouseMessage, IOwnedForm
	{
		#region Private Members

		private System.ComponentModel.Container components;

		private DockAreaPane				dockArea;
		private UltraDockManager			manager;
		private FloatingWindowContainerUIElement controlElement;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		
		private bool synchronizing;
		private bool hooksInstalled;
		private bool creatingHandle;

		#endregion //Private Members
	
		#region Constructor

		/// <summary>
		/// Not selectable, so clicking the floating frame does not take focus away from the pane
		/// contents; painting is fully custom and opaque.
		/// </summary>
		internal FloatingWindowContainer()
		{
			this.AutoScaleMode = AutoScaleMode.None;
			InitializeComponent();
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.Opaque, true);
			this.SetStyle( ControlStyles.UserMouse, true);
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.UpdateStyles();
		}

		#endregion //Constructor

		#region Infrastructure

		/// <summary>
		/// Hooks are removed before the pane and manager are swapped, so a window that is
		/// initialized again never keeps a stale hook and then installs a duplicate.
		/// </summary>
		internal void Initialize(DockAreaPane dockArea)
		{	
			this.UninstallHooks();

			this.dockArea = dockArea;
			this.manager = dockArea.Manager;

			this.SynchronizeDockAreaProperties();

			this.dockArea.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.InstallHooks();
		}

		/// <summary>
		/// No-op until Initialize has supplied a DockAreaPane, and once the form is disposed or
		/// disposing, since the steps below touch the handle and the manager.
		/// </summary>
		internal void SynchronizeDockAreaProperties()
		{
			// if the floating window has not yet been initialized 
			// with a DockAreaPane then exit.
			//
			if (this.dockArea == null)
				return;

			if (this.IsDisposed)
				return;

			if (this.Disposing)
                return;

			// The bounds are set before visibility so the window first appears at the pane's
			// stored location and size.
			this.SynchronizeBounds(true);

			bool visible = this.Manager.IsFloatingWindowVisible(this);

			bool isVisible = this.Visible;

			// if we are going to hide the form and it contains the active pane
			//
			bool hiding = isVisible && !visible &&
						  null != this.Manager.ActivePane &&
						  null != this.DockAreaPane &&
						  this.DockAreaPane.Contains(this.Manager.ActivePane, true);

			// Before hiding a window that holds the active pane, the owner form is activated so
			// that focus goes back to it. A SecurityException under partial trust is swallowed and
			// the hide still goes ahead.
			if (hiding)
			{
				try
				{
					Form parentForm = Utilities.GetOwner(this);

					if (null != parentForm && parentForm.CanSelect)
						Utilities.ActivateForm(parentForm);
				}
				catch (System.Security.SecurityException)
				{
				}
			}

			this.Visible = visible;

			// Only a window that goes from hidden to shown is raised above the others.
			if (!isVisible && visible)
				this.BringToFront();

			this.Enabled = this.Manager.Enabled;
		}
	
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ControlBox = false;
			this.Name = "FloatingWindowContainer";
			this.ShowInTaskbar = false;
			this.Text = "";
		}
		#endregion //Infrastructure

		#region Base class overridess

		/// <summary>
		/// Returns or sets the cursor used when the mouse is over the control
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// The cursor comes first from the UI element under the mouse, then from the
				// manager, and only then from the form.
				if (this.ControlUIElement != null)
				{
					Cursor cursor = this.ControlUIElement.CurrentCursor;

					if (null != cursor)
						return cursor;
				}

				if (null != this.manager)
					return manager.Cursor;

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

		/// <summary>
		/// Area of the Form that represents its client area.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle displayRect   = base.DisplayRectangle;
				Size	  frameSize		= this.FrameSize;
		
				// Each edge shrinks by one frame border. For example, a 4x4 frame on a 200x100
				// client rectangle gives 192x92.
				displayRect.Inflate(-(frameSize.Width), -(frameSize.Height));

				return displayRect;
			}
		}

		/// <summary>
		/// Returns a reference to the UltraDockManager control that owns this floating window.
		/// </summary>
		public UltraDockManager Manager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// Returns a reference to the DockAreaPane that is contained in this floating window.
		/// </summary>
		public DockAreaPane DockAreaPane
		{
			get { return this.dockArea; }
		}

		internal WindowDockingArea DockingArea
		{
			get 
			{ 
				if (this.DockAreaPane == null)
					return null;

				return this.DockAreaPane.Container;
			}
		}

		/// <summary>
		/// Returns the <see cref="ControlUIElementBase"/> associated with the control.
		/// </summary>
		protected virtual ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created lazily because the manager is unknown until Initialize runs. Before that
				// the getter returns null.
				if (null == this.controlElement && null != Manager)
					this.controlElement = new FloatingWindowContainerUIElement( this, this.Manager );
				
				return this.controlElement;
			}
		}
		#endregion // Base class overridess

		#region SubObjectPropChangeEventHandler

		/// <summary>
		/// SubObject PropChange event handler.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (null == this.subObjectPropChangeHandler)
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		private Size FrameSize
		{
			get
			{
				DockAreaPane dockArea = this.DockAreaPane;

				if (dockArea == null)
					return Size.Empty;

				// A resizable pane uses the sizing border width and any other pane uses the fixed
				// border width. AddFrameSize, RemoveFrameSize and OnSizeChanged all depend on this
				// choice.
				if (dockArea.SettingsResolved.AllowResize == DefaultableBoolean.True)
					return SystemInformation.FrameBorderSize;
				else
					return SystemInformation.FixedFrameBorderSize;	
			}
		}
		#endregion //SubObjectPropChangeEventHandler

		#region OnKeyHookMessage

		private void OnKeyHookMessage(object sender, KeyHookEventArgs e)
		{
			// Only pass key downs.
			if (e.EventType == KeyEventType.KeyDown && this.ControlUIElement != null)
				this.ControlUIElement.ProcessKeyDown(e);
		}

		private void InstallHooks()
		{
			if (this.hooksInstalled)
				return;

			// return if the manager hasnt been obtained yet. This
			// situation can occur when the hosting application
			// is loading the ultra dock manager from a resource file
			//
			if (null == this.Manager || this.Manager.IsDesignMode)
				return;

			this.hooksInstalled = true;

			// hooksInstalled keeps AddHook and RemoveHook paired, so the static KeyHook event
			// never holds more than one handler from this window.
			this.AddHook();
		}

		private void AddHook()
		{
			KeyboardHookManager.KeyHook += new KeyHookEventHandler(this.OnKeyHookMessage);
		}

		private void RemoveHook()
		{
			KeyboardHookManager.KeyHook -= new KeyHookEventHandler(this.OnKeyHookMessage);
		}

		private void UninstallHooks()
		{
			if (!this.hooksInstalled)
				return;

			this.hooksInstalled = false;
			this.RemoveHook();
		}

		#endregion //OnKeyHookMessage

		#region OnPaint

		/// <summary>
		/// Called when the control should paint itself.
		/// </summary>
		/// <param name="pe">Paint event args.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// skip the paint while the manager is updating
			if (null != this.ControlUIElement && null != this.manager && !this.manager.IsUpdating)
			{
				// Layout is suspended while the element tree draws. Paint is skipped entirely
				// while the manager is updating.
				this.SuspendLayout();

				this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer), this.manager.AlphaBlendMode );

				this.ResumeLayout(true);
			}

			// pass along the base class
			//
			base.OnPaint(pe);
		}

		#endregion //OnPaint

		#region Dispose

		/// <summary>
		/// Overriden.. to release the components.
		/// </summary>
		/// <param name="disposing">Flag to indicated wether to release managed resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// The hook is removed even when disposing is false, because the static hook event
			// would otherwise keep this window reachable.
			this.UninstallHooks();

			// pass on to base components for cleanup.
			//
			base.Dispose(disposing);
		}
		#endregion //Dispose

		internal void EnsureCaptionIsVisible()
		{
			if (this.Manager == null || this.Manager.DragManager.IsDragging)
				return;

			if (!this.IsHandleCreated || !this.Visible)
				return;

			PaneCaptionUIElement captionElement = this.GetMainCaptionElement();

			if (captionElement == null || captionElement.Control == null)
				return;

			// A control parked at Left = -10000 is treated as deliberately off screen and left
			// alone.
			if (captionElement.Control.Left == -10000)
				return;

			Rectangle captionRect = RectangleToScreen( captionElement.Rect, captionElement.Control );

			if (captionRect.IsEmpty)
				return;

			Rectangle screenRect = UIElement.GetDeskTopWorkArea(captionRect);

			// The window moves only when no part of the caption overlaps the work area. Only one
			// axis is corrected per call, with vertical checked first.
			if (screenRect.IntersectsWith( captionRect ))
				return;

			Rectangle formBounds = this.Bounds;

			// For example, with a work area top of 0 and a caption top of -30, Top becomes 0.
			if (captionRect.Top < screenRect.Top)
				this.Top = screenRect.Top;
			else if (captionRect.Top >= screenRect.Bottom )
				this.Top = screenRect.Bottom - formBounds.Height;
			else if (captionRect.Left < screenRect.Left)
				this.Left = screenRect.Left;
			else if (captionRect.Left >= screenRect.Right )
				this.Left = screenRect.Right - formBounds.Width;
		}

		private PaneCaptionUIElement GetMainCaptionElement()
		{
			if (null == this.DockAreaPane)
				return null;

			// The caption of the containing control is tried first. Otherwise only the first child
			// pane decides the result, because every branch returns.
			DockControlBase firstControl = this.DockAreaPane.ContainingControl;

			PaneCaptionUIElement element = this.GetCaptionElement(firstControl);

			if (null != element)
				return element;

			DockAreaPane pane = this.DockAreaPane;

			foreach (DockablePaneBase pn in pane.Panes)
			{
				switch( pane.ChildPaneStyle )
				{
					 case ChildPaneStyle.TabGroup:
						 DockablePaneBase tabPane = pane.SelectedTabPane;

						 if (null == tabPane)
							 return null;

						 return GetCaptionElement( tabPane.ContainingControl );
					case ChildPaneStyle.SlidingGroup:
						return null;
					default:
						if (pn is DockableControlPane )
						{
							if ( !firstControl.Contains( pn.ContainingControl ))
								return null;

							return GetCaptionElement( pn.ContainingControl );
						}
						return null;
				}
			}

			return null;
		}

		private PaneCaptionUIElement GetCaptionElement(DockControlBase control)
		{
			if (control == null)
				return null;

			UIElement controlElement = ((IUltraControlElement)control).MainUIElement;

			if (null == controlElement)
				return null;

			// Child elements are verified only when layout is not suspended. An empty element rect
			// is given the client rectangle first, so that it can be searched.
			if (!this.manager.IsLayoutSuspended && controlElement.ChildElementsDirty)
			{
				if (controlElement.Rect.IsEmpty)
					controlElement.Rect = control.ClientRectangle;

				controlElement.VerifyChildElements(true);
			}

			return controlElement.GetDescendant(typeof(PaneCaptionUIElement)) as PaneCaptionUIElement;
		}

		#region OnLocationChanged

		/// <summary>
		/// Notifies the form that its location has changed.
		/// </summary>
		/// <param name="e">Standard eventargs.</param>
		protected override void OnLocationChanged(EventArgs e)
		{
			if (this.DockAreaPane != null )
			{
				// The synchronizing flag stops EnsureCaptionIsVisible, which may move the form
				// again, from recursing through this handler. The pane location is recorded in
				// both branches.
				if (!this.synchronizing)
				{
					this.synchronizing = true;
					this.EnsureCaptionIsVisible();
					this.DockAreaPane.FloatingLocation = this.Location;
					this.synchronizing = false;
				}
				else
					this.DockAreaPane.FloatingLocation = this.Location;
			}

			base.OnLocationChanged( e );
		}

		#endregion //OnLocationChanged

		#region AddFrameSize

		private Size AddFrameSize(Size size)
		{
			Size frameSize = this.FrameSize;

			size.Width += frameSize.Width * 2;
			size.Height += frameSize.Height * 2;
			return size;
		}
		#endregion //AddFrameSize

		#region RemoveFrameSize

		private Size RemoveFrameSize(Size size)
		{
			Size frameSize = this.FrameSize;

			size.Width -= frameSize.Width * 2;
			size.Height -= frameSize.Height * 2;

			return size;
		}
		#endregion //RemoveFrameSize

		#region CalculateBounds

		private Rectangle CalculateBounds()
		{
			if (null == this.DockAreaPane)
				return this.Bounds;

			Size size = this.DockAreaPane.Size;

			size = this.AddFrameSize(size);

			return new Rectangle(this.Location, size);
		}
		#endregion //CalculateBounds

		#region SynchronizeBounds

		private void SynchronizeBounds(bool initialize)
		{
			// This guard stops re-entry from the OnLocationChanged, OnSizeChanged and CreateHandle
			// paths, which feed back into one another.
			if (synchronizing)
				return;

			this.synchronizing = true;

			Point dockAreaLocation = this.dockArea.FloatingLocation;

			if (initialize)
			{
				// A pane that still has the default floating location lets Windows choose where
				// the form goes.
				if (dockAreaLocation == DockAreaPane.FloatingLocationDefault)
					this.StartPosition = FormStartPosition.WindowsDefaultLocation;
				else
					this.StartPosition = FormStartPosition.Manual;
			}

			Size dockAreaSize = this.dockArea.Size;

			dockAreaSize = this.AddFrameSize(dockAreaSize);

			bool locationChanged = dockAreaLocation != this.Location;
			bool sizeChanged	 = this.Size != dockAreaSize;

			// A pane without a visible control pane never moves or resizes the form.
			if (!this.dockArea.HasVisibleChildControlPane)
				locationChanged = sizeChanged = false;

			// When both the location and the size change, they are applied in one Bounds call, so
			// that two separate move and size notifications are avoided.
			if (locationChanged && sizeChanged )
			{
				Rectangle newBounds = new Rectangle( dockAreaLocation, dockAreaSize );

				// Calculate the bounds here so they only need to be set once.
				#region Moved from Form

				if (this.Bounds != this.ClientRectangle)
				{
					// The non-client size is added to the target client size. For example, a 10px
					// difference in width on a 200px client gives 210.
					if (this.IsRestrictedWindow || this.IsHandleCreated || this.FormBorderStyle != FormBorderStyle.None)
					{
						newBounds.Width += this.Width - this.ClientSize.Width;
						newBounds.Height += this.Height - this.ClientSize.Height;
					}
				}

				#endregion // Moved from Form

				this.Bounds = newBounds;
			}
			else if (locationChanged)
				this.Location = dockAreaLocation;
			else if (sizeChanged)
				this.ClientSize = dockAreaSize;
			
			if ( locationChanged )
				this.EnsureCaptionIsVisible();

			this.synchronizing = false;
		}

		#endregion //SynchronizeBounds

        /// <summary/>
        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.SynchronizeDockAreaProperties();
		}

		#region OnSizeChanged

		/// <summary>
		/// Notifies the form that its size has changed.
		/// </summary>
		/// <param name="e">Standard event args.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Ignore size changed notifications while its synchronizing
			// since that implies the size is changing in response to a change
			// to it - typically the dockarea size.
			//
			if (this.synchronizing || this.DockAreaPane == null)
				return;

			// ignore any changes that occur in response to the bounds being reset
			// in the createhandle.
			//
			if (this.creatingHandle)
				return;

			Size  frameSize = this.FrameSize;

			Size size = this.Size;

			// This converts the outer size back to the pane size. Negative results clamp to 0,
			// because a small window can be narrower than two frame borders.
			size.Width -= (frameSize.Width * 2);
			size.Height -= (frameSize.Height * 2);

			if (size.Width < 0)
				size.Width = 0;

			if (size.Height < 0)
				size.Height = 0;

			this.DockAreaPane.Size = size;
		}

		#endregion //OnSizeChanged

		#region CreateHandle

		/// <summary>
		/// Creates the handle for the form and ensures the position of the form is 
		/// specified explicitly so we don't get windows default behaviors.
		/// </summary>
		protected override void CreateHandle()
		{
			// The bounds are computed before the handle exists and reapplied in finally. This
			// overrides the position and size the window was given when it was created. The
			// synchronizing and creatingHandle flags keep that reset from writing back into the
			// pane.
			Rectangle bounds = this.CalculateBounds();
			bool wasSynchronizing = this.synchronizing;

			this.synchronizing = true;

			this.creatingHandle = true;

			try
			{
				// Suspending layout should help out with calculations.
				this.SuspendLayout();

				base.CreateHandle();
				
				this.ResumeLayout(false);
			}
			finally
			{
				this.Bounds = bounds;
				this.synchronizing = wasSynchronizing;
				this.creatingHandle = false;
			}
		}	

		#endregion //CreateHandle

		#region OnActivated

		/// <summary>
		/// Notifies a window that it has become the active window.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated( e );

			// notify the manager that the activated react may
			// need to be changes
			//
			if ( this.Manager != null )
				this.Manager.NotifyPossibleActivePaneChange();

            // Adjust the location of the form so the caption is visible on the screen.
            //
            this.EnsureCaptionIsVisible();

			// The window is repainted so that the caption reflects the new active state.
			if (null != this.ControlUIElement)
				this.ControlUIElement.Invalidate();
		}
		#endregion //OnActivated

		#region OnDeactivate

		/// <summary>
		/// Notifies a window that it has become the inactive window.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate( e );

			// notify the manager that the activated react may
			// need to be changes
			//
			if ( this.Manager != null )
				this.Manager.NotifyPossibleActivePaneChange();

			if (null != this.ControlUIElement)
				this.ControlUIElement.Invalidate();
		}	
		#endregion //OnDeactivate		

		#region ProcessDialogKey

		// Alt+F4 closes the owner form, or its mdi parent when
		// the owner is an mdi child.
		//
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			const Keys ValueToHandle = Keys.F4 | Keys.Alt;

			// Alt+F4 is always consumed here, so it never closes this floating window itself.
			if (ValueToHandle == keyData)
			{
				Form parentForm = Utilities.GetOwner(this);

				if (null != parentForm)
				{
                    Form parentMdiForm = Utilities.GetMdiParent( parentForm );
                    if ( null != parentMdiForm )
                        parentForm = parentMdiForm;

					NativeWindowMethods.CloseForm( parentForm );
				}

				return true;
			}

			return base.ProcessDialogKey (keyData);
		}

		#endregion // ProcessDialogKey

		#region RectangleToScreen

		private static Rectangle RectangleToScreen(Rectangle controlRect, Control control)
		{
			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );

				// The assert is made only when Utilities.CanAssert allows it. Otherwise a
				// SecurityException falls back to Control.RectangleToScreen.
				if ( Infragistics.Win.Utilities.CanAssert )
					permission.Assert();

				Point location = controlRect.Location;

				// convert to screen co-ordinates
				//
				while (null != control) 
				{
					// The Left and Top offsets of every ancestor are summed up to the top-level
					// form, which produces screen coordinates.
					location.X += control.Left;
					location.Y += control.Top;

					control = control.Parent;
				}

				controlRect.Location = location;

				return controlRect;
			}
			catch (System.Security.SecurityException)
			{
				// if we dont have the permission then rect to screen may not
				// work because of the screen property so try calling the toscreen
				// anyway
				return control.RectangleToScreen( controlRect );
			}
		}

		#endregion //RectangleToScreen

		#region Interface Implementations

		#region Interface Implementations

		#region UseFramePreview

		/// <summary>
		/// Whether a themed frame is drawn as a preview image instead of the window's own frame. The
		/// floating window always draws its own frame.
		/// </summary>
		internal bool UseFramePreview
		{
			get { return false; }
		}

		#endregion // UseFramePreview

		#region IUltraControlElement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get { return this.ControlUIElement; }
		}

		#endregion

		#region IReceiveMouseMessage Members

		void IReceiveMouseMessage.MouseDown(MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		void IReceiveMouseMessage.MouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		void IReceiveMouseMessage.MouseUp(MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}

		void IReceiveMouseMessage.DoubleClick(MouseEventArgs e)
		{
			this.OnDoubleClick(EventArgs.Empty);
		}

		#endregion

		#region IOwnedForm Members

		// The owner is the manager's host control.
		//
		Control IOwnedForm.Owner
		{
			// The manager's host control is the owner, and it is null until Initialize runs.
			get { return this.manager == null ? null : this.manager.HostControl; }
		}

		#endregion

		#endregion //Interface Implementations

		#region IsFullTrust

		/// <summary>
		/// Indicates whether the containing assembly is in full trust.
		/// </summary>
		protected virtual bool IsFullTrust { get { return false; } }

		#endregion //IsFullTrust

		#endregion // Interface Implementations

        /// <summary>
        /// Called when the <see cref="Control.Handle"/> is created.
        /// </summary>
        protected override void OnHandleCreated( EventArgs e )
        {
            base.OnHandleCreated( e );

            // Tree tooltips are reset only after the handle exists.
            if ( this.Manager != null )
                this.Manager.ResetTreeToolTips( this );
        }
    }
}
