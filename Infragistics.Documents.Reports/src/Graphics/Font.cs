/*
 * Describes a report font by name, size and style bits, optionally backed by raw font bytes read
 * from a URL, a file path, a stream or an array, together with the embedding options held in
 * FontPreferences. The setters for name, size and style set a weakly held System.Drawing.Font to
 * null. ToNative rebuilds that font on demand, either from the bytes through a
 * PrivateFontCollection or from the installed font name. Seal also seals the preferences, and
 * setters on both go through VerifyNotSealed. FontHashKey and ShortFontHashKey give value keys for
 * fonts, with and without size.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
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
	#region FontPreferences class

	/// <summary>
	/// Rendering options attached to a Font; every setter calls VerifyNotSealed before storing, so
	/// sealing the Font also covers these values. A new instance has CID rendering on and embedding
	/// and subsetting off; the constructors that take font bytes switch all three on.
	/// </summary>
	public class FontPreferences : SealableBase
	{
		private bool _enableCIDFontRendering = true;
		private string _location;
		private bool _embed;
		private bool _subset;

		public bool EnableCIDFontRendering
		{
			set
			{
				SealableBase.VerifyNotSealed( this );
				_enableCIDFontRendering = value;
			}
			get
			{
				return _enableCIDFontRendering;
			}
		}

		public bool Embed
		{
			set
			{
				SealableBase.VerifyNotSealed( this );
				_embed = value;
			}
			get
			{
				return _embed;
			}
		}

		public string Location
		{
			set
			{
				SealableBase.VerifyNotSealed( this );
				_location = value;
			}
			get
			{
				return _location;
			}
		}

		public bool Subset
		{
			set
			{
				SealableBase.VerifyNotSealed( this );
				_subset = value;
			}
			get
			{
				return _subset;
			}
		}
	}
	#endregion FontPreferences class

	public class Font : SealableBase
	{
		private string _name;
		private float _size;
		private FontStyle _style;
		/// <summary>
		/// Raw font file bytes; null for fonts that are resolved by name when ToNative runs.
		/// </summary>
		private byte[] _data;
		private FontPreferences _preferences;
		/// <summary>
		/// Collection the font bytes were loaded into by ToNativeUnsafe; it is replaced on each
		/// rebuild.
		/// </summary>
		private PrivateFontCollection _pfc;
		/// <summary>
		/// Weak cache of the native font; setters set it to null, and the garbage collector may
		/// clear its target, and in both cases ToNativeUnsafe builds a new one.
		/// </summary>
		private WeakReference _nativeFont;

		public Font( string name, float size )
			: this( name, size, FontStyle.Regular )
		{
		}

		/// <summary>
		/// Base constructor that every name-based overload chains to; size must be strictly
		/// positive, so 0 or -1 throws, and the preferences start with their defaults.
		/// </summary>
		public Font( string name, float size, FontStyle style )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			if ( size <= 0 )
				throw new ArgumentOutOfRangeException( "size", "(0.0, ...]" );

			_name = name;
			_size = size;
			_style = style;
			_preferences = new FontPreferences( );
		}

		public Font( string name, float size, string source )
			: this( name, size, FontStyle.Regular, source )
		{
		}

		public Font( string name, float size, FontStyle style, string source )
			: this( name, size, style )
		{
			if ( source == null )
				throw new ArgumentNullException( "source" );
			
			if (source.StartsWith("http://") || source.StartsWith("https://"))
			{
				WebClient webClient = new WebClient();
				_data = webClient.DownloadData(source);
			}
			else
			{
				FileStream fileStream = new FileStream( source, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read );
				// The file length is cast to int and the bytes are taken with a single Read call
				// into one array.
				int length = ( int ) fileStream.Length;
				_data = new byte[length];
				fileStream.Read( _data, 0, length );
				fileStream.Close( );
			}

            _preferences.Location = source;

			_preferences.Embed = true;
			_preferences.Subset = true;
			_preferences.EnableCIDFontRendering = true;
		}

		public Font( string name, float size, Stream stream )
			: this( name, size, FontStyle.Regular, stream )
		{
		}

		/// <summary>
		/// The stream is rewound to position 0 before reading, so its current position does not
		/// matter, but it must support Length and seeking; Location stays unset.
		/// </summary>
		public Font( string name, float size, FontStyle style, Stream stream )
			: this( name, size, style )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			int length = ( int ) stream.Length;
			_data = new byte[length];
			stream.Position = 0;
			stream.Read( _data, 0, length );

			_preferences.Embed = true;
			_preferences.Subset = true;
			_preferences.EnableCIDFontRendering = true;
		}

		public Font( string name, float size, byte[] data )
			: this( name, size, FontStyle.Regular, data )
		{
		}

		/// <summary>
		/// Keeps a reference to the caller's array rather than a copy, so later changes to it show
		/// through in Data and ToStream.
		/// </summary>
		public Font( string name, float size, FontStyle style, byte[] data )
			: this( name, size, style )
		{
			if ( data == null )
				throw new ArgumentNullException( "data" );

			_data = data;
			_preferences.Embed = true;
			_preferences.Subset = true;
			_preferences.EnableCIDFontRendering = true;
		}

		/// <summary>
		/// Maps the bold, italic, strikeout and underline flags of the System.Drawing font one at a
		/// time onto the report style; no font bytes are kept, so ToNative later resolves this font
		/// by name.
		/// </summary>
		public Font( System.Drawing.Font font )
		{
			if ( font == null )
				throw new ArgumentNullException( "font" );

			_name = font.Name;
			_size = font.Size;
			_style = FontStyle.Regular;

			if ( ( font.Style & System.Drawing.FontStyle.Bold ) == System.Drawing.FontStyle.Bold )
			{
				_style |= FontStyle.Bold;
			}
			if ( ( font.Style & System.Drawing.FontStyle.Italic ) == System.Drawing.FontStyle.Italic )
			{
				_style |= FontStyle.Italic;
			}
			if ( ( font.Style & System.Drawing.FontStyle.Strikeout ) == System.Drawing.FontStyle.Strikeout )
			{
				_style |= FontStyle.Strikeout;
				_nativeFont = null;
			}
			if ( ( font.Style & System.Drawing.FontStyle.Underline ) == System.Drawing.FontStyle.Underline )
			{
				_style |= FontStyle.Underline;
				_nativeFont = null;
			}

			_preferences = new FontPreferences( );
		}

		#region Properties

		/// <summary>
		/// Each boolean style property tests or flips one bit of _style: true ORs the flag in,
		/// false clears it with AND NOT, other bits stay as they are, and the cached native font is
		/// dropped.
		/// </summary>
		public bool Bold
		{
			get
			{
				if ( ( _style & FontStyle.Bold ) == FontStyle.Bold )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value )
				{
					_style |= FontStyle.Bold;
				}
				else
				{
					_style &= ~FontStyle.Bold;
				}

				_nativeFont = null;
			}
		}

		/// <summary>
		/// The double strikeout and double underline bits only change _style, because ToNative maps
		/// just Bold and Italic onto the native font; the cache is reset all the same.
		/// </summary>
		public bool DoubleStrikeout
		{
			get
			{
				if ( ( _style & FontStyle.DoubleStrikeout ) == FontStyle.DoubleStrikeout )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value )
				{
					_style |= FontStyle.DoubleStrikeout;
				}
				else
				{
					_style &= ~FontStyle.DoubleStrikeout;
				}

				_nativeFont = null;
			}
		}

		public bool DoubleUnderline
		{
			get
			{
				if ( ( _style & FontStyle.DoubleUnderline ) == FontStyle.DoubleUnderline )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );
				if ( value )
				{
					_style |= FontStyle.DoubleUnderline;
				}
				else
				{
					_style &= ~FontStyle.DoubleUnderline;
				}

				_nativeFont = null;
			}
		}

		public bool Italic
		{
			get
			{
				if ( ( _style & FontStyle.Italic ) == FontStyle.Italic )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );
				if ( value )
				{
					_style |= FontStyle.Italic;
				}
				else
				{
					_style &= ~FontStyle.Italic;
				}

				_nativeFont = null;
			}
		}

		public string Name
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				// A null name is rejected before anything is stored, so a failed set leaves the
				// font unchanged.
				if ( value == null )
					throw new ArgumentNullException( );

				_name = value;
				_nativeFont = null;
			}
			get
			{
				return _name;
			}
		}

		public FontPreferences Preferences
		{
			// Only code in this assembly can replace the preferences object, and this setter does
			// not call VerifyNotSealed.
			internal set { _preferences = value; }
			get
			{
				return _preferences;
			}
		}

		public float Size
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				// Same range rule as the constructor: 0.5 is accepted, 0 throws.
				if ( value <= 0 )
					throw new ArgumentOutOfRangeException( null, "(0.0, ...]" );

				_size = value;
				_nativeFont = null;
			}
			get
			{
				return _size;
			}
		}

		public bool Strikeout
		{
			get
			{
				if ( ( _style & FontStyle.Strikeout ) == FontStyle.Strikeout )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value )
				{
					_style |= FontStyle.Strikeout;
				}
				else
				{
					_style &= ~FontStyle.Strikeout;
				}

				_nativeFont = null;
			}
		}

		public FontStyle Style
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				// Replaces all style bits at once, so every boolean style property changes
				// together.
				_style = value;
				_nativeFont = null;
			}
			get
			{
				return _style;
			}
		}

		public bool Underline
		{
			get
			{
				if ( ( _style & FontStyle.Underline ) == FontStyle.Underline )
				{
					return true;
				}
				return false;
			}
			set
			{
				SealableBase.VerifyNotSealed( this );

				if ( value )
				{
					_style |= FontStyle.Underline;
				}
				else
				{
					_style &= ~FontStyle.Underline;
				}

				_nativeFont = null;
			}
		}
		#endregion Properties

		#region Members

		/// <summary>
		/// Copies only name, size and style; font bytes and preferences are not carried over, so
		/// the clone has default preferences and resolves by name.
		/// </summary>
		public Font Clone( )
		{
			return new Font( Name, Size, Style );
		}

		/// <summary>
		/// Two fonts with equal name, size and style give equal keys, whatever their bytes or
		/// preferences.
		/// </summary>
		public FontHashKey GetHashKey( )
		{
			return new FontHashKey( _name, _size, _style );
		}

		/// <summary>
		/// Leaves out size, so 10pt and 12pt of the same name and style share one key.
		/// </summary>
		internal ShortFontHashKey GetShortHashKey( )
		{
			return new ShortFontHashKey( _name, _style );
		}

		/// <summary>
		/// Clamps a size of 0 or less to 1 instead of throwing. The copy shares the font bytes, and
		/// its preferences come from the byte-array constructor rather than from this font.
		/// </summary>
		internal Font Resize( float size )
		{
			if ( size <= 0 )
			{
				size = 1;
			}

			if ( _data != null )
			{
				return new Font( _name, size, _style, _data );
			}
			return new Font( _name, size, _style );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[SecuritySafeCritical]
		public System.Drawing.Font ToNative( )
		{
			// Asserts the unmanaged-code permission and takes the cached path. If a
			// SecurityException is thrown, an uncached font is built by name with only bold and
			// italic, so the font bytes are not used in that case.
			try
			{
				// call assert in order to verify whether we can execute some unsafe code
				// (we need it for the accurate font rendering)
				SecurityPermission unsafePermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				unsafePermission.Assert( );
				return ToNativeUnsafe( );
			}
			catch ( SecurityException )
			{
				// If we can't execute unsafe code - proceed with the normal (but not so accurate) rendering
				// In this case we can't call System.Drawing.Font unsafe members such as Handle or ToLogFont()
				System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
				if ( ( _style & FontStyle.Bold ) == FontStyle.Bold )
				{
					style |= System.Drawing.FontStyle.Bold;
				}
				if ( ( _style & FontStyle.Italic ) == FontStyle.Italic )
				{
					style |= System.Drawing.FontStyle.Italic;
				}
				return new System.Drawing.Font( _name, _size, style );
			}
		}
		#endregion Members

		[SecurityCritical]
		private System.Drawing.Font ToNativeUnsafe()
		{
			// Returns the cached font while the weak reference still has a live target.
			object cachedFont = Infragistics.Documents.Reports.Utils.Utilities.GetWeakReferenceTarget( _nativeFont );

			if ( cachedFont!=null )
			{
				return ( System.Drawing.Font ) cachedFont;
			}

			// Only Bold and Italic reach the native style; strikeout and underline are not part of
			// the native font.
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if ( ( _style & FontStyle.Bold ) == FontStyle.Bold )
			{
				style |= System.Drawing.FontStyle.Bold;
			}
			if ( ( _style & FontStyle.Italic ) == FontStyle.Italic )
			{
				style |= System.Drawing.FontStyle.Italic;
			}

			System.Drawing.Font nativeFont;

			if ( _data != null )
			{
				// AddMemoryFont takes a pointer and a length, so the bytes are copied into
				// unmanaged memory, which is freed right after AddMemoryFont returns.
				int count = _data.Length;
				IntPtr ptr = MarshalProxy.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * count);

				Marshal.Copy( _data, 0, ptr, count );

				_pfc = new PrivateFontCollection();
				_pfc.AddMemoryFont(ptr, count);

                MarshalProxy.FreeHGlobal( ptr );

                // Uses the first family in the collection, so the face comes from the bytes and
                // _name is not consulted here.
                nativeFont = new System.Drawing.Font( _pfc.Families[0], _size, style );
			}
			else
			{
                nativeFont = new System.Drawing.Font( _name, _size, style );
			}

			// Cached only weakly, so the font may be collected between calls and rebuilt later.
			_nativeFont = new WeakReference( nativeFont );

			return nativeFont;
		}

		internal byte[] Data
		{
			get
			{
				return _data;
			}
		}

		/// <summary>
		/// Gives font file bytes: the stored bytes when present, otherwise what TTF.Font.GetData
		/// returns for the native font built by name.
		/// </summary>
		internal MemoryStream ToStream( )
		{
			if ( _data != null )
			{
				return new MemoryStream( _data );
			}
			else
			{
				return TTF.Font.GetData( ToNative( ) );
			}
		}

		#region Seal methods

		/// <summary>
		/// Seals the preferences together with the font, so setters on both see the sealed state.
		/// </summary>
		public override void Seal( )
		{
			base.Seal( );

			if ( Preferences != null )
				Preferences.Seal( );
		}

		/// <summary>
		/// Reports false while preferences exist but are not yet sealed; a null preferences object
		/// counts as sealed.
		/// </summary>
		internal override bool VerifyMembersSealed( )
		{
			if ( Preferences != null && !Preferences.IsSealed )
				return false;

			return true;
		}
		#endregion Seal methods
	}
}
