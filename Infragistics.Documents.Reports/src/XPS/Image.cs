using System.Drawing.Imaging;
using System.IO;
using InGraphics = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// An image part of the package, stored as PNG; pixels of the transparent colour, if one is
	/// given, become transparent.
	/// </summary>
	internal class Image
	{
		private int _index;
		private int _relationId;
		private InGraphics.Image _image;
		private InGraphics.Color _transparentColor;

		public Image(int index, int relationId, InGraphics.Image image, InGraphics.Color transparentColor)
		{
			_index = index;
			_relationId = relationId;
			_image = image;
			_transparentColor = transparentColor;
		}

		public int Width
		{
			get { return _image.Width; }
		}

		public int Height
		{
			get { return _image.Height; }
		}

		public string GetExtension()
		{
			return ".png";
		}

		public string ResourceName(bool relative)
		{
			string name = "Resources/Images/" + _index.ToString() + GetExtension();
			return relative ? "../" + name : "Documents/1/" + name;
		}

		public string RelationId()
		{
			return "rId" + _relationId.ToString();
		}

		public Stream GetData()
		{
			System.Drawing.Bitmap bitmap = _image.ToBitmap();
			if (_transparentColor != null)
				bitmap.MakeTransparent(System.Drawing.Color.FromArgb(_transparentColor.R, _transparentColor.G, _transparentColor.B));
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, ImageFormat.Png);
			stream.Position = 0;
			return stream;
		}

		internal class HashKey
		{
			private InGraphics.Image _image;
			private InGraphics.Color _color;

			public HashKey(InGraphics.Image image, InGraphics.Color color)
			{
				_image = image;
				_color = color;
			}

			public override bool Equals(object obj)
			{
				HashKey key = obj as HashKey;
				return key != null && ReferenceEquals(key._image, _image) && object.Equals(key._color, _color);
			}

			public override int GetHashCode()
			{
				return _image.GetHashCode() ^ (_color == null ? 0 : _color.GetHashCode());
			}
		}
	}
}
