using System;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using Infragistics.Win.UltraWinDock;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The base class for all things that can be docked.
	/// </summary>
	/// <seealso cref="DockableControlPane">DockableControlPane</seealso>
	/// <seealso cref="DockablePaneCollection">DockableControlPaneCollection</seealso>
	[Serializable, TypeConverter(typeof(PaneBaseConverter))]
	public abstract class DockablePaneBase : KeyedSubObjectBase, ISerializable, ICloneable, IDeserializationCallback, Infragistics.Win.UltraWinTabs.ITabItem
	{
		#region Member Variables

		private const bool ClosedDefault = false;
		internal const int ParentIndexDefault = -1;
		private const bool MaximizedDefault = false;
		private const bool MinimizedDefault = false;

		private UltraDockManager manager;
		private readonly Guid internalId;
		private string internalIdString;
		private bool closed;
		private DockableGroupPane parentDocked;
		private DockableGroupPane parentFloating;
		private bool maximized;
		private bool minimized;
		private PaneSettings settings;
		private PaneSettingsResolved settingsResolved;
		private DockablePaneBase.PaneMetrics metrics;
		private bool initialized;
		private bool automaticallyGenerated;
		private bool isBeingRepositioned;
		private bool suspendPaneLayout;
		private bool shouldUpdateSizeField;
		private bool isInView;
		private bool isPromotingToParentGroup;
		private bool synchronizingPaneSize;

		private Size minimumSize = DefaultSize;
		private Size maximumSize = DefaultSize;
		private Size dockedSize = Size.Empty;
		private Size floatingSize = Size.Empty;
		private Infragistics.Win.AppStyling.StylePropertyCache propertyCache = new Infragistics.Win.AppStyling.StylePropertyCache( StyleUtils.PaneCachePropertyCount );
		private Size contentsAreaSize = Size.Empty;
		private Size size = DefaultSize;
		private Size displaySize = DefaultSize;

		internal static readonly Size DefaultSize = Size.Empty;
		internal static readonly Size DefaultResolvedSize = new Size( 100, 100 );

		#endregion Member Variables

		// SSP 5/23/05 BR04144
		// Used when creating a new pane by cloning an existing pane. By default when a 
		// new pane is created it would get a new unique ID. This prevents that. Don't
		// pass Guid.Empty.
		//
		protected DockablePaneBase( Guid internalId, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex )
		{
			// An empty ID means a new unique ID is generated. A non-empty ID keeps the same
			// identity, which lets a copy stand in for the pane it replaces.
			if ( Guid.Empty == internalId )
				this.internalId = Guid.NewGuid( );
			else
				this.internalId = internalId;
			// Parent links are stored as IDs and indexes and are resolved lazily through the
			// manager (see ParentDocked and ParentFloating).
			this.serializedFloatingParentId = floatingParentId;
			this.serializedDockedParentId = dockedParentId;
			this.floatingParentIndex = floatingIndex;
			this.dockedParentIndex = dockedIndex;
		}

		/// <summary>
		/// Initializes a new instance of the DockablePaneBase class
		/// </summary>
		protected DockablePaneBase( ) : this( null )
		{
		}

		/// <summary>
		/// Initializes a new instance of the DockablePaneBase class.
		/// </summary>
		/// <param name="key">The key associated with the new pane.</param>
		protected DockablePaneBase( string key ) : base( key )
		{
			this.internalId = Guid.NewGuid( );
		}

		/// <summary>
		/// Initializes a new instance of the DockablePaneBase class.
		/// </summary>
		/// <param name="key">The key associated with the new pane.</param>
		/// <param name="text">The text associated with the new pane.</param>
		protected DockablePaneBase( string key, string text ) : this( key )
		{
			this.text = text;
		}

		/// <summary>
		/// Special constructor. Used for deserialization of this object
		/// </summary>
		/// <param name="info">The SerializationInfo that contains the serialized data.</param>
		/// <param name="context">The StreamingContext associated with the serialized data.</param>
		/// <exclude />
		protected DockablePaneBase( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			// Entries are read by name, so unknown names are ignored and missing ones keep their
			// field defaults. This keeps older and newer layouts loadable.
			SerializationInfoEnumerator e = info.GetEnumerator( );
			SerializationEntry entry;
			while (e.MoveNext())
			{
				entry = e.Current;

				switch (entry.Name)
				{
					case "Tag":
						this.DeserializeTag(entry);
						break;

					case "Closed":
						closed = (bool)Utils.DeserializeProperty(entry, typeof(bool), closed); 
						break;

					case "Settings":
						settings = (PaneSettings)Utils.DeserializeProperty(entry, typeof(PaneSettings), settings);
						break;
					case "Maximized":
						maximized = (bool)Utils.DeserializeProperty(entry, typeof(bool), maximized); 
						break;
					case "Minimized":
						minimized = (bool)Utils.DeserializeProperty(entry, typeof(bool), minimized); 
						break;
					case "MaximumSize":
						maximumSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), maximumSize); 
						break;
					case "MinimumSize":
						minimumSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), minimumSize); 
						break;
					case "Text":
						text = (string)Utils.DeserializeProperty(entry, typeof(string), text);
						break;
					case "TextTab":
						textTab = (string)Utils.DeserializeProperty(entry, typeof(string), textTab);
						break;
					case "ToolTipCaption":
						toolTipCaption = (string)Utils.DeserializeProperty(entry, typeof(string), toolTipCaption); 
						break;
					case "ToolTipTab":
						toolTipTab = (string)Utils.DeserializeProperty(entry, typeof(string), toolTipTab); 
						break;
					case "Id":
						// The saved ID replaces the one generated at construction. This matters
						// because other panes refer to this one by its ID.
						internalId = (Guid)Utils.DeserializeProperty(entry, typeof(Guid), internalId);
						break;
					case "FloatingParentId":
						serializedFloatingParentId = (Guid)Utils.DeserializeProperty(entry, typeof(Guid), serializedFloatingParentId); 
						break;
					case "DockedParentId":
						serializedDockedParentId = (Guid)Utils.DeserializeProperty(entry, typeof(Guid), serializedDockedParentId); 
						break;
					case "Size":
						size = (Size)Utils.DeserializeProperty(entry, typeof(Size), size);
						break;
					case "FloatingSize":
						floatingSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), floatingSize);
						break;
					case "DockedSize":
						dockedSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), dockedSize);
						break;
					case "Key":
						this.Key = (string)Utils.DeserializeProperty(entry,
							typeof(string), this.Key);
						break;								
				}
			}
		}	

		#region manager

		/// <summary>
		/// Provides a reference to the manager object that encapsulates the Pane.
		/// </summary>
		/// <remarks>
		/// Panes must be attached to managers. When they are, this property returns the attached manager.
		/// That manager may be, in turn, attached to other panes and controls.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDockManager Manager
		{
			get
			{
				return this.manager;
			}
		}		


		#endregion Manager

		/// <summary>
		/// Gets a boolean indicating whether the pane is selected or not.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property returns an indication of whether or not the object is currently the active object. If it is an object that
		/// has focus as an active object, this property will return true. However, if the object is identified as being a part of 
		/// another container of child object that owns focus, this property will return false. This property effectively indicates
		/// whether or not the object has focus as either Control.Focused or Control.ContainsFocus, depending on the underlying
		/// composition of the object.
		/// </p>
		/// <p class="body">
		/// In the case of DockableControlPane objects, this property indicates whether or not the control associated with the pane has focus.
		/// For any DockablePaneBase object, this property can be programatically set to true by calling the Activate method.
		/// </p>
		/// <seealso cref="DockablePaneBase.Activate"/>
		/// </remarks>
		[Browsable(false)]
		public abstract bool IsActive{get;}

		/// <summary>
		/// Returns a boolean indicating whether the pane is currently visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Since DockablePaneBase objects can be docked to the Docking Area Pane, they can be hidden by another
		/// DockablePaneBase object that was displayed previously. If a pane is docked in hidden state, the Visible property will
		/// be true, but IsVisible will be false.
		/// </p>
		/// <p class="body">
		/// This property may also be false if the DockablePaneBase object itself whoes Visible property is false.
		/// </p>
		/// <seealso cref="DockablePaneBase.Manager"/>
		/// </remarks>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public abstract bool IsVisible{ get; }

		#region Subclasses need to implement

		/// <summary>
		/// Forcibly sets the selected attribute of the DockablePane object to true. This serves the same purpose as Form.Active.
		/// </summary>
		/// <returns>
		/// A boolean indicating when the object was successfully activated.
		/// </returns>
		/// <remarks>
		/// <p class="body">
		/// When called, this method will change the IsActive property of the DockablePaneBase object on which it is called.
		/// It will also effectivly call focus the control hosted by the DockablePane object including the Infragistics.Win.UtraWinTree.UltraTree,
		/// Infragistics.Win.UtraWinTab.UltraTab and Infragistics.Win.UtraWinListBar.UltraListBar controls.
		/// </p>
		/// <seealso cref="DockablePaneBase.IsActive"/>
		/// </remarks>
		public abstract bool Activate();

		/// <summary>
		/// Factory method: Creates a new pane and returns it.	
		/// </summary>
		/// <returns></returns>
		protected internal abstract DockablePaneBase CreateNewPane( );

		/// <summary>
		/// Hides the controls associated with the pane.
		/// </summary>
		protected internal abstract void HideControls( );

		/// <summary>
		/// Returns whether the specified pane can be a child of this pane.
		/// </summary>
		/// <param name="pane"></param>
		/// <returns></returns>
		protected internal abstract bool CanParent( DockablePaneBase pane );
		/// <summary>
		/// Gets the control that contains the pane.
		/// </summary>
		protected internal abstract DockControlBase ContainingControl
		{
			get;
		}

		#endregion Subclasses need to implement

		#region Serialization Support - tag property


		// BF 9.13.02 Iteration Serialization Support
		private Guid serializedDockedParentId = Guid.Empty;
		private Guid serializedFloatingParentId = Guid.Empty;

		// BF 3.10.03 FCS Iteration serialization.
		private int floatingParentIndex = ParentIndexDefault;
		private int dockedParentIndex = ParentIndexDefault;


		#endregion Serialization Support - tag property

		#region Closed

		/// <summary>
		/// Gets/sets whether the pane is closed.
		/// </summary>
		[
		RefreshProperties( RefreshProperties.Repaint ),
		LocalizedCategory("LC_Appearance"),
		DefaultValue( false ),
		LocalizedDescription("LD_DockablePaneBase_P_Closed")
		]
		public virtual bool Closed
		{
			get
			{
				return this.closed;
			}
			set
			{
				if ( this.closed == value )
					return;

				UltraDockManager manager = this.Manager;

				try
				{
					// IsInView events are suspended while the state changes and resumed in
					// finally. The in-view changes made below are then reported once, after the
					// pane has reached a consistent state.
					if ( null != manager )
						manager.SuspendIsInViewEvents( );

					// Controls are hidden before the flag is set, so nothing stays on screen for a
					// pane that already reports itself closed.
					if ( value )
						this.HideControls( );

					this.closed = value;

					// When reopening, the control visibility is refreshed only after the flag is
					// cleared, because the manager reads the new Closed value.
					if ( ! value && null != manager )
						manager.UpdateControlPaneVisibility( this );

					if ( null != manager )
						manager.OnPaneClosed( this );

					// A closed pane is simply out of view. A reopened pane recalculates in view
					// starting from its dock area, so siblings and ancestors whose visibility
					// depends on it are updated too.
					if ( this.closed )
						this.SetIsInView( false );
					else
					{
						DockAreaPane area = this.DockAreaPane;
						if ( null != area )
							area.VerifyIsInViewState( true );
						else
							this.VerifyIsInViewState( );
					}
				}
				finally
				{
					if ( null != manager )
						manager.ResumeIsInViewEvents( false );
				}

				// Raised outside the suspend block, after IsInView events have been resumed.
				this.PropertyChanged( PropertyIds.Closed );
			}
		}

		#endregion Closed

		#region Settings

		/// <summary>
		/// Gets the settings object of the pane.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		LocalizedDescription("LD_DockablePaneBase_P_Settings"),
		LocalizedCategory("LC_Appearance")
		]
		public PaneSettings Settings
		{
			get
			{
				// Settings are created lazily and bound to the manager if one is already attached.
				// InitControl binds them later otherwise.
				if ( null == this.settings )
				{
					this.settings = new PaneSettings( );

					if ( null != this.Manager )
						this.settings.InitControl( this.Manager );

					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Returns whether the settings object has been created.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		EditorBrowsable( EditorBrowsableState.Advanced ),
		Browsable( false )
		]
		public bool HasSettings
		{
			get
			{
				return null != this.settings;
			}
		}

		/// <summary>
		/// Returns whether the Settings property should be serialized.
		/// </summary>
		protected bool ShouldSerializeSettings( )
		{
			return null != this.settings && this.settings.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the Settings property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSettings( )
		{
			if ( null != this.settings )
				this.settings.Reset( );
		}

		/// <summary>
		/// Gets the resolved settings of the pane.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )
		]
		public PaneSettingsResolved SettingsResolved
		{
			get
			{
				if ( null == this.settingsResolved )
					this.settingsResolved = new PaneSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		#endregion Settings

		#region Relationships

		/// <summary>
		/// Gets the dock area pane that contains this pane.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )
		]
		public DockAreaPane DockAreaPane
		{
			get
			{
				if ( this is DockAreaPane )
					return (DockAreaPane)this;

				if ( null != this.Parent )
					return this.Parent.DockAreaPane;

				return null;
			}
		}

		/// <summary>
		/// Gets the index of the pane in the parent's collection of panes.
		/// </summary>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public int Index
		{
			get
			{
				DockableGroupPane parent = this.Parent;

				// Reports -1 when the pane is not found in its parent's collection.
				if ( null != parent && parent.Panes.Contains( this ) )
					return parent.Panes.IndexOf( this );

				return -1;
			}
		}

		/// <summary>
		/// Gets the group pane that contains this pane.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )
		]
		public DockableGroupPane Parent
		{
			get
			{
				DockablePanesCollection panes = this.PrimaryCollection as DockablePanesCollection;

				if ( null != panes )
					return panes.Group;

				return null;
			}
		}

		/// <summary>
		/// Gets the UIElement of the pane.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )
		]
		public PaneUIElement Element
		{
			get
			{
				if ( null == this.Manager )
					return null;

				return this.Manager.GetPaneUIElement( this, false );
			}
		}

		/// <summary>
		/// Gets/sets whether the pane is the selected tab of its parent group.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )
		]
		public bool IsSelectedTab
		{
			get
			{
				return null != this.Parent && this.Parent.SelectedTabPane == this;
			}
			set
			{
				// Unpinned panes are not in a selectable tab strip, so the call is ignored for
				// them.
				if ( this.IsUnpinned )
					return;

				DockableGroupPane parent = this.Parent;

				if ( null == parent )
					throw new NotSupportedException( SR.GetString("LE_V2_Exception_8") );

				if ( value )
				{
					parent.SelectedTabPane = this;
					return;
				}

				if ( this != parent.SelectedTabPane )
					return;

				// Deselecting the selected tab moves the selection to the first visible pane. If
				// this pane is that first pane, the selection moves to the next visible one
				// instead.
				if ( this != parent.FirstVisiblePane )
				{
					parent.SelectedTabPane = parent.FirstVisiblePane;
					return;
				}

				parent.SelectedTabPane = parent.GetNextVisiblePane( this );
			}
		}

		#endregion Relationships

		#region Text

		/// <summary>
		/// Gets or sets the tooltip caption that will appear when the pane is floating or docked. The default
		/// value for this method is a string with a length of 0.
		/// </summary>
		/// <remarks>
		/// This property determines the string that is used to identify a docking area pane on the caption
		/// of the window while either floating or docked in Office XP filter mode. It is also used as the designator
		/// of the tool window in the window selector menu.
		/// </remarks>
		[
		Localizable( true ),
		DefaultValue( "" ),
		LocalizedDescription("LD_DockablePaneBase_P_ToolTipCaption"),
		LocalizedCategory("LC_Appearance")
		]
		public string ToolTipCaption
		{
			get
			{
				return this.toolTipCaption;
			}
			set
			{
				if ( this.toolTipCaption == value )
					return;

				this.toolTipCaption = value;

				PropertyChanged( PropertyIds.ToolTipCaption );
			}
		}



		private string toolTipCaption = string.Empty;

		private string text = string.Empty;
		/// <summary>
		/// Gets/sets the text associated with the pane. 
		/// </summary>
		/// <remarks>
		/// This property determines the text caption that appears by default on the control.
		/// </remarks>
		[
		Localizable( true ),
		LocalizedDescription("LD_DockablePaneBase_P_Text"),
		LocalizedCategory("LC_Appearance"),
		DefaultValue( "" )
		]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( text == value )
				{
					return;
				}
				else
				{
					text = value;

					if ( this.manager != null )
					{
						// The owning tab strip is marked dirty, so the tab is measured again for
						// the new text.
						TabManagerBase ti = this.manager.GetOwningTabInfo( this );
						if ( null != ti )
							ti.DirtyTabItem( this, true, true, false );
					}
					
					PropertyChanged( PropertyIds.Text );


				}
			}
		}

		private string textTab = null;
		/// <summary>
		/// Sets/gets the text associated with the pane when in Tabbed mode. 
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// This property will only effect the text displayed in the tab when the DockablePaneBase object is within a SlidingGroup object or
		/// when it is unpinned from a DockedPane object. 
		/// </p>
		/// </remarks>
		[
		Localizable( true ),
		DefaultValue( null ),
		LocalizedDescription("LD_DockablePaneBase_P_TextTab"),
		LocalizedCategory("LC_Appearance")
		]
		public string TextTab
		{
			get
			{
				return this.textTab;
			}
			set
			{
				if ( this.textTab == value )
					return;

				this.textTab = value;	

				if ( this.manager != null )
				{
					TabManagerBase ti = this.manager.GetOwningTabInfo( this );
					if ( null != ti )
						ti.DirtyTabItem( this, true, true, false );
				}

				PropertyChanged( PropertyIds.TextTab );
			}
		}

		/// <summary>
		/// Returns the TextTab if it is set, otherwise the Text.
		/// </summary>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public string TextTabResolved
		{
			get
			{
				// Only null falls back to Text. An empty TextTab gives an empty tab label.
				if ( this.TextTab == null )
					return this.Text;
				else 
					return this.TextTab;
			}
		}

		private string toolTipTab = null;
		/// <summary>
		/// Gets/sets the text of the ToolTip shown for the Tab in the SlidingGroupArea artifact.
		/// </summary>
		[
		Localizable( true ),
		DefaultValue( null ),
		LocalizedDescription("LD_DockablePaneBase_P_ToolTipTab"),
		LocalizedCategory("LC_Appearance")
		]
		public string ToolTipTab 
		{
			get
			{
				return toolTipTab;
			}
			set
			{
				if ( this.toolTipTab == value )
					return;

				this.toolTipTab = value;			

				PropertyChanged( PropertyIds.ToolTipTab );
			}
		}

		#endregion Text


		#region State: EditorBrowsable


		// BF 5.27.03 UWG2266
		// Minimized and Maximized are exclusive: setting Maximized to true clears Minimized.
		/// <summary>
		/// Gets/Sets the Maximized state of the Docking Pane.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_DockablePaneBase_P_Maximized"),
		DefaultValue(false)
		]
		public bool Maximized
		{
			get
			{
				return maximized;
			}
			set
			{
				if ( value == maximized )
					return;

				// Maximizing clears Minimized directly through the field. No Minimized change
				// notification is raised for it.
				maximized = value;

				if ( value == true )
				{
					if ( minimized == true )
						this.minimized = false;
				}	

				// SSP 7/31/03 UWG2509
				// Call this after setting the maximize flag so fireInView works properly.
				//
				if ( this.Parent != null )
					this.Parent.VerifyIsInViewState( true );

				PropertyChanged( PropertyIds.Maximized );
			}
		}


		/// <summary>
		/// Returns the resolved maximized state of the pane.
		/// </summary>
		/// <remarks>
		/// This properties effects the maximized state of the group and has no effect when the pane
		/// is in tabbed mode. For example, when the parent group is setup for tabbed mode - this property
		/// will return false.  When in minimized mode.  Minimized overrides the state of the maximized
		/// value.
		/// </remarks>
		[
		Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Advanced ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public bool MaximizedResolved
		{
			get
			{
				// Tab and sliding groups never report maximized or minimized. Minimized takes
				// priority over Maximized, so a pane with both flags set resolves as minimized.
				switch ( this.PaneStyle )
				{
					case (ChildPaneStyle.TabGroup):
					case (ChildPaneStyle.SlidingGroup):
						return false;
					default:
						if ( this.MinimizedResolved )
							return false;

						return maximized;
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the Pane is Minimized. 
		/// </summary>
		/// <remarks>
		/// This property effects the State of the Pane object changeing it to minimized. A minimized Pane 
		/// is a Pane with a caption shown and no contents shown. This mode is usefull when viewing several 
		/// panes at once.
		/// </remarks>
		[
		LocalizedDescription("LD_DockablePaneBase_P_Minimized"),
		LocalizedCategory("LC_Appearance"),
		DefaultValue(false)
		]
		public bool Minimized
		{
			get
			{
				return minimized;
			}
			set
			{
				if ( value == minimized )
					return;

				minimized = value;

				// SSP 7/31/03 UWG2510
				// Call this after setting the minimize flag so fireInView works properly.
				//
				if ( this.Parent != null )
					this.Parent.VerifyIsInViewState( true );

				PropertyChanged( PropertyIds.Minimized );
			}
		}


		/// <summary>
		/// Returns the resolved minimized state of the pane.
		/// </summary>
		/// <remarks>
		/// This properties effects the maximized state of the group and has no effect when the pane
		/// is in tabbed mode. For example, when the parent group is setup for tabbed mode - this property
		/// will return false.  
		/// </remarks>
		[
		Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Advanced ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public bool MinimizedResolved
		{
			get
			{
				switch ( this.PaneStyle )
				{
					case (ChildPaneStyle.TabGroup):
					case (ChildPaneStyle.SlidingGroup):
						return false;
					default:
						// With a parent, the parent decides whether the pane is shown minimized,
						// which can differ from the stored flag.
						if ( null != this.Parent )
							return this.Parent.IsPaneMinimized( this );

						return minimized;
				}
			}
		}

		#endregion State

		#region IndentDepth Property

		/// <summary>
		/// Returns the amount of levels that the pane is indented.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Panes can be nested so that they are contained hierarchically by other Panes. The level of indentation for 
		/// any pane is identified by its NestPane property. Panes with an indentation level of 0 are direct descendents 
		/// of the primary DockableGroupPane object, which is the parent to all panes. 
		/// </p>
		/// <p class="body">
		/// The NestDepth of a DockablePaneBase object indicates the number of groups in which the pane is contained.
		/// In the following example, panes in Group1 would have an indent depth of 0, panes in Group2 and Group3 would
		/// have an indent depth of 1 and panes contained in Group4 would have an indent depth of 2.
		/// </p>
		/// <example>
		///		<code language="BAS">
		///		Group1 (IndentDepth == 0)
		///			Pane(IndentDepth == 0)
		///			Pane(IndentDepth == 0)
		///			Group2 (IndentDepth == 1)
		///				Pane(IndentDepth == 1)
		///				Pane(IndentDepth == 1)
		///			Group3 (IndentDepth == 1)
		///				Group4 (IndentDepth == 2)
		///					Pane(IndentDepth == 2)
		///		</code>
		/// </example>
		/// </remarks>	
		[Browsable( false )]
		public int NestDepth 
		{
			get
			{
				if ( null == this.Parent )
					return 0;
				else
					return this.Parent.NestDepth + 1;
			}
		}


		#endregion IndentDepth Property


		#region Visible Property

		// SSP 3/9/03 UWG2051
		//
		/// <summary>
		/// Gets the actual size in pixels of the pane.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Size ActualSize
		{
			get
			{
				UIElement paneElem = this.Element;
				if ( null == paneElem )
					return Size.Empty;

				return paneElem.Rect.Size;
			}
		}

		#endregion // Visible Property

		#region ParentDocked, ParentFloating

		// SSP 5/23/05 - NewLayoutEngine
		// Made ParentDocked and ParentFloating properties public so they can be
		// used in the multi-threading environment.
		//
		/// <summary>
		/// Gets the docked parent group of the pane.
		/// </summary>
		[ Browsable( false ) ]
		public DockableGroupPane ParentDocked
		{
			get 
			{
				// The parent is resolved from its saved ID on first access and cached. This
				// requires a manager once an ID is set, and an ID that matches no group leaves the
				// field null, so the lookup is tried again on the next access.
				if ( this.parentDocked == null && this.ParentDockedId != Guid.Empty )
					this.parentDocked = this.Manager.PaneFromId( this.ParentDockedId ) as DockableGroupPane;

				return this.parentDocked;
			}
		}

		/// <summary>
		/// Gets the floating parent group of the pane.
		/// </summary>
		[ Browsable( false ) ]
		public DockableGroupPane ParentFloating
		{
			get 
			{
				if ( this.parentFloating == null && this.ParentFloatingId != Guid.Empty )
					this.parentFloating = this.Manager.PaneFromId( this.ParentFloatingId ) as DockableGroupPane;

				return this.parentFloating;
			}
		}

		#endregion ParentDocked, ParentFloating

		#region InternalId
		internal protected Guid InternalId
		{
			get
			{
				return this.internalId;
			}

		}
		#endregion InternalId

		#region InternalIdString

		// SSP 5/23/05
		// Cache the string form of the id since converting it each time is slow.
		//
		internal string InternalIdString 
		{
			get 
			{
				if ( null == this.internalIdString )
					this.internalIdString = this.internalId.ToString();
				return this.internalIdString;
			}
		}

		#endregion // InternalIdString

		#region IndexedParent auto-save Index Positions

		internal int ParentDockedIndex
		{
			get
			{
				return this.dockedParentIndex;
			}
		}
		internal int ParentFloatingIndex
		{
			get
			{
				return this.floatingParentIndex;
			}
		}

		#endregion IndexedParent

		#region Id's

		/// <summary>
		/// Gets the ID of the docked parent group.
		/// </summary>
		internal Guid ParentDockedId
		{
			get
			{
				// An unresolved parent falls back to the ID read from a saved layout, so re-saving
				// before resolution keeps the link.
				if ( null == this.parentDocked )
					return serializedDockedParentId;
				else
					return this.parentDocked.InternalId;
			}
		}

		/// <summary>
		/// Gets the ID of the floating parent group.
		/// </summary>
		internal Guid ParentFloatingId
		{
			get
			{
				if ( null == this.parentFloating )
					return serializedFloatingParentId;
				else
					return this.parentFloating.InternalId;
			}
		}

		// SSP 5/23/05 - NewLayoutEngine
		// Added set_ParentFloating method.
		//
		internal void SetParentFloating( DockableGroupPane pane )
		{
			this.parentFloating = pane;
			// The object reference and the saved ID are set together so they cannot drift apart.
			if ( null == pane )
				this.serializedFloatingParentId = Guid.Empty;
			else
				this.serializedFloatingParentId = pane.InternalId;
		}

		// SSP 5/23/05 - NewLayoutEngine
		// Added set_ParentDocked method.
		//
		internal void SetParentDocked( DockableGroupPane pane )
		{
			this.parentDocked = pane;
			if ( null == pane )
				this.serializedDockedParentId = Guid.Empty;
			else
				this.serializedDockedParentId = pane.InternalId;
		}



		#endregion Id's

		#region State Helpers

		internal bool HasParent
		{
			get
			{
				return null != this.Parent;
			}
		}

		/// <summary>
		/// Returns whether the pane is unpinned.
		/// </summary>
		protected internal virtual bool IsUnpinned
		{
			get
			{
				return false;
			}
		}

		internal ChildPaneStyle PaneStyle
		{
			get
			{
				if ( this.IsUnpinned )
					return ChildPaneStyle.VerticalSplit;

				// A pane shown as an MDI child is treated as a vertical split, whatever its
				// group's style.
				if ( this.IsVisibleInMdiChild )
					return ChildPaneStyle.VerticalSplit;

				if ( null == this.Parent )
					return ChildPaneStyle.HorizontalSplit;

				return this.Parent.ChildPaneStyle;
			}
		}

		internal Location CaptionLocation
		{
			get
			{
				GroupSettingsResolved groupSettings = this.ParentGroupSettingsResolved;

				if ( null == groupSettings )
					return Location.Default;

				// The root of a tree uses the group's configured caption location. Minimized split
				// children put the caption along the split axis so it stays visible.
				if ( null == this.Parent )
					return groupSettings.CaptionLocation;

				if ( this.IsUnpinned )
					return Location.Top;

				switch ( this.PaneStyle )
				{
					case ChildPaneStyle.VerticalSplit:
						if ( this.MinimizedResolved )
							return Location.Left;
						break;
					case ChildPaneStyle.HorizontalSplit:
						if ( this.MinimizedResolved )
							return Location.Top;
						break;
				}

				return groupSettings.CaptionLocation;
			}
		}

		/// <summary>
		/// Gets the resolved group settings of the parent group.
		/// </summary>
		protected internal virtual GroupSettingsResolved ParentGroupSettingsResolved
		{
			get
			{
				if ( null != this.Parent )
					return this.Parent.GroupSettingsResolved;

				return null;
			}
		}

		/// <summary>
		/// Gets the metrics object of the pane.
		/// </summary>
		protected internal virtual DockablePaneBase.PaneMetrics Metrics
		{
			get
			{
				if ( null == this.metrics )
					this.metrics = new DockablePaneBase.PaneMetrics( this );

				return this.metrics;
			}
		}

		internal bool HasVerticalCaption
		{
			get
			{
				if ( this.SettingsResolved.ShowCaption == DefaultableBoolean.False )
					return false;

				Location location = this.CaptionLocation;
				return location == Location.Left || location == Location.Right;
			}
		}

		internal bool HasVerticalSlidingGroupButton
		{
			get
			{
				if ( this.PaneStyle != ChildPaneStyle.SlidingGroup )
					return false;

				GroupSettingsResolved groupSettings = this.ParentGroupSettingsResolved;
				if ( null == groupSettings )
					return false;

				return groupSettings.SlidingGroupOrientation == DefaultableOrientation.Vertical;
			}
		}

		internal Infragistics.Win.UltraWinTabs.ITabItem Tab
		{
			get
			{
				return this;
			}
		}

		internal bool IsAncestorClosed
		{
			get
			{
				// Checks every ancestor, so a pane counts as hidden when any enclosing group is
				// closed.
				for ( DockableGroupPane parent = this.Parent; null != parent; parent = parent.Parent )
				{
					if ( parent.Closed )
						return true;
				}

				return false;
			}
		}

		internal bool IsBeingRepositioned
		{
			get
			{
				return this.isBeingRepositioned;
			}
			set
			{
				this.isBeingRepositioned = value;
			}
		}

		internal bool IsPromotingToParentGroup
		{
			get
			{
				return this.isPromotingToParentGroup;
			}
			set
			{
				this.isPromotingToParentGroup = value;
			}
		}

		internal Size DockedSize
		{
			get
			{
				return this.dockedSize;
			}
		}

		internal Size FloatingSize
		{
			get
			{
				return this.floatingSize;
			}
			set
			{
				this.floatingSize = value;
			}
		}

		internal bool IsVisibleInUnpinnedTabArea
		{
			get
			{
				if ( ! this.IsUnpinned )
					return false;

				if ( this.IsVisibleInMdiChild )
					return false;

				return ! this.Closed;
			}
		}

		internal bool IsVisibleInDockArea
		{
			get
			{
				if ( this.IsUnpinned )
					return false;

				if ( this.Closed || this.IsAncestorClosed )
					return false;

				if ( this.IsVisibleInMdiChild )
					return false;

				return true;
			}
		}

		internal bool IsVisibleInMdiChild
		{
			get
			{
				DockableControlPane controlPane = this as DockableControlPane;
				if ( null == controlPane )
					return false;

				if ( ! controlPane.IsMdiChild )
					return false;

				return ! this.Closed;
			}
		}

		internal bool ShouldUpdateSizeField
		{
			get
			{
				return this.shouldUpdateSizeField;
			}
			set
			{
				this.shouldUpdateSizeField = value;
			}
		}

		#endregion State Helpers

		#region IsInView

		internal void SetIsInView( bool isInView )
		{
			// Notifies only on an actual change, so repeated verification passes do not raise
			// extra events.
			if ( this.isInView != isInView )
			{
				this.isInView = isInView;
				this.OnIsInViewChanged( );
			}
		}

		internal virtual void OnIsInViewChanged( )
		{
		}

		internal virtual bool CalculateIsInView( )
		{
			// In view requires all of these: the pane is open, not minimized, the manager exists
			// and is visible, no sibling is maximized, and the parent is in view. In tab and
			// sliding groups the pane must also be the selected tab. Without a parent it falls
			// back to IsVisible.
			if ( this.closed )
				return false;

			if ( this.MinimizedResolved )
				return false;

			if ( null == this.Manager || ! this.Manager.Visible )
				return false;

			DockableGroupPane parent = this.Parent;
			if ( null != parent )
			{
				if ( null != parent.MaximizedChild && parent.MaximizedChild != this )
					return false;

				switch ( parent.ChildPaneStyle )
				{
					case ChildPaneStyle.VerticalSplit:
					case ChildPaneStyle.HorizontalSplit:
						return parent.IsInViewInternal;
					case ChildPaneStyle.TabGroup:
					case ChildPaneStyle.SlidingGroup:
						return parent.IsInViewInternal && this == parent.SelectedTabPane;
				}
			}

			return this.IsVisible;
		}

		internal void VerifyIsInViewState( )
		{
			this.VerifyIsInViewState( false );
		}

		internal void VerifyIsInViewState( bool recursive )
		{
			this.SetIsInView( this.CalculateIsInView( ) );

			// Recursion is depth first. The group's own state is set before its children, because
			// children read the parent's IsInViewInternal.
			if ( recursive && this is DockableGroupPane )
			{
				DockableGroupPane group = this as DockableGroupPane;

				for ( int i = 0, count = group.Panes.Count; i < count; i++ )
					group.Panes[i].VerifyIsInViewState( recursive );
			}
		}

		internal bool IsInViewInternal
		{
			get
			{
				return this.isInView;
			}
		}

		#endregion IsInView

		#region Initialized

		/// <summary>
		/// Returns whether the pane has been initialized.
		/// </summary>
		[Browsable( false )]
		public bool IsInitialized
		{
			get
			{
				return this.initialized;
			}
		}

		internal void Initialized( )
		{
			this.initialized = true;
		}

		#endregion Initialized

		#region parent

		#region Helper Methods

		/// <summary>
		/// Gets the UIRole of the pane.
		/// </summary>
		protected internal virtual Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.manager, StyleUtils.Role.DockMgrPane);
			}
		}

		/// <summary>
		/// Gets the UIRole of the content area of the pane.
		/// </summary>
		protected internal virtual Infragistics.Win.AppStyling.UIRole UIRoleContentArea
		{
			get
			{
				return StyleUtils.GetRole(this.manager, StyleUtils.Role.DockMgrPaneContent);
			}
		}
		internal Infragistics.Win.AppStyling.UIRole UIRoleCaption
		{
			get
			{
				bool isFloatingCaption = 
					null != this.manager ? this.manager.IsFloatingDockAreaCaption(this) : false;

				bool isVertical = this.HasVerticalCaption;

				StyleUtils.Role role = !isFloatingCaption 
							? isVertical ? StyleUtils.Role.PaneCaptionVert : StyleUtils.Role.PaneCaptionHorz
							: isVertical ? StyleUtils.Role.FloatingWindowCaptionVert : StyleUtils.Role.FloatingWindowCaptionHorz;

				return StyleUtils.GetRole(this.manager, role);
			}
		}
		internal Infragistics.Win.AppStyling.UIRole UIRoleSlidingGroupHeader
		{
			get
			{
				if (null == this.Parent)
					return StyleUtils.GetRole(this, StyleUtils.Role.SlidingGroupHeader);

				return this.Parent.UIRoleChildSlidingGroupHeader;
			}
		}

		internal StyleUtils.CachedProperty PropContentAreaBorder
		{
			get
			{
				if (this is DockableControlPane)
					return StyleUtils.CachedProperty.BorderControlPane;
				else if (this is DockAreaPane)
					return StyleUtils.CachedProperty.BorderDockArea;
				else
					return StyleUtils.CachedProperty.BorderGroupPane;
			}
		}

		internal StyleUtils.CachedProperty PropCaptionBorder
		{
			get
			{
				bool isVertical = this.HasVerticalCaption;

				if ( null != this.manager && this.manager.IsFloatingDockAreaCaption(this))
				{
					return isVertical? 
						StyleUtils.CachedProperty.BorderFloatingCaptionVert :
						StyleUtils.CachedProperty.BorderFloatingCaptionHorz;
				}

				return isVertical?
					StyleUtils.CachedProperty.BorderCaptionVert :
					StyleUtils.CachedProperty.BorderCaptionHorz;

			}
		}

		// SSP 5/22/05 - NewLayoutEngine
		//
		internal bool IsTabVertical
		{
			get
			{
				bool verticalOrientation = false;
				// An unpinned tab is vertical when its dock area is docked on the left or right.
				// MDI child tabs are always horizontal. Other panes follow the parent group's tab
				// location.
				if ( this.IsUnpinned )
				{
					DockAreaPane area = this.DockAreaPane;
					if ( null != area )
					{
						DockedLocation dl = area.DockedLocation;
						verticalOrientation = dl == DockedLocation.DockedLeft || dl == DockedLocation.DockedRight;
					}
				}
// MRS v7.2 - Document/Tabbed Mdi Support				
				else if (this is DockableControlPane && ((DockableControlPane)this).IsMdiChild)
				{
					verticalOrientation = false;
				}
// End MRS v7.2 - Document/Tabbed Mdi Support				
				else
				{
					GroupSettingsResolved groupSettings = this.ParentGroupSettingsResolved;
					if ( null != groupSettings )
					{
						Location tabLocation = this.ParentGroupSettingsResolved.TabLocation;
						verticalOrientation = tabLocation == Location.Left || tabLocation == Location.Right;
					}
				}

				return verticalOrientation;
			}
		}

		#endregion Helper Methods
		
		#region PropertyCache

		// AS 8/9/07 BR25470 - used the base PropertyCache class
		internal Infragistics.Win.AppStyling.StylePropertyCache PropertyCache
		{
			get { return this.propertyCache; }
		}

		#endregion PropertyCache



		internal DockAreaPane TopLevelParent
		{
			get
			{
				DockAreaPane parentArea = this.DockAreaPane;
				DockableGroupPane parentPane  = null;

				// Walks up through nested dock areas until one has no parent group. This requires
				// that the pane has a DockAreaPane.
				while ( true ) 
				{
					parentPane = parentArea.Parent;
					if ( null == parentPane )
						break;
					parentArea = parentPane.DockAreaPane;
				}
				return parentArea;
			}
		}



		#endregion parent 


		#region Reset


		/// <summary>
		/// Resets all properties of the object to their default values.
		/// </summary>
		[
		EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public virtual void Reset()
		{
			this.ResetMaximumSize();
			this.ResetMinimumSize();
			this.ResetSettings();

			this.ResetTag();


			this.ResetKey();

			this.ResetSize( );

			// Goes through the setters, so changes are notified and the in-view state is
			// refreshed.
			this.Closed = false;

			this.Maximized = false;
			this.Minimized = false;

			this.Text = string.Empty;
			this.TextTab = null;
			this.ToolTipCaption = string.Empty;
			this.ToolTipTab = null;			
		}

		#endregion Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns a boolean indicating whether the Tag Object should be serialized
		/// </summary>
		/// <returns></returns>
		[
		EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public virtual bool ShouldSerialize()
		{
			return true;
		}
	
		#endregion ShouldSerialize

		#region Serialize

		/// <summary>
		/// Serializes the object into the provided System.Runtime.Serialization.SerializationInfo object.
		/// </summary>
		/// <param name="info">An instance of the SerializationInfo class containing the serialized version of the object.</param>
		/// <param name="context">A StreamingContext that specifies the origin of the serialized information.</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			if (info == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_12"));
			
			// Values equal to their defaults are omitted. The constructor then leaves those fields
			// at their defaults when loading.
			if (this.closed != false)
				Utils.SerializeProperty(info, "Closed", this.closed);
			
			if (this.ShouldSerializeSettings())
				Utils.SerializeProperty(info, "Settings", this.settings);
			
			if (this.maximized != false)
				Utils.SerializeProperty(info, "Maximized", this.maximized);
			
			if (this.minimized != false)
				Utils.SerializeProperty(info, "Minimized", this.minimized);

			if (this.ShouldSerializeMaximumSize())
				Utils.SerializeProperty(info, "MaximumSize",this.maximumSize);
			
			if (this.ShouldSerializeMinimumSize())
				Utils.SerializeProperty(info, "MinimumSize",this.minimumSize);
			
			if (!string.Empty.Equals(this.Text))
				Utils.SerializeProperty(info, "Text",this.Text);
			
			// A null TextTab or ToolTipTab is not equal to the empty string, so it is written out
			// and read back as null.
			if (!string.Empty.Equals(this.TextTab))
				Utils.SerializeProperty(info, "TextTab",this.TextTab);
			
			if (!string.Empty.Equals(this.ToolTipCaption))
				Utils.SerializeProperty(info, "ToolTipCaption",this.ToolTipCaption);
			
			if (!string.Empty.Equals(this.ToolTipTab))
				Utils.SerializeProperty(info, "ToolTipTab",this.toolTipTab);

			base.SerializeTag(info);

			if (this.ShouldSerializeSize())
				Utils.SerializeProperty(info, "Size", this.size);
				
			// The ID and both parent IDs are always written, even when empty, because layouts are
			// rebuilt by linking panes through these IDs.
			Utils.SerializeProperty(info, "Id", this.internalId );
			Utils.SerializeProperty(info, "DockedParentId", this.ParentDockedId);
			Utils.SerializeProperty(info, "FloatingParentId", this.ParentFloatingId);
						
			Size floatingSizeResolved = FloatingSize;
			if (floatingSizeResolved.IsEmpty == false)
				Utils.SerializeProperty(info, "FloatingSize", this.FloatingSize);
			
			if (this.DockedSize.IsEmpty == false)
				Utils.SerializeProperty(info, "DockedSize", this.DockedSize);

			if (this.ShouldSerializeKey())
				Utils.SerializeProperty(info, "Key", this.Key);
		}
		#endregion Serialize

		#region Close

		/// <summary>
		/// Closes the Pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This instance method closes the Pane object by setting the Closed property to true. The Close method does not call the Hide
		/// method, nor does it set the Visible property to false.
		/// </p>
		/// <p class="body">
		/// If the parent of the pane has a caption, the caption of the parent may remain visible. This can be avoided by setting the 
		/// visible property of the parent pane to false using the Hide method.
		/// </p>
		/// </remarks>
		/// <seealso cref="DockablePaneBase.Hide" />
		public void Close()
		{			
			this.Close( false );
		}
		/// <summary>
		/// Closes the Pane.
		/// </summary>
		/// <param name="closeChildPane"></param>
		public virtual void Close( bool closeChildPane )
		{
			this.Closed = true;
		}


		#endregion Close

		#region Show
		/// <summary>
		/// Makes the object visible. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This method will recursively walk up the tree of objects, starting at the actual object on which the method is called, and continuing to the topmost
		/// container object, which is the DockableGroupPane. In the process, and mandatory Hide properties of any objects in the hierarchy will be set to false.
		/// The Visible property of the object on which the Show method was called will then be set to true.
		/// </p>
		/// </remarks>
		public virtual void Show()
		{
			this.Closed = false;

			if ( this.IsUnpinned )
				return;

			DockablePaneBase parent = this.Parent;
			if ( parent != null )
				parent.Show( );
		}

		#endregion Show

		#region DockState

		/// <summary>
		/// Gets whether the pane is docked or floating.
		/// </summary>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public DockedState DockedState
		{
			get
			{
				DockAreaPane parent = this.DockAreaPane;

				if ( null == parent )
					throw new System.NotSupportedException( SR.GetString("LE_V2_Exception_11") );

				if ( DockedLocation.Floating != parent.DockedLocation )
					return DockedState.Docked;
				else
					return DockedState.Floating;
			}

		}		


		/// <summary>
		/// Toggles the DockState of the control connected to the pane. If the control is currently docked, it will
		/// be floated. If the control is currently floating it will be docked.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The DockablePaneBase.ToggleDockState method is used to switch the state of the DockablePaneBase object between floating and
		/// docked. If a DockablePaneBase object is in docked state, calling this method will cause it to float. Conversely, when a 
		/// DockablePaneBase object is floating, the state of the DockablePaneBase object will be switched to docked.
		/// </p>
		/// <p class="body">
		/// Only objects descended from DockableGroupPane can assume a floating state. If the DockablePaneBase object is not a DockableGroupPane,
		/// when ToggleDockState is called, Infragistics.Win.UltraWinDock.DockedState will be set to
		/// Infragistics.Win.UltraWinDock.DockOrderDefault.Hide.
		/// </p>
		/// </remarks>
		public void ToggleDockState()
		{
			if ( null != this.Manager )
			{
				CancelablePaneEventArgs e = new CancelablePaneEventArgs( this );
				this.manager.FireEvent( DockManagerEventIds.BeforeToggleDockState, e );

				if ( e.Cancel )
					return;
			}

			// Layout is suspended around the dock or float so the move is laid out once. The
			// Resume call is not in a finally block, so an exception from Dock or Float leaves the
			// layout suspended.
			if ( null != this.manager )
				this.manager.SuspendLayout( );

			// DockedState throws when the pane has no DockAreaPane, so toggling requires the pane
			// to be in a dock area.
			switch ( this.DockedState )
			{
				case DockedState.Floating:
				{
					// SSP 2/18/03 UWG1990
					// When a dockable control is re-docked and it has a dockedSize, then use that
					// as its size.
					//
					if (this is DockableControlPane)
					{
						if (this.DockedSize.IsEmpty == false)
							this.size = this.dockedSize;
					}

					this.Dock(true);

					break;
				}
				case DockedState.Docked:
				{						
					// SSP 2/18/03 UWG1990
					// When a dockable control is floated and it has a floatingSize, then use that
					// as its size.
					//
					if (this is DockableControlPane)
					{
						if ( this.FloatingSize.IsEmpty == false)
							this.size = this.floatingSize;
					}
					
					this.Float(true);
					break;
				}
			}

			if ( null != this.manager )
				this.manager.ResumeLayout( );

			// Activated after the move and before the After event, so handlers see the pane
			// already focused.
			this.Activate( );

			if ( null != this.Manager )
			{
				PaneEventArgs e = new PaneEventArgs( this );
				this.manager.FireEvent( DockManagerEventIds.AfterToggleDockState, e );
			}
		}
		#endregion DockState




		#region Dock

		/// <summary>
		/// Docks the control to the specified side.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When called, this method sets the DockState of the object to Infragistics.Win.UltraWinDock.DockedState.Docked, 
		/// and sets its DockedLocation to <b>Side</b>.
		/// </p>
		/// </remarks>
		/// <param name="side">The side to which the UltraDockManager should dock the control.</param>
		public DockAreaPane Dock( DockedSide side )
		{
			if ( this.manager == null )
				throw new System.ArgumentNullException(SR.GetString("LE_V2_Exception_13") );

			// Docked again on its area's side, the pane keeps the area's size (in a split its own is a part of it).
			DockAreaPane area = this.DockAreaPane;
			bool sameSide = area != null && area.DockedLocation == Infragistics.Win.UltraWinDock.DockAreaPane.DockedSideToDockedLocation( side );
			return this.Manager.DockPane( this, false, side, sameSide ? area.Size : this.DisplaySize );
		}


		/// <summary>
		/// Docks the pane to the last location it was docked to.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// This method doesn't keep track of the last position internally. It requires that the size of the panes
		/// is tracked externally.
		/// </p>
		/// </remarks>
		public void Dock( bool maintainPreviousState )
		{
			if ( this.manager == null )
				throw new System.ArgumentNullException(SR.GetString("LE_V2_Exception_13") );

			UltraDockManager manager = this.Manager;

			// Same focus preservation as in Float.
			DockableControlPane activePane = manager.ActivePane;
			
			// Right is the fallback side when the pane has no dock area or is currently floating.
			// Otherwise it goes back to the side of its current docked area.
			DockedSide sideToDock = DockedSide.Right;

			if ( null != this.DockAreaPane && this.DockAreaPane.DockedState != DockedState.Floating )
				sideToDock = Infragistics.Win.UltraWinDock.DockAreaPane.DockedLocationToDockedSide( this.DockAreaPane.DockedLocation );

			this.Manager.DockPane( this, maintainPreviousState, sideToDock, this.DisplaySize );

			if ( null != activePane && manager.ControlPanes.Contains( activePane ) )
				activePane.Activate( );
		}

		#endregion Dock



		#region Float

		/// <summary>
		/// Floats the pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When called, this method sets the DockState of the object to Infragistics.Win.UltraWinDock.DockedState.Floating.
		/// </p>
		/// </remarks>
		public void Float( )
		{
			this.Float(false);
		}


		/// <summary>
		/// Floats the pane to the last location it was floating.
		/// </summary>
		public void Float( bool maintainPreviousState )
		{
			this.Float( maintainPreviousState, Infragistics.Win.UltraWinDock.DockAreaPane.FloatingLocationDefault );
		}

		/// <summary>
		/// Floats the pane at the specified location.
		/// </summary>
		/// <param name="maintainPreviousState"></param>
		/// <param name="point">The upper-left corner of the new floating location for the control, in screen coordinates.</param>
		public void Float( bool maintainPreviousState, System.Drawing.Point point )
		{
			// The floating rectangle starts from the current display size. Group panes use their
			// remembered floating size when they have one. Each axis is then raised to
			// MinimumSizeResolved, so a floated pane always has room for its caption.
			Size desiredSize = this.DisplaySize;

			// NS 9.1.07 BR22940
			if ( this is DockableGroupPane )
			{
				if ( false == this.FloatingSize.IsEmpty )
					desiredSize = this.FloatingSize;
			}

			Size minSize = this.MinimumSizeResolved;
			if ( minSize.Height > desiredSize.Height )
				desiredSize.Height = minSize.Height;

			if ( minSize.Width > desiredSize.Width )
				desiredSize.Width = minSize.Width;

			this.Float( maintainPreviousState, new Rectangle( point, desiredSize ) );
		}
		

		/// <summary>
		/// Floats the pane in the specified rectangle.
		/// </summary>
		/// <param name="maintainPreviousState"></param>
		/// <param name="rect"></param>
		public void Float( bool maintainPreviousState, System.Drawing.Rectangle rect )
		{
			if ( this.manager == null )
				throw new System.ArgumentNullException( SR.GetString("LE_V2_Exception_14") );			

			// The active pane is captured before the move and reactivated afterwards, provided it
			// still belongs to the manager, because floating can move focus away from it.
			DockableControlPane activePane = this.manager.ActivePane;
	
			this.manager.FloatPane( this, maintainPreviousState, rect );

			if ( null != activePane && this.manager.ControlPanes.Contains( activePane ) )
				activePane.Activate( );
		}
		#endregion Float




		#region Pin

		/// <summary>
		/// Pins the pane so it is shown in slide-in mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This method can only be called on a pane that is docked to a DockableArea pane. Calling it on a pane that 
		/// is floating will result in a NotSupportedException being thrown.
		/// </p>
		/// </remarks>
		public virtual void  Pin()
		{
			if ( this.DockedState == DockedState.Floating )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_15"));
		}

		/// <summary>
		/// Unpins the pane rendering if it appears docked within its parent.
		/// </summary>
		public virtual void  Unpin()
		{
			if ( this.DockedState == DockedState.Floating )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_15"));
		}
		#endregion Pin


		#region Reposition


		/// <include file='doc/DockablePaneBase2.xml' path='doc/obsolete/doc[@for="DockablePaneBase2.Reposition1"]/*' />
		[
		Obsolete("When option explicit is off, using this method causes an overload resolution failure in VB.Net. This method has been replaced by the RepositionToGroup method. This method will be removed in a future version of the control. The new method is 'RepositionToGroup( DockableGroupPane )'.", false),
		EditorBrowsable( EditorBrowsableState.Never )
		]
		public void Reposition(DockableGroupPane newGroup)
		{
			// Moves the pane to the end of the group. Unlike RepositionToGroup, a null group
			// throws NullReferenceException here instead of ArgumentNullException.
			this.RepositionToGroup( newGroup, newGroup.Panes.Count );
		}

		/// <include file='doc/DockablePaneBase2.xml' path='doc/obsolete/doc[@for="DockablePaneBase2.Reposition2"]/*' />
		[
		Obsolete("When option explicit is off, using this method causes an overload resolution failure in VB.Net. This method has been replaced by the RepositionToGroup method. This method will be removed in a future version of the control. The new method is 'RepositionToGroup( DockableGroupPane, Integer )'.", false),
		EditorBrowsable( EditorBrowsableState.Never )
		]
		public void Reposition(DockableGroupPane newGroup, int newIndex )
		{
			this.RepositionToGroup( newGroup, newIndex );
		}

		/// <include file='doc/DockablePaneBase2.xml' path='doc/obsolete/doc[@for="DockablePaneBase2.Reposition3"]/*' />
		[
		Obsolete("When option explicit is off, using this method causes an overload resolution failure in VB.Net. This method has been replaced by the RepositionToPane method. This method will be removed in a future version of the control. The new method is 'RepositionToPane( DockablePaneBase, PanePosition )'.", false),
		EditorBrowsable( EditorBrowsableState.Never )
		]
		public void Reposition(DockablePaneBase relativePane, PanePosition relationship)
		{
			this.RepositionToPane( relativePane, relationship );
		}




		/// <summary>
		/// Changes the parent of this pane to the specified pane and positions this pane at the end of the new parent
		/// pane's collection of panes.
		/// </summary>
		/// <param name="newGroup">New parent for this DockablePaneBase object.</param>
		public void RepositionToGroup( DockableGroupPane newGroup )
		{
			if ( null == newGroup )
				throw new ArgumentNullException( SR.GetString("LE_V2_Exception_58") );

			this.RepositionToGroup( newGroup, newGroup.Panes.Count );
		}



		/// <summary>
		/// Changes the parent of this pane to the specified pane and position and inserts it into the specified location.
		/// </summary>
		/// <param name="newGroup">New parent for the DockablePaneBase object.</param>
		/// <param name="newIndex">Index in the new parent group's <see cref="DockablePanesCollection"/> where the new pane will be inserted.</param>
		/// <seealso cref="DockablePaneBase.RepositionToPane"/>
		public void RepositionToGroup( DockableGroupPane newGroup, int newIndex )
		{
			// AS 12/10/02
			// Add some validation when this is called on a DockAreaPane since
			// it will not be getting serialized when that happens and thus the
			// DockAreaPane could get destroyed via the serialization process.
			//
			if ( this is DockAreaPane )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_59"));
			else if ( null == newGroup )
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_58"));
			else if ( !this.CanParentTo( newGroup ) )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_60"));

			UltraDockManager manager = this.Manager;

			if ( null == manager )
				throw new System.ArgumentNullException(SR.GetString("LE_V2_Exception_13") );

			// The suspend and resume pair sits in try/finally, so layout resumes even if MovePanes
			// throws.
			manager.SuspendLayout( );

			try
			{				
				manager.MovePanes( this, newGroup, newIndex, false );
			}
			finally
			{
				manager.ResumeLayout( );
			}
		}

		/// <summary>
		/// Changes the relative position of the pane to that of another pane.
		/// </summary>
		/// <param name="relativePane">The specified relative pane.</param>
		/// <param name="relationship">the location of this pane with respec to the relative pane.</param>
		/// <seealso cref="DockablePaneBase.RepositionToGroup"/>
		public void RepositionToPane( DockablePaneBase relativePane, PanePosition relationship )
		{
			if ( null == relativePane )
				throw new System.ArgumentNullException(SR.GetString("LE_V2_Exception_61"));

			// Position the pane as a child of the relative pane.
			//
			if ( PanePosition.ChildPaneLast == relationship )
			{
				if ( !(relativePane is DockableGroupPane ) )
					throw new NotSupportedException(SR.GetString("LE_V2_Exception_62"));
				
				this.RepositionToGroup( (DockableGroupPane)relativePane );
				return;
			}


			// Dock area panes cannot be positioned relative to siblings, either as the mover or as
			// the anchor. Only ChildPaneLast above allows a dock area as the target group.
			if ( relativePane is DockAreaPane || this is DockAreaPane )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_63"));

			DockableGroupPane newParent = relativePane.Parent;
			// The relative pane must already sit inside a group for First, Last, Next or Previous
			// to have a meaning.
			if ( newParent == null )
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_64"));

			int newIndex;

			switch (relationship)
			{
				case PanePosition.First:
					this.RepositionToGroup( newParent, 0 );
					return;
				case PanePosition.Last:
					this.RepositionToGroup( newParent );
					return;
				case PanePosition.Tabbed:
					newParent.ChildPaneStyle = ChildPaneStyle.TabGroup;
					this.RepositionToGroup( newParent );
					return;
				case PanePosition.Next:
				case PanePosition.Previous:
					// For Next, the target index is shifted past the relative pane unless this
					// pane is a sibling that sits before it. Moving it out of the collection then
					// closes the gap. Example: siblings A B C with this pane A placed Next to C:
					// the index of C is 2, A's index is 0, so there is no increment, and A ends up
					// after C.
					newIndex = newParent.Panes.IndexOf( relativePane );

					if (relationship == PanePosition.Next)
					{
						if (this.Parent != newParent || this.Index >= newIndex)
							newIndex++;
					}

					this.RepositionToGroup( newParent, newIndex );
					return;
			}
		}


		#endregion Reposition

		#region InitializeFrom

		/// <summary>
		/// Initializes the pane from the specified source pane.
		/// </summary>
		/// <param name="source">The pane to copy the properties from.</param>
		/// <param name="categories">The categories of properties to copy.</param>
		protected internal virtual void InitializeFrom( DockablePaneBase source, PropertyCategories categories )
		{
			// Each category flag is applied independently. No flags means no change.
			if ( 0 == categories )
				return;

			if ( 0 != ( categories & PropertyCategories.Settings ) )
			{
				// When the source has no non-default settings, this pane's settings are reset so
				// the copy matches. If this pane has no settings yet, none are created.
				if ( source.HasSettings && source.ShouldSerializeSettings( ) )
					this.Settings.InitializeFrom( source.Settings );
				else if ( this.ShouldSerializeSettings( ) )
					this.settings.Reset( );
			}

			if ( 0 != ( categories & PropertyCategories.General ) )
			{
				// Fields are copied directly, bypassing the setters. No change notifications or
				// layout updates are raised, and docked size, the IDs and the parent links are not
				// copied.
				this.closed = source.closed;
				this.maximized = source.maximized;
				this.maximumSize = source.maximumSize;
				this.minimized = source.minimized;
				this.minimumSize = source.minimumSize;
				this.size = source.size;
				this.text = source.text;
				this.textTab = source.textTab;
				this.toolTipCaption = source.toolTipCaption;
				this.toolTipTab = source.toolTipTab;
				this.displaySize = source.displaySize;
				this.floatingSize = source.floatingSize;

				if ( source.ShouldSerializeTag( ) )
					this.tagValue = source.Tag;
			}
		}

		#endregion InitializeFrom

		#region Internal Methods

		internal void ProcessButtonClick( PaneButton button, PaneCaptionButtonUIElement buttonElem )
		{
			UltraDockManager manager = this.Manager;

			CancelablePaneButtonEventArgs e = new CancelablePaneButtonEventArgs( this, button );
			manager.FireEvent( DockManagerEventIds.BeforePaneButtonClick, e );

			// The Before event handler may dispose the pane or the manager. Processing stops in
			// that case as well as on cancel.
			if ( e.Cancel || this.Disposed || manager.IsDisposing )
				return;

			try
			{
				manager.SuspendIsInViewEvents( );
				this.ProcessButtonClickImpl( button, buttonElem );
			}
			finally
			{
				// Resumed with true, unlike the false used by Closed, so the effects of the click
				// are reported as IsInView events.
				manager.ResumeIsInViewEvents( true );
			}

			PaneButtonEventArgs ee = new PaneButtonEventArgs( this, button );
			manager.FireEvent( DockManagerEventIds.AfterPaneButtonClick, ee );
		}
		private void ProcessButtonClickImpl( PaneButton button, PaneCaptionButtonUIElement buttonElem )
		{
			switch ( button )
			{
				case ( PaneButton.Close ):
				{
					DockablePaneBase target;
					// In a tab or sliding group whose CloseButtonBehavior is CloseTabGroup, the
					// whole group closes instead of just this pane.
					if ( null != this.Parent &&
						( this.Parent.ChildPaneStyle == ChildPaneStyle.TabGroup || this.Parent.ChildPaneStyle == ChildPaneStyle.SlidingGroup ) &&
						null != this.ParentGroupSettingsResolved && this.ParentGroupSettingsResolved.CloseButtonBehavior == CloseButtonBehavior.CloseTabGroup )
						target = this.Parent;
					else
						target = this;

					target.Close( true );

					break;
				}
				case ( PaneButton.Minimize ):
				{
					this.Minimized = ! this.Minimized;

					break;
				}
				case ( PaneButton.Maximize ):
				{	
					// BF 7.30.03 UWG2564
					// When the pane is both minimized and maximized, unminimize the pane.
					//
					if ( this.Minimized && this.Maximized )
						this.Minimized = false;
					else
						this.Maximized = ! this.Maximized;

					break;
				}
				case ( PaneButton.Pin ):
				{
					DockablePaneBase target;
					if ( null != this.Parent &&
						( this.Parent.ChildPaneStyle == ChildPaneStyle.TabGroup || this.Parent.ChildPaneStyle == ChildPaneStyle.SlidingGroup ) &&
						null != this.ParentGroupSettingsResolved && this.ParentGroupSettingsResolved.PinButtonBehavior == PinButtonBehavior.PinTabGroup )
						target = this.Parent;
					else
						target = this;

					// Whether to pin or unpin is decided by this pane's own pinned state, even
					// when the target is the parent group.
					if ( this.IsUnpinned )
						target.Pin( );
					else
					{
						switch ( this.DockedState )
						{
							// A floating pane has no pin state. Reaching this case throws instead
							// of ignoring the click.
							case ( DockedState.Floating ):
							{
								throw new System.NotSupportedException(SR.GetString("LE_V2_Exception_16"));
							}
							case ( DockedState.Docked ):
							{
								target.Unpin( );
								break;
							}
						}	
					}	

					break;
				}
				case ( PaneButton.Menu ):
				{
					if ( null != buttonElem && null != buttonElem.Control && null != this.Manager &&
						null != this.Manager.ContextMenu && false == this.Manager.IsDisposing )
					{
						Rectangle r = buttonElem.Rect;
						// The context menu opens just below the button's bottom-left corner, in
						// the coordinates of the button's control.
						Point outPoint = new Point( r.Left, buttonElem.Rect.Bottom);
						this.Manager.ContextMenu.Show( buttonElem.Control, outPoint);
					}
					break;
				}
				default:
					break;
			}
		}



		/// <include file='DockablePaneBase.doc.xml' path='//member[@name="M:Infragistics.Win.UltraWinDock.DockablePaneBase.InitControl(Infragistics.Win.UltraWinDock.UltraDockManager)"]/*' />
		protected internal virtual void InitControl( Infragistics.Win.UltraWinDock.UltraDockManager manager )
		{
			// Rebinding to the same manager does nothing. A new manager is passed on to already
			// created settings.
			if ( manager == this.manager )
				return;

			this.manager = manager;

			if ( null != this.settings )
				this.settings.InitControl( this.manager );
		}


		internal bool CanParentTo( DockableGroupPane pane )
		{
			if ( null == pane )
				return false;

			return pane.CanParent( this );
		}


		internal bool DisplaysButtons
		{
			get
			{
				// Unpinned panes can show only Close and Pin. Floating dock areas can show only
				// Close.
				if ( this.IsUnpinned )
					return this.ShowButton( PaneButton.Close ) || this.ShowButton( PaneButton.Pin );

				switch ( this.DockedState )
				{
					case DockedState.Docked:
						return this.ShowButton( PaneButton.Close ) ||
							this.ShowButton( PaneButton.Maximize ) ||
							this.ShowButton( PaneButton.Minimize ) ||
							this.ShowButton( PaneButton.Pin );

					case DockedState.Floating:
						if ( this is DockAreaPane )
							return this.ShowButton( PaneButton.Close );

						return this.ShowButton( PaneButton.Close ) ||
							this.ShowButton( PaneButton.Maximize ) ||
							this.ShowButton( PaneButton.Minimize );
				}

				return false;
			}
		}



		internal bool ShowButton( PaneButton button )
		{
			if ( this.Manager == null )
				return false;

			// Sliding group panes never show caption buttons.
			if ( this.PaneStyle == ChildPaneStyle.SlidingGroup )
				return false;

			// Disabled buttons are hidden unless the manager is set to show them disabled.
			if ( !this.Manager.ShowDisabledButtons && !IsButtonEnabled( button ) )
				return false;

			switch (button)
			{
				case PaneButton.Close:
					return this.manager.ShowCloseButton;
				case PaneButton.Maximize:
					// BF 5.23.03 UWG1933
					return this.manager.ShowMaximizeButton && 
						! this.IsUnpinned ;
				case PaneButton.Minimize:
					// BF 5.23.03 UWG1933
					return this.manager.ShowMinimizeButton &&
						! this.IsUnpinned ; 
				case PaneButton.Pin:
					// BF 5.23.03 UWG1933
					return this.manager.ShowPinButton && 
						! (DockedState == DockedState.Floating);
				case PaneButton.Menu:
					// BF 5.23.03 UWG1933
					return this.manager.ShowMenuButtonResolved && 
						! (DockedState == DockedState.Floating);
				default:
					return false;
			}
		}


		/// <summary>
		/// returns whether the button is enabled.
		/// </summary>
		/// <param name="button"></param>
		internal bool IsButtonEnabled( PaneButton button )
		{
			if ( Manager == null )
				return false;

			switch ( button )
			{
				case PaneButton.Menu:
					return Manager != null && Manager.ContextMenu != null; 

				case PaneButton.Close:
					return this.SettingsResolved.AllowClose == DefaultableBoolean.True;

				case PaneButton.Pin:
				{
					if ( DockedState == DockedState.Floating )
						return false;

					return this.SettingsResolved.AllowPin == DefaultableBoolean.True;
				}
				case PaneButton.Maximize:
				{
					DockableGroupPane parent = this.Parent;
					if ( null == parent )
						return false;

					if ( this.SettingsResolved.AllowMaximize == DefaultableBoolean.False )
						return false;

					// A pane that is already maximized can always be restored. Otherwise
					// maximizing needs the parent's permission and at least one other visible
					// sibling that is not minimized.
					if ( this.Maximized )
						return true;

					if ( false == parent.CanMaximizePane( this ) )
						return false;

					foreach( DockablePaneBase p in parent.Panes )
					{
						// BF 5.23.03 UWG1933
						// always modify maximize & minimize together.
						if ( p != this && ( p.IsVisibleInDockArea && ! p.Minimized ) )
							return true;
					}

					return false;
				}
				case PaneButton.Minimize:
				{
					DockableGroupPane parent = this.Parent;
					if ( null == parent )
						return false;

					// At least two visible siblings are needed. Minimizing is blocked while
					// another visible sibling is maximized.
					if ( parent.Panes.GetVisibleCount() < 2 )
						return false;

					// SSP 8/15/03 UWG2562 - TabGroups
					// Since this is the exact opposite of maximize button, don't allow
					// minimize button when the parent is a tab group.
					//
					if ( this.PaneStyle == ChildPaneStyle.TabGroup )
						return false;

					if ( SettingsResolved.AllowMinimize != DefaultableBoolean.True )
						return false;

					foreach( DockablePaneBase p in parent.Panes )
					{
						if ( p != this && p.IsVisibleInDockArea && p.Maximized )
							return false;
					}

					// A pane that is not minimized can be minimized only while some other visible
					// sibling stays expanded. A minimized pane can always be restored.
					if ( ! Minimized )
					{
						foreach( DockablePaneBase p in parent.Panes )
						{
							if ( p != this && p.IsVisibleInDockArea && ! p.Minimized )
								return true;
						}
					}

					return Minimized;
				}
				default:
					return false;
			}			
		}


		/// <summary>
		/// Determines whether the specified area of the pane is hot tracking.
		/// </summary>
		internal bool IsHotTracking( HotTrackPaneArea area )
		{
			if ( this.manager == null )
				return false;

			return this.Manager.IsHotTracking( this, area );
		}

		#endregion Internal Methods

		#region AutomaticallyGenerated

		internal bool AutomaticallyGenerated
		{
			get
			{
				return this.automaticallyGenerated;
			}
			set
			{
				this.automaticallyGenerated = value;
			}
		}



		#endregion AutomaticallyGenerated

		#region StoreCurrentIndexes

		internal void StoreCurrentIndexes( )
		{
			// Records the index and size for the current state only: floating values while
			// floating, docked values otherwise. The recorded values are used when the pane later
			// toggles back. Group panes record the same for their whole subtree.
			if ( null != this.DockAreaPane && 
				DockedState == DockedState.Floating )
			{
				this.floatingParentIndex = this.Index;
				this.floatingSize = this.size;
			}
			else if ( null != this.Parent )
			{
				this.dockedParentIndex = this.Index;
				this.dockedSize = this.size;
			}

			if ( this is DockableGroupPane )
			{
				foreach ( DockablePaneBase pane in ((DockableGroupPane)this).Panes )
					pane.StoreCurrentIndexes( );
			}
		}


		#endregion StoreCurrentIndexes

		#region Mnemonic


		internal bool IsMnemonic( char charCode )
		{
			if ( this.Closed )
				return false;

			if ( false == this.IsVisible && false == this.IsUnpinned )
				return false;

			if ( this.IsUnpinned )
			{
				return System.Windows.Forms.Control.IsMnemonic(charCode, this.TextTabResolved);
			}

			if ( this.PaneStyle == ChildPaneStyle.TabGroup )
			{
				return System.Windows.Forms.Control.IsMnemonic(charCode, this.TextTabResolved);
			}

			if ( this.PaneStyle == ChildPaneStyle.SlidingGroup )
			{
				return System.Windows.Forms.Control.IsMnemonic(charCode, this.Text);
			}

			return false;
		}


		internal bool ProcessMnemonic( char charCode )
		{
			// Only unpinned panes and panes in tab or sliding groups respond to mnemonics. Tabs
			// use the tab text and sliding groups use Text.
			if ( ! this.IsMnemonic(charCode) )
				return false;

			this.Activate( );
			return true;
		}


		#endregion Mnemonic

		#region Suspend/ResumePaneLayout

		internal void SuspendPaneLayout( )
		{
			suspendPaneLayout = true;
		}
		internal void ResumePaneLayout( )
		{
			suspendPaneLayout = false;
		}


		#endregion Suspend/ResumePaneLayout

		#region VarousPrivate Stuff


		internal void DirtyContainingTabInfo( PropertyIds property, PropChangeInfo propChange )
		{
			if ( null == this.manager )
				return;

			// The change type is always computed as a Settings change, whatever the property
			// argument says.
			Utilities.TabManagerChangeType tabChangeType = Utilities.GetTabChangeType( PropertyIds.Settings, propChange );

			if ( Utilities.TabManagerChangeType.None == tabChangeType )
				return;

			// The parent's tab strip and, when unpinned, the unpinned tab area are both marked
			// dirty, because the pane's tab can appear in either.
			if ( null != this.Parent )
				this.Parent.DirtyTabInfo( tabChangeType, false );


			if ( this.IsUnpinned )
			{
				TabManagerBase tabInfo = this.manager.GetOwningTabInfo( this );
				if ( null != tabInfo )
					tabInfo.DirtyTabInfo( tabChangeType );
			}
		}

		#endregion  VarousPrivate Stuff




		#region PropChangeNotifications

		/// <summary>
		/// Called after some sub object or a composite sub-object's property has been changed.
		/// </summary>
		/// <param name="propChange">Specifies information about where the property notification came from
		/// and what the property was that got changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Reading Settings here creates the settings object if it does not exist yet. A
			// settings change clears the cached style values before repainting, so the repaint
			// cannot use stale values.
			if ( propChange.Source == this.Settings )
			{
				this.PropertyCache.ClearCachedPropertyValues();

				this.DirtyContainingTabInfo( PropertyIds.Settings, propChange );
				this.NotifyPropChange( PropertyIds.Settings, propChange );
				this.InvalidateUIElement();
			}

			base.OnSubObjectPropChanged( propChange );
		}


		/// <summary>
		/// Rasies the PropChanged event.
		/// </summary>
		/// <param name="propId">The ID of the property that changed.</param>
		protected virtual void PropertyChanged( PropertyIds propId )
		{
			this.NotifyPropChange( (Enum)propId );
		}




		/// <summary>
		/// Marks the associated UIElement dirty.
		/// </summary>
		protected internal virtual void DirtyUIElement()
		{
			UIElement elem = this.Element;
			if (elem != null)
				elem.DirtyChildElements( true );
		}


		/// <summary>
		/// Invalidates the associated UIElement.
		/// </summary>
		protected internal virtual void InvalidateUIElement()
		{
			UIElement elem = this.Element;
			if (elem != null)
				elem.Invalidate();
		}


		#endregion PropChangeNotifications


		#region SubObjectDisposed

		/// <summary>
		/// Called when the subobject is removed from its collection.
		/// </summary>
		/// <param name="primaryCollection">The collection object from which this subobject is removed.</param>
		protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			// Only membership in a panes collection is passed to the base class. Other collections
			// do not change PrimaryCollection, on which Parent depends.
			if ( primaryCollection is DockablePanesCollection )
			{
				base.OnRemovedFromCollection( primaryCollection );
			}
		}

		/// <summary>
		/// Called when the sub object is added to the collection.
		/// </summary>
		/// <param name="primaryCollection">The collection object to which the sub object is added.</param>
		protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			if ( primaryCollection is DockablePanesCollection )
			{
				base.OnAddedToCollection( primaryCollection );
			}
		}

		#endregion // SubObjectDisposed


		#region DeserializationCallback


		/// <summary>
		/// Peforms post-serialization operations.
		/// </summary>
		/// <param name="parentPane">The parent DockableGroupPane for this pane.</param>
		protected internal virtual void DeserializationCallback(DockableGroupPane parentPane)
		{
			// Reattaches the pane to its parent after deserialization, because collection
			// membership is not restored by the serialized data.
			if ( null != parentPane )
				this.OnAddedToCollection( parentPane.Panes );
		}


		#endregion // DeserializationCallback




		#region Tab Item Implementation

		/// <summary>
		/// Implementation of the ICloneable interface. Creates a clone of a DockablePaneBase object.
		/// </summary>
		/// <returns>The newly cloned DockablePaneBase object.</returns>
		object System.ICloneable.Clone()
		{
			DockablePaneBase pane;
			
			// A clone keeps nothing of the source's identity. CreateNewPane supplies a fresh pane
			// and only the listed property categories are copied onto it.
			pane = this.CreateNewPane();

			PropertyCategories categories =
				PropertyCategories.General |
				PropertyCategories.Settings |
				PropertyCategories.GroupSettings |
				PropertyCategories.DefaultPaneSettings;

			pane.InitializeFrom( this, categories );

			return pane;
		}


		#endregion


		#region LayoutProps - Size, MinimumSize, MaximumSize, SuspendLayout(), etc...


		#region IsLayoutSuspended

		/// <summary>
		/// Property which indicates whether the manager has been marked as IsLayoutSuspended.
		/// </summary>
		protected bool IsLayoutSuspended
		{
			get
			{
				if ( null == this.Manager )
					return true;

				if ( this.Manager.IsLayoutSuspended )
					return true;

				if ( this.suspendPaneLayout )
					return true;

				// Suspension is inherited: a suspended ancestor suspends all its descendants, and
				// a pane without a manager counts as suspended.
				return null != this.Parent && this.Parent.IsLayoutSuspended;
			}
		}


		#endregion // IsLayoutSuspended



		#region Size


		// SSP 8/7/02 UWG1378 & UWG1424
		// Added this method for lazy evaluation of default size.
		//
		/// <summary>
		/// Returns Default pane size if the pane's Size property is empty.
		/// </summary>
		protected virtual Size DefaultPaneSize
		{
			get
			{
				return DefaultResolvedSize;
			}
		}


		/// <summary>
		/// Gets the display size of this pane if it has one. Default value from DockablePaneBase.
		/// will return 100 by 100 sized squere.
		/// </summary>
		[Browsable( false )]
		public Size Size
		{
			get
			{
				// SSP 8/7/02 UWG1378 & UWG1424
				// Implement lazy evaluation of the default size.
				//
				Size size = this.size;
				// An empty axis (0) in the stored size reads as the DefaultPaneSize value for that
				// axis, 100 in the base class. A stored 0x250 reads back as 100x250. The field
				// itself stays 0, so resetting keeps tracking the default.
				if ( DefaultSize.Width == size.Width )
					size.Width = DefaultPaneSize.Width;
				if ( DefaultSize.Height == size.Height )
					size.Height = this.DefaultPaneSize.Height;

				return size;
			}
			set
			{
				// Validate the size.
				//
				if ( value.Width < -1 )
					value.Width = 0;
				if ( value.Height < -1 )
					value.Height = 0;

				// SSP 8/7/02 UWG1378 & UWG1424
				// Always set the ShouldUpdateSizeField to true. Save its old value and restore it when we are done.
				//
				bool suf1 = this.ShouldUpdateSizeField;
				// The caller's value is forced into the stored size for this call only. The
				// previous flag is restored afterwards, so layout-driven passes keep their own
				// setting. The restore is not in a finally block, so an exception from
				// ProcessPaneSize leaves the flag true.
				this.ShouldUpdateSizeField = true;

				// AS 5/8/02
				// It's important that if there is a parent that we let the parent enforce the min/max.
				//
                ProcessPaneSize(true, value); 
				
				// SSP 8/7/02 UWG1378 & UWG1424
				// Restore the old value.
				//
				this.ShouldUpdateSizeField = suf1;
				
				this.PropertyChanged(PropertyIds.Size);
			}
		}


		/// <summary>
		/// determines if the Size should be serialized currently
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSize()
		{
			// This compares the resolved Size, which replaces 0 with the default, against
			// DefaultSize (0x0). With the base default of 100x100 it is never equal, so Size is
			// always serialized.
			if (this.Size != DefaultSize)
				return true;

			return false;
		}

		
		/// <summary>
		/// Resets the Size of this pane to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSize()
		{
			this.Size = DefaultSize;
		}


		#endregion Size


		#region MinimumSize/MaximumSize


		#region ActualMinimumSize/ActualMaximumSize

		internal protected virtual Size ActualMinimumSize
		{
			get 	
			{ 
				return this.MinimumSize;
			}
		}

		internal protected virtual Size ActualMaximumSize
		{
			get 	
			{
				return this.MaximumSize;
			}
		}

		#endregion ActualMinimumSize/ActualMaximumSize


		#region MinimumSize


		/// <summary>
		/// Specifies the minimum size for the Pane. 
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_DockablePaneBase_P_MinimumSize")
		]
		public Size MinimumSize
		{
			get
			{
				return this.minimumSize;
			}
			set
			{
				if ( this.minimumSize == value)
					return;

				// Neither width nor height may be below DefaultSize (0x0), so negative limits
				// throw. A limit of 0 counts as the default and is not serialized.
				if ( value.Width < DefaultSize.Width || value.Height < DefaultSize.Height)
					throw new ArgumentOutOfRangeException(string.Format(SR.GetString("LE_V2_Exception_9"),DefaultSize.ToString()));

				this.minimumSize = value;
				this.PropertyChanged(PropertyIds.MinimumSize);
			}
		}

		/// <summary>
		/// Returns whether the MinimumSize property should be serialized.
		/// </summary>
		protected bool ShouldSerializeMinimumSize( )
		{
			return ( !( this.minimumSize == DefaultSize )  );
		}

        
		/// <summary>
		/// Resets the MinimumSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinimumSize()
		{
			this.MinimumSize = DefaultSize;
		}


		#endregion MinimumSize


		#region MaximumSize


		/// <summary>
		/// Specifies the maximum size for the Pane.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_DockablePaneBase_P_MaximumSize")
		]
		public Size MaximumSize
		{
			get
			{
				return this.maximumSize;
			}
			set
			{
				if ( this.maximumSize == value )
					return;

				// Same lower bound as MinimumSize. A maximum of 0 on an axis is treated by
				// EnforceMinMax as no upper limit whenever the minimum is 0 or more.
				if ( value.Width < DefaultSize.Width || value.Height < DefaultSize.Height)
					throw new ArgumentOutOfRangeException(string.Format(SR.GetString("LE_V2_Exception_10"),DefaultSize.ToString()));

				this.maximumSize = value;
				this.PropertyChanged(PropertyIds.MaximumSize);
			}
		}

		/// <summary>
		/// Returns whether the MaximumSize property should be serialized.
		/// </summary>
		protected bool ShouldSerializeMaximumSize( )
		{
			return ( !( this.maximumSize == DefaultSize )  );
		}
		

		/// <summary>
		/// Resets the MaximumSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaximumSize()
		{
			this.MaximumSize = DefaultSize;
		}


		/// <summary>
		/// Gets the actual minimum size for the pane taking
		/// caption and sliding group button into account.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable(false)
		]
		public virtual Size MinimumSizeResolved
		{
			get
			{
				// Starts from the configured minimum and raises only the axis that holds the
				// caption or sliding group button. The pane can then never shrink below the
				// caption strip. Example: a 0x0 minimum with a 20-pixel horizontal caption becomes
				// 0x20.
				Size result = this.ActualMinimumSize;

				// With no caption shown, the configured minimum is returned without adjustment.
				if (SettingsResolved.ShowCaption != DefaultableBoolean.True)
					return result;

				if (this.PaneStyle == ChildPaneStyle.SlidingGroup)
				{
					// Resolve the minimum size to be at least the sliding group size.
					//
					Size metrics = Metrics.SlidingGroupSize;

					if (this.HasVerticalSlidingGroupButton)
					{
						if (result.Width < metrics.Width)
							result.Width = metrics.Width;
					}
					else
					{
						if (result.Height < metrics.Height)
							result.Height = metrics.Height;
					}
				}
				else
				{
					Size metrics = Metrics.CaptionSize;

					if (HasVerticalCaption)
					{
						if (result.Width < metrics.Width)
							result.Width = metrics.Width;
					}
					else
					{
						if (result.Height < metrics.Height)
							result.Height = metrics.Height;
					}
				}

				return result;
			}
		}


		/// <summary>
		/// Gets the actual maximum size for the pane taking
		/// caption and sliding group button into account.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable(false)
		]
		public virtual Size MaximumSizeResolved
		{
			get
			{
				return this.ActualMaximumSize;
			}
		}

		#endregion MaximumSize


		#endregion MinimumSize/MaximumSize


		#region Client Area


		// AS 5/14/02
		// Let any derived classes provide insight as to how
		// static content may impact the client area.
		//
		/// <summary>
		/// Gets the margins taken up by the caption, border and padding of the pane.
		/// </summary>
		protected internal virtual Margins ContentsMargins
		{
			get
			{
				// Margins add up the caption on the side where it is drawn, then the pane border
				// on all sides, then the padding. Example: a 20-pixel top caption, a 1-pixel
				// border and padding of 2 give a top margin of 23.
				Margins margins = default(Margins);
				PaneSettingsResolved resolved = this.SettingsResolved;

				// account for the caption area
				if (resolved.ShowCaption == DefaultableBoolean.True)
				{
					Size size;

					// A sliding group pane reserves the button strip on the left when its button
					// is vertical and on the top otherwise. The configured caption location is not
					// used in this case.
					if (this.PaneStyle == ChildPaneStyle.SlidingGroup)
					{
						size = this.Metrics.SlidingGroupSize;

						if (this.HasVerticalSlidingGroupButton)
							margins.Left += size.Width;
						else
							margins.Top += size.Height;
					}
					else
					{
						size = this.Metrics.CaptionSize;

						// Any other caption location adds nothing.
						switch (this.CaptionLocation)
						{
							case Location.Left:
								margins.Left += size.Width;
								break;
							case Location.Right:
								margins.Right += size.Width;
								break;
							case Location.Top:
								margins.Top += size.Height;
								break;
							case Location.Bottom:
								margins.Bottom += size.Height;
								break;
						}
					}
				}

				// account for the border
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(resolved.BorderStylePane);
				margins.Inflate(borderWidths, Border3DSide.All);

				// account for the padding
				margins.Left += resolved.PaddingLeft;
				margins.Right += resolved.PaddingRight;
				margins.Top += resolved.PaddingTop;
				margins.Bottom += resolved.PaddingBottom;

				return margins;
			}
		}


		#region ContentsAreaSize

		[Browsable(false)]
		internal Size ContentsAreaSize
		{
			get
			{
				return this.contentsAreaSize;
			}
		}


		#endregion ContentsAreaSize


		#region DisplaySize

		/// <summary>
		/// Gets the field that keeps track of the display size for the pane.
		/// </summary>
		protected internal Size DisplaySize
		{
			get
			{
				return this.displaySize;
			}
			internal set
			{
				this.displaySize = value;
			}
		}

		#endregion // DisplaySize


		#region SyncPaneSize

		/// <summary>
		/// Synchronizes the size of the pane, enforcing min/max and accounting for the caption area.
		/// </summary>
		protected internal void SyncPaneSize()
		{
			// Reentrancy guard. Processing the size can call back into SyncPaneSize, and the flag
			// stops that from recursing. The finally block clears the flag even if processing
			// throws.
			if ( this.synchronizingPaneSize )
				return;

			try
			{
				this.synchronizingPaneSize = true;

				// To resync size we have to enforce minmax and account for the caption area.
				this.InternalProcessPaneSize( false, this.Size, this.DisplaySize );
			}
			finally
			{
				this.synchronizingPaneSize = false;
			}
		}

		#endregion SyncPaneSize


		#region ProcessPaneSize/InternalProcessPaneSize


		/// <summary>
		/// Processes the pane's new displaysize.
		/// </summary>
		/// <param name="enforceMinMax">Indicates whether to enforce minmax constraint on the pane.</param>
		/// <param name="newSize">The new size that needs to be processed.</param>
		protected internal void ProcessPaneSize(bool enforceMinMax, Size newSize )
		{
			// The stored Size is written only when ShouldUpdateSizeField is set. The display and
			// contents sizes are always updated, so layout can change what is shown without
			// changing the persisted size.
			if (shouldUpdateSizeField)
				size = newSize;

			displaySize = newSize;
			contentsAreaSize = newSize;

			// While layout is suspended (no manager, manager suspended, pane suspended or any
			// ancestor suspended), only the fields above are recorded and nothing is propagated.
			if (this.IsLayoutSuspended)
				return;

			// SSP 9/29/05 BR07045
			// Make sure InternalProcessPaneSize gets called on the parent.
			// 
			if ( null != this.Parent )
			{
				// With a parent, the whole parent is reprocessed from its own size, so the parent
				// can redistribute space and enforce limits across all siblings. Processing only
				// this pane would bypass that.
				this.Parent.InternalProcessPaneSize( enforceMinMax, this.Parent.Size, this.Parent.DisplaySize );
			}
			else
			{
				this.InternalProcessPaneSize( enforceMinMax, newSize, newSize );
			}								
		}

		/// <summary>
		/// Processes the pane's new displaysize internally.
		/// </summary>
		/// <param name="enforceMinMax"></param>
		/// <param name="newSize"></param>
		/// <param name="displaySize"></param>
		protected internal virtual void InternalProcessPaneSize( bool enforceMinMax, Size newSize, Size displaySize )
		{
			// track the actual size
			this.displaySize = displaySize;
			// The contents size starts as the full display size and has the caption, border and
			// padding margins subtracted further down.
			this.contentsAreaSize = displaySize;

			if ( this.IsLayoutSuspended )
			{
				if ( this.shouldUpdateSizeField )
					this.size = newSize;

				return;
			}

			if ( enforceMinMax )
			{
				// calculate the 'group' size within its constraints
				this.displaySize = this.EnforceMinMax( newSize );

				// included for the designer
				if ( this.shouldUpdateSizeField )
					this.size = this.displaySize;
			}
			else
			{
				if ( this.shouldUpdateSizeField )
					this.size = newSize;
			}

			// pass on the 'content' size to the children
			Margins margins = this.ContentsMargins;

			// Contents width and height can go negative when the margins are larger than the
			// display size. No clamp is applied here.
			this.contentsAreaSize.Width -= margins.Left + margins.Right;
			this.contentsAreaSize.Height -= margins.Bottom + margins.Top;


			// SSP 5/23/05 - NewLayoutEngine
			// Moved the adjusting child pane size into its own virtual method.
			//
			this.AdjustChildPaneSize();
		}

		// SSP 5/23/05 - NewLayoutEngine
		// 
		/// <summary>
		/// Synchronizes children pane sizes.
		/// </summary>
		protected virtual void AdjustChildPaneSize()
		{
		}


		#endregion ProcessPaneSize/InternalProcessPaneSize


		#region EnforceMinMax


		/// <summary>
		/// Returns the specified size adjusted for the current pane style and minmax.
		/// </summary>
		protected virtual Size EnforceMinMax( Size requestedSize )
		{
			// Only the axis along which siblings are split is constrained. A vertical split skips
			// height and a horizontal split skips width. Tab and sliding groups return the request
			// unchanged.
			bool enforceWidth = true;
			bool enforceHeight = true;

			switch (PaneStyle)
			{
				case ChildPaneStyle.VerticalSplit:
				{
					enforceHeight = false;
					break;
				}
				case ChildPaneStyle.HorizontalSplit:
				{
					enforceWidth = false;
					break;
				}
				default:
					return requestedSize;
			}

			
			return EnforceMinMax( requestedSize, enforceWidth, enforceHeight );
		}

		/// <summary>
		/// Returns the specified size adjusted for minmax.
		/// </summary>
		protected Size EnforceMinMax( Size requestedSize, bool width, bool height )
		{
			// Clamps each axis on its own: minimum first, then maximum. A maximum is applied only
			// when it is non-negative and strictly greater than the minimum, so a maximum equal to
			// or below the minimum is ignored rather than squeezing the size under the minimum.
			// Example: min 50x0, max 40x200, request 30x300 gives 50x200.
			Size size = requestedSize;

			Size min = MinimumSize;
			Size max = MaximumSize;
			
			if (min.Width >= 0)
			{
				if (size.Width < min.Width)
					size.Width = min.Width;
			}
				
			if (max.Width >= 0 && max.Width > min.Width)
			{
				if (size.Width > max.Width)
					size.Width = max.Width;
			}
				
			if (min.Height >= 0)
			{
				if (size.Height < min.Height)
					size.Height = min.Height;
			}
				
			if (max.Height >= 0 && max.Height > min.Height)
			{
				if (size.Height > max.Height)
					size.Height = max.Height;
			}
				
			return size;
		}


		#endregion EnforceMinMax


		#endregion Client Area


		#region InitializeSize

		// AS 5/10/02
		// Used by group to init default max size
		internal void InitializeSize(Size size)
		{
			this.size = size;
		}
		#endregion InitializeSize


		#endregion LayoutProps - Size, MinimumSize, MaximumSize, SuspendLayout(), etc...


		#region ISerializable Members


		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			this.GetObjectData(info, context);
		}

		#endregion ISerializable Members

		#region IDeserializationCallback Members

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			this.OnDeserializationCallback();
		}

		/// <summary>
		/// Called when deserialization is completed.
		/// </summary>
		protected virtual void OnDeserializationCallback()
		{
			// Deserialized settings come back without their change handler, so it is attached
			// again here. Otherwise later settings changes would go unnoticed.
			if ( this.settings != null )
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The display size starts equal to the loaded size until the next layout pass.
			this.displaySize = this.size;
		}

		#endregion IDeserializationCallback Members

		#region ITabItem Members

		bool ITabItem.AllowMoving
		{
			get { return false; }
		}

		bool ITabItem.Enabled
		{
			get { return true; }
		}

		int ITabItem.FixedWidth
		{
			get { return this.SettingsResolved.TabWidth; }
		}

		bool ITabItem.HotTrack
		{
			get { return true; }
		}

		System.Drawing.Size ITabItem.ImageSize
		{
			get 
			{
				if ( this.SettingsResolved.HasTabImage )
				{
					if ( null != this.Manager )
						return this.Manager.ImageSizeTabResolved;

					// Falls back to a 16x16 image size when there is no manager.
					return new Size( 16, 16 );
				}

				return Size.Empty;
			}
		}

		int ITabItem.Index
		{
			get
			{
				if ( null != this.Manager )
				{					
					TabManagerBase ti = this.Manager.GetOwningTabInfo( this );
					if ( null != ti )
						return ti.Tabs.IndexOf( this );
				}

				return 0;
			}
		}

		// SSP 9/13/06 BR15552 BR15496
		// Added a way to be able to unset the tab item object.
		// 
		internal void ResetTabItemTag( )
		{
			this.tabItemTagValue = null;
		}

		private object tabItemTagValue;
		object UltraWinTabs.ITabItem.Tag
		{
			get { return tabItemTagValue; }
			set { tabItemTagValue = value; }
		}

		string ITabItem.Text
		{
			get { return this.TextTabResolved; }
		}

		string ITabItem.ToolTipText
		{
			get 
			{
				// The tab tooltip falls back to the caption tooltip only when ToolTipTab is null.
				// An empty string is returned as is.
				if ( null == toolTipTab )
					return toolTipCaption;

				return toolTipTab;
			}
		}

		bool ITabItem.Visible
		{
			get 
			{ 
				// Unpinned tabs are shown only for open control panes. Other panes follow
				// IsVisible.
				if ( this.IsUnpinned )
					return this is DockableControlPane && ! this.Closed;

				
				return IsVisible;
			}
		}

		/// <summary>
		/// Resolves the appearance for the item based on its state
		/// </summary>		
		void ITabItem.ResolveAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.SettingsResolved.ResolveTabAppearance(ref appearance, ref requestedProps, state, true);
		}

		/// <summary>
		/// Indicates that the control's AccessibleObject object.
		/// </summary>		
		System.Windows.Forms.AccessibleObject ITabItem.AccessibilityObject
		{
			get { return null; }
		}

		#endregion ITabItem Members



		#region Pane Metrics Class

		/// <summary>
		/// Metric objects that provide quick access to the sizes of various elements that may
		/// be used by all elements within the dock area (caption, group header, etc.).
		/// </summary>
		protected internal class PaneMetrics
		{
			private DockablePaneBase pane;

			/// <summary>
			/// Size information about an element of the pane.
			/// </summary>
			protected struct SizeInfo
			{
				private Size textSize;
				private Size imageSize;
				private Size totalSize;
				private bool dirty;

				public Size TotalSize { get { return this.totalSize; } set { this.totalSize = value; } }

				public Size TextSize { get { return this.textSize; } set { this.textSize = value; } }

				public Size ImageSize { get { return this.imageSize; } set { this.imageSize = value; } }

				public bool IsDirty { get { return this.dirty; } set { this.dirty = value; } }
			}

			private SizeInfo captionSizeInfo;

			private SizeInfo groupSizeInfo;

			private void OnSubObjectDisposed( SubObjectBase notifier )
			{
				// Unsubscribes when the pane is disposed, so the pane no longer keeps this metrics
				// object attached to its events.
				this.pane.SubObjectDisposed -= new SubObjectDisposedEventHandler(OnSubObjectDisposed);
				this.pane.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(OnSubObjectPropChange);
			}
			private void OnSubObjectPropChange( PropChangeInfo propChange )
			{
				// Any property change marks both sizes dirty. They are still recalculated on every
				// read regardless.
				this.captionSizeInfo.IsDirty = true;
				this.groupSizeInfo.IsDirty = true;
			}

			/// <summary>
			/// Used by the pane metrics.
			/// </summary>
			internal static readonly int GRAB_HANDLE_PADDING = 5;


			/// <summary>
			/// Initializes a new instance of the PaneMetrics class.
			/// </summary>
			/// <param name="pane"></param>
			public PaneMetrics( DockablePaneBase pane )
			{
				if ( null == pane )
					throw new ArgumentNullException( SR.GetString("LE_V2_Exception_17") );

				this.pane = pane;
				this.captionSizeInfo = new SizeInfo();
				this.groupSizeInfo = new SizeInfo();

				this.pane.SubObjectDisposed += new SubObjectDisposedEventHandler(OnSubObjectDisposed);
				this.pane.SubObjectPropChanged += new SubObjectPropChangeEventHandler(OnSubObjectPropChange);
			}

			/// <summary>
			/// Returns the total size for the caption area.
			/// </summary>
			public Size CaptionSize
			{
				get
				{
					this.UpdateSizeInformation();
					return this.captionSizeInfo.TotalSize;
				}								
			}

			/// <summary>
			/// Returns the total size for the sliding group area.
			/// </summary>
			public Size SlidingGroupSize
			{
				get
				{
					this.UpdateSizeInformation();
					return this.groupSizeInfo.TotalSize;
				}
			}

			// AS 6/1/07 NA 2007 Vol 2 - CaptionStyle
			// Pulled out element sizing into separate methods.
			//
			private void UpdateSlidingGroupSizeInfo()
			{
				GroupSettingsResolved gs = pane.ParentGroupSettingsResolved;
				bool isVertical = pane.HasVerticalSlidingGroupButton;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.AllRender;

				bool isBeingDragged = false;
				bool isHotTracked = false;
				bool animating = false;
				
				pane.SettingsResolved.ResolveSlidingGroupAppearance( ref appData, ref flags, 
					isBeingDragged, isHotTracked, animating, false );

				System.Drawing.Image img = appData.GetImage( pane.Manager.ImageList );
				Size imageSize = ImageAndTextUIElement.CalculateImageSize( img, pane.Manager.ScaleImages, pane.Manager.ImageSizeCaptionResolved, false );

				// SSP 8/5/03 UWG2509
				// Use placeholder text when the text is empty so the size isn't too small.
				//
				string text = pane.Text;
				// An empty caption would measure zero in height, so sample text is measured
				// instead.
				if ( null == text || 0 == text.Length )
					text = "Wj";

				// SSP 3/23/05 - NewLayoutEngine
				// Get the containing control and try that if it's not null.
				//
				Control containingControl = this.GetAssociatedControl( );
				// Without a control to measure against, the earlier cached size is kept.
				if ( null == containingControl )
					return;

				Size textSize = ImageAndTextUIElement.CalculateTextSize( text, System.Drawing.Text.HotkeyPrefix.None, isVertical, containingControl, ref appData );

				ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign( appData.ImageHAlign, appData.ImageVAlign );

				UIElementButtonStyle buttonStyle = (gs == null) ? UIElementButtonStyle.ButtonSoft : gs.SlidingGroupButtonStyle;
				Size contentsSize = ImageAndTextUIElement.CalculateButtonImageAndTextSize( imageSize, textSize,
					Size.Empty, Size.Empty, Size.Empty, isVertical, buttonStyle, 
					UIElementButtonType.Normal, Border3DSide.All, alignment );

				this.groupSizeInfo.TextSize = textSize;
				this.groupSizeInfo.ImageSize = imageSize;
				this.groupSizeInfo.TotalSize = contentsSize;
			}

			private void UpdateCaptionSizeInfo()
			{
				GroupSettingsResolved gs = pane.ParentGroupSettingsResolved;
				Location location = pane.CaptionLocation;
				bool isVertical = location == Location.Left || location == Location.Right;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.AllRender;

				bool isBeingDragged = false;
				bool isHotTracked = false;
				
				pane.SettingsResolved.ResolveCaptionAppearance( ref appData, ref flags, 
					isBeingDragged, isHotTracked );
				
				System.Drawing.Image img = appData.GetImage( pane.Manager.ImageList );

				// SSP 8/5/03 UWG2509
				// Use placeholder text when the text is empty so the size isn't too small.
				//
				string text = pane.Text;
				if ( null == text || 0 == text.Length )
					text = "Wj";

				// SSP 3/23/05 - NewLayoutEngine
				// Get the containing control and try that if it's not null.
				//
				Control containingControl = this.GetAssociatedControl( );
				if ( null == containingControl )
					return;

				Size imageSize = ImageAndTextUIElement.CalculateImageSize( img, pane.Manager.ScaleImages, pane.Manager.ImageSizeCaptionResolved, false );
				Size textSize = ImageAndTextUIElement.CalculateTextSize( text, System.Drawing.Text.HotkeyPrefix.None, isVertical, containingControl, ref appData );

				UltraDockManager manager = pane.Manager;

				// Leave room for the grab handles.
				if ( null != manager && manager.CaptionStyleResolved == CaptionStyle.Office2003 )
				{
					if ( isVertical )
						textSize.Width += GRAB_HANDLE_PADDING * 2;
					else
						textSize.Height += GRAB_HANDLE_PADDING * 2;
				}

				CaptionStyle captionStyle = null != manager ? manager.CaptionStyleResolved : CaptionStyle.Default;
				// VisualStudio2005 and 2008 captions of docked panes get 4 extra pixels across the
				// caption.
				if ( null != manager && null != this.pane && DockedState.Docked == this.pane.DockedState )
				{
					if ( CaptionStyle.VisualStudio2005 == captionStyle || CaptionStyle.VisualStudio2008 == captionStyle )
					{
						if (isVertical)
							textSize.Width += 4;
						else
							textSize.Height += 4;
					}			
				}
				
				ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign( appData.ImageHAlign, appData.ImageVAlign );
				Size contentsSize = ImageAndTextUIElement.CalculateImageAndTextSize( imageSize, textSize, 
					Size.Empty, Size.Empty, Size.Empty, isVertical, pane.SettingsResolved.BorderStyleCaption, Border3DSide.All, alignment );

				Size minImageSize;
				if ( null == pane.Manager )
					minImageSize = UltraDockManager.DefaultImageSizeCaption;
				else
					minImageSize = pane.Manager.ImageSizeCaptionResolved;

				// The caption is never thinner than the caption image size, so an image always
				// fits even with short text.
				if ( isVertical )
				{
					if ( contentsSize.Width < minImageSize.Width )
						contentsSize.Width = minImageSize.Width;
				}
				else
				{
					if ( contentsSize.Height < minImageSize.Height )
						contentsSize.Height = minImageSize.Height;
				}

				this.captionSizeInfo.TextSize = textSize;
				this.captionSizeInfo.ImageSize = imageSize;
				this.captionSizeInfo.TotalSize = contentsSize;
			}

			// SSP 3/23/05 - NewLayoutEngine
			// Added GetAssociatedControl method.
			//
			private Control GetAssociatedControl( )
			{
				// Text is measured against the pane's own control first, then its dock area's
				// container, then the manager's auto-hide control.
				Control containingControl = this.pane.ContainingControl;
				if ( null != containingControl )
					return containingControl;

				if ( null != this.pane.DockAreaPane && null != this.pane.DockAreaPane.Container )
					return this.pane.DockAreaPane.Container;

				if ( null != this.pane.Manager )
					return this.pane.Manager.AutoHideControl;

				return null;
			}

			private void UpdateSizeInformation()
			{
				// Sizes need the manager's image list and settings. Without a manager, or after
				// disposal, the last values are returned.
				if (null == this.pane || this.pane.Disposed || null == this.pane.Manager)
					return;

				UpdateSlidingGroupSizeInfo();
				UpdateCaptionSizeInfo();
			}
		}

		#endregion



	}
}
