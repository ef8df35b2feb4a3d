/*
 * Acts as the root element of the description box. It paints an etched frame and lays out the
 * selected navigator item's header, body and body2 as three stacked child regions. The header
 * height is measured from the resolved header font. Body and body2 share the remaining height, and
 * body2 takes any odd pixel. Appearance for the whole box comes from the owning
 * NavigatorDescriptionBox.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorDescriptionBoxUIElement : ControlUIElementBase
	{
		/// <summary>
		/// The dock manager is taken from the control and handed to the base element.
		/// </summary>
		public NavigatorDescriptionBoxUIElement(NavigatorDescriptionBox control):base( control, control.DockManager )		
		{
		}
		#region Constants

		/// <summary>
		/// OUTER_LABEL_PADDING is the gap between the inner border and the text regions.
		/// INNER_HEADER_PADDING is added above and below the header font.
		/// </summary>
		private const int OUTER_LABEL_PADDING = 6;
        private const int INNER_HEADER_PADDING = 2;

		#endregion Constants

		#region Methods

		#region DrawBorders

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// The etched border sits one pixel outside RectInsideBorders, and the base border is
			// then drawn as well.
			drawParams.DrawBorders( UIElementBorderStyle.Etched, 
				Border3DSide.All, 
				Rectangle.Inflate( this.RectInsideBorders, 1, 1 ) );

			// do the default drawing too
			base.DrawBorders (ref drawParams);
		}

		#endregion DrawBorders

		#region InitAppearance

		protected override void InitAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			this.DescriptionBox.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			// Children are rebuilt on each layout pass, so a box with no selected description is
			// left empty.
			this.ChildElements.Clear( );

			NavigatorForm navigatorForm = this.DescriptionBox.NavigatorForm;

			NavigatorItemDescriptionInfo itemDescriptionInfo = navigatorForm.SelectedItemDescriptionInfo;

			if ( null == itemDescriptionInfo )
				return;

			Rectangle mainRect = Rectangle.Inflate( this.RectInsideBorders, 
				-OUTER_LABEL_PADDING, -OUTER_LABEL_PADDING );

			// create image and text element for the header
			NavigatorDescriptionBoxImageAndTextUIElement childElement 
				= new NavigatorDescriptionBoxImageAndTextUIElement( this,
				NavigatorDescriptionType.Header,
				navigatorForm.ImageForHeaderText,
				itemDescriptionInfo.HeaderText );

			// Only font and fore color are requested, because they are all that is needed to
			// measure the header height.
			AppearanceData tmpInitAppearance = new AppearanceData();
            AppearancePropFlags tempFlags = AppearancePropFlags.FontData | AppearancePropFlags.ForeColor;

			this.DescriptionBox.NavigatorForm.ResolveItemDescriptionAppearance( ref tmpInitAppearance,
				ref tempFlags, NavigatorDescriptionType.Header );

			// Take the preferred font size into account
			Font headerFont = tmpInitAppearance.CreateFont( this.DescriptionBox.Font );
			// CreateFont can return null. Only a font created here is disposed, never the
			// control's own Font.
			bool disposeHeaderFont = headerFont != null;
			if ( null == headerFont ) 
				headerFont = this.DescriptionBox.Font;

            // The INNER_HEADER_PADDING is added on both sides of the header text.
            //
            int headerAreaHeight = headerFont.Height + INNER_HEADER_PADDING * 2;

			if ( disposeHeaderFont )
				headerFont.Dispose();

			Rectangle headerRect = new Rectangle( mainRect.Location,
				new Size( mainRect.Width, headerAreaHeight ) );

			childElement.Rect = headerRect;
   
			this.ChildElements.Add( childElement );

			// body section
			childElement 
				= new NavigatorDescriptionBoxImageAndTextUIElement( this,
				NavigatorDescriptionType.Body,
				null,
				itemDescriptionInfo.BodyText);

			// Example: a 200x150 element gives 186x136 inside the borders and 174x124 for
			// mainRect. With a font height of 13, the header is 17. The body gets (124-17)/2 = 53.
			int extraHeight = ( ( mainRect.Height - headerAreaHeight ) / 2 );
			// align the text below the header
			Rectangle bodyTextRect = new Rectangle(
				new Point( headerRect.Left, headerRect.Bottom ),
				new Size( mainRect.Width, extraHeight ) );

			childElement.Rect = bodyTextRect;

			this.ChildElements.Add( childElement );

			// body2 section
			childElement 
				= new NavigatorDescriptionBoxImageAndTextUIElement( this,
				NavigatorDescriptionType.Body2,
				null,								// images are not supported for body2 text
				itemDescriptionInfo.BodyText2 );

			// align the text just below the mainText area
			Rectangle body2TextRect = new Rectangle(
				new Point( bodyTextRect.Left, bodyTextRect.Bottom ),
				new Size( mainRect.Width, mainRect.Height - ( headerAreaHeight + extraHeight ) ) );

			// Continuing that example, body2 gets 124-(17+53) = 54, so it absorbs the rounding
			// remainder.
			childElement.Rect = body2TextRect;

			this.ChildElements.Add( childElement );
			
		}

		#endregion PositionChildElements
		#endregion Methods
		#region Properties			

		#region RectInsideBorders
		/// <summary>
		/// Gets a reference to the control's Rectangle
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			// 7 = one pixel for the etched frame plus room for the base border. Together with the
			// outer padding, the text inset is 13 per side.
			get
			{
				// Inset by 7 because we draw 2 borders instead of one.
				//
				return Rectangle.Inflate( this.Rect, -7, -7 );
			}
		}
		#endregion RectInsideBorders


		#region UIRole

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{ 
				UltraDockManager dm = this.DescriptionBox.DockManager;

				// Without a dock manager there is no style role.
				return null != dm
					? StyleUtils.GetRole(dm, StyleUtils.Role.NavigatorItemDescArea)
					: null;
			}
		}
		#endregion UIRole

		#region DescriptionBox
		private NavigatorDescriptionBox DescriptionBox
		{
			get
			{
				// This is null if the element is hosted by a control of another type.
				return this.Control as NavigatorDescriptionBox;
			}
		}
		#endregion DescriptionBox

		#endregion Properties
	}
}
