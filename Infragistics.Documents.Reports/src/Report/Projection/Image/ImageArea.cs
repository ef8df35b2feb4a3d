/*
 * Renders an image inside its area. Unless the area is marked fake, it saves graphics state, clips
 * and paints the background first, then draws borders and restores state afterward. The image is
 * placed at the scene's offset within the area, shifted down by OffsetY. It is drawn at the
 * scene's width, and its height is either the scene's height or derived from the image's aspect
 * ratio.
 */
#region Using directives


using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.Projection.Image
{
	#region ImageArea Class

	internal class ImageArea : Area
	{
		#region Fields

		private Graphics.Image _image;
		private Color _transparentColor;
		private float _alpha;
		private bool _keepRatio;
		private float _offsetY;

		#endregion // Fields

		#region Constructor

		public ImageArea (Graphics.Image image, Color transparentColor, float alpha, bool keepRatio)
		{
			_image = image;
			_transparentColor = transparentColor;
			_alpha = alpha;
			_keepRatio = keepRatio;
		}

		#endregion // Constructor

		#region Properties

		public float OffsetY
		{
			get
			{
				return _offsetY;
			}

			set
			{
				_offsetY = value;
			}
		}

		#endregion // Properties

		#region Methods

		#region Public

		public override void Draw (IGraphics graphics)
		{
			// A zero or negative area size draws nothing, not even background or borders.
			if(_width <= 0 || _height <= 0)
			{
				return;
			}

			Point o = ClientToView (0, 0);

			float x = o.X;
			float y = o.Y;

			if(!_fake)
			{
				// SaveState here pairs with RestoreState at the end, so the clip set next is
				// undone. Both happen only when the area is not fake.
				graphics.SaveState ();

				Area.ClipBounds (graphics, x, y, _width, _height, _borders);
				Area.DrawBackground (graphics, x, y, _width, _height, _background);
			}

			if(_image.Width > 0 && _image.Height > 0)
			{
				float left = x + _scene.Left;
				float top = y + _scene.Top;
				float width = _scene.Width;
				float height = _scene.Height;

				if(_keepRatio)
				{
					// Keeping the ratio ignores the scene height. For a 200x100 image in a scene
					// 300 wide, height = 100/200 * 300 = 150, even if the scene is shorter.
					height = ((float)_image.Height / (float)_image.Width) * width;
				}

				// Only an alpha strictly between 0 and 1 uses the blended overload. 0, 1 and
				// values outside that range all draw through the plain overload.
				if(_alpha > 0 && _alpha < 1)
				{
					graphics.DrawImage (_image, left, top + _offsetY, width, height, _transparentColor, _alpha);
				}
				else
				{
					graphics.DrawImage (_image, left, top + _offsetY, width, height, _transparentColor);
				}
			}

			if(!_fake)
			{
				Area.DrawBorders (graphics, x, y, _width, _height, _borders);
				graphics.RestoreState ();
			}
		}

		#endregion // Public

		#endregion // Methods
	}

	#endregion // ImageArea Class
}
