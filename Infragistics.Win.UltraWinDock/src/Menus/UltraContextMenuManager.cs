namespace Infragistics.Win.UltraWinDock.Menus
{
	using System;
	using System.Text;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Infragistics.Shared;
	using Infragistics.Win.IGControls;

	/// <summary>
	/// <p class="body">Provides an office style context menu manager.  The context menu supports menu items along with office style menu theming.</p>
	/// <p class="body">The <see cref="UltraContextMenuManager.MenuItems"/> property stores the items of the context menu, and the
	/// <see cref="UltraContextMenuManager.Style"/> property determines how the menu is drawn.</p>
	/// </summary>
	[ToolboxItem(false)]
	[System.Drawing.ToolboxBitmap(typeof(UltraDockManager), "ToolboxBitmaps.CLR2.UltraContextMenuManager.bmp")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]	
	[Obsolete("This class is obsolete. The Infragistics.Win.IGContextMenu class is now used to provide office style context menus.")]
	[Infragistics.Shared.UltraLicense("UltraContextMenuManager")]
	[Designer("Infragistics.Win.UltraWinDock.Menus.Design.UltraContextMenuDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	public class UltraContextMenuManager : System.ComponentModel.Component, Shared.IUltraLicensedComponent
	{
		#region Contructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraContextMenuManager()
		{
		}
		#endregion Contructor

		#region Clean up and finalization

		/// <summary>
		/// Releases the resources used by this instance of the UltraContextMenuManager class
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The hook is removed whether or not disposing is true, because a thread hook holding
			// a callback into this object must not outlive it.
			this.RemoveHook();
			if ( disposing )
			{
				if (this.menu != null)
				{
					this.menu.Dispose(); 
					this.menu = null;
				}

				// release appearance holders
				//
				if (null != this.appearanceHolder)
				{
					// Each holder is detached before Reset so the reset does not raise change
					// notifications back into a manager that is going away.
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearanceHolder.Reset();
					this.appearanceHolder = null;
				}
				if (null != this.backgroundAppearanceHolder)
				{
					this.backgroundAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.backgroundAppearanceHolder.Reset();
					this.backgroundAppearanceHolder = null;
				}
				if (null != this.defaultItemAppearanceHolder)
				{
					this.defaultItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.defaultItemAppearanceHolder.Reset();
					this.defaultItemAppearanceHolder = null;
				}
				if (null != this.itemAppearanceHolder)
				{
					this.itemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.itemAppearanceHolder.Reset();
					this.itemAppearanceHolder = null;
				}
				if (null != this.checkedAppearanceHolder)
				{
					this.checkedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.checkedAppearanceHolder.Reset();
					this.checkedAppearanceHolder = null;
				}
				if (null != this.selectedAppearanceHolder)
				{
					this.selectedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.selectedAppearanceHolder.Reset();
					this.selectedAppearanceHolder = null;
				}
			}

			// Runs last so the component base tears down only after the menu and holders are
			// released.
			base.Dispose(disposing);
		}
		#endregion Clean up and finalization		

		#region Appearances
		/// <summary>
		/// Returns the collection of <see cref="Appearance"/> instances that can be shared by multiple elements that support the <b>AppearanceProvider</b>.
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Infragistics.Win.AppearancesCollection Appearances
		{
			get
			{
				// Created on first access. Every appearance holder points at this collection, so
				// the getter always returns the same instance.
				if (this.appearances == null)
				{
					// A null image list provider means appearances from this collection cannot
					// resolve images by index through a provider.
					this.appearances = new AppearancesCollection((IImageListProvider)null);
				}

				return this.appearances;
			}       
		}

		/// <summary>
		/// Used by the property browser to determine if the Appearances property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeAppearances()
		{
			// Only a non-empty collection is written by the designer.
			return ( this.appearances != null && this.appearances.Count > 0 );
		}

		/// <summary>
		/// Resets the Appearances collection
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public virtual void ResetAppearances()
		{
			if (this.appearances != null)
				this.appearances.Clear();
		}

		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of the 
		/// element.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedDescription("LD_UltraContextMenuManager_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder's collection is set again on every read so the appearance resolves
				// against the current shared collection.
				this.appearanceHolder.Collection = this.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// A set that would change nothing is skipped to avoid a needless NotifyPropChange;
				// an unset holder always takes the value.
				if (	this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if (this.appearanceHolder == null)
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Collection = this.Appearances;
					// The holder is created, attached to the change handler and given the shared
					// collection before it gets the value, so later edits of the appearance reach
					// OnSubObjectPropChange.
					this.appearanceHolder.Appearance = value;
        				
					// Any appearance change marks the item sizes dirty so they are measured again
					// on the next popup.
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="Appearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="Appearance"/> property has been set, False otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the Appearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance()
		{
			// Serialize only when an appearance is assigned and the holder says it has data worth
			// keeping.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance()
		{
			// Reset does nothing, and raises no change, while nothing is set.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}

		
		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of the item element.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedDescription("LD_UltraContextMenuManager_P_ItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.AppearanceBase ItemAppearance
		{
			get
			{
				if (this.itemAppearanceHolder == null)
				{
					this.itemAppearanceHolder = new AppearanceHolder();
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.itemAppearanceHolder.Collection = this.Appearances;

				return this.itemAppearanceHolder.Appearance;
			}
			set
			{
				if (	this.itemAppearanceHolder == null ||
					!this.itemAppearanceHolder.HasAppearance ||
					value != this.itemAppearanceHolder.Appearance )
				{
					if (this.itemAppearanceHolder == null)
					{
						this.itemAppearanceHolder = new AppearanceHolder();
						this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.itemAppearanceHolder.Collection = this.Appearances;
					this.itemAppearanceHolder.Appearance = value;
        				
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="ItemAppearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="ItemAppearance"/> property has been set, False otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasItemAppearance
		{
			get { return this.itemAppearanceHolder != null && this.itemAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the ItemAppearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeItemAppearance()
		{
			return this.HasItemAppearance && this.itemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ItemAppearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemAppearance()
		{
			if ( this.HasItemAppearance )
			{
				this.itemAppearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}


		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of the an item element when it is checked as true.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraContextMenuManager_P_CheckedAppearance")]
		public Infragistics.Win.AppearanceBase CheckedAppearance
		{
			get
			{
				if (this.checkedAppearanceHolder == null)
				{
					this.checkedAppearanceHolder = new AppearanceHolder();
					this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.checkedAppearanceHolder.Collection = this.Appearances;

				return this.checkedAppearanceHolder.Appearance;
			}
			set
			{
				if (	this.checkedAppearanceHolder == null ||
					!this.checkedAppearanceHolder.HasAppearance ||
					value != this.checkedAppearanceHolder.Appearance )
				{
					if (this.checkedAppearanceHolder == null)
					{
						this.checkedAppearanceHolder = new AppearanceHolder();
						this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.checkedAppearanceHolder.Collection = this.Appearances;
					this.checkedAppearanceHolder.Appearance = value;
        				
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="CheckedAppearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="CheckedAppearance"/> property has been set, False otherwise.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCheckedAppearance
		{
			get { return this.checkedAppearanceHolder != null && this.checkedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the CheckedAppearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeCheckedAppearance()
		{
			return this.HasCheckedAppearance && this.checkedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the CheckedAppearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCheckedAppearance()
		{
			if ( this.HasCheckedAppearance )
			{
				this.checkedAppearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of the an item element when it is selected.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedDescription("LD_UltraContextMenuManager_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.AppearanceBase SelectedAppearance
		{
			get
			{
				if (this.selectedAppearanceHolder == null)
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.selectedAppearanceHolder.Collection = this.Appearances;

				return this.selectedAppearanceHolder.Appearance;
			}
			set
			{
				if (	this.selectedAppearanceHolder == null ||
					!this.selectedAppearanceHolder.HasAppearance ||
					value != this.selectedAppearanceHolder.Appearance )
				{
					if (this.selectedAppearanceHolder == null)
					{
						this.selectedAppearanceHolder = new AppearanceHolder();
						this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.selectedAppearanceHolder.Collection = this.Appearances;
					this.selectedAppearanceHolder.Appearance = value;
        				
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="SelectedAppearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="SelectedAppearance"/> property has been set, False otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasSelectedAppearance
		{
			get { return this.selectedAppearanceHolder != null && this.selectedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the SelectedAppearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeSelectedAppearance()
		{
			return this.HasSelectedAppearance && this.selectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the SelectedAppearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedAppearance()
		{
			if ( this.HasSelectedAppearance )
			{
				this.selectedAppearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}


		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of the an item element when it is a default item.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedDescription("LD_UltraContextMenuManager_P_DefaultItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.AppearanceBase DefaultItemAppearance
		{
			get
			{
				if (this.defaultItemAppearanceHolder == null)
				{
					this.defaultItemAppearanceHolder = new AppearanceHolder();
					this.defaultItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.defaultItemAppearanceHolder.Collection = this.Appearances;

				return this.defaultItemAppearanceHolder.Appearance;
			}
			set
			{
				if (	this.defaultItemAppearanceHolder == null ||
					!this.defaultItemAppearanceHolder.HasAppearance ||
					value != this.defaultItemAppearanceHolder.Appearance )
				{
					if (this.defaultItemAppearanceHolder == null)
					{
						this.defaultItemAppearanceHolder = new AppearanceHolder();
						this.defaultItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.defaultItemAppearanceHolder.Collection = this.Appearances;
					this.defaultItemAppearanceHolder.Appearance = value;
        				
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="DefaultItemAppearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="DefaultItemAppearance"/> property has been set, False otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasDefaultItemAppearance
		{
			get { return this.defaultItemAppearanceHolder != null && this.defaultItemAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the DefaultItemAppearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeDefaultItemAppearance()
		{
			return this.HasDefaultItemAppearance && this.defaultItemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the DefaultItemAppearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDefaultItemAppearance()
		{
			if ( this.HasDefaultItemAppearance )
			{
				this.defaultItemAppearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}


		/// <summary>
		/// Returns or sets the appearance object that controls the display attributes of an UltraContextMenu element.
		/// </summary>
		/// <value><b>Type:</b> <see cref="Infragistics.Win.AppearanceBase">Appearance</see></value>
		/// <value>An <see cref="Infragistics.Win.AppearanceBase">Appearance</see> object</value>
		[LocalizedDescription("LD_UltraContextMenuManager_P_BackgroundAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.AppearanceBase BackgroundAppearance
		{
			get
			{
				if (this.backgroundAppearanceHolder == null)
				{
					this.backgroundAppearanceHolder = new AppearanceHolder();
					this.backgroundAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.backgroundAppearanceHolder.Collection = this.Appearances;

				return this.backgroundAppearanceHolder.Appearance;
			}
			set
			{
				if (	this.backgroundAppearanceHolder == null ||
					!this.backgroundAppearanceHolder.HasAppearance ||
					value != this.backgroundAppearanceHolder.Appearance )
				{
					if (this.backgroundAppearanceHolder == null)
					{
						this.backgroundAppearanceHolder = new AppearanceHolder();
						this.backgroundAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.backgroundAppearanceHolder.Collection = this.Appearances;
					this.backgroundAppearanceHolder.Appearance = value;
        				
					this.NotifyPropChange();					
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the <see cref="BackgroundAppearance"/> property has been set.  
		/// </summary>
		/// <value>True if the <see cref="BackgroundAppearance"/> property has been set, False otherwise.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasBackgroundAppearance
		{
			get { return this.backgroundAppearanceHolder != null && this.backgroundAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by the property browser to determin if the BackgroundAppearance property should be persisted
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeBackgroundAppearance()
		{
			return this.HasBackgroundAppearance && this.backgroundAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the BackgroundAppearance property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackgroundAppearance()
		{
			if ( this.HasBackgroundAppearance )
			{
				this.backgroundAppearanceHolder.Reset();
				this.NotifyPropChange();
			}
		}
		#endregion Appearances

		#region ImageSize

		/// <summary>
		/// 16 by 16 is the default image size; ShouldSerializeImageSize compares against it.
		/// </summary>
		internal static readonly Size ImageSizeDefault = new Size( 16, 16 );

		/// <summary>
		/// Determines the size of images associated with UltraMenuItems in the UltraContextMenu.
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_ImageSize")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}
			set
			{
				if ( value == this.imageSize )
					return;

				// This tests the current size rather than the incoming value, so a negative value
				// passed in is not rejected here.
				if ( this.imageSize.Width < 0 || this.imageSize.Height < 0 )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString("LE_V2_Exception_32"), Shared.SR.GetString("LE_V2_Exception_33") );

				this.imageSize = value;
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// Returns true if the ImageSize property needs to be persisted.
		/// </summary>
		/// <returns>True if the ImageSize property needs to be persisted</returns>
		protected bool ShouldSerializeImageSize()
		{
			// Only a size different from 16 by 16 is written by the designer.
			return this.imageSize != UltraContextMenuManager.ImageSizeDefault;
		}
		/// <summary>
		/// Resets the ImageSize property to its default value.
		/// </summary>
		public void ResetImageSize()
		{
			this.ImageSize = UltraContextMenuManager.ImageSizeDefault;
		}
		#endregion ImageSize

		#region Style

		/// <summary>
		/// OfficeXP is the default style; menuStyle starts at the same value, which matches the
		/// DefaultValue attribute on Style.
		/// </summary>
		internal const MenuStyle MenuStyleDefault = MenuStyle.OfficeXP;

		/// <summary>
		/// Gets or sets the MenuStyle for the UltraContextMenu.  Different styles of context menus are supported.		
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_Style")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( MenuStyle.OfficeXP )]
		public MenuStyle Style
		{
			get
			{
				return this.menuStyle;
			}
			set
			{
				if (this.menuStyle == value)
					return;

				this.menuStyle = value;
				this.NotifyPropChange();
			}
		}
		#endregion Style
		
		#region HighlightDisableItems
		private const bool ShowShortcutsDefault = false;
		/// <summary>
		/// Gets or sets a value determining if item of the UltraContextMenu are highlighted when they are disable.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraContextMenuManager_P_HighlightDisableItems")]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean HighlightDisableItems
		{
			get
			{
				return this.highlightDisableItems;
			}
			set
			{
				// Unlike the other setters this one does not call NotifyPropChange, so the menu
				// item sizes are not marked dirty.
				this.highlightDisableItems = value;
			}
		}

		/// <summary>
		/// Returns whether item of the UltraContextMenu are highlighted when they are disable.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DefaultableBoolean HighlightDisableItemsResolved
		{
			get
			{
				// An explicit True or False wins; Default falls back to a value that depends on
				// the style.
				if (this.highlightDisableItems != DefaultableBoolean.Default)
					return this.highlightDisableItems;

				switch (this.Style)
				{
					case MenuStyle.Office2000:
					case MenuStyle.OfficeXP:
						// Office styles do not highlight disabled items by default.
						return DefaultableBoolean.False;
					case MenuStyle.StandardMenu:
					default:
						// Standard style, and any style not listed, highlights disabled items.
						return DefaultableBoolean.True;
				}

			}
		}
		#endregion HighlightDisableItems

		#region ShowShortcuts

		/// <summary>
		/// Indicates if shortcut accelerators should be displayed for the control.
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_ShowShortcuts")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ShowShortcutsDefault)]
		public bool ShowShortcuts
		{
			get
			{
				return this.showShortcuts;
			}
			set
			{
				if ( value == this.showShortcuts )
					return;
				this.showShortcuts = value;
				this.NotifyPropChange();
			}
		}
		#endregion ShowShortcuts         

		#region BorderStyle

		/// <summary>
		/// BorderStyle of the menu. 
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if (this.borderStyle == value)
					return;

				this.borderStyle = value;
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// The resolved value of the <see cref="BorderStyle"/> property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// An explicit border style wins over the one derived from the style.
				if (this.borderStyle != UIElementBorderStyle.Default)
					return this.borderStyle;

				switch (this.Style)
				{
					case MenuStyle.Custom:
						return UIElementBorderStyle.Raised;
					case MenuStyle.Office2000:
						return UIElementBorderStyle.Raised;
					case MenuStyle.OfficeXP:
					default:
						return UIElementBorderStyle.Solid;
					case MenuStyle.StandardMenu:
						// Standard style follows the system: a solid border when non-client themes
						// are active, otherwise raised.
						if ( OSFeature.Feature.IsPresent(OSFeature.Themes) && XPThemes.NonClientAreaThemed)
							return UIElementBorderStyle.Solid;
						return UIElementBorderStyle.Raised;
				}
			}
		}
		#endregion BorderStyle

		#region Padding
		/// <summary>
		/// -1 means use the padding that fits the style; GetBorderWidth resolves it. Any value of 0
		/// or more is used as given.
		/// </summary>
		private const int PaddingDefault = -1;

		/// <summary>
		/// The padding space in pixels added to the left side of the menu
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_PaddingLeft")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UltraContextMenuManager.PaddingDefault )]
		public int PaddingLeft
		{
			get
			{
				return this.paddingLeft;
			}
			set
			{
				if (this.paddingLeft == value)
					return;

				// -1 is the lowest value allowed because it is the default marker; -2 or lower
				// throws.
				if (value < -1)
					throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_34"), value, Shared.SR.GetString("LE_V2_Exception_35"));

				this.paddingLeft = value;
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// The padding space in pixels added to the right side of the menu
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_PaddingRight")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UltraContextMenuManager.PaddingDefault )]
		public int PaddingRight
		{
			get
			{
				return this.paddingRight;
			}
			set
			{
				if (this.paddingRight == value)
					return;

				if (value < -1)
					throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_34"), value, Shared.SR.GetString("LE_V2_Exception_35"));

				this.paddingRight = value;
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// The padding space in pixels added to the top side of the menu
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_PaddingTop")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UltraContextMenuManager.PaddingDefault )]
		public int PaddingTop
		{
			get
			{
				return this.paddingTop;
			}
			set
			{
				if (this.paddingTop == value)
					return;

				if (value < -1)
					throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_34"), value, Shared.SR.GetString("LE_V2_Exception_35"));

				this.paddingTop = value;
				this.NotifyPropChange();
			}
		}

		/// <summary>
		/// The padding space in pixels added to the bottom side of the menu
		/// </summary>
		[LocalizedDescription("LD_UltraContextMenuManager_P_PaddingBottom")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UltraContextMenuManager.PaddingDefault )]
		public int PaddingBottom
		{
			get
			{
				return this.paddingBottom;
			}
			set
			{
				if (this.paddingBottom == value)
					return;

				if (value < -1)
					throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_34"), value, Shared.SR.GetString("LE_V2_Exception_35"));

				this.paddingBottom = value;
				this.NotifyPropChange();
			}
		}
		#endregion Padding

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Used to get the handler for handling changes of the UltraContextMenuManager's sub objects (Appearances being the
		/// primary example).
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created once and reused, so the same delegate instance can be added to and later
				// removed from every appearance holder.
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion  

		#region MenuItems

		/// <summary>
		/// <p class="body">Returns the collection of items that belong to the context menu.</p>
		/// </summary>
		[Editor("Infragistics.Win.UltraWinDock.Menus.Design.UltraMenuItemCollectionEditor, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_UltraContextMenuManager_P_MenuItems")]
		[LocalizedCategory("LC_Collections")]
		[ListBindable(false)]
		[Browsable( true )]
		public virtual System.Windows.Forms.Menu.MenuItemCollection MenuItems
		{
			get
			{
				// Null until the ContextMenu getter creates the menu, which never happens at
				// design time.
				if ( this.menu == null )
				{
					return null;
				}

				return this.menu.MenuItems;        
			}
		}

		/// <summary>
		/// Used by the property browser to determin if the MenuItems property should be persisted
		/// </summary>
		protected bool ShouldSerializeMenuItems()
		{
			// Nothing is serialized while no menu exists or it has no items.
			return this.MenuItems != null && this.MenuItems.Count > 0;
		}
		#endregion

		#region OnSubObjectPropChange
		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected virtual void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
			// FindTrigger walks back to the change that started the notification, so nested
			// appearance changes are judged by their root property.
			PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

			if (trigger.PropId is AppearancePropIds)
			{
			    AppearancePropIds propId = (AppearancePropIds)(trigger.PropId);

				switch ( propId )
				{
					// Only font and background image changes alter item measurements; other
					// appearance changes leave the sizes alone.
					case AppearancePropIds.FontData:
					case AppearancePropIds.ImageBackground:
						this.DirtyMenuItemSize();
						break;
				}
				
				return;
			}
			else if (trigger.PropId is FontDataPropIds )
			{
				this.DirtyMenuItemSize();
			}
		}
		#endregion OnSubObjectPropChange

		#region NotifyPropChange

		/// <summary>
		/// Called whenever a property has been changed on this object.
		/// </summary>
		protected virtual void NotifyPropChange()
		{
			this.DirtyMenuItemSize();
		}
		/// <summary>
		/// Used to invalidate the MenuItemSize so that it will be recalulated the next time it is neccessary
		/// </summary>
		protected internal virtual void DirtyMenuItemSize()
		{
			// Read and cleared in UltraContextMenu.OnPopup, which then re-measures the items.
			this.dirtyMenus = true;
		}

		#endregion NotifyPropChange


		#region ToggleOwnerDrawState

		/// <summary>
		/// Switching OwnerDraw off and then on makes Windows throw away its cached item
		/// measurements; Standard style never uses owner draw, so it has nothing to do here.
		/// </summary>
		private void ToggleOwnerDrawState()
		{
			if (this.Style == MenuStyle.StandardMenu)
				return;

			// MenuItems is null when no menu exists yet, which would throw inside the foreach;
			// this only runs from OnPopup, when the menu is there.
			this.ResetOwnerDrawState(false, this.MenuItems);
			this.ResetOwnerDrawState(true, this.MenuItems);
		}
		#endregion ToggleOwnerDrawState

		#region ResolveAppearance

		/// <summary>
		/// Resolves the unset properties of an <see cref="Infragistics.Win.AppearanceData">AppearanceData</see> struct according to the
		/// properties specified by a <see cref="Infragistics.Win.AppearancePropFlags">AppearancePropFlags</see> enumeration.
		/// </summary>
		/// <param name="appearance">A reference to an AppearanceData struct whose unset properties are to be resolved.</param>
		/// <param name="requestedProps">The properties which are being requested for resolution.</param>
		/// <remarks>
		/// <p class="body">
		/// The <b>ResolveAppearance</b> method merges the <see cref="BackgroundAppearance"/> and the <see cref="Appearance"/> into the supplied
		/// <b>AppearanceData</b> struct and then supplies default values for the BackColor, BorderColor and BorderColor3DBase based on the <see cref="Style"/>.
		/// </p>
		/// <p class="body">
		/// As each property is resolved, it is removed from the supplied 'requestedProps' flags.
		/// </p>
		/// </remarks>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{			
			// The background appearance is merged first, so its values win over Appearance for any
			// property both of them set.
			if ( this.HasBackgroundAppearance )
				this.BackgroundAppearance.MergeData( ref appearance, ref requestedProps );

			if ( this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			// Set the default value if it hasn't been set at this point
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// A default is filled in only when the caller asked for BackColor, so callers that
				// did not ask get nothing extra.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
				{
					switch (this.Style)
					{
						case MenuStyle.OfficeXP:
							appearance.BackColor = System.Drawing.SystemColors.Window;
							break;
						case MenuStyle.StandardMenu:
						case MenuStyle.Office2000:
						default:
							appearance.BackColor = System.Drawing.SystemColors.Menu;
							break;

					}

					// Cross off the fact that we need to resolve this property
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}


			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
				{
					switch (this.Style)
					{
						case MenuStyle.OfficeXP:
							appearance.BorderColor = System.Drawing.SystemColors.WindowFrame;
							break;
						case MenuStyle.StandardMenu:
						case MenuStyle.Office2000:
						default:
							appearance.BorderColor = System.Drawing.SystemColors.MenuText;
							break;
					}

					// Cross off the fact that we need to resolve this property
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}

			// If the BorderColor3DBase hasn't been set, set it to the BackColor.
			//
			if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) )
			{
				if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
				{
					// Runs after the BackColor defaulting, so an unset 3D base takes the resolved
					// back color, such as SystemColors.Window for OfficeXP.
					appearance.BorderColor3DBase = appearance.BackColor;
					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}
			}
		}
		#endregion ResolveAppearance

		#region GetBorderWidth

		/// <summary>
		/// Returns the width of the borders and padding.
		/// </summary>
		/// <returns>A structure containing the border widths of a UI element.</returns>
		protected internal virtual UIElementBorderWidths GetBorderWidth()
		{
			// The border widths come from the resolved style, so a Default BorderStyle still
			// reserves the width of the derived border.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(this.BorderStyleResolved, Border3DSide.All);

			int paddingLeft = this.PaddingLeft;
			int paddingRight = this.PaddingRight;
			int paddingTop = this.PaddingTop;
			int paddingBottom = this.PaddingBottom;

			// Any padding of -1 becomes the default for the style; explicit values stay. For
			// OfficeXP with all padding at -1 and a solid one-pixel border, the result is left 1,
			// right 1, top 2, bottom 2.
			switch (this.Style)
			{
				case MenuStyle.OfficeXP:
					paddingLeft = paddingLeft == -1 ? 0 : paddingLeft;
					paddingRight = paddingRight == -1 ? 0 : paddingRight;
					paddingTop = paddingTop == -1 ? 1 : paddingTop;
					paddingBottom = paddingBottom == -1 ? 1 : paddingBottom;
					break;
				case MenuStyle.StandardMenu:
				case MenuStyle.Office2000:
				default:
					// Standard and Office2000 pad every side by 1 by default.
					paddingLeft = paddingLeft == -1 ? 1 : paddingLeft;
					paddingRight = paddingRight == -1 ? 1 : paddingRight;
					paddingTop = paddingTop == -1 ? 1 : paddingTop;
					paddingBottom = paddingBottom == -1 ? 1 : paddingBottom;
					break;
			}         

			borderWidths.Left += paddingLeft;
			borderWidths.Right += paddingRight;
			borderWidths.Top += paddingTop;
			borderWidths.Bottom += paddingBottom;

			return borderWidths;
		}
		#endregion GetBorderWidth

		#region EraseBackground

		/// <summary>
		/// Called before the control paint the background.
		/// </summary>
		/// <param name="e">PaintEventArgs object</param>
		/// <returns>True to indicate that the background has been erased.  If you return to false from this message, the control itself will erase the background.</returns>
		protected internal virtual bool EraseBackground(PaintEventArgs e)
		{
			// SSP 1/22/04 UWT528
			// Since we are drawing a solid border in the non-client area, this is no longer
			// required.
			//
			return true;
		}
		#endregion EraseBackground

		#region NonClientPaint

		/// <summary>
		/// Indicates that the we should draw the border for the menu.
		/// </summary>
		/// <param name="e">The PaintEventArgs object</param>
		/// <param name="displayRect">New border size.</param>
		/// <returns>True to indicate non-client area drawn, False otheriwse.</returns>
		protected internal virtual bool NonClientPaint(PaintEventArgs e, Rectangle displayRect)
		{
			AppearanceData appearanceData = new AppearanceData();

			// request all appearance properties
			AppearancePropFlags flags = (AppearancePropFlags)0x1FFFFFFFFFL;

			this.ResolveAppearance(ref appearanceData, ref flags);            
			// The back color is filled first and the border drawn over it, so the border stays
			// visible.
			DrawUtility.DrawBackColor( null, e.Graphics, ref appearanceData, displayRect, e.ClipRectangle, true );

			UIElementBorderStyle borderStyle = this.BorderStyleResolved;

			UltraContextMenuManager.DrawBorders(	e.Graphics,
				borderStyle,
				Border3DSide.All,
				appearanceData.BorderColor,
				appearanceData.BorderColor3DBase,
				displayRect,
				e.ClipRectangle,
				false );        

			return true;
		}

		#endregion NonClientPaint

		#region ResetOwnerDrawState

		/// <summary>
		/// Walks the whole submenu tree. Only UltraMenuItem instances change; plain MenuItems keep
		/// their setting but their children are still visited.
		/// </summary>
		private void ResetOwnerDrawState(bool value, System.Windows.Forms.Menu.MenuItemCollection items)
		{
			foreach ( MenuItem menuitem in items)
			{
				if ( menuitem is UltraMenuItem )
				{
					menuitem.OwnerDraw = value;
				}
				this.ResetOwnerDrawState( value, menuitem.MenuItems );
			}
		}
		#endregion ResetOwnerDrawState

		#region InstallHook
		private bool InstallHook()
		{
			// Set before the hook goes in so that HookProc skips the WM_ENTERMENULOOP of the menu
			// now opening.
			this.pendingMenuLoopInit = true;
			try 
			{
				this.InstallHookUnsafe();
				return true;
			}
			catch
			{
				// A hook that fails to install is swallowed; the menu still opens, just without
				// the subclassed frame.
				return false;
			}
		}
		#endregion InstallHook

		#region RemoveHook
		private void RemoveHook()
		{
			try 
			{
				// Errors are swallowed because this also runs from Dispose and from inside the
				// hook procedure.
				this.RemoveHookUnsafe();
			}
			catch{}
		}
		#endregion RemoveHook
		
		#region InstallHookUnsafe

		/// <summary>
		/// Only one hook exists per manager; an earlier handle is released before a new one
		/// replaces it.
		/// </summary>
		private void InstallHookUnsafe()
		{
			// remove the previous hook
			if (this.hookHandle != IntPtr.Zero )
				this.RemoveHookUnsafe();

			// cache the proc we are assigning to this thread
			if (this.hookCallBack == null)
				this.hookCallBack = new NativeWindowMethods.HookProcCallback(this.HookProc);

			// set the hook
			this.hookHandle = NativeWindowMethods.SetWindowsHookEx(UltraContextMenuManager.WH_CALLWNDPROC, this.hookCallBack, IntPtr.Zero, AppDomain.GetCurrentThreadId());

		}
		#endregion InstallHookUnsafe
		
		#region RemoveHookUnsafe

		private void RemoveHookUnsafe()
		{
			// Calling this twice is harmless: a zero handle means nothing is installed.
			if (this.hookHandle == IntPtr.Zero )
				return;

			// remove the hook
			NativeWindowMethods.UnhookWindowsHookEx( this.hookHandle ); 

			// reset the handle
			this.hookHandle = IntPtr.Zero;
		}

		#endregion RemoveHookUnsafe
	
		#region Subclass Window
	
		#region Hook functions

		private const int WH_CALLWNDPROC = 4;
		private const int WM_CREATE = 0x0001;
		private const int WM_ENTERMENULOOP = 0x0211;
		private const int WM_EXITMENULOOP = 0x0212;
		private const string MenuWindowClassName = "#32768";

		// this hook function is used to find the menu window
		// when it is created.
		private IntPtr HookProc( int ncode, IntPtr wParam, IntPtr lParam ) 
		{
			// Runs for every message sent to a window on this thread while the hook is installed;
			// lParam points at the CWPSTRUCT describing that message.
			NativeWindowMethods.CWPSTRUCT msg = (NativeWindowMethods.CWPSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.CWPSTRUCT));
			switch ( msg.msg )
			{
				case WM_CREATE:
					// Menu windows have the class name #32768
					StringBuilder className  = new StringBuilder(40);
					// The 40-character buffer is enough for the menu class name; longer names are
					// cut short and so never match.
					NativeWindowMethods.GetClassName( msg.hWnd, className, className.Capacity ); // hwnd
	
					// Only menu windows are subclassed, so the popup draws its own frame through
					// NonClientPaint while other windows created during the loop are left alone.
					if (className.ToString().Trim() == UltraContextMenuManager.MenuWindowClassName)
						ContextMenuPopupManager.Subclass( this, msg.hWnd);
	
					break;
	
				// The first WM_ENTERMENULOOP after InstallHook belongs to the menu being opened,
				// so the hook must survive it; any later one means another menu loop started and
				// the hook is dropped.
				case WM_ENTERMENULOOP:
					// If pendingMenuLoopInit is true then ignore
					// the ENTERMENULOOP and just reset the flag
					// so the hook stays installed for the menu
					// that is being opened.
					if (this.pendingMenuLoopInit == true)
						this.pendingMenuLoopInit = false;
					else
						// Remove hook
						this.RemoveHook();
					break;
	
				// Leaving the menu loop ends the popup, so the hook is removed to stop inspecting
				// every message on the thread.
				case WM_EXITMENULOOP:
					// Remove hook
					this.RemoveHook();
					break;
			}
		
			// pass the message on to the next hook
			return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam );
		}
		#endregion	
		#endregion Subclass Window

		#region DrawBorders

		// JM 05-24-02 Added static method to the context menu manager for drawing
		//				borders of other UI elements.
		/// <summary>
		/// Draws a standard UltraWinDock border of the type specified by the 'style' parameter.
		/// </summary>
		/// <param name="gr">Graphics object that will draw the border</param>
		/// <param name="style">Border style</param>
		/// <param name="sides">Border sides. Currently this parameter is ignored; however, should UltraWinDock borders support
		/// an arbitrary number of sides in the future, this parameter will allow the proper border sides to be drawn</param>
		/// <param name="borderColor">Border color.</param>
		/// <param name="borderColor3DBase">Border 3D color base</param>
		/// <param name="rect">Rectangle that border will draw it self in.</param>
		/// <param name="invalidRect">The invlaid rect; typically the ClipRectangle passed in
		/// to the OnPaint method</param>
		/// <param name="flatMode">Used to indicate whether or not the control is in FlatMode.  If the control is in FlatMode then 3D style borders will be drawn using smaller sizes</param>
		public static void DrawBorders(Graphics gr, 
									   UIElementBorderStyle style, 
									   Border3DSide sides,
									   Color borderColor,
									   Color borderColor3DBase,
									   Rectangle rect, 
									   Rectangle invalidRect,
									   bool flatMode )
		{
			// The style is adjusted for flat mode first, so the checks below see the final style.
			style = DrawUtility.AdjustBorderStyle(style, flatMode);

			// None and Default draw nothing.
			if (style == UIElementBorderStyle.None ||
				style == UIElementBorderStyle.Default )
			{
				return;
			}

			switch ( style )
			{
				case UIElementBorderStyle.Solid:

					ControlPaint.DrawBorder( gr, rect, borderColor, ButtonBorderStyle.Solid );

					break;
            
				case UIElementBorderStyle.Dashed:

					ControlPaint.DrawBorder( gr, rect, borderColor, ButtonBorderStyle.Dashed );

					break;
            
				case UIElementBorderStyle.Dotted:
            
					ControlPaint.DrawBorder( gr, rect, borderColor, ButtonBorderStyle.Dotted );

					break;
            
				case UIElementBorderStyle.Raised:

					ControlPaint.DrawBorder( gr, rect, borderColor3DBase, ButtonBorderStyle.Outset );

					break;            
 				case UIElementBorderStyle.Inset:

					ControlPaint.DrawBorder( gr, rect, borderColor3DBase, ButtonBorderStyle.Inset );
					
					break;

				case UIElementBorderStyle.InsetSoft:
					{
						// JM 3/15/02 - Changed to use the ButtonBorderStyle.Solid and pass in colors explicitly, since the ControlPaint
						// DrawBorder3D method was drawing the top and left edges one pixel too long
						Color shadowColor = SystemColors.ControlDark;
						Color highlightColor = SystemColors.ControlLightLight;
						
						ButtonBorderStyle borderStyle = ButtonBorderStyle.Solid;
						
						// The system control colors are used only when the 3D base is
						// SystemColors.Control; any other base derives its own shadow and
						// highlight.
						if (borderColor3DBase != SystemColors.Control )
						{
							shadowColor = ControlPaint.Dark(borderColor3DBase );
							highlightColor =  ControlPaint.LightLight(borderColor3DBase );
						}
						ControlPaint.DrawBorder( gr, rect, shadowColor, 1, borderStyle, // left
							shadowColor, 1, borderStyle,  // top
							highlightColor, 1, borderStyle,  // right
							highlightColor, 1, borderStyle   // bottom
							);        
							
					}
					
					break;
				// Same as InsetSoft with the light and dark colors swapped, so the edge looks
				// raised instead of sunken.
				case UIElementBorderStyle.RaisedSoft:
					{
						// JM 3/15/02 - Changed to use the ButtonBorderStyle.Solid and pass in colors explicitly, since the ControlPaint
						// DrawBorder3D method was drawing the top and left edges one pixel too long
						
						Color shadowColor = SystemColors.ControlLightLight;
						Color highlightColor = SystemColors.ControlDark;
						
						ButtonBorderStyle borderStyle = ButtonBorderStyle.Solid;
						
						if (borderColor3DBase != SystemColors.Control )
						{
							shadowColor = ControlPaint.LightLight(borderColor3DBase );
							highlightColor =  ControlPaint.Dark(borderColor3DBase );
						}
						ControlPaint.DrawBorder( gr, rect, shadowColor, 1, borderStyle, // left
							shadowColor, 1, borderStyle,  // top
							highlightColor, 1, borderStyle,  // right
							highlightColor, 1, borderStyle   // bottom
							);        
							
					}
					break;
				// Two passes: the outer ring shadow then highlight, the inner ring one pixel
				// inside with the colors swapped, which gives the etched groove.
				case UIElementBorderStyle.Etched:
				{
					// shades of gray used to draw the border
					//
					for (int i = 0; i < 2; ++i)
					{
						Color shadowColor = SystemColors.ControlDark;
						Color highlightColor = SystemColors.ControlLightLight;

						ButtonBorderStyle borderStyle = ButtonBorderStyle.Solid;

						if (borderColor3DBase != SystemColors.Control )
						{
							shadowColor = ControlPaint.Dark(borderColor3DBase );
							highlightColor =  ControlPaint.LightLight(borderColor3DBase );
						}
						
						if (i == 1)
						{
							// inverse and continue
							//
							Color tmp = shadowColor;
							shadowColor = highlightColor;
							highlightColor = tmp;

							// inset 1 pixel for the next iteration.
							rect.Inflate( -1, -1);
						}

						ControlPaint.DrawBorder( gr, rect, shadowColor, 1, borderStyle, // left
							shadowColor, 1, borderStyle,  // top
							highlightColor, 1, borderStyle,  // right
							highlightColor, 1, borderStyle   // bottom
							);        
							
					}
					break;
				}
			}
		}

		#endregion DrawBorders

		#region ContextMenu
		/// <summary>
		/// Returns the UltraContextMenu that is owned by this context menu manager.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public UltraContextMenuManager.UltraContextMenu ContextMenu
		{
			get
			{
				// At design time no menu is created, so MenuItems stays null and nothing is
				// serialized.
				if (this.DesignMode == false && this.menu == null )
				{
					this.menu = new UltraContextMenuManager.UltraContextMenu();					
					// The owner is set so OnPopup can apply the manager's style to this menu.
					this.menu.Owner = this;
				}

				return this.menu;
			}
			set
			{
				// The value is stored without setting its Owner, so an assigned menu without an
				// owner opens with standard drawing.
				this.menu = value;
			}
		}
		#endregion ContextMenu


		#region UltraContextMenu Class

		/// <summary>
		/// ContextMenu class specific to the UltraContextMenuManager.  Do not use this class.
		/// </summary>
		[ToolboxItem(false)]			
		[DesignTimeVisible(false)]
		[Obsolete("This class is obsolete. Use the Infragistics.Win.IGContextMenu class instead")]
		[System.Drawing.ToolboxBitmap(typeof(UltraDockManager), "ToolboxBitmaps.CLR2.UltraContextMenu.bmp")]
		public class UltraContextMenu : ContextMenu
		{		
			#region Constructors
			/// <summary>
			/// Constructs an UltraContextMenu
			/// </summary>
			public UltraContextMenu() : base()
			{
			}

			/// <summary>
			/// Constructs an UltraContextMenu with the specified set of MenuItems for the context
			/// menu.
			/// </summary>
			/// <param name="menuItems">
			/// MenuItems added to the context menu initially.
			/// </param>
			public UltraContextMenu(MenuItem[] menuItems) : base(menuItems)
			{
			}
			#endregion Constructors

			#region Public Properties

			#region Owner
			private UltraContextMenuManager owner;

			/// <summary>
			/// Returns/sets the Owner of the UltraContextMenu instance.  The owner is assumed to the an UltraContextMenuManager object.
			/// </summary>
			[Browsable(false)]			
			public UltraContextMenuManager Owner
			{
                get { return this.owner; }

				set
				{
					if (value == this.owner)
						return;

					// An owner cannot be cleared once set; only another manager can replace it.
					if (value == null)
						throw new System.NotSupportedException(Shared.SR.GetString("LE_V2_Exception_36"));

					this.owner = value;
				}			
			}
			#endregion Owner
			#endregion Public Properties

			#region Protected Methods	
			/// <summary>
			/// Called when the context menu is popped up.
			/// </summary>
			/// <param name="e">Event Arguments.</param>
			protected override void OnPopup(EventArgs e)
			{
				// A menu with no owner takes none of the styling and opens as an ordinary context
				// menu.
				if (this.owner != null)
				{
					// Standard style uses system drawing, so owner draw is switched off on all
					// items, nested ones included.
					if (this.owner.Style == MenuStyle.StandardMenu)
					{
						// clear the ownerdrawn flag
						this.owner.ResetOwnerDrawState( false, base.MenuItems);
					}
					else
					{
						// install a hook to catch the message to the
						// window hander
						this.owner.InstallHook();

						// After an appearance, padding or style change the items are turned off
						// and back on as owner drawn so Windows asks for their sizes again;
						// otherwise the cached sizes are reused.
						if ( this.owner.dirtyMenus == true )
						{
							// JJD 2/13/02
							// Reset the flag
							this.owner.dirtyMenus = false;

							// Take the items out of the ownerdrawn state
							// and back in so the menu item sizes get
							// recalculated
							owner.ToggleOwnerDrawState();
						}
						else
						{						
							// set the ownerdrawn flag
							this.owner.ResetOwnerDrawState(true, base.MenuItems);
						}
					}
				}

				// Runs last so the owner-draw flags are already right when the Popup event
				// handlers and the menu see the items.
				base.OnPopup(e);
			}			
			#endregion Protected Methods			

		} // UltraContextMenu
		#endregion UltraContextMenu Class

        #region Licensing

        #region About (ToolboxItem support)
        /// <summary>
        /// Invokes the About dialog box.  For internal use only.
        /// </summary>
        [
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("LD_UltraContextMenuManager_P_About"),
		LocalizedCategory("LC_Design"),
		DesignOnly(true),
		ParenthesizePropertyName(true),
		Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor)),
		EditorBrowsable( EditorBrowsableState.Never )
		]
        public object About
        {
            get
            {
                // Always null; the property exists only so the designer's About editor can show
                // the About dialog.
                return null;
            }
        }
        #endregion About (ToolboxItem support)

        #region License
        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            // Never assigned here, so this returns null unless a license is stored by other means.
            get { return this.license; }
        }
        #endregion License
        #endregion Licensing

        #region Private Input Data		

		// Set when the menu item sizes need to be recalculated
		private bool dirtyMenus = false;

		private UltraContextMenuManager.UltraContextMenu menu;

		private Infragistics.Win.AppearanceHolder appearanceHolder;
		
		private Infragistics.Win.AppearancesCollection appearances;
		private Infragistics.Win.AppearanceHolder itemAppearanceHolder;

		private Infragistics.Win.AppearanceHolder checkedAppearanceHolder;
		private Infragistics.Win.AppearanceHolder selectedAppearanceHolder;
		private Infragistics.Win.AppearanceHolder defaultItemAppearanceHolder;
		private Infragistics.Win.AppearanceHolder backgroundAppearanceHolder;

		private UIElementBorderStyle borderStyle;
		
		private Size imageSize = UltraContextMenuManager.ImageSizeDefault;
        private MenuStyle menuStyle = MenuStyle.OfficeXP;
		private DefaultableBoolean highlightDisableItems;
		private bool	showShortcuts = UltraContextMenuManager.ShowShortcutsDefault;
		
		// Padding
		//
		private int paddingLeft = UltraContextMenuManager.PaddingDefault;
		private int paddingRight = UltraContextMenuManager.PaddingDefault;
		private int paddingTop = UltraContextMenuManager.PaddingDefault;
		private int paddingBottom = UltraContextMenuManager.PaddingDefault;

		// OfficeStyle specific
		private bool	pendingMenuLoopInit;	

		private NativeWindowMethods.HookProcCallback hookCallBack;
		private IntPtr			hookHandle = IntPtr.Zero;

		private Infragistics.Shared.UltraLicense license;

		// subobject prop change handler
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		#endregion Private Input Data
	}
}
