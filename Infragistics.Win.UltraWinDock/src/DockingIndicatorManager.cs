/*
 * Creates, positions, shows, hides and disposes the floating indicator forms that appear while a
 * dockable pane is dragged, and reports which indicator and target location the cursor currently
 * selects. The drag manager supplies the dragged pane and drop validity and displays each form,
 * while the dock manager supplies the host control and the bounds of the inner unpinned tab area
 * and inner dock area. Hit testing in PaneUnderCursor sets the splitter-bar flag that
 * ControlUnderCursor reads right after, and ControlUnderCursor records the control it finds so
 * ShouldRecreateDockingIndicators can detect a change. Each show, hide, reshow or destroy pass is
 * bracketed by BeforeIndicatorFormPaint and AfterIndicatorFormPaint.
 */
namespace Infragistics.Win.UltraWinDock
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security.Permissions;
	using Infragistics.Win.UltraWinTabs;

    /// <summary>
	/// A class that manages the lifetime of the indicator forms.
	/// </summary>
	internal class DockingIndicatorManager
	{
		#region Constants

		/// <summary>
		/// Sentinel meaning no position has been set, so CurrentMousePosition falls back to the
		/// live mouse position; assigning this value again restores that fallback.
		/// </summary>
		internal static readonly Point DefaultCurrentMousePosition = new Point(-10000, -10000);

		#endregion Constants

		#region Private Member Variables

		private UltraDockManager				dockManager;
		/// <summary>
		/// Forms added through AddIndicator; CreateDockingIndicator reuses an entry with a matching
		/// position instead of building another. The capacity of five covers the center and the
		/// four side positions.
		/// </summary>
		private ArrayList						indicators					= new ArrayList(5);
		/// <summary>
		/// Created lazily by IndicatorsComparer and shared by every sort of the list.
		/// </summary>
		private DockingIndicatorComparer		comparer					= null;
		private DragManager						dragManager					= null;
		/// <summary>
		/// Written by the ControlUnderCursor getter and cleared after each hide or destroy pass, so
		/// the next recreate check sees a changed control.
		/// </summary>
		private Control							prevControlUnderCursor		= null;
		/// <summary>
		/// Set as a side effect of PaneUnderCursor; ControlUnderCursor must read it only after that
		/// getter has run.
		/// </summary>
		private bool							isCursorOverSplitterBar;
		private Point							currentMousePosition		= DefaultCurrentMousePosition;

		#endregion Private Member Variables

		#region Constructor

		internal DockingIndicatorManager(UltraDockManager dockManager, DragManager dragManager)
		{
			this.dockManager		= dockManager;
			this.dragManager		= dragManager;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Scans the list in its stored order and returns a snapshot for the first visible
		/// indicator whose DockTarget is not None, or null when no visible indicator has a target.
		/// Each call repeats the hit test in PaneUnderCursor.
		/// </summary>
		internal DockingIndicatorInfo ActiveIndicatorInfo
		{
			get
			{
				foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
				{
					if (indicator.Visible)
					{
						DockTarget dockTarget = indicator.DockTarget;
						if (dockTarget != DockTarget.None)
							return new DockingIndicatorInfo(dockTarget, indicator.Position, this.PaneUnderCursor, this.GetDockedLocation(indicator, dockTarget));
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Resolves the control that owns the element of the pane under the cursor. When no pane is
		/// found, the host control is used unless the cursor is over a splitter bar, in which case
		/// the result is null.
		/// </summary>
		internal Control ControlUnderCursor
		{
			get
			{
				Control control = null;
				DockablePaneBase paneUnderCursor = this.PaneUnderCursor;

				UIElement element = paneUnderCursor == null ? null : paneUnderCursor.Element;

				if (element != null)
					control = element.Control;

				// The splitter flag read here was just set by the PaneUnderCursor call above, so
				// the order of these steps matters.
				if (control == null && !this.isCursorOverSplitterBar)
					control = this.dockManager.HostControl;

				// Recording the result here is a side effect of the getter, and
				// ShouldRecreateDockingIndicators relies on it.
				if (this.prevControlUnderCursor != control)
					this.prevControlUnderCursor = control;

				return control;
			}
		}


		internal Point CurrentMousePosition
		{
			get 
			{
				if ( this.currentMousePosition == DefaultCurrentMousePosition )
					return Control.MousePosition;
				
				return this.currentMousePosition; 
			}
			set { this.currentMousePosition = value; }
		}

		/// <summary>
		/// Inside the inner unpinned tab area, the result is GlobalAndCentral when the cursor is
		/// also over the inner dock area or over a pane, and Global otherwise. Outside that area,
		/// only a floating pane under the cursor yields Central, and every other case yields None,
		/// including a missing host control.
		/// </summary>
		internal DockingIndicators DockingIndicatorsToDisplay
		{
			get
			{
				if (this.dockManager.HostControl == null)
					return DockingIndicators.None;

				// The host's client coordinates are the ones the dock manager's area bounds are
				// compared in.
				Point hostClientPoint = this.dockManager.HostControl.PointToClient(this.CurrentMousePosition);
				DockablePaneBase paneUnderCursor = this.PaneUnderCursor;

				if (this.dockManager.InnerUnpinnedTabAreaBounds.Contains(hostClientPoint))
				{
					if (this.IsCursorOverHostControl || paneUnderCursor != null)
						return DockingIndicators.GlobalAndCentral;

					return DockingIndicators.Global;
				}
				else if (paneUnderCursor != null && paneUnderCursor.DockedState == DockedState.Floating)
					return DockingIndicators.Central;

				return DockingIndicators.None;
			}
		}

		internal UltraDockManager DockManager
		{
			get { return this.dockManager; }
		}

		/// <summary>
		/// Hit tests at CurrentMousePosition for the pane a drop would target. It returns null over
		/// a splitter bar or empty space, and also when the only pane found is the dragged pane
		/// itself, unless that pane is a tab group.
		/// </summary>
		internal DockablePaneBase PaneUnderCursor
		{
			get
			{
				DockablePaneBase	paneUnderCursor			= null;
				WindowDockingArea	draggedPaneDockingArea	= null;

				// If dragged pane is a pane in a floating window, then its 
				// DockingArea will be the WindowHost of the floating window. We want to
				// prevent pane from being dropped into the area from which it was dragged.
				// 
				if (this.dragManager.DragPane is DockAreaPane)
					draggedPaneDockingArea = ((DockAreaPane)this.dragManager.DragPane).Container;

				// Auto-hide areas, unpinned tab areas and splitter bars are excluded from the
				// search. Passing the dragged pane's container and the dragged pane lets the
				// locator skip them.
				PaneLocator paneFinder = new PaneLocator(this.dockManager);
				paneFinder.IncludeControlPanes = true;

				// We do not support docking panes to the auto-hide control.
				paneFinder.IncludeAutoHideControl = false;

				paneFinder.IncludeUnpinnedTabAreas = false;
				paneFinder.IncludeSplitterBars = false;
				paneFinder.FindPaneElement(this.CurrentMousePosition, draggedPaneDockingArea, this.dragManager.DragPane);
				// Stored for ControlUnderCursor, which reads it only after this getter returns.
				this.isCursorOverSplitterBar = paneFinder.IsCursorOverSplitterBar;

				UIElement paneElement = paneFinder.Element;

				if (paneElement == null || this.isCursorOverSplitterBar)
					return null;

				// The second argument lets GetContext resolve the pane when the element hit is
				// only a child of the pane's element.
				paneUnderCursor = paneElement.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;

				// If the pane under the cursor happens to be a tabbed child, we'll need to get the selected
				// pane in the tab group.
				if (paneUnderCursor != null && paneUnderCursor.PaneStyle == ChildPaneStyle.TabGroup && !paneUnderCursor.IsSelectedTab && paneUnderCursor.Parent != null)
					paneUnderCursor = paneUnderCursor.Parent.SelectedTabPane;

				// When the cursor is on a tab group's own elements, or on a group pane other than
				// the dragged one, the selected tab of that group becomes the target. A group with
				// no selected tab stays as it is.
				if (paneElement is TabGroupUIElement ||			// elsewhere on the tab group
					paneElement is TabLineUIElement ||
					(paneUnderCursor is DockableGroupPane && paneUnderCursor != this.dragManager.DragPane))
				{
					DockableGroupPane tabGroup = paneUnderCursor as DockableGroupPane;

					if (tabGroup != null && tabGroup.SelectedTabPane != null)
						paneUnderCursor = tabGroup.SelectedTabPane;
				}

				// Don't consider the dragged pane the pane under the cursor unless it is a tab group.
				if (paneUnderCursor != null && paneUnderCursor == this.dragManager.DragPane && paneUnderCursor.PaneStyle != ChildPaneStyle.TabGroup)
					paneUnderCursor = null;

				return paneUnderCursor;
			}
		}

		#endregion Properties	

		#region Methods

		/// <summary>
		/// Returns the existing form for this position if the list already holds one, so repeated
		/// show passes reuse forms. Otherwise it builds the full form with unmanaged-code
		/// permission asserted when Utilities allows an assert. If that throws for any reason, it
		/// returns a DockingIndicatorFormUntrusted instead.
		/// </summary>
		private DockingIndicatorFormUntrusted CreateDockingIndicator(DockingIndicatorPosition position, DockingIndicatorFormUntrusted centerIndicatorForm)
		{
			if (this.indicators != null)
			{
				foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
				{
					if (indicator.Position == position)
						return indicator;
				}
			}

			SecurityPermission securityPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			try
			{
				if (Infragistics.Win.Utilities.CanAssert)
					securityPermission.Assert();

				return this.CreateDockingIndicatorUnsafe(position, centerIndicatorForm);
			}
			catch
			{
				return new DockingIndicatorFormUntrusted(this, position, centerIndicatorForm);
			} 
		}

		/// <summary>
		/// Create a new docking indicator window
		/// </summary>
		/// <param name="position">Indicator position</param>
		/// <param name="centerIndicatorForm">If the position is DockingIndicatorPosition.Center, pass null here. If the position is not 
		/// DockingIndicatorPosition.Center, pass the center indicator form. Indicator is receives its indicator type image from this 
		/// parameter.
		/// </param>
		/// <returns></returns>
		private DockingIndicatorFormUntrusted CreateDockingIndicatorUnsafe(DockingIndicatorPosition position, DockingIndicatorFormUntrusted centerIndicatorForm)
		{ 
			return new DockingIndicatorForm( this, position, centerIndicatorForm );
		}

		/// <summary>
		/// Adds the indicator to the list unless CreateDockingIndicator handed back one already in it.
		/// </summary>
		private void AddIndicator(DockingIndicatorFormUntrusted indicator)
		{
			if (!this.indicators.Contains(indicator))
				this.indicators.Add(indicator);
		}

		/// <summary>
		/// True once any form has been added, even if every form is now hidden, because hiding
		/// leaves entries in the list.
		/// </summary>
		internal bool IsDisplayingIndicators()
		{
			return this.indicators != null && this.indicators.Count > 0;
		}

		/// <summary>
		/// With an empty list, only None counts as displayed. Otherwise visibility is tallied by
		/// kind: GlobalAndCentral needs both kinds visible, Global needs a visible side form, and
		/// any other value, None included, reports whether a visible center form exists.
		/// </summary>
		internal bool IsDisplayingIndicators(DockingIndicators indicatorType)
		{
			if (!this.IsDisplayingIndicators())
				return indicatorType == DockingIndicators.None; 
			else
			{
				// Get the info about displayed indicators. 
				// 
				bool isDisplayingCenter		= false;
				bool isDisplayingNonCenter	= false;
				
				foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
				{
					if (indicator.Visible)
					{
						if (indicator.IsCenterIndicator)
							isDisplayingCenter = true;
						else
							isDisplayingNonCenter = true;
					}
				}

				switch (indicatorType)
				{
					case DockingIndicators.GlobalAndCentral:

						return isDisplayingCenter && isDisplayingNonCenter;
					
					case DockingIndicators.Global:
					
						return isDisplayingNonCenter;
					
					default:
					
						return isDisplayingCenter;
				}
			}
		}

		/// <summary>
		/// Returns true, meaning rebuild, when the control under the cursor has changed or the
		/// indicators now called for are not displayed.
		/// </summary>
		internal bool ShouldRecreateDockingIndicators(DockingIndicators indicators)
		{
			// The left operand is read before the ControlUnderCursor getter overwrites the field,
			// so this compares the previous control with the current one.
			if (this.prevControlUnderCursor == this.ControlUnderCursor && this.IsDisplayingIndicators(this.DockingIndicatorsToDisplay))
			{
				switch (indicators)
				{
					case DockingIndicators.None:
					case DockingIndicators.GlobalAndCentral:
						// Shouldn't be visible, and there's nothing to do with the already visible indicators.
						return false;
				}

				// For Global or Central, the answer is whether the set given by XOR-ing the
				// request with GlobalAndCentral is displayed.
				return this.IsDisplayingIndicators(indicators ^ DockingIndicators.GlobalAndCentral);
			}

			return true;
		}

		internal void DestroyDockingIndicators()
		{
			this.DestroyDockingIndicators(DockingIndicators.GlobalAndCentral);
		}

		/// <summary>
		/// GlobalAndCentral removes every form. Otherwise the Central bit selects the center form
		/// and the Global bit selects the side forms. Each removed form is closed and disposed.
		/// </summary>
		internal void DestroyDockingIndicators(DockingIndicators indicatorsToDestroy)
		{
			if (indicatorsToDestroy == DockingIndicators.None)
				return;

			this.BeforeIndicatorFormPaint();

			// Remove each indicator in reverse order. 
			for (int i = this.indicators.Count - 1; i > -1; i--)
			{
				DockingIndicatorFormUntrusted indicator = this.indicators[i] as DockingIndicatorFormUntrusted;

				if (indicator != null)
				{
					bool shouldDestroy = (indicatorsToDestroy == DockingIndicators.GlobalAndCentral) ||
						((indicatorsToDestroy & DockingIndicators.Central) != 0 && indicator.IsCenterIndicator) ||
						((indicatorsToDestroy & DockingIndicators.Global) != 0 && !indicator.IsCenterIndicator);

					if (shouldDestroy)
					{
						indicator.Close();
						indicator.Dispose();
						this.indicators.RemoveAt(i);
					}
				}
			}

			this.AfterIndicatorFormPaint();
			// Clearing this makes the next ShouldRecreateDockingIndicators call report a change
			// and rebuild.
			this.prevControlUnderCursor = null;
		}

		internal void HideDockingIndicators()
		{
			this.HideDockingIndicators(DockingIndicators.GlobalAndCentral);
		}

		/// <summary>
		/// Uses the same selection rule as the destroy pass, but only hides the forms, so they stay
		/// in the list and can be reused by position.
		/// </summary>
		internal void HideDockingIndicators(DockingIndicators indicatorsToHide)
		{
			if (indicatorsToHide == DockingIndicators.None)
				return;

			this.BeforeIndicatorFormPaint();

			// Hide each indicator in reverse order. 
			for (int i = this.indicators.Count - 1; i > -1; i--)
			{
				DockingIndicatorFormUntrusted indicator = this.indicators[i] as DockingIndicatorFormUntrusted;

				if (indicator != null)
				{
					bool shouldHide = (indicatorsToHide == DockingIndicators.GlobalAndCentral) ||
						((indicatorsToHide & DockingIndicators.Central) != 0 && indicator.IsCenterIndicator) ||
						((indicatorsToHide & DockingIndicators.Global) != 0 && !indicator.IsCenterIndicator);

					if (shouldHide)
						indicator.Hide();
				}
			}

			this.AfterIndicatorFormPaint();
			this.prevControlUnderCursor = null;
		}

		/// <summary>
		/// Sorts by position, then asks the drag manager to show each still-visible form again at
		/// its current location. Hidden forms are not shown.
		/// </summary>
		internal void ReshowDockingIndicators()
		{
			this.indicators.Sort(this.IndicatorsComparer);
			this.BeforeIndicatorFormPaint();

			foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
			{
				if (indicator.Visible)
					this.dragManager.ShowForm(indicator.Location, true, (Form)indicator);
			}

			this.AfterIndicatorFormPaint();
		}

		/// <summary>
		/// The center form is always fetched or created because side forms take their indicator
		/// type image from it, but it is added and positioned only when Central is requested and a
		/// control is under the cursor.
		/// </summary>
		internal void ShowDockingIndicators(DockingIndicators indicatorsToShow)
		{
			Control hostControl = this.dockManager.HostControl;

			if ( hostControl == null )
				return;

			Control							controlUnderCursor = this.ControlUnderCursor;
			Rectangle unpinnedTabAreaBounds = this.dockManager.InnerUnpinnedTabAreaBounds;

			// First, create the center indicator. 
			DockingIndicatorFormUntrusted	centerIndicator	= this.CreateDockingIndicator(DockingIndicatorPosition.Center, null);
			if ((indicatorsToShow & DockingIndicators.Global) != 0)
			{
				// Create the left indicator
				DockingIndicatorFormUntrusted indicator = this.CreateDockingIndicator(DockingIndicatorPosition.Left, centerIndicator);

				// Position the indicator at the vertical center of the docked area.
				// 
				int deltaX = unpinnedTabAreaBounds.Width - centerIndicator.Width;
				int deltaY = 12;
				int numColumns = 2;

				// As the dockable window is moved more to left or right such that the indicators' left or right
				// edges are off the dock manager's host control, start reducing the delta between the host
				// control's edges and the indicators. 
				// 
				while ( hostControl == controlUnderCursor
					&& deltaY * numColumns + indicator.Width * numColumns > deltaX
					&& deltaY-- > 0 )
				{
				}

				// The left form sits deltaY in from the left edge of the unpinned tab area and is
				// centered vertically on it, in screen coordinates.
				Point location		= hostControl.PointToScreen( unpinnedTabAreaBounds.Location );
				location.Offset( deltaY, unpinnedTabAreaBounds.Height / 2 - 1 );
				location.Offset( 0, - indicator.Height / 2 );
				indicator.Location = location;

				this.AddIndicator(indicator);

				// Create the right indicator
				indicator = this.CreateDockingIndicator(DockingIndicatorPosition.Right, centerIndicator);

				// Position the indicator at the vertical center of the docked area.
				// 
				location		= hostControl.PointToScreen( unpinnedTabAreaBounds.Location );
				// Mirrors the left form: its right edge lands deltaY in from the area's right
				// edge.
				location.Offset( unpinnedTabAreaBounds.Width - deltaY, unpinnedTabAreaBounds.Height / 2 - 1 );
				location.Offset( -indicator.Width, - indicator.Height / 2 );
				indicator.Location = location;

				this.AddIndicator(indicator);

				// Create the top indicator
				indicator = this.CreateDockingIndicator(DockingIndicatorPosition.Top, centerIndicator);


				// Position the indicator at the horizontal center of the docked area.
				// 
				deltaX = unpinnedTabAreaBounds.Height - centerIndicator.Height;
				deltaY = 12;
				int numRows = 2;

				// As the dockable window is moved more to top or bottom such that the indicators' top or bottom
				// edges are off the dock manager's host control, start reducing the delta between the host
				// control's edges and the indicators. 
				// 
				while ( hostControl == controlUnderCursor
					&& deltaY * numRows + indicator.Height * numRows > deltaX
					&& deltaY-- > 0 )
				{
				}

				location		= hostControl.PointToScreen( unpinnedTabAreaBounds.Location );
				location.Offset( unpinnedTabAreaBounds.Width / 2 - 1, deltaY );
				location.Offset( - indicator.Width / 2, 0 );
				indicator.Location = location;

				this.AddIndicator(indicator);

				// Create the bottom indicator
				indicator = this.CreateDockingIndicator(DockingIndicatorPosition.Bottom, centerIndicator);

				// Position the indicator at the horizontal center of the docked area.
				// 
				location		= hostControl.PointToScreen( unpinnedTabAreaBounds.Location );
				// Mirrors the top form: its bottom edge lands deltaY above the area's bottom edge.
				location.Offset( unpinnedTabAreaBounds.Width / 2 - 1, unpinnedTabAreaBounds.Height - deltaY );
				location.Offset( - indicator.Width / 2, - indicator.Height );
				indicator.Location = location;			

				this.AddIndicator(indicator);
			}

			if ((indicatorsToShow & DockingIndicators.Central) != 0 && controlUnderCursor != null )
			{
				// Center the indicator over the inner dock area if the control under the
				// cursor is the dock manager's host control.
				Rectangle		displayRect		= ( hostControl == controlUnderCursor )
					? this.dockManager.InnerDockAreaBounds
					: controlUnderCursor.DisplayRectangle;
				Point location			= controlUnderCursor.PointToScreen( displayRect.Location ); 
				location.Offset( displayRect.Width / 2, displayRect.Height / 2 );
				location.Offset( - centerIndicator.Width / 2, - centerIndicator.Height / 2 );
				centerIndicator.Location = location;

				this.AddIndicator( centerIndicator );
			}

			// Sort the indicators in the appropriate order.
			this.indicators.Sort(this.IndicatorsComparer);
			this.BeforeIndicatorFormPaint();

			foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
			{
				// Maps each form to its kind so forms left in the list from an earlier pass are
				// shown only when their kind is requested.
				DockingIndicators position = indicator.Position == DockingIndicatorPosition.Center ? 
					DockingIndicators.Central : DockingIndicators.Global;

				if ((position & indicatorsToShow) != 0)
					this.dragManager.ShowForm(indicator.Location, true, (Form)indicator);
			}

			this.AfterIndicatorFormPaint();
		}

		/// <summary>
		/// Passes the mouse move on only to visible forms, so hidden forms kept for reuse do not
		/// react.
		/// </summary>
		internal void ProcessMouseMove()
		{
			foreach (DockingIndicatorFormUntrusted indicator in this.indicators)
			{
				if (indicator.Visible)
					indicator.ProcessMouseMove();
			}
		}

		/// <summary>
		/// Tell everyone who cares that something is being painted on top of the docking indicators.
		/// </summary>
		internal void BeforeIndicatorFormPaint()
		{
			this.dragManager.UpdateDragOutline();
		}

		/// <summary>
		/// Tell everyone who cares that something is done being painted on top of the docking indicators.
		/// </summary>
		internal void AfterIndicatorFormPaint()
		{
			if (this.dockManager != null)
				this.dockManager.UpdateHostAndOwnedForms();

			this.dragManager.UpdateDragOutline();
		}

		#endregion Methods

		#region Internal Methods

		/// <summary>
		/// False when there is no drag, no dragged pane or no valid drop location. For the center
		/// form, the setting for its resolved docked location must be exactly True, and a
		/// DefaultableBoolean left at Default blocks it.
		/// </summary>
		internal bool CanIndicatorParticipate(DockingIndicatorFormUntrusted indicator)
		{
			if (indicator == null || this.dragManager == null || this.dragManager.DragPane == null || !this.dragManager.IsDropLocationValid)
				return false;

			if (indicator.IsCenterIndicator)
			{
				bool intermediate = true;

				switch (this.GetDockedLocation(indicator))
				{
					case DockedLocation.DockedBottom:
						intermediate = this.dragManager.DragPane.SettingsResolved.AllowDockBottom == DefaultableBoolean.True;
						break;

					case DockedLocation.DockedLeft:
						intermediate = this.dragManager.DragPane.SettingsResolved.AllowDockLeft == DefaultableBoolean.True;
						break;

					case DockedLocation.DockedRight:
						intermediate = this.dragManager.DragPane.SettingsResolved.AllowDockRight == DefaultableBoolean.True;
						break;

					case DockedLocation.DockedTop:
						intermediate = this.dragManager.DragPane.SettingsResolved.AllowDockTop == DefaultableBoolean.True;
						break;

					case DockedLocation.Floating:
						intermediate = this.dragManager.DragPane.SettingsResolved.AllowFloating == DefaultableBoolean.True;
						break;
				}

				if (!intermediate)
					return false;

				// The center target with no pane under the cursor means an MDI child drop; with a
				// pane under the cursor it means joining that pane as a tab.
				if (indicator.DockTarget == DockTarget.TabbedOrMdiChildren)
				{
					if (this.PaneUnderCursor == null)
						return this.dragManager.CanDragPaneDisplayAsMdiChild;

					return this.dragManager.CanDragPaneBeDockedAsTab;
				}

				return true;
			}
			else
			{
				// Each side form depends only on its matching AllowDock setting; any other
				// position is allowed.
				switch (indicator.Position)
				{
					case DockingIndicatorPosition.Bottom:
						return this.dragManager.DragPane.SettingsResolved.AllowDockBottom == DefaultableBoolean.True;
					case DockingIndicatorPosition.Left:
						return this.dragManager.DragPane.SettingsResolved.AllowDockLeft == DefaultableBoolean.True;
					case DockingIndicatorPosition.Right:
						return this.dragManager.DragPane.SettingsResolved.AllowDockRight == DefaultableBoolean.True;
					case DockingIndicatorPosition.Top:
						return this.dragManager.DragPane.SettingsResolved.AllowDockTop == DefaultableBoolean.True;
				}

				return true;
			}
		}

		#endregion Internal Methods

		#region Private Methods

		private IComparer IndicatorsComparer
		{
			get
			{
				if (this.comparer == null)
					this.comparer = new DockingIndicatorComparer();

				return this.comparer;
			}
		}

		/// <summary>
		/// Uses the indicator's own current DockTarget.
		/// </summary>
		private DockedLocation GetDockedLocation(DockingIndicatorFormUntrusted indicator)
		{
			return this.GetDockedLocation(indicator, indicator.DockTarget);
		}

		/// <summary>
		/// A center form over a pane that sits in a dock area reports that area's location; for
		/// example, a target inside a left-docked pane gives DockedLeft. In every other case the
		/// target maps to the matching side, and any other target, None included, gives Floating.
		/// </summary>
		private DockedLocation GetDockedLocation(DockingIndicatorFormUntrusted indicator, DockTarget dockTarget)
		{
			DockablePaneBase paneUnderCursor = this.PaneUnderCursor;

			if (indicator.IsCenterIndicator && paneUnderCursor != null && paneUnderCursor.DockAreaPane != null)
				return paneUnderCursor.DockAreaPane.DockedLocation;

			switch (dockTarget)
			{
				case DockTarget.Bottom:
					return DockedLocation.DockedBottom;

				case DockTarget.Left:
					return DockedLocation.DockedLeft;

				case DockTarget.Right:
					return DockedLocation.DockedRight;

				case DockTarget.Top:
					return DockedLocation.DockedTop;

				default:
					return DockedLocation.Floating;
			}
		}

		/// <summary>
		/// Checks that the host exists, has a handle and is not disposed before PointToClient runs
		/// on it. The result is true only when the cursor lies inside the inner dock area.
		/// </summary>
		private bool IsCursorOverHostControl
		{
			get
			{
				if ((this.dockManager.HostControl == null) ||
					!this.dockManager.HostControl.IsHandleCreated ||
					this.dockManager.HostControl.IsDisposed)
				{
					return false;
				}

				Point hostClientPoint = this.dockManager.HostControl.PointToClient(this.CurrentMousePosition);

				if (this.dockManager.InnerDockAreaBounds.Contains(hostClientPoint))
					return true;

				return false;
			}
		}

		#endregion Private Methods

		#region DockingIndicatorInfo Class

		/// <summary>
		/// Read-only snapshot of the selected indicator, built by ActiveIndicatorInfo, that keeps
		/// the pane and docked location found at the time it was made.
		/// </summary>
		internal class DockingIndicatorInfo
		{
			#region Private Member Variables

			private DockTarget		dockTarget;
			private DockingIndicatorPosition position;
			private DockablePaneBase paneUnderCursor;
			private DockedLocation dockedLocation;

			#endregion //Private Member Variables

			#region Constructor

			internal DockingIndicatorInfo(DockTarget dockTarget, DockingIndicatorPosition position, DockablePaneBase paneUnderCursor, DockedLocation dockedLocation)
			{
				this.dockTarget = dockTarget;
				this.position = position;
				this.paneUnderCursor = paneUnderCursor;
				this.dockedLocation = dockedLocation;
			}

			#endregion //Constructor

			#region Properties

			internal DockTarget DockTarget { get { return this.dockTarget; } }

			internal DockedLocation DockedLocation { get { return this.dockedLocation; } }

			internal DockingIndicatorPosition Position { get { return this.position; } }

			internal DockablePaneBase PaneUnderCursor { get { return this.paneUnderCursor; } }

			internal bool IsCenterIndicator { get { return this.position == DockingIndicatorPosition.Center; } }

			#endregion //Properties
		}
	
		#endregion DockingIndicatorInfo Class

		#region DockingIndicatorComparer Class

		/// <summary>
		/// Orders the indicators by the integer value of their position, and puts a null entry
		/// before any form.
		/// </summary>
		private class DockingIndicatorComparer : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{            
				DockingIndicatorFormUntrusted indicator1 = x as DockingIndicatorFormUntrusted;
				DockingIndicatorFormUntrusted indicator2 = y as DockingIndicatorFormUntrusted;

				// Covers the same reference as well as two nulls, so the null checks below see at
				// most one null.
				if (indicator1 == indicator2)
					return 0;
            
				if (indicator1 == null)
					return -1;

				if (indicator2 == null)
					return 1;

				return ((int)indicator1.Position).CompareTo((int)indicator2.Position);
			}
        
			#endregion IComparer Members
		}

		#endregion DockingIndicatorComparer Class
	}
}
