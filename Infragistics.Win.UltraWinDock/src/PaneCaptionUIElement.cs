using System.Drawing;
using System.Windows.Forms;



using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using System.Globalization;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A <see cref="UIElement"/> for the caption of a dockable pane
	/// </summary>
	public class PaneCaptionUIElement : UIElement
	{
		/// <summary>
		/// The maximum button size.
		/// </summary>
		private static readonly int MAX_BUTTON_SIZE = 17;


		private ImageAndTextUIElementEx imageAndTextElement = null;


		/// <summary>
		/// Set only by a left press on the caption, so a double-click toggles docking only after a
		/// left-button press.
		/// </summary>
		private bool leftButtonDown = false;


		/// <summary>
		/// Initializes a new <b>PaneCaptionUIElement</b>
		/// </summary>
		/// <param name="parent">parent</param>
		public PaneCaptionUIElement( UIElement parent ) : base ( parent )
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
		/// Returns the border style of the caption UI element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				DockablePaneBase pane = this.Pane;

				if (pane != null)
                    return pane.SettingsResolved.BorderStyleCaption;

				return UIElementBorderStyle.Etched;
			}
		}
		
		/// <summary>
		/// Gets the element used to display the image and text in the
		/// caption.
		/// </summary>
		protected internal ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if ( null == this.imageAndTextElement )
				{
					// Created once and reused. The prefix is hidden, so an ampersand in the pane
					// text is never shown as a mnemonic underline.
					this.imageAndTextElement = new PaneCaptionTextAreaUIElement( this );
					this.imageAndTextElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
				}

				return this.imageAndTextElement;
			}
		}

		private UltraDockManager DockManager
		{
			get
			{
				return (this.ControlElement.UltraControl) as UltraDockManager;
			}
		}

        /// <summary>
        /// Children are clipped to the area inside the border, so buttons and text cannot paint
        /// over it.
        /// </summary>
        protected override Rectangle ClipRectChildren
        {
            get
            {
                return this.RectInsideBorders;
            }
        }

        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// Retrieves the role that this element plays in
		/// creating a unique visual object.
		/// </summary>
		public override AppStyling.UIRole UIRole
		{
			get
			{
				DockablePaneBase pane = this.Pane;

				if ( pane != null )
					return pane.UIRoleCaption;

				return null;
			}

		}

		/// <summary>
		/// Retrieves the core appearance properties for the specified element in the correct order of resolution
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			DockablePaneBase dockablePane = this.Pane;

			if(dockablePane != null)
			{
				// make sure the text is mirrored in the caption
				if (string.Compare(dockablePane.Text, this.ImageAndTextElement.Text, false, CultureInfo.CurrentCulture) != 0)
					this.ImageAndTextElement.Text = dockablePane.Text;

				// resolve the caption appearance
				dockablePane.SettingsResolved.ResolveCaptionAppearance(ref appearance, ref requestedProps );
			}

			// call the base
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// This element contains button elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// initialize our child elements
			UIElementsCollection oldElements = this.ChildElements;
			// Old children are kept aside so that buttons and the handle can be pulled out and
			// reused; anything not reused is dropped.
			childElementsCollection = null;

			// get the appearance, and the location of the pane associated with this element
			DockablePaneBase pane = this.Pane;
			if (pane == null || pane.Manager == null)
				return;

			Rectangle workRect     = this.RectInsideBorders;
			Location location      = pane.CaptionLocation;
			CaptionStyle ds        = pane.Manager.CaptionStyleResolved;

			// add a grab handle
			this.AddGrabHandle(pane, ref workRect, oldElements);

			// add each of the buttons			
			AddButton(PaneButton.Close,    pane, location, ref workRect, oldElements);
			AddButton(PaneButton.Pin,      pane, location, ref workRect, oldElements);                        
			AddButton(PaneButton.Maximize, pane, location, ref workRect, oldElements);            
			AddButton(PaneButton.Minimize, pane, location, ref workRect, oldElements);
			AddButton(PaneButton.Menu,     pane, location, ref workRect, oldElements);                        

			// if there isn't any area left to draw the image
			// and the text, return before adding the element
			if (workRect.Width <= 0 || workRect.Height <= 0)
				return;

			// set the image and text properties on the image and text element
			this.ImageAndTextElement.ScaledImageSize = pane.Manager.ImageSizeCaptionResolved;
			this.ImageAndTextElement.ScaleImage   = pane.Manager.ScaleImages;

			// position the text based on the button image layout settings.
            AppearanceData appearance = new AppearanceData();

            // Only alignment is needed for layout, so only those four properties are resolved
            // here.
            AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign
                | AppearancePropFlags.ImageVAlign |
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.TextVAlign;

            pane.SettingsResolved.ResolveCaptionAppearance( ref appearance, ref requestedProps );
			
            this.ImageAndTextElement.ImageHAlign = appearance.ImageHAlign;
			this.ImageAndTextElement.ImageVAlign = appearance.ImageVAlign;
			this.ImageAndTextElement.TextHAlign  = appearance.TextHAlign;
			this.ImageAndTextElement.TextVAlign  = appearance.TextVAlign;

			// set the parent rect and make this element a child
			this.ImageAndTextElement.Rect = workRect;			
			this.ChildElements.Add(this.ImageAndTextElement);
		}

		private void AddButton(PaneButton btn, DockablePaneBase pane, Location location, ref Rectangle workRect, UIElementsCollection oldElements)
		{
			// only continue if settings allow.
			if (!pane.ShowButton(btn))
				return;

			// don't draw a button if there isn't any available space
			if (workRect.Width <= 0 || workRect.Height <=0)
				return;


			// get the button size.
			bool  sideWindow = ((location == Location.Left) || (location == Location.Right));	
			// Buttons are square and span the caption's thickness less one pixel; a caption 16
			// high gives 15x15 buttons.
			int   buttonSize = sideWindow ? workRect.Width : workRect.Height;

			UltraDockManager manager = pane.Manager;
			bool officeStyle = (manager != null && manager.CaptionStyleResolved == CaptionStyle.Office2003 );

			// On Office style captions, don't make the caption buttons look squished.
			if ( officeStyle && workRect.Height >= MAX_BUTTON_SIZE + 2 )
			{				
				buttonSize = MAX_BUTTON_SIZE;
			}
			else				
				buttonSize--;

			// if there isn't any space for the button, don't draw it.
			if (buttonSize <= 0)
				return;

			// get the rect for the button element
			Size buttonizeSize   = new Size(buttonSize, buttonSize);
			Point buttonLocation;

			if (sideWindow)
			{
				// Each button takes its size plus 2 pixels of spacing from workRect. Vertical
				// captions take space from the bottom for Near alignment and from the top
				// otherwise.
				if ( pane.Manager.CaptionButtonAlignment == CaptionButtonAlignment.Near )
				{
					// position the button from the bottom up
					buttonLocation = new Point(workRect.Left + 1, workRect.Bottom - (buttonSize + 2));					
					workRect.Height -= (buttonSize + 2);
				}
				else
				{
					// position the button from the top down
					buttonLocation = new Point(workRect.Left + 1, workRect.Top + 2);
					workRect.Height -= (buttonSize + 2);
					workRect.Y += (buttonSize + 2);
				}
			}
			else
			{
				// Horizontal captions take space from the left for Near alignment and from the
				// right otherwise.
				if ( pane.Manager.CaptionButtonAlignment == CaptionButtonAlignment.Near )
				{
					// position the button from left to right
					buttonLocation = new Point(workRect.Left + 2, workRect.Top + 1);
					workRect.X += (buttonSize + 2);
					workRect.Width -= (buttonSize + 2);
				}
				else
				{
					// position the button from right to left
					buttonLocation = new Point(workRect.Right - (buttonSize + 2) , workRect.Top + 1);
					workRect.Width -= (buttonSize + 2);
				}
			}

			// Office buttons may be smaller than the caption, so they are centred across its
			// thickness.
			if ( officeStyle  )
			{
				Rectangle rectInsideCaption = this.RectInsideBorders;

				if ( sideWindow )
					buttonLocation.Offset( ( workRect.Width - buttonSize ) / 2, 0 );					
				else
					buttonLocation.Offset( 0, ( workRect.Height - buttonSize ) / 2 );					
			}

			// reuse the button
			PaneCaptionButtonUIElement elem = ExtractExistingElement(oldElements, typeof(PaneCaptionButtonUIElement), true) as PaneCaptionButtonUIElement;

			// if there isn't an old element to reuse, create a new one
			if (elem == null)
				elem = new PaneCaptionButtonUIElement(this);
			else
				elem.Reset();

			// set the button type and position it, then add it to the child element collection
			elem.PaneButton = btn;
			elem.Rect = new Rectangle(buttonLocation, buttonizeSize);

			this.ChildElements.Add(elem);
		}

		private void AddGrabHandle(DockablePaneBase pane, ref Rectangle workRect, UIElementsCollection oldElements)
		{
			// check to see if the pane is valid and if the style is not none
			if (pane == null)
				return;

			UltraDockManager manager = pane.Manager;
			CaptionGrabHandleStyle handleStyle = pane.SettingsResolved.GrabHandleStyle;

			// none means nothing is drawn
			if (handleStyle == CaptionGrabHandleStyle.None)
				return;

			// we care about the location.
			Location location = pane.CaptionLocation;

			// the rectangle for the grab handle.
			Rectangle rectHandle = Rectangle.Empty;
			bool sideCaption = ((location == Location.Left) || (location == Location.Right));

			// The handle size is read from manager without a null check, so a pane needs a manager
			// whenever its grab handle is shown.
			int handleSize  = sideCaption ? manager.VerticalCaptionGrabHandleHeightResolved : manager.HorizontalCaptionGrabHandleWidthResolved;
			// The handle reserves its size plus 6 pixels: 3 of lead-in and 3 after. On side
			// captions it sits at the bottom; otherwise it sits 3 pixels in from the left.
			int actualSpace = 6 + handleSize;

			// set the rectangle, and adjust the canvas
			if (sideCaption)
			{
				rectHandle    = new Rectangle(workRect.Location.X, workRect.Bottom - (handleSize+3), workRect.Width, handleSize);
				workRect.Height -= actualSpace;
			}
			else
			{
				rectHandle    = new Rectangle(workRect.X + 3, workRect.Y, handleSize, workRect.Height);
				workRect.X += actualSpace;
				workRect.Width -= actualSpace;
			}

			// reuse the grab handle
			PaneCaptionGrabHandleUIElement elem =
				ExtractExistingElement(oldElements, typeof(PaneCaptionGrabHandleUIElement), true)
				as PaneCaptionGrabHandleUIElement;

			// if there isn't an old element to reuse, create a new one
			if (elem == null)
				elem = new PaneCaptionGrabHandleUIElement(this, pane);
			else
				elem.Initialize(pane);
			
			elem.Rect = rectHandle;
			
			this.ChildElements.Add(elem);
		}


		/// <summary>
		/// Called when a mouse button is pressed down over the element.
		/// </summary>
		/// <param name="e">The parameters for this event</param>
		///<returns>Returns true if the mouse down was processed by the element or the parent element</returns>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			DockablePaneBase pane = this.Pane;

			if (pane != null)
			{
				// activate the pane.
				pane.Activate();

				// When the left button goes down inside of one
				// of the hot zones, begin the drag
				if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					leftButtonDown = true;

					// Unpinned panes never start a drag from the caption; for the others the drag
					// manager may take over the press.
					if (!pane.IsUnpinned && this.DockManager.DragManager.ProcessMouseDown(this, e))
						return true;
				}
				else
					leftButtonDown = false;
			}
			// let the base be handled as well
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Called when a mouse button is released over the element.
		/// </summary>
		/// <param name="e">The parameters for this event</param>
		///<returns>Returns true if the mouse up was processed by the element or the parent element</returns>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if (leftButtonDown && ((e.Button & MouseButtons.Left) != 0))
				leftButtonDown = false;

			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Called when the capture to the mouse through the element is lost for any reason.
		/// </summary>
		protected override void OnCaptureAborted()
		{
			base.OnCaptureAborted ();
		}

		/// <summary>
		/// Draws the element using the current theme
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> containing the parameters used to draw this element.</param>
		/// <returns>Returns true if the element was drawn using an XP theme.</returns>
		/// <seealso cref="Infragistics.Win.UIElementDrawParams"/>
		protected override bool DrawTheme( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			DockablePaneBase pane = this.Pane;
			Rectangle captionRect = this.Rect;
            Size fbs;
            
				// Floating dock-area captions are grown out by the frame border so the themed
				// caption fills the window frame, minus its bottom edge.
				if ( DockManager.IsFloatingDockAreaCaption( pane ) )
				{
					fbs = SystemInformation.FrameBorderSize;
					captionRect.Inflate ( fbs );
					captionRect.Height -= fbs.Height;
				}

				Infragistics.Win.ThemedWindow.WindowEnabledState enabledState;
				if ( ! this.Enabled )
					enabledState = Win.ThemedWindow.WindowEnabledState.Disabled;
				else if ( pane.IsActive )
					enabledState = Win.ThemedWindow.WindowEnabledState.Normal;
				else
					enabledState = Win.ThemedWindow.WindowEnabledState.Inactive;

				return XPThemes.Window.DrawWindowCaption( true, Win.ThemedWindow.WindowState.Normal,
					enabledState, ref drawParams,
					captionRect, captionRect );
		}

		/// <summary>
		/// Notification method that is called when an associated mouse button is released
		/// after it was pressed while over an element's rect and the element was also
		/// the capture mouse element
		/// </summary>
		protected override void OnClick()
		{
			base.OnClick();

			DockablePaneBase pane = this.Pane;

            // Child elements are marked dirty only when Activate returns true.
            if (pane != null && pane.Activate())
            {
                this.DirtyChildElements();
            }
        }

        /// <summary>
        /// Called when the element is double-clicked.
        /// </summary>
        /// <param name="adjustableArea">Mouse double click message occurred over an element whose parent is displaying an adjustment area such as the border area of a toolbar</param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            DockablePaneBase pane = this.Pane;

            // For panes in a tab or sliding group the whole group toggles its docked state,
            // governed by the group's double-click setting; any other pane uses its own setting.
            if (this.leftButtonDown && pane != null && !pane.IsUnpinned)
            {
                DockableGroupPane parentGroupPane = pane.Parent;
                ChildPaneStyle childPaneStyle = parentGroupPane != null ? parentGroupPane.ChildPaneStyle : pane.PaneStyle;

                if (parentGroupPane != null && (childPaneStyle == ChildPaneStyle.TabGroup ||
                    childPaneStyle == ChildPaneStyle.SlidingGroup))
                {
                    if (parentGroupPane.SettingsResolved.DoubleClickAction == PaneDoubleClickAction.ToggleDockedState)
                        parentGroupPane.ToggleDockState();
                }
                else if (pane.SettingsResolved.DoubleClickAction == PaneDoubleClickAction.ToggleDockedState)
                {
                    pane.ToggleDockState();
                }
            }

            base.OnDoubleClick(adjustableArea);
        }

		/// <summary>
		/// Called after ProcessInvalidate to draw the element. This method
		/// is responsible for positioning and drawing the child elements
		/// for the element.
		/// </summary>
		/// <param name="drawParams">Used to pass draw parameters down the element
		/// tree.</param>
		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			base.DrawChildElements( ref drawParams );

			// if we are using VC6 style captions, draw
			// the two lines onto the caption
			// 
			UltraDockManager dockManager = this.DockManager;
			if ( null == dockManager || null == this.Pane )
				return;

			// Only draw when the theme is not drawing.
			// 
			if ( drawParams.UsesThemes )
				return;

			if( dockManager.IsFloatingDockAreaCaption( this.Pane ) )
				return;

			if ( dockManager.CaptionStyleResolved != CaptionStyle.VC6 )
				return;

			// get a color from the alpha blend color
			Color borderColor = drawParams.GetAlphaBlendColor( drawParams.AppearanceData.BorderColor3DBase );

			// get the image element bounds, then reduce them by two
			// along the length of the caption bar.
			bool verticalCaption = this.Pane.HasVerticalCaption;

			Rectangle rect = this.ImageAndTextElement.Rect;
			if ( verticalCaption )
				rect.Inflate( 0, -2 );
			else
				rect.Inflate( -2, 0 );

			// draw the appropriate lines
			Utilities.DrawVC6Lines( drawParams.Graphics, rect, borderColor, verticalCaption );
		}
	}

	/// <summary>
	/// A <see cref="UIElement"/> for the image and text area of a pane caption
	/// </summary>
	public class PaneCaptionTextAreaUIElement : ImageAndTextUIElementEx
	{
		/// <summary>
		/// Initializes a new <b>PaneCaptionTextAreaUIElement</b>
		/// </summary>
		/// <param name="parent">parent</param>
		public PaneCaptionTextAreaUIElement( PaneCaptionUIElement parent ) : base ( parent )
		{
			// The count of rendered characters is tracked so that hover can tell when the text was
			// truncated.
			this.TextElement.TrackCharactersRendered = true;
		}

		private UltraDockManager DockManager
		{
			get
			{
				return this.ControlElement.UltraControl as UltraDockManager;
			}
		}

		/// <summary>
		/// Indicates whether ElementMouseHover notifications wants to be supplied
		/// if the mouse stays idle over the ui element.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				return true;
			}
		}

		private DockablePaneBase Pane
		{
			get
			{
				return this.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
			}
		}

		/// <summary>
		/// Method determines what actions occur when the mouse hovers over the element.
		/// </summary>
		protected override void OnMouseHover()
		{
			UltraDockManager ownerControl = this.DockManager;
			DockablePaneBase pane = this.Pane;
			
			if (ownerControl != null && pane != null )
			{
				string toolTip = pane.ToolTipCaption;

				// An explicit caption tooltip wins. Otherwise the full text is shown only when it
				// was truncated; with neither, the tooltip stays empty.
				if ( null == toolTip || 0 == toolTip.Length )
				{
					Infragistics.Win.TextUIElementBase textElem = this.TextElement;

					if ( null != textElem.Text &&
						textElem.Text.Length > textElem.CharactersRendered )
					{
						toolTip = textElem.Text;
					}
				}

				ownerControl.ShowToolTip(this, toolTip, true);
			}
			base.OnMouseHover();
		}

		/// <summary>
		/// Called when the mouse leaves the UIElement.
		/// </summary>
		protected override void OnMouseLeave()
		{
			UltraDockManager ownerControl = this.DockManager;
			if ( ownerControl != null )
				ownerControl.HideToolTip();

			base.OnMouseLeave();
		}

		/// <summary>
		/// Called after ProcessInvalidate to draw the element. This method
		/// is responsible for positioning and drawing the child elements
		/// for the element.
		/// </summary>
		/// <param name="drawParams">Used to pass draw parameters down the element
		/// tree.</param>
		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			UltraDockManager dockManager = this.DockManager;
			// The manager can hide the caption's image and text for a pane, in which case no
			// children are drawn.
			if ( dockManager != null && null != this.Pane			
				&& ! this.DockManager.DrawCaptionImageAndText( this.Pane ) )
				return;

			base.DrawChildElements( ref drawParams );
		}
	}
}
