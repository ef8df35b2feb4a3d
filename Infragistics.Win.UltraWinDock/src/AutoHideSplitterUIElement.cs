using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
	#region AutoHideSplitterUIElement

	/// <summary>
	/// An element that represents the adjustment bar that appears between an AutoHide flyout and the area where the flyout can never be.
	/// For instance, the <see cref="UltraDockManager"/>'s DockAreas or <see cref="DockControlUIElement"/> elements
	/// </summary>
	public class AutoHideSplitterUIElement : PaneSplitterUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a <b>AutoHideSplitterUIElement</b> instance.
		/// </summary>
		/// <param name="parent">Reference to the pane element that created this SplitterUIElement</param>
		/// <param name="verticalSplit">True if the splitter bar is vertically orientated</param>
		public AutoHideSplitterUIElement( UIElement parent, bool verticalSplit )
			: base( parent, verticalSplit )
		{

		}
		#endregion //Constructor

		#region Panes

		#region AutoHideControl

		private AutoHideControl AutoHideControl
		{
			// This is null when the hosting control is not an AutoHideControl.
			get { return this.Control as AutoHideControl; }
		}

		#endregion //AutoHideControl

		#region Pane

		private DockableControlPane Pane
		{
			get
			{
				AutoHideControl control = this.AutoHideControl;

				if (null != control)
				{
					// The flyout pane is the only pane this bar resizes.
					return control.FlyoutPane;
				}

				return null;
			}
		}

		#endregion //Pane

		#region Panes

		/// <summary>
		/// Gets an array of <see cref="DockablePaneBase"/> instances.
		/// </summary>
		protected override DockablePaneBase[] Panes
		{
			// The array always has exactly one entry, which may be null; Adjustable then returns
			// false.
			get { return new DockablePaneBase[] { this.Pane }; }
		}

		#endregion //Panes

		#endregion //Panes

        #region Role
        internal override StyleUtils.SplitterRole Role
        {
            get
            {
                // A vertical bar belongs to a flyout docked left or right, and a horizontal bar to
                // one docked top or bottom.
                if (this.IsVerticalSplitterBar)
                    return StyleUtils.SplitterRole.FlyoutPaneSplitterVert;

                return StyleUtils.SplitterRole.FlyoutPaneSplitterHorz;
            }
        }
        #endregion //Role

		#region Methods

		#region GetAdjustmentRange

		/// <summary>
		/// Queries the element to obtain information regarding how it can be adjusted.
		/// </summary>
		/// <remarks>
		/// <p class="body">If your element lets its end user adjust its size or the position of its edges, this method will be called to obtain a copy of a <see cref="UIElementAdjustmentRange"/> which provides a range as well as specifics on how much the element is willing to be adjusted in any given adjustment operation.</p>
		/// <p class="note"><b>Note: </b>The point parameter will typically be an adjustable point, ie. it may or may not hit test successfully for this element.  It is up to you to figure this out on your own.  Also, the point parameter may not have a 1-to-1 mapping to any element.  For instance, the AdjustableResizeBar (Status Bar, EmbeddableToolbarTool, Column Header grip) are adjustable elements that start/stop the adjustment through a mouse down in a corresponding child element whereas other elements may do it in the element itself or the parent element. You can still get a valid AdjustmentRange for any element as long as it "Adjustable" property is true. Therefore, the point passed in for any AdjustableResizeBar will be in client coordinates of the control itself where the bar is not.</p>
		/// </remarks>
		/// <param name="point">The point passed in is one that has already been hit-tested and returned true from an IAdjustableUIElement derived element's HitTest method. This will always be in terms of relative pixels from the control's origin and will most commonly be a "resize area" (i.e. <see cref="UltraDockManager.BorderWidthDockedPanes"/> or <see cref="UltraDockManager.ResizeAreaWidth"/>). It will always be a point in the client area of the parent control having nothing to do with the relative position of the element.</param>
		/// <param name="range">An out parameter of type <see cref="UIElementAdjustmentRange"/> defining the range of adjustment for this element.  Do not populate values you do not wish to adjust for.</param>
		public override void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
		{
			// The base fills in defaults first; when the element is disposed those defaults are
			// returned unchanged.
			base.GetAdjustmentRange(point, out range);
			if (this.Disposed)
				return;

			// The flyout may be dragged no further than the inner edges of the unpinned tab area.
			System.Drawing.Rectangle tabAreaBounds = this.UltraDockManager.InnerUnpinnedTabAreaBounds;

            Size minFlyoutSize = this.Pane.MinimumSizeResolved;
            Size maxFlyoutSize = this.Pane.MaximumSizeResolved;
            Size flyoutSize = this.Pane.FlyoutSize;

            if (this.IsVerticalSplitterBar)
            {
				// For a right-docked flyout the bar is on the control's left edge, so its deltas
				// are measured from Control.Left. For example, with flyout width 200, maximum 300
				// and a tab area allowing a delta of -400, a width of 600 would pass the maximum,
				// so maxDeltaLeft becomes min(0, -300+200) = -100.
				range.leftRightAdjustmentBar.Width = this.Rect.Width;

                if (this.AutoHideControl.DockLocation == DockStyle.Right)
                {
                    range.maxDeltaLeft = tabAreaBounds.Left - this.Control.Left;
                    range.maxDeltaRight = tabAreaBounds.Right - this.Control.Left;

					// A maximum of zero or less means there is no maximum.
					if (maxFlyoutSize.Width > 0 && flyoutSize.Width - range.maxDeltaLeft > maxFlyoutSize.Width)
						range.maxDeltaLeft = Math.Min(0, -maxFlyoutSize.Width + flyoutSize.Width);

					// Dragging right shrinks a right-docked flyout. With width 200 and minimum 50,
					// the limit is 150; the Max with 0 keeps a flyout already under its minimum
					// from being forced to grow.
					if (range.maxDeltaRight > -minFlyoutSize.Width + flyoutSize.Width)
						range.maxDeltaRight = Math.Max(0, -minFlyoutSize.Width + flyoutSize.Width);
                }
                else if (this.AutoHideControl.DockLocation == DockStyle.Left)
                {
                    // For a left-docked flyout the bar is on the right edge, and the bar's own
                    // width is added back so the flyout can shrink down to the tab area edge.
                    // Dragging left shrinks it: with width 200 and minimum 50, maxDeltaLeft is
                    // limited to -150.
                    range.maxDeltaLeft = tabAreaBounds.Left - this.Control.Right + this.Rect.Width;
                    range.maxDeltaRight = tabAreaBounds.Right - this.Control.Right;

					if (flyoutSize.Width + range.maxDeltaLeft < minFlyoutSize.Width)
						range.maxDeltaLeft = Math.Min(0, minFlyoutSize.Width - flyoutSize.Width);

					// Dragging right grows a left-docked flyout: with width 200 and maximum 300,
					// maxDeltaRight is limited to 100, and to 0 if it is already at or over the
					// maximum.
					if (maxFlyoutSize.Width > 0 && range.maxDeltaRight > maxFlyoutSize.Width - flyoutSize.Width)
						range.maxDeltaRight = Math.Max(0, maxFlyoutSize.Width - flyoutSize.Width);
                }
            }
            else
            {
				// The top/bottom cases repeat the right/left logic on the Y axis. For bottom,
				// dragging up grows the flyout; for top, dragging down grows it.
				range.upDownAdjustmentBar.Height = this.Rect.Height;

                if (this.AutoHideControl.DockLocation == DockStyle.Bottom)
                {
                    range.maxDeltaDown = tabAreaBounds.Bottom - this.Control.Top;
                    range.maxDeltaUp = tabAreaBounds.Top - this.Control.Top;

					if (maxFlyoutSize.Height > 0 && flyoutSize.Height - range.maxDeltaUp > maxFlyoutSize.Height)
						range.maxDeltaUp = Math.Min(0, -maxFlyoutSize.Height + flyoutSize.Height);

					if (range.maxDeltaDown > -minFlyoutSize.Height + flyoutSize.Height)
						range.maxDeltaDown = Math.Max(0, -minFlyoutSize.Height + flyoutSize.Height);
                }
                else if (this.AutoHideControl.DockLocation == DockStyle.Top)
                {
                    range.maxDeltaDown = tabAreaBounds.Bottom - this.Control.Bottom;
                    range.maxDeltaUp = tabAreaBounds.Top - this.Control.Bottom + this.Rect.Height;

					// Same as the left-docked case: the delta is limited so the height never goes
					// below the minimum.
					if (flyoutSize.Height + range.maxDeltaUp < minFlyoutSize.Height)
						range.maxDeltaUp = Math.Min(0, minFlyoutSize.Height - flyoutSize.Height);

					if (maxFlyoutSize.Height > 0 && range.maxDeltaDown > maxFlyoutSize.Height - flyoutSize.Height)
						range.maxDeltaDown = Math.Max(0, maxFlyoutSize.Height - flyoutSize.Height);
                }
            }
		}
		#endregion //GetAdjustmentRange

        #region ApplyAdjustment
        /// <summary>
        /// Called when the user has completed their adjustment: Correct, incorrect, or aborted.  Only called
        /// if the user started an adjustment.
        /// </summary>
        /// <param name="delta">The distance (x,y) from the first click</param>
        public override void ApplyAdjustment(System.Drawing.Point delta)
        {
            // The order below matters: the control is resized first, then the pane's flyout size
            // is taken from the new control size minus the bar thickness.
            DockableControlPane flyoutPane = this.Pane;

            System.Windows.Forms.Control ctrl = this.Control;

            if ( null == ctrl )
                return;

            if (null == flyoutPane.Manager)
                return;

            if ( this.IsVerticalSplitterBar )
            {
                if ( this.AutoHideControl.DockLocation == DockStyle.Right )
                {
                    // A right-docked flyout grows leftward, so a negative delta.X widens it;
                    // SyncControlBounds then moves the control so its right edge stays in place.
                    ctrl.Width -= delta.X;
                    this.AutoHideControl.SyncControlBounds();
                }
                else
                    ctrl.Width += delta.X;

                // The flyout size excludes the splitter, so with a control width of 305 and a bar
                // width of 5 the pane stores 300.
                flyoutPane.InternalSetFlyoutSize( new System.Drawing.Size( this.Control.Width - this.Rect.Width, flyoutPane.FlyoutSize.Height ) );
            }
            else
            {
                if ( this.AutoHideControl.DockLocation == DockStyle.Bottom )
                {
                    // Same as the right-docked case: a bottom-docked flyout grows upward and needs
                    // its bounds moved.
                    ctrl.Height -= delta.Y;
                    this.AutoHideControl.SyncControlBounds();
                }
                else
                    ctrl.Height += delta.Y;

                flyoutPane.FlyoutSize = new System.Drawing.Size( flyoutPane.FlyoutSize.Width, this.Control.Height - this.Rect.Height );
                flyoutPane.InternalSetFlyoutSize( new System.Drawing.Size( flyoutPane.FlyoutSize.Width, this.Control.Height - this.Rect.Height ) );
            }

			// Make sure that the conceptual rectangle of the element is sync'ed up with the
			// new size of the floating window.
			// 
			if ( null != this.ControlElement )
				this.ControlElement.DirtyChildElements();

            this.UltraDockManager.VerifyPaneControlElements( this.Control );

            //  This causes the control to immediately redraw instead of at the end of all
            //  message processing with the Refresh method.  This may change on all 
            //  platforms and OS versions, but it also allows us to not draw ourselves and
            //  the invalid border at different times.
            this.Control.Update();

            // The base call comes last so AfterSplitterDrag handlers see the final flyout size.
            base.ApplyAdjustment(delta);
        }
        #endregion //ApplyAdjustment

		#endregion //Methods
	}

	#endregion //AutoHideSplitterUIElement
}
