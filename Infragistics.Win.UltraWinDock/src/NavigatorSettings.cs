#region Using directives
using System;
using System.Text;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Reflection;
using System.ComponentModel.Design;
using System.Diagnostics;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
	#region Infragistics Source Cleaner Generated Code (05/15/2008 15:00:18)

	/// <summary>
	/// Provides customization settings for the UltraWinDock's <see cref="UltraDockManager.Navigator">Navigator</see> tool.
	/// You can allow the user to switch between the panes of a tabbed document area 
	/// or toolbars/controls with the UltraWinDock. When you set the <see cref="UltraDockManager.MdiNavigatorDisplay">UltraDockManager.MdiNavigatorDisplay</see> or 
	/// <see cref="UltraDockManager.PaneNavigatorDisplay">UltraDockManager.PaneNavigatorDisplay</see> properties to <see cref="ToolDisplayOrder.UsingNavigator"/> 
	/// or <see cref="ToolDisplayOrder.UsingStickyNavigator"/> the user will be able to traverse these tools 
	/// by pressing Ctrl+Tab. In addition the user can click on a drop down button which will display a list
	/// of the available tools to switch into view.
	/// </summary>
	/// <remarks>
	/// <p class="body">Use the <see cref="UltraDockManager.Navigator">Navigator</see> property of the <see cref="UltraDockManager"/> to get
	/// a reference to this class which provides properties and methods to 
	/// customize the appearance and behavior of the Navigator. </p>
	/// <p>The Navigator appears below.</p>
	/// <img src="images/pmUltraWinDockManagerNavigator.jpg"/>
	/// <p class="body">The Navigator tool (at design time it is in the <b>(Navigator)</b> category in the property grid) 
	/// provides the following customization characteristics: </p>
	/// <ol type="bullet">
	/// <li><see cref="Enabled">Enabled</see></li>
	/// <li><see cref="ItemDescriptionLocation">ItemDescriptionLocation</see></li>
	/// <li><see cref="Appearance">Appearance</see></li>
	/// <li><see cref="FooterAreaAppearance">FooterAreaAppearance</see></li>
	/// <li><see cref="HeaderAreaAppearance">HeaderAreaAppearance</see></li>
	/// <li><see cref="HotTrackedItemAreaAppearance">HotTrackedItemAreaAppearance</see></li>
	/// <li><see cref="ItemAppearance">ItemAppearance</see></li>
	/// <li><see cref="ItemDescriptionAreaAppearance">ItemDescriptionAreaAppearance</see></li>
	/// <li><see cref="ItemDescriptionBodyAppearance">ItemDescriptionBodyAppearance</see></li>
	/// <li><see cref="ItemDescriptionHeaderAppearance">ItemDescriptionHeaderAppearance</see></li>
	/// <li><see cref="ListHeaderAppearance">ListHeaderAppearance</see></li>
	/// <li><see cref="SelectedItemAppearance">SelectedItemAppearance</see></li>
	/// <li><see cref="IsItemIconVisibleInHeader">IsItemIconVisibleInHeader</see></li>
	/// <li><see cref="IsPreviewVisible">IsPreviewVisible</see></li>
	/// <li><see cref="MaxItemsPerColumn">MaxItemsPerColumn</see></li>
	/// <li><see cref="MdiListCaption">MdiListCaption</see></li>
	/// <li><see cref="MdiListMaxColumns">MdiListMaxColumns</see></li>
	/// <li><see cref="NavigatorStyle">NavigatorStyle</see></li>
	/// <li><see cref="PaneListCaption">PaneListCaption</see></li>
	/// <li><see cref="PaneListMaxColumns">PaneListMaxColumns</see></li>
	/// </ol>
	/// </remarks>
	[ Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NavigatorSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Data

		#region Private Vars

		internal const AppearancePropFlags AppearancePropsToIgnoreInChildElements = (AppearancePropFlags)0x14001001;

		private const bool DEFAULT_ENABLED = true;
		private const int DEFAULT_MAXCOLUMNS = 4;
		private const int DEFAULT_MAXITEMSPERCOLUMN = 15;
		private const bool DEFAULT_SHOWDESCRIPTIONAREA = true;

		private UltraDockManager manager;
		private bool enabled = DEFAULT_ENABLED;
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder footerAreaAppearanceHolder;
		private AppearanceHolder headerAreaAppearanceHolder;
		private AppearanceHolder hotTrackedItemAreaAppearanceHolder;
		private DefaultableBoolean isItemIconVisibleInHeader = DefaultableBoolean.Default;
		private DefaultableBoolean isPreviewVisible = DefaultableBoolean.Default;
		private AppearanceHolder itemAppearanceHolder;
		private AppearanceHolder itemDescriptionAreaAppearanceHolder;
		private AppearanceHolder itemDescriptionBodyAppearanceHolder;
		private AppearanceHolder itemDescriptionHeaderAppearanceHolder;
		private NavigatorItemDescriptionLocation itemDescriptionLocation = NavigatorItemDescriptionLocation.Default;
		private AppearanceHolder listHeaderAppearanceHolder;
		private int maxItemsPerColumn = DEFAULT_MAXITEMSPERCOLUMN;
		private string mdiListCaption;
		private int mdiListMaxColumns = DEFAULT_MAXCOLUMNS;
		private NavigatorStyle navigatorStyle = NavigatorStyle.Default;

		private string paneListCaption;
		private int paneListMaxColumns = DEFAULT_MAXCOLUMNS;
		private AppearanceHolder selectedItemAppearanceHolder;
		#endregion //Private Vars

		#endregion //Data

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="NavigatorSettings"/> class.
		/// </summary>
		public NavigatorSettings()
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="NavigatorSettings"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> for this object.</param>
		/// <param name="context">The <see cref="StreamingContext"/> for this object.</param>
		protected NavigatorSettings ( SerializationInfo info, StreamingContext context )
		{
			// Entries come in whatever order the formatter stored them. Each case assigns one
			// field only, so order matters just for the ShowDescriptionArea entry, which can only
			// ever force None. Unknown names fall through the switch and are ignored, which lets
			// data written by a derived class be read here without error. Fields with no entry
			// keep their initializer defaults.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearance":
    {
        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceHolder );
        break;
    }
					case "Enabled":
    {
        this.enabled = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.enabled );
        break;
    }
					case "FooterAreaAppearance":
    {
        this.footerAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.footerAreaAppearanceHolder );
        break;
    }
					case "HeaderAreaAppearance":
    {
        this.headerAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.headerAreaAppearanceHolder );
        break;
    }
					case "HotTrackedItemAreaAppearance":
    {
        this.hotTrackedItemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.hotTrackedItemAreaAppearanceHolder );
        break;
    }
					case "IsItemIconVisibleInHeader":
    {
        this.isItemIconVisibleInHeader = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.isItemIconVisibleInHeader );
        break;
    }
					case "IsPreviewVisible":
    {
        this.isPreviewVisible = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.isPreviewVisible );
        break;
    }
					case "ItemAppearance":
    {
        this.itemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.itemAppearanceHolder );
        break;
    }
					case "ItemDescriptionAreaAppearance":
    {
        this.itemDescriptionAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.itemDescriptionAreaAppearanceHolder );
        break;
    }
					case "ItemDescriptionBodyAppearance":
    {
        this.itemDescriptionBodyAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.itemDescriptionBodyAppearanceHolder );
        break;
    }
					case "ItemDescriptionHeaderAppearance":
    {
        this.itemDescriptionHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.itemDescriptionHeaderAppearanceHolder );
        break;
    }
					case "ItemDescriptionLocation":
    {
        this.itemDescriptionLocation = (NavigatorItemDescriptionLocation)Utils.DeserializeProperty( entry, typeof( NavigatorItemDescriptionLocation ), this.itemDescriptionLocation );
        break;
    }
					case "ListHeaderAppearance":
    {
        this.listHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.listHeaderAppearanceHolder );
        break;
    }
					case "MaxItemsPerColumn":
    {
        this.maxItemsPerColumn = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxItemsPerColumn );
        break;
    }
					case "MdiListCaption":
    {
        this.mdiListCaption = Utils.DeserializeProperty( entry, typeof( string ), this.mdiListCaption ) as string;
        break;
    }
					case "MdiListMaxColumns":
    {
        this.mdiListMaxColumns = (int)Utils.DeserializeProperty( entry, typeof( int ), this.mdiListMaxColumns );
        break;
    }
					case "NavigatorStyle":
    {
        this.navigatorStyle = (NavigatorStyle)Utils.DeserializeProperty( entry, typeof( NavigatorStyle ), this.navigatorStyle );
        break;
    }
					case "PaneListCaption":
    {
        this.paneListCaption = Utils.DeserializeProperty( entry, typeof( string ), this.paneListCaption ) as string;
        break;
    }
					case "PaneListMaxColumns":
    {
        this.paneListMaxColumns = (int)Utils.DeserializeProperty( entry, typeof( int ), this.paneListMaxColumns );
        break;
    }
					case "SelectedItemAppearance":
    {
        this.selectedItemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.selectedItemAppearanceHolder );
        break;
    }
					// Legacy entry from the obsolete boolean. Only false is applied, forcing the
					// location to None. True is ignored, so a location read from its own entry is
					// never overwritten. The fallback passed in is the current resolved flag, so a
					// bad entry leaves the location as it is.
					case "ShowDescriptionArea":
    {
        // The fallback is derived from the location read so far. If no location has been set yet,
        // it is true, and true changes nothing.
        bool showDescArea = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.ShowDescriptionArea );
        if ( ! showDescArea )
            this.itemDescriptionLocation = NavigatorItemDescriptionLocation.None;

        break;
    }
					case "Tag":
    {
        base.DeserializeTag( entry );
        break;
    }
				}
			}
		}
		#endregion //Constructor

		#region Methods

		#region Public Methods

		#region GetObjectData
		/// <summary>
		/// Only values that differ from their defaults are written. The reading constructor treats
		/// a missing entry as the default, so the two sides must use the same default constants.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			// Only serialize the props if they are different from default
			//
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );
			// The default is true, so only a false value needs an entry.
			if ( ! this.Enabled )
				Utils.SerializeProperty( info, "Enabled", this.enabled );
			if ( this.ShouldSerializeFooterAreaAppearance() )
				Utils.SerializeProperty( info, "FooterAreaAppearance", this.footerAreaAppearanceHolder );
			if ( this.ShouldSerializeHeaderAreaAppearance() )
				Utils.SerializeProperty( info, "HeaderAreaAppearance", this.headerAreaAppearanceHolder );
			if ( this.ShouldSerializeHotTrackedItemAreaAppearance() )
				Utils.SerializeProperty( info, "HotTrackedItemAreaAppearance", this.hotTrackedItemAreaAppearanceHolder );
			if ( this.IsItemIconVisibleInHeader != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "IsItemIconVisibleInHeader", this.isItemIconVisibleInHeader );
			if ( this.IsPreviewVisible != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "IsPreviewVisible", this.isPreviewVisible );
			if ( this.ShouldSerializeItemAppearance() )
				Utils.SerializeProperty( info, "ItemAppearance", this.itemAppearanceHolder );
			if ( this.ShouldSerializeItemDescriptionAreaAppearance() )
				Utils.SerializeProperty( info, "ItemDescriptionAreaAppearance", this.itemDescriptionAreaAppearanceHolder );
			if ( this.ShouldSerializeItemDescriptionBodyAppearance() )
				Utils.SerializeProperty( info, "ItemDescriptionBodyAppearance", this.itemDescriptionBodyAppearanceHolder );
			if ( this.ShouldSerializeItemDescriptionHeaderAppearance() )
				Utils.SerializeProperty( info, "ItemDescriptionHeaderAppearance", this.itemDescriptionHeaderAppearanceHolder );
			if ( this.ItemDescriptionLocation != NavigatorItemDescriptionLocation.Default )
				Utils.SerializeProperty( info, "ItemDescriptionLocation", this.itemDescriptionLocation );
			if ( this.ShouldSerializeListHeaderAppearance() )
				Utils.SerializeProperty( info, "ListHeaderAppearance", this.listHeaderAppearanceHolder );
			if ( this.MaxItemsPerColumn != DEFAULT_MAXITEMSPERCOLUMN )
				Utils.SerializeProperty( info, "MaxItemsPerColumn", this.maxItemsPerColumn );
			if ( this.ShouldSerializeMdiListCaption() )
				Utils.SerializeProperty( info, "MdiListCaption", this.mdiListCaption );
			if ( this.MdiListMaxColumns != DEFAULT_MAXCOLUMNS )
				Utils.SerializeProperty( info, "MdiListMaxColumns", this.mdiListMaxColumns );
			if ( this.NavigatorStyle != NavigatorStyle.Default )
				Utils.SerializeProperty( info, "NavigatorStyle", this.navigatorStyle );
			if ( this.ShouldSerializePaneListCaption() )
				Utils.SerializeProperty( info, "PaneListCaption", this.paneListCaption );
			if ( this.PaneListMaxColumns != DEFAULT_MAXCOLUMNS )
				Utils.SerializeProperty( info, "PaneListMaxColumns", this.paneListMaxColumns );
			if ( this.ShouldSerializeSelectedItemAppearance() )
				Utils.SerializeProperty( info, "SelectedItemAppearance", this.selectedItemAppearanceHolder );
			// The obsolete flag is written only when the location is None. That lets older readers
			// that know only this entry still hide the description area. Readers that know both
			// entries get the same None from either one.
			if ( ShowDescriptionArea != DEFAULT_SHOWDESCRIPTIONAREA )
				Utils.SerializeProperty( info, "ShowDescriptionArea", ShowDescriptionArea ); 
			// The tag is written through the base helper. The reading constructor hands the Tag
			// entry back to the base class.
			if ( base.ShouldSerializeTag( ) )
				base.SerializeTag( info );

			// Call the virtual GetObjectData so properties of a derived class do get
			// serialized.
			//
			this.GetObjectData( info, context );
		}
		#endregion //GetObjectData
		
		#region OnDeserialization
		/// <summary>
		/// Appearance holders restored by the formatter are not created through the lazy getters,
		/// so they carry no change subscription. They are hooked here, after the whole graph is
		/// built, so edits to them reach OnSubObjectPropChanged. Holders with no entry stay null
		/// and are created and hooked on first access.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			// Make sure we hook the appearance objects for notification
			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.footerAreaAppearanceHolder != null )
				this.footerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.headerAreaAppearanceHolder != null )
				this.headerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.hotTrackedItemAreaAppearanceHolder != null )
				this.hotTrackedItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.itemAppearanceHolder != null )
				this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.itemDescriptionAreaAppearanceHolder != null )
				this.itemDescriptionAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.itemDescriptionBodyAppearanceHolder != null )
				this.itemDescriptionBodyAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.itemDescriptionHeaderAppearanceHolder != null )
				this.itemDescriptionHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.listHeaderAppearanceHolder != null )
				this.listHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.selectedItemAppearanceHolder != null )
				this.selectedItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The virtual hook runs last, so a derived class sees every holder already hooked.
			this.OnDeserialization(sender);
		}
		#endregion //OnDeserialization

		#region ShouldSerialize
		/// <summary>
		/// Returns true if any property should be serialized.
		/// </summary>
		/// <returns>A boolean indicating if any instance properties not set to their default values.</returns>
		public bool ShouldSerialize()
		{
			// Don't really care about the derived class since if the settings
			// class is different, we need to serialize this object anyway.
			//
			return this.ShouldSerializeAppearance() 
				|| this.Enabled != DEFAULT_ENABLED
				|| this.ShouldSerializeFooterAreaAppearance() 
				|| this.ShouldSerializeHeaderAreaAppearance() 
				|| this.ShouldSerializeHotTrackedItemAreaAppearance() 
				|| this.IsItemIconVisibleInHeader != DefaultableBoolean.Default 
				|| this.IsPreviewVisible != DefaultableBoolean.Default 
				|| this.ShouldSerializeItemAppearance() 
				|| this.ShouldSerializeItemDescriptionAreaAppearance() 
				|| this.ShouldSerializeItemDescriptionBodyAppearance() 
				|| this.ShouldSerializeItemDescriptionHeaderAppearance() 
				|| this.ItemDescriptionLocation != NavigatorItemDescriptionLocation.Default 
				|| this.ShouldSerializeListHeaderAppearance() 
				|| this.MaxItemsPerColumn != DEFAULT_MAXITEMSPERCOLUMN 
				|| this.ShouldSerializeMdiListCaption() 
				|| this.MdiListMaxColumns != DEFAULT_MAXCOLUMNS 
				|| this.NavigatorStyle != NavigatorStyle.Default 
				|| this.ShouldSerializePaneListCaption() 
				|| this.PaneListMaxColumns != DEFAULT_MAXCOLUMNS 
				|| this.ShouldSerializeSelectedItemAppearance() 
				|| base.ShouldSerializeTag( );
		}
		#endregion //ShouldSerialize
		
		#region Reset
		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method can be used to quickly reset all properties to their default values.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void Reset()
		{
			//  set the properties on this object to their default values
			this.ResetAppearance();
			// Reset goes through the setters, so only properties that actually change raise
			// notifications.
			this.Enabled = true;
			this.ResetFooterAreaAppearance();
			this.ResetHeaderAreaAppearance();
			this.ResetHotTrackedItemAreaAppearance();
			this.IsItemIconVisibleInHeader = DefaultableBoolean.Default;
			this.IsPreviewVisible = DefaultableBoolean.Default;
			this.ResetItemAppearance();
			this.ResetItemDescriptionAreaAppearance();
			this.ResetItemDescriptionBodyAppearance();
			this.ResetItemDescriptionHeaderAppearance();
			this.ItemDescriptionLocation = NavigatorItemDescriptionLocation.Default;
			this.ResetListHeaderAppearance();
			this.MaxItemsPerColumn = DEFAULT_MAXITEMSPERCOLUMN;
			this.ResetMdiListCaption();
			this.MdiListMaxColumns = DEFAULT_MAXCOLUMNS;
			this.NavigatorStyle = NavigatorStyle.Default;
			this.ResetPaneListCaption();
			this.PaneListMaxColumns = DEFAULT_MAXCOLUMNS;
			this.ResetSelectedItemAppearance();
			// Use a new method to reset the tag.
			//
			this.ResetTag();
		}
		#endregion //Reset
		
		#endregion //Public Methods

		#region Protected Methods

		#region OnDispose
		/// <summary>
		/// Overide of SubObject.OnDispose.
		/// </summary>
		protected override void OnDispose()
		{
            // The manager reference is dropped first so no holder is rebound to the manager's
            // collection during teardown.
            this.manager = null;

			if ( null != this.appearanceHolder )
			{
				// Each holder is unhooked before it is reset, so its reset does not report back
				// through OnSubObjectPropChanged to a manager being disposed.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}
			
			if ( null != this.footerAreaAppearanceHolder )
			{
				this.footerAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.footerAreaAppearanceHolder.Reset();
				this.footerAreaAppearanceHolder = null;
			}
			
			if ( null != this.headerAreaAppearanceHolder )
			{
				this.headerAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.headerAreaAppearanceHolder.Reset();
				this.headerAreaAppearanceHolder = null;
			}
			
			if ( null != this.hotTrackedItemAreaAppearanceHolder )
			{
				this.hotTrackedItemAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackedItemAreaAppearanceHolder.Reset();
				this.hotTrackedItemAreaAppearanceHolder = null;
			}
			
			if ( null != this.itemAppearanceHolder )
			{
				this.itemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemAppearanceHolder.Reset();
				this.itemAppearanceHolder = null;
			}
			
			if ( null != this.itemDescriptionAreaAppearanceHolder )
			{
				this.itemDescriptionAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemDescriptionAreaAppearanceHolder.Reset();
				this.itemDescriptionAreaAppearanceHolder = null;
			}
			
			if ( null != this.itemDescriptionBodyAppearanceHolder )
			{
				this.itemDescriptionBodyAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemDescriptionBodyAppearanceHolder.Reset();
				this.itemDescriptionBodyAppearanceHolder = null;
			}
			
			if ( null != this.itemDescriptionHeaderAppearanceHolder )
			{
				this.itemDescriptionHeaderAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemDescriptionHeaderAppearanceHolder.Reset();
				this.itemDescriptionHeaderAppearanceHolder = null;
			}
			
			if ( null != this.listHeaderAppearanceHolder )
			{
				this.listHeaderAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.listHeaderAppearanceHolder.Reset();
				this.listHeaderAppearanceHolder = null;
			}
			
			if ( null != this.selectedItemAppearanceHolder )
			{
				this.selectedItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.selectedItemAppearanceHolder.Reset();
				this.selectedItemAppearanceHolder = null;
			}

			base.OnDispose();
		}
		#endregion //OnDispose

		#region Protected GetObjectData

		/// <summary>
		/// Called during serialization so a derived class can add its own data.
		/// </summary>
		/// <param name="info"> Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
		#endregion //Protected GetObjectData

		#region Protected InitializeFrom
		/// <summary>
		/// Initializes the settings object from another instance.
		/// </summary>
		/// <param name="source">The source logical style to copy from.</param>
		protected internal virtual void InitializeFrom( NavigatorSettings source )
		{
			// Reset first, so any property the source leaves unset ends at its default, not at
			// this object's old value. This is also why a null source yields a fully reset object.
			// Reset raises change notifications for every property that was not already default.
			this.Reset();

			// If the source is null just reset and return
			//
			if ( null == source )
				return;

			// For each property that is set in the source, set it
			// in me.
			//
			if ( source.HasAppearance )
			{
				// Accessing the property makes sure the holder exists.
				AppearanceBase appearance = this.Appearance;
				// Copies the source holder's settings into this object's own holder, so the two
				// objects never share one holder. Reading the property above created the holder,
				// hooked it and bound it to the manager's appearance collection.
				this.appearanceHolder.InitializeFrom( source.appearanceHolder );
			}
			else if ( this.HasAppearance ) 
				this.appearanceHolder.Reset();

			// Scalar and string values are copied field to field, without validation or
			// notification. The source setters already enforced the ranges, for example at least 1
			// column.
			this.enabled = source.enabled;

			if ( source.HasFooterAreaAppearance )
			{
				AppearanceBase appearance = this.FooterAreaAppearance;
				this.footerAreaAppearanceHolder.InitializeFrom( source.footerAreaAppearanceHolder );
			}
			else if ( this.HasFooterAreaAppearance ) 
				this.footerAreaAppearanceHolder.Reset();

			if ( source.HasHeaderAreaAppearance )
			{
				AppearanceBase appearance = this.HeaderAreaAppearance;
				this.headerAreaAppearanceHolder.InitializeFrom( source.headerAreaAppearanceHolder );
			}
			else if ( this.HasHeaderAreaAppearance ) 
				this.headerAreaAppearanceHolder.Reset();

			if ( source.HasHotTrackedItemAreaAppearance )
			{
				AppearanceBase appearance = this.HotTrackedItemAreaAppearance;
				this.hotTrackedItemAreaAppearanceHolder.InitializeFrom( source.hotTrackedItemAreaAppearanceHolder );
			}
			else if ( this.HasHotTrackedItemAreaAppearance ) 
				this.hotTrackedItemAreaAppearanceHolder.Reset();

			this.isItemIconVisibleInHeader = source.isItemIconVisibleInHeader;

			this.isPreviewVisible = source.isPreviewVisible;

			if ( source.HasItemAppearance )
			{
				AppearanceBase appearance = this.ItemAppearance;
				this.itemAppearanceHolder.InitializeFrom( source.itemAppearanceHolder );
			}
			else if ( this.HasItemAppearance ) 
				this.itemAppearanceHolder.Reset();

			if ( source.HasItemDescriptionAreaAppearance )
			{
				AppearanceBase appearance = this.ItemDescriptionAreaAppearance;
				this.itemDescriptionAreaAppearanceHolder.InitializeFrom( source.itemDescriptionAreaAppearanceHolder );
			}
			else if ( this.HasItemDescriptionAreaAppearance ) 
				this.itemDescriptionAreaAppearanceHolder.Reset();

			if ( source.HasItemDescriptionBodyAppearance )
			{
				AppearanceBase appearance = this.ItemDescriptionBodyAppearance;
				this.itemDescriptionBodyAppearanceHolder.InitializeFrom( source.itemDescriptionBodyAppearanceHolder );
			}
			else if ( this.HasItemDescriptionBodyAppearance ) 
				this.itemDescriptionBodyAppearanceHolder.Reset();

			if ( source.HasItemDescriptionHeaderAppearance )
			{
				AppearanceBase appearance = this.ItemDescriptionHeaderAppearance;
				this.itemDescriptionHeaderAppearanceHolder.InitializeFrom( source.itemDescriptionHeaderAppearanceHolder );
			}
			else if ( this.HasItemDescriptionHeaderAppearance ) 
				this.itemDescriptionHeaderAppearanceHolder.Reset();

			this.itemDescriptionLocation = source.itemDescriptionLocation;

			if ( source.HasListHeaderAppearance )
			{
				AppearanceBase appearance = this.ListHeaderAppearance;
				this.listHeaderAppearanceHolder.InitializeFrom( source.listHeaderAppearanceHolder );
			}
			else if ( this.HasListHeaderAppearance ) 
				this.listHeaderAppearanceHolder.Reset();

			this.maxItemsPerColumn = source.maxItemsPerColumn;

			this.mdiListCaption = source.mdiListCaption;

			this.mdiListMaxColumns = source.mdiListMaxColumns;

			this.navigatorStyle = source.navigatorStyle;

			this.paneListCaption = source.paneListCaption;

			this.paneListMaxColumns = source.paneListMaxColumns;

			if ( source.HasSelectedItemAppearance )
			{
				AppearanceBase appearance = this.SelectedItemAppearance;
				this.selectedItemAppearanceHolder.InitializeFrom( source.selectedItemAppearanceHolder );
			}
			else if ( this.HasSelectedItemAppearance ) 
				this.selectedItemAppearanceHolder.Reset();

			// The tag is copied only when the source has one. Otherwise the reset above has
			// already cleared it.
			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;
		}
		#endregion //Protected InitializeFrom

		#region OnDeserialization

		/// <summary>
		/// Called when this object has been deserialized.
		/// </summary>
		/// <param name="sender">The sender.</param>
		protected virtual void OnDeserialization(Object sender)
		{
		}

		#endregion //OnDeserialization

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a sub object is notified of property changes.
		/// </summary>
		/// <param name="propChange"><see cref="PropChangeInfo"/> object which contains information about the property or subobject that has been modified.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// check to see if the notification came from one of the affected child objects
			// and if so, notify the dock manager.
			//
			if ( this.HasAppearance )
			{
				// Each holder reports changes with its root appearance as the source, so the
				// comparison is by reference. The first match is mapped to the specific Navigator
				// property id, and the method returns so the change is not also passed to the base
				// handler. Unset holders are skipped so no holder is created just to run this
				// check.
				if ( (object)this.appearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorAppearance );
					return;
				}
			}
			if ( this.HasFooterAreaAppearance )
			{
				if ( (object)this.footerAreaAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorFooterAreaAppearance );
					return;
				}
			}
			if ( this.HasHeaderAreaAppearance )
			{
				if ( (object)this.headerAreaAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorHeaderAreaAppearance );
					return;
				}
			}
			if ( this.HasHotTrackedItemAreaAppearance )
			{
				if ( (object)this.hotTrackedItemAreaAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorHotTrackedItemAreaAppearance );
					return;
				}
			}
			if ( this.HasItemAppearance )
			{
				if ( (object)this.itemAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorItemAppearance );
					return;
				}
			}
			if ( this.HasItemDescriptionAreaAppearance )
			{
				if ( (object)this.itemDescriptionAreaAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionAreaAppearance );
					return;
				}
			}
			if ( this.HasItemDescriptionBodyAppearance )
			{
				if ( (object)this.itemDescriptionBodyAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionBodyAppearance );
					return;
				}
			}
			if ( this.HasItemDescriptionHeaderAppearance )
			{
				if ( (object)this.itemDescriptionHeaderAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionHeaderAppearance );
					return;
				}
			}
			if ( this.HasListHeaderAppearance )
			{
				if ( (object)this.listHeaderAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorListHeaderAppearance );
					return;
				}
			}
			if ( this.HasSelectedItemAppearance )
			{
				if ( (object)this.selectedItemAppearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.NavigatorSelectedItemAppearance );
					return;
				}
			}

			// The change came from something other than these holders and is left to the base
			// class.
			base.OnSubObjectPropChanged (propChange);
		}
		#endregion //OnSubObjectPropChanged
		
		#endregion // Protected Methods

		#endregion //Methods

		#region Properties

		#region Public Properties
		/// <summary>
		/// Binds the settings to their manager. Until this runs, style resolution falls back to
		/// VisualStudio2005, and appearance holders are not attached to an appearance collection.
		/// </summary>
		internal void InitControl( UltraDockManager manager )
		{
			this.manager = manager;
		}

		#region Appearance

		/// <summary>
		/// Provides access to the Appearance object for the <see cref="NavigatorSettings">NavigatorSettings</see> object that appears above and below the items list.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_Appearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase Appearance
		{
			// The holder is created lazily and hooked as soon as it exists. Merely reading this
			// property therefore allocates a holder, yet HasAppearance stays false until an
			// appearance is actually assigned or its values are set.
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				// The holder is rebound to the manager's collection on every access, not only at
				// creation. A holder made before InitControl, or restored by deserialization, then
				// gets attached the first time it is read with a manager present. Without a
				// manager the holder works unbound.
				if ( null != this.manager )
					this.appearanceHolder.Collection = this.manager.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// A new value is taken when there is no holder, when the holder has no appearance,
				// or when the value is a different instance. Assigning the instance already held
				// is a no-op and raises no notification.
				if ( null == this.appearanceHolder 
					|| !this.appearanceHolder.HasAppearance
					|| value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.appearanceHolder.Collection = this.manager.Appearances;
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.Appearance">Appearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.Appearance">Appearance</see> property is using the <see cref="NavigatorSettings.ResetAppearance()">ResetAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				// Both conditions are needed, since a holder can exist (for example after a getter
				// call) without holding an appearance.
				return null != this.appearanceHolder 
					&& this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="Appearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeAppearance()
		{
			// Having an appearance is not enough: the holder decides whether its contents differ
			// from the defaults.
			return this.HasAppearance
				&& this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default state by setting the HasAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.Appearance">Appearance</see> property is setting the <see cref="NavigatorSettings.HasAppearance">HasAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			// The notification is raised only when something was actually cleared, so repeated
			// resets stay silent.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorAppearance );
			}
		}

		#endregion // Appearance

		#region Enabled
		/// <summary>
		/// <p class="body"><b>Enabled</b> is used to enable the usage of the Navigator.</p>
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_Enabled")]
		[ DefaultValue(DEFAULT_ENABLED) ]
		public bool Enabled 
		{
			get 
			{ 
				return this.enabled;
			}
			set 
			{
				if ( this.enabled != value )
				{
					this.enabled = value;

					this.NotifyPropChange( PropertyIds.NavigatorEnabled );	
				}
			}
		}

		#endregion // Enabled

		#region FooterAreaAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>Footer area</b> of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the FooterAreaAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_FooterAreaAppearance")]
		public AppearanceBase FooterAreaAppearance
		{
			get
			{
				if ( null == this.footerAreaAppearanceHolder )
				{
					this.footerAreaAppearanceHolder = new AppearanceHolder();
					this.footerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.footerAreaAppearanceHolder.Collection = this.manager.Appearances;

				return this.footerAreaAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.footerAreaAppearanceHolder 
					|| !this.footerAreaAppearanceHolder.HasAppearance
					|| value != this.footerAreaAppearanceHolder.Appearance )
				{
					if ( null == this.footerAreaAppearanceHolder )
					{
						this.footerAreaAppearanceHolder = new AppearanceHolder();
						this.footerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.footerAreaAppearanceHolder.Collection = this.manager.Appearances;
					this.footerAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorFooterAreaAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.FooterAreaAppearance">FooterAreaAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.FooterAreaAppearance">FooterAreaAppearance</see> property is using the <see cref="NavigatorSettings.ResetFooterAreaAppearance()">ResetFooterAreaAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasFooterAreaAppearance
		{
			get
			{
				return null != this.footerAreaAppearanceHolder 
					&& this.footerAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="FooterAreaAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeFooterAreaAppearance()
		{
			return this.HasFooterAreaAppearance
				&& this.footerAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the FooterAreaAppearance property to its default state by setting the HasFooterAreaAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.FooterAreaAppearance">FooterAreaAppearance</see> property is setting the <see cref="NavigatorSettings.HasFooterAreaAppearance">HasFooterAreaAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFooterAreaAppearance()
		{
			if ( this.HasFooterAreaAppearance )
			{
				this.footerAreaAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorFooterAreaAppearance );
			}
		}

		#endregion // Appearance

		#region HeaderAreaAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>Header area</b> of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the HeaderAreaAppearance object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_HeaderAreaAppearance")]
		public AppearanceBase HeaderAreaAppearance
		{
			get
			{
				if ( null == this.headerAreaAppearanceHolder )
				{
					this.headerAreaAppearanceHolder = new AppearanceHolder();
					this.headerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.headerAreaAppearanceHolder.Collection = this.manager.Appearances;

				return this.headerAreaAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.headerAreaAppearanceHolder 
					|| !this.headerAreaAppearanceHolder.HasAppearance
					|| value != this.headerAreaAppearanceHolder.Appearance )
				{
					if ( null == this.headerAreaAppearanceHolder )
					{
						this.headerAreaAppearanceHolder = new AppearanceHolder();
						this.headerAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.headerAreaAppearanceHolder.Collection = this.manager.Appearances;
					this.headerAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorHeaderAreaAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.HeaderAreaAppearance">HeaderAreaAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.HeaderAreaAppearance">HeaderAreaAppearance</see> property is using the <see cref="NavigatorSettings.ResetHeaderAreaAppearance()">ResetHeaderAreaAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHeaderAreaAppearance
		{
			get
			{
				return null != this.headerAreaAppearanceHolder 
					&& this.headerAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="HeaderAreaAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeHeaderAreaAppearance()
		{
			return this.HasHeaderAreaAppearance
				&& this.headerAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the HeaderAreaAppearance property to its default state by setting the HasHeaderAreaAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.HeaderAreaAppearance">HeaderAreaAppearance</see> property is setting the <see cref="NavigatorSettings.HasHeaderAreaAppearance">HasHeaderAreaAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHeaderAreaAppearance()
		{
			if ( this.HasHeaderAreaAppearance )
			{
				this.headerAreaAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorHeaderAreaAppearance );
			}
		}

		#endregion // Appearance

		#region HotTrackedItemAreaAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>Hot tracked item area</b> of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the HotTrackedItemAreaAppearance object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_HotTrackedItemAreaAppearance")]
		public AppearanceBase HotTrackedItemAreaAppearance
		{
			get
			{
				if ( null == this.hotTrackedItemAreaAppearanceHolder )
				{
					this.hotTrackedItemAreaAppearanceHolder = new AppearanceHolder();
					this.hotTrackedItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.hotTrackedItemAreaAppearanceHolder.Collection = this.manager.Appearances;

				return this.hotTrackedItemAreaAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.hotTrackedItemAreaAppearanceHolder 
					|| !this.hotTrackedItemAreaAppearanceHolder.HasAppearance
					|| value != this.hotTrackedItemAreaAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackedItemAreaAppearanceHolder )
					{
						this.hotTrackedItemAreaAppearanceHolder = new AppearanceHolder();
						this.hotTrackedItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.hotTrackedItemAreaAppearanceHolder.Collection = this.manager.Appearances;
					this.hotTrackedItemAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorHotTrackedItemAreaAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.HotTrackedItemAreaAppearance">HotTrackedItemAreaAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.HotTrackedItemAreaAppearance">HotTrackedItemAreaAppearance</see> property is using the <see cref="NavigatorSettings.ResetHotTrackedItemAreaAppearance()">ResetHotTrackedItemAreaAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHotTrackedItemAreaAppearance
		{
			get
			{
				return null != this.hotTrackedItemAreaAppearanceHolder 
					&& this.hotTrackedItemAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="HotTrackedItemAreaAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeHotTrackedItemAreaAppearance()
		{
			return this.HasHotTrackedItemAreaAppearance
				&& this.hotTrackedItemAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the HotTrackedItemAreaAppearance property to its default state by setting the HasHotTrackedItemAreaAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.HotTrackedItemAreaAppearance">HotTrackedItemAreaAppearance</see> property is setting the <see cref="NavigatorSettings.HasHotTrackedItemAreaAppearance">HasHotTrackedItemAreaAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackedItemAreaAppearance()
		{
			if ( this.HasHotTrackedItemAreaAppearance )
			{
				this.hotTrackedItemAreaAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorHotTrackedItemAreaAppearance );
			}
		}

		#endregion // Appearance

		#region IsItemIconVisibleInHeader
		
		/// <summary>
		/// Determines whether the header area is displayed for the Navigator view.
		/// </summary>
		/// <remarks>
		/// <p>By default (see DefaultableBoolean.Default), the header area appears for the
		/// <see cref="NavigatorStyle">VisualStudio2008XP</see> and <see cref="NavigatorStyle">VisualStudio2008Vista</see> styles.</p>
		/// </remarks>
		/// <seealso cref="NavigatorStyle"/>
		/// <seealso cref="IsPreviewVisible"/>
        [LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_IsItemIconVisibleInHeader")]
        [DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean IsItemIconVisibleInHeader
		{
			get
			{
				return this.isItemIconVisibleInHeader;
			}
			set
			{
				if (this.isItemIconVisibleInHeader == value)
					return;

				// Enum values are checked because a cast can produce an undefined value. It is
				// checked after the equality test, so an unchanged value always returns quietly.
				if (false == Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.isItemIconVisibleInHeader = value;

				this.NotifyPropChange(PropertyIds.NavigatorIsItemIconVisibleInHeader);
			}
		}

		/// <summary>
		/// Returns resolved <see cref="IsItemIconVisibleInHeader"/> value.
		/// </summary>
		/// <seealso cref="IsItemIconVisibleInHeader"/>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsItemIconVisibleInHeaderResolved
		{
			get
			{
				// An explicit True or False wins. Default is derived from the resolved style, so
				// changing the manager's window style can change this result without any property
				// of this object changing.
				if ( DefaultableBoolean.Default != this.isItemIconVisibleInHeader )
					return this.isItemIconVisibleInHeader == DefaultableBoolean.True;

				switch ( this.NavigatorStyleResolved )
				{
					case NavigatorStyle.VisualStudio2005:
						return false;

					case NavigatorStyle.VisualStudio2008XP:
					case NavigatorStyle.VisualStudio2008Vista:
						return true;

					default:
						return false;
				}
			}
		}

		#endregion //IsItemIconVisibleInHeader

		#region IsPreviewVisible

		/// <summary>
		/// Determines whether the preview area for the selected item is displayed.
		/// </summary>
		/// <remarks>
		/// <p>By default (see DefaultableBoolean.Default), the control item preview appears for the
		/// <see cref="NavigatorStyle">VisualStudio2008XP</see> and <see cref="NavigatorStyle">VisualStudio2008Vista</see> styles.</p>
		/// </remarks>
		/// <seealso cref="NavigatorStyle"/>
		/// <seealso cref="IsItemIconVisibleInHeader"/>
        [LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_IsPreviewVisible")]
        [DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean IsPreviewVisible
		{
			get
			{
				return this.isPreviewVisible;
			}
			set
			{
				if (this.isPreviewVisible == value)
					return;

				if (false == Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.isPreviewVisible = value;

				this.NotifyPropChange(PropertyIds.NavigatorIsPreviewVisible);
			}
		}

		/// <summary>
		/// Returns resolved <see cref="IsPreviewVisible"/> value.
		/// </summary>
		/// <seealso cref="IsPreviewVisible"/>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsPreviewVisibleResolved
		{
			get
			{
				// Same rule as the header icon: an explicit value wins, and Default shows the
				// preview only for the two VisualStudio2008 styles.
				if ( DefaultableBoolean.Default != this.isPreviewVisible )
					return this.isPreviewVisible == DefaultableBoolean.True;

				switch ( this.NavigatorStyleResolved )
				{
					case NavigatorStyle.VisualStudio2005:
						return false;

					case NavigatorStyle.VisualStudio2008XP:
					case NavigatorStyle.VisualStudio2008Vista:
						return true;

					default:
						return false;
				}
			}
		}
	
		#endregion //IsPreviewVisible

		#region ItemAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>Item</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the ItemAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_ItemAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ItemAppearance
		{
			get
			{
				if ( null == this.itemAppearanceHolder )
				{
					this.itemAppearanceHolder = new AppearanceHolder();
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.itemAppearanceHolder.Collection = this.manager.Appearances;

				return this.itemAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemAppearanceHolder 
					|| !this.itemAppearanceHolder.HasAppearance
					|| value != this.itemAppearanceHolder.Appearance )
				{
					if ( null == this.itemAppearanceHolder )
					{
						this.itemAppearanceHolder = new AppearanceHolder();
						this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.itemAppearanceHolder.Collection = this.manager.Appearances;
					this.itemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorItemAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.ItemAppearance">ItemAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemAppearance">ItemAppearance</see> property is using the <see cref="NavigatorSettings.ResetItemAppearance()">ResetItemAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasItemAppearance
		{
			get
			{
				return null != this.itemAppearanceHolder 
					&& this.itemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ItemAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeItemAppearance()
		{
			return this.HasItemAppearance
				&& this.itemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemAppearance property to its default state by setting the HasItemAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemAppearance">ItemAppearance</see> property is setting the <see cref="NavigatorSettings.HasItemAppearance">HasItemAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemAppearance()
		{
			if ( this.HasItemAppearance )
			{
				this.itemAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorItemAppearance );
			}
		}

		#endregion // Appearance

		#region ItemDescriptionAreaAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>ItemDescriptionArea</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the ItemDescriptionAreaAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_ItemDescriptionAreaAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ItemDescriptionAreaAppearance
		{
			get
			{
				if ( null == this.itemDescriptionAreaAppearanceHolder )
				{
					this.itemDescriptionAreaAppearanceHolder = new AppearanceHolder();
					this.itemDescriptionAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.itemDescriptionAreaAppearanceHolder.Collection = this.manager.Appearances;

				return this.itemDescriptionAreaAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemDescriptionAreaAppearanceHolder 
					|| !this.itemDescriptionAreaAppearanceHolder.HasAppearance
					|| value != this.itemDescriptionAreaAppearanceHolder.Appearance )
				{
					if ( null == this.itemDescriptionAreaAppearanceHolder )
					{
						this.itemDescriptionAreaAppearanceHolder = new AppearanceHolder();
						this.itemDescriptionAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.itemDescriptionAreaAppearanceHolder.Collection = this.manager.Appearances;
					this.itemDescriptionAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionAreaAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.ItemDescriptionAreaAppearance">ItemDescriptionAreaAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionAreaAppearance">ItemDescriptionAreaAppearance</see> property is using the <see cref="NavigatorSettings.ResetItemDescriptionAreaAppearance()">ResetItemDescriptionAreaAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasItemDescriptionAreaAppearance
		{
			get
			{
				return null != this.itemDescriptionAreaAppearanceHolder 
					&& this.itemDescriptionAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ItemDescriptionAreaAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeItemDescriptionAreaAppearance()
		{
			return this.HasItemDescriptionAreaAppearance
				&& this.itemDescriptionAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemDescriptionAreaAppearance property to its default state by setting the HasItemDescriptionAreaAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionAreaAppearance">ItemDescriptionAreaAppearance</see> property is setting the <see cref="NavigatorSettings.HasItemDescriptionAreaAppearance">HasItemDescriptionAreaAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemDescriptionAreaAppearance()
		{
			if ( this.HasItemDescriptionAreaAppearance )
			{
				this.itemDescriptionAreaAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionAreaAppearance );
			}
		}

		#endregion // Appearance

		#region ItemDescriptionBodyAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>ItemDescriptionBody</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the ItemDescriptionBodyAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_ItemDescriptionBodyAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ItemDescriptionBodyAppearance
		{
			get
			{
				if ( null == this.itemDescriptionBodyAppearanceHolder )
				{
					this.itemDescriptionBodyAppearanceHolder = new AppearanceHolder();
					this.itemDescriptionBodyAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.itemDescriptionBodyAppearanceHolder.Collection = this.manager.Appearances;

				return this.itemDescriptionBodyAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemDescriptionBodyAppearanceHolder 
					|| !this.itemDescriptionBodyAppearanceHolder.HasAppearance
					|| value != this.itemDescriptionBodyAppearanceHolder.Appearance )
				{
					if ( null == this.itemDescriptionBodyAppearanceHolder )
					{
						this.itemDescriptionBodyAppearanceHolder = new AppearanceHolder();
						this.itemDescriptionBodyAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.itemDescriptionBodyAppearanceHolder.Collection = this.manager.Appearances;
					this.itemDescriptionBodyAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionBodyAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.ItemDescriptionBodyAppearance">ItemDescriptionBodyAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionBodyAppearance">ItemDescriptionBodyAppearance</see> property is using the <see cref="NavigatorSettings.ResetItemDescriptionBodyAppearance()">ResetItemDescriptionBodyAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasItemDescriptionBodyAppearance
		{
			get
			{
				return null != this.itemDescriptionBodyAppearanceHolder 
					&& this.itemDescriptionBodyAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ItemDescriptionBodyAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeItemDescriptionBodyAppearance()
		{
			return this.HasItemDescriptionBodyAppearance
				&& this.itemDescriptionBodyAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemDescriptionBodyAppearance property to its default state by setting the HasItemDescriptionBodyAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionBodyAppearance">ItemDescriptionBodyAppearance</see> property is setting the <see cref="NavigatorSettings.HasItemDescriptionBodyAppearance">HasItemDescriptionBodyAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemDescriptionBodyAppearance()
		{
			if ( this.HasItemDescriptionBodyAppearance )
			{
				this.itemDescriptionBodyAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionBodyAppearance );
			}
		}

		#endregion // Appearance

		#region ItemDescriptionHeaderAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>ItemDescriptionHeader</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the ItemDescriptionHeaderAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_ItemDescriptionHeaderAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ItemDescriptionHeaderAppearance
		{
			get
			{
				if ( null == this.itemDescriptionHeaderAppearanceHolder )
				{
					this.itemDescriptionHeaderAppearanceHolder = new AppearanceHolder();
					this.itemDescriptionHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.itemDescriptionHeaderAppearanceHolder.Collection = this.manager.Appearances;

				return this.itemDescriptionHeaderAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.itemDescriptionHeaderAppearanceHolder 
					|| !this.itemDescriptionHeaderAppearanceHolder.HasAppearance
					|| value != this.itemDescriptionHeaderAppearanceHolder.Appearance )
				{
					if ( null == this.itemDescriptionHeaderAppearanceHolder )
					{
						this.itemDescriptionHeaderAppearanceHolder = new AppearanceHolder();
						this.itemDescriptionHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.itemDescriptionHeaderAppearanceHolder.Collection = this.manager.Appearances;
					this.itemDescriptionHeaderAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionHeaderAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.ItemDescriptionHeaderAppearance">ItemDescriptionHeaderAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionHeaderAppearance">ItemDescriptionHeaderAppearance</see> property is using the <see cref="NavigatorSettings.ResetItemDescriptionHeaderAppearance()">ResetItemDescriptionHeaderAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasItemDescriptionHeaderAppearance
		{
			get
			{
				return null != this.itemDescriptionHeaderAppearanceHolder 
					&& this.itemDescriptionHeaderAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ItemDescriptionHeaderAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeItemDescriptionHeaderAppearance()
		{
			return this.HasItemDescriptionHeaderAppearance
				&& this.itemDescriptionHeaderAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemDescriptionHeaderAppearance property to its default state by setting the HasItemDescriptionHeaderAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ItemDescriptionHeaderAppearance">ItemDescriptionHeaderAppearance</see> property is setting the <see cref="NavigatorSettings.HasItemDescriptionHeaderAppearance">HasItemDescriptionHeaderAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetItemDescriptionHeaderAppearance()
		{
			if ( this.HasItemDescriptionHeaderAppearance )
			{
				this.itemDescriptionHeaderAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorItemDescriptionHeaderAppearance );
			}
		}

		#endregion // Appearance

		#region ItemDescriptionLocation

		/// <summary>
		/// Indicates whether to display the item descriptions and the location of the item description area.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default (<see cref="NavigatorItemDescriptionLocation.Default"/>) the item description is displayed below the lists for the <see cref="NavigatorStyle.VisualStudio2005"/>. 
		/// For the other styles it is displayed in both the header and footer.</p>
		/// </remarks>
		/// <seealso cref="IsItemIconVisibleInHeader"/>
		/// <seealso cref="IsPreviewVisible"/>
		[LocalizedDescription("LD_NavigatorSettings_P_ItemDescriptionLocation")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(NavigatorItemDescriptionLocation.Default)]
		public NavigatorItemDescriptionLocation ItemDescriptionLocation
		{
			get
			{
				return this.itemDescriptionLocation;
			}
			set
			{
				if (this.itemDescriptionLocation == value)
					return;

				// Rejects undefined enum values before storing, so the resolved getter only has to
				// handle defined members.
				if (false == Enum.IsDefined(typeof(NavigatorItemDescriptionLocation), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(NavigatorItemDescriptionLocation));

				this.itemDescriptionLocation = value;
				this.NotifyPropChange(PropertyIds.NavigatorItemDescriptionLocation);
			}
		}

		/// <summary>
		/// Returns resolved <see cref="ItemDescriptionLocation"/> value.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigatorItemDescriptionLocation ItemDescriptionLocationResolved
		{
			get
			{
				// Default maps to BelowLists for VisualStudio2005 and any unlisted style, and to
				// HeaderAndFooter for the VisualStudio2008 styles. The explicit None, used to hide
				// descriptions, passes through unchanged.
				if (this.itemDescriptionLocation != NavigatorItemDescriptionLocation.Default)
					return this.itemDescriptionLocation;

				switch (this.NavigatorStyleResolved)
				{
					case NavigatorStyle.VisualStudio2005:
						return NavigatorItemDescriptionLocation.BelowLists;
					case NavigatorStyle.VisualStudio2008XP:
					case NavigatorStyle.VisualStudio2008Vista:
						return NavigatorItemDescriptionLocation.HeaderAndFooter;
					default:
						return NavigatorItemDescriptionLocation.BelowLists;
				}
			}
		}
		
		#endregion //ItemDescriptionLocation

		#region ListHeaderAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>ListHeader</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the ListHeaderAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_ListHeaderAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ListHeaderAppearance
		{
			get
			{
				if ( null == this.listHeaderAppearanceHolder )
				{
					this.listHeaderAppearanceHolder = new AppearanceHolder();
					this.listHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.listHeaderAppearanceHolder.Collection = this.manager.Appearances;

				return this.listHeaderAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.listHeaderAppearanceHolder 
					|| !this.listHeaderAppearanceHolder.HasAppearance
					|| value != this.listHeaderAppearanceHolder.Appearance )
				{
					if ( null == this.listHeaderAppearanceHolder )
					{
						this.listHeaderAppearanceHolder = new AppearanceHolder();
						this.listHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.listHeaderAppearanceHolder.Collection = this.manager.Appearances;
					this.listHeaderAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorListHeaderAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.ListHeaderAppearance">ListHeaderAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ListHeaderAppearance">ListHeaderAppearance</see> property is using the <see cref="NavigatorSettings.ResetListHeaderAppearance()">ResetListHeaderAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasListHeaderAppearance
		{
			get
			{
				return null != this.listHeaderAppearanceHolder 
					&& this.listHeaderAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ListHeaderAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeListHeaderAppearance()
		{
			return this.HasListHeaderAppearance
				&& this.listHeaderAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ListHeaderAppearance property to its default state by setting the HasListHeaderAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.ListHeaderAppearance">ListHeaderAppearance</see> property is setting the <see cref="NavigatorSettings.HasListHeaderAppearance">HasListHeaderAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetListHeaderAppearance()
		{
			if ( this.HasListHeaderAppearance )
			{
				this.listHeaderAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorListHeaderAppearance );
			}
		}

		#endregion // Appearance

		#region MaxItemsPerColumn

		/// <summary>
		/// Specifies the maximum number of items that the drop-down list of the Navigator displays.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the item list exceeds the maximum number of items allowed, the list will start a new column.</p>
		/// <p class="body">When the <see cref="MdiListMaxColumns">MdiListMaxColumns</see> property is reached for the down arrow list the drop-down button will not appear.</p>
		/// <p class="body">Whether a user can scroll through the MDI list depends on whether the <see cref="NavigatorStyle"/> style is set to <see cref="NavigatorStyle.VisualStudio2008XP"/> or <see cref="NavigatorStyle.VisualStudio2008Vista"/>, which accommodate scrolling.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_MaxItemsPerColumn")]
		[DefaultValue(DEFAULT_MAXITEMSPERCOLUMN)]
		public int MaxItemsPerColumn
		{
			get
			{
				return this.maxItemsPerColumn;
			}
			set
			{
				if ( this.maxItemsPerColumn == value )
					return;

				// Values below 1 are rejected, so layout code can divide by this count or loop
				// over it without a zero or negative guard. The equality check runs first, so
				// re-setting the current value never throws.
				if ( value < 1 )
					throw new System.ArgumentOutOfRangeException( "MaxItemsPerColumn", SR.GetString("LE_NavigatorSettings_MaxItemsPerColumn_OutOfRange") );

				this.maxItemsPerColumn = value;

				this.NotifyPropChange( PropertyIds.NavigatorMaxItemsPerColumn );				
			}
		}

		#endregion //MaxItemsPerColumn

		#region MdiListCaption

		/// <summary>
		/// Get/Set the caption for the MDI Windows list.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the drop down area of the Navigator is displayed with the label of "Windows" at the top. You can change
		/// the text of this label using this property.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_MdiListCaption")]
		public string MdiListCaption
		{
			get
			{
				// A null field means the caption was never set, and the localized default is
				// returned. A caller therefore never gets null from this getter. An empty string
				// is stored as given and is serialized, since only null counts as unset.
				if ( null == this.mdiListCaption )
					return SR.GetString( "NavigatorDefaultMdiListCaption" );

				return this.mdiListCaption;
			}
			set
			{
				if ( this.mdiListCaption == value )
					return;

				this.mdiListCaption = value;

				this.NotifyPropChange( PropertyIds.NavigatorMdiListCaption );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="MdiListCaption"/> property should be serialized.
		/// </summary>
		/// <returns>True if the property value should be serialized.</returns>
		protected bool ShouldSerializeMdiListCaption()
		{
			// Tests the field, not the getter, because the getter never returns null and would
			// always report a value.
			return null != this.mdiListCaption;
		}

		/// <summary>
		/// Resets the MdiListCaption property to its default state. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.MdiListCaption">MdiListCaption</see> property is setting the MdiListCaption property to Nothing.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMdiListCaption()
		{
			// Assigning null goes through the setter, so a notification is raised only if a
			// caption had been set.
			this.MdiListCaption = null;
		}

		#endregion //MdiListCaption

		#region MdiListMaxColumns

		/// <summary>
		/// Determines the maximum number of columns to display for the MDI list.
		/// </summary>
		/// <remarks>
		/// <p class="body">Once the maximum number of columns has been reached for the MDI window list, the more items down arrow button is not
		/// displayed. The maximum number of items per column is specified by <see cref="MaxItemsPerColumn"/>.</p>
		/// <p class="body">Whether a user can scroll through the MDI list depends on whether the	<see cref="NavigatorStyle"/> style is set to <see cref="NavigatorStyle.VisualStudio2008XP"/> or <see cref="NavigatorStyle.VisualStudio2008Vista"/>, which accommodate scrolling.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_MdiListMaxColumns")]
		[DefaultValue(DEFAULT_MAXCOLUMNS)]
		public int MdiListMaxColumns
		{
			get
			{
				return this.mdiListMaxColumns;
			}
			set
			{
				if ( this.mdiListMaxColumns == value )
					return;

				// At least one column is required, with the same early exit for an unchanged
				// value.
				if ( value < 1 )
					throw new System.ArgumentOutOfRangeException( "MdiListMaxColumns", SR.GetString("LE_NavigatorSettings_MdiListMaxColumns_OutOfRange") );

				this.mdiListMaxColumns = value;

				this.NotifyPropChange( PropertyIds.NavigatorMdiListMaxColumns );				
			}
		}

		#endregion //MdiListMaxColumns

		#region NavigatorStyle

		/// <summary>
		/// Indicates the <see cref="UltraWinDock.NavigatorStyle"/> being used by the <see cref="UltraDockManager.Navigator">Navigator</see>.
		/// </summary>
		/// <remarks>
		/// <p class="body">When set to Default (<see cref="NavigatorStyle.Default"/>), if the <see cref="UltraWinDock.UltraDockManager.WindowStyleResolved">WindowStyle</see> property of the  <see cref="UltraWinDock.UltraDockManager"/> is set to <see cref="Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2005">VisualStudio2005</see> the VisualStudio2005 style is used.</p>
		/// <p class="body">If this property is set to <see cref="NavigatorStyle.VisualStudio2005">VisualStudio2005</see>, each item is displayed in the center of the row.</p>
		/// <p class="body">If this property is set to <see cref="NavigatorStyle.VisualStudio2008XP">VisualStudio2008XP</see>, an item will be displayed at the top of the row and the toolbar and docked control windows are displayed. Scroll bars are displayed if the
		/// size of the drop down list is not large enough to display all items.</p>
		/// <p class="body">If this property is set to <see cref="NavigatorStyle.VisualStudio2008Vista">VisualStudio2008Vista</see>, this style has the same characteristics as the <see cref="NavigatorStyle.VisualStudio2008XP">VisualStudio2008XP</see> style but uses more Windows Vista themes to display the drop down list and the status and preview areas.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_NavigatorStyle")]
		[DefaultValue(NavigatorStyle.Default)]
		public NavigatorStyle NavigatorStyle
		{
			get
			{
				return this.navigatorStyle;
			}
			set
			{
                // Exit early if value is unchanged
				//
				if (this.navigatorStyle == value)
					return;

				// The check keeps NavigatorStyleResolved from passing an undefined value through
				// unchanged.
				if (false == Enum.IsDefined(typeof(NavigatorStyle), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(NavigatorStyle));

				this.navigatorStyle = value;

				this.NotifyPropChange(PropertyIds.NavigatorStyle);
			}
		}

		/// <summary>
		/// Returns resolved <see cref="NavigatorStyle"/> value.
		/// </summary>
		/// <seealso cref="NavigatorStyle"/>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigatorStyle NavigatorStyleResolved
		{
			// Resolution order: an explicit style wins. Without a manager, VisualStudio2005 is
			// used. Otherwise the style follows the manager's resolved window style, and
			// VisualStudio2008 splits on the operating system test. Example: navigator style
			// Default with window style VisualStudio2008 on a Vista system gives
			// VisualStudio2008Vista.
			get
			{
				if ( NavigatorStyle.Default != this.navigatorStyle )
					return this.navigatorStyle;

				if ( null == this.manager )
					return NavigatorStyle.VisualStudio2005;

				switch ( this.manager.WindowStyleResolved )
				{
					case WindowStyle.VC6:
					case WindowStyle.Windows:
					case WindowStyle.Office2003:
					case WindowStyle.VisualStudio2005:
					case WindowStyle.VSNet:
					case WindowStyle.Office2007:
						return NavigatorStyle.VisualStudio2005;

					case WindowStyle.VisualStudio2008:
						if ( UltraDockManager.IsVistaOS )
							return NavigatorStyle.VisualStudio2008Vista;

						return NavigatorStyle.VisualStudio2008XP;
				}

				// A window style not listed above trips the assertion in debug builds and still
				// falls back to VisualStudio2005.
				Debug.Assert(false);
				return NavigatorStyle.VisualStudio2005;
			}
		}

		#endregion //NavigatorStyle

		#region PaneListCaption

		/// <summary>
		/// Gets/Sets the caption for the more items list.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the label in the drop down area of the Navigator is displayed as "More Windows" for the drop-down list and "Toolbar and Docking Windows"
		/// for the scrolling list. You can change the text of these labels using this property.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_PaneListCaption")]
		public string PaneListCaption
		{
			get
			{
				// Same null-means-default rule as the MDI caption. An empty string is kept and
				// serialized.
				if ( null == this.paneListCaption )
					return SR.GetString( "NavigatorDefaultPaneListCaption" );
                
				return this.paneListCaption;
			}
			set
			{
				if ( this.paneListCaption == value )
					return;

				this.paneListCaption = value;

				this.NotifyPropChange( PropertyIds.NavigatorPaneListCaption );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="PaneListCaption"/> property should be serialized.
		/// </summary>
		/// <returns>True if the property value should be serialized.</returns>
		protected bool ShouldSerializePaneListCaption()
		{
			return null != this.paneListCaption;
		}

		/// <summary>
		/// Resets the PaneListCaption property to its default state. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.PaneListCaption">PaneListCaption</see> property is setting the PaneListCaption property to Nothing.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPaneListCaption()
		{
			this.PaneListCaption = null;
		}

		#endregion //PaneListCaption

		#region PaneListMaxColumns

		/// <summary>
		/// Determines the maximum number of columns to display for the scrolling list.
		/// </summary>
		/// <remarks>
		/// <p class="body">Once the maximum number of columns has been reached for the toolbar and controls list, the more items down arrow button is not
		/// displayed. The maximum number of items per column is specified by <see cref="MaxItemsPerColumn"/>.</p>
		/// <p class="body">Whether a user can scroll through the scrolling list will depend on whether the <see cref="NavigatorStyle"/>	style is set to <see cref="NavigatorStyle.VisualStudio2008XP"/> or <see cref="NavigatorStyle.VisualStudio2008Vista"/>, which accommodate scrolling.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NavigatorSettings_P_PaneListMaxColumns")]
		[DefaultValue(DEFAULT_MAXCOLUMNS)]
		public int PaneListMaxColumns
		{
			get
			{
				return this.paneListMaxColumns;
			}
			set
			{
				if ( this.paneListMaxColumns == value )
					return;

				// At least one column is required, as for the MDI list.
				if ( value < 1 )
					throw new System.ArgumentOutOfRangeException( "PaneListMaxColumns", SR.GetString("LE_NavigatorSettings_PaneListMaxColumns_OutOfRange") );

				this.paneListMaxColumns = value;

				this.NotifyPropChange( PropertyIds.NavigatorPaneListMaxColumns );				
			}
		}

		#endregion //PaneListMaxColumns

		#region SelectedItemAppearance

		/// <summary>
		/// Provides access to the Appearance object for the <b>SelectedItem</b> appearance of the <see cref="NavigatorSettings">NavigatorSettings</see> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearanceObject holds the <see cref="Infragistics.Win.AppearanceData"/> for the SelectedItemAppearance of the NavigatorSettings object. Look this in the appropriate colors.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NavigatorSettings_P_SelectedItemAppearance")]
		// Setting DesignerSerializationVisibility to Visible so the Appearance property is
		// serialized.
		// 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase SelectedItemAppearance
		{
			get
			{
				if ( null == this.selectedItemAppearanceHolder )
				{
					this.selectedItemAppearanceHolder = new AppearanceHolder();
					this.selectedItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
				}
				if ( null != this.manager )
					this.selectedItemAppearanceHolder.Collection = this.manager.Appearances;

				return this.selectedItemAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.selectedItemAppearanceHolder 
					|| !this.selectedItemAppearanceHolder.HasAppearance
					|| value != this.selectedItemAppearanceHolder.Appearance )
				{
					if ( null == this.selectedItemAppearanceHolder )
					{
						this.selectedItemAppearanceHolder = new AppearanceHolder();
						this.selectedItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;				
					}
					if ( null != this.manager )
						this.selectedItemAppearanceHolder.Collection = this.manager.Appearances;
					this.selectedItemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.NavigatorSelectedItemAppearance );
				}
			}
		}
		/// <summary>
		/// Returns false if the objects <see cref="NavigatorSettings.SelectedItemAppearance">SelectedItemAppearance</see> property has not been set and is using the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.SelectedItemAppearance">SelectedItemAppearance</see> property is using the <see cref="NavigatorSettings.ResetSelectedItemAppearance()">ResetSelectedItemAppearance</see> method.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSelectedItemAppearance
		{
			get
			{
				return null != this.selectedItemAppearanceHolder 
					&& this.selectedItemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="SelectedItemAppearance"/> object should be serialized.
		/// </summary>
		/// <returns>True if the appearance should be serialized.</returns>
		protected bool ShouldSerializeSelectedItemAppearance()
		{
			return this.HasSelectedItemAppearance
				&& this.selectedItemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the SelectedItemAppearance property to its default state by setting the HasSelectedItemAppearance property to false. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Another method for resetting the <see cref="NavigatorSettings.SelectedItemAppearance">SelectedItemAppearance</see> property is setting the <see cref="NavigatorSettings.HasSelectedItemAppearance">HasSelectedItemAppearance</see> property to false.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSelectedItemAppearance()
		{
			if ( this.HasSelectedItemAppearance )
			{
				this.selectedItemAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NavigatorSelectedItemAppearance );
			}
		}

		#endregion //SelectedItemAppearance

		#region ShowDescriptionArea [Obsolete]
		/// <summary>
		/// <p class="body">Indicates whether the Navigator displays an area to show the description and/or tool tip of the currently selected item.</p>
		/// <p>DEPRECATED. Use <see cref="NavigatorSettings.ItemDescriptionLocation"/> property instead.</p>
		/// </summary>
		[ Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("ShowDescriptionArea has been superseded by ItemDescriptionLocation.")]
		public bool ShowDescriptionArea
		{
			get
			{
				// Derived entirely from the location, with no field of its own. Any location other
				// than None counts as shown, including Default.
				return this.ItemDescriptionLocation != NavigatorItemDescriptionLocation.None;
			}
			set
			{
				// Comparing to the derived value means setting true while any visible location is
				// in effect keeps that location and raises nothing.
				if ( this.ShowDescriptionArea == value )
					return;

				// False maps to None and true to BelowLists, never back to Default. The location
				// setter raises its own notification first, and then this obsolete property id is
				// raised as well.
				if (false == value)
					this.ItemDescriptionLocation = NavigatorItemDescriptionLocation.None;
				else
					this.ItemDescriptionLocation = NavigatorItemDescriptionLocation.BelowLists;

				this.NotifyPropChange( PropertyIds.NavigatorShowDescriptionArea );
			}
		}
		#endregion //ShowDescriptionArea [Obsolete]

		#region IsVisualStudio2008StyleDialogResolved
		internal bool IsVisualStudio2008StyleDialog
		{
			get
			{
				// Resolved style is used, so Default counts as a VisualStudio2008 dialog whenever
				// the manager's window style resolves to one.
				NavigatorStyle navStyle = this.NavigatorStyleResolved;
				return NavigatorStyle.VisualStudio2008XP == navStyle || NavigatorStyle.VisualStudio2008Vista == navStyle;
			}
		}
		#endregion //IsVisualStudio2008StyleDialogResolved

		#endregion //Public Properties

		#endregion //Properties
	}

	#endregion //Infragistics Source Cleaner Generated Code
}
