/*
 * Drives the tab strip of a DockableGroupPane that shows its child panes as tabs. It re-implements
 * ITabProvider so that tab style, sizing, location and tab-area appearance come from the group's
 * resolved settings, while the other provider members still map to the TabManagerBase
 * implementations. Layout and role properties translate those settings into tab-engine enums and
 * style roles for each orientation. Mouse overrides tie tab gestures to the dock model: a mouse
 * down records the button and may start a drag through the manager's DragManager, a click or
 * auto-select selects and activates the pane, and a left double click may toggle its docked state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;


using Infragistics.Win;


using Infragistics.Shared;


using Infragistics.Win.UltraWinTabs;


namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Because the class lists ITabProvider again, the explicit members below replace the base ones
	/// in the interface map, so casts such as ((ITabProvider)this).Style inside TabManagerBase
	/// reach these versions.
	/// </summary>
	public class GroupTabManager : TabManagerBase, Infragistics.Win.UltraWinTabs.ITabProvider
	{
		#region Constructor

		internal GroupTabManager( DockableGroupPane group ) : base( group )
		{
		}

		#endregion //Constructor

		#region ITabProvider Members

		/// <summary>
		/// Auto-select is on only while the tab provider's layout style is SingleRowJustified,
		/// which this class produces from TabSizing.Justified.
		/// </summary>
		bool ITabProvider.AutoSelect
		{
			get
			{
				return this.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified;
			}
		}

		/// <summary>
		/// The tab area's default appearance is resolved by the group's settings instead of being
		/// left empty as in the base class.
		/// </summary>
		void ITabProvider.ResolveDefaultAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
            this.Group.GroupSettingsResolved.ResolveTabAreaAppearance(ref appearance, ref requestedProps);
        }

        Infragistics.Win.UltraWinTabs.TabStyle ITabProvider.Style
		{
			get
			{
                return this.Group.GroupSettingsResolved.TabStyle;
			}
		}

		Infragistics.Win.UltraWinTabs.TabLayoutStyle ITabProvider.TabLayoutStyle
		{
			get
			{
                // Every sizing maps to a single-row layout; Fixed and any value not listed fall
                // back to SingleRowFixed.
                switch ( this.Group.GroupSettingsResolved.TabSizing )
                {
                    case TabSizing.AutoSize:
                        return TabLayoutStyle.SingleRowAutoSize;
                    case TabSizing.Compressed:
                        return TabLayoutStyle.SingleRowCompressed;
                    case TabSizing.Justified:
                        return TabLayoutStyle.SingleRowJustified;
                    case TabSizing.SizeToFit:
                        return TabLayoutStyle.SingleRowSizeToFit;
                    case TabSizing.TabsPerRow:
                        return TabLayoutStyle.SingleRowTabsPerRow;
                    case TabSizing.Fixed:
                    default:
				        return TabLayoutStyle.SingleRowFixed;
				}
			}
		}

		Infragistics.Win.UltraWinTabs.TabOrientation ITabProvider.TabOrientation
		{
			get
			{
                // For example, Left gives LeftBottom and Right gives RightTop; Bottom and any
                // unlisted value give BottomLeft.
                switch ( this.Group.GroupSettingsResolved.TabLocation )
                {
                    case Location.Top:
                        return TabOrientation.TopLeft;
                    case Location.Left:
                        return TabOrientation.LeftBottom;
                    case Location.Right:
                        return TabOrientation.RightTop;
                    case Location.Bottom:
                    default:
				        return TabOrientation.BottomLeft;
				}
			}
		}

		int ITabProvider.VisibleTabsCount
		{
			get
			{
				// Counts panes that are both in a dock area and marked visible as tab items,
				// working on a snapshot of Tabs so the loop survives changes made to the
				// collection while it runs.
				int visibleTabCount = 0;

				// Make a copy of the array before enumerating it.
				//
				object[] tabObjects = (object[])this.Tabs.ToArray( typeof( object ) );
				try
				{
					foreach ( object tabObject in tabObjects )
					{
						DockablePaneBase tabItem = tabObject as DockablePaneBase;
						if ( null == tabItem )
						{
							Trace.WriteLine( string.Format( "Invalid 'DockablePaneBase' entry in the Tabs collection of '{0}'", this.Group ) );

							continue;
						}

						// Check to see if the Tabs collection still contains the entry as it may have been
						// removed during the enumeration.
						//
						if ( ! this.Tabs.Contains( tabItem ) )
						{
							string msg = string.Format( "TabItem '{0}' was removed from the Tabs collection during the calculation of the VisibleTabsCount of '{1}'.\r\n{2}", tabItem, this.Group, System.Environment.StackTrace );
							Trace.WriteLine( msg );
							continue;
						}

						// Make sure the pane is still in a dock area before taking it into account.
						//
						if ( tabItem.IsVisibleInDockArea && ( ( ITabItem )tabItem ).Visible )
						{
							visibleTabCount++;
						}
					}
				}
				catch ( Exception e )
				{
					// Any exception during the count is traced and reported as zero visible tabs
					// rather than rethrown.
					Trace.WriteLine( string.Format( "Error: {0}\r\n{1}", e.Message, System.Environment.StackTrace ) );
					return 0;
				}

				return visibleTabCount;
			}
		}

		#endregion //ITabProvider Members

		#region Private Properties

		internal override StyleUtils.Role DefaultTabItemRole
		{
			get
			{
                // Top and Bottom orientations use horizontal roles, Left and Right use vertical
                // ones; an orientation outside these eight cases, such as Default, gets the
                // horizontal-top role below.
                switch (this.TabOrientationResolved)
                {
                    case TabOrientation.TopLeft:
                    case TabOrientation.TopRight:
                        return StyleUtils.Role.GroupPaneTabItemHorzTop;

                    case TabOrientation.BottomLeft:
                    case TabOrientation.BottomRight:
                        return StyleUtils.Role.GroupPaneTabItemHorzBottom;

                    case TabOrientation.LeftBottom:
                    case TabOrientation.LeftTop:
                        return StyleUtils.Role.GroupPaneTabItemVertLeft;

                    case TabOrientation.RightBottom:
                    case TabOrientation.RightTop:
                        return StyleUtils.Role.GroupPaneTabItemVertRight;
                }

                return StyleUtils.Role.GroupPaneTabItemHorzTop;
			}
		}


		#endregion // Private Properties 

		// Draws a glow around a hot-tracked, non-selected tab when using the Office 2007 style.
		//
		protected override void ShouldDrawGlow( ITabItem tab, out bool shouldDraw, out Color glowColor, out GlowOrientation glowOrientation, out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow )
		{
			UltraDockManager manager = this.Manager;

			// The custom glow applies only when all four conditions hold: Office 2007 window
			// style, the tab is not selected, the tab allows hot tracking, and it is the tab
			// currently hot-tracked; in every other case the base decides.
			if ( manager.WindowStyleResolved == WindowStyle.Office2007 && tab != this.SelectedTabItem && tab.HotTrack && tab == this.HotTrackTabItem )
			{
				shouldDraw = true;
				glowColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedGlowColor;
				Office2007ColorScheme scheme = Office2007ColorTable.ColorSchemeResolved;

				//  Extend it to full size for Black. It is reduced later as part of drawing the ambient glow.
				if ( scheme == Office2007ColorScheme.Black )
				{
					circleExtentPercentage = 40;
					firstFalloff = 5;
					secondFalloff = 100;
					drawAmbientGlow = true;
				}
				else
				{
					circleExtentPercentage = 80;
					firstFalloff = 50;
					secondFalloff = 90;
					drawAmbientGlow = false;
				}

				// For Blue and Silver the glow faces the side opposite the tab edge (bottom tabs
				// glow toward Top, left tabs toward Right); for every other scheme, Black
				// included, it faces the tab's own edge.
				switch ( this.TabOrientationResolved )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
                        if ( scheme == Office2007ColorScheme.Blue || scheme == Office2007ColorScheme.Silver )
							glowOrientation = GlowOrientation.Top;
						else
							glowOrientation = GlowOrientation.Bottom;

						break;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						if ( scheme == Office2007ColorScheme.Blue || scheme == Office2007ColorScheme.Silver )
							glowOrientation = GlowOrientation.Right; 
						else
							glowOrientation = GlowOrientation.Left;

						break;
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						if ( scheme == Office2007ColorScheme.Blue || scheme == Office2007ColorScheme.Silver )
							glowOrientation = GlowOrientation.Left;					
						else
							glowOrientation = GlowOrientation.Right;

						break;

					case TabOrientation.TopLeft:
					default:
						if ( scheme == Office2007ColorScheme.Blue || scheme == Office2007ColorScheme.Silver )
							glowOrientation = GlowOrientation.Bottom;
						else
							glowOrientation = GlowOrientation.Top;

						break;
				}
				// Returning here skips the base call, so every out value comes from this branch.
				return;
			}

			base.ShouldDrawGlow( tab, out shouldDraw, out glowColor, out glowOrientation, out circleExtentPercentage, out firstFalloff, out secondFalloff, out drawAmbientGlow );
		}

		internal override Infragistics.Win.DefaultableInteger InterTabSpacing
		{
			get
			{
				// With the VisualStudio2008 window style and VisualStudio2005 tabs there is no gap
				// between tabs; otherwise the base rule applies, which itself tests this class's
				// Style.
				if ( null != this.Manager && WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved &&
					( ( ITabProvider )this ).Style == TabStyle.VisualStudio2005 )
					return 0;

				return base.InterTabSpacing;
			}
		}

		protected override int SelectedTabOverlapAfter
		{
			get
			{
				// For the same style pair as InterTabSpacing, the selected tab overlaps its
				// neighbour by 1 on this side. Unlike InterTabSpacing, this reads Manager without
				// a null check, so it requires the group to have a manager.
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved &&
					( ( ITabProvider )this ).Style == TabStyle.VisualStudio2005 )
					return 1;

				return base.SelectedTabOverlapAfter;
			}
		}

		protected override int SelectedTabOverlapBefore
		{
			get
			{
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved &&
					( ( ITabProvider )this ).Style == TabStyle.VisualStudio2005 )
					return 1;

				return base.SelectedTabOverlapBefore;
			}
		}

		protected override int SelectTabHeightIncrease
		{
			get
			{
				// Any VisualStudio2008 window style raises the selected tab by 2, whatever the tab
				// style.
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved )
					return 2;

				return base.SelectTabHeightIncrease;
			}
		}

		/// <summary>
		/// When a manager exists, a tool tip is shown through it. An explicit ToolTipTab wins;
		/// otherwise the tab text is used only when that text is not fully rendered.
		/// </summary>
		protected override void MouseHoverTab(UIElement element, ITabItem tab, bool isAllTextRendered)
		{
			UltraDockManager manager = this.Manager;

            // Tool tip support.
            //
			if ( null != manager )
			{
				DockablePaneBase dockPane = tab as DockablePaneBase;

				// Check the ToolTipTab first as that should be used if its not null.
				//
				string toolTip = dockPane.ToolTipTab;
				
				if ( null == toolTip || 0 == toolTip.Length )
				{
                    // When all of the text is shown and no ToolTipTab is set, toolTip stays null
                    // or empty, and that value is what reaches ShowToolTip.
                    if ( !isAllTextRendered )
                    {
						toolTip = dockPane.TextTabResolved;

						// Mnemonic markers are stripped only from texts longer than two
						// characters; shorter ones pass through unchanged.
						if ( null != toolTip && toolTip.Length > 2 )
							toolTip = Infragistics.Win.Utilities.StripMnemonics( toolTip );
					}
				}

				manager.ShowToolTip( element, toolTip, false );
            }
        }
         		
		/// <summary>
		/// Auto-selection is routed through TabClick after the base selects, so an auto-selected
		/// tab also becomes the group's selected pane and is activated.
		/// </summary>
		protected override void AutoSelectTab( ITabItem tab )
		{
			// first call the base class
			//
			base.AutoSelectTab( tab );

			// mark the tab as being clicked
			//
			this.TabClick( tab );
		}

		protected override void TabClick( ITabItem tab )
		{
			base.TabClick( tab );

			// Only DockablePaneBase tabs update the group; any other tab gets just the base click
			// handling.
			DockablePaneBase dockableTab = tab as DockablePaneBase;
			if ( null == dockableTab )
				return;

			this.Group.SelectedTabPane = dockableTab;
				
				// The tab manager may already see the pane as the selected tab, in which case
				// setting the SelectedTabPane does not activate it. So call Activate on the pane
				// as well.
				//
				if ( this.Group.SelectedTabPane == dockableTab )
					dockableTab.Activate( );
		}

		protected override void DoubleClickTab( Infragistics.Win.UIElement element, ITabItem tab )
		{
			base.DoubleClickTab( element, tab );

			
			// The toggle needs three things: the tab is a DockablePaneBase, the preceding mouse
			// down recorded by AfterMouseDownTab was the left button, and the pane's resolved
			// DoubleClickAction is ToggleDockedState.
			DockablePaneBase dockPane = tab as DockablePaneBase;
			if ( null == dockPane )
				return;

			// Toggle the state only if the mouse down was originally generated by the left
			// mouse button.
			//
			if ( this.lastMouseDownButton != MouseButtons.Left )
				return;

			// toggle the state of the dock pane if the double click action 
			// is set to what it should be
			//
			if ( dockPane.SettingsResolved.DoubleClickAction == PaneDoubleClickAction.ToggleDockedState )
				dockPane.ToggleDockState();

		}

		/// <summary>
		/// Holds the button of the latest mouse down on a tab. AfterMouseDownTab writes it and
		/// DoubleClickTab reads it to ignore double clicks from other buttons; it starts as
		/// MouseButtons.None.
		/// </summary>
		private MouseButtons lastMouseDownButton;

		/// <summary>
		/// The button is recorded before anything else, so even mouse downs that cannot start a
		/// drag update lastMouseDownButton. Returns true only when the DragManager takes the mouse
		/// down, and false otherwise, including when there is no manager.
		/// </summary>
		protected override bool AfterMouseDownTab( Infragistics.Win.UIElement element, ITabItem tab, System.Windows.Forms.MouseEventArgs e )
		{
			this.lastMouseDownButton = e.Button;

			if ( null != this.Manager )
			{
				DockablePaneBase dockablePane = tab as DockablePaneBase;

				// Only drag from the tab item element of the active tab. We don't
				// want to do mouse drag when the scroll buttons are hit.
				//
				if ( !( element is Infragistics.Win.UltraWinTabs.TabItemUIElement ) || !dockablePane.IsActive )
					return false;

				if ( this.Manager.DragManager.ProcessMouseDown( element, e ) )
					return true;
			}

			return false;
		}

		#region Base Class Overrides

		protected override
			Infragistics.Win.AppStyling.ComponentRole
			ComponentRole
		{
			get
			{
				// The manager's component role is reused for styling; without a manager there is
				// none.
				return null != this.Manager ? ( (Infragistics.Win.UltraStylableComponent)this.Manager ).ComponentRole : null;
			}
		}

        protected override Infragistics.Win.AppStyling.UIRole GetRole( TabManager.TabRole role )
        {
            StyleUtils.Role dockRole;

            // TabArea roles follow the resolved orientation. The TabItem role here only tells
            // vertical from horizontal and always uses the left or top variant, while
            // per-orientation item roles come from GetTabItemRole.
            switch ( role )
            {
                case TabRole.TabArea: 
                    
                    switch ( this.TabOrientationResolved )
                    {
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
                            dockRole = StyleUtils.Role.GroupPaneTabAreaHorzBottom;
                            break;
						case TabOrientation.LeftBottom:
						case TabOrientation.LeftTop:
                            dockRole = StyleUtils.Role.GroupPaneTabAreaVertLeft;
                            break;
						case TabOrientation.RightBottom:
						case TabOrientation.RightTop:
                            dockRole = StyleUtils.Role.GroupPaneTabAreaVertRight;
                            break;
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
						default:
                            dockRole = StyleUtils.Role.GroupPaneTabAreaHorzTop;
                            break;
                    }
                    break;

                case TabRole.TabItem:

                    dockRole = this.IsVerticalTab
                        ? StyleUtils.Role.GroupPaneTabItemVertLeft
                        : StyleUtils.Role.GroupPaneTabItemHorzTop;
                    break;

                default:
                    return base.GetRole( role );
            }
 
            return StyleUtils.GetRole( this.Manager, dockRole );
        }

        /// <summary>
        /// The item argument is not consulted; every tab gets the role for the current orientation.
        /// </summary>
        protected override Infragistics.Win.AppStyling.UIRole GetTabItemRole( ITabItem item )
        {
            return StyleUtils.GetRole( this.Manager, this.DefaultTabItemRole );
        }

		#endregion // Base Class Overrides 
	}
}
