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
	/// UIElement for images in split bar buttons
	/// </summary>
	public class CaptionButtonImageUIElement : ImageUIElementBase
	{
		/// <summary>
		/// Kept so the image and its press offset always follow the owning button's current state.
		/// </summary>
		private PaneCaptionButtonUIElement captionElement;

		/// <summary>
		/// Initializes a new <b>CaptionButtonImageUIElement</b>
		/// </summary>
		/// <param name="parent">parent element</param>
		public CaptionButtonImageUIElement( PaneCaptionButtonUIElement parent ) : base( parent )
		{
			this.captionElement = parent;
			// The image is scaled to fit the rect the parent computed.
			this.Scaled = true;
		}

		/// <summary>
		/// Image to be drawn. (read/write)
		/// </summary>
		public override Image Image
		{
			get	
			{
				// The image is fetched from the button every time, so it follows pane state
				// changes such as the pin toggle without a setter; assigning it throws.
				return this.captionElement.GetImage( );
			}

			set	
			{ 
				throw new NotSupportedException( SR.GetString( "LE_V2_Exception_37" ) );
			}
		}

		/// <summary>
		/// Indicates whether the element clips self. 
		/// </summary>
		/// <remarks>
		/// <para class="body">Used only for video card speed enhancements. When clipping self, even if clipping is turned off at Windows level, the ultra control will honor the elements drawn to clip self if this flag is true. Note that Infragistics recommends that elements that clip self should not have children as per Microsoft best practices. IMPORTANT NOTE: If an element is clipping self, it cannot erase its background since it can not assume that the parent is drawing the bacground. Doing so can erase parent elements (lead to bugs such as 39553). Note: This property was originally named as 'ClipDrawing' but since it should only be used for self clipping, was changed to ClipSelf.</para>
		/// </remarks>
		protected override bool ClipSelf
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates whether the element can display itself with a disabled appearance.
		/// </summary>
		protected override bool CanRenderDisabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Draws the element using the current theme
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> containing the parameters used to draw this element.</param>
		/// <returns>Returns true if the element was drawn using an XP theme.</returns>
		/// <seealso cref="Infragistics.Win.UIElementDrawParams"/>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Claiming the themed draw succeeded stops the image from being painted when the
			// parent button draws a themed glyph.
			return true;
		}

		/// <summary>
		/// Method used to adjust the display rectangle that is retrieved from the UIElementDrawParams.
		/// </summary>
		/// <param name="displayRect">Current display rectangle(ref parameter)</param>
		protected override void AdjustImageDisplayRect( ref Rectangle displayRect )
		{
			// get the image offset for this element
			Size imageOffset = DrawCache.GetButtonImageOffset( captionElement.ButtonState, captionElement.ButtonStyle, captionElement.ButtonType, false );

			// if the offset is not empty, offset the rect by that amount
			if ( ! imageOffset.IsEmpty )
				displayRect.Offset( imageOffset.Width, imageOffset.Height );			
		}

		/// <summary>
		/// Calculates and returns appropriate image attributes for rendering the image.
		/// </summary>
		/// <param name="drawParams">Element drawparams</param>
		/// <returns>Image attributes to use when drawing the image.</returns>
		protected override ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
		{
			ImageAttributes imageAttributes = base.GetImageAttributes(ref drawParams);

			// Magenta pixels in the button image are repainted with the resolved fore colour, so a
			// single glyph takes on each state's text colour.
			if (imageAttributes != null)
			{
				ColorMap colorMap = new ColorMap();
				colorMap.OldColor = Color.Magenta;
				colorMap.NewColor = drawParams.AppearanceData.GetForeColor(this.Enabled);

				imageAttributes.SetRemapTable(new ColorMap[] { colorMap });
			}

			return imageAttributes;

		}
	}
}
