using System;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinDock
{
	#region PaneSplitterUIElementBase
	/// <summary>
	/// An element that represents the splitter  adjustment bars that appear between panes.
	/// </summary>
	public abstract class PaneSplitterUIElementBase : SplitterUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a <b>PaneSplitterUIElementBase</b> instance.
		/// </summary>
		/// <param name="parent">Reference to the pane element that created this SplitterUIElement</param>
		/// <param name="verticalSplit">True if the splitter bar is vertically orientated</param>
		protected PaneSplitterUIElementBase( UIElement parent, bool verticalSplit )
			: base( parent, verticalSplit )
		{

		}
		#endregion //Constructor

		#region Properties

		#region IsVerticalSplitterBar

		/// <summary>
		/// Returns true if this is a vertical splitter bar
		/// </summary>
		public bool IsVerticalSplitterBar
		{
			// A vertical bar is one that moves left and right, so this maps straight to the base
			// class's left/right adjustment support.
			get
			{
				return this.SupportsLeftRightAdjustments;
			}
		}

		#endregion //IsVerticalSplitterBar

		#region BorderSides

		/// <summary>
		/// Returns the sides of the element on which to draw three-dimensional borders.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// Borders go only on the two long edges of the bar, so a vertical bar gets left
				// and right borders and a horizontal bar gets top and bottom.
				return this.IsVerticalSplitterBar ? Border3DSide.Left | Border3DSide.Right : Border3DSide.Top | Border3DSide.Bottom;
			}
		}

		#endregion //BorderSides

		#region BorderStyle

		/// <summary>
		/// Determines the border style of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property retursn the border style for the inside of the element. If this property is not set explicitly (that is, if your code reads it when it has not previously been set), it returns the appropriate value for this element's inside border based on values of the element's host control. For example, if the control's <b>BorderStyle</b> property returns BorderStyle.None, the property returns UIElementBorderStyle.None, and if the control's <b>BorderStyle</b> property returns BorderStyle.Fixed3D, the property returns UIElementBorderStyle.Inset.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                // The element can exist without a dock manager host, for example when the control
                // element belongs to another control; then the base style is used.
                UltraDockManager udockManager = this.UltraDockManager;

                if (null != udockManager)
                    return udockManager.GetBorderStyleSplitterResolved(this.Role);

				return base.BorderStyle;
			}
		}

		#endregion //BorderStyle

		#region UltraDockManager

		/// <summary>
		/// Returns the <see cref="UltraWinDock.UltraDockManager"/>
		/// </summary>
		public UltraDockManager UltraDockManager
		{
			get 
			{
				// This is null whenever the hosting control is not an UltraDockManager, so every
				// caller here checks for null before use.
				return this.ControlElement.UltraControl as UltraDockManager;
			}
		}

		#endregion //UltraDockManager

		#region Adjustable

		/// <summary>
		/// Returns true if the object's size/position is adjustable; otherwise false.
		/// </summary>
		public override bool Adjustable
		{
			get 
			{
				// An empty or null pane list means there is nothing to resize, so the bar is
				// reported as not adjustable.
				DockablePaneBase[] panesOfInterest = this.Panes;

				if ( null == panesOfInterest || panesOfInterest.Length == 0 )
					return false;
				else
				{
					// The bar is adjustable only if every pane it affects allows resizing; one
					// disposed pane, one unresolved pane or one AllowResize of False blocks the
					// whole bar.
					foreach ( DockablePaneBase pane in panesOfInterest )
					{
						//  Wrapping the calling of Resolvedsettings in a try/catch is expensive.
						//  This condition should be handled by the callers of Adjustable.
						if ( null == pane || pane.Disposed || null == pane.SettingsResolved )
							return false;

						// Only an explicit False blocks resizing; Default and True both allow it.
						if ( pane.SettingsResolved.AllowResize == DefaultableBoolean.False )
							return false;

					}

					return true;
				}
			}
		}

		#endregion //Adjustable

        #region UIRole
        /// <summary>
        /// Returns the UIRole for this element
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The style role depends on both the manager and the concrete splitter role, so
                // derived classes control styling through Role.
                return StyleUtils.GetRole(this.UltraDockManager, this.Role);
            }
        }
        #endregion //UIRole

        #region Panes

        /// <summary>
        /// Gets an array of <see cref="DockablePaneBase"/> instances.
        /// </summary>
        protected abstract DockablePaneBase[] Panes { get; }

        #endregion //Panes

        #region Role

        /// <summary>
        /// Each concrete splitter picks its role, which drives border style, appearance and
        /// app-style role resolution in this class.
        /// </summary>
        internal abstract StyleUtils.SplitterRole Role { get; }

        #endregion //Role

        #endregion //Properties	

        #region Methods

        #region InitAppearance
        
        /// <summary>
        /// Initializes the <see cref="Infragistics.Win.AppearanceData"/> of the element
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to be initialized.</param>
        /// <param name="requestedProps">The <see cref="Infragistics.Win.AppearancePropFlags"/> object that determines which members are to be initialized.</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
            // Manager-specific splitter appearance is resolved first so that the base defaults
            // only fill in properties the manager left unset.
            UltraDockManager dockManager = this.UltraDockManager;

            if (null != dockManager)
            {
                // Appearance is resolved by orientation as well as role, so vertical and
                // horizontal bars can look different.
                Orientation orient = this.IsVerticalSplitterBar ? Orientation.Vertical : Orientation.Horizontal;

                dockManager.ResolveSplitterBarAppearance(ref appearance, ref requestedProps, orient, this.Role);
            }

            // The base call must come before the mask below, otherwise the base would still
            // resolve the cursor and alpha values.
            base.InitAppearance(ref appearance, ref requestedProps);

            // These are reserved by us for appearance resolution
            requestedProps = requestedProps & (~(AppearancePropFlags.Cursor | AppearancePropFlags.AlphaTransparency));
		}

		#endregion //InitAppearance

		#region InvertRect

		/// <summary>
		/// Invert the Splitter Bar tracking rectangle.
		/// </summary>
		/// <param name="rect">Client rectangle</param>
		protected override void InvertRect( System.Drawing.Rectangle rect )
		{ 
			// Convert from Control client to screen
            rect = this.Control.RectangleToScreen(rect);
            // The rectangle is now in screen coordinates, and the reversible frame is drawn
            // relative to the control's parent window.
            NativeWindowMethods.FillReversibleFrame(rect, Utilities.GetParent(this.Control));
		}
		#endregion //InvertRect

		#region InvertLine

		/// <summary>
		/// Invert the Splitter Bar tracking line.
		/// </summary>
		/// <param name="rect">Client rectangle</param>
		protected override void InvertLine(System.Drawing.Rectangle rect)
		{
			// Line and rectangle tracking are drawn the same way, as a reversible frame.
			InvertRect(rect);
		}

		#endregion //InvertLine

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse is pressed down.
		/// </summary>
		/// <param name="e">An <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		/// <param name="adjustableArea">true if the mouse point is within the elements adjustable area; otherwise false.</param>
		/// <param name="captureMouseForElement">A reference to the current element used to take over mouse control.</param>
		/// <returns>true if the base <see cref="Infragistics.Shared.UIElement"/> class should also be called. Otherwise returns false.</returns>
		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Only a left-button press starts a drag; returning false keeps other buttons from
			// reaching the base handler.
			if ( e.Button != MouseButtons.Left )
				return false;

            UltraDockManager dockManager = this.UltraDockManager;

            if (null == dockManager)
                return false;

            // The event gets the same pane array that Adjustable checked, so handlers see every
            // pane the drag would resize.
            CancelablePanesEventArgs args = new CancelablePanesEventArgs(this.Panes);

            dockManager.FireEvent(DockManagerEventIds.BeforeSplitterDrag, args);

            // A cancelled BeforeSplitterDrag stops the base from starting the adjustment, so no
            // AfterSplitterDrag follows for it.
            if (args.Cancel)
                return false;

            // The drag starts here only if the left button was used, a manager exists and the
            // event was not cancelled.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion //OnMouseDown

        #region ApplyAdjustment
        /// <summary>
        /// Called when the user has completed their adjustment: Correct, incorrect, or aborted.  Only called
        /// if the user started an adjustment.
        /// </summary>
        /// <param name="delta">The distance (x,y) from the first click</param>
        public override void ApplyAdjustment(System.Drawing.Point delta)
        {
            // The base version only raises AfterSplitterDrag; derived classes resize first and
            // then call it.
            this.InvokeAfterSplitterDrag();
        }

        private void InvokeAfterSplitterDrag()
        {
            // No event is raised without a manager, the same as in OnMouseDown.
            UltraDockManager dockManager = this.UltraDockManager;

            if (null == dockManager)
                return;

            PanesEventArgs args = new PanesEventArgs(this.Panes);

            dockManager.FireEvent(DockManagerEventIds.AfterSplitterDrag, args);
        }
        #endregion //ApplyAdjustment

        #region OnElementAdjustmentAborted
        /// <summary>
        /// Called if for some reason we're aborting the drag.
        /// </summary>
        public override void OnElementAdjustmentAborted()
        {
            // AfterSplitterDrag is raised on abort too, so every BeforeSplitterDrag that was not
            // cancelled gets a matching After event.
            base.OnElementAdjustmentAborted();

            this.InvokeAfterSplitterDrag();
        }
        #endregion //OnElementAdjustmentAborted

		#endregion //Methods	
	}
	#endregion //PaneSplitterUIElementBase
}
