/*
 * Hosts a single DockAreaPane as a control docked to one edge of its owner, and keeps the
 * control's size and the pane's size in step in both directions. The pane-to-control path runs
 * through GetPaneDisplaySize, and the control-to-pane path runs from OnResize through
 * SetPaneDisplaySize. The adjustingSize and creatingHandle flags stop each path from feeding back
 * into the other. The splitter bar sits on the edge facing the document, so the splitter width is
 * taken off the display rectangle and the pane size there. Visibility and enabled state are
 * re-read from the owning UltraDockManager whenever the pane or its sub-objects change.
 */
using System;
using System.Security;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A control that contains docked windows.
	/// </summary>
	[Designer("Infragistics.Win.UltraWinDock.Design.WindowDockingAreaDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[ToolboxItem(false)]
	public class WindowDockingArea : DockControlBase, IDockingArea, IDockAreaContainer
	{
		#region Private Members

		/// <summary>
		/// Created lazily by the ControlUIElement getter, and retargeted by the DockAreaPane setter
		/// whenever the pane changes.
		/// </summary>
		private WindowDockingAreaUIElement controlElement;
		private DockAreaPane pane;
		/// <summary>
		/// Kept equal to the pane's InternalIdString by the DockAreaPane setter, and cleared to
		/// null when the pane is set to null.
		/// </summary>
		private string dockAreaId;
		/// <summary>
		/// True only while CreateHandle runs. SetPaneDisplaySize returns early while it is set, so
		/// resizes during handle creation do not overwrite the pane size.
		/// </summary>
		private bool creatingHandle;
		/// <summary>
		/// True while GetPaneDisplaySize pushes a size from the pane onto the control. OnResize
		/// checks it so that this size is not written back to the pane.
		/// </summary>
		private bool adjustingSize;

		#endregion // Private Members

		#region constructor
		/// <summary>
		/// Creates an instance of WindowDockingArea.
		/// </summary>
        public WindowDockingArea()
		{
			// Fixed width and height tell WinForms auto-scaling to leave the size alone, which
			// leaves sizing to the pane-driven code below.
			this.SetStyle( ControlStyles.FixedHeight, true );
			this.SetStyle( ControlStyles.FixedWidth, true );

			this.UpdateStyles();
		}
        #endregion //constructor
        
        #region ValidateChildren 

        #region ValidateChildren

        /// <summary>
        /// Override of ValidateChildren
        /// </summary>
        /// <returns>bool</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ValidateChildren()
        {
            // Prevent a crash during deserialization (caused by Validating event firing)
            UltraDockManager dockManager = this.DockManager;
            // The manager is told validation has started before the base call, and in the finally
            // block it is told validation has ended, so the flag is reset even if a Validating
            // handler throws.
            if (dockManager != null)
                dockManager.NotifyValidateChildren(true);
            try
            {
                return base.ValidateChildren();
            }
            finally
            {
                if (dockManager != null)
                    dockManager.NotifyValidateChildren(false);
            }
        }

        /// <summary>
        /// Override of ValidateChildren
        /// </summary>
        /// <returns>bool</returns>
        /// <param name="validationConstraints">ValidationConstraints</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ValidateChildren(ValidationConstraints validationConstraints)
        {
            // Prevent a crash during deserialization (caused by Validating event firing)
            UltraDockManager dockManager = this.DockManager;
            if (dockManager != null)
                dockManager.NotifyValidateChildren(true);
            try
            {
                return base.ValidateChildren(validationConstraints);
            }
            finally
            {
                if (dockManager != null)
                    dockManager.NotifyValidateChildren(false);
            }
        }
        #endregion //ValidateChildren

        #endregion //ValidateChildren
        
        #region DisplayRectangle

        /// <summary>
		/// Returns the region inside the borders of the control.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get 
			{ 
				Rectangle rect = base.DisplayRectangle;

				DockAreaPane pane = this.DockAreaPane;

				if (pane != null && 
					pane.Manager != null)
				{
					// For example, with a splitter width of 4 and a base rect of (0,0,200,300),
					// docked Left gives (0,0,196,300) and docked Right gives (4,0,196,300). The
					// splitter is taken from the inner edge, which matches where
					// PositionSplitterBar places it.
					int splitterWidth = pane.Manager.SplitterBarWidth;

					switch (this.Dock)
					{
						case DockStyle.Left:
							rect.Width -= splitterWidth;
							break;
						case DockStyle.Right:
							rect.X += splitterWidth;
							rect.Width -= splitterWidth;
							break;
						case DockStyle.Top:
							rect.Height -= splitterWidth;
							break;
						case DockStyle.Bottom:
							rect.Y += splitterWidth;
							rect.Height -= splitterWidth;
							break;
					}
				}

				return rect; 
			}
		}
		#endregion //DisplayRectangle

		#region Pane
		/// <summary>
		/// Returns the <see cref="DockAreaPane"/> contained in the associated <see cref="WindowDockingArea"/>.
		/// </summary>
		[LocalizedDescription("LD_WindowDockingArea_P_Pane")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DockAreaPane Pane
		{
			get { return this.DockAreaPane; }
		}
		#endregion //Pane

		#region DockAreaPaneId
		internal string DockAreaPaneId
		{
			get { return this.dockAreaId;   }
			set { this.dockAreaId = value; }
		}
		#endregion // DockAreaPaneId

		#region DockAreaPane

		internal DockAreaPane DockAreaPane
		{
			get { return this.pane; }
			set
			{
				// Setting the same pane again returns early, so the change handler is never
				// subscribed twice.
				if (value == this.pane)
					return;

				// Unsubscribing first stops the old pane from driving this control's visibility
				// afterwards.
				if (pane != null)
					pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.pane = value;

				if (value == null)
					this.dockAreaId = null;
				else
					this.dockAreaId = this.pane.InternalIdString;

				if (Pane != null)
				{
					Pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					// Is the manager and the owner available?
					if (Pane.Manager != null && Utilities.GetParent(this) != null)
					{
						Size size = Pane.Size;

						// Skipped while the manager is initializing, so sizes restored from a
						// saved layout are kept as they are.
						if (!value.Manager.InitializingComponent && !value.Manager.IsInitializing)
						{
							switch (value.DockedLocation)
							{
								case DockedLocation.DockedLeft:
								case DockedLocation.DockedRight:
								{
									// adjust the width so it isn't too big
									Rectangle dockedBounds = value.Manager.InnerDockAreaBounds;

									// For example, a stored width of 900 in inner bounds 1000 wide
									// gives Min(900, 750) = 750. The cast truncates fractional
									// results.
									if (!dockedBounds.IsEmpty)
										size.Width = (int)Math.Min(size.Width, dockedBounds.Width * .75);
									break;
								}
								case DockedLocation.DockedTop:
								case DockedLocation.DockedBottom:
								{
									Rectangle containerBounds = value.Manager.InnerDockAreaBounds;

									// adjust the height so it isn't too big
									if (!containerBounds.IsEmpty)
										size.Height = (int)Math.Min(size.Height, containerBounds.Height * .75);
									break;
								}
							}
						}

						// Dock must be set before GetPaneDisplaySize, because that method chooses
						// width or height by switching on Dock.
						this.Dock = DockAreaPane.DockedLocationToDockStyle(Pane.DockedLocation);

						// The splitter width is not honored here, so the control takes exactly the
						// pane size.
						this.GetPaneDisplaySize(size, false);
						
						if (	DockedState.Docked != Pane.DockedState && 
								false == Pane.Manager.IsHostLayoutSuspended)
							this.Pane.Size = this.Size;
					}
					else
					{
						this.Dock = DockAreaPane.DockedLocationToDockStyle(Pane.DockedLocation);
					}
				}
				// An element that already exists is pointed at the new pane. If there is none yet,
				// ControlUIElement creates it later with the current pane.
				if (controlElement != null)
					controlElement.Initialize(this.pane);


				this.Visible = this.DockManager.IsWindowDockingAreaVisible(this);
				this.Enabled = this.DockManager.Enabled;
			}
		}
		#endregion DockAreaPane

		#region ControlUIElement
		/// <summary>
		/// We need the ControlUIElement to render content inside control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Returns null while the control is disposing, when there is no dock manager, or
				// while the manager is unhooking, so no element is built at those times.
				if ( this.Disposing || this.DockManager == null || this.DockManager.IsUnhooking )
					return null;

				if ( null == controlElement && this.Owner is UltraDockManager )
				{
					this.controlElement = new WindowDockingAreaUIElement( this, this.Owner as UltraDockManager );
					this.controlElement.Initialize( this.DockAreaPane );
				}

				return this.controlElement;
			}
		}
		#endregion // ControlUIElement
		
		#region HasControlUIElement
		/// <summary>
		/// We don't want to create the ControlUIElement unless it is actually needed. E.g. 
		/// make its first access occur inside the ControlUIElement property.
		/// </summary>
		protected internal override bool HasControlUIElement
		{
			// The field is tested first so that reading this property never triggers creation of
			// the element. The getter's disposal and unhooking checks are applied only when an
			// element already exists.
			get { return null != this.controlElement && null != this.ControlUIElement; }
		}
		#endregion // HasControlUIElement
		
		#region DockManager
		private UltraDockManager DockManager
		{
			get
			{
				return this.Owner as UltraDockManager;
			}
		}
		#endregion DockManager

		#region AddSplitterSize
		private Size AddSplitterSize(System.Drawing.Size size)
		{
			if (this.DockManager == null)
				return size;

			switch (this.Dock)
			{
				case DockStyle.Left:
				case DockStyle.Right:
					size.Width = size.Width + this.Pane.Manager.SplitterBarWidth;
					break;
				case DockStyle.Top:
				case DockStyle.Bottom:
					size.Height = size.Height + this.Pane.Manager.SplitterBarWidth;
					break;
			}

			return size;
		}
		#endregion //AddSplitterSize

		#region RemoveSplitterSize
		private Size RemoveSplitterSize(System.Drawing.Size size)
		{
			if (this.DockManager == null )
				return size;

			switch (this.Dock)
			{
				case DockStyle.Left:
				case DockStyle.Right:
					size.Width -= this.DockManager.SplitterBarWidth;
					break;
				case DockStyle.Top:			
				case DockStyle.Bottom:
					size.Height -= this.DockManager.SplitterBarWidth;
					break;
			}

			return size;
		}
		#endregion //RemoveSplitterSize

		#region GetPaneDisplaySize

		/// <summary>
		/// Pane-to-control direction. When honorSplitterWidth is set and a splitter is required,
		/// the splitter width is added: a width of 200 with a splitter of 4 becomes Width 204.
		/// DockStyle.None sets ClientSize, and Fill leaves the size unchanged.
		/// </summary>
		private void GetPaneDisplaySize(Size newSize, bool honorSplitterWidth)
		{
			if (this.pane == null)
				return;

			if (this.DockManager == null || this.DockManager.IsDisposing)
				return;

			// Makes OnResize skip writing back while Width, Height or ClientSize is set below.
			this.adjustingSize = true;

			switch (this.Dock)
			{
				case DockStyle.Left:
                case DockStyle.Right:

                    if ( honorSplitterWidth &&
                         this.DockManager.IsSplitterBarRequired( this.Pane ) )
						this.Width = newSize.Width + this.Pane.Manager.SplitterBarWidth;
					else
						this.Width = newSize.Width;
					break;
				case DockStyle.Top:
                case DockStyle.Bottom:

                    if ( honorSplitterWidth &&
                         this.DockManager.IsSplitterBarRequired( this.Pane ) )
                        this.Height = newSize.Height + this.Pane.Manager.SplitterBarWidth;
                    else
						this.Height = newSize.Height;
					break;
				case DockStyle.None:
					base.ClientSize = newSize;
					break;
				case DockStyle.Fill:
					break;
			}
			this.adjustingSize = false;		
		}
		#endregion //GetPaneDisplaySize

		#region SetPaneDisplaySize

		/// <summary>
		/// Control-to-pane direction. The splitter width is subtracted on the docked axis: a Height
		/// of 154 docked Top with a splitter of 4 gives a pane Height of 150.
		/// </summary>
		private void SetPaneDisplaySize()
		{
            // The guards leave the pane untouched during handle creation, with no pane, while the
            // manager unhooks, before the pane is initialized, and while the manager resumes
            // layout.
            if (this.creatingHandle)
                return;
            if (this.pane == null)
                return;
            UltraDockManager dockManager = this.DockManager;
            if (dockManager != null && dockManager.IsUnhooking)
                return;
            if (!this.pane.IsInitialized)
                return;
            if (this.DockManager.IsResumingLayout)
                return;

			Size paneSize = this.Size;
			if (this.DockManager != null)
			{
				switch (this.Dock)
				{
					case DockStyle.Left:
					case DockStyle.Right:
						paneSize.Width -= this.DockManager.SplitterBarWidth;
						break;
					case DockStyle.Top:			
					case DockStyle.Bottom:
						paneSize.Height -= this.DockManager.SplitterBarWidth;
						break;
				}
			}
			this.pane.Size = paneSize;
		}
        #endregion //SetPaneDisplaySize
		
		// Added to support disabling of the call to SetPaneDisplaySize when 
		// the DockManager is ResumingLayout
		internal void SynchronizePaneDisplaySize()
		{
			// The same logic as the resize path, reachable from outside the class. It is still
			// subject to the guards in SetPaneDisplaySize.
			SetPaneDisplaySize();
		}
		
		#region OnResize

		/// <summary>
		/// Called when the control is resized.
		/// </summary>
		/// <param name="e">A System.EventArgs object that contains the event data</param>
		protected override void OnResize(EventArgs e) 
		{
			// Resizes that GetPaneDisplaySize itself caused are not pushed back to the pane.
			if (this.adjustingSize == false)
			{
				bool minimized = false;
				try
				{	
					// UI permission is asserted only around FindForm and reverted right after. Any
					// exception is swallowed and leaves minimized false.
					System.Security.Permissions.UIPermission uiPermission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );

					if ( Infragistics.Win.Utilities.CanAssert )
						uiPermission.Assert();

					Form frm = this.FindForm( );
					System.Security.CodeAccessPermission.RevertAssert();

					// A minimized form shrinks its children. Skipping those resizes keeps the pane
					// at its restored size.
					if ( null != frm && FormWindowState.Minimized == frm.WindowState )
						minimized = true;
				}
				catch
				{}
		
				if (this.DockManager != null && !this.DockManager.InitializingComponent && !minimized)
				{
					this.SetPaneDisplaySize();
				}
			}
			
			base.OnResize(e);
		}

		#endregion // OnResize

        #region IDockingArea.PriorityLevel
        /// <summary>
        /// Returns the priority level for docking of the associated <see cref="DockAreaPane"/>
        /// </summary>
        int IDockingArea.PriorityLevel
        {
            get
            {
                // The result is 100 minus the pane's index in DockAreas: index 0 gives 100 and
                // index 3 gives 97, so earlier dock areas rank higher. Without a pane or a manager
                // the result is 100.
                int priorityLevel = 100;
                if (this.DockAreaPane != null && this.DockManager != null)
                    priorityLevel -= this.DockManager.DockAreas.IndexOf(this.DockAreaPane);
                return priorityLevel;
            }
        }
        #endregion //IDockingArea.PriorityLevel

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of one of the subobjects has changed.
		/// </summary>
        /// <param name="propChange">Contains information about the property change.</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            // Runs for every sub-object change of the pane the DockAreaPane setter subscribed to,
            // and re-reads visibility and enabled state from the manager.
            this.DockManager.SetControlVisibility(this, this.DockManager.IsWindowDockingAreaVisible(this));
            this.Enabled = this.DockManager.Enabled;
        }
		#endregion //OnSubObjectPropChanged

		#region OnPaint

        /// <summary>
        /// Called when the control is about to be repainted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Layout is suspended around base painting. ResumeLayout then performs any layout that
            // was requested while painting.
            this.SuspendLayout();

            base.OnPaint(pe);

            this.ResumeLayout();
        }
        #endregion //OnPaint

		#region OnParentVisibleChanged

		/// <summary>
		/// Occurs when the ParentVisible value changes. 
		/// </summary>
		protected override void OnParentVisibleChanged(EventArgs e)
		{
			base.OnParentVisibleChanged(e);

			// We only need to do this when in design mode since otherwise when the layout is being
			// applied, the layout's SuspendedLayout won't have any affect.
			//
			if ( base.DesignMode && this.DockManager != null )
			{
				this.Visible = this.DockManager.IsWindowDockingAreaVisible(this);
				this.Enabled = this.DockManager.Enabled;
			}
		}
		#endregion //OnParentVisibleChanged

		#region CreateHandle

        /// <summary>
        /// Called when the control's handle is created.
        /// </summary>
        protected override void CreateHandle()
        {	
			// Reset in the finally block, so a failed handle creation does not leave
			// SetPaneDisplaySize disabled.
			this.creatingHandle = true;

			try
			{
				base.CreateHandle();
			}
			finally
			{
				this.creatingHandle = false;
			}
        }
        #endregion //CreateHandle

        #region IDockAreaContainer Members

        /// <summary>
        /// The splitter width is added unless the manager is initializing its component, in which
        /// case the control takes the pane size as given.
        /// </summary>
        void IDockAreaContainer.UpdateSize(Size newSize)
        {
            this.GetPaneDisplaySize(newSize, !this.DockManager.InitializingComponent);
        }

        DockAreaPane IDockAreaContainer.DockAreaPane
        {
            get { return this.DockAreaPane; }
        }
        Control IDockAreaContainer.Host
        {
            get { return this; }
        }

        UltraDockManager IDockAreaContainer.Manager
        {
            // Return the owner as a dock manager instead of hard casting it since
            // it may be a designable component
            get { return this.Owner as UltraDockManager; }
        }

        #endregion
    } // end of public class WindowDockingArea : DockControlBase
}
