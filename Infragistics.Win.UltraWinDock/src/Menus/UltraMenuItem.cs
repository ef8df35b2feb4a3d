using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraWinDock.Menus
{
    /// <summary>
    ///  This class is obsolete, use the Infragistics.Win.IGMenuItem class instead.
    /// </summary>
	[ ToolboxItem(false) ]
	[ Obsolete("This class is obsolete. Use the Infragistics.Win.IGMenuItem class instead") ]
	public class UltraMenuItem : MenuItem
	{
		#region Member Variables
		
        /// <summary>
        /// Each holder is created lazily on first get or set and subscribes to
        /// SubObjectPropChangeHandler, so edits to its appearance reach OnSubObjectPropChange.
        /// </summary>
        private Infragistics.Win.AppearanceHolder appearanceHolder			   = null;
		private Infragistics.Win.AppearanceHolder checkedAppearanceHolder	   = null;
		private Infragistics.Win.AppearanceHolder selectedAppearanceHolder	   = null;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		
		#endregion

        #region Constructors
        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        public UltraMenuItem() : base()
		{
			// OwnerDraw must be true, or Windows Forms never raises OnMeasureItem and OnDrawItem
			// and none of the custom painting runs; every constructor sets it.
			this.OwnerDraw = true;
		}

        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        /// <param name="mergeType"></param>
        /// <param name="mergeOrder"></param>
        /// <param name="shortcut"></param>
        /// <param name="text"></param>
        /// <param name="onClick"></param>
        /// <param name="onPopup"></param>
        /// <param name="onSelect"></param>
        /// <param name="items"></param>
        public UltraMenuItem(MenuMerge mergeType,
            int mergeOrder,
            Shortcut shortcut,
            string text,
            EventHandler onClick,
            EventHandler onPopup, EventHandler onSelect, MenuItem[] items)
            : base(mergeType, mergeOrder, shortcut, text,
            onClick, onPopup, onSelect, items)
		{
			this.OwnerDraw			= true;
		}

        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        /// <param name="text"></param>
		public UltraMenuItem(string text) : base(text)
		{
			this.OwnerDraw = true;
		}

        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        /// <param name="text"></param>
        /// <param name="onClick"></param>
		public UltraMenuItem( string text, EventHandler onClick) : base(text, onClick)
		{
			this.OwnerDraw = true;
		}

        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        /// <param name="text"></param>
        /// <param name="onClick"></param>
        /// <param name="shortcut"></param>
		public UltraMenuItem(string text, EventHandler onClick, Shortcut shortcut) : base(text, onClick, shortcut)
		{
			this.OwnerDraw = true;
		}

        /// <summary>
        /// Creates an instance of an UltraMenuItem
        /// </summary>
        /// <param name="text"></param>
        /// <param name="items"></param>
		public UltraMenuItem(string text, MenuItem[] items) : base(text, items)
		{
			this.OwnerDraw = true;
		}
        #endregion

        #region Overridden Menu Methods & Properties
        /// <summary>
        /// Returns a deep copy of this menu, including any submenu items.
        /// </summary>
        /// <returns>Returns a copy of the UltraMenuItem object.</returns>
        public override MenuItem CloneMenu()
        {
            // The copy is created as an UltraMenuItem so that it is also owner-drawn.
            // CloneMenu(this) then copies the base MenuItem state and submenu items into it.
            UltraMenuItem item = new UltraMenuItem();
            item.CloneMenu(this);
            return item;
        }
        #endregion // Overridden Menu Methods & Properties
		
		#region Disposing
		/// <summary>
		/// Disposes of the contents of a component 
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion //Disposing

		#region OnMeasureItem
		/// <summary>
		/// Measures the menu item and sets its width and height.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);

			if (!this.DrawMenuItem)
				return;

			// Measurement and drawing both pass IsBottomItem, so the extra row each reserves for a
			// non-bottom item stays the same between the two.
			Size size = this.GetXPItemSize(e, this.IsBottomItem(e.Index));

			e.ItemHeight = size.Height;
			e.ItemWidth = size.Width;
		}
		#endregion //OnMeasureItem

		#region OnDrawItem
		/// <summary>
		/// Draws the menu item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);

			if (!this.DrawMenuItem)
				return;

			// The same bottom-item rule as in OnMeasureItem must be used here, or the painted
			// rectangle will not match the measured height.
			this.DrawXPItem(e, this.IsBottomItem(e.Index));
		}
		#endregion //OnDrawItem

		#region OverriddenProperties

		/// <summary>
		/// Obsolete.
		/// </summary>
		[Browsable(true)]
		[ListBindable(false)]
		[LocalizedDescription("LD_UltraMenuItem_P_System.Windows.Forms.Menu.MenuItemCollection")]
		[LocalizedCategory("LC_Collections")]
		[Editor("Infragistics.Win.UltraWinDock.Menus.Design.UltraMenuItemCollectionEditor, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public new System.Windows.Forms.Menu.MenuItemCollection MenuItems
        {
            get { return base.MenuItems; }
        }
		#endregion

		#region Non-Browsable Properties

		#region Style
		/// <summary>
		/// Returns the menu style applied to the menu.
		/// </summary>
		protected MenuStyle Style
		{
			get
			{
                // The owning manager exists only while the item sits in an
                // UltraContextMenuManager.UltraContextMenu. Without one, the style falls back to
                // OfficeXP.
                UltraContextMenuManager ultraMenu = this.GetUltraContextMenu();

                if ( ultraMenu != null )
                    return ultraMenu.Style;
                
                return MenuStyle.OfficeXP;
           
			}
		}
		#endregion
		#region Region SeparatorSize Public Implementation
		//Region SeparatorSize public implementation
		/// <summary>
		/// SeparatorSize Method.  Returns width of separator based on style.
		/// </summary>
		protected virtual Size SeparatorSize
		{
			get
			{

				// Only the height changes between styles: 3, 10 or 8 pixels. The width of 2 is a
				// minimal value, since the menu takes its width from the widest item.
				switch (Style)
				{
					case MenuStyle.OfficeXP:
						return new Size(2,3);
					case MenuStyle.Office2000:
						return new Size(2,10); 
					case MenuStyle.StandardMenu:
					default:
						return new Size(2,8);
				} //end switch (Style)

				
			} //end get
		} //end SeparatorSize
		#endregion
		#endregion

		#region AppearanceProperties
		#region Appearance
		/// <summary>
		/// Returns or sets an AppearanceBase object used to determine the formatting characteristics of the menu item.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraMenuItem_P_Appearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public Infragistics.Win.AppearanceBase Appearance
		{
			get
			{

                if (null == this.appearanceHolder)
                {
                    this.appearanceHolder = new Infragistics.Win.AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Collection is set again on every access because the owning manager, and with it
                // its Appearances collection, can change or be null while the item is outside an
                // UltraContextMenu.
                this.appearanceHolder.Collection = this.Appearances;

                return this.appearanceHolder.Appearance;
				
			}

			set
			{

                // Assignment is skipped only when the holder already holds this same appearance. A
                // first assignment, or one to a holder without an appearance, always goes through.
                if (null == this.appearanceHolder ||
                    !this.appearanceHolder.HasAppearance ||
                    value != this.appearanceHolder.Appearance)
                {
                    if (null == this.appearanceHolder)
                    {
                        this.appearanceHolder = new Infragistics.Win.AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.appearanceHolder.Collection = this.Appearances;

                    this.appearanceHolder.Appearance = value;
                }
			}
		}
		/// <summary>
		/// A read only property that returns  true or false to indicate whether an 
		/// appearance object has been allocated. If no Appearance object has yet been 
		/// allocated, this property will return false.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get
			{
                return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
                
			}
		}
		/// <summary>
		/// Returns a value indicating if any property been set.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance( )
		{
				// Testing HasAppearance first keeps this from creating a holder, which reading the
				// Appearance getter would do.
				return this.HasAppearance  && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance to default properties if it has been allocated.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance()
		{
            // Nothing is reset when no appearance was ever allocated, so calling this does not
            // create a holder.
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
            }
		}
		#endregion Appearance

		#region Checked Appearance
		/// <summary>
		/// Returns or sets an AppearanceBase object used to determine the formatting characteristics of the Menus when the menu item is checked.
		/// </summary>
		/// <remarks>
		/// <P>Checked menu items are checked by setting the State.Checked property</P>
		/// <P>Appearance of CheckedAppearance is merged in ahead of Appearance.</P>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraMenuItem_P_CheckedAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public Infragistics.Win.AppearanceBase CheckedAppearance
		{
			get
			{
				if ( null == this.checkedAppearanceHolder )
				{
					this.checkedAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				this.checkedAppearanceHolder.Collection = this.Appearances;

				return this.checkedAppearanceHolder.Appearance;
				
			}

			set
			{

                if (null == this.checkedAppearanceHolder ||
                    !this.checkedAppearanceHolder.HasAppearance ||
                    value != this.checkedAppearanceHolder.Appearance)
                {

                    if ( null == this.checkedAppearanceHolder )
					{
						this.checkedAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.checkedAppearanceHolder.Collection = this.Appearances;

					this.checkedAppearanceHolder.Appearance = value;
				}
			}
		}
		
		/// <summary>
		/// A read only property that returns  true or false to indicate whether a checked 
		/// appearance object has been allocated. If no CheckedAppearance object has yet been 
		/// allocated, this property will return false.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasCheckedAppearance
		{
			get
			{
				return null != this.checkedAppearanceHolder && this.checkedAppearanceHolder.HasAppearance;
			}
		}
		/// <summary>
		/// Returns a value indicating if any property been set.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeCheckedAppearance( )
		{
			return this.HasCheckedAppearance  && this.checkedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the checkedAppearance to default properties if it has been allocated.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCheckedAppearance()
		{
            if (this.HasCheckedAppearance)
            {
                this.checkedAppearanceHolder.Reset();
            }

		}
		#endregion CheckedAppearance

		#region Selected Appearance
		/// <summary>
		/// Returns or sets an AppearanceBase object used to determine the formatting characteristics of the Menus when the menu is selected.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraMenuItem_P_SelectedAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public Infragistics.Win.AppearanceBase SelectedAppearance
		{
			get
			{
				if ( null == this.selectedAppearanceHolder )
				{
					this.selectedAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				this.selectedAppearanceHolder.Collection = this.Appearances;

				return this.selectedAppearanceHolder.Appearance;
				
			}

			set
			{
                if (null == this.selectedAppearanceHolder ||
                    !this.selectedAppearanceHolder.HasAppearance ||
                    value != this.selectedAppearanceHolder.Appearance)
                {

                    if ( null == this.selectedAppearanceHolder )
					{
						this.selectedAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.selectedAppearanceHolder.Collection = this.Appearances;

					this.selectedAppearanceHolder.Appearance = value;
				}
			}
		}
		
		/// <summary>
		/// A read only property that returns  true or false to indicate whether a selected 
		/// appearance object has been allocated. If no SelectedAppearance object has yet been 
		/// allocated, this property will return false.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasSelectedAppearance
		{
			get
			{
				return null != this.selectedAppearanceHolder && this.selectedAppearanceHolder.HasAppearance;
			}
		}
		/// <summary>
		/// Returns a value indicating if any property been set.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeSelectedAppearance( )
		{
			return this.HasSelectedAppearance  && this.selectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the selectedAppearance to default properties if it has been allocated.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedAppearance()
		{
            if (this.HasSelectedAppearance)
            {
                this.selectedAppearanceHolder.Reset();
            }
		}
		#endregion SelectedAppearance

		#region ResolveAppearance method
		/// <summary>
		/// Merges menu item appearance with other appearance settings.
		/// </summary>
		/// <param name="isSelected">Specifies whether the menu appearance is selected</param>
		/// <param name="appearance">Object whose resolved value is being determined </param>
		/// <param name="requestedProps">Props whose value are being resolved</param>
		public void ResolveAppearance( bool isSelected,
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			// Null when the item is not hosted by an UltraContextMenuManager. Every manager-level
			// merge below is then skipped, and only item settings and the built-in defaults apply.
			UltraContextMenuManager ultraMenu = this.GetUltraContextMenu( );

			// MergeData fills only the properties still set in requestedProps, so whatever merges
			// first wins. The priority order is: item selected, menu selected, highlight defaults,
			// default-item settings, checked settings, item Appearance, menu ItemAppearance, menu
			// Appearance, and then the fixed fallbacks at the end.
			if ( isSelected )
			{
				if ( this.HasSelectedAppearance )
					this.SelectedAppearance.MergeData( ref appearance, ref requestedProps );

				if (ultraMenu != null )
				{
					if ( ultraMenu.HasSelectedAppearance )
						ultraMenu.SelectedAppearance.MergeData( ref appearance, ref requestedProps );
				}
                

				// These highlight colors are filled in before the item's plain Appearance is
				// merged. While an item is selected, its Appearance therefore cannot override
				// BackColor or ForeColor; only a SelectedAppearance can.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					( requestedProps & AppearancePropFlags.BackColor) != 0 )
				{
					appearance.BackColor = SystemColors.Highlight;
					// Clearing the flag marks BackColor as resolved, so later merges leave it
					// alone.
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
					( requestedProps & AppearancePropFlags.ForeColor) != 0 )
				{
					appearance.ForeColor = SystemColors.HighlightText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			if ( this.DefaultItem )
			{
				if (ultraMenu != null )
				{
					if ( ultraMenu.HasDefaultItemAppearance )
						ultraMenu.DefaultItemAppearance.MergeData( ref appearance, ref requestedProps );
				}

				// A default item is bold unless a higher-priority appearance has already decided
				// the Bold setting.
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.FontData_Bold ) &&
					( requestedProps & AppearancePropFlags.FontData_Bold) != 0 )
				{
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontData_Bold;
				}

			}

			if ( this.Checked )
			{
				if ( this.HasCheckedAppearance )
					this.CheckedAppearance.MergeData( ref appearance, ref requestedProps );

				if (ultraMenu != null )
				{
					if ( ultraMenu.HasCheckedAppearance )
						ultraMenu.CheckedAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			if (ultraMenu != null)
			{
                

				if ( ultraMenu.HasItemAppearance )
					ultraMenu.ItemAppearance.MergeData( ref appearance, ref requestedProps );

                if (ultraMenu.HasAppearance)
                    ultraMenu.Appearance.MergeData(ref appearance, ref requestedProps);
			}

			// The fallbacks below run last and fill only properties that no appearance has set:
			// left/middle text and image alignment, MenuText fore color and GrayText for disabled
			// text.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
				( requestedProps & AppearancePropFlags.TextHAlign) != 0 )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
				( requestedProps & AppearancePropFlags.TextVAlign) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) &&
				( requestedProps & AppearancePropFlags.ImageHAlign) != 0 )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) &&
				( requestedProps & AppearancePropFlags.ImageVAlign) != 0 )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
				( requestedProps & AppearancePropFlags.ForeColor) != 0 )
			{
				appearance.ForeColor = SystemColors.MenuText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) &&
				( requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 )
			{
				appearance.ForeColorDisabled = SystemColors.GrayText; 
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
		}
		#endregion ResolveAppearance method
		#endregion AppearanceProperties

        #region Protected/Internal Properties
        /// <summary>
        /// Returns the appearances collection of the owning context menu manager, or null.
        /// </summary>
        protected Infragistics.Win.AppearancesCollection Appearances
        {
            get
            {
                UltraContextMenuManager ultraMenu = this.GetUltraContextMenu();

                if (ultraMenu != null)
                    return ultraMenu.Appearances;

                return null;
            }
        }

        /// <summary>
        /// For internal use only
        /// </summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // A single delegate instance is cached and reused by all three holders, so the
                // same instance can be removed from each of them later.
                if (this.subObjectPropChangeHandler == null)
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);

                return this.subObjectPropChangeHandler;
            }
        }
        #endregion Protected/Internal Properties

        #region Private/Internal properties
        /// <summary>
        /// returns true if menu is a separator
        /// </summary>
        /// <returns></returns>
        protected bool IsSeparator
        {
            get 
            {
                // A separator is recognized only by its text being exactly "-", the usual
                // convention for Windows Forms menus.
                return (this.Text == "-");
            }
        }

        /// <summary>
        /// Returns true if the menu containing the item is displayed right to left
        /// </summary>
        /// <returns></returns>
        protected bool IsRightToLeft
        {
            get
            {
                //check to see if the parent is a context menu with RightToLeft yes
                ContextMenu contextMenu = this.GetContextMenu();
                // A context menu parent decides on its own; a main menu is consulted only when the
                // item is not in a context menu.
                if (contextMenu != null)
                {
                    if (contextMenu.RightToLeft == RightToLeft.Yes)
                            return true;
                    return false;
                }
                else
                {
                    //check to see if the parent is a main menu with RightToLeft yes
                    MainMenu mainMenu = this.GetMainMenu();
                    if (mainMenu != null && mainMenu.RightToLeft == RightToLeft.Yes)
                        return true;
                    return false;
                }
            }

        }

        /// <summary>
        /// Returns true if menu is to be drawn. Used by derived classes
        /// </summary>
        /// <returns></returns>
        protected virtual bool DrawMenuItem
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if menu requires arrow for cascading submenus
        /// </summary>
        /// <returns>True if the menu item has submenu items</returns>
        protected bool RequiresArrowArea
        {
            get
            {
                // Only the presence of submenu items counts here, visible or not, so a submenu
                // whose items are all hidden still reserves the arrow area.
                return (this.MenuItems.Count > 0);
                
            }
        }

        /// <summary>
        /// Determines width of area to draw the cascade arrow
        /// </summary>
        /// <returns></returns>
        protected int ArrowAreaWidth
        {
            get
            {
                if (this.RequiresArrowArea)
                    return 16;
                else
                    return 0;
            }
        }

        /// <summary>
        /// returns the space between the icon and the start of the text
        /// </summary>
        /// <returns></returns>
        protected virtual int PreTextSpace
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Returns the string representation of the menu item shortcut value
        /// </summary>
        /// <returns></returns>
        protected virtual string ShortcutString
        {
            get
            {
                return Infragistics.Win.Utilities.GetLocalizedShortcutString(this.Shortcut);
            }
        }

        /// <summary>
        /// Returns true if shortcut text is to be displayed
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShowShortcutResolved 
        {
            get
            {
                // If the UltraMenu is set to not display shortcuts, simply
                // return false.
                UltraContextMenuManager ultraMenu = GetUltraContextMenu();
                // A manager with ShowShortcuts off hides shortcuts for all its items, whatever
                // each item's ShowShortcut says.
                if (ultraMenu != null && !ultraMenu.ShowShortcuts)
                    return false;

				return this.ShowShortcut && (this.Shortcut != Shortcut.None);
			}
		}
        #endregion Private/Internal properties

        #region Protected/Internal methods
        /// <summary>
        /// Returns the menu item as an UltraContextMenu, if possible
        /// </summary>
        /// <returns></returns>
        protected UltraContextMenuManager GetUltraContextMenu()
        {
            // The cast fails and yields null for plain ContextMenus and MainMenus, so callers must
            // handle the case with no manager.
            UltraContextMenuManager.UltraContextMenu contextMenu = this.GetContextMenu() as UltraContextMenuManager.UltraContextMenu;

            if (contextMenu == null)
                return null;

            return contextMenu.Owner;
        }

        /// <summary>
        /// Determines whether or not the menu item is the last one visible
        /// </summary>
        /// <param name="index"></param>
        /// <returns>True if last visible menu item</returns>
        protected bool IsBottomItem(int index)
        {
            if (this.Parent == null)
                return false;

            //if this is last item in menu
            if ( this.Parent.MenuItems.Count - 1 <= index )
                return true;

            //if this is second to last in menu with a separator as the last item
            MenuItem nextItem = this.Parent.MenuItems[index + 1];
            // An item that comes just before a separator or a column break is treated like a
            // bottom item, so it gets no extra one-pixel gap row below it.
            if ( nextItem.Text == "-" )
                return true;
            
            //if there is a break above this guy
            if (nextItem.BarBreak || nextItem.Break)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the StringFormat for this menu item depending selected and disabled state of the menu
        /// </summary>
        /// <param name="selected"></param>
        /// <returns></returns>
        protected StringFormat GetStringFormat(bool selected)
        {
            bool isRightToLeft = this.IsRightToLeft;

            // NoWrap keeps the item on a single line, which the single-line height measured in
            // GetXPItemSize depends on.
            StringFormat stringFormat = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);

            if (isRightToLeft)
                stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            // HotkeyPrefix.Show turns "&File" into "File" with the F underlined. Measurement uses
            // the same format, so the '&' is not counted in the width.
            stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps =
                AppearancePropFlags.TextTrimming |
                AppearancePropFlags.TextVAlign |
                AppearancePropFlags.TextHAlign;

            this.ResolveAppearance(selected, ref appearance, ref requestedProps);

            // If the trimming is None or unset, the StringFormat default is kept.
            switch (appearance.TextTrimming)
            {
                case TextTrimming.Character:
                    stringFormat.Trimming = StringTrimming.Character;
                    break;
                case TextTrimming.EllipsisCharacter:
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    break;
                case TextTrimming.EllipsisPath:
                    stringFormat.Trimming = StringTrimming.EllipsisPath;
                    break;
                case TextTrimming.EllipsisWord:
                    stringFormat.Trimming = StringTrimming.EllipsisWord;
                    break;
                case TextTrimming.Word:
                    stringFormat.Trimming = StringTrimming.Word;
                    break;
            }

            switch(appearance.TextHAlign)
            {
                case HAlign.Left:
                    // Under right-to-left, Left and Right swap between Near and Far, so "Left"
                    // still means the leading edge of the reading direction.
                    if(isRightToLeft)
                    stringFormat.Alignment = StringAlignment.Far;
                    else
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case HAlign.Center:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case HAlign.Right:
                    if(isRightToLeft)
                        stringFormat.Alignment = StringAlignment.Near;
                    else
                        stringFormat.Alignment = StringAlignment.Far;
                    break;
            }

            switch(appearance.TextVAlign)
            {
                case VAlign.Top:
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case VAlign.Bottom:
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                case VAlign.Middle:
                default:
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
            }

            return stringFormat;
        }

        /// <summary>
        /// Returns image size based on theme
        /// </summary>
        /// <returns></returns>
        protected Size GetImageSize()
        {
            UltraContextMenuManager ultraMenu = this.GetUltraContextMenu();

            if ( ultraMenu != null )
                return ultraMenu.ImageSize;

            return UltraContextMenuManager.ImageSizeDefault;
        }

        /// <summary>
        /// Processes PropertyChanged notifications from our sub objects, such as OnSubObjectPropChanged
        /// </summary>
        /// <param name="propChangeInfo"></param>
        protected virtual void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
        {
            // UWD26
            // Call helper method on the propChangeInfo 
            // that returns the first PropChangeInfo that has a
            // null source
            PropChangeInfo rootTriggerInfo = propChangeInfo.FindTrigger(null);

            // Only fore color changes and font changes dirty the item size. Other appearance
            // properties such as back color return here without a relayout.
            if (rootTriggerInfo.PropId is AppearancePropIds)
            {
                AppearancePropIds id = (AppearancePropIds)rootTriggerInfo.PropId;

                switch (id)
                {
                    case AppearancePropIds.ForeColor:
                    case AppearancePropIds.ForeColorDisabled:
                        
                        DirtyMenuItemSize();
                        
                        return;
                }
                return;
            }

            if (rootTriggerInfo.PropId is FontDataPropIds)
            {
                DirtyMenuItemSize();
            }
        }

        /// <summary>
        /// Causes refresh
        /// </summary>
        protected virtual void NotifyPropChange()
        {
            DirtyMenuItemSize();
        }

        /// <summary>
        /// Dirties the menu item size and causes a relayout and a refresh
        /// </summary>
        protected virtual void DirtyMenuItemSize()
        {
            UltraContextMenuManager ultraMenu = this.GetUltraContextMenu();
            // With no owning manager there is nothing to relayout, and the change has no effect
            // until the next measure.
            if (ultraMenu != null)
                ultraMenu.DirtyMenuItemSize();

        }
        #endregion Protected/Internal methods

        #region Private methods
        private static bool HasVisibleChildren( Menu menu )
        {
            foreach ( MenuItem item in menu.MenuItems )
            {
                if ( item.Visible )
                    return true;
            }
            return false;
        }

        #region CreatePen
        /// <summary>
        /// Creates a pen, or modifies an existing one with the specified color.
        /// </summary>
        /// <param name="oldPen">Valid pen, or null</param>
        /// <param name="color">Color of pen</param>
        /// <param name="width">Width of pen to build</param>
        /// <returns>Returns the new pen based on the parameters</returns>
        private Pen CreatePen(Pen oldPen, Color color, float width)
        {
            // An existing pen is reused and recolored, so DrawXPItem disposes only one pen no
            // matter how many times this is called.
            if (oldPen == null)
                return Infragistics.Win.Utilities.CreatePen(color, width);

            oldPen.Color = Infragistics.Win.Utilities.GetNonSystemColor(color);
            oldPen.Width = width;

            return oldPen;
        }
        #endregion //CreatePen

        #region FillRect
        private static void FillRect(Graphics g, Rectangle rect, Color color)
        {
            // The brush is disposed right after the fill, so callers never own it.
            Brush brush = Infragistics.Win.Utilities.CreateSolidBrush(color);
            g.FillRectangle(brush, rect);
            brush.Dispose();
        }
        #endregion // FillRect

        /// <summary>
        /// Draws bitmap in greyscale by drawing it transparently.
        /// </summary>
        /// <param name="g">Graphics object to draw in</param>
        /// <param name="img">Image to draw</param>
        /// <param name="destination">Point to draw bitmap</param>
        /// <param name="imgSize">Size of the new resulting image</param>
        void DrawDisabledImage(Graphics g, Image img, Point destination, Size imgSize)
        {
            if (img == null || g == null)
                return;

            Image drawImg = img;
            Image newImage = null;
            Graphics newGr = null;

            try
            {
                // When the image size differs from the target size, it is first scaled onto a
                // temporary bitmap, because ControlPaint.DrawImageDisabled draws at the image's
                // own size. The copy is disposed in the finally block.
                if (drawImg.Size != imgSize)
                {
                    newImage = new Bitmap(imgSize.Width, imgSize.Height, g);
                    newGr = Graphics.FromImage(newImage);
                    newGr.DrawImage(drawImg, 0, 0, imgSize.Width, imgSize.Height);

                    drawImg = newImage;
                }

                // ControlPaint.DrawImageDisabled draws the image grayed out at the given point.
                ControlPaint.DrawImageDisabled(g, drawImg, destination.X, destination.Y, Color.Transparent);
            }
            finally
            {
                if (newImage != null)
                    newImage.Dispose();

                if (newGr != null)
                    newGr.Dispose();
            }
        }

        #region GetImageAreaSize
        /// <summary>
        /// Returns size of image area
        /// </summary>
        /// <returns></returns>
        protected virtual Size GetImageAreaSize()
        {
            Size image = GetImageSize();


            // Example with a 16x16 image: OfficeXP gives 16+2+2+3 = 23 wide and 16+2+2 = 20 high,
            // while Office2000 gives 19x19. Other styles keep the bare image size.
            switch (this.Style)
            {
                case MenuStyle.Office2000:
                    {
                        image += new Size(2, 2); //account for border
                        image += new Size(1, 1); //account for area behind image
                        break;
                    }
                // 8/28/02 UWD27343
                // Account for border around the icon
                case MenuStyle.OfficeXP:
                    {
                        image += new Size(2, 2); //account for border
                        image += new Size(2, 2); //account for area behind image
                        // Add 3 more to pad the width
                        image.Width += 3;
                        break;
                    }
            }

            return image;
        }
        #endregion // GetImageAreaSize

        #region DrawMenuGlyph
        /// <summary>
        /// Draws menu glyph on enabled object based on background
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="glyph"></param>
        /// <param name="foreColor"></param>
        protected void DrawMenuGlyph(Graphics g, Rectangle rect, MenuGlyph glyph, Color foreColor)
        {
            // UWD27343
            // The glyph is drawn using a scratch graphics object sized 
            // to just fit the glyph, and that is used as the image to 
            // be remapped.

            // Initialize the bitmaps and graphics destinations
            Bitmap glyphBitmap  = null;
            Graphics glyphGraphics = null;

            Graphics newGraphics = null;
            Bitmap newBitmap = null;
            ImageAttributes imageAttributes = null;

            try
            {
                // ControlPaint.DrawMenuGlyph draws black on white. The glyph is drawn into a
                // scratch bitmap first, so those two colors can be remapped afterwards.
                glyphBitmap = new Bitmap(rect.Width, rect.Height, g);
                glyphGraphics = Graphics.FromImage(glyphBitmap);
                Rectangle glyphBounds = new Rectangle(0, 0, rect.Width, rect.Height);
                ControlPaint.DrawMenuGlyph(glyphGraphics, glyphBounds, glyph);

                // Create the new image
                newBitmap = new Bitmap(rect.Width, rect.Height, g);
                newGraphics = Graphics.FromImage(newBitmap);

                //Create image attributes that map the old color to a new color
                imageAttributes = new ImageAttributes();
                ColorMap newColor = new ColorMap();
                newColor.OldColor = System.Drawing.Color.Black;
                newColor.NewColor = foreColor;

                ColorMap transparentColor = new ColorMap();
                transparentColor.OldColor = System.Drawing.Color.White;
                transparentColor.NewColor = Color.Transparent;

                // Black becomes the resolved fore color and white becomes transparent, so the
                // glyph takes the text color and lets the highlight behind it show through.
                imageAttributes.SetRemapTable(new ColorMap[] { newColor, transparentColor });

                // Draw the glyph bitmap using the new image attributes
                newGraphics.DrawImage(
                    glyphBitmap,
                    glyphBounds,
                    0, 0,
                    rect.Width, rect.Height,
                    GraphicsUnit.Pixel,
                    imageAttributes);

                // Render the glyph and pad the x-coordinate of the destination rectangle
                Rectangle renderRect = rect;
                // The one-pixel X shift keeps the glyph aligned with the image positions used in
                // DrawXPItem. DrawImageUnscaled uses only the rectangle's location.
                renderRect.X += 1;
                g.DrawImageUnscaled(newBitmap, renderRect);
            }
            finally
            {
                // Tear down the temporary bitmaps and their graphics
                if (newBitmap != null)
                    newBitmap.Dispose();

                if (newGraphics != null)
                    newGraphics.Dispose();

                if (imageAttributes != null)
                    imageAttributes.Dispose();

                if (glyphBitmap != null)
                    glyphBitmap.Dispose();

                if (glyphGraphics != null)
                    glyphGraphics.Dispose();
            }
        }
        #endregion DrawMenuGlyph

        #region DrawXPItem
        /// <summary>
        /// Method for drawing an XP style menu item.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isBottomItem">Specifies whether or not the menu item is the bottom item to be displayed</param>
        protected void DrawXPItem(DrawItemEventArgs e, bool isBottomItem)
        {
            Rectangle bounds = e.Bounds;

            bool isSeparator = IsSeparator;

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            // 8/9/02 UWD27461
            // If the HighlightDisableItems is resolved to False, set selected to
            // false always. This will prevent the disabled item from lighting
            // up on mouse over.
            // 
            // Check the Enabled property here - there does not appear to be a way
            // to resolve the appearance outside of the DrawItem event since this
            // event simple sets the DesignChecked property of the UltraMenuItem
            UltraContextMenuManager ultraMenu = this.GetUltraContextMenu();
            // A disabled item is drawn as unselected when the manager resolves
            // HighlightDisableItems to False, so hovering over it shows no highlight.
            if (!this.Enabled && ultraMenu != null && ultraMenu.HighlightDisableItemsResolved == DefaultableBoolean.False)
                selected = false;

            // -----------------------------------------------------------------

            // 8/28/02 UWD27343
            // Draw the background of the whole menu item. The original code
            // only drew the background of what was selected.
            FillRect(e.Graphics, bounds, SystemColors.Window);
            // Shrinking by 1 leaves room for DrawRectangle's right and bottom edge. The extra row
            // taken off non-bottom items leaves exactly one pixel between the highlight rectangles
            // of neighboring items, matching the row GetXPItemSize added.
            bounds.Size -= new Size(1, 1);
            if (!isBottomItem)
                bounds.Height -= 1;

            // 8/9/02 UWD26781
            // Ensure that the space between highlight rectangles is exactly one pixel
            Size imageAreaSize = GetImageSize();

            // Always use strecth to fit the entire bounds.
            Size imageAreaSizeUS = GetImageAreaSize();
            // The icon strip uses the full unshrunk height, so the strips of neighboring items
            // join into one continuous column.
            imageAreaSizeUS.Height = e.Bounds.Height;

            Pen pen = null;
            FillRect( e.Graphics, new Rectangle( bounds.Location, imageAreaSizeUS ), XPItemColor.MenuIconArea );

            bounds.Width -= 2;
            bounds.X += 1;

            if ( !isSeparator )
            {
                if ( selected )
                {
                    FillRect( e.Graphics, bounds, XPItemColor.HighlightMouseOver );
                    pen = CreatePen(pen, XPItemColor.HighlightBorder, 1);
                    e.Graphics.DrawRectangle( pen, bounds );
                }
            }

            AppearanceData appearance;
            AppearancePropFlags requestedProps;

            if (isSeparator)
            {    
                // The separator line starts 8 pixels past the icon strip. Example: with a 23-pixel
                // strip, the line starts 31 pixels in from the left.
                int textSpace = 8 + imageAreaSizeUS.Width;
                bounds.X += textSpace;
                bounds.Width -= textSpace;
                bounds.Y += 1;
                Point start = bounds.Location;
                Point end = start;
                end.X += bounds.Width;

                pen = CreatePen(pen, XPItemColor.ToolSeparator, 1);
                e.Graphics.DrawLine(pen, start, end);
            }
            else
            {
                appearance = new AppearanceData();
                requestedProps = AppearancePropFlags.AllRenderFlags;
                // Appearance is resolved as unselected, so the image, glyph color and font stay
                // the same whether or not the item is highlighted.
                this.ResolveAppearance(false, ref appearance, ref requestedProps);
                if ( this.Checked )
                {
					// The checked frame is 3 pixels larger than the image, so it encloses an image
					// drawn at offset +2 with a margin.
					Rectangle rect = new Rectangle(bounds.X + 1, 
						bounds.Y + 1,
						imageAreaSize.Width + 3, 
						imageAreaSize.Height + 3);

                    if ( selected )
                        FillRect( e.Graphics, rect, XPItemColor.HighlightMouseDown );

                    pen = CreatePen(pen, XPItemColor.HighlightBorder, 1);
					e.Graphics.DrawRectangle( pen, rect );
                }

                // From here on the offsets are measured from the item's inner bounds.
                bounds.Inflate( -1, -1 );

                Image image = appearance.Image as Image;
                if ( null != image )
                {
                    Image tmpImage = image;
                    Image tmpImageTransparent = null;

                    try
                    {
                        if (tmpImage is Bitmap)
                        {
                            // MakeTransparent works on a clone, so the caller's image is never
                            // changed. The clone is disposed in the finally block; the original
                            // never is.
                            tmpImage = tmpImageTransparent = tmpImage.Clone() as Image;
                            ((Bitmap)tmpImageTransparent).MakeTransparent();
                        }


                        //8/9/02 UWD26781
                        if (selected)
                        {
                            // On hover the grayed copy is drawn at +3 and the normal image at +1,
                            // which gives the image a raised look with a drop shadow.
                            DrawDisabledImage(e.Graphics, tmpImage,
                                new Point(bounds.X + 3, bounds.Y + 3),
                                imageAreaSize);
                            e.Graphics.DrawImage(tmpImage, bounds.X + 1, bounds.Y + 1, imageAreaSize.Width, imageAreaSize.Height);
                        }
                        else
                        {
                            if (this.Enabled == true)
                            {
                                e.Graphics.DrawImage(tmpImage, bounds.X + 2, bounds.Y + 2, imageAreaSize.Width, imageAreaSize.Height);
                            }
                            else //disabled
                            {
                                DrawDisabledImage(e.Graphics, tmpImage,
                                    new Point(bounds.X + 2, bounds.Y + 2),
                                    imageAreaSize);
                            }
                        }
                    }
                    finally
                    {
                        if (tmpImageTransparent != null)
                            tmpImageTransparent.Dispose();
                    }
                }
                else if ( this.Checked )
                {
                    // When the item has no image, a checked item shows a bullet if RadioCheck is
                    // set and a check mark otherwise. An image, when present, takes the place of
                    // the glyph.
                    MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
                    this.DrawMenuGlyph( e.Graphics, new Rectangle( bounds.X + 2, 
											bounds.Y + 2, 
											imageAreaSize.Width, 
											imageAreaSize.Height ),  
											menuGlyph,
											appearance.GetForeColor(this.Enabled) );
                }

                StringFormat stringFormat = this.GetStringFormat(selected);

                Font font = SystemInformation.MenuFont;
                Font newFont = appearance.CreateFont( font );
                if ( null != newFont )
                    font = newFont;

                // The text starts after the icon strip and stops before the arrow area, so neither
                // the text nor the shortcut runs into the submenu arrow.
                bounds.Width -= imageAreaSizeUS.Width;
                bounds.X += imageAreaSizeUS.Width;

                bounds.Width -= ArrowAreaWidth;
                Color color = appearance.GetForeColor(this.Enabled);
                
                Brush brush = Infragistics.Win.Utilities.CreateSolidBrush(color);

                // The shortcut string is now drawn separately to immitate the way the standard shell menu behaves
                bool showShortcut = this.ShowShortcutResolved;

                // This replaces the alignment from GetStringFormat. The text is drawn against the
                // leading edge and the shortcut against the trailing edge, both in the same
                // bounds.
                if (showShortcut && this.IsRightToLeft)
                    stringFormat.Alignment = StringAlignment.Far;
                else
                    stringFormat.Alignment = StringAlignment.Near;

				// The text and shortcut share one rectangle and differ only in alignment. The
				// width GetXPItemSize reserved, including its 3-pixel gap, is what keeps them from
				// overlapping.
				DrawUtility.DrawString( e.Graphics, this.Text, font, brush, bounds, stringFormat );	

                if (showShortcut)
                {
					string shortcutText = this.ShortcutString;

                    if (this.IsRightToLeft)
                        stringFormat.Alignment = StringAlignment.Near;
                    else
                        stringFormat.Alignment = StringAlignment.Far;

					DrawUtility.DrawString( e.Graphics, shortcutText, font, brush, bounds, stringFormat );	
                }

                if (newFont != null)
                    newFont.Dispose();

				
				brush.Dispose();
				stringFormat.Dispose();
			}

			if (pen != null)
                pen.Dispose();
        }
        #endregion DrawXPItem

        #region GetXPItemSize
        /// <summary>
        /// Method for getting the XP size of the menu item.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isBottomItem">Specifies whether or not the menu is the last item to be drawn</param>
        /// <returns></returns>
        protected Size GetXPItemSize(MeasureItemEventArgs e, bool isBottomItem)
        {
            // A separator skips text measuring completely, and its height comes only from
            // SeparatorSize.
            if (this.IsSeparator)
            {
                return this.SeparatorSize;
            }

            Size imageAreaSize = GetImageAreaSize();

            // get menu appearances

            Font font = SystemInformation.MenuFont;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontData | AppearancePropFlags.Image;
            this.ResolveAppearance(false, ref appearance, ref requestedProps);
            Font newFont = appearance.CreateFont(font);
            if (null != newFont)
                font = newFont;

            StringFormat stringFormat = this.GetStringFormat(false);
            
            // Use the standard DrawString method so things like HTML get parsed correctly
            Size textBounds = Size.Ceiling(DrawUtility.MeasureString(e.Graphics, this.Text, font, new PointF(0, 0), stringFormat));

            if (this.ShowShortcutResolved)
            {
                string shortcutString = this.ShortcutString;
                Size shortcutBounds = Size.Ceiling(DrawUtility.MeasureString(e.Graphics, shortcutString, font, new PointF(0, 0), stringFormat));

                // All the Width/Height fields of rects returned by Graphics.MeasureString are short by 3.5 pixels on win95 !
                textBounds.Width += shortcutBounds.Width + 3;
                textBounds.Height = Math.Max(textBounds.Height, shortcutBounds.Height);
            }

            // Worked example: image area 23, PreTextSpace 8, text 60 wide and no submenu gives
            // 23+8+60+0 = 91. After the padding below that becomes 95 wide, and a 20-high image
            // area gives 22 high, or 23 for a non-bottom item.
            int width = imageAreaSize.Width
                + PreTextSpace
                + textBounds.Width
                + ArrowAreaWidth;

            int height = Math.Max(imageAreaSize.Height, textBounds.Height);

            Size size = new Size(width, height);

            // Two pixels are added each way for the highlight border drawn inside the bounds.
            size += new Size(2, 2); // padding

            // UWD26808
            // add a pixel to width for padding
            size.Width += 2;

            // This extra row is the one-pixel gap that DrawXPItem removes again for non-bottom
            // items.
            if (!isBottomItem)
                size.Height += 1;

            if (stringFormat != null)
                stringFormat.Dispose();

            if (newFont != null)
                newFont.Dispose();

            return size;
        }
        #endregion GetXPItemSize
        #endregion Private Methods
    }
}
