using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// One fixed page of the document: the markup its graphics write, the fonts and images it
	/// uses, and the named places links can lead to.
	/// </summary>
	internal class XpsPage : IXpsPage
	{
		private XpsDocument _document;
		private float _width;
		private float _height;
		private StringBuilder _content;
		private MemoryStream _stream;
		private XpsGraphics _graphics;
		private List<Font> _fonts = new List<Font>();
		private List<Image> _images = new List<Image>();
		private List<Target> _targets = new List<Target>();
		private Infragistics.Documents.Reports.Graphics.Image _thumbnail;

		public XpsPage(XpsDocument document, float width, float height)
		{
			_document = document;
			_width = width;
			_height = height;
			_content = new StringBuilder();
			_graphics = new XpsGraphics(this);
		}

		public XpsDocument Document
		{
			get { return _document; }
		}

		public float Width
		{
			get { return _width; }
		}

		public float Height
		{
			get { return _height; }
		}

		public IXpsGraphics Graphics
		{
			get { return _graphics; }
		}

		internal StringBuilder Content
		{
			get { return _content; }
		}

		public List<Font> Fonts
		{
			get { return _fonts; }
		}

		public List<Image> Images
		{
			get { return _images; }
		}

		public List<Target> Targets
		{
			get { return _targets; }
		}

		public Infragistics.Documents.Reports.Graphics.Image Thumbnail
		{
			get { return _thumbnail; }
			set { _thumbnail = value; }
		}

		public MemoryStream Stream
		{
			get { return _stream; }
		}

		internal Font GetFont(Infragistics.Documents.Reports.Graphics.Font font)
		{
			Font result = _document.GetFont(font);
			if (!_fonts.Contains(result))
				_fonts.Add(result);
			return result;
		}

		internal Image GetImage(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
		{
			Image result = _document.GetImage(image, transparentColor);
			if (!_images.Contains(result))
				_images.Add(result);
			return result;
		}

		/// <summary>
		/// A named place (x, y) on this page that bookmarks and links can lead to.
		/// </summary>
		public Target GetTarget(float x, float y)
		{
			Target target = _document.GetTarget(this, x, y);
			if (!_targets.Contains(target))
				_targets.Add(target);
			return target;
		}

		/// <summary>
		/// The page markup is kept in memory while it is drawn, so there is nothing to bring back.
		/// </summary>
		public void Detach()
		{
		}

		/// <summary>
		/// Completes the page: the FixedPage element around the drawn markup and an anchor for
		/// each named place.
		/// </summary>
		public void FixContent()
		{
			_graphics.Flush();
			StringBuilder page = new StringBuilder();
			page.Append("<FixedPage xmlns=\"http://schemas.microsoft.com/xps/2005/06\" xml:lang=\"und\" Width=\"");
			page.Append(XpsGraphics.Number(_width * XpsGraphics.Scale));
			page.Append("\" Height=\"");
			page.Append(XpsGraphics.Number(_height * XpsGraphics.Scale));
			page.Append("\">");
			page.Append("<Canvas RenderTransform=\"");
			string scale = XpsGraphics.Scale.ToString("0.0000000", CultureInfo.InvariantCulture);
			page.Append(scale).Append(",0,0,").Append(scale).Append(",0,0\">");
			page.Append(_content.ToString());
			foreach (Target target in _targets)
			{
				page.Append("<Path Name=\"").Append(target.ResourceName()).Append("\" Data=\"M ");
				page.Append(XpsGraphics.Number(target.X)).Append(",").Append(XpsGraphics.Number(target.Y));
				page.Append(" L ").Append(XpsGraphics.Number(target.X)).Append(",").Append(XpsGraphics.Number(target.Y)).Append("\" />");
			}
			page.Append("</Canvas></FixedPage>");
			byte[] bytes = new UTF8Encoding(false).GetBytes(page.ToString());
			_stream = new MemoryStream(bytes);
		}

		/// <summary>
		/// Drops the page markup once it is in the package.
		/// </summary>
		public void Cleanup()
		{
			_stream = null;
			_content = null;
		}
	}
}
