using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using AppStyling = Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Object that provides read-only access to the resolved GroupSettings for a specified DockableGroupPane,
	/// wherein resolved values are automatically calculated from the settings on the associated manager and group pane.
	/// The resolved settings object can also be used to initialize the groupsettings object of a pane by pasing a reference of  
	/// the resolved object to DockablePaneBase.ResetGroupSettings.
	/// </summary>
	public class GroupSettingsResolved
	{
		/// <summary>
		/// Constructor method. Takes the DockableGroupPane to resolve the settings for
		/// </summary>
		public GroupSettingsResolved( DockableGroupPane pane )
		{
			this.group = pane;
		}

		#region Internal Resolution Accessors

		internal UltraDockManager Manager
		{
			// An explicitly assigned manager takes priority over the group's own manager.
			get
			{
				if ( this.manager != null )
					return this.manager;

				if( this.group != null )
					return Group.Manager;

				return null;
			}
			set{ this.manager = value; }
		}

		private bool HasGroup
		{
			// A disposed group counts as absent, so every resolver skips its settings and falls
			// back to the manager or to constants.
			get{ return this.group != null && !this.group.Disposed; }
		}

		private bool HasManager
		{
			get{ return this.Manager != null; }
		}

		private DockableGroupPane Group
		{
			get{ return this.group; }
		}

		#endregion //Internal Resolution Accessors

		# region Infragistics Internal

		private UltraDockManager manager;
		private DockableGroupPane  group;
		internal const Infragistics.Win.UIElementButtonStyle SlidingGroupButtonStyleDefault = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
		internal const Location CaptionLocationDefault = Location.Top;
		internal const DefaultableOrientation SlidingGroupOrientationDefault = DefaultableOrientation.Horizontal;
		internal const Location TabLocationDefault = Location.Bottom;

		#region ResolveTabAreaAppearance

		internal void ResolveTabAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			StyleUtils.Role role;
			// The tab location picks the styling role. Default and any unknown value are treated
			// the same as Top.
			switch ( this.TabLocation )
			{
				case Location.Bottom: role = StyleUtils.Role.GroupPaneTabAreaHorzBottom; break;
				case Location.Left: role = StyleUtils.Role.GroupPaneTabAreaVertLeft; break;
				case Location.Right: role = StyleUtils.Role.GroupPaneTabAreaVertRight; break;

				case Location.Default:
				case Location.Top:
				default:
					role = StyleUtils.Role.GroupPaneTabAreaHorzTop; break;
			}

			AppStyling.ResolutionOrderInfo resolutionOrder;
			AppStyling.UIRole uiRole = StyleUtils.GetRole( this.Manager, role, out resolutionOrder );

			// The app style role can apply before the control's own appearances, after them, or
			// both. Whichever merges first claims a property, and later merges leave it alone.
			if ( resolutionOrder.UseStyleBefore ) uiRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			if ( resolutionOrder.UseControlInfo )
			{
				// The group's appearance is merged before the manager default, so a property set
				// on the group wins over the manager's value.
				if ( this.HasGroup && this.Group.GroupSettings.HasTabAreaAppearance )
					this.Group.GroupSettings.TabAreaAppearance.MergeData( ref appearance, ref requestedProps );

				if ( this.HasManager && this.Manager.DefaultGroupSettings.HasTabAreaAppearance )
					this.Manager.DefaultGroupSettings.TabAreaAppearance.MergeData( ref appearance, ref requestedProps );
			}

			if ( resolutionOrder.UseStyleAfter ) uiRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			// Without a manager the style is Default, so only the system-colour fallbacks apply.
			WindowStyle windowStyle = this.HasManager ? this.Manager.WindowStyleResolved : WindowStyle.Default;

			// override some of the non-null default appearances with settings dependent on window style
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3D )
				&& 0 != ( requestedProps & AppearancePropFlags.BorderColor3D ) )
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3D;
			}

			// use appearance if specified
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )  && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				Color backColor = SystemColors.Control;

				if ( this.HasGroup )
				{
					// This reads the tab style through the group's own resolved settings. That
					// path goes through the per-pane cache, not the raw group setting.
					switch ( this.Group.GroupSettingsResolved.TabStyle )
					{
						case TabStyle.PropertyPage:
						case TabStyle.PropertyPageSelected:
							// Property page tabs use the control colour lightened by a factor of
							// 1.0627451, capped at 1. For example a brightness of 0.9 becomes
							// about 0.956, and 0.95 or higher is clamped to 1.
							float luminance = (float)Math.Min( backColor.GetBrightness() * 1.0627451f, 1 ); // slightly lighten the control color for property page tabs
							backColor = XPItemColor.ColorFromHLS( backColor.GetHue(), luminance, backColor.GetSaturation() );
							break;
					}
				}

				// These window-style checks run after the property-page lightening, so for these
				// three styles the table colour replaces the lightened colour.
				if ( windowStyle == WindowStyle.VisualStudio2005 )
					backColor = VisualStudio2005ColorTable.Colors.DockManagerTabAreaGradientDark;

				if ( windowStyle == WindowStyle.Office2007 )
					backColor = Office2007ColorTable.Colors.TabHeaderAreaBackColor;

				if ( windowStyle == WindowStyle.VisualStudio2008 )
					backColor = VisualStudio2008ColorTable.Colors.DockManagerTabAreaGradientLight;

				appearance.BackColor = backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// The VisualStudio2005 gradient runs dark to light. VisualStudio2008 reverses it,
			// light to dark, and also aligns the gradient to the form.
			if ( windowStyle == WindowStyle.VisualStudio2005 )
			{
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DockManagerTabAreaGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}

			if ( windowStyle == WindowStyle.VisualStudio2008 )
			{
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = VisualStudio2008ColorTable.Colors.DockManagerTabAreaGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientAlignment ) )
				{
					appearance.BackGradientAlignment = GradientAlignment.Form;
					requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
				}
			}



		}

		#endregion //ResolveTabAreaAppearance

		#endregion // Infragistics Internal

		#region Public

		#region Data

		#region CaptionLocation

		/// <summary>
		/// Returns the calculated location where the caption exists.
		/// Takes into account the settings of the group pane and its manager.
		/// </summary>
        [Browsable(false)]
		public Location CaptionLocation
		{
			get
			{
				// Check to see if a resolved value has been set against this instance and return that value if it has
				if ( this.HasGroup  && this.Group.GroupSettings.CaptionLocation != Location.Default )
{
					return this.Group.GroupSettings.CaptionLocation;
}
				// If not, check for a resolved value on the pane's manager
				if ( this.HasManager && this.Manager.DefaultGroupSettings.CaptionLocation != Location.Default )
{
					return this.Manager.DefaultGroupSettings.CaptionLocation;
}
				// If not (and VCStyleCaptions == true), set the caption location to be on the left or
				// the top, depending on the pane's docked state.
				if ( this.HasManager && this.Manager.IsVCStyleCaption && this.HasGroup && this.Group.DockAreaPane != null )
				{
					switch ( this.Group.DockAreaPane.DockedLocation )
					{
						case DockedLocation.DockedBottom:
						case DockedLocation.DockedTop:
							return Location.Left;
						default:
							return Location.Top;
					}
				}
				// If auto, use the Location.Top by default
				return CaptionLocationDefault;
			}
		}
		#endregion //CaptionLocation

		#region CloseButtonBehavior

		/// <summary>
		/// Indicates what action to take when the Close button is pressed.  Returns value on this object or if Default it returns value DockManager CloseButtonBehavior
		/// </summary>
        [Browsable(false)]
		public CloseButtonBehavior CloseButtonBehavior
		{
			get
			{
				if ( this.HasGroup && this.Group.GroupSettings.CloseButtonBehavior != CloseButtonBehavior.Default)
{
					return this.Group.GroupSettings.CloseButtonBehavior;
}
				if ( this.HasManager && this.Manager.DefaultGroupSettings.CloseButtonBehavior != CloseButtonBehavior.Default )
{
					return this.Manager.DefaultGroupSettings.CloseButtonBehavior;
}

				return CloseButtonBehavior.CloseActiveTab;
			}
		}
		#endregion //CloseButtonBehavior

		#region PinButtonBehavior

		/// <summary>
		/// Indicates what action to take when the Pin button is pressed.
		/// </summary>
        [Browsable(false)]
		public PinButtonBehavior PinButtonBehavior
		{
			get
			{
				// Check to see if a resolved value has been set against this instance and return that value if it has
				if ( this.HasGroup && this.Group.GroupSettings.PinButtonBehavior != PinButtonBehavior.Default)
{
					return this.Group.GroupSettings.PinButtonBehavior;
}
				if ( this.HasManager && this.Manager.DefaultGroupSettings.PinButtonBehavior != PinButtonBehavior.Default )
{
					return this.Manager.DefaultGroupSettings.PinButtonBehavior;
}

				return PinButtonBehavior.PinTabGroup;
			}
		}
		#endregion //PinButtonBehavior

		#region SlidingGroupButtonStyle

        /// <summary>
        /// Returns the button style to use for the associated sliding group's header buttons. To set the value for this property use the <see cref="UltraDockManager.DefaultGroupSettings"/> or the <see cref="DockableGroupPane.GroupSettings"/>
        /// </summary>
        /// <value>Default value is <see cref="UIElementButtonStyle.WindowsVistaButton"/> except when the <see cref="UltraDockManager.WindowStyle"/> is <see cref="Infragistics.Win.UltraWinDock.WindowStyle.Office2007"/> in which case the default value is <see cref="Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton"/>.</value>
        [Browsable(false)]
		public UIElementButtonStyle SlidingGroupButtonStyle
		{
			get
			{
				UIElementButtonStyle val;
				// If has group, return the groups set setting, if a valid value was set
				if ( this.HasGroup && this.Group.GroupSettings.SlidingGroupButtonStyle != UIElementButtonStyle.Default )
					val = this.Group.GroupSettings.SlidingGroupButtonStyle;
					// If group didn't have value set, check the manager
				else if ( this.HasManager && this.Manager.DefaultGroupSettings.SlidingGroupButtonStyle != UIElementButtonStyle.Default )
					val = this.Manager.DefaultGroupSettings.SlidingGroupButtonStyle;
				else if ( this.HasManager && this.Manager.WindowStyleResolved == WindowStyle.Office2007 )
				{
					val = UIElementButtonStyle.Office2007RibbonButton;
				}
				else
					val = UIElementButtonStyle.Default;

				// When both a group and a manager exist, StyleUtils makes the final choice. It
				// receives the value resolved so far and the fallback constant, so the plain
				// Default check below only runs when one of them is missing.
				if ( this.HasGroup && this.HasManager )
				{
					// The cached property is chosen by the resolved orientation, so vertical and
					// horizontal sliding groups keep separate cached styles.
					StyleUtils.CachedProperty cachedProperty = this.SlidingGroupOrientation == DefaultableOrientation.Vertical
						? StyleUtils.CachedProperty.ButtonStyleSlidingGroupHeaderVert
						: StyleUtils.CachedProperty.ButtonStyleSlidingGroupHeaderHorz;

					return StyleUtils.CalculateButtonStyle(this.group, this.group.UIRoleChildSlidingGroupHeader, cachedProperty, val, SlidingGroupButtonStyleDefault);
				}

				// Default to WindowsVistaButton if no style could be resolved
				if ( val == UIElementButtonStyle.Default )
					return SlidingGroupButtonStyleDefault;

				return val;
			}
		}
		#endregion //SlidingGroupButtonStyle

		#region SlidingGroupOrientation

		/// <summary>
		/// Gets the calculated orientation of the sliding group.
		/// </summary>
		/// <remarks>
		/// <p class="body">Takes into consideration the settings of the object calling this method as well as the associated object's <see cref="DockManager"/>.</p>
		/// </remarks>
        [Browsable(false)]
		public DefaultableOrientation SlidingGroupOrientation
		{
			get
			{
				// Check to see if a resolved value has been set against this instance and return that value if it has
				if ( this.HasGroup && this.Group.GroupSettings.SlidingGroupOrientation != DefaultableOrientation.Default)
{
					return this.Group.GroupSettings.SlidingGroupOrientation;
}
				// If not, check for a resolved value on the pane's manager
				if ( null != this.Manager && this.Manager.DefaultGroupSettings.SlidingGroupOrientation != DefaultableOrientation.Default )
{
					return this.Manager.DefaultGroupSettings.SlidingGroupOrientation;
}
				// If not, derive the orientation from the docked location of the group's dock area
				if ( this.HasGroup && this.Group.DockAreaPane != null )
				{
					switch ( this.Group.DockAreaPane.DockedLocation )
					{
						case DockedLocation.DockedBottom:
						case DockedLocation.DockedTop:
							return DefaultableOrientation.Vertical;

						case DockedLocation.DockedLeft:
						case DockedLocation.DockedRight:
							return DefaultableOrientation.Horizontal;
					}
				}
				// If none of the above are satisfied, return the default
				return SlidingGroupOrientationDefault;
			}
		}
		#endregion //SlidingGroupOrientation

		#region TabLocation

		/// <summary>
		/// Gets the calculated location of the group's tabs.
		/// </summary>
		/// <remarks>
		/// <p class="body">Takes into consideration the settings of the object calling this method as well as the associated object's <see cref="DockManager"/>.</p>
		/// </remarks>
        [Browsable(false)]
		public Location TabLocation
		{
			get
			{
				// Check to see if a resolved value has been set against this instance and return that value if it has
				if ( HasGroup && this.Group.GroupSettings.TabLocation != Location.Default)
{
					return this.Group.GroupSettings.TabLocation;
}
				// If not, check for a resolved value on the pane's manager
				if (  HasManager && this.Manager.DefaultGroupSettings.TabLocation != Location.Default )
{
					return this.Manager.DefaultGroupSettings.TabLocation;
}

				// If not, place the tabs opposite the caption
				switch ( this.CaptionLocation )
				{
					case Location.Top:
						return Location.Bottom;
					case Location.Bottom:
						return Location.Top;
					case Location.Right:
						return Location.Left;
					case Location.Left:
						return Location.Right;
					default:
						// If not, return the default
						return TabLocationDefault;
				}
			}
		}
		#endregion //TabLocation

		#region TabSizing

		/// <summary>
		/// Indicates whether the tab size is fixed or variable.  The Wrapped and MultiRowAutoSize TabSizing values are not applicable.
		/// </summary>
        [Browsable(false)]
		public TabSizing TabSizing
		{
			get
			{
				// Check to see if a resolved value has been set against this instance and return that value if it has
				if ( this.HasGroup && this.Group.GroupSettings.TabSizing != TabSizing.Default)
					return this.Group.GroupSettings.TabSizing;
				// If not, check for a resolved value on the pane's manager
				if (  HasManager && this.Manager.DefaultGroupSettings.TabSizing != TabSizing.Default )
					return this.Manager.DefaultGroupSettings.TabSizing;

				// If not, return Variable (the default value)
				return TabSizing.Variable;
			}
		}
		#endregion //TabSizing

		#region TabStyle

		/// <summary>
		/// Indicates the appearance of the tabs for viewed panes. The Flat TabStyle is not applicable for DockableGroupPane.TabSettings.
		/// </summary>
		/// <remarks>
		/// <p class="body">If no style is set for a <see cref="DockableGroupPaneBase"/> , the value is derrived from its associated <see cref="UltraDockManager"/>'s <see cref="DockManagerSettings.DefaultGroupTabSettings"/> 's <see cref="TabSettings.Style"/>.</p>
		/// </remarks>
		/// <seealso cref="DockableGroupPaneBase.TabSettings"/>
		/// <seealso cref="TabSettings.Style"/>
        [Browsable(false)]
		public TabStyle TabStyle
		{
			get
			{
                object val;

                // The resolved tab style is cached per pane. The computation below only runs on a
                // cache miss.
                if (!StyleUtils.GetCachedPropertyVal(this.group, StyleUtils.PaneCachedProperty.TabStyle, out val))
			    {
                
                    // This dereferences group directly, so the resolver has to be built with a
                    // non-null pane.
                    UltraDockManager manager = this.group.Manager;

                    // Check to see if a resolved value has been set against this instance and return that value if it has
				    TabStyle calculated;
                    if ( this.HasGroup && this.Group.GroupSettings.TabStyle != TabStyle.Default)
                        calculated = this.Group.GroupSettings.TabStyle;
				    else if ( manager!= null && manager.DefaultGroupSettings.TabStyle != TabStyle.Default )
					    calculated = manager.DefaultGroupSettings.TabStyle;
				    else
					    // If not, return the default
					    calculated = TabStyle.Default; // If not, return the default

				    // When the calculated style is Default, the window style supplies the
				    // fallback. Under VisualStudio2008 with themes active that fallback is
				    // Standard; otherwise it is PropertyPageSelected.
				    TabStyle setIfDefault;
                    WindowStyle windowStyle = manager == null ? WindowStyle.Default : manager.WindowStyleResolved;

				    if ( windowStyle == WindowStyle.VC6)
					    setIfDefault = TabStyle.Standard;
                    else if ( windowStyle == WindowStyle.VisualStudio2005 )
                        setIfDefault = TabStyle.VisualStudio2005;
                    else if ( windowStyle == WindowStyle.Office2007 )
                        setIfDefault = TabStyle.Office2007;
                    else if ( windowStyle == WindowStyle.VisualStudio2008 )
                    {
                        if ( Manager.ThemesActive )
                            setIfDefault = TabStyle.Standard;
                        else
                            setIfDefault = TabStyle.PropertyPageSelected;
                    }
				    else
					    setIfDefault = TabStyle.PropertyPage;

				    val = StyleUtils.CachePropertyValue(this.group, StyleUtils.PaneCachedProperty.TabStyle, StyleUtils.CustomProperty.GroupPaneTabStyle,
					    calculated, TabStyle.Default, setIfDefault);
			    }

			    return (TabStyle)val;
		    }
		}
		#endregion //TabStyle

		#region IsVerticalTab

		internal bool IsVerticalTab
		{
			get
			{
				Location tabLocation = this.TabLocation;

				// Only the Left and Right tab locations count as vertical tabs.
				return tabLocation == Location.Left ||
					tabLocation == Location.Right;
			}
		}
		#endregion //IsVerticalTab

		#endregion // Data

		#endregion //Public
	}
}
