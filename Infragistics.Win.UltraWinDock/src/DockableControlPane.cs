#region Using directives

using System;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;

using DefaultableBoolean = Infragistics.Win.DefaultableBoolean;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Drawing;
using System.Collections.Generic;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Describes properties and execution logic for pane of a <see cref="DockableControlPane"/>. 
	/// </summary>
	[Serializable()]
	public class DockableControlPane : DockablePaneBase, ISerializable
	{
        /// <summary>
        /// A value of (-1, -1) is the sentinel for an unset flyout size. It is the default for
        /// serialization and for ResetFlyoutSize.
        /// </summary>
        private static readonly System.Drawing.Size FlyoutSizeDefault = new System.Drawing.Size(-1, -1);		

        #region Private members

        private const bool					PinnedDefault = true;
        private const bool					IsMdiChildDefault = false;

        private DockableWindow				container;
		private Control						control				= null;
		private System.WeakReference		oldControl			= null;
		private string						controlName			= null;

        private EventHandler                containerEnterHandler = null;
        private EventHandler                containerLeaveHandler = null;
        private EventHandler                controlFocusChangeHandler = null;

        private bool                        enteredContainer = false;
		private Control						previousContainer = null;
		
		private System.Drawing.Size			flyoutSize = FlyoutSizeDefault;
		private bool						isMdiChild = false;		
		private System.Drawing.Icon			mdiChildIcon = null;
        private bool                        lastIsInViewState = false;
        private bool                        isUnpinning = false;

		private System.Drawing.Rectangle	originalBounds = System.Drawing.Rectangle.Empty;        
		private bool						pinned = true;

        // deserialization
        //
        int serializedCtrlPaneIndex = -1;

		#endregion Private members

        #region Constructor

        /// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="internalId">Internal id</param>
		/// <param name="floatingParentId">Internal id of floating parent pane</param>
		/// <param name="floatingIndex">Index of this pane in the panes collection of the floating parent pane</param>
		/// <param name="dockedParentId">Internal id of docked parent pane</param>
		/// <param name="dockedIndex">Index of this pane in the panes collection of the docked parent pane</param>
		public DockableControlPane( Guid internalId, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex ) 
			: base( internalId, floatingParentId, floatingIndex, dockedParentId, dockedIndex )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DockableControlPane()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="control">Control that is associated with this pane</param>
		public DockableControlPane( Control control ) : this( string.Empty, control )
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="key">Key that uniquely identifies this pane server</param>
		public DockableControlPane(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of this pane</param>
		/// <param name="control">Control that is associated with this pane</param>
		public DockableControlPane( string key, Control control ) : this( key, string.Empty, control )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of this pane</param>
		/// <param name="text">Tab text</param>
		public DockableControlPane( string key, string text ) : base( key, text )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">Unique key of this pane</param>
		/// <param name="text">Tab text</param>
		/// <param name="control">Control that is associated with this pane</param>
		public DockableControlPane( string key, string text, Control control ) : base( key, text )
		{
			this.control = control;
			if ( control != null )
			{
				this.controlName = control.Name;
				this.originalBounds = control.Bounds;
			}
		}
		#endregion	// Constructor

		#region Deserialization Ctor

		/// <summary>
		/// Constructor
		/// </summary>
		protected DockableControlPane( SerializationInfo info, StreamingContext context ) : base( info, context )
		{			
			// Entries are matched by name, so missing or unknown entries are skipped and the field
			// keeps its initializer default. GetObjectData writes Pinned only when it is false and
			// IsMdiChild only when it is true.
			foreach( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "ControlName":
						this.controlName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.controlName );
						break;

					case "FlyoutSize":
						this.flyoutSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.flyoutSize );
						break;
					
					case "OriginalControlBounds":
						this.originalBounds = (Rectangle)Utils.DeserializeProperty( entry, typeof( Rectangle ), this.originalBounds );
						break;

					case "Pinned":
						this.pinned = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.pinned );
						break;

					case "IsMdiChild":
						this.isMdiChild = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isMdiChild );
						break;
					
					case "MdiChildIcon":
						this.mdiChildIcon = (Icon)Utils.DeserializeProperty( entry, typeof( Icon ), this.mdiChildIcon );
						break;

                    case "ControlPaneIndex":
                        this.serializedCtrlPaneIndex = (int)Utils.DeserializeProperty(entry, typeof(int), this.serializedCtrlPaneIndex);
                        break;
				}
			}
		}

		#endregion // Deserialization Ctor

		#region Public Properties


		#region Control
		/// <summary>
		/// Gets or sets the control that is associated with this pane.
		/// </summary>
		[TypeConverter(typeof(Design.ControlPaneControlConverter))]
		[LocalizedCategory("LC_Appearance")]
		[MergableProperty(false)]
		[DefaultValue(null)]
		[LocalizedDescription("LD_DockableControlPane_P_Control")]
		public Control Control
		{
			get
			{
				// Once the control has been disposed it is held only weakly, so this returns the
				// disposed control while it is still alive and null after it is collected, and the
				// name lookup below is skipped.
				if ( this.oldControl != null )
				{
					return Utilities.GetWeakReferenceTarget( this.oldControl ) as Control;
				}
				// The control is resolved lazily by name, because a pane deserialized or created
				// with only a name has no manager to search until it is initialized. Once found,
				// it is reparented into the container.
				if ( this.control == null  &&
					this.controlName != null &&
					this.Manager != null ) 
				{
					this.control = this.Manager.GetControlFromName( this.controlName , false );
					if ( this.control != null )
					{
						this.controlName = this.control.Name;
						this.HookContainedControl( );
					}
				}
				return this.control;
			}
			set
			{
				// The comparison goes through the getter, so a pending name lookup is resolved
				// before deciding whether this is a change.
				if ( this.Control == value )
				{
					return;
				}
				this.oldControl = null;

				// IsBeingRepositioned is raised only when a control is assigned and the flag is
				// not already set, so only the call that set it clears it again below.
				bool isBeingRepositioned = value != null && !this.IsBeingRepositioned;
				if ( isBeingRepositioned )
					this.IsBeingRepositioned = true;

				// Unhooking must run while the field still holds the old control, because it reads
				// this.Control to detach handlers and to move that control back to its previous
				// parent.
				this.UnhookContainedControl( );
				this.control = value;
				
				if ( value is Control )
				{
					this.controlName = value.Name;
					this.originalBounds = value.Bounds;
				}
				else
				{
					this.controlName = null;
					this.originalBounds = System.Drawing.Rectangle.Empty;
				}

				if ( isBeingRepositioned )
					this.IsBeingRepositioned = false;

				// Hooking runs after the flag is cleared. It does nothing until a manager and a
				// container both exist.
				this.HookContainedControl( );

				this.PropertyChanged( PropertyIds.Control );
			}
		}
		#endregion //Control

		/// <summary>
		/// Gets whether this pane is active.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override bool IsActive
		{
			get
			{
				Control ctl = this.Control;
				// A control that is disposing is never reported as active, even if the manager
				// still tracks it.
				return ( ctl == null || ctl.Disposing || this.Manager == null ) ? false : this.Manager.IsActivePane( this );
			}
		}

        protected internal override bool IsUnpinned
        {
            get { return !this.Pinned; }
        }

		#region IsVisible
		/// <summary>
		/// Gets whether this pane is currently visible to the user.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ) ]
		public override bool IsVisible
		{
			get
			{
				DockableGroupPane parent = this.Parent;
                if (parent == null ||
                     this.Manager == null ||
                     this.Closed)
                    return false;

                DockAreaPane dockAreaPane = this.DockAreaPane;
                if (dockAreaPane == null || dockAreaPane.Closed)
                    return false;

                // A docked pane that is unpinned or shown as an MDI child is not drawn in its dock
                // area, so it counts as hidden. A floating pane is not checked for these states.
                if (dockAreaPane.DockedState == DockedState.Docked)
                {
                    if (this.IsUnpinned || this.IsMdiChild)
                        return false;
                }

                return !this.IsAncestorClosed;
			}
		}
		#endregion //IsVisible

		#region FlyoutSize
		/// <summary>
		/// Returns or sets the width and height of this <see cref="DockableControlPane"/> object when it is displayed as a flyout.
		/// </summary>
		[LocalizedDescription("LD_DockableControlPane_P_FlyoutSize")]
		[LocalizedCategory("LC_Appearance")]
		public Size FlyoutSize
		{
			get
			{
				return this.flyoutSize;
			}
			set
			{
				if (value == this.flyoutSize)
					return;

				this.InternalSetFlyoutSize(value);

				if (this.Manager != null)
					this.Manager.OnFlyoutSizeChanged(this);

				this.NotifyPropChange(PropertyIds.FlyoutSize);
			}
		}
		
		/// <summary>
		/// <c>Returns</c> true if the <see cref="FlyoutSize"/> has been changed from its default value.
		/// </summary>
		/// <returns>True if the property needs to be persisted.</returns>
		protected bool ShouldSerializeFlyoutSize()
		{
			return this.flyoutSize != FlyoutSizeDefault;
		}

        /// <summary>
        /// Resets the <see cref="FlyoutSize"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFlyoutSize()
		{
			this.FlyoutSize = FlyoutSizeDefault;
		}
		#endregion //FlyoutSize

		/// <summary>
		/// Gets or sets the initial size and location of the <see cref="Control"/> associated with this <see cref="DockableControlPane"/>.
		/// </summary>
		[Browsable( false )]
		public System.Drawing.Rectangle OriginalControlBounds
		{
			get
			{
				return this.originalBounds;
			}
			set
			{
				this.originalBounds = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="OriginalControlBounds"/> should be persisted (i.e., a control or control name is associated with this pane).
		/// </summary>
		/// <returns>Returns true if the <see cref="OriginalControlBounds"/> should be persisted.</returns>
		protected bool ShouldSerializeOriginalControlBounds() 
		{
			return ( this.control != null ||
				this.controlName != null );
		}

		#region IsFlyoutPaneDisplayed
		/// <summary>
		/// Returns true if this <see cref="DockableControlPane"/> object is currently displayed as a flyout.
		/// </summary>
		[Browsable( false )]
		public bool IsFlyoutPaneDisplayed
		{
			get
			{
				if ( this.Manager == null )
					return false;				
		
				return this.Manager.IsFlyoutPane( this );
			}
		}
		#endregion //IsFlyoutPaneDisplayed

		#region Pinned
		/// <summary>
		/// Returns or sets whether this pane is pinned. If false, then only the pane's caption is diplayed; the Control is displayed only when the pane is activated by the user.
		/// </summary>
		[LocalizedDescription( "LD_DockableControlPane_P_Pinned" )]
		[LocalizedCategory( "LC_Appearance" ), DefaultValue( true )]
		public bool Pinned
		{
			get
			{
				return this.pinned;
			}
			set
			{
				if ( this.pinned == value  )
				{
					return;
				}

				// if we are not yet initialized, then simply assign the value and return
				//
				if ( this.Manager == null )
				{
					this.pinned = value;
				
					return;
				}

				if ( value )
				{
					this.Pin( );
				}
				else 
				{
					this.Unpin( );
				}

			}
		}
		#endregion //Pinned

		#region IsMdiChild
		/// <summary>
		/// Returns or sets whether this pane is being displayed as an MDI child. 
		/// </summary>
		[LocalizedDescription("LD_DockableControlPane_P_IsMdiChild")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( false )]
		public bool IsMdiChild
		{
			get
			{
				if ( this.Manager == null )
					return this.isMdiChild;

				// The stored flag counts only while the manager's host can create MDI children. A
				// restored true value reads as false on a host that cannot.
				return this.Manager.CanCreateMdiChildForms ?
						   this.isMdiChild : false;
			}
			set
			{
				// Comparing against the effective getter means that setting false on a host
				// without MDI support returns early and does not throw.
				if ( value == this.IsMdiChild )
				{
					return;
				}
				
				if ( this.Manager == null )
				{
					this.isMdiChild = value;					
				}
				else 
				{
					if ( !this.Manager.CanCreateMdiChildForms )
						throw new NotSupportedException( "The owning 'UltraDockManager' must be associated with a Form whose 'IsMdiContainer' is set to true" );

					// The manager decides the resulting state, so the stored value can differ from
					// the value that was requested.
					this.isMdiChild = this.Manager.ToggleMdiChildState( this, value );
				}

				this.NotifyPropChange( PropertyIds.IsMdiChild );
			}
		}

		/// <summary>
		/// Returns or set the Icon that is displayed on this DockPane when it is being displayed as an MDI child.
		/// </summary>
		/// <remarks>
		/// <para>This property is only applicable if the <see cref="IsMdiChild"/> property of this pane is set to true.</para>
		/// </remarks>
		[DefaultValue( null )]
		[LocalizedDescription("LD_DockableControlPane_P_MdiChildIcon")]
		[LocalizedCategory("LC_Appearance")]
		public Icon MdiChildIcon
		{
			get
			{
				return this.mdiChildIcon;
			}
			set
			{
				if ( this.mdiChildIcon == value )
				{
					return;
				}
				this.mdiChildIcon = value;

				this.NotifyPropChange( PropertyIds.MdiChildIcon );
			}
		}
		#endregion //IsMdiChild

		#region IsInView
		/// <summary>
		/// Returns true when this pane is displaying its associated content.
		/// </summary>
		/// <remarks>
		/// <para>For example, when a <see cref="DockableControlPane"/> is unpinned, IsInView is false, since the associated control is not being displayed.</para>
		/// </remarks>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool IsInView
		{
			get
			{
				return this.IsInViewInternal;
			}
		}
		#endregion //IsInView

		#endregion // Public Properties

		#region Protected Properties

		#region ActualMaximumSize
		/// <summary>
		/// The maximum size of this pane.
		/// </summary>
		protected internal override System.Drawing.Size ActualMaximumSize 
		{ 
			get 
			{
				// Sizes not set explicitly on the pane fall back to the control's own limits.
				if ( !this.ShouldSerializeMaximumSize() && this.Control != null )
				{
					return this.Control.MaximumSize;
				}
				return this.MaximumSize; 
			} 
		}
		#endregion //ActualMaximumSize

		#region ActualMinimumSize
		/// <summary>
		/// The minimum size of this pane.
		/// </summary>
		protected internal override System.Drawing.Size ActualMinimumSize
		{
			get
			{
				if ( !this.ShouldSerializeMinimumSize() && this.Control != null )
				{
					return this.Control.MinimumSize;
				}
				return this.MinimumSize;
			}
		}
		#endregion //ActualMinimumSize

		#endregion //Protected Properties

        #region Internal Properties

        internal bool ContainsFloatingDockAreaCaption
        {
            get
            {
                // This is true only for a floating pane whose caption is shown and which is not
                // inside a sliding group or a split group with more than one pane. In that case
                // the pane's caption acts as the floating window's caption.
                if (this.DockedState != DockedState.Floating)
                    return false;

                if (this.SettingsResolved.ShowCaption == DefaultableBoolean.False)
                    return false;

                DockableGroupPane parent = this.Parent;

                while (parent != null)
                {
                    switch (parent.ChildPaneStyle)
                    {
                        case ChildPaneStyle.HorizontalSplit:
                        case ChildPaneStyle.VerticalSplit:
                            if (parent.Panes.Count > 1)
                                return false;
                            break;

                        case ChildPaneStyle.SlidingGroup:
                            return false;
                    }

                    parent = parent.Parent;
                }

                return true;
            }
        }
        

        internal DockableWindow Container
        {
            get
            {
                return this.container;
            }
            set
            {
                if ( this.container == value )
                    return;

                // The order matters: unhook the old window, assign, hook the new one, then
                // reparent the control into it. Reparenting needs the new container in place.
                this.UnhookContainer();
                this.container = value;
                this.HookContainer();
                this.HookContainedControl( );
            }
        }

		/// <summary>
		/// Returns the name of the control that is associated with this pane.
		/// </summary>
		/// <remarks>
		/// <para>If <see cref="Control"/> is null, the control with the matching name will be searched for in the parent <see cref="UltraDockManager.HostControl"/>s controls collection.</para>
		/// </remarks>
		internal string ControlName
		{
			get
			{
				Control ctl = this.Control;
				if ( ctl != null )
				{
					// The design-time site name is preferred because it is the name used to find
					// the control again.
					return ctl.Site != null ? ctl.Site.Name : ctl.Name;
				}
				return this.controlName;
			}
		}

        protected internal override DockControlBase ContainingControl 
        { 
            get
            {
                return this.Container;
            }
        }

        internal bool IsUnpinning
        {
            get
            {
                return this.isUnpinning;
            }
            set
            {
                this.isUnpinning = value;
            }
        }

        internal int SerializedControlPaneIndex
        {
            get
            {
                return this.serializedCtrlPaneIndex;
            }
        }

        internal bool ShowInNavigator
        {
            get
            {
                if (this.Manager == null ||
                    this.Closed ||
                    this.IsAncestorClosed ||
                    this.DockAreaPane == null)
                    return false;

                if (this.Parent == null)
                    return false;

                if (this.IsMdiChild)
                    return false;

                return true;
            }
        }

        #endregion //Internal Properties

        #region Protected Internal Properties
        #region UIRole
        /// <summary>
        /// Returns the <see cref="UIRole"/> object for the DockableControlPane.
        /// </summary>
        protected internal override UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.Manager, StyleUtils.Role.ControlPane);
            }
        } 
        #endregion //UIRole

        #region UIRoleContentArea
        /// <summary>
        /// Returns the <see cref="UIRole"/> object for the area that the content fills.
        /// </summary>
        protected internal override UIRole UIRoleContentArea
        {
            get
            {
                return StyleUtils.GetRole(this.Manager, StyleUtils.Role.ControlPaneContent);
            }
        } 
        #endregion //UIRoleContentArea
        #endregion //Protected Internal Properties

        #region Private Properties

        

        private EventHandler ContainerEnterHandler
        {
            get
            {
                if (this.containerEnterHandler == null)
                    this.containerEnterHandler = new EventHandler(this.OnContainerEnter);

                return this.containerEnterHandler;
            }
        }

        private EventHandler ContainerLeaveHandler
        {
            get
            {
                if (this.containerLeaveHandler == null)
                    this.containerLeaveHandler = new EventHandler(this.OnContainerLeave);

                return this.containerLeaveHandler;
            }
        }

        private EventHandler ControlFocusChangeHandler
        {
            get
            {
                if (this.controlFocusChangeHandler == null)
                    this.controlFocusChangeHandler = new EventHandler(this.OnControlFocusChanged);

                return this.controlFocusChangeHandler;
            }
        }
        #endregion //Private Properties

		#region Base Class Overrides

        #region Activate
        /// <summary>
		/// Activates this <see cref="DockablePaneBase"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method asks the owning <see cref="UltraDockManager"/> to activate this pane. 
        /// It returns false if this pane is not associated with an <see cref="UltraDockManager"/>.</para>
		/// </remarks>
		public override bool Activate()
		{
            if (this.Manager == null)
                return false;

            return this.Manager.ActivatePane(this, true);
		}

		#endregion //Activate

        #region Flyout
        /// <summary>
        /// Displays this <see cref="DockableControlPane"/> object as a flyout. 
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Note</b> The <see cref="Pinned"/> property must be set to false before using this method is called.</para>
        /// <para class="body"><b>Note</b> The <see cref="UltraDockManager"/> object instance must be assigned to the <b>DockManager</b> property for this method to function.</para>
        /// </remarks>
        public void Flyout()
        {
            this.Flyout(true, true);
        }

        /// <summary>
        /// Displays this <see cref="DockableControlPane"/> object as a flyout. 
        /// </summary>
        /// <param name="slide">Boolean which determines if the flyout will be displayed with sliding.</param>
        /// <remarks>
        /// <para class="body"><b>Note</b> The <see cref="Pinned"/> property must be set to false before using this method is called.</para>
        /// <para class="body"><b>Note</b> The <see cref="UltraDockManager"/> object instance must be assigned to the <b>DockManager</b> property for this method to function.</para>
        /// </remarks>
        public void Flyout(bool slide)
        {
            this.Flyout(slide, true);
        }

        /// <summary>
        /// Displays this <see cref="DockableControlPane"/> object as a flyout. 
        /// </summary>
        /// <param name="slide">Boolean which determines if the flyout will be displayed with sliding.</param>
        /// <param name="activate">Boolean which determines if the flyout will be displayed and given focus.</param>
        /// <remarks>
        /// <para class="body"><b>Note</b> The <see cref="Pinned"/> property must be set to false before using this method is called.</para>
        /// <para class="body"><b>Note</b> The <see cref="UltraDockManager"/> object instance must be assigned to the <b>DockManager</b> property for this method to function.</para>
        /// </remarks>
        public virtual void Flyout(bool slide, bool activate)
        {
            if (this.Pinned)
                throw new NotSupportedException(SR.GetString("LE_V2_Exception_1"));

            if (this.Manager == null)
                throw new NotSupportedException(SR.GetString("LE_V2_Exception_2"));

            this.Manager.ShowFlyoutPane(this, activate, slide);
        }
        #endregion //Flyout

		#region GetObjectData
		/// <summary>
		/// Populates a serialization information object with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> object to populate.</param> 
		/// <param name="context">The destination of the serialization.</param> 
		[SecurityPermission( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			if ( this.ControlName != null )
			{
				Utils.SerializeProperty( info, "ControlName", this.ControlName );
			}
			// Values still at their defaults are omitted. This keeps the stream small, and the
			// deserialization constructor restores the defaults from the field initializers.
			if ( this.ShouldSerializeFlyoutSize() )
			{
				Utils.SerializeProperty( info, "FlyoutSize", this.flyoutSize );
			}
			if ( this.ShouldSerializeOriginalControlBounds() )
			{
				Utils.SerializeProperty( info, "OriginalControlBounds", this.originalBounds );
			}
			if ( this.pinned == false )
			{
				Utils.SerializeProperty( info, "Pinned", this.pinned );
			}
			if ( this.isMdiChild == true )
			{
				Utils.SerializeProperty( info, "IsMdiChild", this.isMdiChild );
			}
			if ( this.mdiChildIcon != null )
			{
				Utils.SerializeProperty( info, "MdiChildIcon", this.mdiChildIcon );
			}

            // serialize the index of this control pane to allow for it to be deserialized
            // prior to the pane it belongs to
            //
            if (this.Manager != null)
                Utils.SerializeProperty(info, "ControlPaneIndex", this.Manager.ControlPanes.IndexOf(this));
        }
		#endregion // GetObjectData

		#region Reset
        /// <summary>
        /// Causes relevant properties of this object to be reset to their default value.
        /// </summary>
        /// <remarks>
        /// <para class="body">The following properties will be set to their default value: <see cref="Control"/>, <see cref="Pinned"/>, <see cref="FlyoutSize"/>, <see cref="IsMdiChild"/> and <see cref="MdiChildIcon"/>.</para>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			base.Reset();

			// Control is cleared first so the control returns to its previous parent before the
			// pin and MDI states change.
			this.Control = null;			
			// With a manager present this calls Pin. IsMdiChild is reset afterwards, and it throws
			// only if MDI is requested on a host without MDI support.
			this.Pinned = true;
			this.FlyoutSize = FlyoutSizeDefault;
			this.IsMdiChild = false;
			this.MdiChildIcon = null;
		}
		#endregion // Reset

		#region Pin
        /// <summary>
        /// Sets the <see cref="Pinned"/> property of this <see cref="DockableControlPane"/> to true.
        /// </summary>
		public override void Pin()
		{
            // Keep track of whether this pane is active so that it can be
            // reactivated after being pinned and focus is not lost.
            //
            bool wasActive = this.IsActive;

			base.Pin( );

			if ( this.Manager != null )
				this.Manager.PinPane( this );

			this.pinned = true;

            DockableGroupPane pane = this.Parent;

			if ( pane != null)
            {
                // The tab may have been removed while the pane was unpinned. The Contains check
                // stops it from being added twice.
                if ( !pane.TabInfo.Tabs.Contains( this.Tab ) )
                    pane.TabInfo.Tabs.Add( this.Tab );
			}
            
            this.VerifyIsInViewState();

			if ( !this.Closed )
				this.Show( );

			if ( pane != null )
			{
				pane.SyncPaneSize( );				

                // Make sure the child elements of the containing control are verified
                // so the tabs are created.
                //
                DockControlBase controlBase = pane.ContainingControl;
                // The main element may be absent when the control has no element created yet.
                if (controlBase != null)
                {
                    UIElement mainElement = ((Infragistics.Win.IUltraControlElement)controlBase).MainUIElement;

                    if (mainElement != null)
                        mainElement.VerifyChildElements();
                }
            }

            if (wasActive)
                this.Activate();

            this.NotifyPropChange(PropertyIds.Pinned);
		}

		#endregion //Pin

		#region Unpin
        /// <summary>
        /// Sets the <see cref="Pinned"/> property of this <see cref="DockableControlPane"/> to false.
        /// </summary>
		public override void Unpin()
		{
			base.Unpin();

            // A pane that is being displayed as an MDI child cannot be unpinned.
            if (this.IsMdiChild)
	        {
                throw new NotSupportedException( "A pane whose 'IsMdiChild' is true cannot be unpinned." );
            }

			if ( this.Manager != null )
				this.Manager.UnpinPane( this );
			
            this.pinned = false;

            this.VerifyIsInViewState();

            this.NotifyPropChange( PropertyIds.Pinned );
		}

		#endregion //Unpin

		#region ToString

		/// <summary>
		/// Overrides <see cref="Object.ToString()"/>
		/// </summary>
		/// <returns></returns>
		public override string ToString( )
		{
			// Despite its name, this flag is true when the pane is unpinned. It selects the
			// unpinned-state suffix.
			bool isPinned = !this.Pinned;
			bool hasKey = this.Key != null && this.Key.Length > 0;
			Control control = this.Control;
			bool hasControl = ( control != null );
			string unPinnedState = string.Empty;
			if ( isPinned )
			{
				unPinnedState = SR.GetString("DockableControlPaneUnpinnedState");
			}

			if ( hasControl && isPinned && hasKey )
				return string.Format( @"DockableControlPane ({0}) - {1} [{2}]", control.Name, this.Key, unPinnedState );
			if ( hasControl && hasKey )
				return string.Format( @"DockableControlPane ({0}) - {1}", control.Name, this.Key);
			if ( hasControl && isPinned )
				return string.Format( @"DockableControlPane ({0}) [{1}]", control.Name, unPinnedState );
			if ( hasKey && isPinned )
				return string.Format( @"DockableControlPane - {0} [{1}]", this.Key, unPinnedState );
			if ( hasControl)
				return string.Format( @"DockableControlPane ({0})", control.Name );
			if ( isPinned )
				return string.Format( @"DockableControlPane [{0}]", unPinnedState );
			return "DockableControlPane";
		}
		#endregion //ToString

		#region InitControl

        /// <summary>
        /// Associates internal instance of control with the host form as specified
        /// by manager argument. Initializes association of control with panes
        /// and panes with control.
        /// </summary>
        /// <param name="manager">The ultra dock manager to initialize with.</param>
		protected internal override void InitControl( UltraDockManager manager )
		{
			// If the same manager is assigned again, nothing happens, so hooking is never repeated
			// and handlers are not attached twice.
			if ( manager == this.Manager )
				return;

			base.InitControl( manager );

			// A floating pane is forced to be pinned and not an MDI child. isMdiChild is written
			// directly so the manager is not asked to toggle any form.
			if ( this.DockAreaPane != null && this.DockedState == DockedState.Floating )
			{
				this.Pinned = true;
				this.isMdiChild = false;
			}
			
			if ( this.Manager != null )
			{
				this.HookContainedControl();
			}
			else 
			{
				this.UnhookContainedControl();
			}

            // When IsActive is true a manager always exists, because IsActive returns false when
            // Manager is null.
            if ( this.IsActive )
                this.Manager.NotifyPossibleActivePaneChange();
		}

		#endregion //InitControl

		#region CanParent

        /// <summary>
        /// <b>DockableControlPane</b> can contain no panes and thus will always return false.
        /// </summary>
        /// <param name="pane">The pane that could contain this pane in its panes collection.</param>
        /// <returns>False.</returns>
		protected internal override bool CanParent( DockablePaneBase pane )
		{
			return false;
		}

		#endregion //CanParent

		#region DirtyUIElement

	    /// <summary>
		/// Marks this pane's UIElement dirty.
		/// </summary>
		protected internal override void DirtyUIElement( )
		{
			base.DirtyUIElement( );

            IUltraControlElement containerUIE = this.Container;

            if (containerUIE != null && containerUIE.MainUIElement != null)
            {
                ((UIElement)containerUIE.MainUIElement).DirtyChildElements(true);
            }
		}
		#endregion //DirtyUIElement
		
		#region InvalidateUIElement

        /// <summary>
        /// Invalidates this pane's UIElement.
        /// </summary>
        protected internal override void InvalidateUIElement()
        {
            base.InvalidateUIElement();

            IUltraControlElement containerUIE = this.Container;

            if (containerUIE != null && containerUIE.MainUIElement != null)
            {
                ((UIElement)containerUIE.MainUIElement).Invalidate();
            }
        }
		#endregion //InvalidateUIElement

        #region HideControls

        /// <summary>
        /// Called to hide the control associated with this pane.
        /// </summary>
		protected internal override void HideControls( )
		{
			// Only pinned panes are hidden this way. Moving the window to x = -10000 keeps it
			// created and visible but off screen, for managers that do not hide windows that are
			// not in view.
			if ( this.Container != null && 
					this.Pinned )
			{
                if (this.Manager != null && this.Manager.HideDockableWindowsNotInView)
                {
                    this.Manager.SetControlVisibility(this.Container, false);
                }
                else
                    // reposition the window offscreen
                    //
                    this.Container.Left = -10000;
			}
		}
		#endregion // HideControls

		#region CreateNewPane

        /// <summary>
        /// Creates new instance of control pane.
        /// </summary>
        /// <returns></returns>
		protected internal override DockablePaneBase CreateNewPane( )
		{
			return new DockableControlPane();
		}

		#endregion //CreateNewPane

        #region DP-to-XP Generalized Serialization Enhancements

        #region InitializeFrom

        /// <summary>
        /// Initializes this instance from the specified pane.
        /// </summary>
        /// <param name="source">The pane to initialize from.</param>
        /// <param name="categories">The property categories that determine which properties should be copied from the source pane.</param>
        protected internal override void InitializeFrom(DockablePaneBase source, PropertyCategories categories)
        {
            // If no categories are specified, there is nothing to do.
            if (categories == PropertyCategories.None)
                return;

            base.InitializeFrom(source, categories);

            // If the source pane was not of the expected type, we cannot proceed.
            DockableControlPane controlPane = source as DockableControlPane;
            if (controlPane == null)
                return;

            // General
            if ((categories & PropertyCategories.General) != 0)
            {
                // The control itself is not copied, only its name. It is resolved lazily through
                // the Control getter.
                this.controlName = controlPane.ControlName;
                this.flyoutSize = controlPane.FlyoutSize;
                this.originalBounds = controlPane.originalBounds;
                this.pinned = controlPane.Pinned;
            }
        } 
        #endregion //InitializeFrom

        internal void InitializePinnedState(bool pinnedState)
        {
            // The pinned flag is set without calling Pin or Unpin, so no manager work is done and
            // no change notification is raised.
            this.pinned = pinnedState;
        }

        #endregion //DP-to-XP Generalized Serialization Enhancements
        #endregion //Base Class Overrides

		#region Internal Methods

		/// <summary>
		/// This is an internal method used primarily by the UltraDockManager to set the fly-out size.  
		/// It assigns the value without raising a property change notification, since a fly-out size
		/// set by the manager is not a change made to the pane by the user.
		/// </summary>
		internal void InternalSetFlyoutSize(Size newFlyoutSize)
		{
			this.flyoutSize = newFlyoutSize;
		}

        internal override void OnIsInViewChanged()
        {
            this.FireIsInViewEventIfNecessary();
        }

        internal void FireIsInViewEventIfNecessary()
        {
            UltraDockManager manager = this.Manager;
            // The event fires only when the state actually changes, and only while events are not
            // suspended. While events are suspended, the cached state is not updated, so a later
            // call reports the net change once.
            if (this.lastIsInViewState != this.IsInView && manager != null && !manager.AreIsInViewEventsSuspended)
            {
                this.lastIsInViewState = this.IsInView;

                if (this.IsInView)
                    manager.FireEvent(DockManagerEventIds.PaneDisplayed, new PaneDisplayedEventArgs(this));
                else
                    manager.FireEvent(DockManagerEventIds.PaneHidden, new PaneHiddenEventArgs(this));
            }
        }

        internal override bool CalculateIsInView()
        {
            if (this.Manager == null || this.Manager.Visible == false)
                return false;

            // Precedence: MDI display first, then unpinned flyout, then the base rules for docked
            // or floating.
            if (this.IsMdiChild)
                return this.IsVisibleInMdiChild;

            if (this.IsUnpinned)
                return this.IsFlyoutPaneDisplayed;

            return base.CalculateIsInView();
        }

		#endregion //Internal Methods

        private void OnControlFocusChanged(object sender, EventArgs e)
        {
            // whenever the control associated with this pane gets the focus, check to see if 
            // any pane needs to be activated
            //
            if (this.Manager != null)
                this.Manager.NotifyPossibleActivePaneChange();
        }

        private void OnContainerEnter( object sender, EventArgs e )
        {
            this.enteredContainer = true;
           
            // On focus entry, activation can be turned off through PreventPaneSelectionOnFocus. On
            // leave, the manager is always notified so it can clear the active pane.
            if (this.Manager != null && this.Manager.PreventPaneSelectionOnFocus == false )
               this.Manager.NotifyPossibleActivePaneChange();
        }

        private void OnContainerLeave( object sender, EventArgs e )
        {
            this.enteredContainer = false;

            if (this.Manager != null)
                this.Manager.NotifyPossibleActivePaneChange();
        }

        private void HookContainer()
        {
            if (this.container == null)
                return;

            if (this.Manager == null || this.Manager.IsDesignMode == false )
            {
                this.container.Enter += this.ContainerEnterHandler;
                this.container.Leave += this.ContainerLeaveHandler;
            }

            // The back-reference from the window to the pane is set even in design mode. Only the
            // Enter and Leave handlers are skipped there.
            this.container.ControlPane = this;
        }

        private void UnhookContainer()
        {
            if (this.container == null)
                return;

            // This uses the same design-mode test as HookContainer, so the handlers removed are
            // exactly the ones that were added.
            if (this.Manager == null || this.Manager.IsDesignMode == false )
            {
                this.container.Enter -= this.ContainerEnterHandler;
                this.container.Leave -= this.ContainerLeaveHandler;
            }

            // The contained control is released before the container reference changes, so it goes
            // back to its previous parent instead of staying inside a window that is no longer
            // this pane's.
            this.UnhookContainedControl();

            if (this.container != null)
                this.container.ControlPane = null;
        }

		/// <summary>
		/// Called when one of this pane's properties was modified.
		/// </summary>
		/// <param name="propId">Modified property.</param>
		protected override void PropertyChanged( PropertyIds propId )
		{
			switch ( propId )
			{
				case PropertyIds.Closed:
					Control ctl = this.Container;
					// An MDI child's window visibility is controlled through its MDI form, so it
					// is skipped here.
					if ( ctl != null && !this.IsMdiChild )
					{
                        if ( this.Manager != null )
                            this.Manager.SetControlVisibility( ctl, this.IsVisible );
                        else
						    ctl.Visible = this.IsVisible;
					}
					if ( this.Closed )
					{
						// A closed pane is re-pinned so that it is pinned when it is shown again.
						this.Pinned = true;
					}
					break;

				case PropertyIds.Pinned:
					// Unpinning a closed pane reopens it. Together with the Closed case, a pane is
					// never both closed and unpinned.
					if ( !this.Pinned && this.Closed ) 
					{
						this.Closed = false;
					}
					break;
			}

			base.PropertyChanged( propId );
		}
	

		#region Private Methods
		private void HookContainedControl( )
		{
			Control ctl = this.Control;
			UltraDockManager manager = this.Manager;
			if ( ctl != null && manager != null && 
				 this.Container != null )
			{
				// The original parent is remembered only if it is not a docking control, so an
				// unhook puts the control back on its real parent rather than on another docking
				// window.
				Control parent = Utilities.GetParent( ctl );
				if ( (parent is DockControlBase) == false )
					this.previousContainer = parent; 

				// The control is moved into this pane's docking window. Focus and dispose handlers
				// are attached only at run time, which matches the design-mode check in
				// UnhookContainedControl.
				manager.ReparentControl( ctl, this.Container );
				if ( this.IsActive )
					manager.NotifyPossibleActivePaneChange();

                if (manager.IsDesignMode == false)
                {
                    ctl.GotFocus += this.ControlFocusChangeHandler;
                    ctl.LostFocus += this.ControlFocusChangeHandler;

                    // useful, so that the pane associated with a
                    // control can be removed when the control is disposed.
                    //
                    ctl.Disposed += new EventHandler(OnControlDisposed);
                }
			}
		}

		private void UnhookContainedControl( )
		{
			Control ctl = this.Control;
			UltraDockManager manager = this.Manager;
			if ( ctl != null )
			{

                if (manager == null || manager.IsDesignMode == false)
                {
                    ctl.GotFocus -= this.ControlFocusChangeHandler;
                    ctl.LostFocus -= this.ControlFocusChangeHandler;

                    // A new delegate can be used for removal because delegate equality compares
                    // the target and the method, so this detaches the handler added by
                    // HookContainedControl.
                    ctl.Disposed -= new EventHandler(OnControlDisposed);
                }
				//make sure the manager is not disposing during the dispose process
				if ( manager != null && 
					 !ctl.IsDisposed && !ctl.Disposing && 
					 ( !manager.IsDisposing || manager.IsDesignMode ) ) 
				{
					if ( this.previousContainer != null )
						manager.ReparentControl( ctl, this.previousContainer ); 
					else
						manager.ReparentControl( ctl, manager.HostControl );
					
					// The saved bounds are left alone while loading a layout from a stream, so the
					// layout being applied is not overwritten. An empty rectangle means no bounds
					// were captured.
					if ( !this.originalBounds.IsEmpty && !manager.IsLoadingFromStream )
					{
						ctl.Bounds = this.originalBounds;						
					}
				}
			}
		}

        private void OnControlDisposed(object sender, EventArgs e)
        {
            if (this.control != null)
            {
                // A weak reference keeps the disposed control reachable through the Control getter
                // without keeping it alive.
                this.oldControl = new System.WeakReference(this.control);
                this.control = null;
            }

            // While the manager is disposing, removal is skipped so that the ControlPanes
            // collection is not modified during the manager's own teardown.
            if (this.Manager != null && 
                this.Manager.IsDisposing == false)
                this.Manager.ControlPanes.Remove(this);
        }

        #endregion //Private Methods

        #region Private/Internal Methods

        #region EnteredContainer

        internal bool EnteredContainer
        {
            get
            {
                return this.enteredContainer;
            }
        } 

        #endregion //EnteredContainer

        #region ContainsFocus

        internal bool ContainsFocus
        {
            get
            {
                // This reads the field directly, so it does not trigger the Control getter's name
                // lookup.
                return this.container != null && this.container.ContainsFocus;
            }
        }

        #endregion //ContainsFocus

        #endregion //Private/Internal Methods
        #region ISERIALIZABLE MEMBERS
		#region GetObjectData
		/// <summary>
		/// Implements <see cref="ISerializable.GetObjectData"/>
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// This forwards to the public virtual GetObjectData, so subclasses that override it
			// are also used for explicit interface calls.
			this.GetObjectData( info, context );
		}
		#endregion	// GetObjectData
		#endregion	// ISERIALIZABLE MEMBERS
	}
}
