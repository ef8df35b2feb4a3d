using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A UIElement object that represents the caption grab handle area of an UltraDockablePane.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The PaneCaptionGrabHandleUIElement object represents the caption grab handle area of an UltraDockablePane. It is a child element of the PaneCaptionUIElement object. The caption of an UltraDockablePane is divided into up to two sections; caption area and grab handle area. The caption area may be where the text for the caption is drawn, and the grab handle area may have some graphics drawn in it.
	/// </p>
	/// </remarks>
	public class PaneCaptionGrabHandleUIElement : Infragistics.Win.UIElement
	{
		internal const int PreGrabHandleOffset = 3;
		internal const int DefaultGrabHandleExtent = 3;
		internal const int PostGrabHandleOffset = 3;

		private DockablePaneBase pane;
		private bool isVertical;

		/// <summary>
		/// Initializes a new instance of the <see cref="PaneCaptionGrabHandleUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="pane">The associated dockable pane.</param>
		public PaneCaptionGrabHandleUIElement (UIElement parent, DockablePaneBase pane)
			: base(parent)
		{
			this.Initialize(pane);
		}

		/// <summary>
		/// Initializes the grab handle element.
		/// </summary>
		/// <param name="pane">The associated dockable pane</param>
		public void Initialize(DockablePaneBase pane)
		{
			// The pane is required: Cursor and UIRole read it without a null check.
			if (pane == null)
				throw new ArgumentNullException();

			this.pane = pane;
            Location captionLocation = pane.CaptionLocation;
			// Left and right captions are treated as vertical. This choice drives both the style
			// role and the axis the dots follow.
			this.isVertical = captionLocation == Location.Left || captionLocation == Location.Right;
		}

		/// <summary>
		///   Specifies the cursor that should be displayed when the mouse pointer is over the element</summary>
		/// <remarks>
		/// <para class="body"><b>Cursor</b> returns the Windows cursor displayed when the mouse if over the element. The default implementation returns the cursor of the parent element.</para>
		/// </remarks>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				// The move cursor is shown unless dragging is explicitly False. A Default value
				// still counts as draggable.
				if (this.pane.SettingsResolved.AllowDragging == Infragistics.Win.DefaultableBoolean.False)
					return base.Cursor;

				return Cursors.SizeAll;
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
				// Vertical and horizontal handles resolve to different style roles, so app styling
				// can theme each one separately.
				return StyleUtils.GetRole(this.pane, this.isVertical ? 
					StyleUtils.Role.DockCaptionGrabHandleVert : StyleUtils.Role.DockCaptionGrabHandleHorz);
			}
		}

		/// <summary>
		///  Draws the foreground of the <b>element</b> after the background of the element
		///  and its child elements have been drawn.</summary>
		/// <param name="drawParams">
		/// 	<p>An instance of the <see cref="UIElementDrawParams"/> structure which provides parameters for drawing an element.</p>
		/// </param>
		/// <remarks>
		/// <p class="body">DrawForeground method is called after DrawBackground method and performs drawing required to represent the state of element. DrawForeground should only be called from the virtual DrawElement method.</p>
		/// </remarks>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.pane != null)
			{
				PaneSettingsResolved settings = this.pane.SettingsResolved;

                if (settings.GrabHandleStyle != CaptionGrabHandleStyle.NoGlyph)
				{
					this.DrawGrabHandleStyleOffice2003(drawParams);
				}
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
			if (this.pane != null)
				this.pane.SettingsResolved.ResolveCaptionGrabHandleAppearance(ref appearance, ref requestedProps);
		}

        /// <summary>
        /// Draws the grab handle graphic
        /// </summary>
        /// <param name="drawParams"></param>
        private void DrawGrabHandleStyleOffice2003(UIElementDrawParams drawParams)
        {
            // Dots are laid out inside the borders, so the border never overdraws the first or
            // last square.
            Rectangle rectInside = RectInsideBorders;

            Brush brushDark = Infragistics.Win.Utilities.CreateSolidBrush(Office2003Colors.GrabHandleDarkSquare);
            Brush brushLight = Brushes.White;

            int handleOffset = 0;

            int left = rectInside.X;
            int top = rectInside.Y;

            if (this.isVertical)
            {
                top += handleOffset;
                left += 4;
                // A do/while always paints at least one dot, even when the rectangle is narrower
                // than the step. With X = 0 and Right = 20, dots land at 4, 8 and 12, and 16 fails
                // the test against 15.
                do
                {
                    // The white square goes down first, one pixel right and below, and the dark
                    // square covers most of it. Only the lower-right edge stays white and reads as
                    // a highlight.
                    drawParams.Graphics.FillRectangle(brushLight, left + 1, top + 1, 2, 2);
                    drawParams.Graphics.FillRectangle(brushDark, left, top, 2, 2);
                    left += 4;
                }
                while (left <= rectInside.Right - 5);
            }
            else
            {
                left += handleOffset;
                top += 4;
                do
                {
                    drawParams.Graphics.FillRectangle(brushLight, left + 1, top + 1, 2, 2);
                    drawParams.Graphics.FillRectangle(brushDark, left, top, 2, 2);
                    top += 4;
                }
                while (top <= rectInside.Bottom - 5);
            }

            // Only the dark brush is disposed, since it was created here. Brushes.White is the
            // shared system brush and must not be disposed.
            brushDark.Dispose();
        }
	}
}
