using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Configuration;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using System.Security;

namespace Infragistics.Win.UltraWinDock
{
	#region UltraDockManager
    /// <summary>
	/// Component that encapsulates containers used for docking and floating sibling controls.
    /// </summary>
	public partial class UltraDockManager : Infragistics.Win.UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback, Infragistics.Win.IImageListProvider, System.Configuration.IPersistComponentSettings
	{
		#region ShouldSerialize/Reset Methods

		#region ShouldSerializeAppearances

		/// <summary>
		/// Determines whether the <see cref="Appearances"/> collection should be serialized.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used by Visual Studio at design-time to determine if the <see cref="Appearances"/> collection should be persisted. This method is also used when <see cref="System.Configuration.IPersistComponentSettings.SaveComponentSettings"/> is invoked.</p>
		/// </remarks>
		/// <returns>True if the Appearances collection should be persisted, False otherwise</returns>
		/// <seealso cref="UltraDockManager.Appearances"/>
		/// <seealso cref="UltraDockManager.ResetAppearances"/>
		/// <seealso cref="Infragistics.Shared.DisposableObjectCollectionBase"/>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeAppearances()
		{
			// A collection that exists but is empty is not persisted.
			return this.appearances != null && ((Infragistics.Shared.DisposableObjectCollectionBase)this.appearances).Count > 0;
		}

        /// <summary>
		/// Resets the <see cref="Appearances"/> collection to its initial state (empty).
		/// </summary>
		/// <seealso cref="UltraDockManager.Appearances"/>
		/// <seealso cref="UltraDockManager.ShouldSerializeAppearances"/>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAppearances()
		{
			if ( this.appearances != null )
			{
				// The handler is detached before the collection is dropped, so the discarded
				// collection can no longer raise notifications on the manager.
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
				this.NotifyPropChange( PropertyIds.Appearances );
			}
		}
        #endregion ShouldSerializeAppearances
        #endregion // ShouldSerialize/Reset Methods

        #region ActivePane
        /// <summary>
		/// Returns the control associated with the active ContentPane.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public DockableControlPane ActivePane
		{
			get
			{
				// checking if the activePane is null ensures that this property will return
				// the correct value if used at design/open-time.
				// it is not guaranteed that the activePane will point to the correct pane
				// at any of these times though.
				//
				if ( this.activePane == null )
					this.NotifyPossibleActivePaneChange( );

				return this.activePane;
			}
		}
		#endregion //ActivePane

		#region AutoHideDelay

		/// <summary>
		/// Gets or sets the delay, in milliseconds, before the windows displaying as AutoHide dismiss themselves once the mouse has left them.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Panes displaying in AutoHide mode are temporarily docked inside of a DockAreaPane until the mouse leaves it. At that point, if the associated Pane's AutoHideState property is AutoHideStates.AutoHidden, the DockablePaneBase.AutoHideControl while hide in the delay set here.
		/// </p>
		/// <seealso cref="DefaultPaneSettings"/> <seealso cref="DefaultGroupSettings"/> <seealso cref="GroupSettings"/>  <seealso cref="UltraDockManager"/> <seealso cref="PaneSettings"/> <seealso cref="DockableControlPane"/>
		/// <seealso cref="DockableWindow"/> <seealso cref="DockableWindow.SettingResolved"/>
		/// <seealso cref="DockableGroupPane"/>
		/// <seealso cref="Infragistics.Win.UltraWinDock.UltraTabSharedControlsPage"/>
		/// </remarks>
		[ DefaultValue( AutoHideDelayDefault ) ]
		[ LocalizedCategory("LC_Behavior")]
		[ LocalizedDescription("LD_UltraDockManager_P_AutoHideDelay")]
		public int AutoHideDelay
		{
			get
			{
				return this.autoHideDelay;
			}
			set
			{
				if (this.autoHideDelay == value )
					return;

				// make sure the delay is never a negative number
				this.autoHideDelay = Math.Max(0, value);
				
				this.NotifyPropChange( PropertyIds.AutoHideDelay );
			}
		}
		#endregion //AutoHideDelay

        #region BorderStyle properties

		#region BorderStyleUnpinnedTabArea
		/// <summary>
		/// Gets or sets the border style of the unpinned tab area.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines the border style of the unpinned tab area of a DockableControlPane.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ DefaultValue( UIElementBorderStyle.Default ) ]
		[ LocalizedDescription("LD_UltraDockManager_P_BorderStyleUnpinnedTabArea")]
		public UIElementBorderStyle BorderStyleUnpinnedTabArea
		{
			get
			{
				return this.borderStyleUnpinnedTabArea;
			}
			set
			{
				if ( this.borderStyleUnpinnedTabArea == value )
					return;

				// Undefined enum values are rejected, and the check comes after the equality test,
				// so an undefined value equal to the stored one returns silently.
				if ( !Enum.IsDefined(typeof(UIElementBorderStyle), value)  )
					throw new System.ComponentModel.InvalidEnumArgumentException(
						"value",
						(int)value, typeof(UIElementBorderStyle) );

				this.borderStyleUnpinnedTabArea = value;

				// notify the unpinned tref that the border style has changed
				this.InvalidateUnpinnedTabAreas(true, true);

				this.NotifyPropChange( PropertyIds.BorderStyleUnpinnedTabArea );
			}
		}

		/// <summary>
		/// Returns the resolved BorderStyleUnpinnedTabArea.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementBorderStyle BorderStyleUnpinnedTabAreaResolved
		{
			get
			{
				object value;

				// The resolved unpinned tab area border is cached; on a miss it is computed from
				// the role, the explicit value and a fallback of None, then stored.
				if (! StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderUnpinnedTabArea, out value))
					value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderUnpinnedTabArea, StyleUtils.Role.UnpinnedTabArea, this.borderStyleUnpinnedTabArea, UIElementBorderStyle.None);

				// if we're in flat mode then upshift raised or outset
				return DrawUtility.AdjustBorderStyle((UIElementBorderStyle)value, UseFlatModeResolved);
			}
		}
		#endregion //BorderStyleUnpinnedTabArea

		#region BorderStyleSplitterBars
		/// <summary>
		/// Gets or sets the border style of the splitter bars.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines the border style of DockableGroupPane splitter bars.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ DefaultValue( UIElementBorderStyle.Default )]
		[ LocalizedDescription("LD_UltraDockManager_P_BorderStyleSplitterBars")]
		public UIElementBorderStyle BorderStyleSplitterBars
		{
			get
			{				
				return this.borderStyleSplitterBars;
			}
			set
			{
				if ( this.borderStyleSplitterBars == value )
					return;

				if ( !Enum.IsDefined(typeof(UIElementBorderStyle), value)  )
					throw new System.ComponentModel.InvalidEnumArgumentException(
						"value",
						(int)value, typeof(UIElementBorderStyle) );

				this.borderStyleSplitterBars = value;

				// Splitter elements get their border through BorderStyleSplitterBarsResolved;
				// dirtying child elements makes them pick up the new value.
				this.DirtyChildElements();
				this.NotifyPropChange( PropertyIds.BorderStyleSplitterBars );
			}
		}
		
		/// <summary>
		/// Returns the resolved BorderStyleSplitterBars.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementBorderStyle BorderStyleSplitterBarsResolved
		{
			get
			{
				// The resolution order decides whether the app-style role value or the explicit
				// borderStyleSplitterBars wins; Default counts as unset, so
				// BorderStyleSplitterDefault applies only when neither gives a value.
				object value = AppStyling.StyleUtilities.CalculateResolvedValue(
                                    base.ComponentRole.ResolutionOrder, StyleUtils.GetRoleBorderStyle(this, StyleUtils.Role.DockMgrSplitter),
                                    this.borderStyleSplitterBars, UIElementBorderStyle.Default, this.BorderStyleSplitterDefault);

				// if we're in flat mode then upshift raised or outset
				return DrawUtility.AdjustBorderStyle((UIElementBorderStyle)value, UseFlatModeResolved);
			}
		}

		private UIElementBorderStyle BorderStyleSplitterDefault
		{
			get
			{
				// With no explicit window style, design mode uses a dotted splitter border, so
				// splitters that would otherwise be invisible (None) can still be seen and grabbed
				// on the design surface.
				switch (this.WindowStyleResolved)
				{
					case WindowStyle.Office2007:
						return UIElementBorderStyle.Solid;
					case WindowStyle.Office2003:
						return UIElementBorderStyle.Solid;
					case WindowStyle.VisualStudio2005:
						return UIElementBorderStyle.RaisedSoft;
					case WindowStyle.VC6:
						return UIElementBorderStyle.RaisedSoft;
					case WindowStyle.VisualStudio2008:
						return UIElementBorderStyle.RaisedSoft;
					default:
						if (this.IsDesignMode)
							return UIElementBorderStyle.Dotted;
						return UIElementBorderStyle.None;
				}
			}
		}
        #endregion //BorderStyleSplitterBars

        #region GetBorderStyleSplitterResolved
		internal UIElementBorderStyle GetBorderStyleSplitterResolved( StyleUtils.SplitterRole roleId )
		{
			StyleUtils.CachedProperty property;
			switch ( roleId )
			{
				case StyleUtils.SplitterRole.DockAreaSplitterVert:
				case StyleUtils.SplitterRole.DockAreaSplitterHorz:
					property = StyleUtils.CachedProperty.BorderDockAreaSplitter;
					break;

				case StyleUtils.SplitterRole.FlyoutPaneSplitterVert:
				case StyleUtils.SplitterRole.FlyoutPaneSplitterHorz:
					property = StyleUtils.CachedProperty.BorderFlyoutSplitter;
					break;

				case StyleUtils.SplitterRole.GroupPaneSplitterVert:
				case StyleUtils.SplitterRole.GroupPaneSplitterHorz:
					property = StyleUtils.CachedProperty.BorderGroupPaneSplitter;
					break;

				// Any other role, including the plain default splitter, uses the manager-wide
				// resolved value and skips the per-kind cache.
				default:	// SplitterRole.DefaultSplitter
					return this.BorderStyleSplitterBarsResolved;
			}

			object value;
			// The resolved border per splitter kind is cached by StyleUtils; on a miss the value
			// is computed once from the role, the explicit setting and a fallback, then stored.
			// Vertical and horizontal roles share one cached entry.
			if ( StyleUtils.GetCachedPropertyVal( this, property, out value ) == false )
			{
				StyleUtils.Role roleSplitter;
				UIElementBorderStyle borderStyleDefault;				
		
				switch ( roleId )
				{
					case StyleUtils.SplitterRole.DockAreaSplitterVert:
					case StyleUtils.SplitterRole.DockAreaSplitterHorz:
						roleSplitter		= StyleUtils.Role.DockAreaSplitter;
						borderStyleDefault	= this.BorderStyleSplitterDefault;
						break;

					case StyleUtils.SplitterRole.FlyoutPaneSplitterVert:
					case StyleUtils.SplitterRole.FlyoutPaneSplitterHorz:
						roleSplitter		= StyleUtils.Role.FlyoutPaneSplitter;
						// Flyout splitters fall back to Raised whatever the window style, unlike
						// dock area and group splitters, which follow BorderStyleSplitterDefault.
						borderStyleDefault	= UIElementBorderStyle.Raised;
						break;

					default:	// SplitterRole.GroupPaneSplitter
						roleSplitter		= StyleUtils.Role.GroupPaneSplitter;
						borderStyleDefault	= this.BorderStyleSplitterDefault;
						break;
				}

				value = StyleUtils.CacheBorderStylePropertyValue(
					this, property, roleSplitter, this.borderStyleSplitterBars, borderStyleDefault );
			}

			// upshift raised or outset
			return DrawUtility.AdjustBorderStyle((UIElementBorderStyle)value, UseFlatModeResolved);
		}
		#endregion GetBorderStyleSplitterResolved

		#endregion // BorderStyle properties

		#region ControlPanes Collection

		#region ControlPanes Property

		/// <summary>
		/// Returns a collection of ControlContainerPanes that have been added to this dock manager.
		/// </summary>
		[ LocalizedCategory("LC_Collection")]
		[ LocalizedDescription("LD_UltraDockManager_P_ControlPanes")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public DockableControlPanesCollection ControlPanes
		{
			get
			{
				if ( this.controlPanes == null )
				{
					this.controlPanes = new DockableControlPanesCollection( );
					// Before initialization the collection is created without InitControl; it is
					// not bound to the manager until initialization has completed.
					if ( this.IsInitialized )
						this.controlPanes.InitControl( this );

					// Collection changes bubble up through the manager's handler, which is
					// attached once, when the collection is first created.
					this.controlPanes.SubObjectPropChanged += this.subObjectPropChangeHandler;
				}

				return this.controlPanes;
			}
		}
		#endregion // ControlPanes Property

		#region ControlPanes ShouldSerialize/Reset Methods
		/// <summary>
		/// Determines if we should serialize the controlPanes property.
		/// </summary>
		protected bool ShouldSerializeControlPanes()
		{
			// Only panes counted by SerializablePaneCount matter, so a collection holding nothing
			// but non-serializable panes is not persisted.
			return this.controlPanes != null
				&& this.controlPanes.SerializablePaneCount > 0;
		}

		/// <summary>
		/// Resets the ControlPanes Collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetControlPanes()
		{
			// ControlPanes is cleared in place, not dropped, so the collection and its change
			// handler stay attached.
			if ( this.controlPanes != null )
				this.controlPanes.Clear();
		}
		#endregion // ControlPanes ShouldSerialize/Reset Methods

		#endregion // ControlPanes Collection

		#region DefaultPaneSettings

		/// <summary>
		/// Gets a reference to the object used to indicate default value and position settings of the DockablePaneBase descendant objects managed by the DockManager.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the PaneSettings object used to specify default button settings, size and position values (depending on the DockableControlPane) assoicated the DockablePaneBase objects managed by the DockManager. These settings take effect when a pane is first added to the dock area.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraDockManager_P_DefaultPaneSettings") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public PaneSettings DefaultPaneSettings
		{
			get
			{
				if ( this.defaultPaneSettings == null )
				{
					this.defaultPaneSettings = new PaneSettings( );
					this.defaultPaneSettings.InitControl( this );
					this.defaultPaneSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.defaultPaneSettings;
			}
		}

		/// <summary>
		/// Returns true if the DefaultPaneSettings instance has been instantiated.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool HasDefaultPaneSettings
		{
			get
			{
				return this.defaultPaneSettings != null;
			}
		}

		#region DefaultPaneSettings Methods
		/// <summary>
		/// Determines whether the <see cref="DefaultPaneSettings"/> property should be persisted.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used by Visual Studio at design-time to determine if the <see cref="DefaultPaneSettings"/> property should be persisted. This method is also used when <see cref="System.Configuration.IPersistComponentSettings.SaveComponentSettings"/> is invoked.</p>
		/// </remarks>
		/// <returns>True if the DefaultPaneSettings property should be persisted, False otherwise</returns>
		/// <seealso cref="UltraDockManager.DefaultPaneSettings"/>
		/// <seealso cref="UltraDockManager.ResetDefaultPaneSettings"/>
		/// <seealso cref="Infragistics.Win.UltraWinDock.PaneSettings"/>
		protected bool ShouldSerializeDefaultPaneSettings()
		{
			// Reading the DefaultPaneSettings property creates the object if needed, so the field
			// access after the || is never null. The side effect is that merely asking whether to
			// serialize instantiates the settings.
			return this.DefaultPaneSettings.ShouldSerialize() || this.defaultPaneSettings.ForceSerialization;
		}
		/// <summary>
		/// Resets the Altair <see cref="DefaultPaneSettings"/> property to its default settings.
		/// </summary>
		/// <seealso cref="UltraDockManager.DefaultPaneSettings"/>
		/// <seealso cref="UltraDockManager.ShouldSerializeDefaultPaneSettings"/>
		/// <seealso cref="Infragistics.Win.UltraWinDock.PaneSettings"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultPaneSettings()
		{
			// Nothing is created just to be reset; with no settings object there is nothing to
			// restore.
			if ( ! ( this.HasDefaultPaneSettings ) )
				return;

			this.defaultPaneSettings.Reset();
		}
		#endregion // DefaultPaneSettings Methods

		#endregion // DefaultPaneSettings

		#region DefaultGroupSettings

		/// <summary>
		/// Gets a reference to the object used to indicate default value and position settings of the DockableGroupPane objects managed by the DockManager.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the GroupSettings object used to specify default button settings, size and position values (depending on the DockableControlPane) associated with the DockableWindow objects managed by the DockManager. These settings take effect when a window is first added to a group.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraDockManager_P_DefaultGroupSettings") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public GroupSettings DefaultGroupSettings
		{
			get
			{
				if ( this.defaultGroupSettings == null )
				{
					this.defaultGroupSettings = new GroupSettings( );
					this.defaultGroupSettings.InitControl( this );
					this.defaultGroupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.defaultGroupSettings;
			}
		}

		/// <summary>
		/// Returns true if the DefaultGroupSettings instance has been instantiated.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool HasDefaultGroupSettings
		{
			get
			{
				return this.defaultGroupSettings != null;
			}
		}
		#region DefaultGroupSettings Methods
		/// <summary>
		/// Determines whether the <see cref="DefaultGroupSettings"/> property should be persisted.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used by Visual Studio at design-time to determine if the <see cref="DefaultGroupSettings"/> property should be persisted. This method is also used when <see cref="System.Configuration.IPersistComponentSettings.SaveComponentSettings"/> is invoked.</p>
		/// </remarks>
		/// <returns>True if the DefaultGroupSettings property should be persisted, False otherwise</returns>
		/// <seealso cref="UltraDockManager.DefaultGroupSettings"/>
		/// <seealso cref="UltraDockManager.ResetDefaultGroupSettings"/>
		/// <seealso cref="Infragistics.Win.UltraWinDock.GroupSettings"/>
		protected bool ShouldSerializeDefaultGroupSettings()
		{
			// As with the pane settings, the property access creates the object, so the field
			// access that follows is safe.
			return this.DefaultGroupSettings.ShouldSerialize() || this.defaultGroupSettings.ForceSerialization;
		}

		/// <summary>
		/// Resets the Altair <see cref="DefaultGroupSettings"/> property to its default settings.
		/// </summary>
		/// <seealso cref="UltraDockManager.DefaultGroupSettings"/>
		/// <seealso cref="UltraDockManager.ShouldSerializeDefaultGroupSettings"/>
		/// <seealso cref="Infragistics.Win.UltraWinDock.GroupSettings"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultGroupSettings()
		{
			if ( ! ( this.HasDefaultGroupSettings ) )
				return;

			this.defaultGroupSettings.Reset();
		}
		#endregion // DefaultGroupSettings Methods

		#endregion // DefaultGroupSettings

		#region DragWindowStyle
		/// <summary>
		/// Gets or sets the style of windows used to indicate that a DockablePaneBase object is being dragged.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to change the style of window used to drag panes when moving them around. Besides the obvious aesthetic benefits, setting this value to Outline can improve performance by an order of magnitude and also use less memory.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraDockManager_P_DragWindowStyle") ]
		[ DefaultValue( DragWindowStyle.Outline ) ]
		public DragWindowStyle DragWindowStyle
		{
			get
			{
				return this.dragWindowStyle;
			}
			set
			{
				if ( this.dragWindowStyle == value )
					return;

				if ( ! ( Enum.IsDefined( typeof( DragWindowStyle ), value )	) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value",
						(int)value, typeof( DragWindowStyle ) );

				this.dragWindowStyle = value;
				this.NotifyPropChange( PropertyIds.DragWindowStyle );
			}
		}

		/// <summary>
		/// Returns the value of the <see cref="DragWindowStyle"/> property resolved based on the current UIPermissions.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public DragWindowStyle DragWindowStyleResolved
		{
			get
			{
				// if we don't support layered windows fallback to outline
				if ( ! UltraDockManager.areLayeredWindowsSupported )
				{
					switch ( this.dragWindowStyle )
					{
						case DragWindowStyle.LayeredWindow:
							return DragWindowStyle.Outline;
						case DragWindowStyle.LayeredWindowWithIndicators:
							return DragWindowStyle.OutlineWithIndicators;
					}
				}

				return this.dragWindowStyle;
			}
		}
		#endregion //DragWindowStyle

		#region ImageList
		/// <summary>
		/// Gets or sets the ImageList that provides images that can be displayed within the panes.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> The images in the ImageList should have the same dimensions which are specified in the ImageSizeTab and ImageSizeCaption properties.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ImageList")]
		[ DefaultValue( null ) ]
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				if ( this.imageList == value )
					return;

				this.imageList = value;

				this.DirtyChildElements();

				// Tab managers are not dirtied during initialization; the image list may be
				// assigned before the panes it affects exist.
				if ( ! this.IsInitializing )
					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ImageList ) );

				this.NotifyPropChange( PropertyIds.ImageList );
			}
		}
		#endregion ImageList

		#region ImageSizeCaption
		/// <summary>
		/// Gets or sets the size of images displayed within panes.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Image size caption controls the size of images that are displayed within the caption regions of DockableControlPane elements.</p>
		/// </remarks>
		/// <seealso cref="ImageSizeTab"/>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ImageSizeCaption")]
		public System.Drawing.Size ImageSizeCaption
		{
			get
			{
				return this.imageSizeCaption;
			}
			set
			{
				if ( this.imageSizeCaption == value )
					return;
				
				// Either dimension below the minimum is rejected before any state changes, so a
				// failed set leaves the old size and layout in place.
				if ( value.Width < MinimumImageSize.Width || value.Height < MinimumImageSize.Height )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString("LE_V2_Exception_42", MinimumImageSize.ToString( )) );

				this.imageSizeCaption = value;

				// Caption images appear in the auto-hide flyout as well as in pane captions, so
				// both are invalidated.
				this.InvalidateAutoHideControl( true, true );
				this.InvalidatePaneControls( true, false, true );

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ImageSizeCaption );
			}
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Returns true if ImageSizeCaption property has been set to a non-default value
		/// </summary>
		protected bool ShouldSerializeImageSizeCaption( ) 
		{
			return this.imageSizeCaption != DefaultImageSize;
		}

		/// <summary>
		/// Resets the ImageSizeCaption to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageSizeCaption( ) 
		{
			this.ImageSizeCaption = DefaultImageSize;
		}

		/// <summary>
		/// Returns the resolved ImageSizeCaption
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size ImageSizeCaptionResolved 
		{
			get 
			{
				// DefaultImageSize is a marker for "not set"; the caption size then comes from
				// DefaultImageSizeCaption instead of the marker itself.
				if ( this.imageSizeCaption == DefaultImageSize )
					return UltraDockManager.DefaultImageSizeCaption;

				return imageSizeCaption;
			}
		}
		#endregion ShouldSerialize/Reset Methods

		#endregion ImageSizeCaption

		#region ImageSizeTab

		/// <summary>
		/// Gets or sets the size of images shown in the caption region of a DockableControlPane
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ImageSizeTab")]
		public System.Drawing.Size ImageSizeTab
		{
			get
			{
				return this.imageSizeTab;
			}
			set
			{
				if ( this.imageSizeTab == value )
					return;
				
				if ( value.Width < MinimumImageSize.Width || value.Height < MinimumImageSize.Height )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString("LE_V2_Exception_43", MinimumImageSize.ToString( )) );

				this.imageSizeTab = value;

				// While initializing, tab areas, pane controls and tab managers are not
				// invalidated; only child elements are dirtied, so a batch of designer-set
				// properties does not trigger repeated layout work.
				if ( ! this.IsInitializing )
				{
					this.InvalidateUnpinnedTabAreas( true, true );

					// this call to invalidate pane controls will cause any DefaultSizes (in pane.uieleemnts) to be reset
					// thereby forcing a recalc of the layout
					this.InvalidatePaneControls( true, false, true );

					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ImageSizeTab ) );
				}

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ImageSizeTab );
			}
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Returns true if ImageSizeTab property has been set to a non-default value
		/// </summary>
		protected bool ShouldSerializeImageSizeTab( ) 
		{
			return this.imageSizeTab != DefaultImageSize;
		}

		/// <summary>
		/// Resets the ImageSizeTab to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageSizeTab( ) 
		{
			this.ImageSizeTab = DefaultImageSize;
		}

		/// <summary>
		/// Returns the resolved ImageSizeTab
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size ImageSizeTabResolved 
		{
			get 
			{
				// As with the caption size, the marker value means "not set" and resolves to
				// DefaultResolvedImageSize.
				if ( this.imageSizeTab == DefaultImageSize )
					return UltraDockManager.DefaultResolvedImageSize;

				return imageSizeTab;
			}
		}
		#endregion ShouldSerialize/Reset Methods

		#endregion ImageSizeTab

		#region DockAreas Collection

		#region DockAreas Property
		/// <summary>
		/// Returns a collection of UltraDockArea instances assigned to the UltraDockManager
		/// </summary>
		[ LocalizedCategory("LC_Collection")]
		[ LocalizedDescription("LD_UltraDockManager_P_DockAreas")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public DockAreasCollection DockAreas
		{
			get
			{
				if ( this.dockAreas == null )
				{
					this.dockAreas = new DockAreasCollection( );
					// Same deferred binding as ControlPanes: InitControl only once the manager is
					// initialized.
					if ( this.IsInitialized )
						this.dockAreas.InitControl( this );

					this.dockAreas.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.dockAreas;
			}
		}
		#endregion // DockAreas Property
		#region DockAreas ShouldSerialize/Reset Methods
        /// <summary>
		/// Determines if we should serialize the DockAreas property.
		/// </summary>
		protected bool ShouldSerializeDockAreas()
		{
			return this.dockAreas != null
				&& ((Infragistics.Shared.DisposableObjectCollectionBase)this.dockAreas).Count > 0;
		}   
        
		#endregion //DockAreas ShouldSerialize/Reset Methods
		#endregion // DockAreas Collection

        #region ScaleImages

		/// <summary>
		/// Indicates whether to automatically scale bitmaps based on the value of Graphics.DpiX (only if the bitmap is 96 DPI) and Graphics.DpiY (only if the bitmap is also 96 DPI).
		/// </summary>
		[ DefaultValue( ScaleImage.OnlyWhenAssemblyTargeted96 ) ]
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ScaleImages")]
		public ScaleImage ScaleImages
		{
			get
			{
				return this.scaleImages;
			}
			set
			{
				if ( this.scaleImages == value )
					return;

				if ( ! Enum.IsDefined(typeof(ScaleImage), value)  )
					throw new System.ComponentModel.InvalidEnumArgumentException(
						"value",
						(int)value, typeof(ScaleImage) );

				this.scaleImages = value;

				// Same initialization rule as ImageSizeTab: the expensive invalidation runs only
				// after initialization, while child elements are always dirtied.
				if ( ! this.IsInitializing )
				{
					this.InvalidateUnpinnedTabAreas( true, true );

					// this call to invalidate pane controls will cause any DefaultSizes (in pane.uieleemnts) to be reset
					// thereby forcing a recalc of the layout
					this.InvalidatePaneControls( true, false, true );

					this.InvalidateAutoHideControl( true, true );
					
					this.DirtyTabManagers( Utilities.GetTabChangeType( PropertyIds.ScaleImages ) );
				}

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ScaleImages );
			}
		}

		#endregion ScaleImages

		#region ShowPinButton
		/// <summary>
		/// Gets or sets a value indicating whether empty tab areas are shown for DockablePaneControl when in pinned mode.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowPinButton")]
		[ DefaultValue( true ) ]
		public bool ShowPinButton
		{
			get
			{
				return this.showPinButton;
			}
			set
			{
				if ( this.showPinButton == value )
					return;

				this.showPinButton = value;

				// Unpinned tab area visibility resolves through ShowPinButton, so a change here
				// has to re-evaluate it.
				this.ResetUnpinnedTabAreaVisibility( );

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowPinButton );
			}
		}
		#endregion //ShowPinButton

		#region ShowCloseButton
		/// <summary>
		/// Gets or sets a value indicating whether a close button will be shown in the caption area of the pane during pinned mode.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowCloseButton")]
		[ DefaultValue( true ) ]
		public bool ShowCloseButton
		{
			get
			{
				return this.showCloseButton;
			}
			set
			{
				if ( this.showCloseButton == value )
					return;

				this.showCloseButton = value;

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowCloseButton );
			}
		}
		#endregion // ShowCloseButton

		#region ShowMaximizeButton
		/// <summary>
		/// Gets or sets a value indicating whether a maximize button will be shown in the caption
		/// area of the pane during pinned mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">This button does not have any functionality by default, and is reserved for future enhancements.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowMaximizeButton")]
		[ DefaultValue( false ) ]
		public bool ShowMaximizeButton
		{
			get
			{
				return this.showMaximizeButton;
			}
			set
			{
				if ( this.showMaximizeButton == value )
					return;

				this.showMaximizeButton = value;

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowMaximizeButton );
			}
		}
		#endregion // ShowMaximizeButton

		#region ShowMenuButton
		/// <summary>
		/// Gets or sets a value indicating whether a drop-down menu button will be shown in the caption
		/// area of the pane during pinned mode.
		/// </summary>
		/// <seealso cref="ShowMenuButtonResolved"/>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowMenuButton")]
		[ DefaultValue( DefaultableBoolean.Default) ]
		public DefaultableBoolean ShowMenuButton
		{
			get
			{
				return this.showMenuButton;
			}
			set
			{
				if ( this.showMenuButton == value )
					return;

				this.showMenuButton = value;

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowMenuButton );
			}
		}

		/// <summary>
		/// Returns whether the drop-down menu button should be displayed in the caption area of the pane.
		/// </summary>
		/// <seealso cref="ShowMenuButton"/>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool ShowMenuButtonResolved
		{
			get
			{
				// if not set to default then return the explicit value
				if ( this.ShowMenuButton != DefaultableBoolean.Default )
					return this.ShowMenuButton == DefaultableBoolean.True;

				// default to Visual Studio 2005 and 2008 settings
				WindowStyle style = this.WindowStyleResolved;
				if (style == WindowStyle.VisualStudio2005 || style == WindowStyle.VisualStudio2008)
					return true;

				return false;
			}
		}
		#endregion //ShowMenuButton

		#region ShowMinimizeButton
		/// <summary>
		/// Gets or sets a value indicating whether a minimize button will be shown in the caption
		/// area of the pane during pinned mode.
		/// </summary>
		/// <seealso cref="ShowMinimizeButton"/>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowMinimizeButton")]
		[ DefaultValue( false ) ]
		public bool ShowMinimizeButton
		{
			get
			{
				return this.showMinimizeButton;
			}
			set
			{
				if ( this.showMinimizeButton == value )
					return;

				this.showMinimizeButton = value;

				this.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.ShowMinimizeButton );
			}
		}
		#endregion // ShowMinimizeButton

		#region ShowFloatingWindows

		/// <summary>
		/// Gets or sets a value indicating whether the FloatingWindows created within this manager should be visible during runtime.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to globally control the visibility of <see cref="ControlContainerPane"/> persisted in a FloatingWindow.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowFloatingWindows")]
		[ DefaultValue( true ) ]
		[ Browsable( false ) ]
		public bool ShowFloatingWindows
		{
			get
			{
				return this.showFloatingWindows;
			}
			set
			{
				if ( this.showFloatingWindows == value )
					return;

				this.showFloatingWindows = value;

				// reset the resolved visibility all DockFloatingWindow objects
				this.ResetFloatingWindowVisibility( value );

				this.NotifyPropChange( PropertyIds.ShowFloatingWindows );
			}
		}

		#endregion //ShowFloatingWindows

		#region ShowToolTips

		/// <summary>
		/// Indicates whether tooltips should be shown for DockablePaneBase objects when the mouse hovers over the DockableControlPane.CaptionElement.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowToolTips")]
		[ DefaultValue( true ) ]
		public bool ShowToolTips
		{
			get
			{
				return this.showToolTips;
			}
			set
			{
				if ( this.showToolTips == value )
					return;

				this.showToolTips = value;

				this.NotifyPropChange( PropertyIds.ShowToolTips );
			}
		}
		
		#endregion //ShowToolTips

		#region ShowUnpinnedTabAreas/ShowUnpinnedTabAreasResolved
		/// <summary>
		/// Gets or sets a value indicating whether empty tab areas are shown for the unpinned control containers.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to globally control the visibility of empty unpinned tab regions inside DockableControlPanes.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_ShowUnpinnedTabAreas")]
		[ DefaultValue( DefaultableBoolean.Default ) ]
		public DefaultableBoolean ShowUnpinnedTabAreas
		{
			get
			{
				return this.showUnpinnedTabAreas;
			}
			set
			{
				if ( this.showUnpinnedTabAreas == value )
					return;

				if ( ! Enum.IsDefined(typeof(DefaultableBoolean), value)  )
					throw new System.ComponentModel.InvalidEnumArgumentException(
						"value",
						(int)value, typeof(DefaultableBoolean) );

				this.showUnpinnedTabAreas = value;

				this.ResetUnpinnedTabAreaVisibility( );

				this.NotifyPropChange( PropertyIds.ShowUnpinnedTabAreas );
			}
		}

		/// <summary>
		/// Returns the ShowUnpinnedTabAreas value resolved based
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public DefaultableBoolean ShowUnpinnedTabAreasResolved
		{
			get
			{
				if ( this.ShowUnpinnedTabAreas != DefaultableBoolean.Default )
					return this.ShowUnpinnedTabAreas;

				// of the default mode is to always show, then the ShowPinButton settings value is ignored
				if ( this.ShowPinButton )
					return DefaultableBoolean.True;

				return DefaultableBoolean.False;
			}
		}
		#endregion //ShowUnpinnedTabAreas/ShowUnpinnedTabAreasResolved

		#region SplitterBarAppearance Property
        /// <summary>
		/// Returns an object that can be used to customize the looks of the splitter bars.
		/// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_UltraDockManager_P_SplitterBarAppearance")]
        public AppearanceBase SplitterBarAppearance
        {
            get
            {
                // lazy load splitterBarAppearanceHolder if it doesn't exist yet
                if ( this.splitterBarAppearanceHolder == null )
                {
                    this.splitterBarAppearanceHolder = new AppearanceHolder();
                    this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The collection is assigned again on every get so the holder follows the current
                // Appearances collection, which ResetAppearances can replace with null.
                this.splitterBarAppearanceHolder.Collection = this.Appearances;
                
                return this.splitterBarAppearanceHolder.Appearance;
            }
            set
            {
				// A set is skipped only when the holder already holds this exact appearance.
				// Without a holder, or with no appearance yet, the set always proceeds, even when
				// the value matches.
				if ( this.splitterBarAppearanceHolder == null ||
					! this.splitterBarAppearanceHolder.HasAppearance ||
					value != this.splitterBarAppearanceHolder.Appearance )
                {
					// lazy load splitterBarAppearanceHolder if it doesn't exist yet
					if ( this.splitterBarAppearanceHolder == null )
					{
						this.splitterBarAppearanceHolder = new AppearanceHolder();
						this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					this.splitterBarAppearanceHolder.Collection = this.Appearances;
                    this.splitterBarAppearanceHolder.Appearance = value;

					this.InvalidateControls();

                    this.NotifyPropChange( PropertyIds.SplitterBarAppearance );
                }
            }
        }

		/// <summary>
		/// Returns true if the <see cref="SplitterBarAppearance"/> property has been set to a non-default value.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSplitterBarAppearance
		{
			get
			{
				return this.splitterBarAppearanceHolder != null &&
					this.splitterBarAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Returns true if the <see cref="SplitterBarAppearance"/> property has been set to a non-default value.
		/// </summary>
		protected bool ShouldSerializeSplitterBarAppearance()
		{
			// Serialized only when an appearance exists and the holder itself reports something
			// worth saving.
			return this.HasSplitterBarAppearance &&
				this.splitterBarAppearanceHolder.ShouldSerialize();
		}
		#endregion //ShouldSerialize/Reset Methods

        #endregion // SplitterBarAppearance Property

    }
	#endregion // UltraDockManager
}
