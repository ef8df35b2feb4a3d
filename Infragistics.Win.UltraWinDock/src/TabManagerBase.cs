/*
 * Binds a DockableGroupPane to the tab engine by acting as its own ITabProvider. Most provider
 * members return fixed single-row defaults or values from the group's UltraDockManager, with a
 * fallback whenever the manager is null. It owns the tab list, created on first use, plus the tab
 * size and available area that feed TabSize and MaxAvailableTabAreaSize; changing any of these
 * marks the layout dirty only when the value actually differs. DirtyTabInfo turns change flags
 * into the matching cache clear, Dirty and DirtyFont calls. Derived classes supply the default tab
 * item role, which also keys style-cached values such as TabButtonStyle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;


using Infragistics.Win;


using Infragistics.Shared;


using Infragistics.Win.UltraWinTabs;


namespace Infragistics.Win.UltraWinDock
{
    public abstract class TabManagerBase : Infragistics.Win.UltraWinTabs.TabManager, Infragistics.Win.UltraWinTabs.ITabProvider
	{
		#region Private Members

		private DockableGroupPane group;
		private TabsCollection tabs;
		private int tabHeight;
		private int tabWidth;
		/// <summary>
		/// Largest area the tabs may occupy, reported as MaxAvailableTabAreaSize; it stays
		/// Size.Empty until set.
		/// </summary>
		private Size availableSize = Size.Empty;

		internal abstract StyleUtils.Role DefaultTabItemRole { get; }

		/// <summary>
		/// Cache of resolved style properties, sized by TabManagerCachePropertyCount.
		/// TabButtonStyle reads through it, and DirtyTabInfo clears it on a PropertyCache change.
		/// </summary>
		private Infragistics.Win.AppStyling.StylePropertyCache propertyCache = new Infragistics.Win.AppStyling.StylePropertyCache( StyleUtils.TabManagerCachePropertyCount );

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// A null provider is passed to the base. Manager and several provider members read
		/// group.Manager, so the group given here must not be null.
		/// </summary>
		internal TabManagerBase( DockableGroupPane group )
			: base( (ITabProvider)null )
		{
			this.group = group;
		}

		#endregion // Constructor

		#region Internal Properties

		internal DockableGroupPane Group
		{
			get
			{
				return this.group;
			}
		}

		internal Size AvailableSize
		{
			get { return this.availableSize; }
			set
			{
				if ( value == this.availableSize )
					return;

				this.availableSize = value;

				// A new size invalidates bounds and recalculates metrics, but the collection flag
				// stays false.
				this.Dirty( true, false, true );
			}
		}

		internal TabsCollection Tabs
		{
			get
			{
				// Created on first access, so ITabProvider.Tabs and every other caller share one
				// instance.
				if ( null == this.tabs )
					this.tabs = new TabsCollection( this );

				return this.tabs;
			}
		}

		internal int TabHeight
		{
			get
			{
				return this.tabHeight;
			}

			set
			{
				if ( value == this.tabHeight )
					return;

				this.tabHeight = value;

				// Only metrics are dirtied. For example, setting 20 twice recalculates once,
				// because the equal second value returns early.
				this.Dirty( false, false, true );
			}
		}

		internal int TabWidth
		{
			get
			{
				return this.tabWidth;
			}

			set
			{
				if ( value == this.tabWidth )
					return;

				this.tabWidth = value;

				this.Dirty( false, false, true );
			}
		}

		internal UltraDockManager Manager
		{
			get
			{
				return this.Group.Manager;
			}
		}

		protected override TextRenderingMode TextRenderingMode
		{
			get
			{
				return null != this.Manager
					? this.Manager.TextRenderingMode
					: base.TextRenderingMode;
			}
		}

		internal Infragistics.Win.AppStyling.StylePropertyCache PropertyCache
		{
			get
			{
				return this.propertyCache;
			}
		}

		internal virtual Infragistics.Win.DefaultableInteger InterTabSpacing
		{
			get
			{
				if ( null == this.Manager )
					return Infragistics.Win.DefaultableInteger.Default;

				// Spacing is negative for the VisualStudio2008 window style with VisualStudio
				// tabs. Style is read through the interface, so a derived class's Style decides
				// the result.
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved &&
					( ( ITabProvider )this ).Style == TabStyle.VisualStudio )
					return -1;

				return Infragistics.Win.DefaultableInteger.Default;
			}
		}
		
		#endregion // Internal Properties
		
		#region Virtual Methods

		/// <summary>
		/// Decodes a flag set into work. For example, Font | PropertyCache clears the style cache
		/// and calls DirtyFont but skips Dirty, because neither Invalidate, Collection nor any
		/// AllMetrics bit is set.
		/// </summary>
		internal void DirtyTabInfo( Utilities.TabManagerChangeType changeType )
		{
			bool invalidateBounds = 0 != ( Utilities.TabManagerChangeType.Invalidate & changeType );
			bool dirtyCollection = 0 != ( Utilities.TabManagerChangeType.Collection & changeType );
			bool dirtyMetrics = 0 != ( Utilities.TabManagerChangeType.AllMetrics & changeType );
			bool dirtyFont = 0 != ( Utilities.TabManagerChangeType.Font & changeType );

			bool clearPropertyCache = 0 != ( Utilities.TabManagerChangeType.PropertyCache & changeType );

			if ( clearPropertyCache )
				this.PropertyCache.ClearCachedPropertyValues( );

			if ( invalidateBounds || dirtyCollection || dirtyMetrics )
				base.Dirty( invalidateBounds, dirtyCollection, dirtyMetrics );

			if ( dirtyFont )
				base.DirtyFont( );
		}
		
		protected override System.Drawing.Imaging.ColorMap[] GetImageColorMapTable( Infragistics.Win.UltraWinTabs.ITabItem tab, object appearanceImage )
		{
            // Without a manager, no color remapping is applied to tab images.
            if (null == this.Manager)
                return null;

			return this.Manager.GetImageColorMapTable( appearanceImage );
		}

		#endregion // Virtual Methods

		#region ITabProvider Members

		bool ITabProvider.AllowTabMoving
		{
			get { return false; }
		}

		bool ITabProvider.AutoSelect
		{
			get { return false; }
		}

		int ITabProvider.AutoSelectDelay
		{
			get { return 250; }
		}

		System.Drawing.Text.HotkeyPrefix ITabProvider.HotkeyPrefix
		{
			get { return System.Drawing.Text.HotkeyPrefix.Show; }
		}

		/// <summary>
		/// Hot tracking needs both a manager and that manager's HotTracking flag.
		/// </summary>
		bool ITabProvider.HotTrack
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				return null != manager && manager.HotTracking;
			}
		}

		ImageList ITabProvider.ImageList
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				return null != manager ? manager.ImageList : null;
			}
		}

		Size ITabProvider.ImageSize
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				// Falls back to 16 by 16 when the group has no manager.
				return null != manager ? manager.ImageSizeTabResolved : new Size( 16, 16 );
			}
		}

		Color ITabProvider.ImageTransparentColor
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				return null != manager ? manager.ImageTransparentColor : Color.Transparent;
			}
		}

		Infragistics.Win.DefaultableInteger ITabProvider.InterRowSpacing
		{
			get { return Infragistics.Win.DefaultableInteger.Default; }
		}

		Infragistics.Win.DefaultableInteger ITabProvider.InterTabSpacing
		{
			get { return this.InterTabSpacing; }
		}

		System.Drawing.Size ITabProvider.MaxAvailableTabAreaSize
		{
			get
			{
				return this.AvailableSize;
			}
		}

		int ITabProvider.MaxTabWidth
		{
			get { return 0; }
		}

		/// <summary>
		/// Tabs are limited to one row, matching the single-row layouts that the derived class
		/// returns.
		/// </summary>
		int ITabProvider.MaxVisibleTabRows
		{
			get { return 1; }
		}

		int ITabProvider.MinTabWidth
		{
			get { return 0; }
		}

		Infragistics.Win.UltraWinTabs.MultiRowSelectionStyle ITabProvider.MultiRowSelectionStyle
		{
			get { return Infragistics.Win.UltraWinTabs.MultiRowSelectionStyle.Default; }
		}

		Infragistics.Win.ScaleImage ITabProvider.ScaleImages
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				return null != manager ? manager.ScaleImages : Infragistics.Win.ScaleImage.Always;
			}
		}

		Infragistics.Win.UltraWinTabs.ScrollArrowStyle ITabProvider.ScrollArrowStyle
		{
			get { return Infragistics.Win.UltraWinTabs.ScrollArrowStyle.Default; }
		}

		Infragistics.Win.UltraWinTabs.TabScrollButtons ITabProvider.ScrollButtons
		{
			get { return Infragistics.Win.UltraWinTabs.TabScrollButtons.Auto; }
		}

		Infragistics.Win.UIElementButtonStyle ITabProvider.ScrollButtonStyle
		{
			get
			{
				UltraDockManager manager = this.group.Manager;
				return null != manager ? manager.CaptionButtonStyleResolved : Infragistics.Win.UIElementButtonStyle.Default;
			}
		}

		Infragistics.Win.UltraWinTabs.ScrollButtonTypes ITabProvider.ScrollButtonTypes
		{
			get { return Infragistics.Win.UltraWinTabs.ScrollButtonTypes.Auto; }
		}

		int ITabProvider.ScrollTrackExtent
		{
			get { return 32; }
		}

		bool ITabProvider.ShowButtonSeparators
		{
			get { return true; }
		}

		bool ITabProvider.ShowCloseButton
		{
			get { return false; }
		}

		bool ITabProvider.ShowFocus
		{
			get { return false; }
		}

		bool ITabProvider.ShowToolTips
		{
			get { return false; }
		}

		Infragistics.Win.UltraWinTabs.TabStyle ITabProvider.Style
		{
			get { return Infragistics.Win.UltraWinTabs.TabStyle.Normal; }
		}

		Infragistics.Win.UIElementButtonStyle ITabProvider.TabButtonStyle
		{
			get 
			{
				object cachedVal;
				// Vertical and horizontal tabs cache their button style under separate keys, so a
				// change of orientation does not reuse the other's value.
				StyleUtils.TabManagerCachedProperty prop = this.IsVerticalTab ? StyleUtils.TabManagerCachedProperty.TabButtonStyleVert : StyleUtils.TabManagerCachedProperty.TabButtonStyleHorz;
				StyleUtils.Role tabItemRole = this.DefaultTabItemRole;
				
				// When the property is not set in the UIRole, the cache bit is not set, so check
				// the cached value first to avoid looking it up for the role every time.
				//
				if ( StyleUtils.GetCachedPropertyVal( this, prop, out cachedVal ) )
					return (Infragistics.Win.UIElementButtonStyle)cachedVal;									

				Infragistics.Win.UIElementButtonStyle defVal = Infragistics.Win.UIElementButtonStyle.Default;
                Infragistics.Win.UIElementButtonStyle systemDefaultVal = Infragistics.Win.UIElementButtonStyle.Default;

				// On a cache miss, the value is resolved for the default tab item role, with
				// Default as both fallbacks.
				object val = StyleUtils.CacheButtonStylePropertyValue( this, prop, tabItemRole, defVal, systemDefaultVal );

				return (Infragistics.Win.UIElementButtonStyle)val;
			}
		}

		Infragistics.Win.UltraWinTabs.TabLayoutStyle ITabProvider.TabLayoutStyle
		{
			get { return Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowFixed; }
		}

		Infragistics.Win.UltraWinTabs.TabOrientation ITabProvider.TabOrientation
		{
			get { return Infragistics.Win.UltraWinTabs.TabOrientation.Default; }
		}

		System.Drawing.Size ITabProvider.TabPadding
		{
			get
			{
				// Padding is 1 by 1, including when there is no manager; only the VisualStudio2008
				// window style with VisualStudio tabs drops the width to 0.
				Size retValue = new Size( 1, 1 );

				if ( null == this.Manager )
					return retValue;

                if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved &&
                    ( ( ITabProvider )this ).Style == TabStyle.VisualStudio )
                    retValue.Width = 0;

				return retValue;
			}
		}

		System.Collections.IList ITabProvider.Tabs
		{
			get
			{
				return this.Tabs;
			}
		}

		System.Drawing.Size ITabProvider.TabSize
		{
			get
			{
				return new Size( this.TabWidth, this.TabHeight );
			}
		}

		int ITabProvider.TabsPerRow
		{
			get { return 3; }
		}

		Infragistics.Win.UltraWinTabs.TextOrientation ITabProvider.TextOrientation
		{
			get { return Infragistics.Win.UltraWinTabs.TextOrientation.Default; }
		}

		int ITabProvider.VisibleTabsCount
		{
			// Zero here; GroupTabManager counts visible panes in its own implementation.
			get { return 0; }
		}

		/// <summary>
		/// Prefers the manager's metrics font. If there is no manager, or it returns null, a clone
		/// of Control.DefaultFont is returned so the caller gets its own instance.
		/// </summary>
		System.Drawing.Font ITabProvider.CreateMetricsFont()
		{
			Font font = null;
			if ( null != this.Manager )
				font = this.Manager.CreateMetricsFont( this );

			if ( null == font )
				return Control.DefaultFont.Clone() as Font;

			return font;
		}

		Infragistics.Win.UltraWinTabs.TabState ITabProvider.GetTabItemState( Infragistics.Win.UltraWinTabs.ITabItem tab )
		{
			return this.GetTabItemStateInternal( tab );
		}

		/// <summary>
		/// Builds a flag set. For example, the selected tab of an active pane under the mouse with
		/// hot tracking on yields Selected | ActiveState | HotTracked, while a plain tab stays
		/// Normal.
		/// </summary>
		internal virtual Infragistics.Win.UltraWinTabs.TabState GetTabItemStateInternal( Infragistics.Win.UltraWinTabs.ITabItem tab )
		{
			TabState state = TabState.Normal;

			if (this.SelectedTabItem == tab)
				state |= TabState.Selected;

			DockablePaneBase dockablePane = tab as DockablePaneBase;
			if ( null != dockablePane && dockablePane.IsActive )
				state |= TabState.ActiveState;

			if ( this.TabProvider.HotTrack && tab == this.HotTrackTabItem )
				state |= TabState.HotTracked;

			return state;
		}

		void ITabProvider.ResolveClientAreaAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Query the Group for the client area appearance
			//
            this.Group.ResolveClientAreaAppearance(ref appearance, ref requestedProps);


        }

		/// <summary>
		/// The default, scroll button and scroll track resolvers add nothing, leaving appearance
		/// and requestedProps as they were passed in.
		/// </summary>
		void ITabProvider.ResolveDefaultAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
		}

		void ITabProvider.ResolveScrollButtonAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
		}

		void ITabProvider.ResolveScrollTrackAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
		}
		/// <summary>
		/// No marshalling control or accessible parent is supplied.
		/// </summary>
		System.Windows.Forms.Control ITabProvider.GetMarshallingControl()
		{
			return null;
		}

		System.Windows.Forms.AccessibleObject ITabProvider.GetTabParentAccessibleObject()
		{
			return null;
		}

		#endregion // ITabProvider Members
	}
}
