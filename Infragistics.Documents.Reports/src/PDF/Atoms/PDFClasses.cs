/*
 * Serializes PDF syntax values, the atoms, plus several whole objects into a Writer. Each atom
 * implements IAtom.Write. Composite atoms (Array, Dictionary and its Entry, Marker) call Write on
 * their children, so a nested value tree is written depth first in insertion order. Literal, Date
 * and String temporarily switch the writer's Format (and String also switches Unicode) and set
 * them back to the default afterwards. When the writer has an Encryptor, Date and String encrypt
 * their bytes with its key and the document cipher, and emit them as hex. AxialShading and Catalog
 * each wrap one dictionary in an "id 0 obj" … "endobj" frame, and link other objects through
 * Reference, which writes only their id.
 */
#region Using directives

using System;
using System.IO;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Utils;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF.Atoms
{
	// Atoms

	#region Array Class

	internal class Array : List<Atoms.IAtom>, Atoms.IAtom
	{
		#region Member Variables

		private int _wrapBound;

		#endregion // Member Variables

		#region Properties Public

		/// <summary>
		/// Controls line breaks when writing: zero or negative keeps everything on one line, and a
		/// positive n breaks the line after every n-th item.
		/// </summary>
		public int WrapBound
		{
			get { return _wrapBound; } 
			set { _wrapBound = value; }
		} // WrapBound

		#endregion // Properties Public

		#region Methods Public

		/// <summary>
		/// With WrapBound 1, "[" is followed by a newline, each item sits on its own line, and "]"
		/// follows the last item directly. Otherwise the output uses "[ " and " ]". Example:
		/// WrapBound 2 with items a to e gives "[ a b\nc d\ne ]". No separator is written after the
		/// last item. An empty array is written as "[ " plus " ]", or "[\n]" with WrapBound 1.
		/// </summary>
		public void Write(Writer writer)
		{
			int count = Count;
			if (_wrapBound == 1)
			{
				writer.Write("[");
				writer.Write((byte)'\n');
			}
			else
			{
				writer.Write("[ ");
			} // if

			for (int i = 0; i < count; ++i)
			{
				Atoms.IAtom atom = base[i];
				atom.Write(writer);
				if (_wrapBound > 0)
				{
					if (i < count - 1)
					{
						// A newline replaces the space after every WrapBound-th item. Example:
						// with WrapBound 3, the newline follows items 3, 6 and so on.
						if ((i + 1) % _wrapBound == 0)
						{
							writer.Write((byte)'\n');
						}
						else
						{
							writer.Write(" ");
						}
					} // if
				}
				else
				{
					if (i < count - 1)
					{
						writer.Write(" ");
					}
				} // if
			} // for

			if (_wrapBound == 1)
			{
				writer.Write("]");
			}
			else
			{
				writer.Write(" ]");
			}
		} // Write

		#endregion // Methods Public
	} // Array

	#endregion // Array Class

	#region Boolean Class

	internal class Boolean : Atoms.IAtom
	{
		#region Member Variables

		private bool _value;

		#endregion // Member Variables
	
		#region Constructor

		public Boolean(bool value)
		{
			_value = value;
		} // PdfAtomBoolean

		#endregion // Constructor

		#region Method Public

		public void Write(Writer writer)
		{
			writer.Write(_value);
		} // Write
		
		#endregion // Method Public
	} // Boolean

	#endregion // Boolean Class

	#region Padding Class

	/// <summary>
	/// Writes the low byte of the character the given number of times. A count of zero or less
	/// writes nothing.
	/// </summary>
	internal class Padding : Atoms.IAtom
	{
		#region Member Variables

		private char _ch;
		private int _count;

		#endregion // Member Variables

		#region Constructor

		public Padding(char ch, int count)
		{
			_ch = ch;
			_count = count;
		} // Padding

		#endregion // Constructor

		#region Method

		public void Write(Writer writer)
		{
			for (int i = 0; i < _count; ++i)
			{
				writer.Write((byte)_ch);
			} // for
		} // Write

		#endregion // Method
	} // Padding

	#endregion // Padding Class

	#region Marker Class

	/// <summary>
	/// Wraps another atom and records the writer's Counter just before and just after writing it.
	/// Start and End stay 0 until Write runs, and reflect only the most recent write.
	/// </summary>
	internal class Marker : Atoms.IAtom
	{
		#region Member Variables

		private PDF.Atoms.IAtom _value;
		private int _start;
		private int _end;

		#endregion // Member Variables

		#region Constructor

		public Marker(PDF.Atoms.IAtom value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			_value = value;
		} // Marker

		#endregion // Constructor

		#region Public Properties

		public int Start
		{
			get { return _start; }
		} // Start

		public int End
		{
			get { return _end; }
		} // End

		#endregion // Public Properties

		#region Public Methods

		public void Write(Writer writer)
		{
			_start = writer.Counter;
			_value.Write(writer);
			_end = writer.Counter;
		} // Write

		#endregion // Public Methods
	} // Marker

	#endregion // Marker Class

	#region Date Class

	internal class Date : Atoms.IAtom
	{
		#region Member Variables

		private DateTime _value;

		#endregion // Member Variables
	
		#region Constructor

		public Date(DateTime value)
		{
			_value = value;
		} // Date

		#endregion // Constructor

		#region Method

		/// <summary>
		/// Writes D:YYYYMMDDHHmmSS followed by a zone offset. The fields come from the stored
		/// value, but the offset is the machine's current local offset at the time of writing,
		/// whatever the value's Kind. The year is padded to four digits, so 987 becomes "0987".
		/// With encryption, the same text is built in a temporary memory stream, encrypted, and
		/// written as hex inside &lt;&gt;. Without encryption, it is written as plain text inside
		/// ().
		/// </summary>
		public void Write(Writer writer)
		{
			Encryptor encryptor = writer.Encryptor;
			if (encryptor != null)
			{
				writer.Write("<");
				writer.Format = StreamFormat.Hex;

				MemoryStream value = new MemoryStream();
				Writer tmpwr = new Writer(value);
				tmpwr.Write("D:");

				string t;
				t = _value.Year.ToString("0000");
				tmpwr.Write(t);
				t = _value.Month.ToString("00");
				tmpwr.Write(t);
				t = _value.Day.ToString("00");
				tmpwr.Write(t);
				t = _value.Hour.ToString("00");
				tmpwr.Write(t);
				t = _value.Minute.ToString("00");
				tmpwr.Write(t);
				t = _value.Second.ToString("00");
				tmpwr.Write(t);
				
				// A zero offset writes "Z". Otherwise the result is a sign and then HH'mm'.
				// Example: +5:30 gives "+05'30'". For -3:30, Hours=-3 and Minutes=-30, so the
				// result is "-03'30'". For +0:30, Hours is 0, so the sign comes from Minutes.
				TimeSpan timeSpan = DateTime.Now.Subtract(DateTime.UtcNow);
				if (timeSpan.Hours == 0 && timeSpan.Minutes == 0)
				{
					tmpwr.Write("Z");
				}
				else
				{
					if (timeSpan.Hours > 0 || (timeSpan.Hours == 0 && timeSpan.Minutes > 0))
					{
						tmpwr.Write("+");
					}
					else
					{
						tmpwr.Write("-");
					} // if
					tmpwr.Write(Math.Abs(timeSpan.Hours).ToString("00"));
					tmpwr.Write("'");
					tmpwr.Write(Math.Abs(timeSpan.Minutes).ToString("00"));
					tmpwr.Write("'");
				} // if

				// The stream is rewound before and after encryption, so the cipher reads from the
				// start and the writer copies the whole result.
				value.Position = 0;
				value = Cipher.Encrypt(
					value, 
					encryptor.Key, 
					encryptor.Document.Cipher);

				value.Position = 0;
				writer.Write(value);

				writer.Format = StreamFormat.Default;
				writer.Write(">");
			}
			else
			{
				writer.Write("(D:");

				string t;
				t = _value.Year.ToString("0000");
				writer.Write(t);
				t = _value.Month.ToString("00");
				writer.Write(t);
				t = _value.Day.ToString("00");
				writer.Write(t);
				t = _value.Hour.ToString("00");
				writer.Write(t);
				t = _value.Minute.ToString("00");
				writer.Write(t);
				t = _value.Second.ToString("00");
				writer.Write(t);
				
				TimeSpan timeSpan = DateTime.Now.Subtract(DateTime.UtcNow);
				if (timeSpan.Hours == 0 && timeSpan.Minutes == 0)
				{
					writer.Write("Z");
				}
				else
				{
					if (timeSpan.Hours > 0 || (timeSpan.Hours == 0 && timeSpan.Minutes > 0))
					{
						writer.Write("+");
					}
					else
					{
						writer.Write("-");
					} // if
					writer.Write(Math.Abs(timeSpan.Hours).ToString("00"));
					writer.Write("'");
					writer.Write(Math.Abs(timeSpan.Minutes).ToString("00"));
					writer.Write("'");
				} // if

				writer.Write(")");
			} // if
		} // Write
		
		#endregion // Method
	} // Date

	#endregion // Date Class

	#region Destination Class

	/// <summary>
	/// An explicit page destination written as "[ pageRef /XYZ left top 0 ]". A zoom of 0 leaves
	/// the viewer's zoom unchanged. The page must already have its id, because the reference writes
	/// it directly.
	/// </summary>
	internal class Destination : PDF.Atoms.IAtom
	{
		#region Member Variables

		private PdfPage _page;
		private float _left;
		private float _top;

		#endregion // Member Variables

		#region Contructor

		public Destination(PdfPage page, float left, float top)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			_page = page;
			_left = left;
			_top = top;
		} // Destination

		#endregion // Contructor

		#region Methods

		public void Write(Writer writer)
		{
			writer.Write("[ ");
			PDF.Atoms.Reference pref = new PDF.Atoms.Reference(_page);
			pref.Write(writer);

			writer.Write(" /XYZ ");
			writer.Write(_left);
			writer.Write(" ");
			writer.Write(_top);
			writer.Write(" ");
			writer.Write(0);
			writer.Write(" ]");
		} // Write

		#endregion // Methods
	} // Destination

	#endregion // Destination Class

	#region Dictionary Class

	internal class Dictionary : List<Dictionary.Entry>, Atoms.IAtom
	{
		#region Member Variables

		private int _wrapBound;

		#endregion // Member Variables

		#region Properties Public

		/// <summary>
		/// Has the same meaning as Array.WrapBound, but the layout differs; see Write.
		/// </summary>
		public int WrapBound
		{
			get { return _wrapBound; } 
			set { _wrapBound = value; }
		} // WrapBound

		#endregion // Properties Public

		#region Methods Public

		public void Add(Atoms.Name key, Atoms.IAtom value)
		{
			base.Add(new Entry(key, value));
		} // Add

		/// <summary>
		/// Unlike Array, the line break after every WrapBound-th entry also applies to the last
		/// entry. Example: WrapBound 1 with three entries gives "&lt;&lt;\nk1 v1\nk2 v2\nk3
		/// v3\n&gt;&gt;". WrapBound 2 with three entries gives "&lt;&lt; k1 v1 k2 v2\nk3 v3
		/// &gt;&gt;". Entries keep insertion order, and duplicate keys are not detected, so a
		/// repeated key is written twice.
		/// </summary>
		public void Write(Writer writer)
		{
			if (_wrapBound == 1)
			{
				writer.Write("<<");
				writer.Write((byte)'\n');
			}
			else
			{
				writer.Write("<< ");
			} // if

			int count = Count;
			for (int i = 0; i < count; ++i)
			{
				Entry entry = base[i];

				entry.Write(writer);

				if (_wrapBound > 0)
				{
					if ((i + 1) % _wrapBound == 0)
					{
						writer.Write((byte)'\n');
					}
					else
					{
						if (i < count - 1)
						{
							writer.Write(" ");
						} // if
					} // if
				}
				else
				{
					if (i < count - 1)
					{
						writer.Write(" ");
					}
				} // if
			} // for

			if (_wrapBound == 1)
			{
				writer.Write(">>");
			}
			else
			{
				writer.Write(" >>");
			}
		} // Write

		#endregion // Methods Public

		#region Class Entry

		/// <summary>
		/// One key/value pair, written as the key, a single space, and then the value. Neither part
		/// may be null.
		/// </summary>
		internal class Entry : Atoms.IAtom
		{
			#region Member Variables

			private Atoms.Name _key;
			private Atoms.IAtom _value;

			#endregion // Member Variables

			#region Constructor

			public Entry(Atoms.Name key, Atoms.IAtom value)
			{
				if (key == null)
					throw new ArgumentNullException("key");

				if (value == null)
					throw new ArgumentNullException("value");

				_key = key;
				_value = value;
			} // Entry		

			#endregion // Constructor

			#region Method

			public void Write(Writer writer)
			{
				_key.Write(writer);
				writer.Write(" ");
				_value.Write(writer);
			} // Write

			#endregion // Method
		} // Entry

		#endregion // Class Entry
	} // Dictionary

	#endregion // Dictionary Class

	#region Number Class

	/// <summary>
	/// A common base for numeric atoms. Flags, Integer, Long and Real each store one value and
	/// leave its text form to the matching Writer.Write overload.
	/// </summary>
	internal abstract class Number : Atoms.IAtom
	{
		public abstract void Write(Writer writer);
	} // Number

	#endregion // Number Class

	#region Flags Class

	internal class Flags : Number
	{
		#region Methods

		private ulong _value;
		#endregion // Methods

		#region Constructor

		public Flags(ulong value)
		{
			_value = value;
		} // Flags

		#endregion // Constructor

		#region Method

		public override void Write(Writer writer)
		{
			writer.Write(_value);
		} // Write

		#endregion // Method
	} // Flags

	#endregion // Flags Class
	
	#region Integer Class

	internal class Integer : Number
	{
		#region Member Variables

		private int _value;
		#endregion // Methods

		#region Constructor

		public Integer(int value)
		{
			_value = value;
		} // PdfAtomNumber

		#endregion // Constructor

		#region Method

		public override void Write(Writer writer)
		{
			writer.Write(_value);
		} // Write

		#endregion // Method
	} // Integer

	#endregion // Integer Class

	#region Literal Class

	internal class Literal : Atoms.IAtom
	{
		#region Member Variables

		private byte[] _value;

		#endregion // Member Variables

		#region Constructor

		public Literal(byte[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			_value = value;
		} // Literal

		#endregion // Constructor

		#region Method

		/// <summary>
		/// Writes the raw bytes as a hex string inside &lt;&gt;. Format is set back to Default
		/// afterwards, not to whatever it was before.
		/// </summary>
		public void Write(Writer writer)
		{
			writer.Write("<");
			writer.Format = StreamFormat.Hex;
			writer.Write(_value);
			writer.Format = StreamFormat.Default;
			writer.Write(">");
		} // Write

		#endregion // Method
	} // Literal

	#endregion // Literal Class

	#region Long Class

	internal class Long : Number
	{
		#region Member Variables

		private long _value;
		#endregion // Methods

		#region Constructor

		public Long(long value)
		{
			_value = value;
		} // Long

		#endregion // Constructor

		#region Method

		public override void Write(Writer writer)
		{
			writer.Write(_value);
		} // Write

		#endregion // Method
	} // Long

	#endregion // Long Class

	#region Name Class

	internal class Name : Atoms.IAtom
	{
		#region Member Variables

		private string _value;
		private bool _encode;

		#endregion // Member Variables

		#region Constructor

		public Name(string value) : this(value, true)
		{
		} // Name

		public Name(string value, bool encode)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			_value = value;
			_encode = encode;
		} // Name

		#endregion // Constructor

		#region Method

		/// <summary>
		/// When encoding, letters, digits and '_' are kept, and every other character becomes '#'
		/// plus two hex digits of its low byte. Example: "My Font" becomes "/My#20Font". An empty
		/// value writes "/NoName". Without encoding, the value is written after "/" unchanged.
		/// </summary>
		public void Write(Writer writer)
		{
			if (_encode)
			{
				CharBuffer buffer = new CharBuffer(25);
				foreach (char ch in _value)
				{
					if (Char.IsLetterOrDigit(ch) || ch == '_')
					{
						buffer.Add(ch);
					}
					else
					{
						byte b = (byte)ch;
						buffer.Add('#');
						buffer.Add(Defs.HexDigits[b >> 4]);
						buffer.Add(Defs.HexDigits[b & 0x0F]);
					} // if
				} // foreach

				writer.Write("/");
				if (buffer.Count > 0)
				{
					writer.Write(buffer.ToString());
				}
				else
				{
					writer.Write("NoName");
				} // if
			}
			else
			{
				writer.Write("/");
				writer.Write(_value);
			} // if
		} // Write

		#endregion // Method
	} // Name

	#endregion // Name Class

	#region Real Class

	internal class Real : Number
	{
		#region Member Variables

		private float _value;
		#endregion // Methods

		#region Constructor

		public Real(float value)
		{
			_value = value;
		} // PdfAtomNumber

		#endregion // Constructor

		#region Method

		public override void Write(Writer writer)
		{
			writer.Write(_value);
		} // Write

		#endregion // Method
	} // Real

	#endregion // Real Class

	#region Rectangle Class

	internal class Rectangle : Atoms.IAtom
	{
		#region Member Variables

		private Graphics.Rectangle _bounds;

		#endregion // Member Variables

		#region Constructor

		public Rectangle(float x, float y, float width, float height)
		{
			_bounds = new Graphics.Rectangle(x, y, width, height);
		} // Rectangle

		public Rectangle(Graphics.Rectangle bounds)
		{
			if (bounds == null)
				throw new ArgumentNullException("bounds");

			_bounds = bounds;
		} // Rectangle

		#endregion // Constructor

		#region Method

		/// <summary>
		/// Writes the two corners as [x y x+width y+height]. Example: X=10, Y=20, W=5, H=3 gives [
		/// 10 20 15 23 ].
		/// </summary>
		public void Write(Writer writer)
		{
			writer.Write("[ ");
			writer.Write(_bounds.X);
			writer.Write(" ");
			writer.Write(_bounds.Y);
			writer.Write(" ");
			writer.Write(_bounds.X + _bounds.Width);
			writer.Write(" ");
			writer.Write(_bounds.Y + _bounds.Height);
			writer.Write(" ]");
		} // Write

		#endregion // Method
	} // Rectangle

	#endregion // Rectangle Class

	#region Reference Class

	internal class Reference : Atoms.IAtom
	{
		#region Member Variables

		private IObject _value;

		#endregion // Member Variables
	
		#region Constructor

		public Reference(IObject value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			_value = value;
		} // PdfAtomReference

		#endregion // Constructor

		#region Method

		/// <summary>
		/// Always uses generation 0. The id is read when writing, not when the reference is built,
		/// so the target only needs its id by the time the output is produced.
		/// </summary>
		public void Write(Writer writer)
		{
			writer.Write(_value.Id);
			writer.Write(" 0 R");
		} // Write

		#endregion // Method
	} // Reference

	#endregion // Reference Class

	#region String Class

	internal class String : Atoms.IAtom
	{
		#region Member Variables

		private string _value;
		#endregion // Member Variables

		#region Constructor

		public String(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			_value = value;
		} // String

		#endregion // Constructor

		#region Method

		/// <summary>
		/// When every char is at or below 0xFF, each char becomes one byte; for example, "Aé" gives
		/// 41 E9. At the first char above 0xFF, the bytes are discarded and rebuilt as a FE FF mark
		/// followed by two big-endian bytes per char; for example, "A€" gives FE FF 00 41 20 AC.
		/// The bytes are then either encrypted and written as hex inside &lt;&gt;, or escaped
		/// inside (). In both cases the writer's Unicode flag is set for the duration of the write.
		/// </summary>
		public void Write(Writer writer)
		{
			Encryptor encryptor = writer.Encryptor;

			bool unicode = false;
			MemoryStream value = new MemoryStream();
			foreach (char ch in _value)
			{
				if (ch > 0xFF)
				{
					unicode = true;
					break;
				} // if
				value.WriteByte((byte)ch);
			} // foreach

			if (unicode)
			{
				value = new MemoryStream();
				value.WriteByte(0xFE);
				value.WriteByte(0xFF);
				foreach (char ch in _value)
				{
					byte hi = (byte)(ch >> 8);
					byte lo = (byte)ch;
					value.WriteByte(hi);
					value.WriteByte(lo);
				} // foreach
			} // if
			
			if (encryptor != null)
			{
				// The stream is rewound first, because building the bytes left its position at the
				// end.
				value.Position = 0;
				value = Cipher.Encrypt(
					value, 
					encryptor.Key, 
					encryptor.Document.Cipher);

				writer.Write("<");
				writer.Format = StreamFormat.Hex;
				writer.Unicode = unicode;

				value.Position = 0;
				writer.Write(value);

				writer.Unicode = false;
				writer.Format = StreamFormat.Default;
				writer.Write(">");
			}
			else
			{
				writer.Write("(");
				writer.Format = StreamFormat.Escape;
				writer.Unicode = unicode;

				value.Position = 0;
				writer.Write(value);

				writer.Unicode = false;
				writer.Format = StreamFormat.Default;
				writer.Write(")");
			} // if
		} // Write

		#endregion // Method
	} // String

	#endregion // String Class
} // namespace Infragistics.Documents.Reports.PDF.Atoms

namespace Infragistics.Documents.Reports.PDF
{
	// Objects

	#region Shading Class

	internal abstract class Shading : Object
	{
	} // Shading

	#endregion // Shading Class

	#region AxialShading Class

	/// <summary>
	/// An axial gradient. The rectangle's two corners become the start and end points of the axis
	/// through Atoms.Rectangle, and the colors come from a GradientFunction built from the blend.
	/// Extend [true true] continues the end colors beyond both ends of the axis.
	/// </summary>
	internal class AxialShading : Shading
	{
		#region Member Variables

		private Graphics.Rectangle _rectangle;
		private GradientFunction _function;

		#endregion // Member Variables
	
		#region Constructor

		public AxialShading(Graphics.Rectangle rectangle, Graphics.ColorBlend blend)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");

			_rectangle = rectangle;
			_function = new GradientFunction(blend);
		} // AxialShading

		#endregion // Constructor

		#region Methods Public

		/// <summary>
		/// Adds the gradient function to the same document, so it is written as its own object and
		/// gets the id that the /Function reference writes.
		/// </summary>
		public override void AddNotify()
		{
			_document.Add(_function);
		} // Add

		#endregion // Methods Public

		#region Methods Protected

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			
			Atoms.Dictionary pdict = new Atoms.Dictionary();
			pdict.WrapBound = 1;
			pdict.Add(new Atoms.Name("ShadingType"), new Atoms.Integer(2));
			pdict.Add(new Atoms.Name("ColorSpace"), new Atoms.Name("DeviceRGB"));

			pdict.Add(new Atoms.Name("AntiAlias"), new Atoms.Boolean(false));

			pdict.Add(new Atoms.Name("Coords"), new Atoms.Rectangle(_rectangle));
			pdict.Add(new Atoms.Name("Function"), new Atoms.Reference(_function));

			Atoms.Array array = new Atoms.Array();
			array.Add(new Atoms.Boolean(true));
			array.Add(new Atoms.Boolean(true));

			pdict.Add(new Atoms.Name("Extend"), array);

			pdict.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		} // Write

		#endregion // Methods Protected
	} // AxialShading

	#endregion // AxialShading Class

	#region Class Catalog

	/// <summary>
	/// The document root. It links the page tree, the outline, and the viewer preferences (all
	/// required) by reference. EmbeddedFiles and AcroForm are optional and must be set through
	/// their properties before Write runs to be included.
	/// </summary>
	internal class Catalog : Object
	{
		#region Member Variables

		private PdfPageCollection _pages;
		private Bookmark _bookmarks;
		private ViewerPreferences _vp;
		private EmbeddedFiles _ef;
		private AcroForm _af;

		#endregion // Member Variables

		#region Constructor

		public Catalog(
			PdfPageCollection pages,
			Bookmark bookmarks,
			ViewerPreferences vp)
		{
			if (pages == null)
				throw new ArgumentNullException("pages");
			if (bookmarks == null)
				throw new ArgumentNullException("bookmarks");
			if (vp == null)
				throw new ArgumentNullException("vp");

			_pages = pages;
			_bookmarks = bookmarks;
			_vp = vp;
		} // Catalog

		#endregion // Constructor

		#region Public Properties

		public AcroForm AcroForm
		{
			get
			{
				return _af;
			} // get

			set
			{
				_af = value;
			} // set
		} // AcroForm

		public EmbeddedFiles EmbeddedFiles
		{
			get
			{
				return _ef;
			} // get

			set
			{
				_ef = value;
			} // set
		} // EmbeddedFiles

		#endregion // Public Properties

		#region Methods Protected

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			
			Atoms.Dictionary dict = new Atoms.Dictionary();
			dict.WrapBound = 1;
			dict.Add(new Atoms.Name("Type"), new Atoms.Name("Catalog"));

			// Maps the document's DisplayMode to /PageMode. Any value not listed here leaves
			// /PageMode out.
			switch (_document.DisplayMode)
			{
				case DisplayMode.Default :
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseNone"));
					break;
				case DisplayMode.Bookmarks :
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseOutlines"));
					break;
				case DisplayMode.Thumbnails :
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseThumbs"));
					break;
				case DisplayMode.Attachments :
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("UseAttachments"));
					break;
				case DisplayMode.FullScreen :
					dict.Add(new Atoms.Name("PageMode"), new Atoms.Name("FullScreen"));
					break;
			} // switch
			dict.Add(new Atoms.Name("Pages"), new Atoms.Reference(_pages));
			dict.Add(new Atoms.Name("Outlines"), new Atoms.Reference(_bookmarks));

			// The embedded files are wrapped in an inline Names dictionary rather than a separate
			// object. That dictionary keeps WrapBound 0, so it is written on one line.
			if (_ef != null)
			{
				Atoms.Dictionary ddict = new Atoms.Dictionary();
				ddict.Add(new Atoms.Name("EmbeddedFiles"), new Atoms.Reference(_ef));

				dict.Add(new Atoms.Name("Names"), ddict);
			} // if

			dict.Add(new Atoms.Name("ViewerPreferences"), new Atoms.Reference(_vp));

			if (_af != null)
			{
				dict.Add(new Atoms.Name("AcroForm"), new Atoms.Reference(_af));
			}

			dict.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		} // Write

		#endregion // Methods Protected
	} // Catalog

	#endregion // Catalog Class
} // namespace Infragistics.Documents.Reports.PDF
