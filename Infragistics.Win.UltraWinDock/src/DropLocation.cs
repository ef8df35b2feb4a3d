using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinDock;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	#region DropLocation Class
	/// <summary>
	/// Maintains state information about the drop location of a pane.
	/// </summary>
	internal class DropLocation
	{
		#region Static Declarations

		private static bool OutputDebug = false;

		#endregion Static Declarations

		#region Constructor

        /// <summary>
        /// Initializes a new <see cref="DropLocation"/>
        /// </summary>
        /// <param name="dragPane">Pane that is being dragged around by the DragManager.</param>
        /// <param name="offsetX">Horizontal percent offset fom the left edge of the pane to the location of the mouse.</param>
        /// <param name="offsetY">Vertical percent offset from the top edge of the pane to the location of the mouse.</param>
        internal DropLocation(DockablePaneBase dragPane, decimal offsetX, decimal offsetY)
        {
            this.dragPane = dragPane;
            this.dockManager = dragPane.Manager;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
        }

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Returns true if the pane location at the last call to HitTest was valid.
		/// </summary>
		internal bool IsValidDropLocation
		{
			get { return this.dropInfo.IsValidLocation; }
		}

        /// <summary>
        /// Gets Pane being dragged around by the DragManager
        /// </summary>
        internal DockablePaneBase DragPane
        {
            get
            {
                return this.dragPane;
            }
        }
		#endregion Public Properties

		#region Private Properties

		private bool IsControlKeyDown
		{
			get { return (Control.ModifierKeys & Keys.Control) != 0; }
		}

		private UltraDockManager DockManager
		{
			get { return this.dockManager; }
		}

		private int CurrentDockAreaIndex
		{
			get
			{
				return this.DockManager != null && this.DragPane != null
					? this.DockManager.DockAreas.IndexOf(this.DragPane.DockAreaPane)
					: 0;
			}
		}


		private bool IsFloating
		{
			get { return this.DragPane.DockedState == DockedState.Floating; }
		}

		#endregion Private Properties

		#region Internal Properties

		internal Rectangle DisplayRect
		{
			get { return this.dropRect; }
		}

		internal Location TabLocation
		{
			get { return this.tabLocation; }
		}

		internal DockedLocation DropDockLocation
		{
			get { return this.dropInfo.DockLocation; }
		}

		internal DockChangeType ChangeType
		{
			get { return this.dropInfo.DockType; }
		}

		#endregion Internal Properties

		

		#region Private Methods

		#region InitializeNewDockAreaDropInfo

		private void InitializeNewDockAreaDropInfo(DockedLocation newLocation, int newIndex)
		{
			this.dropInfo.DockLocation = newLocation;
			this.dropInfo.PaneIndex = newIndex;

			// Only a floating dock area dropped back to floating is moved as a window; anything
			// else builds a new dock area.
			if (this.IsFloating && newLocation == DockedLocation.Floating && this.DragPane is DockAreaPane)
			{
				this.dropInfo.DockType = DockChangeType.FloatingWindowReposition;
			}
			else
			{
				this.dropInfo.DockType = DockChangeType.NewDockArea;
			}
		}

		#endregion InitializeNewDockAreaDropInfo			
	
		#region InitializDropInfoFromElement

		private bool InitializDropInfoFromElement(UIElement element)
		{
			if (element == null)
				return false;

			DockablePaneBase dragPane = this.DragPane;

			if (element is WindowDockingAreaSplitterUIElement)
			{
				DockAreaPane dockAreaPane = element.GetContext(typeof(DockAreaPane), true) as DockAreaPane;
				DockedLocation dockedLocation = dockAreaPane.DockedLocation;
				// The new dock area goes just after the one whose splitter was hit.
				int paneIndex = this.DockManager.DockAreas.IndexOf( dockAreaPane ) + 1;
				this.InitializeNewDockAreaDropInfo(dockedLocation, paneIndex);
			}
			else if (element is PaneCaptionUIElement)
			{
				DockablePaneBase dockablePane = element.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;

				if (dockablePane is DockableGroupPane)
				{
                    DockableGroupPane groupPane = (DockableGroupPane)dockablePane;
					// Dropping on the drag pane's own parent group is allowed even when tab
					// docking is turned off.
					if ( dockablePane != dragPane.Parent
						&& dragPane.SettingsResolved.AllowDockAsTab == DefaultableBoolean.False )
						return false;

					switch (groupPane.ChildPaneStyle)
					{
						case ChildPaneStyle.TabGroup:
							this.InitializeNewChildPane(groupPane, groupPane.Panes.Count);
							break;
						case ChildPaneStyle.VerticalSplit:
						case ChildPaneStyle.HorizontalSplit:
						case ChildPaneStyle.SlidingGroup:
							this.InitializeNewGroupPane(groupPane.Parent, ChildPaneStyle.TabGroup, groupPane, false);
							break;
					}
				}
				else
				{
                    if ( dragPane.SettingsResolved.AllowDockAsTab == DefaultableBoolean.False )
						return false;

					this.InitializeNewGroupPane(dockablePane.Parent, ChildPaneStyle.TabGroup, dockablePane, false);
				}
			}
			else if (element is PaneSlidingGroupUIElement)
			{
				DockablePaneBase dockablePane = element.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
				DockableGroupPane parentGroupPane = dockablePane.Parent;

				int newIndex = parentGroupPane.Panes.IndexOf(dockablePane);
				
				// Dropping onto its own slot in the same group moves the pane one place on rather
				// than leaving it where it is.
				if (parentGroupPane == dragPane.Parent)
				{
					int indexOfDragPane = parentGroupPane.Panes.IndexOf(dragPane); 
					if (newIndex == indexOfDragPane)
						newIndex++;
				}

				this.InitializeNewChildPane(parentGroupPane, newIndex);

			}
			else if (element is PaneSplitterUIElement)
			{
				PaneSplitterUIElement splitterUIElement = (PaneSplitterUIElement)element;
				DockableGroupPane parentGroupPane = splitterUIElement.GroupPane;

				this.InitializeNewChildPane(parentGroupPane, parentGroupPane.Panes.IndexOf(splitterUIElement.PaneAfter));
			}				
			else if (element is TabItemUIElement || element is TabItemButtonUIElement)
			{
				DockablePaneBase dockablePane = element.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
				DockableGroupPane parentGroupPane = dockablePane.Parent;
				this.dropInfo.PaneStyle = ChildPaneStyle.TabGroup;

				int newIndex = parentGroupPane.Panes.IndexOf(dockablePane);
				
				if (parentGroupPane == dragPane.Parent)
				{
					int indexOfDragPane = parentGroupPane.Panes.IndexOf(dragPane); 
					if (newIndex == indexOfDragPane)
					{
						// Hitting a different tab at the drag pane's own index inserts after it;
						// hitting its own tab keeps the index.
						if (dockablePane != dragPane)
						{
							newIndex++;
						}
					}

				}
				else if ( dragPane.SettingsResolved.AllowDockAsTab == DefaultableBoolean.False )
					return false;

				this.InitializeNewChildPane(parentGroupPane, newIndex);
			}
			else if (element is TabRowUIElement || element is TabGroupUIElement)
			{
				DockableGroupPane dockableGroupPane = element.GetContext(typeof(DockableGroupPane), true) as DockableGroupPane;
				int newIndex = dockableGroupPane.Panes.Count;
				this.dropInfo.PaneStyle = ChildPaneStyle.TabGroup;
				// Within its own group the last valid index is Count - 1, because the drag pane
				// already fills one slot.
				if (dragPane.Parent == dockableGroupPane)
				{
					newIndex--;
				}
				else if (dragPane.SettingsResolved.AllowDockAsTab == DefaultableBoolean.False)
					return false;		

				this.InitializeNewChildPane(dockableGroupPane, newIndex);
				
			}
			else
				return false;


			return true;
		}
		#endregion InitializDropInfoFromElement

		#region InitializeNewGroupPane

		private void InitializeNewGroupPane(DockableGroupPane parent, ChildPaneStyle paneStyleParent, DockablePaneBase siblingPane, bool beforeSibling)
		{
			// When the parent already arranges children in the requested style, the drag pane is
			// inserted next to the sibling rather than wrapping both in a new group.
			if (parent != null && paneStyleParent == siblingPane.PaneStyle)
			{
				int newIndex = parent.Panes.IndexOf(siblingPane);

				if (!beforeSibling)
					newIndex++;

				this.InitializeNewChildPane(parent, newIndex); 

				return;
			}


			this.dropInfo.DockLocation = siblingPane.DockAreaPane.DockedLocation;
			this.dropInfo.DockType = DockChangeType.NewGroup;
			this.dropInfo.NewSibling = siblingPane;
			this.dropInfo.PaneStyle = paneStyleParent;
			this.dropInfo.NewParent = parent;

			// In a NewGroup, PaneIndex only says whether the drag pane comes before (0) or after
			// (1) the sibling.
			if (beforeSibling)
				this.dropInfo.PaneIndex = 0;
			else
				this.dropInfo.PaneIndex = 1;
		}

		#endregion InitializeNewGroupPane

		#region InitializeNewChildPane

		private void InitializeNewChildPane(DockableGroupPane parent, int newIndex)
		{
			this.dropInfo.DockLocation = parent.DockAreaPane.DockedLocation;
			this.dropInfo.NewParent = parent;
			this.dropInfo.PaneIndex = newIndex;
			this.dropInfo.PaneStyle = parent.ChildPaneStyle;
			// A target group that already holds the drag pane makes this a reorder rather than an
			// insertion.
			if (this.dragPane.Parent == parent)
			{
				this.dropInfo.DockType = DockChangeType.SiblingPaneReposition;
			}
			else
			{
				this.dropInfo.DockType = DockChangeType.NewSiblingPane;
			}
		}

		#endregion InitializeNewChildPane

		#region HitTest

		internal bool HitTest()
		{
            // The drop info is rebuilt from scratch on every call from the current mouse position.
            System.Drawing.Point pt = Control.MousePosition;

            bool isControlKeyDown = this.IsControlKeyDown;

            this.wasControlKeyDown = isControlKeyDown;

            this.DockingIndicatorManager.CurrentMousePosition = pt;

			this.dropInfo.Reset( );
            this.dropInfo.Location = pt;
			this.tabLocation = Location.Default;
			this.dropInfo.PaneStyle = this.DragPane.PaneStyle;
			this.dropInfo.IsValidLocation = true;

            bool pointOnDockingControl = true;

            // First, check to see if we are over a tab group.
            // If so, we dont need to mess with docking indicators.
            if ( !isControlKeyDown && this.DockManager.ShowDockingIndicators )
            {
                UIElement element = this.ElementFromPoint( pt, false );

                // Only consider elements from our control.
                if ( element != null &&
                     !this.DockManager.IsInheritedDesignComponent( element.Control ) )
                {
                    UIElement knownDropElement = this.GetKnownDropElement( element, this.dragPane );
                    if ( knownDropElement != null && 
                        knownDropElement.GetAncestor(typeof(TabGroupUIElement)) != null )
                    {
                        if ( this.DockingIndicatorManager.IsDisplayingIndicators(DockingIndicators.Global ) ||
                             this.DockingIndicatorManager.IsDisplayingIndicators(DockingIndicators.Central) )
                        {
                            this.DockingIndicatorManager.HideDockingIndicators(DockingIndicators.GlobalAndCentral);
                        }

                        pointOnDockingControl = false;
                    }

                }
            }

            // We dont want to display both shortcut indicator
            // and splitter/tab indicator at the same time.
            // If the control key is pressed, which is the
            // default key for using the shortcut docking
            // indicators, then we only want to display those.
            if (isControlKeyDown)
            {
                // The key does not factor into this, because we only want
                // the raw location, not location based on a mouse off-center
                // down during a drag.
                this.InitializeNewDockAreaDropInfo(DockedLocation.Floating, this.CurrentDockAreaIndex);

                if (this.DockManager != null && this.DockManager.ShowDockingIndicators && this.DockingIndicatorManager.IsDisplayingIndicators())
                {
                    this.DockingIndicatorManager.HideDockingIndicators();
                }

            }
            else if (pointOnDockingControl && this.DockManager.ShowDockingIndicators )
            {

                DockingIndicators newIndicatorsToDisplay = this.DockingIndicatorManager.DockingIndicatorsToDisplay;

                if (newIndicatorsToDisplay == DockingIndicators.None)
                {
                    if (this.DockingIndicatorManager.IsDisplayingIndicators())
                        this.DockingIndicatorManager.HideDockingIndicators();

                    if (this.IsFloating && this.DragPane is DockAreaPane)
                        this.dropInfo.DockType = DockChangeType.FloatingWindowReposition;
                    else
                        this.InitializeNewDockAreaDropInfo(DockedLocation.Floating, this.CurrentDockAreaIndex);
                }
                else
                {

                    if ( this.DockingIndicatorManager.ShouldRecreateDockingIndicators(newIndicatorsToDisplay) )
                    {
	                    bool wantGlobalIndicators			= ( ( newIndicatorsToDisplay & DockingIndicators.Global ) != 0 );
	                    bool isDisplayingGlobalIndicators	= this.DockingIndicatorManager.IsDisplayingIndicators( DockingIndicators.Global );

	                    if (wantGlobalIndicators)
	                    {
		                    // Global indicators already on screen are left as they are rather than
		                    // being shown again.
		                    if ( isDisplayingGlobalIndicators )
			                    newIndicatorsToDisplay &= ~DockingIndicators.Global; // We already are displaying them, so no need to toggle them.
	                    }

	                    // Also need to worry about whether we now need to hide the indicators that
	                    // we are about to add. Note, this is not supposed to happen because displaying
	                    // the split indicators also displays the center indicators, but we're covering
	                    // our bases here. If we need to hide global indicators, then we need to include
	                    // them in the call to HideDockingIndicators - otherwise it wont know which window
	                    // to hide.
	                    DockingIndicators toHide = newIndicatorsToDisplay;
	                    if ( isDisplayingGlobalIndicators && !wantGlobalIndicators )
		                    toHide |= DockingIndicators.Global;

	                    bool wantCenterIndicators			= ( ( newIndicatorsToDisplay & DockingIndicators.Central ) != 0 );
	                    bool isDisplayingCenterIndicators	= this.DockingIndicatorManager.IsDisplayingIndicators( DockingIndicators.Central );

					
	                    if ( !wantCenterIndicators && isDisplayingCenterIndicators )
		                    toHide |= DockingIndicators.Central;

	                    // Old indicators are hidden before the new set is shown so that both sets
	                    // are never visible together.
	                    this.DockingIndicatorManager.HideDockingIndicators(toHide);
	                    this.DockingIndicatorManager.ShowDockingIndicators(newIndicatorsToDisplay);
                    }

                    DockingIndicatorManager.DockingIndicatorInfo activeIndicatorInfo = this.DockingIndicatorManager.ActiveIndicatorInfo;

                    if ( activeIndicatorInfo != null )
                    {
						if ( activeIndicatorInfo.IsCenterIndicator )
						{
							DockablePaneBase paneUnderCursor = activeIndicatorInfo.PaneUnderCursor;

							// No pane under the cursor; dock into a new dock area
							// or display as mdi children as appropriate.
							if (paneUnderCursor == null)
							{
								if (activeIndicatorInfo.DockTarget == DockTarget.TabbedOrMdiChildren)
									this.dropInfo.IsValidLocation = this.DragManager.CanDragPaneDisplayAsMdiChild;

								if (this.dropInfo.IsValidLocation)
								{
									InitializeNewDockAreaDropInfo(
										activeIndicatorInfo.DockedLocation,
										this.DockManager.DockAreas.Count
										);

									if (activeIndicatorInfo.DockTarget == DockTarget.TabbedOrMdiChildren)
										this.dropInfo.DockType = DockChangeType.DisplayAsMdiChildren;
								}
							}
							else
							{
								// A tab's parent group takes the place of the tab as the split
								// target, so the whole tab group is split.
								if (activeIndicatorInfo.DockTarget != DockTarget.TabbedOrMdiChildren &&
									paneUnderCursor.HasParent &&
									paneUnderCursor.PaneStyle == ChildPaneStyle.TabGroup)
									// It can't hurt to replace a tab with another tab
									paneUnderCursor = paneUnderCursor.Parent;

								switch (activeIndicatorInfo.DockTarget)
								{
									case DockTarget.Floating:
										break;
									case DockTarget.Top:
										InitializeNewGroupPane(
											paneUnderCursor.Parent,
											ChildPaneStyle.HorizontalSplit,
											paneUnderCursor,
											true
											);
										break;
									case DockTarget.Bottom:
										InitializeNewGroupPane(
											paneUnderCursor.Parent,
											ChildPaneStyle.HorizontalSplit,
											paneUnderCursor,
											false
											);
										break;
									case DockTarget.Left:
										InitializeNewGroupPane(
											paneUnderCursor.Parent,
											ChildPaneStyle.VerticalSplit,
											paneUnderCursor,
											true
											);
										break;
									case DockTarget.Right:
										InitializeNewGroupPane(
											paneUnderCursor.Parent,
											ChildPaneStyle.VerticalSplit,
											paneUnderCursor,
											false
											);
										break;
									case DockTarget.TabbedOrMdiChildren:
										if (this.DragManager.CanDragPaneBeDockedAsTab)
										{
											InitializeNewGroupPane(
												paneUnderCursor.Parent,
												ChildPaneStyle.TabGroup,
												paneUnderCursor,
												true
												);
										}
										else
											this.dropInfo.IsValidLocation = false;
										break;
								}
							}
						}
						else
						{
							// We're over docked location
							InitializeNewDockAreaDropInfo(activeIndicatorInfo.DockedLocation, 0);
						}
					}
                    // We're over no-where, so float it!
                    else if (this.IsFloating && this.DragPane is DockAreaPane)
					    this.dropInfo.DockType = DockChangeType.FloatingWindowReposition;
					else
					    this.InitializeNewDockAreaDropInfo(DockedLocation.Floating, this.CurrentDockAreaIndex);
                }
            }
            else
            {
                UIElement element = this.ElementFromPoint( pt, false );

                // Only consider elements from our control.
                if ( element == null || this.DockManager.IsInheritedDesignComponent( element.Control ) )
                {
                    int dockAreaIndex;
                    DockedLocation dockedLocation = this.LocationFromPoint(pt, out dockAreaIndex);
                    this.InitializeNewDockAreaDropInfo(dockedLocation, dockAreaIndex);
                }
                else
                {
					UIElement knownDropElement = this.GetKnownDropElement( element, this.dragPane );

                    // We might not ever get anything if the splitter bar element is right on top
                    // of the border that got hit. (in that case we need to probe for more elements
                    // at the pt
                    if ( knownDropElement == null )
                    {
                        element = this.ElementFromPoint( pt, false );

                        knownDropElement = this.GetKnownDropElement( element, this.dragPane );
                    }

                    if ( knownDropElement != null )
                    {
						if (knownDropElement is PaneUIElement)
							this.HitTestPaneUIElement(knownDropElement, pt);
						else if (!InitializDropInfoFromElement(knownDropElement))
						{
							// We might be over a GroupPaneColorElement below a pane caption. So if the element 
							// passed back was a pane caption, then go up the parent chain until we find the
							// the pane (that is hopefully not the drag pane; otherwise it would have been
							// returned in the first hit test) and check over that element. If this still
							// fails, we should at least set the IsValidLocation flag to false so we dont
							// get a floating location.
							UIElement knownParentDropElement = GetKnownDropElement(knownDropElement.Parent, this.dragPane);
							bool knownDropElementFound = false;
							// Walks up the ancestors until one can be hit-tested as a pane; if
							// none can, the drop is marked invalid so that it does not turn into a
							// floating location.
							while (knownParentDropElement != null)
							{
								knownDropElementFound = HitTestPaneUIElement(knownParentDropElement, pt);
								if (knownDropElementFound == true)
									break;
								knownParentDropElement = GetKnownDropElement(knownParentDropElement.Parent, this.dragPane);
							}
							if (knownDropElementFound == false)
								this.dropInfo.IsValidLocation = false;
						}
					}
                    else
                    {
                        // We're floatin baby
                        this.InitializeNewDockAreaDropInfo( DockedLocation.Floating, this.DockManager.DockAreas.Count );
                    }

                }
            }

            // Compute the rectangle for the suggested drop location.
            this.dropRect = GetRect( this.dropInfo, pt );


            if ( this.dropInfo.IsValidLocation )
            {
                switch( this.dropInfo.DockType )
                {
					case DockChangeType.FloatingWindowReposition:
						break;
					case DockChangeType.SiblingPaneReposition:
						break;
					case DockChangeType.DisplayAsMdiChildren :
						this.dropInfo.IsValidLocation = this.DragManager.CanDragPaneDisplayAsMdiChild;
						break;
					default:
						DockedLocation currentLocation= dragPane.DockAreaPane.DockedLocation;
						
						// Moving out of a fill dock area into a new dock area counts as a change
						// of location even when the edge stays the same.
						bool unfilledSpace =	(	this.dropInfo.DockType == DockChangeType.NewDockArea &&
													this.dragPane.DockAreaPane.IsFillPane &&
													(this.dropInfo.NewParent == null || !this.dropInfo.NewParent.DockAreaPane.IsFillPane) );

						// Permissions are checked only when the docked location actually changes;
						// AllowDock settings must be exactly True.
						if (currentLocation != this.dropInfo.DockLocation || unfilledSpace)
						{
							switch (this.dropInfo.DockLocation)
							{
								case DockedLocation.DockedTop	:
									this.dropInfo.IsValidLocation = (this.dragPane.SettingsResolved.AllowDockTop		== DefaultableBoolean.True);
									break;
								case DockedLocation.DockedBottom:
									this.dropInfo.IsValidLocation = (this.dragPane.SettingsResolved.AllowDockBottom		== DefaultableBoolean.True);
									break;
								case DockedLocation.DockedLeft	:
									this.dropInfo.IsValidLocation = (this.dragPane.SettingsResolved.AllowDockLeft		== DefaultableBoolean.True);
									break;
								case DockedLocation.DockedRight	:
									this.dropInfo.IsValidLocation = (this.dragPane.SettingsResolved.AllowDockRight		== DefaultableBoolean.True);
									break;
								case DockedLocation.Floating	:
									this.dropInfo.IsValidLocation = (this.dragPane.SettingsResolved.AllowFloating		== DefaultableBoolean.True);
									break;
							}
						}
						break;
				}

            }


			if (this.dropInfo.IsValidLocation)
			{
				// Since this hit test has been so modified since 2.0, it doesnt matter
				// if we did it throug GetDropInfoFromPointWithCentralIndicator or through
				// the manual hit testing routines, we want to call the BeforeDockChange 
				// routine again in case the user is allow different choices based on the parent.
				BeforeDockChangeEventArgs e = new BeforeDockChangeEventArgs(
					this.dropInfo.DockLocation,
					this.dropInfo.DockType,
					this.dropInfo.NewParent,
					this.dropInfo.PaneIndex,
					this.dragPane ) ;

				// Handlers of BeforeDockChange can veto the drop by setting Cancel, which marks it
				// invalid.
				this.DockManager.FireEvent( DockManagerEventIds.BeforeDockChange, e);

				if ( e.Cancel )
					this.dropInfo.IsValidLocation = false;
			}

            return true;
		}

		private bool HitTestPaneUIElement(UIElement element, System.Drawing.Point pt)
		{
			if (element is PaneUIElement)
			{
				DockablePaneBase dockablePane = element.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase;

				// Walk up past any sliding group or tab group panes.
				while (dockablePane != null &&
					(dockablePane.PaneStyle == ChildPaneStyle.SlidingGroup || 
					dockablePane.PaneStyle == ChildPaneStyle.TabGroup))
				{
					dockablePane = dockablePane.Parent;

					if (dockablePane != null)
						element = dockablePane.Element;
				}

				if (dockablePane == null || element == null)
					return false;

				Rectangle containerRect = element.Control.RectangleToScreen(element.Rect);

				// The mouse must be within this distance inside an edge of the pane
				// to split the pane at that edge.
				const int expand = 28;
				DockedLocation location;

				// Figure out where the mouse is... 
				location = DropLocation.DockedLocationFromPoint(containerRect, pt, -expand, 0);

				switch (location)
				{
					case DockedLocation.Floating:
						this.InitializeNewDockAreaDropInfo(location, this.DockManager.DockAreas.Count);
						break;
					case DockedLocation.DockedLeft:
						this.InitializeNewGroupPane(
							dockablePane.Parent,
							ChildPaneStyle.VerticalSplit,
							dockablePane,
							true );
						break;
					case DockedLocation.DockedRight:
						this.InitializeNewGroupPane(
							dockablePane.Parent,
							ChildPaneStyle.VerticalSplit,
							dockablePane,
							false );
						break;
					case DockedLocation.DockedBottom:
						this.InitializeNewGroupPane(
							dockablePane.Parent,
							ChildPaneStyle.HorizontalSplit,
							dockablePane,
							false );
						break;
					case DockedLocation.DockedTop:
						this.InitializeNewGroupPane(
							dockablePane.Parent,
							ChildPaneStyle.HorizontalSplit,
							dockablePane,
							true );
						break;
				}

				return true;
			}
			else
				return false;
		}
		#endregion HitTest

		#region ProcessDrop

		internal void ProcessDrop()
		{
			if (this.IsValidDropLocation == false)
				return;

			// This might affect our sizes, so suspend layout until we're done.
			//
			this.DockManager.SuspendLayout();

			DockablePaneBase movedPane = null;

			switch (this.dropInfo.DockType)
			{
				case DockChangeType.FloatingWindowReposition:
				{
					this.dragPane.DockAreaPane.FloatingLocation = this.dropRect.Location;
					break;
				}
				case DockChangeType.NewDockArea:
				{
					switch (this.dropInfo.DockLocation)
					{
						case DockedLocation.DockedBottom:
							movedPane = this.DockManager.DockPane(this.dragPane, DockedSide.Bottom, this.dropInfo.PaneIndex, this.dropRect.Size);
							break;
						case DockedLocation.DockedLeft	: 
							movedPane = this.DockManager.DockPane(this.dragPane, DockedSide.Left, this.dropInfo.PaneIndex, this.dropRect.Size);
							break;
						case DockedLocation.DockedRight :
							movedPane = this.DockManager.DockPane(this.dragPane, DockedSide.Right, this.dropInfo.PaneIndex, this.dropRect.Size);
							break;
						case DockedLocation.DockedTop	: 
							movedPane = this.DockManager.DockPane(this.dragPane, DockedSide.Top, this.dropInfo.PaneIndex, this.dropRect.Size);
							break;
						case DockedLocation.Floating	: 
							this.DockManager.FloatPane(this.dragPane, false, this.dropRect);
							break;
					}
					break;
				}
				case DockChangeType.NewGroup:
				{
					DockableGroupPane newParent = null;
					bool resizeReparentedUnfilledPane = false;
					Size dragPaneDisplayBeforeReposition = Size.Empty;
					// For a dock area, its first pane's display size is saved and restored after
					// the move, since repositioning can change it.
					if (this.dragPane is DockAreaPane)
						dragPaneDisplayBeforeReposition = ((DockAreaPane)this.dragPane).Panes[0].DisplaySize;

					if (this.dropInfo.NewParent != null)
					{
						newParent = new DockableGroupPane();

						newParent.ChildPaneStyle = this.dropInfo.PaneStyle;

						// When the sibling shares the drag pane's parent and that parent holds
						// exactly two panes, the new group takes the parent's full display size.
						if (this.dropInfo.NewSibling.Parent == this.dragPane.Parent && this.dropInfo.NewParent.Panes.Count == 2)
							newParent.Size = this.dropInfo.NewParent.DisplaySize;
						else
							newParent.Size = this.dropInfo.NewSibling.Size;

						int indexToInsert = this.dropInfo.NewParent.Panes.IndexOf(this.dropInfo.NewSibling);
						// The drag pane is sized before the new group is inserted, while the
						// sibling's old parent still holds the sibling.
						this.SetDragPaneSize(this.dropInfo.NewSibling.Parent);
						this.dropInfo.NewParent.Panes.Insert(newParent, indexToInsert);
					}
					else
					{
						DockAreaPane newDockArea = new DockAreaPane(this.dropInfo.DockLocation);
						newDockArea.ChildPaneStyle = this.dropInfo.PaneStyle;

						newDockArea.Size = this.dropInfo.NewSibling.Size;

						this.dragPane.Size = this.dropRect.Size;

						int index;
						if (this.dropInfo.NewSibling is DockAreaPane)
						{
							index = this.DockManager.DockAreas.IndexOf(this.dropInfo.NewSibling);
							DockAreaPane siblingDockArea = (DockAreaPane)this.dropInfo.NewSibling;
							newDockArea.UnfilledSize = siblingDockArea.UnfilledSize;
							if (siblingDockArea.IsFillPane)
							{
								newDockArea.Size = newDockArea.UnfilledSize;
								resizeReparentedUnfilledPane = true;
							}
							newDockArea.FloatingLocation = siblingDockArea.FloatingLocation;
						}
						else
						{
							index = this.DockManager.DockAreas.Count;
							newDockArea.FloatingLocation = this.dropRect.Location;
						}

						this.DockManager.DockAreas.Insert(newDockArea, index);
						newParent = newDockArea;
					}

					// Tab and sliding group drops wrap the drag pane as a tab.
					bool createTabFromDragPane = ( this.dropInfo.PaneStyle == ChildPaneStyle.TabGroup ||
						this.dropInfo.PaneStyle == ChildPaneStyle.SlidingGroup);

					movedPane = this.DockManager.RepositionPane(
						this.DragPane,
						newParent,
						0,
						createTabFromDragPane, 
						true,
						false);

					if ( !dragPaneDisplayBeforeReposition.IsEmpty )
					{
						this.DragPane.Size = dragPaneDisplayBeforeReposition;
                    }

					// Reposition the sibling as a tab if it is a group holding a single pane.
					bool repositionForTabGroup = false;

					if (createTabFromDragPane)
					{
						DockableGroupPane siblingGroup = this.dropInfo.NewSibling as DockableGroupPane;
						if (siblingGroup != null && siblingGroup.Panes.Count == 1)
						{
							repositionForTabGroup = true;
						}
					}
					DockablePaneBase repositionedSibling = this.DockManager.RepositionPane(
							this.dropInfo.NewSibling,
							newParent,
							this.dropInfo.PaneIndex == 0 ? newParent.Panes.Count : 0,
							repositionForTabGroup, 
							false,
							true);

					if (createTabFromDragPane == false)
					{
						// After a fill area has been split, the sibling takes the new area's size
						// less the preview's extent along the split.
						if (resizeReparentedUnfilledPane)
						{
							Size newParentSize = newParent.Size;
							repositionedSibling.Size =	( this.dropInfo.PaneStyle == ChildPaneStyle.VerticalSplit )
														? new Size(newParentSize.Width - this.dropRect.Width, newParentSize.Height)
														: new Size(newParentSize.Width, newParentSize.Height - this.dropRect.Height);
						}
					}
					
					// When the sibling group was replaced by a new pane, its key moves to the
					// replacement; it is cleared on the old group first so the two never share it.
					if ( this.dropInfo.NewSibling is DockableGroupPane && repositionedSibling != this.dropInfo.NewSibling )
					{
						string siblingKey = this.dropInfo.NewSibling.Key;
						this.dropInfo.NewSibling.Key = null;
						repositionedSibling.Key = siblingKey;
					}

					this.DockManager.VerifyPaneControlElements(newParent.DockAreaPane.Container, true);

					break;
				}
				case DockChangeType.NewSiblingPane:
				{
					Size dragPaneDisplayBeforeReposition = Size.Empty;
					if (this.dragPane is DockAreaPane)
						dragPaneDisplayBeforeReposition = ((DockAreaPane)this.dragPane).Panes[0].DisplaySize;

					SetDragPaneSize(this.dropInfo.NewParent);

					bool createTabFromDragPane = ( this.dropInfo.PaneStyle == ChildPaneStyle.TabGroup ||
						this.dropInfo.PaneStyle == ChildPaneStyle.SlidingGroup);

					movedPane = this.DockManager.RepositionPane(
						this.DragPane,
						this.dropInfo.NewParent,
						this.dropInfo.PaneIndex,
						createTabFromDragPane, 
						true,
						false);

					if ( !dragPaneDisplayBeforeReposition.IsEmpty )
					{
						this.DragPane.Size = dragPaneDisplayBeforeReposition;
                    }

					break;
				}
				case DockChangeType.SiblingPaneReposition:
				{
					this.DockManager.RepositionPane(
						this.DragPane,
						this.dropInfo.NewParent,
						this.dropInfo.PaneIndex,
						false, 
						true);

					break;
				}
				case DockChangeType.DisplayAsMdiChildren :
					if ( this.DragPane.SettingsResolved.CanDisplayAsMdiChild == DefaultableBoolean.True )
						this.MakeControlPanesMdiChildren( this.dragPane );
					break;
			}


			// When a whole dock area was moved, AfterDockChange reports the resulting pane rather
			// than the emptied area.
			DockablePaneBase changedPane = (this.dragPane is DockAreaPane && movedPane != null)
				? movedPane
				: this.dragPane;

            PaneEventArgs e = new PaneEventArgs( changedPane );

			this.DockManager.FireEvent( DockManagerEventIds.AfterDockChange, e );

            this.DockManager.ResumeLayout();
		}

		#endregion ProcessDrop

		#region GetRect

		private Rectangle GetRect( DropInfo dropInfo, System.Drawing.Point pt )
		{
			switch( dropInfo.DockType )
			{
				case DockChangeType.FloatingWindowReposition :
				{
					return this.GetFloatRect(pt, false);
				}
				case DockChangeType.NewDockArea :
				{
					if ( dropInfo.DockState == DockedState.Floating)
						return this.GetFloatRect(pt, true);

					Rectangle innerDockedControlsBounds = this.DockManager.InnerDockedControlsBounds;

					// The value passed to ContainingRect falls as PaneIndex grows: index 0 gives
					// 101, index 1 gives 100, index 2 gives 99.
					Rectangle dockWindowBounds = this.DockManager.ContainingRect(100 - (dropInfo.PaneIndex-1));

						dockWindowBounds = this.DockManager.RectangleToScreen(dockWindowBounds);

					Size paneSize;
					if (dragPane.Parent == null)
						paneSize = dragPane.DisplaySize;
					else
					{
						switch( dragPane.PaneStyle)
						{
							case ChildPaneStyle.HorizontalSplit :
							case ChildPaneStyle.VerticalSplit :
								paneSize = dragPane.DisplaySize;
								break;
							case ChildPaneStyle.SlidingGroup :
							case ChildPaneStyle.TabGroup :	
							default :
								paneSize = dragPane.Parent.DisplaySize;
								break;
						}
					}

					Rectangle rect = new Rectangle(System.Drawing.Point.Empty, paneSize);
					HAlign hAlign;
					VAlign vAlign;

					switch (dropInfo.DockLocation)
					{
						case DockedLocation.DockedBottom:
						case DockedLocation.DockedTop:
							// A docked preview takes the pane's own height but never more than
							// half of the inner docked-controls area, so a 500 pixel pane in a 600
							// pixel area is shown 300 high and spans the full dock width.
							rect.Height = Math.Min( innerDockedControlsBounds.Height / 2, rect.Height );
							rect.Width = dockWindowBounds.Width;

							hAlign = HAlign.Left;
							vAlign = dropInfo.DockLocation == DockedLocation.DockedBottom ? VAlign.Bottom : VAlign.Top;
						 break;
						case DockedLocation.DockedLeft:
						case DockedLocation.DockedRight:
						default:

							// Left and right docking cap the width at half the inner area and span
							// the full dock height; any other location also falls into this
							// branch.
							rect.Width = Math.Min(innerDockedControlsBounds.Width / 2, rect.Width);
							rect.Height = dockWindowBounds.Height;

							hAlign = dropInfo.DockLocation == DockedLocation.DockedRight ? HAlign.Right : HAlign.Left;
							vAlign = VAlign.Top;
							break;
					}

					DrawUtility.AdjustHAlign(hAlign, ref rect, dockWindowBounds);
					DrawUtility.AdjustVAlign(vAlign, ref rect, dockWindowBounds);

					return rect;
				}

				case DockChangeType.NewGroup :
				{
					DockablePaneBase refPane = dropInfo.NewSibling;
					UIElement element = refPane.Element;

					if (element == null)
						return Rectangle.Empty;

					Rectangle rect = element.Rect;
					rect = element.Control.RectangleToScreen(rect);

					switch( dropInfo.PaneStyle )
					{
						case ChildPaneStyle.VerticalSplit :
						{
							Rectangle r = rect;
							// The preview takes the drag pane's width but no more than half the
							// sibling's, on the left when PaneIndex is 0 and otherwise on the
							// right.
							r.Width = Math.Min( dragPane.DisplaySize.Width, rect.Width / 2 );
							if ( 0 == dropInfo.PaneIndex )
								DrawUtility.AdjustHAlign( HAlign.Left, ref r, rect );
							else
								DrawUtility.AdjustHAlign( HAlign.Right, ref r, rect );
							rect = r;

							break;
						}
						case ChildPaneStyle.HorizontalSplit :
						{
							Rectangle r = rect;
							// Same as the vertical case for height: top when PaneIndex is 0,
							// otherwise bottom.
							r.Height = Math.Min( dragPane.DisplaySize.Height, rect.Height / 2 );
							if ( 0 == dropInfo.PaneIndex )
								DrawUtility.AdjustVAlign( VAlign.Top, ref r, rect );
							else
								DrawUtility.AdjustVAlign( VAlign.Bottom, ref r, rect );
							rect = r;

							break;
						}

						case ChildPaneStyle.TabGroup :
						{
							// Get the location of the new group's tabs first from the new group pane the newSibling_
							// belongs to and if that's not available then from the parent pane newly docked to.
							// If not available there either then use the bottom.
							// 
							if ( refPane is DockableGroupPane )
								this.tabLocation = ((DockableGroupPane)refPane).GroupSettingsResolved.TabLocation;
							else if ( dropInfo.NewParent != null && dropInfo.NewParent.Panes.Count == 1 )
								this.tabLocation = dropInfo.NewParent.GroupSettingsResolved.TabLocation;
							else
								this.tabLocation = Location.Bottom;

							break;
						}
					}

					return rect;
				}
				case DockChangeType.NewSiblingPane :
				{
					DockableGroupPane groupPane = dropInfo.NewParent;					
					UIElement element = groupPane.Element;

					if (element == null)
					{
						// Without an element the preview cannot be placed, so the drop is marked
						// invalid and the method falls through to an empty rectangle.
						dropInfo.IsValidLocation = false;
						break;
					}
					else
					{
						if (this.dropInfo.PaneStyle == ChildPaneStyle.TabGroup)
						{
							if (groupPane.Panes.Count == 1)
								this.tabLocation = groupPane.GroupSettingsResolved.TabLocation;

							return element.Control.RectangleToScreen(element.Rect);
						}

                        // Get the element representing the pane area.
                        //
                        element = element.GetDescendant(typeof(PaneControlAreaUIElement));//may not have one
                        if (element == null)
                        {
                            dropInfo.IsValidLocation = false;
                            break;
                        }
                        Rectangle newPaneRect = element.Control.RectangleToScreen(element.Rect);

						// The target index is clamped to 0..Panes.Count so the offset loop below
						// never indexes past the collection.
						int toIndex = Math.Max(0, Math.Min(groupPane.Panes.Count, this.dropInfo.PaneIndex));

						Rectangle newRect = newPaneRect;

						switch (this.dropInfo.PaneStyle)
						{
							case ChildPaneStyle.VerticalSplit:
							case ChildPaneStyle.HorizontalSplit:
							{
								Size totalPaneSize = Size.Empty;
								bool isVertical = this.dropInfo.PaneStyle == ChildPaneStyle.VerticalSplit;

								Size r = newPaneRect.Size;
								int sbWidth = this.DockManager.SplitterBarWidth;

								// StatePass1 for size
								foreach (DockablePaneBase pane in groupPane.Panes)
								{
									if (pane.IsVisible)
									{
										if (isVertical)
										{
											totalPaneSize.Width	+= pane.Size.Width;
											// One splitter width is taken off for every visible
											// pane, so with three visible panes and a 4 pixel
											// splitter the usable width drops by 12.
											r.Width				-= sbWidth;
										}
										else
										{
											totalPaneSize.Height += pane.Size.Height;
											r.Height -= sbWidth;
										}
									}
								}

								// Only panes before the insert index shift the preview; panes
								// after it are unaffected.
								for (int oldPane = 0; oldPane < toIndex; oldPane++)
								{
									// SmartPass to add offset
									DockablePaneBase pane = groupPane.Panes[oldPane];
						
									if (pane.IsVisible)
									{
										if (isVertical)
										{
											int halfSize = r.Width / 2;
											int paneWidth = Math.Min(dragPane.DisplaySize.Width, halfSize);
											int oldPaneTotalWidth = r.Width - paneWidth;
											// Each preceding visible pane keeps its share of what
											// is left once the new pane's width is taken. Example:
											// r.Width 600, drag pane 400 wide, so paneWidth =
											// min(400, 300) = 300 and 300 remains; a pane of width
											// 100 out of a total of 300 is offset by 100 plus the
											// splitter width. Math.Max with 1 stops a division by
											// zero when no visible pane has width.
											int oldPaneWidth = (int)((decimal)pane.Size.Width / (decimal)Math.Max(totalPaneSize.Width, 1) * (decimal)oldPaneTotalWidth);
											newRect.Offset(oldPaneWidth + sbWidth, 0);
										}
										else
										{
											int halfSize = r.Height / 2;
											int paneHeight = Math.Min(dragPane.DisplaySize.Height, halfSize);
											int oldPaneTotalHeight = r.Height - paneHeight;
											int oldPaneHeight = (int)((decimal)pane.Size.Height / (decimal)Math.Max(totalPaneSize.Height, 1) * (decimal)oldPaneTotalHeight);
											newRect.Offset(0, oldPaneHeight + sbWidth);
										}
									}
								}

								newRect.Size = r;

								if ( isVertical )
								{
									newRect.Width = Math.Min(dragPane.DisplaySize.Width, r.Width / 2);
								}
								else
								{
									newRect.Height = Math.Min(dragPane.DisplaySize.Height, r.Height / 2);
								}

                                // Intersect the resulting rectangle with the
                                // pane control area to make sure the suggested
                                // rect does not extend beyond the control area.
                                //
                                newRect.Intersect( 
                                    newPaneRect);//pane		control area element
							}
							return newRect;

							case ChildPaneStyle.SlidingGroup:
							{
								// get the orientation
								bool isVertical = groupPane.GroupSettingsResolved.SlidingGroupOrientation == DefaultableOrientation.Vertical;
						
								// get the size of the containing group pane
								Size r = newPaneRect.Size;

								// StatePass1 for size
								for (int index = 0; index < groupPane.Panes.Count; index++)
								{
									DockablePaneBase pane = groupPane.Panes[index];
						
									if (pane.IsVisible)
									{
										if (isVertical)
											r.Width -= pane.Metrics.SlidingGroupSize.Width;
										else
											r.Height -= pane.Metrics.SlidingGroupSize.Height;
									}
								}

								newRect.Size = r;

								for (int index = 0; index < toIndex; index++)
								{
									DockablePaneBase pane = groupPane.Panes[index];

									if (pane.IsVisible)
									{
										if (isVertical)
											newRect.Offset(pane.Metrics.SlidingGroupSize.Width, 0);
										else
											newRect.Offset(0, pane.Metrics.SlidingGroupSize.Height);
									}
								}

                                // Intersect the resulting rectangle with the
                                // pane control area to make sure the suggested
                                // rect does not extend beyond the control area.
                                //
                                newRect.Intersect( 
                                    newPaneRect);//pane		control area element
							}
							return newRect;
						}
					}
						break;
				}

				case DockChangeType.SiblingPaneReposition :
				{
					DockableGroupPane groupPane = this.dropInfo.NewParent;					
					UIElement element = groupPane.Element;

					// Return the outline of the tab in the tab strip. Ignore the insert
					// location. The control disallows dropping the tab to the left on itself.
					// 
					if (this.dropInfo.PaneStyle == ChildPaneStyle.TabGroup)
						return element.Control.RectangleToScreen(element.Rect);

                    // Get the element representing the pane area.
                    //
                    element = element.GetDescendant(typeof(PaneControlAreaUIElement));//may not have one
                    if (element == null)
                    {
                        dropInfo.IsValidLocation = false;
                        break;
                    }
                    Rectangle paneControlRect = element.Control.RectangleToScreen(element.Rect);

                    // Get the element representing the drag pane.
                    //
					UIElement dragPaneElement = this.dragPane.Element;
                    
					Rectangle newRect = dragPaneElement.Control.RectangleToScreen(dragPaneElement.Rect);

					// Make sure we're on top of the new parent.
					//
					newRect.Location = paneControlRect.Location;

					switch (this.dropInfo.PaneStyle)
					{
						// A little inefficient but easy to read - although we may
						// hide the drag pane, we need the space for the new location
						case ChildPaneStyle.HorizontalSplit:
						{
							int sbWidth = this.DockManager.SplitterBarWidth;
							int count = 0;
							// Offset for each old pane up to the new location 
							for (int indexPane = 0; indexPane < groupPane.Panes.Count; indexPane++)
							{
								// Stops once PaneIndex panes other than the drag pane have been
								// passed, because the drag pane's own slot is freed when it moves.
								if (count >= this.dropInfo.PaneIndex)
								{
									break;
								}

								DockablePaneBase pane = groupPane.Panes[indexPane];

								// When we skip over the drag pane, we dont count it as a pane
								// we skipped.
								if (pane != this.dragPane)
								{
									count++;
									newRect.Offset(0, pane.DisplaySize.Height + sbWidth);
								}
							}

                            // Intersect the resulting rectangle with the
                            // pane control area to make sure the suggested
                            // rect does not extend beyond the control area.
                            //
                            newRect.Intersect( 
                                paneControlRect);//pane		control area element

							return newRect;
						}
						// A little inefficient but easy to read - although we may
						// hide the drag pane, we need the space for the new location
						case ChildPaneStyle.VerticalSplit:
						{
							int sbWidth = this.DockManager.SplitterBarWidth;
							int count = 0;
							// Offset for each old pane up to the new location 
							for (int indexPane = 0; indexPane < groupPane.Panes.Count; indexPane++)
							{
								if (count >= this.dropInfo.PaneIndex)
								{
									break;
								}

								DockablePaneBase pane = groupPane.Panes[indexPane];

								// When we skip over the drag pane, we dont count it as a pane
								// we skipped.
								if (pane != this.dragPane)
								{
									count++;
									newRect.Offset(pane.DisplaySize.Width + sbWidth, 0);
								}
							}

                            // Intersect the resulting rectangle with the
                            // pane control area to make sure the suggested
                            // rect does not extend beyond the control area.
                            //
                            newRect.Intersect( 
                                paneControlRect);//pane		control area element

							return newRect;
						}
						case ChildPaneStyle.SlidingGroup:
						{
							// get the orientation
							bool isVertical = dragPane.HasVerticalSlidingGroupButton;
							// Offset for each old pane up to the new location
							int count = 0;
							for (int index = 0; index < groupPane.Panes.Count; index++)
							{
								if (count >= this.dropInfo.PaneIndex)
								{
									break;
								}

								DockablePaneBase pane = groupPane.Panes[index];

								if (pane != this.dragPane)
								{
									count++;

									if (isVertical)
										newRect.Offset(pane.DisplaySize.Width, 0);
									else
										newRect.Offset(0, pane.DisplaySize.Height);
								}
							}

							return newRect;
						}
					}

					break;
				}
			}

			return Rectangle.Empty;
		}

		private Rectangle GetFloatRect(System.Drawing.Point pt, bool useGroupFloatingSize)
		{
			DockablePaneBase guidePane = this.dragPane;
			Size paneSize;
			// A pane in a floating parent takes the parent's size, a sliding group child takes its
			// group's size, and only a group pane with a non-empty FloatingSize uses that size
			// when useGroupFloatingSize is set.
			if ( guidePane.ParentFloating != null)
				paneSize = guidePane.ParentFloating.DisplaySize;
			else if (guidePane.Parent != null && guidePane.PaneStyle == ChildPaneStyle.SlidingGroup)
				paneSize = guidePane.Parent.DisplaySize;
			else if (useGroupFloatingSize && guidePane is DockableGroupPane && !guidePane.FloatingSize.IsEmpty)
				paneSize = guidePane.FloatingSize;
			else
				paneSize = guidePane.DisplaySize;

			Rectangle rect = new Rectangle(pt, paneSize);

			// Shift the float rect 
			int dx = (int)(this.offsetX * paneSize.Width);
			int dy = (int)(this.offsetY * paneSize.Height);

			rect.Offset(-dx, -dy);

			return rect;
		}
		#endregion GetRect

		#region GetKnownDropElement

        /// <summary>
        /// Returns the element, or its nearest ancestor, that is a known drop target,
        /// ignoring elements that belong to the specified pane.
        /// </summary>
		private UIElement GetKnownDropElement(UIElement element, DockablePaneBase paneToIgnore)
		{
			UIElement ret = element;

            DockableGroupPane paneToIgnorePane = paneToIgnore as DockableGroupPane;

			// Walks up from the hit element to the first known drop target. Tab items are returned
			// even when they belong to the drag pane; other targets are skipped when their pane is
			// the drag pane or lies inside the dragged group.
			while (ret != null)
			{
				if (ret is TabItemUIElement || ret is TabItemButtonUIElement)
					return ret;

				if (ret is WindowDockingAreaSplitterUIElement ||
					ret is PaneCaptionUIElement || ret is PaneSlidingGroupUIElement ||
					ret is PaneSplitterUIElement || ret is TabRowUIElement ||
					ret is TabGroupUIElement || ret is PaneUIElement)
				{
					DockablePaneBase pane = ret.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;

					if (pane != null && paneToIgnore != pane)
					{
                        // If the pane we're evaluating is a child of the
                        // group pane being dragged then the target is invalid.
                        if (paneToIgnorePane == null || !paneToIgnorePane.Contains(pane, true))
						    return ret;
					}
				}

				ret = ret.Parent;
			}

			return null;
		}

		#endregion GetKnownDropElement

		#region DockedLocationFromPoint
		private static DockedLocation DockedLocationFromPoint(Rectangle rect, System.Drawing.Point pt, int minDelta, int maxDelta)
		{
			// Figure out where the mouse is in relation to the 4 edges of the rect
			int deltaLeft	= rect.Left		- pt.X;
			int deltaTop	= rect.Top		- pt.Y;			
			int deltaBottom	= pt.Y			- rect.Bottom;
			int deltaRight	= pt.X			- rect.Right;		

			// Figure out which edge is closest (or the mouse is within)
			// We require the mouse is within the extended range for our side bars

            bool leftEdge	= deltaLeft		<= maxDelta && deltaLeft  >= minDelta;
            bool rightEdge	= deltaRight	<= maxDelta && deltaRight >= minDelta;
            bool topEdge	= deltaTop		<= maxDelta && deltaTop   >= minDelta;
            bool bottomEdge	= deltaBottom	<= maxDelta && deltaBottom >= minDelta;


			// We may have ambiguous areas where we know we didn't hit a side,
			// but the mouse could be close to both the left and right side
			// (this might be encountered right after the drag starts -
			// e.g. try dragging a window that is 300 pixels wide)
			// In this case, just disqualify the side that is the farthest way
			// from the top or bottom edge

			if ( leftEdge && rightEdge )
			{
				if (deltaLeft < deltaRight)
					rightEdge = false;
				else
					leftEdge = false;
			}

			// Same ambiguous stuff with the top and bottom
			if ( topEdge && bottomEdge )
			{
				if (deltaTop < deltaBottom)
					bottomEdge = false;
				else
					topEdge = false;
			}

			// In a corner where a horizontal and a vertical edge both qualify, the edge with the
			// smaller absolute delta, the nearer one, wins.
			if ((topEdge || bottomEdge) && (leftEdge || rightEdge))
			{
				int delta1 = topEdge ? deltaTop : deltaBottom;
				int delta2 = leftEdge ? deltaLeft : deltaRight;

				if (Math.Abs(delta2) < Math.Abs(delta1))
				{
					topEdge = bottomEdge = false;
				}
				else
				{
					leftEdge = rightEdge = false;
				}
			}
			else if (topEdge || bottomEdge)
			{
				// Now that the mouse is inside an edge (well, at least the aligned
				// extensions of them) we need to determine if we're actually
				// within that rect. I.E. If the mouse is close enough to the top
				// edge but is way out to the left it won't make a top bar. Make sense?
				if (pt.X < rect.Left || pt.X > rect.Right)
					topEdge = bottomEdge = false;
			}
			else if (leftEdge || rightEdge)
			{
				if (pt.Y < rect.Top || pt.Y > rect.Bottom)
					leftEdge = rightEdge = false;
			}

			// The order of checks sets precedence: left, right, top, bottom, and Floating when no
			// edge is hit.
			if (leftEdge)
				return DockedLocation.DockedLeft;

			if (rightEdge)
				return DockedLocation.DockedRight;

			if (topEdge)
				return DockedLocation.DockedTop;

			if (bottomEdge)
				return DockedLocation.DockedBottom;

			// None of the sides have been hit
			return DockedLocation.Floating;
		}
		#endregion DockedLocationFromPoint

		#region LocationFromPoint

		private DockedLocation LocationFromPoint(System.Drawing.Point pt, out int dockAreaIndex)
		{
			// The pt is in raw coordinates. We need the unpinned tabs area bounds
			// which are client coordinates...
			Rectangle rect = this.dockManager.InnerUnpinnedTabAreaBounds;

			rect = this.dockManager.RectangleToScreen(rect);

			// IsPane over the outer unpinned tabs?
			if (rect.Contains(pt))
			{
				dockAreaIndex = this.DockManager.DockAreas.Count;

				Rectangle dockAreaBounds = this.DockManager.InnerDockAreaBounds;

					dockAreaBounds = this.DockManager.RectangleToScreen( dockAreaBounds );

				// Our pt is in raw coordinates. We need the inner bounds of
				// the dock area which are in client coordinates.
				return DockedLocationFromPoint(dockAreaBounds, pt, -11, 0);
			}

			// Outside that area, points up to 24 pixels beyond the unpinned tab bounds dock to
			// that edge at index 0, the outermost position.
			DockedLocation dockedLocation = DockedLocationFromPoint(rect, pt, 0, 24);

			dockAreaIndex = 0;

			return dockedLocation;
		}
		#endregion LocationFromPoint

		#region ElementFromPoint

		private UIElement ElementFromPoint(Point pt, bool ignoreControlPane)
		{
			WindowDockingArea wda = null;
			if (this.dragPane is DockAreaPane)
				wda = ((DockAreaPane)this.dragPane).Container;

			PaneLocator pl = new PaneLocator(this.DockManager);

			pl.IncludeControlPanes = !ignoreControlPane;
			pl.IncludeAutoHideControl = false;
			pl.IncludeUnpinnedTabAreas = false;

			pl.FindPaneElement(pt, wda, this.dragPane);

			return pl.Element;
		}
		#endregion ElementFromPoint

		#region DockingIndicatorManager
		private DockingIndicatorManager DockingIndicatorManager
		{
			get { return this.DragManager.DockingIndicatorManager; }
		}
		#endregion DockingIndicatorManager

		#region DragManager
		private DragManager DragManager
		{
			get { return this.DockManager.DragManager; }
		}
		#endregion DragManager

		#region MakeControlPanesMdiChildren

		private void MakeControlPanesMdiChildren(DockablePaneBase dockablePane)
		{
			DockableGroupPane group = dockablePane as DockableGroupPane;

			if (group != null)
			{
				// Runs from the last child to the first, and only leaf control panes with
				// CanDisplayAsMdiChild set to True become MDI children.
				for (int i = group.Panes.Count - 1; i > -1; i--)
					this.MakeControlPanesMdiChildren(group.Panes[i]);
			}
			else
			{
				DockableControlPane dcp = dockablePane as DockableControlPane;
				
				if (dcp != null && dcp.SettingsResolved.CanDisplayAsMdiChild == DefaultableBoolean.True)
					dcp.IsMdiChild = true;
			}
		}
		#endregion MakeControlPanesMdiChildren

		#endregion Private Methods
		#region Internal Methods

        #region ResetDragPane

        internal void ResetDragPane(DockablePaneBase newDragPane)
        {
            this.dragPane = newDragPane;
        }
        #endregion //ResetDragPane

		#region SetDragPaneSize

		private void SetDragPaneSize(DockableGroupPane newParent)
		{
			// Only split styles need a computed size; tabs and sliding groups return straight
			// away.
			if ( this.dropInfo.PaneStyle != ChildPaneStyle.VerticalSplit && 
				this.dropInfo.PaneStyle != ChildPaneStyle.HorizontalSplit )
				return;

			bool isVertical = this.dropInfo.PaneStyle == ChildPaneStyle.VerticalSplit;

			// Compute the total size of all the existing visible panes.
			Size newParentTotalPaneSize = newParent.DisplaySize;

			int splitterBarWidth = this.DockManager.SplitterBarWidth;

            // Compute the largest sibling extent as well.
            // 
            int largestSiblingExtent = 0;
            // Starts with the first pane, so the parent must hold at least one pane; Panes[0]
            // throws otherwise.
            DockablePaneBase largestSibling = newParent.Panes[0];

			foreach (DockablePaneBase pane in newParent.Panes)
			{
				if (pane.IsVisible)
				{
					if (isVertical)
					{
						newParentTotalPaneSize.Width	-= splitterBarWidth;

                        if ( largestSiblingExtent < pane.Size.Width )
                        {
                            largestSiblingExtent = pane.Size.Width;
                            largestSibling = pane;
                        }
                    }
					else
					{
						newParentTotalPaneSize.Height	-= splitterBarWidth;						

						if ( largestSiblingExtent < pane.Size.Height )
						{
							largestSiblingExtent = pane.Size.Height;
                            largestSibling = pane;
						}
					}
				}
			}

			// If the drag pane is a dock area holding a single pane,
			// size that pane instead.
			// 
			DockablePaneBase effectiveDragPane = this.dragPane;
			DockAreaPane asDockArea = this.dragPane as DockAreaPane;
			// A dock area holding just one pane passes the size to that pane.
			if ( null != asDockArea && 1 == asDockArea.Panes.Count )
				effectiveDragPane = asDockArea.Panes[0];

            if (isVertical)
            {
                int paneWidth = GetDragPaneExtent(newParentTotalPaneSize.Width, this.dropRect.Width, largestSibling.DisplaySize.Width, largestSibling.Size.Width);
				effectiveDragPane.Size = new Size( paneWidth, effectiveDragPane.Size.Height );
			}
			else
            {
				int paneHeight = GetDragPaneExtent(newParentTotalPaneSize.Height, this.dropRect.Height, largestSibling.DisplaySize.Height, largestSibling.Size.Height);
				effectiveDragPane.Size = new Size( effectiveDragPane.Size.Width, paneHeight );
            }
		}
		#endregion SetDragPaneSize

        #region GetDragPaneExtent
        private static int GetDragPaneExtent(int parentDisplayExtent, int dragPaneDisplayExtent, int siblingPaneDisplayExtent, int siblingPaneExtent)
        {
            // The new pane never gets more than half of the parent's display extent; a 300 pixel
            // preview in a 400 pixel parent is capped to 200.
            int halfSize = parentDisplayExtent / 2;
            dragPaneDisplayExtent = Math.Min(dragPaneDisplayExtent, halfSize);

            double siblingPercentOfTotal = (double)siblingPaneDisplayExtent /
                (double)parentDisplayExtent;

            int siblingTotalWidth = (int)(siblingPercentOfTotal * (parentDisplayExtent - dragPaneDisplayExtent));

            // Scales the preview extent from display units back into the sibling's stored size
            // units. Example: parent 400, preview 300 capped to 200, sibling displayed 200 of 400
            // stored 100: siblingTotalWidth = 0.5 * (400 - 200) = 100, result 200 * 100 / 100 =
            // 200. A siblingTotalWidth of zero throws DivideByZeroException, and a zero
            // parentDisplayExtent makes the percentage NaN or infinity before that.
            int paneWidth = dragPaneDisplayExtent * siblingPaneExtent / siblingTotalWidth;
            return paneWidth;
        }
        #endregion //GetDragPaneExtent

		#endregion Internal Methods

		#region Private Data Members

        // Pane for which this DropLocation object is being used.
        private DockablePaneBase dragPane;

		private DropInfo dropInfo = new DropInfo();

		private decimal offsetX;
		private decimal offsetY;
		
		private Rectangle dropRect = Rectangle.Empty;

		private UltraDockManager dockManager;

        // For internal use.
        //
        private Location tabLocation;

		private bool wasControlKeyDown;

		#endregion Private Data Members
	}
	#endregion DropLocation Class
}
