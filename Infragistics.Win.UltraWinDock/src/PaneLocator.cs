/*
 * Finds the dockable pane under a point and reports it through Pane, Element and
 * IsCursorOverSplitterBar. The public FindPaneElement clears the earlier results and stores what
 * to ignore. It then passes the cached callback to the manager's ElementFromPoint, which calls it
 * with candidate controls and elements. The callback rejects a candidate by returning false, or
 * accepts it by recording it and returning true. The Include flags filter which controls and panes
 * count, so set them before a search.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    internal class PaneLocator
    {
        DockablePaneBase locatedPane = null;
        UIElement locatedElement = null;
        Control controlToIgnore;
        DockablePaneBase paneToIgnore;
        UltraDockManager manager;
        UltraDockManager.FindElementHandler findPaneHandler;
        bool isCursorOverSplitterBar = false;

        bool includeFloating = true;
        bool includeAutoHide = true;
        bool includeControlPanes = true;
        bool includeUnpinnedTabAreas = true;
        bool includeSplitterBars = true;

        internal PaneLocator(UltraDockManager manager)
        {
            this.manager = manager;
        }

		internal bool IncludeFloatingPanes
		{
			get
			{
				return this.includeFloating;
			}
			set
			{
				this.includeFloating = value;
			}
		}	

		internal bool IncludeAutoHideControl
		{
			get
			{
				return this.includeAutoHide;
			}
			set
			{
				this.includeAutoHide = value;
			}
		}	
	
		internal bool IncludeControlPanes
		{
			get
			{
				return this.includeControlPanes;
			}
			set
			{
				this.includeControlPanes = value;
			}
		}	

		internal bool IncludeUnpinnedTabAreas
		{
			get
			{
				return this.includeUnpinnedTabAreas;
			}
			set
			{
				this.includeUnpinnedTabAreas = value;
			}
		}	

		internal bool IncludeSplitterBars
		{
			get
			{
				return this.includeSplitterBars;
			}
			set
			{
				this.includeSplitterBars = value;
			}
		}


        internal bool IsCursorOverSplitterBar
        {
            get { return this.isCursorOverSplitterBar; }
        }

        internal DockablePaneBase Pane
        {
            get { return this.locatedPane; }
        }

        internal UIElement Element
        {
            get { return this.locatedElement; }
        }

        /// <summary>
        /// The results are reset first, so a search that accepts nothing leaves Pane and Element
        /// null and the splitter flag false.
        /// </summary>
        internal void FindPaneElement(Point pt, Control controlToIgnore, DockablePaneBase paneToIgnore)
        {
            this.locatedPane = null;
            this.locatedElement = null;
            this.isCursorOverSplitterBar = false;
            this.controlToIgnore = controlToIgnore;
            this.paneToIgnore = paneToIgnore;

            this.manager.ElementFromPoint(pt, this.FindPaneHandler);
        }

        /// <summary>
        /// Created once and reused, so every search passes the same delegate instance.
        /// </summary>
        private UltraDockManager.FindElementHandler FindPaneHandler
        {
            get
            {
                if (this.findPaneHandler == null)
                {
                    this.findPaneHandler = new UltraDockManager.FindElementHandler(FindPaneElement);
                }
                return this.findPaneHandler;
            }
        }

        private bool FindPaneElement(Control control, UIElement element, Point pt)
        {
            // With splitter bars excluded, a splitter under the point only sets the flag and
            // returns true; Pane and Element stay null.
            if (!this.IncludeSplitterBars &&
                element is PaneSplitterUIElementBase )
            {
                // This flag is reset by FindPaneElement at the start of each search.
                isCursorOverSplitterBar = true;
                return true;
            }

            if (control == this.controlToIgnore)
                return false;

            if (!this.includeAutoHide &&
                control is AutoHideControl)
                return false;

            if (!this.includeFloating &&
                control is FloatingWindowContainer)
                return false;

            if (!this.includeControlPanes &&
                control is DockableWindow)
                return false;

			if ( this.IncludeUnpinnedTabAreas == false
				&& control is UnpinnedTabArea)
			{
				return false;
			}

            // Elements with no pane in their context are rejected.
            DockablePaneBase pane = (DockablePaneBase)element.GetContext(typeof(DockablePaneBase), true);
            if (pane == null)
                return false;

            // The ignored pane's own elements are rejected unless they sit inside a tab item or a
            // tab item button, so its tab can still be hit.
            if (pane == this.paneToIgnore &&
                element.GetAncestor(typeof(TabItemUIElement)) == null &&
                element.GetAncestor(typeof(TabItemButtonUIElement)) == null)
                return false;

            if (pane.IsUnpinned && !this.includeAutoHide)
                return false;

            // A dock area is rejected when its only visible control pane lies within the ignored
            // pane.
            if (pane is DockAreaPane &&
                pane.DockAreaPane.GetVisibleControlPaneCount() == 1 &&
                pane.DockAreaPane.Contains(this.paneToIgnore, true))
                return false;

            // When a group pane is ignored, every pane nested inside it is rejected as well.
            if (this.paneToIgnore is DockableGroupPane &&
                ((DockableGroupPane)this.paneToIgnore).Contains(pane, true))
                return false;

            // These repeat the floating and control-pane filters on the pane itself, using its
            // docked state and type rather than the hosting control.
            if (!this.includeFloating && pane.DockedState == DockedState.Floating)
                return false;

            if (!this.includeControlPanes && pane is DockableControlPane)
                return false;

            // Only an accepted candidate reaches here, and element and pane are stored together.
            this.locatedElement = element;
            this.locatedPane = pane;
            return true;
        }
    }
}
