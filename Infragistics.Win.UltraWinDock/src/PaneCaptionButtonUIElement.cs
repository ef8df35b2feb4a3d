using System;
using System.Drawing;
using System.Drawing.Imaging;

using System.Windows.Forms;


using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// UIElement for images in captions. This provides the implementation
	/// for drawing the drag and close images.
	/// </summary>
	public class PaneCaptionButtonUIElement : Infragistics.Win.ButtonUIElementBase
	{
		/// <summary>
		/// Defaults to Close, so a freshly created element draws and behaves as a close button
		/// until the caption assigns its real type.
		/// </summary>
		private PaneButton paneButton = PaneButton.Close;


		private ImageUIElementBase imageElement = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">parent element</param>
		public PaneCaptionButtonUIElement( UIElement parent ) : base( parent )
		{
		}


		/// <summary>
		/// Walks up the element chain for the owning pane; returns null when the element is not
		/// under a pane context.
		/// </summary>
		private DockablePaneBase Pane
		{
			get
			{
				return this.GetContext(typeof(DockablePaneBase), true) as DockablePaneBase;
			}
		}


		internal PaneButton PaneButton
		{
			get
			{
				return this.paneButton;
			}
			set
			{
				if ( value == this.paneButton )
					return;
				
				this.paneButton = value;

				// The button type doubles as the primary context, so two buttons in one caption
				// stay distinguishable to context-based lookups.
				this.PrimaryContext = value;
				
				// Invalidating while a draw pass is running would queue another repaint of this
				// same pass, so it is skipped then.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		private UltraDockManager UltraDockManager
		{
			get
			{
				return this.ControlElement.UltraControl as UltraDockManager;
			}
		}

		/// <summary>
		/// Returns the button draw style of the buttonui element
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				if ( null != this.UltraDockManager )
					return this.UltraDockManager.CaptionButtonStyleResolved;

				return base.ButtonStyle;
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


		/// <summary> 
		/// Indicates whether the element can get focus and input (read-only).
		/// </summary>
		public override bool Enabled
		{
			// A button is enabled only when the base element is enabled and a pane exists and
			// allows this button type; no pane means disabled.
			get
			{
				if ( false == base.Enabled )
					return false;

                DockablePaneBase currentPane = this.Pane;

                if (currentPane == null || false == currentPane.IsButtonEnabled(this.PaneButton))
                    return false;

				return true;
			}
		}

		/// <summary>
		/// Created lazily once and then reused on every layout pass, so the same image element
		/// survives repositioning.
		/// </summary>
		private ImageUIElementBase ImageElement
		{
			get
			{
				if ( null == this.imageElement )
					this.imageElement = new CaptionButtonImageUIElement( this );

				return this.imageElement;
			}
		}

		/// <summary>
		/// Gets the type of button represented by this element
		/// </summary>
		public PaneButton PaneButtonType
		{
			get				{ return paneButton; }
		}

		/// <summary>
		/// Retrieves the role that this element plays in
		/// creating a unique visual object.
		/// </summary>
		public override AppStyling.UIRole UIRole
		{
			get
			{
				if ( this.UltraDockManager == null )
					return null;

				return this.UltraDockManager.GetPaneButtonRole(this.PaneButton, this.Pane );
			}

		}

		/// <summary>
		/// Draws the element using the current theme
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> containing the parameters used to draw this element.</param>
		/// <returns>Returns true if the element was drawn using an XP theme.</returns>
		/// <seealso cref="Infragistics.Win.UIElementDrawParams"/>
		protected override bool DrawTheme( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			// The pin glyph reflects the docked state: it draws pinned whenever the pane is not
			// unpinned.
			if(this.paneButton == PaneButton.Pin)
			{
				return XPThemes.Explorer.DrawPinButton(!Pane.IsUnpinned, this.ButtonState, ref drawParams, this.Rect, drawParams.InvalidRect, true);
			}

			// Every type other than Minimize and Maximize falls back to the Close system glyph;
			// Menu is drawn separately further down.
			Infragistics.Win.ThemedWindow.SystemButtonType systemButtonType;

			switch(this.paneButton)
			{
				case PaneButton.Minimize:
				{
					systemButtonType = this.Pane.MinimizedResolved ?
						Infragistics.Win.ThemedWindow.SystemButtonType.Restore :
						Infragistics.Win.ThemedWindow.SystemButtonType.Minimize;
					break;
				}
				case PaneButton.Maximize:
				{
					systemButtonType = this.Pane.MaximizedResolved ?
						Infragistics.Win.ThemedWindow.SystemButtonType.Restore :
						Infragistics.Win.ThemedWindow.SystemButtonType.Maximize;
					break;
				}
				default:
				{
					systemButtonType = Infragistics.Win.ThemedWindow.SystemButtonType.Close;
					break;
				}
			}

			UltraDockManager dockManager =  this.UltraDockManager;
			CaptionStyle captionStyle = dockManager != null ? dockManager.CaptionStyleResolved : CaptionStyle.Default;
			Rectangle rect = this.Rect;

			// Floating panes with the VS2005 or VS2008 caption style draw a fixed 13x13 themed
			// glyph, not one stretched to the element. It is pushed to the right edge on
			// horizontal captions and to the bottom on vertical ones.
			if (this.Pane != null &&
				this.UltraDockManager != null
				&& this.Pane.DockedState == DockedState.None &&
				(captionStyle == CaptionStyle.VisualStudio2005 || captionStyle == CaptionStyle.VisualStudio2008))
			{
				rect = new Rectangle(this.Rect.Location, new Size(13, 13));				

				switch(this.Pane.CaptionLocation)
				{
					case Location.Top:
					case Location.Bottom:
					case Location.Default:
					{
						DrawUtility.AdjustHAlign(HAlign.Right, ref rect, this.Rect);								
						break;
					}
					case Location.Right:
					case Location.Left:
					{
						DrawUtility.AdjustVAlign(VAlign.Bottom, ref rect, this.Rect);
						break;
					}
					default:break;
				}
			}
			

			// The menu button has no system glyph, so it gets its own hand-drawn triangle.
			if(this.PaneButton == PaneButton.Menu)
			{
				return this.DrawThemedMenuButton(ref drawParams);
			}
			else
			{
				return Infragistics.Win.XPThemes.Window.DrawButton(systemButtonType, this.ButtonState, false, ref drawParams, rect, drawParams.InvalidRect);
			}
		}

		/// <summary>
		/// Draws a downward triangle. Any failure is caught and reported as false, so the caller
		/// treats the theme draw as not done.
		/// </summary>
		private bool DrawThemedMenuButton( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			try
			{
                Rectangle r = this.Rect;
                // Insets by a third of each side. With a 15x15 rect, dw and dh are 5; after the
                // shift and Inflate(-4, -4) the rect is 7x7 at (X+6, Y+5).
                int dw = r.Width / 3;
                int dh = r.Height / 3;

                r.Location = new Point( r.X + dw / 2, r.Y + 1 );
                r.Inflate( -dw + 1, -dh + 1 );

                // The closed outline runs top-left, two bottom-centre points, top-right, then
                // back; the doubled points at the apex and top-right keep the small shape sharp.
                Point[] points = new Point[] { 
				r.Location,
				new Point( r.Left + r.Width  / 2, r.Bottom - 1 ),
				new Point( r.Left + r.Width  / 2 + 1, r.Bottom - 1 ),
				new Point( r.Right, r.Top ),
				new Point( r.Right - 1, r.Top ),
				r.Location 
			};

                Color backColor = Color.Empty;

                switch (this.ButtonState)
                {
                    case UIElementButtonState.StateButtonDown:
                        backColor = Infragistics.Win.XPThemes.Window.GetThemeSystemColor(Infragistics.Win.SystemColor.ControlDark);
                        backColor = DrawUtility.Dark(backColor);
                        break;
                    case UIElementButtonState.MouseDownAndOver:
                        backColor = VisualStudio2005ColorTable.Colors.ToolboxItemHotTrackingBackColor;
                        backColor = DrawUtility.Light(backColor);
                        break;
                    case UIElementButtonState.MouseOver:
                        backColor = VisualStudio2005ColorTable.Colors.ToolboxItemHotTrackingBackColor;
                        break;
                    default:
                        backColor = Infragistics.Win.XPThemes.Window.GetThemeSystemColor(Infragistics.Win.SystemColor.ButtonFace);
                        // The idle fill is the themed button face with its brightness raised by
                        // 20%.
                        backColor = XPItemColor.ColorFromHLS(backColor.GetHue(), backColor.GetBrightness() * 1.2F, backColor.GetSaturation());
                        break;
                }

                Brush brush = drawParams.CreateSolidBrush(backColor);

                try
                {
                    drawParams.Graphics.FillPolygon(brush, points);
                    drawParams.Graphics.DrawLines(Pens.Black, points);
                }
                finally
                {
                    if (brush != null)
                        brush.Dispose();
                }
			

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Method determines what actions occur when the mouse hovers over the element.
		/// </summary>
		protected override void OnMouseHover()
		{
			// ShowToolTip always gets a string; when no pane exists it is empty.
			UltraDockManager owner = this.UltraDockManager;

			if ( owner != null )
				owner.ShowToolTip( this, this.ToolTipText, true );

			base.OnMouseHover();
		}

		private string ToolTipText
		{
			get
			{
				DockablePaneBase pane = this.Pane;

				if ( pane == null )
					return string.Empty;

				switch ( this.PaneButton )
				{
					case PaneButton.Close:
						return SR.GetString( "PaneButtonToolTipClose" );
					case PaneButton.Minimize:
					{
						if ( pane.MinimizedResolved )
							return SR.GetString( "PaneButtonToolTipRestoreUp" );

						return SR.GetString( "PaneButtonToolTipMinimize" );
					}
					case PaneButton.Maximize:
					{
						if ( pane.MaximizedResolved )
							return SR.GetString( "PaneButtonToolTipRestoreDown" );

						return SR.GetString( "PaneButtonToolTipMaximize" );
					}
					case PaneButton.Pin:
					{
						// The tooltip names the action a click would take, not the current state,
						// so an unpinned pane reads "Pin".
						if ( pane.IsUnpinned )
							return SR.GetString( "PaneButtonToolTipPin" );

						return SR.GetString( "PaneButtonToolTipUnpin" );
					}
					case PaneButton.Menu:
					{
						return SR.GetString( "PaneButtonToolTipMenu" );
					}
					default:
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Notification method that is called when an associated mouse button is released
		/// after it was pressed while over an element's rect and the element was also
		/// the capture mouse element
		/// </summary>
		protected override void OnClick()
		{
			// Only a left-button click on an enabled button goes to the pane. Anything else falls
			// through to the base click.
			if ( this.leftButtonDown && this.Enabled )
			{
				DockablePaneBase pane = this.Pane;

				// The pane needs a manager to carry out the button action, so without one the
				// click does nothing.
				if ( null != pane && null != pane.Manager )
				{
					pane.ProcessButtonClick( this.PaneButton, this );
				}
			}
			else
				base.OnClick();
		}

		/// <summary>
		/// This element contains button elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// There are no child elements that are re-useable by this element. Therefore
			// we must clear the child elements first.
			// 
			ChildElements.Clear( );

			UltraDockManager manager = this.UltraDockManager;

			if ( null != manager )
			{
				// Get the image to be displayed in the button
				//
				AppearanceData appearance = new AppearanceData();

				AppearancePropFlags flags = AppearancePropFlags.Image;
				
				this.InitAppearance( ref appearance, ref flags );
				// Request only the image flag so nothing else is resolved for this layout step.
				Image image = appearance.GetImage( null );

				if ( null != image )
				{
					Rectangle workRect = this.RectInsideButtonBorders;
					Size imageSize     = image.Size;

					// Make sure the image size is not larger than the borders
					//
					if ( imageSize.Width > workRect.Width )
						imageSize.Width = workRect.Width;

					if ( imageSize.Height > workRect.Height )
						imageSize.Height = workRect.Height;

					// Make sure that the image is square
					//
					if ( imageSize.Width > imageSize.Height )
						imageSize.Width = imageSize.Height;
					else
						imageSize.Height = imageSize.Width;

					// Load in the image
					//
					Rectangle rect = new Rectangle( workRect.Location, imageSize );

					DrawUtility.AdjustHAlign( HAlign.Center, ref rect, workRect );
					DrawUtility.AdjustVAlign( VAlign.Middle,  ref rect, workRect );

					this.ImageElement.Rect = rect;
					this.ChildElements.Add( this.ImageElement );
				}
			}
		}

		internal Image GetImage( )
		{
			AppearanceData appearance = new AppearanceData();

            AppearancePropFlags flags = AppearancePropFlags.Image;

			this.InitAppearance( ref appearance, ref flags );

			return appearance.GetImage( null );
		}


		/// <summary>
		/// Leaves the button state alone while it holds mouse capture, so a press in progress
		/// survives a relayout.
		/// </summary>
		internal void Reset( )
		{
			if ( ! this.HasCapture )
				this.ResetButtonState( );
		}

		/// <summary>
		/// Called when the mouse leaves the UIElement.
		/// </summary>
		protected override void OnMouseLeave()
		{
			UltraDockManager owner = this.UltraDockManager;
			// Hides the tooltip only when enabled, which mirrors hover; a disabled button leaves
			// any tooltip open.
			if ( owner != null && this.Enabled )
				owner.HideToolTip();

			base.OnMouseLeave();
		}

		/// <summary>
		/// Retrieves the core appearance properties for the specified element in the correct order of resolution
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraDockManager dockManager = this.UltraDockManager;
			AppStyling.ResolutionOrderInfo resOrder = AppStyling.ComponentRole.GetResolutionOrderInfo( null != dockManager ? dockManager.ComponentRole : null );
			AppStyling.UIRole role = this.UIRole;
            // Style states are resolved most specific first: pressed, then hot-tracked, then
            // normal. Each call fills only the properties still unset.
            if (null != role)
			{

				if ( resOrder.UseStyleBefore || resOrder.UseStyleAfter )
				{	
					if(this.IsPressed)
						role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Pressed );

					if(this.IsHotTracked)
							role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );

					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
				}
			}

			// get the image for the button from the pane
			if ( 0 != ( requestedProps & AppearancePropFlags.Image ) )
			{
				// This dereferences dockManager without a null check, so the manager must be
				// present whenever the image is requested.
				appearance.Image = dockManager.GetPaneButtonImage( this.PaneButton, this.Pane );
				requestedProps ^= AppearancePropFlags.Image;
			}
			
			CaptionStyle captionStyle = dockManager != null ? dockManager.CaptionStyleResolved : CaptionStyle.Default;


			// Floating panes with the VS2005 or VS2008 style default to alpha-blended themed
			// glyphs unless the alpha was set explicitly.
			if(Pane != null && dockManager != null
						&& Pane.DockedState == DockedState.None &&
						(captionStyle == CaptionStyle.VisualStudio2005 || 
							captionStyle == CaptionStyle.VisualStudio2008))
			{
				if((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha))
				{
					appearance.ThemedElementAlpha = Alpha.UseAlphaLevel;

					requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
				}
			}
			
			// Idle flat-borderless buttons blend into the caption: transparent back and border
			// colours. Only properties still unset and still requested are filled, and each
			// resolved flag is cleared.
			UIElementButtonStyle buttonStyle = dockManager.CaptionButtonStyleResolved;
			if (buttonStyle == UIElementButtonStyle.FlatBorderless &&
				IsMouseDown == false && IsMouseOver == false)
			{
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}
				if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					if ( dockManager.CaptionStyleResolved == CaptionStyle.Office2003 )
						appearance.ForeColor = SystemColors.WindowText;
					else
						appearance.ForeColor = Office2003Colors.FloatingToolbarCaptionText;
					
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
				
				if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
				{
					appearance.BorderColor = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}

			// call the base
			base.InitAppearance(ref appearance, ref requestedProps);
		}

        /// <summary>
        /// Called when the left, right, or middle mouse button is pressed down over the element.
        /// </summary>
        /// <param name="e">Mouse event args</param>
        /// <param name="adjustableArea">Specifies whether the mouse down occurred over an element whose parent is displaying an adjustment area such as the border area of a toolbar</param>
        /// <param name="captureMouseForElement">Specifies the element(s) that the mouse will be captured for. This value indicates that mouse input will be directed to the specified element even if the mouse is positioned over another element. Only one element may have mouse input captured at a given time. The value will be null or Nothing unless an element is specified by the method.</param>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // A mouse press on any caption button activates its pane before the base button logic
            // runs.
            DockablePaneBase pane = this.Pane;

            if (pane != null)
                pane.Activate();

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Initializes the default appearance from which any visual states
        /// will be derived.
        /// </summary>
        /// <param name="appearanceData">AppearanceData struct to hold the appearance properties</param>
		/// <param name="requestedProps">Flags indiciating which properties need to be resolved</param>
		protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// Default appearance depends on the button state, so it is resolved per state through
			// the manager.
			if ( this.UltraDockManager != null )
				this.UltraDockManager.ResolveCaptionButtonAppearance( ref appearanceData, ref requestedProps, this.Pane, this.ButtonState);
		}
	}
}
