namespace Infragistics.Win.UltraWinDock
{
	#region Using directives

	using System.Drawing;
	using System.Diagnostics.CodeAnalysis;

	using Infragistics.Shared;
	using Infragistics.Win.UltraWinTabs;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.Layout;
	using Infragistics.Win;

	#endregion

	/// <summary>
	/// Tab manager for the unpinned tabs.
	/// </summary>
	/// <seealso cref="DockableGroupPane.TabManager"/>
	public class UnpinnedTabManager : TabManagerBase, ITabProvider
	{
		internal UnpinnedTabManager(DockableGroupPane group) : base(group) { }

		#region ITabProvider Members

		/// <summary>
		/// Indicates whether mouse enter/leave events should be auto translated
		/// into ActiveTab property changes.
		/// </summary>
		bool ITabProvider.AutoSelect
		{
			get
			{
				if (null == this.Manager)
					return true;

				// With no manager, mouse enter/leave selects tabs; with one, any hover action
				// other than None lets hover drive the active tab.
				return UnpinnedTabHoverAction.None != this.Manager.UnpinnedTabHoverAction;
			}
		}

		void ITabProvider.ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Only the back color is forced: when no role or style supplied one, it becomes
			// transparent and its request bit is cleared so later resolution does not overwrite
			// it.
			AppearancePropFlags transFlags = AppearancePropFlags.BackColor;

			ResolutionOrderInfo orderInfo = AppStyling.ComponentRole.GetResolutionOrderInfo(this.ComponentRole);
			UIRole role = this.GetRole(TabManager.TabRole.TabItemArea);

			// The item-area role is consulted only when the resolution order uses app styling
			// before or after the control's own settings.
			if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// transparent only if no back color
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && ((transFlags & requestedProps) != 0))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~transFlags;
			}
		}

		TabStyle ITabProvider.Style
		{
			get
			{
				TabStyle tabStyle = TabStyle.ObjectTab;

				if ( null != this.Manager )
					tabStyle = this.Manager.UnpinnedTabStyleResolved;

				return tabStyle;
			}
		}

		TabLayoutStyle ITabProvider.TabLayoutStyle
		{
			get
			{
				// With no manager, tabs are compressed; they auto-size only when a manager exists
				// and compression is turned off.
				return null != this.Manager && !this.Manager.CompressUnpinnedTabs ? TabLayoutStyle.SingleRowAutoSize : TabLayoutStyle.SingleRowCompressed;
			}
		}

		TabOrientation ITabProvider.TabOrientation
		{
			get
			{
				// Tabs sit on the side facing the document area: a pane docked left shows tabs on
				// its right edge, docked top shows them at the bottom, and so on; bottom docking
				// and unknown locations use top.
				DockAreaPane area = this.Group.DockAreaPane;

				if ( null == area )
					return TabOrientation.Default;

				switch ( area.DockedLocation )
				{
					case DockedLocation.DockedLeft:
						return TabOrientation.RightTop;
					case DockedLocation.DockedRight:
						return TabOrientation.LeftBottom;
					case DockedLocation.DockedTop:
						return TabOrientation.BottomLeft;
					case DockedLocation.DockedBottom:
					default:
						return TabOrientation.TopLeft;
				}
			}
		}

		int ITabProvider.VisibleTabsCount
		{
			get 
			{
				int visibleCount = 0;
				
				// Closed panes are skipped even if the tab item itself reports visible, so the
				// count can be lower than the number of visible tab items.
				foreach ( DockablePaneBase pane in this.Tabs )
				{
					if ( !pane.Closed && ((ITabItem)pane).Visible )
						visibleCount++;
				}

				return visibleCount;
			}
		}

		#endregion //ITabProvider Members

		#region DefaultSelectedTabItem

		/// <summary>
		/// Returns the default tab that should be activated when the selected/ActiveTab property is null.
		/// </summary>
		protected override ITabItem DefaultSelectedTabItem
		{
			// With no selected tab, the first visible one is used, so hidden tabs are never chosen
			// by default.
			get { return this.FirstVisibleTabItem; }
		}

		#endregion //DefaultSelectedTabItem

		#region TextOrientation

		/// <summary>
		/// Gets the <see cref="TextOrientation"/> which determines the text orientation of the tab text for regular tabs.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the value is set to <see cref="TextOrientation.Default"/>, the orientation is determined by the TabOrientation property.</para>
		/// <para class="body">With <see cref="TextOrientation.VerticalLeftFacing"/> and <see cref="TextOrientation.VerticalRightFacing"/>, the text is 
		/// rotated by 90 degrees clockwise and counter clockwise, respectively, with out flipping the text.</para>
		/// <para class="body">With <see cref="TextOrientation.VerticalRightFacing2010"/> and <see cref="TextOrientation.VerticalLeftFacing2010"/>, the text 
		/// is rotated clockwise and counter clockwise, respectively, with the text similar to Office 2010 style.</para>
		/// <para class="body">The tab style needs to be set to a value less than or equal to <see cref="TabStyle.UltraFlat"/> for this feature to work.</para>
		/// </remarks>
		/// <value>Determines the text orientation of the tab text.</value>
		/// <seealso cref="TextOrientation"/>
		TextOrientation ITabProvider.TextOrientation
		{
			get
			{
				DockAreaPane areaPane = this.Group.DockAreaPane;

				// Only right-docked panes get vertical right-facing text; all other sides and an
				// unattached group keep the default, which follows tab orientation.
				if (areaPane == null || areaPane.DockedLocation != DockedLocation.DockedRight)
					return TextOrientation.Default;

				return TextOrientation.VerticalRightFacing;
			}
		}

		#endregion // TextOrientation 
		
		#region Role/StyleUtils

		internal override StyleUtils.Role DefaultTabItemRole
		{
			get
			{
				// The tab item role follows the resolved orientation; GetRole maps the item area
				// the same way, so both must change together.
				switch (this.TabOrientationResolved)
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						return StyleUtils.Role.UnpinnedTabItemVertLeft;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return StyleUtils.Role.UnpinnedTabItemVertRight;

					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return StyleUtils.Role.UnpinnedTabItemHorzBottom;

					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					default:
						return StyleUtils.Role.UnpinnedTabItemHorzTop;
				}
			}
		} 

		#endregion //Role/StyleUtils

		#region AdjustSelectedTabItemZOrder

		/// <summary>
		/// Indicates whether the z-order of the selected tab item should be adjusted.
		/// </summary>
		protected override bool AdjustSelectedTabItemZOrder
		{
			get
			{
				// Manager is read without a null check here, unlike the overlap properties below;
				// VS2008 window style turns off raising the selected tab.
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved )
					return false;

				return base.AdjustSelectedTabItemZOrder;
			}
		}

		#endregion //AdjustSelectedTabItemZOrder

		#region GetTabItemUIElement

		/// <summary>
		/// Returns the tab item ui element for the specified tab item. State of the ui element is
		/// controlled by the state parameter.
		/// </summary>
		/// <param name="tab">ITabItem whose UIElement is to be returned.</param>
		/// <param name="parentElement">The parent element. Receieved in GetTabItemUIElements method.</param>
		/// <param name="newElement">The element that needs to be used if it's not null.</param>
		/// <param name="state">The state of the UIElement to be returned.</param>
		[SuppressMessage("Microsoft.Security", "CA2136:TransparentMethodsMustNotSatisfyLinkDemandsFxCopRule", Justification = "Calling TabItemUIElement constructor which has similar link demand as this method.")]
		protected override UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement newElement, TabState state)
		{
			// Only the VS2008 window style with a non-flat tab style gets the special element;
			// every other combination uses the base element unchanged.
			if (this.StyleResolved == TabStyle.Flat || 
				WindowStyle.VisualStudio2008 != this.Manager.WindowStyleResolved)
				return base.GetTabItemUIElement(tab, parentElement, newElement, state);

			VS2008TabItemUIElement tabElem = newElement as VS2008TabItemUIElement;

			// A recycled element is reused only if it is the VS2008 type and not disposed;
			// otherwise a new one is built, so a base-type element passed in is never reused here.
			if (null == tabElem || tabElem.Disposed)
				tabElem = new VS2008TabItemUIElement(parentElement, tab, this);
			else
				tabElem.TabItem = tab;

			return tabElem;
		} 
		#endregion //GetTabItemUIElement

		#region Misc

		/// <summary>
		/// Activates / selects the specified unpinned tabitem if not already selected.
		/// </summary>
		/// <param name="tab">tab to be selected.</param>
		protected override void AutoSelectTab(ITabItem tab)
		{
			// Do not auto select if there is an unpinned drop down open
			if (this.Manager != null && this.Manager.IsDropDownOpen == true)
				return;

			// The base selection runs only when no hover action is set; with Flyout or
			// DisplayToolTip the action below is the response.
			if ( null == this.Manager || UnpinnedTabHoverAction.None == this.Manager.UnpinnedTabHoverAction )
				base.AutoSelectTab( tab );

			// Force flyout on mouse enter.
			// 
			DockableControlPane pane = tab as DockableControlPane;
			if ( null != pane && pane.IsUnpinned )
			{
				// Manager is non-null here, since an unpinned pane came through the check above
				// only when the manager exists or the base call path was taken; a null manager
				// with an unpinned pane would fail on this line.
				switch ( this.Manager.UnpinnedTabHoverAction )
				{
					case UnpinnedTabHoverAction.Flyout:
						// The second argument is false on hover and true on click, so a hover
						// flyout differs from a click flyout in that flag only.
						pane.Flyout( true, false );
						break;
					case UnpinnedTabHoverAction.DisplayToolTip:
						string tip = pane.ToolTipTab;
						// A null tab tooltip falls back to the resolved tab text, so a tooltip
						// always has text; an empty string is shown as given.
						if ( null == tip )
							tip = pane.TextTabResolved;

						this.Manager.ShowUnpinnedToolTip( pane, tip );
						break;
					case UnpinnedTabHoverAction.None:
						break;
				}
			}
		}

		/// <summary>
		/// Called when the specified tab is clicked.
		/// </summary>
		/// <param name="tab">Tab</param>
		protected override void TabClick(ITabItem tab)
		{
			base.TabClick(tab);

			DockableControlPane pane = tab as DockableControlPane;

			if (null == pane)
				return;

			// Clicking flies out any control pane, pinned state not checked, after the base click
			// handling.
			pane.Flyout(true, true);
		}

		/// <summary>
		/// Called after the mouse enters the specified tab's UI Element.
		/// </summary>
		/// <param name="tab">Tab instance.</param>
		protected override void MouseEnterTab( ITabItem tab )
		{
			base.MouseEnterTab( tab );

			UltraDockManager manager = this.Manager;
			if ( null != manager && null != manager.AutoHideControl )
				manager.AutoHideControl.MouseEnterAutoHideTab( tab as DockableControlPane );
		}

		/// <summary>
		/// Called after the mouse leaves the specified tab's UI element.
		/// </summary>
		/// <param name="tab">Tab instance.</param>
		protected override void MouseLeaveTab( ITabItem tab )
		{
			base.MouseLeaveTab( tab );

			UltraDockManager manager = this.Manager;
			if ( null != manager && null != manager.AutoHideControl )
				manager.AutoHideControl.MouseLeaveAutoHideTab( tab as DockableControlPane );
		}

		#endregion //Misc

		#region Overrides

		#region TabLineHieght
		/// <summary>
		/// Indicates the height of the tab line (provided UseTabLine property is true and 
		/// the TabStyle property is IE7).
		/// </summary>
		protected override int TabLineHeight
		{
			get
			{
				// No tab line is drawn for unpinned tabs, whatever the style.
				return 0;
			}
		}

		#region SpaceBeforeTabs
		/// <summary>
		/// Indicates the empty space before the first tab in the tabs area.
		/// </summary>
		protected override int SpaceBeforeTabs
		{
			get
			{
				// Leading space is kept only for VS2005 and IE7 styles; all others start the first
				// tab at the edge, e.g. 0 pixels for ObjectTab.
				switch( ((ITabProvider)this).Style )
				{
					case TabStyle.VisualStudio2005:
					case TabStyle.IE7:
						return base.SpaceBeforeTabs;
					default:
						return 0;
				}
			}
		} 
		#endregion //SpaceBeforeTabs

		#region SpaceAfterTabs
		/// <summary>
		/// Indicates the empty space after the last tab in the tabs area/.
		/// </summary>
		protected override int SpaceAfterTabs
		{
			get
			{
				// Trailing space follows the same rule as the leading space.
				switch( ((ITabProvider)this).Style )
				{
					case TabStyle.VisualStudio2005:
					case TabStyle.IE7:
						return base.SpaceAfterTabs;
					default:
						return 0;
				}
			}
		} 
		#endregion //SpaceAfterTabs
		#endregion //TabLineHieght

		#region SelectedTabOverlapBefore
		/// <summary>
		/// Indicates the number of pixels by which the selected tab should overlap the 
		/// before tab i.e. the tab to its left/top. This is only applicable in flat, IE7 
		/// and VS2007 styles. Overlapping is useful for example in IE7 style, the selected
		/// tab overlaps the before and after tabs for gradient transion with the before and
		/// after tabs.
		/// </summary>
		protected override int SelectedTabOverlapBefore
		{
			get
			{
				if ( null == this.Manager )
					return base.SelectedTabOverlapBefore;

				// VS2008 window style lays the selected tab flush with its neighbours: no overlap
				// on either side and no extra height, so all tabs share one size.
				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved )
					return 0;
				else
					return base.SelectedTabOverlapBefore;
			}
		} 
		#endregion //SelectedTabOverlapBefore

		#region SelectedTabOverlapAfter
		/// <summary>
		/// Indicates the number of pixels by which the selected tab should overlap the 
		/// after tab i.e. the tab to its right/bottom. This is only applicable in flat, IE7 
		/// and VS2007 styles. Overlapping is useful for example in IE7 style, the selected
		/// tab overlaps the before and after tabs for gradient transion with the before and
		/// after tabs.
		/// </summary>
		protected override int SelectedTabOverlapAfter
		{
			get
			{
				if ( null == this.Manager )
					return base.SelectedTabOverlapAfter;

				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved )
					return 0;
				else
					return base.SelectedTabOverlapAfter;
			}
		} 
		#endregion //SelectedTabOverlapAfter

		#region SelectTabHeightIncrease
		/// <summary>
		/// Indicates the number of pixels by which the active/selected tab height should be larger.
		/// </summary>
		protected override int SelectTabHeightIncrease
		{
			get
			{
				if ( null == this.Manager )
					return base.SelectTabHeightIncrease;

				if ( WindowStyle.VisualStudio2008 == this.Manager.WindowStyleResolved )
					return 0;
				else
					return base.SelectTabHeightIncrease;
			}
		} 
		#endregion //SelectTabHeightIncrease

		#region ComponentRole
		/// <summary>
		/// Returns the role.
		/// </summary>
		protected override AppStyling.ComponentRole ComponentRole
		{
			get
			{
				// A null role means no app styling applies to these tabs.
				if ( this.Manager == null )
					return null;

				return this.Manager.ComponentRole;
			}
		}
		#endregion ComponentRole

		#region GetRole
		/// <summary>
		/// Returns the role object for the particular tab manager role value.
		/// </summary>
		/// <param name="role">The role for which the role object is to be returned.</param>
		/// <returns>The corresponding role object.</returns>
		protected override Infragistics.Win.AppStyling.UIRole GetRole( TabManager.TabRole role )
		{
			if ( role == TabManager.TabRole.TabItemArea )
			{
				switch ( this.TabOrientationResolved )
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:

						return StyleUtils.GetRole( this.Manager, StyleUtils.Role.UnpinnedTabItemAreaVertLeft );

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:

						return StyleUtils.GetRole( this.Manager, StyleUtils.Role.UnpinnedTabItemAreaVertRight );

					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:

						return StyleUtils.GetRole( this.Manager, StyleUtils.Role.UnpinnedTabItemAreaHorzBottom );
						
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					default:

						return StyleUtils.GetRole( this.Manager, StyleUtils.Role.UnpinnedTabItemAreaHorzTop );
				}
			}

			return base.GetRole( role );
		}
		#endregion //GetRole

		#region GetTabItemRole
		/// <summary>
		/// Returns the tab item role for the specified tab item.
		/// </summary>
		/// <param name="item">Tab Item to be overridden.</param>
		/// <returns>Tab item role for the specified tab item.</returns>
		protected override Infragistics.Win.AppStyling.UIRole GetTabItemRole( ITabItem item )
		{
			// Every tab item gets the same role, chosen by orientation; the item itself does not
			// affect it.
			return StyleUtils.GetRole( this.Manager, this.DefaultTabItemRole );
		}
		#endregion //GetTabItemRole

		#endregion //Overrides
	}

	#region Class VS2008TabItemUIElement
	internal class VS2008TabItemUIElement : TabItemUIElement
	{
		public VS2008TabItemUIElement( UIElement parent, ITabItem tab, TabManager tabManager )
			: base( parent, tab, tabManager )
		{ }

#pragma warning disable 618

		protected override TabState ThemedTabItemState
		{
			// Unset the Active state bit that is set in the base.
			get { return base.ThemedTabItemState & ~TabState.Active; }
		}

#pragma warning restore 618
	}
	#endregion // Class VS2008TabItemUIElement
}
