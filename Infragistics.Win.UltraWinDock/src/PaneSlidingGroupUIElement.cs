using System.Drawing.Design;

using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
	/// An <see cref="ImageAndTextButtonUIElement"/>-derived element that represents the sliding group header of a dockable pane.
    /// </summary>
    public class PaneSlidingGroupUIElement : ImageAndTextButtonUIElement
	{
		#region Private Vars

		/// <summary>
		/// Holds the button from the latest mouse down, so OnClick can tell a left click from a
		/// click synthesized for another button.
		/// </summary>
		System.Windows.Forms.MouseButtons lastMouseDownButton;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="PaneSlidingGroupUIElement"/> class.
		/// </summary>
		/// <param name="parent">The container element of this panel.</param>
        public PaneSlidingGroupUIElement(UIElement parent)
            : base(parent)
        {
            // Track the rendered characters up front so the hover logic can tell
            // whether the text was truncated.
            this.ImageAndTextElement.TextElement.TrackCharactersRendered = true;
        }

        #endregion // Constructor

        #region Base class overrides

        /// <summary>
        /// Indicates whether this kind of UIElement wants to be notified of mouse hovering events.
        /// </summary>
        protected override bool WantsMouseHoverNotification { get { return true; } }
        #endregion // Base class overrides

        #region Properties

        /// <summary>
        /// Returns the hosting pane of this object.
        /// </summary>
        public DockablePaneBase Pane { get { return this.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase; } }

        /// <summary>
        /// The cast yields null when the hosting control is not an UltraDockManager; OnMouseHover
        /// checks for that, but OnMouseDown uses the result without a check.
        /// </summary>
        private UltraDockManager DockManager { get { return this.ControlElement.UltraControl as UltraDockManager; } }

        #endregion // Properties

        #region Base class overrides

        #region ButtonStyle

        /// <summary>
        /// Returns the style of the button.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                DockablePaneBase pane = this.Pane;

                // With no hosting pane in the context chain, fall back to the base style rather
                // than throw.
                if (pane == null)
                    return base.ButtonStyle;

                GroupSettingsResolved settings = pane.ParentGroupSettingsResolved;
                
                // A pane with no parent group has no resolved group settings, so the base style
                // applies.
                if (settings == null)
                    return base.ButtonStyle;

                return settings.SlidingGroupButtonStyle;
            }
        }

        #endregion //ButtonStyle

        #region UIRole

        /// <summary>
        /// Returns the UIRole controlling the formatting for this element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                DockablePaneBase pane = this.Pane;

                // Returning null leaves formatting to the default role when the element is not yet
                // inside a pane.
                return null != pane ? pane.UIRoleSlidingGroupHeader : null;
            }
        }
        #endregion //UIRole

        #region OnMouseHover
        /// <summary>
        /// Called when the moues hovers over the element.
        /// </summary>
        protected override void OnMouseHover()
        {
            // Both the manager and the pane are needed to show a tooltip; if either is missing,
            // only the base hover runs.
            UltraDockManager manager = this.DockManager;
            DockablePaneBase pane = this.Pane;

            if (manager != null && pane != null)
            {
                // An explicit tooltip caption always wins; the truncated text is only a fallback
                // when none is set.
                string caption = pane.ToolTipCaption;

                if ( caption == null || caption.Length == 0 )
                {
                    // Only need to show a tooltip for captions if they have been truncated.
                    // Otherwise it is redundant overhead.
                    //
                    TextUIElementBase textElement = this.ImageAndTextElement.TextElement;

                    // Use > instead of >= since we don't want to show a tooltip for
                    // a text w/ just an ellipses
                    if ( textElement.Text != null && 
                        textElement.Text.Length > textElement.CharactersRendered )
                        caption = textElement.Text;
                
                    // strip out the mnemonics if any
                    if ( caption != null && caption.Length > 2 )
                        caption = Infragistics.Win.Utilities.StripMnemonics(caption);
                }

                // A null or empty caption is still passed on, so a caption that fits shows no
                // text.
                manager.ShowToolTip(this, caption, false);
            }

            // The base call runs after the tooltip is shown, whether or not a tooltip was
            // produced.
            base.OnMouseHover();
        }
        #endregion // OnMouseHover

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance for the element
        /// </summary>
        /// <param name="appearance">appearance struct</param>
        /// <param name="requestedProps">requested props container</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            DockablePaneBase pane = this.Pane;

            if (pane != null)
            {
                // The text is compared first so it is only assigned when the pane's text has
                // really changed; the comparison is case-sensitive in the current culture.
                if (0 != string.Compare(pane.Text, this.Text, false, System.Globalization.CultureInfo.CurrentCulture))
                    this.Text = pane.Text;

                // now ask the pane to resolve appearance
                pane.SettingsResolved.ResolveSlidingGroupAppearance(ref appearance, ref requestedProps, true);
            }

			// The pane resolves its values before the base call, so the pane settings take
			// precedence over the base defaults.
			base.InitAppearance (ref appearance, ref requestedProps);
		}
		#endregion // InitAppearance
        
        #region OnClick
        /// <summary>
		/// Called when element is clicked
		/// </summary>
        protected override void OnClick()
        {
            // Check to see if the left mouse button was pressed initially.
            //
            if (this.leftButtonDown ||
                this.lastMouseDownButton == MouseButtons.Left)
            {
                // A missing pane makes the click a no-op, but the base click still runs.
                DockablePaneBase pane = this.Pane;

                if (null != pane)
                {
                    // Selecting the tab happens for every pane type; only DockableControlPane
                    // instances are also activated.
                    pane.IsSelectedTab = true;

                    // Activate the pane when the sliding group header is clicked.
                    // Needed so that the focus moves to it.
                    // 
                    DockableControlPane dlgPane = pane as DockableControlPane;
                    if (null != dlgPane)
                        dlgPane.Activate();
                }
            }
            
            // The base click runs for every button, including clicks that did not select the pane.
            base.OnClick();
        }
		#endregion // OnClick

        #region CanClickButton

        /// <summary>
        /// Returns a boolean indicating whether clicking the button executes the associated.
        /// </summary>
        protected override bool CanClickButton
        {
            get
            {
                // The header is clickable only when the parent group has at least one visible
                // child; with zero visible panes there is nothing to show.
                DockablePaneBase pane = this.Pane;

                // If there are no containable children, then the button cannot be
                // clicked for navigation.
                //
                return null != pane && null != pane.Parent &&
                    pane.Parent.Panes.GetVisibleCount() > 0;
            }
        }

        #endregion //CanClickButton
        
        #region OnDoubleClick
        /// <summary>
        /// Called when the element is double clicked.
        /// </summary>
        /// <param name="adjustableArea">indicates whether the double click occurred within or outside the adjustable area. </param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
			// The base handler runs first and always, even when the double click leads to no dock
			// toggle below.
			base.OnDoubleClick (adjustableArea);

            DockablePaneBase pane = this.Pane;

            // Only a left-button double click over a live pane may toggle the dock state.
            if ( null == pane || false == this.leftButtonDown )
                return;

            // The dock state toggles only when the resolved double-click action asks for it; other
            // actions do nothing here.
            if ( pane.SettingsResolved.DoubleClickAction == PaneDoubleClickAction.ToggleDockedState )
				pane.ToggleDockState();
        }
        #endregion // OnDoubleClick

        #region OnMouseDown
        /// <summary>
        /// Called when the mouse is pressed over the element.
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        /// <param name="adjustableArea">Indicates whether the mouse is over the adjustable area</param>
        /// <returns>True to ignore further processing; otherwise false.</returns>
        /// <param name="captureMouseForElement">Optional output parameter which indicates what element the mouse should be captured by (if the return value is false).</param>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e,bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // We need to remember the button pressed since there are views/elements
            // that fire a synthesized click event for right clicks.
            //
            this.lastMouseDownButton = e.Button;

			// if this is the left button check for drag
			//
			if ( (e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
                // A null pane also falls through to the drag manager, which then decides whether a
                // drag starts.
                DockablePaneBase pane = this.Pane;

                // If the pane is unpinned then the element is allowed to capture the mouse
                // so a click will cause a mouse down, mouse up and click. Otherwise the
                // UltraDockManager handles the drag.
                // 
                if (null == pane || !pane.IsUnpinned)
                {
                    // When the drag manager takes the mouse down, returning true stops the base
                    // handling and mouse capture.
                    if (DockManager.DragManager.ProcessMouseDown(this, e))
                        return true;
                }
			}
			
            // Unpinned panes, and presses the drag manager declines, get normal button handling
            // with capture.
            return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
        }

		#endregion // OnMouseDown
		
		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
        protected override void OnMouseEnter()
        {
			// The siblings are dirtied after the base call, so the hot-tracked state is redrawn.
			base.OnMouseEnter ();
            // A press of a non-left button alone makes the mouse enter still redraw the whole
            // parent, not just this header.
            base.Parent.DirtyChildElements(false);
        }
		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
        protected override void OnMouseLeave()
        {
			base.OnMouseLeave ();
            // Dirtying the parent's children clears the hot-tracked look left by the mouse enter.
            base.Parent.DirtyChildElements(false);
        }

        #endregion // OnMouseLeave

        #endregion Base class overrides
    }
}
