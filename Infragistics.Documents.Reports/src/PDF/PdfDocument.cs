using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
using Rectangle = Infragistics.Documents.Reports.Graphics.Rectangle;
using FlateCompressor = Infragistics.Documents.Reports.Utils.FlateCompressor;


namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Represents a document in Portable Document Format (PDF).
	/// </summary>
	public class PdfDocument : IPdfPageCollection, IEnumerable<IPdfPage>, IEnumerable
	{
		#region Version
		private const string VERSION = "1.4";
		#endregion Version

		#region Member Variables

		private ObjectCollection	_content;
		private int[]				_indexes;

		private List<Font>					_fonts;
		private Dictionary<ShortFontHashKey, Font>		_fontHash;
		private Dictionary<Infragistics.Documents.Reports.Graphics.Image, Image>				_imageHash;
		private Dictionary<ExtGState.HashKey, ExtGState>				_egStateHash;
		private Dictionary<Brush, Pattern>				_patternHash;
		private Dictionary<string, URIAction>					_uriHash;

		private PdfInfo				_info;
		private PdfPageCollection	_pages;
		private Bookmark			_bookmarks;
		private AttachmentCollection	_attachments;
		private ViewerPreferences	_vp;

		private DisplayMode		_displayMode;

		private Catalog				_catalog;
		private Signature			_signature;
		private FlateCompressor		_compressor;
		private FileBuffer			_fb;
		private CipherType			_cipher;
		private string _owner;
        private string _user;
        private Permissions _permissions;

		/// <summary>
		/// Occurs while publishing to PDF provides information on the publishing progress.
		/// </summary>
		public event System.EventHandler<PublishProgressEventArgs> ReportPublishing;
		#endregion Member Variables

		#region Construction
		/// <summary>
		/// A prototypical constructor for <see cref="PdfDocument"/> object.
		/// </summary>
		public PdfDocument()
		{
			_displayMode	= DisplayMode.Default;

			_permissions	= new Permissions();

			_content		= new ObjectCollection();
			_indexes		= new int[5];

			_fonts			= new List<Font>( 25 );
			_fontHash		= new Dictionary<ShortFontHashKey, Font>( 100 );
			_imageHash		= new Dictionary<Infragistics.Documents.Reports.Graphics.Image, Image>( 100 );
			_egStateHash	= new Dictionary<ExtGState.HashKey, ExtGState>( 100 );
			_patternHash	= new Dictionary<Brush, Pattern>( 100 );
			_uriHash		= new Dictionary<string, URIAction>( 100 );
			_cipher			= CipherType.Default;

		    _info			= new PdfInfo();
			_pages			= new PdfPageCollection();
			_bookmarks		= new Bookmark();
			_attachments	= new AttachmentCollection();

			_vp				= new ViewerPreferences();

			_catalog		= new Catalog( _pages, _bookmarks, _vp );

			// Rearrange objects so to satisfy Acrobat 5
			Add( _catalog );
			Add( _info );
			Add( _pages );
			Add( _bookmarks );
			Add( _vp );
		}
		#endregion Construction

		#region Properties

		/// <summary>
		/// Returns or sets the cipher by using which the document stream is encrypted.
		/// </summary>
		public CipherType Cipher
		{
			get
			{
				return _cipher;
			}

			set
			{
				_cipher = value;
			}
		}

		/// <summary>
		/// Returns or sets a valid <see cref="DisplayMode"/> enumeration value.
		/// </summary>
		public DisplayMode DisplayMode
		{
			get
			{
				return _displayMode;
			}

            set
            {
                _displayMode = value;
            }
		}

		/// <summary>
		/// Gets or sets the file buffer that will be used to intermediate between the input and
		/// output streams when they are not direct file streams.
		/// </summary>
		public FileBuffer FileBuffer
		{                                              
			get
			{
				return _fb;
			}

			set
			{
				_fb = value;
			}
		}

		/// <summary>
		/// Gets the document properties.
		/// </summary>
		/// <seealso cref="PdfInfo"/>
		public IPdfInfo Info
		{
			get
			{
				return _info;
			}
		}

		internal FlateCompressor Compressor
		{
			get
			{
				if (_compressor == null)
				{
					_compressor = new FlateCompressor();
				}

				return _compressor;
			}
		}

		internal PdfPageCollection Pages
		{
			get
			{
				return _pages;
			}
		}

		/// <summary>
		/// Gets or sets the password that must be provided by the user in order to modify the current pdf document.
		/// </summary>
		public string Owner
		{
			get
			{
				return _owner;
			}

			set
			{
				_owner = value;
			}
		}

		/// <summary>
		/// Gets the permissions to the document.
		/// </summary>
		public IPermissions Permissions
		{
			get
			{
				return _permissions;
			}
		}

		/// <summary>
		/// Gets or sets the password that must be provided by the user in order to view the current pdf document.
		/// </summary>
		public string User
		{
			get
			{
				return _user;
			}

			set
			{
				_user = value;
			}
		}

		/// <summary>
		/// Gets the viewer preferences.
		/// </summary>
		/// <seealso cref="ViewerPreferences"/>
		public IViewerPreferences ViewerPreferences
		{
			get
			{
				return _vp;
			}
		}

		// IPdfPageCollection
		int IPdfPageCollection.Count
		{
			get
			{
				return _pages.Count;
			}
		}

		// IPdfPageCollection
		IPdfPage IPdfPageCollection.this[int index]
		{
			get
			{
				return _pages[index];
			}
		}

		#endregion Properties

		#region Methods

        // IEnumerable<IPdfPage>
        IEnumerator<IPdfPage> IEnumerable<IPdfPage>.GetEnumerator()
        {
            return new PageEnumerator( _pages );
        }

        // IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new PageEnumerator( _pages );
        }

		/// <summary>
		/// Adds a <see cref="PdfBookmark"/> to the document.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <param name="x">The left side of the element being bookmarked.</param>
		/// <param name="y">The top side of the element being bookmarked.</param>
		/// <param name="title">The bookmark's title.</param>
		/// <param name="opened">A value that indicates whether this bookmark is initially shown as expanded or collapsed.</param>
		/// <returns>A bookmark object.</returns>
		public IBookmark AddBookmark( int pageIndex, float x, float y, string title, bool opened )
		{
			if ( title == null )
			{
				throw new ArgumentNullException( "title" );
			}
			return _bookmarks.AddBookmark( pageIndex, x, y, title, opened );
		}
		
		/// <summary>
		/// Adds a new page to the <see cref="PdfDocument"/> and returns a reference to the new <see cref="PdfPage"/> object.
		/// </summary>
		/// <returns>A valid <see cref="PdfPage"/> object reference.</returns>
		public IPdfPage AddPage()
		{
			return AddPage( 612f, 792f );
		}

		/// <summary>
		/// Adds a new page to the <see cref="PdfDocument"/> and returns a reference to the new <see cref="PdfPage"/> object.
		/// </summary>
		/// <param name="width">The custom width of this page.</param>
		/// <param name="height">The custom height of this page.</param>
		/// <returns>A valid <see cref="PdfPage"/> object reference.</returns>
		public IPdfPage AddPage( float width, float height )
		{
			if ( width <= 0f )
			{
				throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );
			}

			if ( height <= 0f )
			{
				throw new ArgumentOutOfRangeException( "height", "(0.0, ...]" );
			}

			PdfPage newPage = new PdfPage( _pages, width, height );

			_pages.Add( newPage );

			Add( newPage );

			return newPage;
		}

		/// <summary>
		/// Attaches a file to the <see cref="PdfDocument"/>.
		/// </summary>
		/// <param name="fileName">The name of the file to attach.</param>
		/// <param name="name">The name of the attachment, can be used later on to retrieve it.</param>
		/// <param name="mimeType">The MIME type corresponding to this attachment. If it is null, the application tries to determine it from the extension of the attachment's or file's name.</param>
		/// <param name="description">A description of the file attached.</param>
		public void AttachFile(string fileName, string name, string mimeType, string description)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");

			if (name == null)
				throw new ArgumentNullException("name");

			FileStream fis = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			int length = (int)fis.Length;
			byte[] data = new byte[length];
			fis.Read(data, 0, length);
			fis.Close();

			_attachments.Add(new Attachment(++_indexes[4], name, mimeType, description, new MemoryStream(data)));
		}

		/// <summary>
		/// Attaches a file to the <see cref="PdfDocument"/>.
		/// </summary>
		/// <param name="stream">A stream of the file to attach.</param>
		/// <param name="name">The name of the attachment, can be used later on to retrieve it.</param>
		/// <param name="mimeType">The MIME type corresponding to this attachment. If it is null, the application tries to determine it from the extension of the attachment's or file's name.</param>
		/// <param name="description">A description of the file attached.</param>
		public void AttachFile(System.IO.Stream stream, string name, string mimeType, string description)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			if (name == null)
				throw new ArgumentNullException("name");

			_attachments.Add(new Attachment(++_indexes[4], name, mimeType, description, stream));
		}

		/// <summary>
		/// Generates a new pdf stream in memory and return its reference.
		/// </summary>
		/// <returns>A memory stream that holds the data of the current pdf document</returns>
		public MemoryStream Generate()
		{
			MemoryStream stream = new MemoryStream();
			Generate( stream );

			return stream;
		}

		/// <summary>
		/// Stores the current document into a specified file.
		/// </summary>
		/// <param name="fileName">A valid file name for the output file.</param>
		public void Generate( string fileName )
		{
			if ( fileName == null )
			{
				throw new ArgumentNullException( "fileName" );
			}

			VerifyEncryptionRights();

			FileStream stream = new FileStream(fileName, FileMode.Create);
			Generate(stream);
			stream.Close();
		}

		/// <summary>
		/// Generates a new pdf stream into the write stream given.
		/// </summary>
		/// <param name="stream">The stream the current document is written into.</param>
		[System.Security.SecuritySafeCritical]
		public void Generate(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			VerifyEncryptionRights();

			Writer w;
            string version = VERSION;

			foreach ( Font pdfFont in _fonts )
			{
				if ( pdfFont.Embed )
					pdfFont.EmbedData( );
			}

			// embedded files
			if ( _attachments.Count > 0 )
			{
				EmbeddedFiles files = new EmbeddedFiles(this._attachments);
				this.Add(files);
				this._catalog.EmbeddedFiles = files;

                version = "1.6";
			}

            // Signing

            if (_signature != null)
            {
                AcroForm form = new AcroForm(_signature);
                this.Add(form);
                _catalog.AcroForm = form;

                w = new Writer(new MemoryStream());

                version = "1.6";
            }
            else w = new Writer(stream);

            // Encrypting

			Encrypt	encrypt	= null;
			Encryptor encryptor	= null;

            if (_owner != null || _user != null || _permissions.IsRestricted)
            {
                throw new NotSupportedException("Encryption has been requested for the document being published but encryption is not supported in this release.");
            }

            List<XRef> xrefs = new List<XRef>();

            // Header

            w.Write("%PDF-" + version);
            w.Write((byte)0x0a);            // EOL

            w.Write("%");                   // Binary file
            w.Write((byte)0xE2);
            w.Write((byte)0xE3);
            w.Write((byte)0xCF);
            w.Write((byte)0xD3);
            w.Write((byte)0x0a);            // EOL

            Version v = null;

            try
            {
                new FileIOPermission( PermissionState.Unrestricted ).Assert();
                AssemblyName name = new System.Reflection.AssemblyName(System.Reflection.Assembly.GetExecutingAssembly().FullName);
                v = name.Version;
                CodeAccessPermission.RevertAssert();
            }
            catch { }

            w.Write("%--------------------------------------------"); 
            w.Write((byte)0x0a);                 // EOL    
            w.Write("%"); 
            w.Write(" Created with Infragistics Report Writer ");
            if (v != null) 
            {
               w.Write(v.Major);
               w.Write(".");
               w.Write(v.Minor);
               w.Write(".");
               w.Write(v.Build);
            }
            w.Write((byte)0x0a);                 // EOL    
            w.Write("%--------------------------------------------");
            w.Write((byte)0x0a);                 // EOL    

            // Body

			int created	= w.Counter;
			xrefs.Add( new XRef( 0, 65535 ) );

			int n = 0;
            foreach (IObject obj in _content)
            {
				if ( encryptor != null )
					encryptor.UpdateKey( obj.Id );

                xrefs.Add( new XRef( created, 0 ) );

				obj.Write(w);
				created	= w.Counter;
				n++;
				if ( ReportPublishing != null )
					ReportPublishing( this, new PublishProgressEventArgs(n, _content.Count) );
            }

			// XRef
            w.Write("xref"); 
			w.Write((byte)0x0a);                 // EOL    
            w.Write("0 ");
            w.Write(xrefs.Count);
			w.Write((byte)0x0a);                 // EOL    
            foreach (XRef xref in xrefs)
            {
				w.Write( xref.ResourceName() ); 
				w.Write( (byte) 0x0a ); // EOL    
            }

			// Trailer
			w.Write("trailer");               
			w.Write((byte)0x0a);            // EOL    
			w.Write("<<");                  
			w.Write((byte)0x0a);            // EOL

			w.Write("/Size "); 
			w.Write(xrefs.Count); 
			w.Write((byte)0x0a);            // EOL

			w.Write("/Root "); 
			Reference r = new Reference( _catalog );
			r.Write(w);
			w.Write((byte)0x0a);             // EOL

			w.Write("/Info ");
			r = new Reference( _info );
			r.Write(w);
			w.Write((byte)0x0a);             // EOL

			if ( encrypt != null )
			{
				w.Write("/Encrypt "); 
				r = new Reference( encrypt );
				r.Write(w);
				w.Write((byte)0x0a);            // EOL
			}

			w.Write(">>"); 
			w.Write((byte)0x0a);            // EOL

            // XS
            w.Write("startxref");  
			w.Write((byte)0x0a);            // EOL  
            w.Write(created);   
			w.Write((byte)0x0a);            // EOL  

            // EOF
            w.Write("%%EOF");

            // -----/ Here document is complete /-----

            byte[] b;

            // Signing
            if (_signature != null)
            {
                _signature.Apply(w);
                b = ((MemoryStream)w.Stream).ToArray();
                stream.Write(b, 0, b.Length);
            }
            

            // Purge
            _content = null;
            _fonts = null;
            _fontHash = null;
            _imageHash = null;
            _egStateHash = null;
            _patternHash = null;
            _uriHash = null;
            _catalog = null;
            _info = null;
            _pages = null;
            _bookmarks = null;
            _attachments = null;
            _vp = null;
            _compressor = null;
            _signature = null;
        }        

        /// <summary>
        /// Sets an enveloped PKCS #7 SignedData to the document.
        /// </summary>
        /// <param name="certificate">Represents an X509 certificate.</param>
        /// <param name="reason">Represents a reason for the signature. </param>
        /// <param name="location">Represents a location of the signature. </param>
        /// <param name="contactInfo">Represents a contact information. </param>
        public void Sign(X509Certificate2 certificate, string reason, string location, string contactInfo)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            if (_signature == null)
            {
                _signature = new Signature(certificate, reason, location, contactInfo);
            }
        }

		#endregion Methods

		#region Internal Methods
        [SecuritySafeCritical]
		private void VerifyEncryptionRights()
		{
			if ( _permissions.IsRestricted )
			{
                SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                perm.Assert();
                VerifyEncryptionRightsHelper(perm);
			}
		}

        [SecurityCritical]
        static void VerifyEncryptionRightsHelper(SecurityPermission perm)
        {
            perm.Demand();
        }

		internal void Add( IObject obj )
		{
			obj.Id			= _content.Count + 1;
			obj.Document	= this;

			_content.Add( obj );

			obj.AddNotify();
		}

		internal ExtGState GetExtGState( float strokeOpacity, float fillOpacity )
		{
			ExtGState.HashKey hashKey = new ExtGState.HashKey( strokeOpacity, fillOpacity );

			if ( _egStateHash.ContainsKey( hashKey ) )
				return _egStateHash[hashKey ];

			ExtGState egState = new ExtGState( ++_indexes[2], strokeOpacity, fillOpacity );
			_egStateHash.Add( hashKey, egState );
			Add( egState );
			return egState;
		}

		internal Font GetFont( Infragistics.Documents.Reports.Graphics.Font font, bool embed, bool subset, bool enableCIDFontRendering )
		{
			ShortFontHashKey key = font.GetShortHashKey();

			// test if font already exists
			if ( _fontHash.ContainsKey( key ) )
			{
				Font existedFont = _fontHash[ key ];

				InitializeFont( existedFont, embed, subset, enableCIDFontRendering );
				return existedFont;
			}

			// create a new font
			Font pdfFont = FontFactory.CreateFont( ++_indexes[0], font );
			pdfFont.Document = this;
			string resourceName = pdfFont.InternalName;
			Font resultFont = pdfFont;

			// test if a similar PDF font already exists
			foreach ( Font f in _fonts )
			{
				if ( resourceName == f.InternalName )
				{
					resultFont = null;
					pdfFont = f;
					break;
				}
			}

			// register the PDF font
			if ( resultFont != null )
				_fonts.Add( resultFont );

			// add the GOM font to hashtable
			InitializeFont( resultFont, embed, subset, enableCIDFontRendering );
			_fontHash.Add( key, pdfFont );

			return pdfFont;
		}

		private static void InitializeFont( Font font, bool embed, bool subset, bool enableCID )
		{
			if ( font != null )
			{
				if ( embed ) font.Embed = true;
				if ( subset ) font.Subset = true;
				font.EnableCIDFontRendering = enableCID;
			}
		}

		internal Image GetImage( Infragistics.Documents.Reports.Graphics.Image image )
		{
			if ( _imageHash.ContainsKey( image ) )
				return _imageHash[ image ];

			Image pdfImage = new Image( ++_indexes[1], image );
			_imageHash.Add( image, pdfImage );
			Add( pdfImage );


			if ( image.AlphaChannel != null )
			{
				Infragistics.Documents.Reports.Graphics.Image softMask = image.GetSoftMask();
				Image result = new Image( ++_indexes[1], softMask );
				result.IsSoftMask = true;
				_imageHash.Add( softMask, result );
				Add( result );
				pdfImage.SoftMaskReference = result;
			}


			return pdfImage;
		}

		internal Pattern GetPattern( Brush brush, PdfPage page )
		{
			if ( _patternHash.ContainsKey( brush ) )
				return _patternHash[ brush ];

			Pattern pattern = null;

			switch ( brush.Type )
			{
				// ShadingPattern: LinearGradientDirect
				case BrushType.LinearGradientDirect:
				{
					LinearGradientDirectBrush linearGradientDirect = (LinearGradientDirectBrush) brush;
					Rectangle bounds = new Rectangle( linearGradientDirect.Rectangle.X, 0, linearGradientDirect.Rectangle.Width, 0 );

					AxialShading axialShading = new AxialShading( bounds, linearGradientDirect.Blend.Complete() );
    
					Matrix matrix = new Matrix();
					matrix.Multiply( linearGradientDirect.Transform, MatrixOrder.Append );
					matrix.Multiply( page.Graphics.Transformation, MatrixOrder.Prepend );

					pattern = new ShadingPattern( ++_indexes[3], axialShading );
					pattern.Matrix = matrix;
				}
					break;

				// ShadingPattern: RadialGradientDirect
				case BrushType.RadialGradientDirect:
				{
					RadialGradientDirectBrush radialGradientDirect = (RadialGradientDirectBrush) brush;

					float radius = Math.Max( radialGradientDirect.RadiusX, radialGradientDirect.RadiusY );

					// scale, which will be done for RadialShading by scaling
					float sx = radialGradientDirect.RadiusX / radius;
					float sy = radialGradientDirect.RadiusY / radius;
					Point focus = radialGradientDirect.Focus.Clone();
					focus.X = radialGradientDirect.Center.X + (focus.X - radialGradientDirect.Center.X) / sx;
					focus.Y = radialGradientDirect.Center.Y + (focus.Y - radialGradientDirect.Center.Y) / sy;

					RadialShading radialShading = new RadialShading( radialGradientDirect.Center, radius, focus, 
						radialGradientDirect.Blend.Complete() );

					Matrix matrix = new Matrix();

					matrix.Multiply( new Matrix( 1f, 0f, 0f, 1f, -radialGradientDirect.Center.X, -radialGradientDirect.Center.Y ), MatrixOrder.Prepend );
					matrix.Multiply( new Matrix( sx, 0f, 0f, sy, 0f, 0f ), MatrixOrder.Prepend );
					matrix.Multiply( new Matrix( 1f, 0f, 0f, 1f, radialGradientDirect.Center.X, radialGradientDirect.Center.Y ), MatrixOrder.Prepend );

					matrix.Multiply( radialGradientDirect.Transform, MatrixOrder.Prepend );
					matrix.Multiply( page.Graphics.Transformation, MatrixOrder.Prepend );
					
					pattern = new ShadingPattern( ++_indexes[3], radialShading );
					pattern.Matrix = matrix;
				}
					break;

                // TilingPattern: TextureDirect, requires Transform on clipping area
				case BrushType.TextureDirect:
				{		
					TextureDirectBrush textureDirect = (TextureDirectBrush) brush;
					Matrix matrix = new Matrix();
					matrix.Multiply( textureDirect.Transform, MatrixOrder.Append );
					matrix.Multiply( page.Graphics.Transformation, MatrixOrder.Prepend );
					
					pattern = new TilingPattern( ++_indexes[3], textureDirect.Image );
					pattern.Matrix = matrix;
				}
					break;

				case BrushType.Hatch:
				{
					HatchBrush hatch = (HatchBrush) brush;
					Color background = hatch.BackColor;
					Color foreground = hatch.ForeColor;

					// 0 - background
					// 1 - foreground
					byte[] styleArray = hatch.GetStylePattern();
					int count = styleArray.Length;

					// create an independent image
					// the size of image is 8 x count
				  	Infragistics.Documents.Reports.Graphics.Image styleImage = new Infragistics.Documents.Reports.Graphics.Image( 8, count );
				  	styleImage.Preferences.Compressor = ImageCompressors.Flate;
					for ( int row = 0; row < count; row++ )
					{
						byte style = styleArray[ row ];
						for ( int col = 0; col < 8; col++ )
						{
							if ( ( style & 128 ) == 0 )
								styleImage.SetPixel( col, row, background			  );
							else
								styleImage.SetPixel( col, row, foreground			  );

							style <<= 1;
						}
					}
				  	pattern = new TilingPattern( ++_indexes[3], styleImage );
				}
			    	break;
			}

			_patternHash.Add( brush, pattern );
			Add( pattern );
			return pattern;
		}

		internal URIAction GetURI( string reference )
		{
			if ( _uriHash.ContainsKey( reference ) )
				return _uriHash[ reference ];

			URIAction result = new URIAction( reference );
			_uriHash.Add( reference, result );
			Add( result );
			return result;
		}
		#endregion Internal Methods

		#region Internal Classes
		private class PageEnumerator : IEnumerator<IPdfPage>, IDisposable, IEnumerator
		{
			private PdfPageCollection	_pages;
			private int				_index;

			public PageEnumerator( PdfPageCollection pages )
			{
				_pages		= pages;
				_index		= -1;
			}

            // IEnumerator<IPdfPage>
            IPdfPage IEnumerator<IPdfPage>.Current
			{
				get
				{
					return _pages[ _index ];
				}
			}

            // IEnumerator
            object IEnumerator.Current
            {
                get
                {
                    return _pages[_index];
                }
            }

            // IDisposable
            public void Dispose()
            {
                _pages = null;
            }
            
            // IEnumerator
            public void Reset()
			{
				_index		= -1;
			}
            
            // IEnumerator
            public bool MoveNext()
			{
				_index++;

				return _index < _pages.Count;
			}
		}
		#endregion Internal Classes
	}
}
