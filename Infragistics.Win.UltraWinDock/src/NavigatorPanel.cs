/*
 * Draws one area of the navigator dialog, chosen by the role given to NavigatorPanel's
 * constructor: the header, the footer or the dialog body. Appearance is resolved in layers: the
 * style role, the dock manager's NavigatorSettings, the style role again, and then built-in
 * defaults that depend on the resolved navigator style. The lazily created NavigatorPanelUIElement
 * draws with that appearance. It also lays out child elements for the selected item: the footer
 * shows BodyText2, and the header shows an optional scaled image on the right, a header line and
 * the body text. Each change of the form's selected index dirties the child elements, so the
 * layout is rebuilt for the new item.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Policy;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Image = System.Drawing.Image;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The role set in the constructor decides both which appearance layers apply and which layout
	/// the element builds.
	/// </summary>
	internal class NavigatorPanel : UltraControlBase
	{
		private NavigatorPanelUIElement	controlUIElement;
		private NavigatorForm			navigatorForm;
		private StyleUtils.Role			role;

		public NavigatorPanel( NavigatorForm navigatorForm, StyleUtils.Role role )
		{
			this.navigatorForm = navigatorForm;
			this.role = role;

			// The handler stays attached for the panel's lifetime, so every selection change in
			// the form reaches the child layout.
			this.navigatorForm.SelectedIndexChanged += new EventHandler( this.navigatorForm_SelectedIndexChanged );
		}

		#region Base Class Overrides

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The element is created on the first access and reused afterwards; the dock
				// manager is passed as the element's IUltraControl.
				if ( this.controlUIElement == null )
					this.controlUIElement = new NavigatorPanelUIElement( this, this.navigatorForm.DockManager );

				return this.controlUIElement;
			}
		}

		protected override void CreateHandle()
		{
			base.CreateHandle();

			// Only VS2008-style dialogs get shaped regions; other styles and roles keep the
			// default rectangular window.
			if ( this.navigatorForm.NavigatorSettings.IsVisualStudio2008StyleDialog )
			{
				try
				{
					switch ( this.Role )
					{
						case StyleUtils.Role.NavigatorDialogHeader:
							// Removing the two bottom corners from Corners.All leaves only TopLeft
							// and TopRight rounded, so the header's lower edge stays square.
							this.Region = DrawUtility.CreateBorderRegion( this.ClientRectangle, UIElementBorderStyle.Rounded4, Corners.All & ~Corners.BottomLeft & ~Corners.BottomRight );
							break;
						case StyleUtils.Role.NavigatorDialogFooter:
							// The footer keeps only its bottom corners rounded, so its top edge
							// stays square.
							this.Region = DrawUtility.CreateBorderRegion( this.ClientRectangle, UIElementBorderStyle.Rounded4, Corners.All & ~Corners.TopLeft & ~Corners.TopRight );
							break;
					}
				}
				catch ( SecurityException )
				{
				}
			}
		}

		#endregion //Base Class Overrides

		#region Private/Internal Methods

		#region ResolveAppearance

		/// <summary>
		/// Forwards to the static resolver with this panel's dock manager and role.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			NavigatorPanel.ResolveAppearance( ref appearance, ref requestedProps, this.NavigatorForm.DockManager, this.role );
		}

		/// <summary>
		/// The order of the steps sets precedence: the style before or after the control settings,
		/// as resOrder says, then the defaults last. Each default method here skips a property that
		/// is already set, so earlier sources win.
		/// </summary>
		internal static void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UltraDockManager dockManager, StyleUtils.Role role )
		{
			ResolutionOrderInfo resOrder;
			UIRole uiRole = StyleUtils.GetRole( dockManager, role, out resOrder );

			if ( resOrder.UseStyleBefore )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			#region UltraDockManager property

			if ( resOrder.UseControlInfo )
			{
				NavigatorSettings settings = dockManager.NavigatorSettings;

				switch ( role )
				{
					// The footer merges its own area appearance before the shared item-description
					// appearance, so footer values come first.
					case StyleUtils.Role.NavigatorDialogFooter:

						if ( settings.HasFooterAreaAppearance )
							settings.FooterAreaAppearance.MergeData( ref appearance, ref requestedProps );

						if ( settings.HasItemDescriptionAreaAppearance )
							settings.ItemDescriptionAreaAppearance.MergeData( ref appearance, ref requestedProps );

						break;
					case StyleUtils.Role.NavigatorDialogHeader:
						if ( settings.HasHeaderAreaAppearance )
							settings.HeaderAreaAppearance.MergeData( ref appearance, ref requestedProps );

						if ( settings.HasItemDescriptionAreaAppearance )
							settings.ItemDescriptionAreaAppearance.MergeData( ref appearance, ref requestedProps );

						break;

					// The dialog body uses only the general Appearance; any other role merges
					// nothing from the settings.
					case StyleUtils.Role.NavigatorDialog:
						if ( settings.HasAppearance )
							settings.Appearance.MergeData( ref appearance, ref requestedProps );

						break;
				}
			}

			#endregion //UltraDockManager property

			if ( resOrder.UseStyleAfter )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			NavigatorPanel.ResolveAppearanceDefaults( ref appearance, ref requestedProps, dockManager, role );
		}
		#endregion //ResolveAppearance

		#region ResolveAppearanceDefaults

		private static void ResolveAppearanceDefaults(
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps,
			UltraDockManager dockManager,
			StyleUtils.Role role )
		{
			// Both VS2008 variants share one set of defaults; VS2005 and any unlisted style use
			// the other set. An unlisted role falls back to the dialog defaults.
			switch ( dockManager.NavigatorSettings.NavigatorStyleResolved )
			{
				case NavigatorStyle.VisualStudio2008XP:
				case NavigatorStyle.VisualStudio2008Vista:

					switch (role)
					{
						case StyleUtils.Role.NavigatorDialogFooter:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogFooterVS2008(ref appearance, ref requestedProps);
							break;
						case StyleUtils.Role.NavigatorDialogHeader:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogHeaderVS2008(ref appearance, ref requestedProps);
							break;
						case StyleUtils.Role.NavigatorDialog:
						default:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogVS2008(ref appearance, ref requestedProps);
							break;
					}
					break;
				case NavigatorStyle.VisualStudio2005:
				default:

					switch (role)
					{
						case StyleUtils.Role.NavigatorDialogFooter:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogFooterVS2005(ref appearance, ref requestedProps);
							break;
						case StyleUtils.Role.NavigatorDialogHeader:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogHeaderVS2005(ref appearance, ref requestedProps);
							break;
						case StyleUtils.Role.NavigatorDialog:
						default:
							NavigatorPanel.ResolveAppearanceDefaultsNavigatorDialogVS2005(ref appearance, ref requestedProps);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Every default method uses the same rule: a value is assigned only while its flag is
		/// still requested and the property is unset, and then the flag is cleared. Example: if
		/// settings already set BackColor, HasPropertyBeenSet is true and ControlLightLight is not
		/// applied.
		/// </summary>
		private static void ResolveAppearanceDefaultsNavigatorDialogFooterVS2005(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = SystemColors.ControlLightLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
		}

		private static void ResolveAppearanceDefaultsNavigatorDialogFooterVS2008(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = Color.FromArgb(238, 245, 250); // Custom Alice Blue
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
		}

		private static void ResolveAppearanceDefaultsNavigatorDialogHeaderVS2005(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = SystemColors.ControlDarkDark;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
		}

		private static void ResolveAppearanceDefaultsNavigatorDialogHeaderVS2008(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// set the background which will be the region outside the image
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = Color.FromArgb(13, 82, 143); // Custom Theme color to match the image
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}

			// The header image default comes from an embedded resource;
			// PositionChildElementsHeader scales it to the panel's height on the right edge.
			if ((requestedProps & AppearancePropFlags.Image) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
				{
					appearance.Image = Utilities.CreateImageFromResource("Graphics.NavigatorDialog_VS2008_HeaderImage.png");
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}
		}

		private static void ResolveAppearanceDefaultsNavigatorDialogVS2005(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
		}

		/// <summary>
		/// The VS2008 dialog body defaults to a vertical gradient from white to a light blue.
		/// </summary>
		private static void ResolveAppearanceDefaultsNavigatorDialogVS2008(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = Color.FromArgb(255, 255, 255); // white
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = Color.FromArgb(202, 224, 241); // Medium Alice Blue
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
		}
		#endregion //ResolveAppearanceDefaults			

		#endregion //Private/Internal Methods	
    
		#region Properties

		public NavigatorForm NavigatorForm
		{
			get { return this.navigatorForm; }
		}

		internal StyleUtils.Role Role
		{
			get { return this.role; }
		}

		internal UIRole UIRole
		{
			// Looked up on each access, not cached.
			get { return StyleUtils.GetRole( this.navigatorForm.DockManager, this.role ); }
		}


		#endregion //Properties

		#region EventHandlers

		private void navigatorForm_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Dirtying the children makes the element run PositionChildElements again, so the
			// header and footer show the newly selected item's description.
			this.ControlUIElement.DirtyChildElements( );
		}

		#endregion //EventHandlers

	}

	internal class NavigatorPanelUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Inset in pixels on every side of RectInsideBorders for the text elements.
		/// </summary>
		private const int OUTER_LABEL_PADDING = 6;
		/// <summary>
		/// Added both above and below the font height to get the header line height.
		/// </summary>
		private const int INNER_HEADER_PADDING = 2;

		public NavigatorPanelUIElement( NavigatorPanel navPanel, IUltraControl ultraControl )
			: base( navPanel, ultraControl )
		{
		}

		#region Base Class Overrides

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The panel's layered resolution runs before the base, so the base only sees
			// properties that are still requested.
			this.NavigatorPanel.ResolveAppearance( ref appearance, ref requestedProps );
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements()
		{
			// Only the header and footer get child elements; the NavigatorDialog role gets none
			// here.
			switch ( this.NavigatorPanel.Role )
			{
				case StyleUtils.Role.NavigatorDialogFooter:
					this.PositionChildElementsFooter();
					break;
				case StyleUtils.Role.NavigatorDialogHeader:
					this.PositionChildElementsHeader();
					break;
			}
		}

		public override UIRole UIRole
		{
			get
			{
				return this.NavigatorPanel.UIRole;
			}
		}

		#endregion //Base Class Overrides

		#region Private Methods

		private void PositionChildElementsFooter()
		{
			// Children are rebuilt from scratch; with no selected description info the footer
			// stays empty.
			this.ChildElements.Clear();

			NavigatorItemDescriptionInfo descrInfo = this.NavigatorPanel.NavigatorForm.SelectedItemDescriptionInfo;

			if ( descrInfo == null )
				return;

			// Example: a 300x40 RectInsideBorders becomes a 288x28 rectangle offset by 6 pixels on
			// each side.
			Rectangle innerRect = Rectangle.Inflate( this.RectInsideBorders, -OUTER_LABEL_PADDING, -OUTER_LABEL_PADDING );

			NavigatorDescriptionBoxImageAndTextUIElement text2UI = 
				new NavigatorDescriptionBoxImageAndTextUIElement( this,
				 NavigatorDescriptionType.Body2,
				 null, 
				 descrInfo.BodyText2 );

			// One unwrapped line of BodyText2 with no image fills the whole inner rectangle.
			text2UI.WrapText = false;
			text2UI.Rect = innerRect;

			this.ChildElements.Add( text2UI );
		}
		
		private void PositionChildElementsHeader()
		{
			this.ChildElements.Clear();

			NavigatorForm form = this.NavigatorPanel.NavigatorForm;

			NavigatorItemDescriptionInfo descrInfo = form.SelectedItemDescriptionInfo;

			if ( descrInfo == null )
				return;

			// calculated what the  image will be - use the item properties and settings
			AppearanceData appearanceData = new AppearanceData();
			AppearancePropFlags requestedProps;

			// Only Image is requested, through the same InitAppearance chain, so a user-set image
			// or the VS2008 resource default is found.
			requestedProps = AppearancePropFlags.Image;
			this.InitAppearance( ref appearanceData, ref requestedProps );

			// if there is an image then use it to draw on the right side of the header
			if ( appearanceData.Image != null )
			{
				// GetImage resolves the appearance image against the dock manager's ImageList; a
				// null result skips the image element.
				Image headerImage = appearanceData.GetImage( this.NavigatorPanel.NavigatorForm.DockManager.ImageList);

				if ( headerImage != null )
				{
					ImageUIElement headerImageUI = new ImageUIElement( this, headerImage );
					headerImageUI.Scaled = true;

					Rectangle headerRect = this.Rect;
					// Width is scaled by the same factor as height to keep the aspect ratio.
					// Example: a 60-pixel-high header and a 120x80 image give scale 0.75, so the
					// image spans the last 90 pixels on the right at full height.
					float scale = (float)headerRect.Height / (float)headerImage.Height;

					// The image uses this.Rect, not RectInsideBorders, so it reaches the element's
					// outer edges.
					Rectangle imageRect = Rectangle.FromLTRB( headerRect.Right - (int)(headerImage.Width * scale), 
						headerRect.Top,
						headerRect.Right, 
						headerRect.Bottom );

					headerImageUI.Rect = imageRect;

					this.ChildElements.Add( headerImageUI );
				}
			}

			// The text rectangles span the full inner width and are not narrowed by the header
			// image.
			Rectangle innerRect = Rectangle.Inflate( this.RectInsideBorders, -OUTER_LABEL_PADDING, -OUTER_LABEL_PADDING );

			NavigatorDescriptionBoxImageAndTextUIElement headerText = 
				new NavigatorDescriptionBoxImageAndTextUIElement( this, 
				 NavigatorDescriptionType.Header,
				 form.ImageForHeaderText, 
				 descrInfo.HeaderText );


			// calculate the header height
			AppearanceData headerAppearanceData = new AppearanceData();
			// Only font and image-placement properties are requested, because this pass only
			// measures the header height.
			AppearancePropFlags appflags =  AppearancePropFlags.FontData |
				AppearancePropFlags.ImageAlpha |
				AppearancePropFlags.ImageBackground |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign;

			form.ResolveItemDescriptionAppearance( ref headerAppearanceData, ref appflags, NavigatorDescriptionType.Header );

			// A font created from the resolved data is disposed after measuring. When CreateFont
			// returns null, the control's own font is used and not disposed, because the panel
			// does not own it.
			Font font = headerAppearanceData.CreateFont(this.Control.Font);
			bool disposeFont = true;
			if (font == null)
			{
				disposeFont = false;
				font = this.Control.Font;
			}

			// Example: a font height of 16 gives a header height of 16 + 2 * 2 = 20.
			int headerHeight = font.Height + INNER_HEADER_PADDING * 2;

			if (disposeFont)
				font.Dispose();

			headerText.WrapText = false;
			headerText.Rect = new Rectangle( innerRect.Location, new Size(innerRect.Width, headerHeight ) );

			this.ChildElements.Add( headerText );

			NavigatorDescriptionBoxImageAndTextUIElement bodyText =
				new NavigatorDescriptionBoxImageAndTextUIElement( this, 
				 NavigatorDescriptionType.Body,
				 null, 
				 descrInfo.BodyText );

			// The body takes the rest of the inner height, directly below the header. Example:
			// inner height 48 and header 20 give a 28-pixel body starting 20 pixels below the
			// inner top.
			int bodyHeight = innerRect.Height - headerHeight;

			bodyText.WrapText = false;
			bodyText.Rect = new Rectangle( new Point( headerText.Rect.Left, headerText.Rect.Bottom ),
				new Size( innerRect.Width, bodyHeight ) );

			this.ChildElements.Add( bodyText );
		}

		#endregion //Private Methods	
    
		#region Properties

		private NavigatorPanel NavigatorPanel
		{
			// Yields null if the owning control is not a NavigatorPanel.
			get { return this.Control as NavigatorPanel; }
		}

		#endregion //Properties

	}
}
