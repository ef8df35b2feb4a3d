/*
 * Represents one page object. It holds the page size, the content stream, the graphics, the
 * annotations, an optional thumbnail, and the sets of fonts, images, graphics states and patterns
 * the page uses. The Get methods fetch shared objects from the document and record them in this
 * page's sets, so each resource is listed once per page. Write turns those sets into the Resources
 * dictionary and then references Contents, Thumb and Annots. Write must be the last use of the
 * page, because it detaches the content stream and then drops the page's reference to it.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.PDF.Operators;
using Infragistics.Documents.Reports.Utils;
using Array = Infragistics.Documents.Reports.PDF.Atoms.Array;
using Rectangle = Infragistics.Documents.Reports.PDF.Atoms.Rectangle;

namespace Infragistics.Documents.Reports.PDF
{
	internal class PdfPage : Object, IPdfPage
	{
		/// <summary>
		/// Flags for the ProcSet names. They are raised as fonts and images are requested and read
		/// in Write.
		/// </summary>
		private struct Procset
		{
			public bool Text;
			public bool ImageB;
			public bool ImageC;
		}

		private PdfPageCollection	_parent;
		private float							_width;
		private float							_height;
		private Stream						_stream;
		private Procset						_procset;
		private Thumbnail					_thumbnail;
		private AnnotCollection		_annots;
		private PdfGraphics				_graphics;
		private HashSet<Font>			_fonts;
		private HashSet<Image>		_images;
		private HashSet<ExtGState>	_egStates;
		private HashSet<Pattern>		_patterns;
		private Annot							_annot;

		#region Constructor

		public PdfPage(PdfPageCollection parent, float width, float height):
			base()
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			_parent			= parent;
			_width			= width;
			_height			= height;
			_stream			= new Stream();
			_procset		= new Procset();
			_annots			= new AnnotCollection();
			_fonts			= new HashSet<Font>();
			_images			= new HashSet<Image>();
			_egStates		= new HashSet<ExtGState>();
			_patterns		= new HashSet<Pattern>();
			// The graphics object is created last and receives this page, after every collection
			// it may use exists.
			_graphics		= new PdfGraphics(this);
		}
		
		#endregion

		#region Properties

		public IPdfGraphics Graphics
		{
			get { return _graphics; }
		}

		public float Height
		{
			get { return _height; }
		}

		public Stream Stream
		{
			get { return _stream; }
		}

		public float Width
		{
			get { return _width; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A new area first tries to merge into the most recent annotation. Only when TryMerge
		/// refuses does a new annotation get added to both the page and the document.
		/// </summary>
		public void AddAnnot(Graphics.Rectangle rectangle, Action action)
		{
			if (_annot == null || !_annot.TryMerge(rectangle, action))
			{
				_annot = new Annot(rectangle, action);
				_annots.Add(_annot);
				_document.Add(_annot);
			}
		}

		public void AttachThumbnail(Graphics.Image image)
		{
			// Each call adds a new thumbnail object to the document, and the page references only
			// the latest one.
			_thumbnail = new Thumbnail(image);
			_document.Add(_thumbnail);
		}
		
		public ExtGState GetExtGState(float strokeOpacity, float fillOpacity)
		{
			// The document shares one object per opacity pair. This page only records that it uses
			// it.
			ExtGState egState = _document.GetExtGState(strokeOpacity, fillOpacity);

			if (!_egStates.Contains(egState))
				_egStates.Add(egState);

			return egState;
		}
		
		public Font GetFont(Graphics.Font font, bool embed, bool subset)
		{
			return GetFont(font, embed, subset, false);
		}
    
	    public Font GetFont(Graphics.Font font, bool embed, bool subset, bool enableCIDFontRendering)
	    {
	        Font f = _document.GetFont(font, embed, subset, enableCIDFontRendering);

	        if (!_fonts.Contains(f))
	        {
	            _fonts.Add(f);
	            // The Text procset is raised when a font first enters this page's set.
	            _procset.Text = true;
	        }

	        return f;
	    }

		public Image GetImage(Graphics.Image image)
		{
			// RGB images need ImageC, and Grey and BW images need ImageB. Other converter types
			// raise neither flag.
			switch (image.Preferences.Converter.Type)
			{
			case ConverterType.RGB:
				_procset.ImageC = true;
				break;
			case ConverterType.Grey:
			case ConverterType.BW:
				_procset.ImageB = true;
				break;
			}

			Image i = _document.GetImage(image);

			if (!_images.Contains(i))
				_images.Add(i);

			return i;
		}

		public Pattern GetPattern(Brush brush)
		{
			// The page passes itself to the document when creating the pattern.
			Pattern pattern = _document.GetPattern(brush, this);
			
			if (!_patterns.Contains(pattern))
				_patterns.Add(pattern);

			return pattern;
		}

		/// <summary>
		/// Adds the content stream to the document as its own object so that Contents can reference
		/// it.
		/// </summary>
		public override void AddNotify()
		{
			_document.Add(_stream);
		}

		public override void Write(Writer writer)
		{		
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0a);

			Dictionary d = new Dictionary();
			d.WrapBound = Wrappable.NONE;
			d.Add(new Name("Type"), new Name("Page"));
			d.Add(new Name("Parent"), new Reference(_parent));
			d.Add(new Name("MediaBox"), new Rectangle(0, 0, _width, _height));
			
			// A page with no fonts, images, graphics states or patterns gets no Resources entry at
			// all.
			if (_fonts.Count > 0 || _images.Count > 0 || _egStates.Count > 0 || _patterns.Count > 0)
			{
				Dictionary resources	= new Dictionary();
				resources.WrapBound	= Wrappable.NONE;
				
				Array array = new Array();
				
				if (_procset.Text)
					array.Add(new Name("Text"));

				if (_procset.ImageB)
					array.Add(new Name("ImageB"));

				if (_procset.ImageC)
					array.Add(new Name("ImageC"));
						
				// The ProcSet array can be empty, for example when only a graphics state is used.
				resources.Add(new Name("ProcSet"), array);
					
				if (_fonts.Count > 0)
				{
					Dictionary fonts	= new Dictionary();
					fonts.WrapBound	= Wrappable.PARENT;
					
					foreach (Font font in _fonts.Items)
					{
						// One font can have several references. Each one gets its own resource
						// name, built from an index that starts at 0 for every font.
						int index = 0;

						foreach (FontReference fr in font.References)
						{
							fonts.Add(new Name(font.ResourceName(index)), new Reference(fr));
							index += 1;
						}
					}

					resources.Add(new Name("Font"), fonts);
				}
					
				if (_images.Count > 0)
				{
					Dictionary xObjects	= new Dictionary();
					xObjects.WrapBound	= Wrappable.PARENT;
					
					foreach (Image image in _images.Items)
						xObjects.Add(new Name(image.ResourceName()), new Reference(image));

					resources.Add(new Name("XObject"), xObjects);
				}
										
				if (_egStates.Count > 0)
				{
					Dictionary egStates	= new Dictionary();
					egStates.WrapBound	= Wrappable.PARENT;
					
					foreach (ExtGState egState in _egStates.Items)
						egStates.Add(new Name(egState.ResourceName), new Reference(egState));
		
					resources.Add(new Name("ExtGState"), egStates);
				}

				if (_patterns.Count > 0)
				{
					Dictionary patterns		= new Dictionary();
					patterns.WrapBound		= Wrappable.PARENT;
					
					foreach (Pattern pattern in _patterns.Items)
						patterns.Add(new Name(pattern.ResourceName()), new Reference(pattern));
		
					resources.Add(new Name("Pattern"), patterns);
				}

				d.Add(new Name("Resources"), resources);
			}
			
			// Detach brings back content that was moved out to a file buffer. Clearing the field
			// afterwards means the Stream property returns null from then on.
			_stream.Detach();
			d.Add(new Name("Contents"), new Reference(_stream));
			_stream = null;

			if (_thumbnail != null)
				d.Add(new Name("Thumb"), new Reference(_thumbnail));
			
			if (_annots.Count > 0)
			{
				Array array	= new Array();
				
				foreach (Annot annot in _annots)
					array.Add(new Reference(annot));

				d.Add(new Name("Annots"), array);
			}

			d.Write(writer);
			writer.Write((byte)0x0a);
			writer.Write("endobj");
			writer.Write((byte)0x0a);
		}
		
		#endregion
	}
}
