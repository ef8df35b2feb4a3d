using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A UIElement object that represents the control area of an UltraDockablePane.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The PaneControlAreaUIElement object represents the control area of an UltraDockablePane. It is a child element of the PaneUIElement object. If the UltraDockablePane contains child UltraDockablePanes inside of it, the PaneControlAreaUIElement is the area that will contain the UIElements and child UltraDockablePanes (if any). The PaneControlAreaUIElement is located below the caption area of the UltraDockablePane.
	/// </p>
	/// <p class="body">
	/// PaneControlAreaUIElements can be added to the UIElements collection of a PaneUIElement.
	/// </p>
	/// </remarks>
	public class PaneControlAreaUIElement : Infragistics.Win.UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PaneControlAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element</param>
		public PaneControlAreaUIElement (UIElement parent)
			: base(parent)
		{
		}

		private DockablePaneBase Pane
		{
			get
			{
				return this.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
			}
		}

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{ 
			get 
			{
                DockablePaneBase pane = this.Pane;
                if (pane != null)
                    return pane.SettingsResolved.BorderStylePane;

                return UIElementBorderStyle.None;
			} 
		}

		
		/// <summary>
		/// Returns the UIRole object that should be used by the <see cref="UIElement"/>.
		/// </summary>
		/// <remarks><seealso cref="UIElement.UIRole"/>, <seealso cref="UIRole"/>, <seealso cref="UIRoleCollection"/></remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                DockablePaneBase pane = this.Pane;
                return pane == null ? null : pane.UIRoleContentArea;
			}
		}


		/// <summary>
		///   Initializes the appearance for the UIElement based on the element and its context</summary>
		/// <param name="appearance">
		/// <p>The appearance object to modify (passed by reference). Pass only the object reference and do not set the parameter properties.</p>
		/// </param>
		/// <param name="requestedProps">
		/// <p>Flags specifying the properties being requested.</p>
		/// </param>
		/// <remarks>
		/// <p class="body"><b>InitAppearance</b> is a method that the UIElement class calls in order to resolve the appearance for the UIElement. The UltraWinGrid adds new elements for rows, cells, headers, etc. As these elements encounter drawing situations, they will resolve the appearance for themselves by calling this method. This method can be overridden if a special appearance resolution is required.</p>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            DockablePaneBase pane = this.Pane;

            if (pane != null)
                pane.SettingsResolved.ResolvePaneAppearance(ref appearance, ref requestedProps, pane.IsActive);
			
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Positions all child elements of this element.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The PositionChildElements method is invoked when one of the child elements is added, deleted, their order changed, or when the bounding rectangle of the element is modified. The PositionChildElements method is present to allow some child classes to override this method and position the elements differently.
		/// </p>
		/// </remarks>
		protected override void PositionChildElements()
		{
			// The old children are detached, and reusable ones are pulled back out of this list.
			// If the method returns early, the element is left with no children.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

            DockablePaneBase pane = this.Pane;

            if (pane == null || pane.Manager == null)
                return;

			// Work out available area
			Rectangle elementRect = this.RectInsideBorders;

			PaneSettingsResolved paneSettings = pane.SettingsResolved;

			int paddingLeft   = paneSettings.PaddingLeft;
			int paddingRight  = paneSettings.PaddingRight;
			int paddingBottom = paneSettings.PaddingBottom;
			int paddingTop    = paneSettings.PaddingTop;

			// Padding shrinks the area before it moves. For example, 100x80 with left 2, right 3,
			// top 4 and bottom 5 becomes 95x71 with the origin moved by (2, 4).
			elementRect.Width  -= paddingLeft + paddingRight;
			elementRect.Height -= paddingTop  + paddingBottom;

			elementRect.X += paddingLeft;
			elementRect.Y  = elementRect.Y + paddingTop;

            if (pane as DockableGroupPane != null)
			{
				// Group pane
				this.PositionChildPanes(elementRect, (DockableGroupPane)pane, oldElements);
			}
            else if (pane as DockableControlPane != null)
			{
				// Control pane
				this.PositionChildControl(elementRect, (DockableControlPane)pane);
			}
		}


		/// <summary>
		/// Positions the child control pane.
		/// </summary>
		/// <param name="workRect">Working rect</param>
		/// <param name="pane">Control pane</param>
		private void PositionChildControl(Rectangle workRect, DockableControlPane pane)
		{
			Control ctrl = pane.Control;

			if (ctrl == null)
				return;

            // The hosted control is reparented whenever it is not a direct child of this element's
            // control, not merely whenever it is outside it.
            if (!base.Control.Contains(ctrl) || Utilities.GetParent(ctrl) != base.Control)
				pane.Manager.ReparentControl(ctrl, base.Control);
			
			// Bounds are set only on a live, created control whose handle exists. Otherwise the
			// control keeps its old bounds until a later layout pass.
			if (pane.Control.IsHandleCreated && !pane.Control.IsDisposed && !pane.Control.Disposing && pane.Control.Created)
			{
				try
				{
					pane.Control.Bounds = workRect;

					// Invalidate the overlay control with a delay to avoid
					// endless invalidation loops.
					pane.Manager.DelayInvalidateOverlayControl();
				}
				catch {
				}
			}
		}


		/// <summary>
		/// Positions the child panes.
		/// </summary>
		/// <param name="workRect">Working rect</param>
		/// <param name="group">Group pane</param>
		/// <param name="oldElements">Old elements</param>
		private void PositionChildPanes(Rectangle workRect, DockableGroupPane group, UIElementsCollection oldElements)
		{
			switch (group.ChildPaneStyle) 
			{
				case ChildPaneStyle.HorizontalSplit:
					PositionSplitPanes(workRect, group, false, oldElements);
					break;

				case ChildPaneStyle.VerticalSplit:
					PositionSplitPanes(workRect, group, true, oldElements);
					break;

				case ChildPaneStyle.TabGroup:
					PositionTabPanes(workRect, group, oldElements);
					break;

				case ChildPaneStyle.SlidingGroup:
					PositionSlidingGroupPanes(workRect, group, oldElements);
					break;
			}
		}

		/// <summary>
		/// Gets the Infragistics.Win.UltraWinTabs.TabLocation corresponding to the specified Location.
		/// </summary>
		/// <param name="location">The Location enumeration value.</param>
		/// <returns>The Infragistics.Win.UltraWinTabs.TabLocation enumeration value.</returns>
		private Infragistics.Win.UltraWinTabs.TabLocation GetTabLocation(Location location)
		{
			switch(location)
			{
				case Location.Left:
					return Infragistics.Win.UltraWinTabs.TabLocation.Left;
				case Location.Right:
					return Infragistics.Win.UltraWinTabs.TabLocation.Right;
				case Location.Top:
					return Infragistics.Win.UltraWinTabs.TabLocation.Top;

				case Location.Default:
				case Location.Bottom:
				default:
					return Win.UltraWinTabs.TabLocation.Bottom;
			}
		}

		/// <summary>
		/// Positions any tab group pane's immediate child panes and its control.
		/// </summary>
		/// <param name="workRect">The working rect.</param>
		/// <param name="group">The group element.</param>
		/// <param name="oldElements">A collection of previously allocated elements.</param>
		/// <remarks>
		/// <p class="body">This method is responsible for positioning the tabs, if available, and positioning the selected pane.</p>
		/// </remarks>
		private void PositionTabPanes(Rectangle workRect, DockableGroupPane group, UIElementsCollection oldElements)
		{			
			// A tab strip appears only when more than one pane is visible. A single pane fills the
			// whole area with no tabs.
			if (group.Panes.GetVisibleCount() > 1)
			{
				UIElement tabUI = UIElement.ExtractExistingElement(oldElements, typeof(Infragistics.Win.UltraWinTabs.TabGroupUIElement), true);

				// A reused tab element is kept only if it belongs to this group's tab manager,
				// because one element can serve just one manager.
				if (tabUI == null
					||
					// Make sure the element's tab manager is the same as ours since
					// one element can only support one tab manager at a time.
					tabUI is Infragistics.Win.UltraWinTabs.TabGroupUIElement && ((Infragistics.Win.UltraWinTabs.TabGroupUIElement)tabUI).TabManager != group.TabInfo)
					tabUI = group.TabInfo.CreateTabAreaUIElement(this);
						
				Location tabLocation = group.GroupSettingsResolved.TabLocation;
				bool     vertical    = group.GroupSettingsResolved.IsVerticalTab;

				// The available size has to be set first, because the tab area size that follows
				// depends on it.
				group.TabInfo.AvailableSize = workRect.Size;
				
				// calculate the tabs region
				int tabAreaExtent = vertical? group.TabInfo.TabAreaSize.Width: group.TabInfo.TabAreaSize.Height;

				// size the tabs accordingly
				Size tabSize = vertical ? 
					new Size(Math.Min(tabAreaExtent, workRect.Width), workRect.Height):
					new Size(workRect.Width, Math.Min(tabAreaExtent, workRect.Height));

				switch(tabLocation)
				{
					case Location.Left:
						tabUI.Rect = new Rectangle(workRect.X, workRect.Y, tabSize.Width, tabSize.Height);				
						workRect.Width -= tabSize.Width;
						workRect.X += tabSize.Width;
						break;

					case Location.Top:
						tabUI.Rect = new Rectangle(workRect.X, workRect.Y, tabSize.Width, tabSize.Height);				
						workRect.Height -= tabSize.Height;
						workRect.Y += tabSize.Height;
						break;

					// Tabs on the right or bottom take space from the far edge, so only the size
					// shrinks and the origin stays put.
					case Location.Right:
						tabUI.Rect = new Rectangle(workRect.Right - tabSize.Width, workRect.Y, tabSize.Width, tabSize.Height);				
						workRect.Width -= tabSize.Width;
						break;

					case Location.Bottom:
						tabUI.Rect = new Rectangle(workRect.X, workRect.Bottom - tabSize.Height, tabSize.Width, tabSize.Height);
						workRect.Height -= tabSize.Height;
						break;
				}

				this.ChildElements.Add(tabUI);
			}

			DockablePaneBase	selectablePane = null;

			if (workRect.Width > 0 && workRect.Height > 0)
			{
				// The pane falls back from the selected tab to the first visible one. If there is
				// neither, nothing is placed and no controls are hidden.
				selectablePane = group.SelectedTabPane;

				if (selectablePane == null)
					selectablePane = group.FirstVisiblePane;

				if (selectablePane == null)
					// if no selected pane and no visible panes then exit
					return;
		
				// if the selectable contains a control it must be a
				// control pane so make sure the UI element is the
				// right type. if not recreate it
				bool requiresControlPane = selectablePane as DockableControlPane != null;

				if (requiresControlPane)
				{
					DockableWindowPlaceholderUIElement	placeholder = 
						UIElement.ExtractExistingElement(
							oldElements, 
							typeof(DockableWindowPlaceholderUIElement),
							true) as DockableWindowPlaceholderUIElement;

					if (placeholder == null)
						// create placeholder element for control pane
						placeholder = new DockableWindowPlaceholderUIElement((DockableControlPane)selectablePane, this);
					else
						placeholder.Initialize((DockableControlPane)selectablePane);

					placeholder.Rect = workRect;
					this.ChildElements.Add(placeholder);
				}
				else
				{
					// container panes have overlays so create a pane element for them
					PaneUIElement paneUI = null;

					if (paneUI == null)
						paneUI = new PaneUIElement(this);

					paneUI.Initialize(selectablePane);
					paneUI.Rect = workRect;	
					ChildElements.Add(paneUI);
				}
			}

			// verify these new elements so we can determine their visibility
			this.VerifyChildElements(true);
			
			// hide controls of the visible panes that are not displayed
			foreach (DockablePaneBase pane in group.Panes)
			{
				// Every visible pane except the displayed one has its controls hidden. When the
				// work area is empty, selectablePane stays null and all of them are hidden.
				if (pane.IsVisible && pane != selectablePane)
					pane.HideControls();
			}
		}


		/// <summary>
		/// Places visible children one after another along the orientation. Vertical means side by
		/// side, each one taking the full height.
		/// </summary>
		private void PositionSlidingGroupPanes(Rectangle workRect, DockableGroupPane group, UIElementsCollection oldElements)
		{
			bool vertical = group.GroupSettingsResolved.SlidingGroupOrientation == DefaultableOrientation.Vertical;

			foreach(DockablePaneBase pane in group.Panes)
			{
				if(!pane.IsVisible)
					continue;

				// Once the area is used up, any remaining visible panes only have their controls
				// hidden and get no element.
				if(workRect.Width <= 0 || workRect.Height <= 0)
				{
					pane.HideControls();
					continue;
				}

				// Limit the width or height depending
				// on our orientation
				//
				Rectangle paneRect = 
					new Rectangle( 
					workRect.Location, 
					pane.DisplaySize );

				// A pane keeps its own size only along the stacking axis. On the other axis it
				// always fills the work area.
				if (paneRect.Width > workRect.Width || !vertical)
					paneRect.Width = workRect.Width;

				if (paneRect.Height > workRect.Height || vertical)
					paneRect.Height = workRect.Height;

				if(pane as DockableGroupPane != null)
				{
					// create PaneUIElement
					PaneUIElement paneElem = UIElement.ExtractExistingElement(oldElements, typeof(PaneUIElement), true) as PaneUIElement;

					if (paneElem == null)
						paneElem = new PaneUIElement(this);

					paneElem.Initialize(pane);
					paneElem.Rect = paneRect;

					this.ChildElements.Add(paneElem);
				}
				else
				{
					if(!(pane is DockableControlPane))
						continue;

					// create placeholder element for control pane
					DockableWindowPlaceholderUIElement placeholder = UIElement.ExtractExistingElement(oldElements, typeof(DockableWindowPlaceholderUIElement), true) as DockableWindowPlaceholderUIElement;
					if (placeholder == null)
						placeholder = new DockableWindowPlaceholderUIElement((DockableControlPane)pane, this);
					else
						placeholder.Initialize((DockableControlPane)pane);

					placeholder.Rect = paneRect;
					this.ChildElements.Add(placeholder);
				}

				if (vertical)
				{
					workRect.X += paneRect.Width;
					workRect.Width -= paneRect.Width;
				}
				else
				{
					workRect.Y += paneRect.Height;
					workRect.Height -= paneRect.Height;
				}
			}
		}


		/// <summary>
		/// Positions any split pane's immediate child panes and its control.
		/// </summary>
		/// <param name="workRect">The working rect.</param>
		/// <param name="group">The group element.</param>
		/// <param name="verticalSplit">Specifies whether to split vertically or horizontally.</param>
		/// <param name="oldElements">A collection of previously allocated elements.</param>
		private void PositionSplitPanes( Rectangle workRect, DockableGroupPane group, bool verticalSplit, UIElementsCollection oldElements )
		{
			// With no child controls on the hosting control, no layout is done and the children
			// stay empty.
			if ( this.Control.Controls.Count == 0 )
				return;

			// This counts the visible panes still to place. Reaching zero marks the last pane,
			// which takes all the space that remains.
			int			nBarsRemaininginGroup = group.Panes.GetVisibleCount();
			DockablePaneBase lastPane = null;	

			foreach (DockablePaneBase pane in group.Panes)
			{
				if (!pane.IsVisible)
					continue;

				if ( workRect.Height <= 0 || workRect.Width <= 0)
				{
					pane.HideControls();
					continue;
				}

				// The count drops before the size check, so for the last pane the count is already
				// zero at that test.
				--nBarsRemaininginGroup;

				// Add Splitter Bar
				if (lastPane != null)
					PositionSplitterBar(ref workRect, lastPane, pane, verticalSplit, oldElements);

				if ( workRect.Height <= 0 || workRect.Width <= 0)
				{
					pane.HideControls();
					continue;
				}

				Rectangle paneRect = 
					new Rectangle( 
					workRect.Location, 
					new Size(0,0) );


				Size size = pane.DisplaySize;

				if ( verticalSplit)
				{
					paneRect.Height = workRect.Height;

					// Only the last pane stretches. For example, with three panes at widths 50, 60
					// and 70 in a 200-wide area and 4-pixel splitters, they get 50, 60 and 82.
					if ( nBarsRemaininginGroup == 0 || size.Width > workRect.Width)
						paneRect.Width = workRect.Width;
					else
						paneRect.Width = size.Width;
				}
				else
				{
					paneRect.Width = workRect.Width;

					if ( nBarsRemaininginGroup == 0 || size.Height > workRect.Height)
						paneRect.Height = workRect.Height;
					else
						paneRect.Height = size.Height;
				}

				if ( pane is DockableControlPane )
				{
					// add placeholder
					DockableWindowPlaceholderUIElement placeholder = UIElement.ExtractExistingElement(oldElements, typeof(DockableWindowPlaceholderUIElement), true) as DockableWindowPlaceholderUIElement;
					if (placeholder == null)
						placeholder = new DockableWindowPlaceholderUIElement((DockableControlPane)pane, this);
					else
						placeholder.Initialize((DockableControlPane)pane);

					placeholder.Rect = paneRect;
					// add this element
					this.ChildElements.Add( placeholder );
				}
				else 
				{
					// else if pane is a container pane add a container element
					// (this is where we can reuse the class between groups and groupsplits)
					PaneUIElement paneUI = UIElement.ExtractExistingElement(oldElements, typeof(PaneUIElement), true) as PaneUIElement;
					if (paneUI == null)
						paneUI = new PaneUIElement(this);
					paneUI.Initialize(pane);
					paneUI.Rect = paneRect;	

					// add this element
					this.ChildElements.Add(paneUI);
				}

				// Update the last pane
				lastPane = pane;

				// Reset work area
				if ( verticalSplit )
				{
					workRect.X += paneRect.Width;
					workRect.Width -= paneRect.Width;
				}
				else
				{
					workRect.Y += paneRect.Height;
					workRect.Height -= paneRect.Height;
				}
			}
		}


		private void PositionSplitterBar(ref Rectangle workRect, DockablePaneBase paneBefore, DockablePaneBase paneAfter, bool verticalSplitter, UIElementsCollection oldElements)
		{
			PaneSplitterUIElement splitter = UIElement.ExtractExistingElement(oldElements, typeof(PaneSplitterUIElement), true) as PaneSplitterUIElement;
			// A cached splitter is reused only if it has the same orientation. Otherwise a new one
			// is built with both neighbouring panes.
			if (splitter == null || splitter.IsVerticalSplitterBar != verticalSplitter)
				splitter = new PaneSplitterUIElement(this, verticalSplitter, paneBefore, paneAfter);
			else
				splitter.Initialize(paneBefore, paneAfter);

			// A vertical splitter is a bar as wide as the manager's splitter width and as tall as
			// the work area. A horizontal one is the reverse.
			int splitWidth  = verticalSplitter ? paneBefore.Manager.SplitterBarWidth : workRect.Width;
			int splitHeight = verticalSplitter ? workRect.Height : paneBefore.Manager.SplitterBarWidth;

			Rectangle splitterRect = new Rectangle(workRect.X, workRect.Y, splitWidth, splitHeight);
			if (verticalSplitter)
			{
				workRect.X     += splitterRect.Width;
				workRect.Width -= splitterRect.Width;
			}
			else
			{
				workRect.Y      += splitterRect.Height;
				workRect.Height -= splitterRect.Height;
			}
			splitter.Rect = splitterRect;
			this.ChildElements.Add(splitter);
		}
	}
}
