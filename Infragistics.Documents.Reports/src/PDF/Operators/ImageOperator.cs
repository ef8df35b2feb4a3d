namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

	/// <summary>
	/// The <see cref="ImageOperator"/> implements output of the PDF image.
	/// </summary>
	internal class ImageOperator : Operator
	{
		Single _xPos;
		Single _yPos;

		Single _width;
		Single _height;

		/// <summary>
		/// Outputs a specified image.
		/// </summary>
		/// <param name="image">is an image to be output.</param>
		public void OutImage(Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			// The cm matrix flips the image vertically. Unit image space is scaled to width by
			// minus height and moved to (x, y+height), which puts the top of the image at y.
			if (_active) {
				_writer.Write(_width);
				_writer.Write(" ");
				_writer.Write("0 0 ");
				_writer.Write(-_height);
				_writer.Write(" ");
				_writer.Write(_xPos);
				_writer.Write(" ");
				_writer.Write(_yPos + _height);
				_writer.Write(" ");
				_writer.Write("cm ");
				_writer.Write("/");
				_writer.Write(image.ResourceName());
				_writer.Write(" Do");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the starting position of the image.
		/// </summary>
		/// <param name="x">is an X coordinate.</param>
		/// <param name="y">is an Y coordinate.</param>
		public void SetPosition(Single x, Single y)
		{
			_xPos = x;
			_yPos = y;
		}

		/// <summary>
		/// Sets the size of the image.
		/// </summary>
		/// <param name="width">is a width of the image.</param>
		/// <param name="height">is a height of the image.</param>
		public void SetSize(Single width, Single height)
		{
			_width = width;
			_height = height;
		}
	}
}
