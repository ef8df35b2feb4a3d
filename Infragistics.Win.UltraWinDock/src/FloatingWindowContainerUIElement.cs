using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.ThemedWindow;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The UIElement that represents the FloatingWindowContainer. This class handles the resizing
	/// of the underlying form and changing the appearance to get the floating window appearance.
	/// </summary>
	public class FloatingWindowContainerUIElement : ControlUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Consructor.
		/// </summary>
		/// <param name="floatingWindow">The floating window that this element represents.</param>
		/// <param name="manager">The parent UltraDockManager.</param>
		public FloatingWindowContainerUIElement(FloatingWindowContainer floatingWindow, UltraDockManager manager)
			: base((Control)floatingWindow, manager)
		{
		}

		#endregion Constructor

		#region DockAreaPane (Public Property)

		/// <summary>
		/// This accesses the DockAreaPane on the underlying FloatingWindowContainer.
		/// </summary>
		public DockAreaPane DockAreaPane
		{
			// Throws if the hosting control is not a FloatingWindowContainer.
			get { return ((FloatingWindowContainer)this.Control).DockAreaPane; }
		}

		#endregion DockAreaPane (Public Property)

		#region Adjustable (Overridden)

		/// <summary>
		/// This adjusts whether the form can be resized by the user via a
		/// drag operation on the edges.
		/// </summary>
		public override bool Adjustable
		{
			// Only an explicit True allows resizing here, whereas OnMouseDown only rejects an
			// explicit False.
			get
			{
				DockAreaPane dockAreaPane = this.DockAreaPane;
				return (dockAreaPane != null && dockAreaPane.SettingsResolved.AllowResize == DefaultableBoolean.True);
			}
		}

		#endregion Adjustable (Overriden)

		#region RectInsideBorders (Overridden)

		/// <summary>
		/// This sets the area in which child elements should be positioned. This will adjust the inset
		/// in order to allow child elements to appear correctly when displaying in the normal windows
		/// frame appearance.
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				// Uses the control's display rectangle, so children are placed inside the frame
				// the form itself reserves.
				return this.Control.DisplayRectangle;
			}
		}

		#endregion RectInsideBorders

        #region ResizeData

        private FormResizeData resizeData;

        /// <summary>
        /// Created on first use, and the cast throws if the control is not a Form.
        /// </summary>
        private FormResizeData ResizeData
        {
            get
            {
                if (this.resizeData == null)
                    this.resizeData = new FormResizeData((Form)this.Control);

                return this.resizeData;
            }
        }

		#endregion Resize Data

		#region BorderStyle (Overridden)

		/// <summary>
		/// Returns a border style that allows resizing of the form with its standard edges.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Raised;
			}
		}

		#endregion BorderStyle (Overridden)

		#region GetAdjustableAreaFromPoint

		/// <summary>
		/// Hit zones are FrameBorderSize thick, and each edge zone is widened by one caption button
		/// size near the corners. With a 4 px frame and 16 px buttons, the top edge within 20 px of
		/// the left becomes TopLeft.
		/// </summary>
		private BorderEdge GetAdjustableAreaFromPoint(Point pt)
		{
			if (!this.Adjustable)
				return BorderEdge.None;

			Size s = SystemInformation.FrameBorderSize;
			Rectangle rect = this.Rect;
			bool top    = (pt.Y <= rect.Y + s.Height);
			bool bottom = (pt.Y >= rect.Bottom - s.Height);
			bool left   = (pt.X <= rect.X + s.Width);
			// The right edge test subtracts the frame height, not the width, so it matches the
			// left edge only when both are equal.
			bool right  = (pt.X >= rect.Right - s.Height);

			// On a top or bottom edge, the corner zones grow sideways by the caption button width
			// to make diagonal resizing easier to hit.
			if ((bottom || top) && (!left && !right))
			{
				Size sc = SystemInformation.ToolWindowCaptionButtonSize;

				left  = (pt.X <= rect.X + s.Width + sc.Width);
				right = (pt.X >= rect.Right - s.Height - sc.Width);
			}
			else if ((left || right) && (!top && !bottom))
			{
				Size sc = SystemInformation.ToolWindowCaptionButtonSize;

				top    = (pt.Y <= rect.Y + s.Height + sc.Height);
				bottom = (pt.Y >= rect.Bottom - s.Height - sc.Height);
			}

			if (top)
			{
				if (left)
					return BorderEdge.TopLeft;
				else if (right)
					return BorderEdge.TopRight;
				else
					return BorderEdge.Top;
			}
			else if (bottom)
			{
				if (left)
					return BorderEdge.BottomLeft;
				else if (right)
					return BorderEdge.BottomRight;
				else
					return BorderEdge.Bottom;
			}
			else if (left)
				return BorderEdge.Left;
			else if (right)
				return BorderEdge.Right;
			else
				return BorderEdge.None;
		}

		#endregion GetAdjustableAreaFromPoint

		#region GetAdjustableCursor (Overridden)

		/// <summary>
		/// This returns the system cursor that is used to show the user that they can resize
		/// this form.
		/// </summary>
		/// <param name="point">The point that will be used to identify which edge is being 
		/// represented.</param>
		/// <returns>The appropriate system cursor for the given point.</returns>
		public override Cursor GetAdjustableCursor(Point point)
		{
			if (!this.Adjustable)
				return null;
			
			BorderEdge edge = this.GetAdjustableAreaFromPoint(point);

			switch (edge)
			{
				case BorderEdge.Top		:
				case BorderEdge.Bottom	:
					return Cursors.SizeNS;
				case BorderEdge.TopLeft		:
				case BorderEdge.BottomRight	:
					return Cursors.SizeNWSE;
				case BorderEdge.TopRight	:
				case BorderEdge.BottomLeft	:
					return Cursors.SizeNESW;
				case BorderEdge.Left		:
				case BorderEdge.Right		:
					return Cursors.SizeWE;
				case BorderEdge.None		:
				default						:
					return null;
			}
		}

		#endregion GetAdjustableCursor

		#region PointInAdjustableArea (Overridden)

		/// <summary>
		/// Returns a value representing whether the given point in this form is also within the
		/// resize area of this form.
		/// </summary>
		/// <param name="point">The point to test.</param>
		/// <returns>True if the point is a point that can be used to resize this form.</returns>
		public override bool PointInAdjustableArea(Point point)
		{
			if (!this.Adjustable)
				return false;
	
			return (this.GetAdjustableAreaFromPoint(point) != BorderEdge.None);
		}
		#endregion PointInAdjustableArea

		#region DrawBorders (Overridden)

		/// <summary>
		/// Draws the border of the window.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
				base.DrawBorders(ref drawParams);
		}

		#endregion DrawBorders (Overridden)

		#region GetBorderWidths (Overridden)

		/// <summary>
		/// Returns the struct that represents the border widths of this form. Note that the calculation
		/// does not take into account the Border3DSide parameter since all sides are effectively selected.
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <returns></returns>
		public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			// The sides argument is ignored, and every side gets the system frame width.
			UIElementBorderWidths borderWidths;
			borderWidths = new UIElementBorderWidths();

			Size s = SystemInformation.FrameBorderSize;

			borderWidths.Left = borderWidths.Right = s.Width;
			borderWidths.Top = borderWidths.Bottom = s.Height;

			return borderWidths;
		}

		#endregion GetBorderWidths (Overridden)

		#region InitAppearance (Overridden)

		/// <summary>
		/// Initializes the appearance for this element. This method sets the active/inactive color of the 
		/// border based on whether this element contains the focus.
		/// </summary>
		/// <param name="appearance">The appearance to initialize.</param>
		/// <param name="requestedProps">The requested properties to initialize.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Only fills BorderColor when it is requested and still unset, then clears the request
			// flag so the base does not override it.
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
				 (requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
			{
				if (this.Control.Focused)
				{
					appearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
				}
				else
				{
					appearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
				}

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearance (Overridden)

        #region OnMouseMove (Overridden)

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Resizes only while this element holds capture, and never on a disposed or disposing
            // control.
            if ((this.Control != null && !this.Control.IsDisposed && !this.Control.Disposing) &&
                 this.HasCapture)
            {
                // Resize data works in screen coordinates, so the point is converted before use.
                this.ResizeData.ProcessMouseMove(this.Control.PointToScreen(new Point(e.X, e.Y)));
            }

            base.OnMouseMove(e);
        }
		#endregion OnMouseMove (Overridden)

		#region OnMouseUp (Overridden)

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			// If the control is gone, the resize is cancelled, which puts the form back to its
			// original bounds.
			if (this.Control == null || this.Control.IsDisposed || this.Control.Disposing)
                this.ResizeData.EndResize(Point.Empty, true);
			else
				this.ResizeData.EndResize(this.Control.PointToScreen(new Point(e.X, e.Y)), false);

			return base.OnMouseUp(e);
		}

		#endregion OnMouseUp (Overridden)

		#region OnCaptureAborted (Overridden)

		/// <summary>
		/// Called when the mouse capture for this window is aborted.
		/// </summary>
		protected override void OnCaptureAborted()
		{
			// Make sure the resize is canceled.
			//
			this.ResizeData.EndResize(Point.Empty, true);

			base.OnCaptureAborted();
		}

		#endregion OnCaptureAborted (Overridden)

		#region OnMouseDown (Overridden)

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Only a left-button press inside the resize area starts a resize; everything else
			// goes to the base.
			if (!adjustableArea || (e.Button & MouseButtons.Left) != MouseButtons.Left)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			if (this.Control == null || this.Control.IsDisposed || this.Control.Disposing)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			
			Point pt = new Point(e.X, e.Y);
			BorderEdge edge = this.GetAdjustableAreaFromPoint(pt);

            DockAreaPane dockAreaPane = this.DockAreaPane;
			if (dockAreaPane != null &&
					dockAreaPane.SettingsResolved.AllowResize != DefaultableBoolean.False)
			{
				Size minSize = dockAreaPane.MinimumSizeResolved;
				Size maxSize = dockAreaPane.MaximumSizeResolved;

				// Pane minimum and maximum sizes cover the client area, so the non-client size is
				// added. A 200-wide minimum with 8 px of border becomes 208.
				Size borderSize = new Size(
                    this.Control.Size.Width - this.Control.DisplayRectangle.Width,
                    this.Control.Size.Height - this.Control.DisplayRectangle.Height);

                // Zero or negative means no limit: minimums stay as they are, and maximums become
                // the system maximum track size.
                if (minSize.Width > 0) minSize.Width += borderSize.Width;
                if (minSize.Height > 0) minSize.Height += borderSize.Height;
                if (maxSize.Width > 0) maxSize.Width += borderSize.Width;
                else maxSize.Width = SystemInformation.MaxWindowTrackSize.Width;
                if (maxSize.Height > 0) maxSize.Height += borderSize.Height;
                else maxSize.Height = SystemInformation.MaxWindowTrackSize.Height;


				dockAreaPane.Manager.NotifyPossibleActivePaneChange();

				// Update the control then call start resize providing
				// the min and max size
				//
				this.Control.Update();

				// Capture is taken only if a resize actually starts, so a point off any edge falls
				// through to the base.
				if (this.ResizeData.StartResize(this.Control.PointToScreen(pt), edge, minSize, maxSize))
				{
					captureMouseForElement = this;
					return true;
				}
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown (Overridden)

		#region DrawTheme (Overridden) - Window Frame

		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			bool success;
			FloatingWindowContainer fwc = (FloatingWindowContainer)this.Control;
			bool active = fwc.DockAreaPane != null && fwc.DockAreaPane.IsActive;
			Rectangle rectBorders = this.Rect;
			// Each frame piece is a strip of the border width cut from the element rect. The
			// caption is drawn into the top strip.
			UIElementBorderWidths widths = this.GetBorderWidths(this.BorderStyle, Border3DSide.All);

			// Draw the sides of the form
			//
			rectBorders.Width = widths.Left;

			// Draw the left side of the form.
			//
			success = Infragistics.Win.XPThemes.Window.DrawWindowFrame(
							fwc.UseFramePreview,
							ThemedWindow.FramePart.Left,
							active,
							ref drawParams,
							rectBorders,
							drawParams.InvalidRect);

			// If the first piece cannot be themed, the whole call fails so the caller can draw
			// without a theme; later pieces are not checked.
			if (!success)
				return false;

			// Draw the right side of the form.
			//
			rectBorders = this.Rect;
			rectBorders.X = rectBorders.Right - widths.Right;
			rectBorders.Width = widths.Right;

			Infragistics.Win.XPThemes.Window.DrawWindowFrame(
							fwc.UseFramePreview,
							ThemedWindow.FramePart.Right,
							active,
							ref drawParams,
							rectBorders,
							drawParams.InvalidRect);

			// Draw the bottom side of the form.
			//
			rectBorders = this.Rect;
			rectBorders.Y = rectBorders.Bottom - widths.Bottom;
			rectBorders.Height = widths.Bottom;

			Infragistics.Win.XPThemes.Window.DrawWindowFrame(
							fwc.UseFramePreview,
							ThemedWindow.FramePart.Bottom,
							active,
							ref drawParams,
							rectBorders,
							drawParams.InvalidRect);

			// Draw the top portion of the form
			//
			rectBorders = this.Rect;
			rectBorders.Height = widths.Top;

			WindowEnabledState state;

			// Disabled wins over active when picking the caption state.
			if (!this.Enabled)
				state = WindowEnabledState.Disabled;
			else if (active)
				state = WindowEnabledState.Active;
			else
				state = WindowEnabledState.Inactive;

			Infragistics.Win.XPThemes.Window.DrawWindowCaption(
				fwc.UseFramePreview,
				WindowState.Normal,
				state,
				ref drawParams,
				rectBorders,
				drawParams.InvalidRect);


			return true;
		}

		#endregion // DrawTheme (Overridden) - Window Frame
	}
}
