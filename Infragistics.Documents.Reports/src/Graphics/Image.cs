/*
 * Holds a raster image for reports as packed RGB bytes, three per pixel in row order, with an
 * optional alpha channel of one byte per pixel and, when loaded from a path, URL or stream, the
 * source file bytes. Constructors decode through System.Drawing and convert pixels from locked
 * bitmap memory or, if the unmanaged-code assert fails, through GetPixel. Attach moves the pixel
 * bytes into a FileBuffer and keeps only a marker; after that, Data reads them back and GetPixel
 * and SetPixel throw, until Detach restores them. ToNative and ToStream turn the data back into
 * System.Drawing images or streams through the preferences' converter.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Infragistics.Documents.Reports.Utils;

#endregion

namespace Infragistics.Documents.Reports.Graphics
{
	public class Image : SealableBase
	{
		#region HashKey class

		/// <summary>
		/// Value key of location, converter and compressor; all three must be non-null so Equals
		/// and GetHashCode can call into them, and converter and compressor are compared with their
		/// own Equals.
		/// </summary>
		internal class HashKey
		{
			private string _location;
			private ImageConverter _converter;
			private ImageCompressor _compressor;

			public HashKey( string location, ImageConverter converter, ImageCompressor compressor )
			{
				if ( location == null )
					throw new ArgumentNullException( "location" );
				if ( converter == null )
					throw new ArgumentNullException( "converter" );
				if ( compressor == null )
					throw new ArgumentNullException( "compressor" );

				_location = location;
				_converter = converter;
				_compressor = compressor;
			}

			public ImageCompressor Compressor
			{
				get
				{
					return _compressor;
				}
			}

			public ImageConverter Converter
			{
				get
				{
					return _converter;
				}
			}

			public string Location
			{
				get
				{
					return _location;
				}
			}

			public override bool Equals( object key )
			{
				if ( key == null )
					return false;

				if ( key == this )
					return true;

				if ( key is HashKey )
				{
					HashKey oKey = ( HashKey ) key;

					if ( _location == oKey.Location && _converter.Equals( oKey.Converter ) && _compressor.Equals( oKey.Compressor ) )
					{
						return true;
					}
				}

				return false;
			}

			public override int GetHashCode( )
			{
				return _location.GetHashCode( ) ^ _converter.GetHashCode( ) ^ _compressor.GetHashCode( );
			}
		}
		#endregion HashKey class

		[CLSCompliant( false )]
		protected int _width;
		[CLSCompliant( false )]
		protected int _height;
		[CLSCompliant( false )]
		protected byte[] _data;
		[CLSCompliant( false )]
		protected byte[] _alphaChannel;
		[CLSCompliant( false )]
		protected byte[] _original;
		[CLSCompliant( false )]
		protected ImagePreferences _preferences;
		[CLSCompliant( false )]
		protected WeakReference _nativeImage;
		[CLSCompliant( false )]
		protected IMarker _marker;

		/// <summary>
		/// Reads the bytes from an http or https URL or from a file path, then decodes them for
		/// width, height and RGB data. The decoded image is cached weakly, and the source is
		/// recorded as Location while Embed keeps its default.
		/// </summary>
		public Image( string source )
		{
			if ( source == null )
				throw new ArgumentNullException( "source" );

			if (source.StartsWith("http://") || source.StartsWith("https://"))
			{
				WebClient webClient = new WebClient();
				_original = webClient.DownloadData(source);
			}
			else
			{
				FileStream fileStream = new FileStream( source, FileMode.Open, FileAccess.Read, FileShare.Read );
				int length = (int)fileStream.Length;

				_original = new byte[length];
				fileStream.Read( _original, 0, length );
				fileStream.Close( );
			}

			if ( _original == null )
				throw new FileNotFoundException( "Image could not be loaded" );

			System.Drawing.Image image = System.Drawing.Image.FromStream( new MemoryStream( _original ) );

			_nativeImage = new WeakReference( image );
			_width = image.Width;
			_height = image.Height;
			_data = GetData( image );

			_preferences = new ImagePreferences( );
			_preferences.Location = source;
		}

		/// <summary>
		/// Leaves every field unset; GetSoftMask uses it and fills the fields itself.
		/// </summary>
		protected Image( )
		{
		}

		/// <summary>
		/// Decodes from the stream's current position, then rewinds to 0 and copies the whole
		/// stream into _original. The stream must therefore be seekable, and any extra bytes it
		/// holds end up in _original.
		/// </summary>
		public Image( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			System.Drawing.Image image = System.Drawing.Image.FromStream( stream );

			_nativeImage = new WeakReference( image );
			_width = image.Width;
			_height = image.Height;
			_data = GetData( image );

			int length = ( int ) stream.Length;

			_original = new byte[length];
			stream.Position = 0;
			stream.Read( _original, 0, length );

			_preferences = new ImagePreferences( );
			_preferences.Embed = true;
		}

		/// <summary>
		/// Creates a zero-filled, black image: 2x3 gives an 18-byte buffer.
		/// </summary>
		public Image( int width, int height ) : this( width, height, new byte[width * height * 3] )
		{
		}

		public Image( int width, int height, byte[] data )
		{
			if ( width <= 0 )
				throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );
			if ( height <= 0 )
				throw new ArgumentOutOfRangeException( "height", "(0.0, ...]" );
			if ( data == null )
				throw new ArgumentNullException( "data" );
			// The data may be longer than width*height*3 but not shorter, and the array is kept,
			// not copied.
			if ( data.Length < width * height * 3 )
				throw new ArgumentException( );

			_width = width;
			_height = height;
			_data = data;

			_preferences = new ImagePreferences( );
			_preferences.Embed = true;
		}

		public Image( System.Drawing.Image image ) : this( image, (Color) null )
		{
		}

		/// <summary>
		/// Pixels with alpha 0 get transparentMapColor, or white when it is null; other pixels keep
		/// their colour and their alpha is dropped.
		/// </summary>
		public Image( System.Drawing.Image image, Color transparentMapColor )
		{
			if ( image == null )
				throw new ArgumentNullException( "image" );

			_nativeImage = new WeakReference( image );
			_width = image.Width;
			_height = image.Height;
			_data = GetData( image, transparentMapColor );

			_preferences = new ImagePreferences( );
			_preferences.Embed = true;
		}

		public Image( System.Drawing.Image image, bool enablePixelTransparency )
		{
			if ( image == null )
				throw new ArgumentNullException( "image" );

			_nativeImage = new WeakReference( image );
			_width = image.Width;
			_height = image.Height;

			// The alpha buffer must exist before GetData runs, because the conversion fills it,
			// and it premultiplies the colours only when the buffer is present.
			if ( enablePixelTransparency )
			{
				_alphaChannel = GetAlphaChannelData(image);
			}

			_data = GetData( image );

			_preferences = new ImagePreferences( );
			_preferences.Embed = true;
		}

		#region Properties

		/// <summary>
		/// Goes through GetData, so while the image is attached each read loads a fresh copy from
		/// the FileBuffer.
		/// </summary>
		public virtual byte[] Data
		{
			get
			{
				return GetData( );
			}
		}

		protected internal virtual byte[] AlphaChannel
		{
			get { return _alphaChannel; }
		}

		public virtual int Height
		{
			get
			{
				return _height;
			}
		}

		public ImagePreferences Preferences
		{
			get
			{
				return _preferences;
			}
		}

		public virtual int Width
		{
			get
			{
				return _width;
			}
		}

		#endregion Properties

        /// <summary>
        /// Only allocates a zeroed buffer of width*height bytes; the pixel conversion writes the
        /// real alpha values into it.
        /// </summary>
        private static byte[] GetAlphaChannelData(System.Drawing.Image image)
        {
            using (Bitmap bp = new Bitmap(image))
            {
                return new byte[bp.Width * bp.Height];
            }
        }

		/// <summary>
		/// Reads back the layout Attach wrote: an int length followed by that many bytes.
		/// </summary>
		protected virtual byte[] GetData( )
		{
			if ( _marker != null )
			{
				IReader reader = _marker.FileBuffer.GetReader( _marker );
				int length = reader.ReadInt( );
				byte[] data = reader.ReadBlock( length );
				reader.Close( );
				return data;
			}
			else
			{
				return _data;
			}
		}

		private byte[] GetData( System.Drawing.Image image )
		{
			return GetData( image, null );
		}

		/// <summary>
		/// Asserts the unmanaged-code permission and uses the locked-memory conversion; if a
		/// SecurityException is thrown, it falls back to reading pixels one at a time. Both paths
		/// give the same RGB layout.
		/// </summary>
		[SecuritySafeCritical]
		private byte[] GetData( System.Drawing.Image image, Color transparentMapColor )
		{
			// do an optimized (faster) data conversion if we are in a Full Trust situation
			// otherwise try the slightly slower (safe) way
			try
			{
				// call assert in order to verify whether we can execute some unsafe code
				SecurityPermission unsafePermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				unsafePermission.Assert( );
				return GetDataInterop( image, transparentMapColor );
			}
			catch ( SecurityException )
			{
				return GetDataSafe( image, transparentMapColor );
			}
		}

        [SecurityCritical]
		private byte[] GetDataInterop( System.Drawing.Image image, Color transparentMapColor )
        {
			// Interop access to unmanaged code (much faster than getting the pixel by pixel)
			// See http://support.microsoft.com/kb/322272

			Bitmap bitmap = new Bitmap( image );

			System.Drawing.Rectangle rect = new System.Drawing.Rectangle( 0, 0, bitmap.Width, bitmap.Height );
			// Locks the copy as 32bpp ARGB, where each pixel sits in memory as blue, green, red,
			// alpha, and copies all rows, stride bytes each, into a managed array.
			BitmapData bitmapData = bitmap.LockBits( rect,
				ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );

			IntPtr ptr = bitmapData.Scan0;
			byte[] src = new byte[ bitmapData.Stride * bitmapData.Height ];
			System.Runtime.InteropServices.Marshal.Copy( ptr, src, 0, src.Length );

			// The output is packed RGB, three bytes per pixel with no row padding.
			byte[] dst = new byte[bitmapData.Width * bitmapData.Height * 3];

			for ( int y = 0; y < bitmap.Height; y++ )
			{
				int stride = bitmapData.Stride * y;
				for ( int x = 0; x < bitmapData.Width; x++ )
				{
					// At 32bpp the stride is width*4, so stride*0.75 is the start of the same row
					// in the three-byte output. For width 10, row 2, pixel 1: dst offset 80*0.75+3
					// = 63, src offset 4+80 = 84.
					int offset = ( int ) ( stride * 0.75 + x * 3 );
					int offset2 = x * 4 + stride;

					byte curAlpha = src[ offset2 + 3 ];

					// Records the source alpha only when an alpha buffer was allocated before the
					// conversion.
					if ( AlphaChannel != null ) {
						AlphaChannel[ ( y * bitmap.Width ) + x ] = curAlpha;
					}

					if ( curAlpha == 0 )
					{
						//We multiply by zero, which gives us image with black background or background with transparent map color
						if ( transparentMapColor != null )
						{
							dst[ offset ] = transparentMapColor.R;
							dst[ offset + 1 ] = transparentMapColor.G;
							dst[ offset + 2 ] = transparentMapColor.B;
						}
						else
						{
							dst[ offset ] = 255;
							dst[ offset + 1 ] = 255;
							dst[ offset + 2 ] = 255;
						}
					}
					else
					{
						// Swaps blue and red from the BGRA memory order into RGB.
						dst[ offset + 2 ] = src[ offset2 ];   //Blue
						dst[ offset + 1 ] = src[ offset2 + 1 ];   //Green
						dst[ offset ] = src[ offset2 + 2 ];   //Red
					}

					// Im array we should have premultiplied images
					if ( _alphaChannel != null )
					{
						// Premultiplies with integer division: red 200 at alpha 128 becomes
						// 25600/255 = 100.
						dst[ offset ] = ( byte ) ( ( dst[ offset ] * curAlpha ) / 255 );
						dst[ offset + 1 ] = ( byte ) ( ( dst[ offset + 1 ] * curAlpha ) / 255 );
						dst[ offset + 2 ] = ( byte ) ( ( dst[ offset + 2 ] * curAlpha ) / 255 );
					}
				}
			}
			bitmap.UnlockBits( bitmapData );
			bitmap.Dispose( );
			return dst;
        }

		/// <summary>
		/// Gives the same result through Bitmap.GetPixel, which needs no unmanaged access; index
		/// starts each row at y*width*3 and advances three bytes per pixel.
		/// </summary>
		private byte[] GetDataSafe( System.Drawing.Image image, Color transparentMapColor )
		{
			// Slower but safe conversion
			Bitmap bitmap = new Bitmap( image );
			byte[] buffer = new byte[bitmap.Width * bitmap.Height * 3];
			for ( int y = 0; y < bitmap.Height; y++ )
			{
				int index = y * bitmap.Width * 3;

				for ( int x = 0; x < bitmap.Width; x++ )
				{
					System.Drawing.Color color = bitmap.GetPixel( x, y );

					if ( AlphaChannel != null )
					{
						AlphaChannel[y * bitmap.Width + x] = color.A;
					}

					if ( color.A == 0 )
					{
						// In case the image has the pixel's alpha set to 0 
						// then we should paint this pixel with the color provided (default is White).
						if ( transparentMapColor != null )
						{
							buffer[index++] = transparentMapColor.R;
							buffer[index++] = transparentMapColor.G;
							buffer[index++] = transparentMapColor.B;
						}
						else
						{
							buffer[ index++ ] = 255;
							buffer[ index++ ] = 255;
							buffer[ index++ ] = 255;
						}
					}
					else
					{
						// Im array we should have premultiplied images
						if ( _alphaChannel != null )
						{
							buffer[index++] = ( byte ) ( ( color.R * color.A ) / 255 );
							buffer[index++] = ( byte ) ( ( color.G * color.A ) / 255 );
							buffer[index++] = ( byte ) ( ( color.B * color.A ) / 255 );
						}
						else
						{
							buffer[index++] = color.R;
							buffer[index++] = color.G;
							buffer[index++] = color.B;
						}
					}
				}
			}
			return buffer;
		}

		/// <summary>
		/// Builds a greyscale image from the alpha channel, one byte per pixel, set to embed with
		/// Flate compression. The mask's data is the AlphaChannel array itself, or null if no
		/// channel was captured.
		/// </summary>
		internal virtual Image GetSoftMask( )
		{
			Image mask = new Image( );

			mask._width = Width;
			mask._height = Height;
			mask._data = AlphaChannel;

			mask._preferences = new ImagePreferences( );
			mask.Preferences.Embed = true;
			mask.Preferences.Converter = new GreyImageConverter( );
			mask.Preferences.Compressor = new FlateCompressor( );

			return mask;
		}

		/// <summary>
		/// Copies the weakly cached native image if it is still alive; otherwise it returns null
		/// rather than building one.
		/// </summary>
		internal Bitmap ToBitmap( )
		{
			if ( _nativeImage != null && _nativeImage.IsAlive )
			{
				System.Drawing.Image nativeImage = _nativeImage.Target as System.Drawing.Image;

				if ( nativeImage != null )
				{
					return new Bitmap( nativeImage );
				}
			}

			return null;
		}

		internal System.Drawing.Image ToNative( )
		{
			return ToNative( false );
		}

		/// <summary>
		/// When attached, every call converts again from the FileBuffer data. Otherwise, with the
		/// RGB converter, the weak cache is reused, and it may still hold the image given to or
		/// decoded by a constructor; other converters build a new image on each call. With original
		/// set, the RGB converter is used and the same cache is shared.
		/// </summary>
		internal System.Drawing.Image ToNative( bool original )
		{
			if ( _marker != null )
			{
				if ( !original )
				{
					return _preferences.Converter.ToNative( this );
				}
				else
				{
					return ImageConverters.RGB.ToNative( this );
				}
			}
			else
			{
				if ( !original )
				{
					if ( _preferences.Converter.Type == ConverterType.RGB )
					{
						//Here we should check for weak reference wheather or not it has already converted the image
						System.Drawing.Image nativeImage = Infragistics.Documents.Reports.Utils.Utilities.GetWeakReferenceTarget( _nativeImage ) as System.Drawing.Image;
						if ( nativeImage == null )
						{
							nativeImage = _preferences.Converter.ToNative( this );
							_nativeImage = new WeakReference( nativeImage );
						}
						return nativeImage;
					}
					else
					{
						return _preferences.Converter.ToNative( this );
					}
				}
				else
				{
					System.Drawing.Image image = Infragistics.Documents.Reports.Utils.Utilities.GetWeakReferenceTarget( _nativeImage ) as System.Drawing.Image;
					if ( image == null )
					{
						image = ImageConverters.RGB.ToNative( this );
						_nativeImage = new WeakReference( image );
					}
					return image;
				}
			}
		}

		internal MemoryStream ToStream( )
		{
			return ToStream( true );
		}

		/// <summary>
		/// Returns the source bytes when the original is asked for and they are still kept.
		/// Otherwise it saves the native image as PNG, leaving the stream positioned after the
		/// written data, so a reader must rewind it.
		/// </summary>
		internal MemoryStream ToStream( bool original )
		{
			if ( original && _original != null )
			{
				return new MemoryStream( _original );
			}

			MemoryStream stream = new MemoryStream( );
			System.Drawing.Image image = ToNative( original );

			image.Save(stream, ImageFormat.Png);
			
			return stream;
		}

		#region Members

		/// <summary>
		/// Writes the int length and then the pixel bytes, drops the in-memory pixel, source and
		/// native copies, and keeps the marker that Close returns. A second call does nothing, and
		/// the alpha channel stays in memory.
		/// </summary>
		public void Attach( FileBuffer fb )
		{
			if ( fb == null )
				throw new ArgumentNullException( "fb" );

			if ( _marker == null )
			{
				IWriter writer = fb.GetWriter( );
				writer.WriteInt( _data.Length );
				writer.WriteBlock( _data );
				_data = null;
				_original = null;
				_nativeImage = null;
				_marker = writer.Close( );
			}
		}

		public void Detach( )
		{
			// Data must be read while the marker is still set, since the marker is what makes it
			// load from the FileBuffer; clearing it first would leave _data null.
			_data = Data;
			_marker = null;
		}

		/// <summary>
		/// Counts neighbouring pixels, in flat order across row ends, whose red, green and blue all
		/// differ, as a percentage of the pixel count. A 2x1 image of (0,0,0) and (1,1,1) gives 1
		/// of 2, so the result is 50.
		/// </summary>
		public float GetPhotoFactor( )
		{
			byte[] data = Data;
			int counter = 0;

			for ( int i = 0, l = data.Length - 3; i < l; i += 3 )
			{
				if ( data[i] != data[i + 3] && data[i + 1] != data[i + 4] && data[i + 2] != data[i + 5] )
				{
					counter++;
				}
			}

			return ( float ) counter / ( float ) ( Width * Height ) * 100.0f;
		}

		public virtual Color GetPixel( int x, int y )
		{
			if ( _marker != null )
			{
				throw new Exception( "Image is attached to a temporary file storage." );
			}

			// Pixel (2,1) of an image 4 pixels wide is index 6 and starts at byte 18; alpha reads
			// as 255 when there is no channel.
			int index = x + y * Width;
			int offset = index * 3;

			byte a = AlphaChannel != null ? AlphaChannel[index] : ( byte ) 255;
			byte r = _data[offset++];
			byte g = _data[offset++];
			byte b = _data[offset++];

			return new Color( a, r, g, b );
		}

		public virtual void SetPixel( int x, int y, Color color )
		{
			SealableBase.VerifyNotSealed( this );

			if ( color == null )
				throw new ArgumentNullException( "color" );

			if ( _marker != null )
			{
				throw new Exception( "Image is attached to a temporary file storage." );
			}

			int index = x + y * Width;
			int offset = index * 3;

			if ( AlphaChannel != null )
			{
				AlphaChannel[index] = color.A;
			}
			// The colour is stored as given, not premultiplied, unlike the constructor conversion
			// when an alpha channel is kept.
			_data[offset++] = color.R;
			_data[offset++] = color.G;
			_data[offset++] = color.B;

			// The cached native image no longer matches the pixels, so it is dropped and rebuilt
			// on the next ToNative. The loaded bytes no longer match either.
			_nativeImage = null;
			_original = null;
		}
		#endregion Members

		/// <summary>
		/// Linear search for the first encoder whose MIME type equals mimeType exactly; returns
		/// null when none matches.
		/// </summary>
		public static ImageCodecInfo GetEncoderInfo( string mimeType )
		{
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders( );
			for ( int i = encoders.Length, j = 0; j < i; j++ )
			{
				ImageCodecInfo encoder = encoders[j];
				if ( encoder.MimeType == mimeType )
					return encoder;
			}
			return null;
		}

		#region Seal methods

		/// <summary>
		/// Seals the preferences along with the image; VerifyMembersSealed treats a missing
		/// preferences object as sealed.
		/// </summary>
		public override void Seal( )
		{
			base.Seal( );

			if ( Preferences != null )
				Preferences.Seal( );
		}

		internal override bool VerifyMembersSealed( )
		{
			if ( Preferences != null && !Preferences.IsSealed )
				return false;

			return true;
		}
		#endregion Seal methods
	}
}
