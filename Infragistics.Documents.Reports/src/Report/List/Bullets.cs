using Infragistics.Documents.Reports.Report.Text;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.List
{
	/// <summary>
	/// Represents a report item or collection of items that will be used to describe the markers in the list.
	/// </summary>
	public class Bullets
	{
		#region Member Variables

		#region Static

		/// <summary>
		/// Registry of the shared preset instances, looked up by name through GetBullets.
		/// </summary>
		private static Dictionary<string, Bullets> _bullets = new Dictionary<string, Bullets>(25);

		private static Bullets _bulletsBlackCircle;

		private static Bullets _bulletsWhiteCircle;

		private static Bullets _bulletsBlackSquare;

		private static Bullets _bulletsWhiteSquare;

		private static Bullets _bulletsAsterisk;

		private static Bullets _bulletsDecimal;

		private static Bullets _bulletsSmallLetters;

		private static Bullets _bulletsBigLetters;

		private static Bullets _bulletsSmallRoman;

		private static Bullets _bulletsBigRoman;
		
		#endregion Static

		private BulletType _type;
		private Style _style;
		private string _template;
		private int _glyph;

		// the indent
		//
		private float _indent;
		private float _offsetX;
		private float _offsetY;
		#endregion Member Variables

		#region Construction

		#region Static

		//
		// Constructor
		//
		static Bullets()
		{
			// The presets are shared static instances, so changing a property on one, such as
			// Indent, affects every user of that preset.
			_bulletsBlackCircle = new Bullets(BulletType.BlackCircle);
			_bulletsWhiteCircle = new Bullets(BulletType.WhiteCircle);
			_bulletsBlackSquare = new Bullets(BulletType.BlackSquare);
			_bulletsWhiteSquare = new Bullets(BulletType.WhiteSquare);

			_bulletsAsterisk = new Bullets(BulletType.Asterisk);

			_bulletsDecimal = new Bullets(BulletType.Decimal);
			_bulletsSmallLetters = new Bullets(BulletType.SmallLetters);
			_bulletsBigLetters = new Bullets(BulletType.BigLetters);
			_bulletsSmallRoman = new Bullets(BulletType.SmallRoman);
			_bulletsBigRoman = new Bullets(BulletType.BigRoman);

			// The keys are the exact type names and are matched case-sensitively; Dictionary.Add
			// throws on a duplicate key.
			_bullets.Add("BlackCircle", _bulletsBlackCircle);
			_bullets.Add("WhiteCircle", _bulletsWhiteCircle);
			_bullets.Add("BlackSquare", _bulletsBlackSquare);
			_bullets.Add("WhiteSquare", _bulletsWhiteSquare);
			_bullets.Add("Asterisk", _bulletsAsterisk);
			_bullets.Add("Decimal", _bulletsDecimal);
			_bullets.Add("SmallLetters", _bulletsSmallLetters);
			_bullets.Add("BigLetters", _bulletsBigLetters);
			_bullets.Add("SmallRoman", _bulletsSmallRoman);
			_bullets.Add("BigRoman", _bulletsBigRoman);
		}

		#endregion Static

		//
		// Constructor
		//
		public Bullets()
			: this(BulletType.BlackCircle, 15.0f, Text.Text.DefaultStyle)
		{
		}

		//
		// Constructor
		//
		public Bullets(BulletType type)
			: this(type, 15.0f, Text.Text.DefaultStyle)
		{
		}

		public Bullets(BulletType type, Style style)
			: this(type, 15.0f, style)
		{

		}

		//
		// Constructor
		//
		public Bullets(int glyph)
			: this(BulletType.Custom, 15.0f, Text.Text.DefaultStyle)
		{
			// Glyph is set after the chained constructor has run, and only these glyph
			// constructors set the type to Custom.
			_glyph = glyph;
		}


		public Bullets(int glyph, Style style)
			: this(BulletType.Custom, 15.0f , style)
		{
			_glyph = glyph;
		}


		//
		// Constructor
		//
		public Bullets(BulletType type, float indent, Style style)
		{
			// Style must be non-null here and in its setter, so Style is never null.
			if (style == null)
			{
				throw new ArgumentNullException("style");
			}

			_type = type;

			// Only Decimal gets a trailing period; every other type, including non-numbering ones,
			// gets a closing parenthesis. For item 3 this gives "3." or "3)".
			if (_type == BulletType.Decimal)
			{
				_template = "{0}.";
			}
			else
			{
				_template = "{0})";
			}

			_indent = indent;
			_style = style;
		}

		#endregion Construction

		#region Methods

		#region Static Methods

		#region GetBullets

		/// <summary>
		/// Returns <see cref="Bullets"/> with specified name or null.
		/// </summary>
		/// <param name="name">The name of bullets.</param>
		/// <returns>The <see cref="Bullets"/> instance with specified name or null.</returns>
		public static Bullets GetBullets(string name)
		{
			// Unknown names and null both return null instead of throwing.
			if (name == null)
			{
				return null;
			}

			if (_bullets.ContainsKey(name))
			{
				return _bullets[name];
			}

			return null;
		}

		#endregion GetBullets
		#endregion Static Methods

		#endregion Methods

		#region Properties

		#region Public Static Properties

		#region Asterisk

		/// <summary>
		/// Gets the asterisk marker.
		/// </summary>
		public static Bullets Asterisk
		{
			get
			{
				return _bulletsAsterisk;
			}
		}

		#endregion Asterisk

		#region BigLetters

		/// <summary>
		/// Gets the big letters marker.
		/// </summary>
		public static Bullets BigLetters
		{
			get
			{
				return _bulletsBigLetters;
			}
		}

		#endregion BigLetters

		#region BigRoman

		/// <summary>
		/// Gets the big roman marker.
		/// </summary>
		public static Bullets BigRoman
		{
			get
			{
				return _bulletsBigRoman;
			}
		}

		#endregion BigRoman

		#region Decimal

		/// <summary>
		/// Gets the decimal marker.
		/// </summary>
		public static Bullets Decimal
		{
			get
			{
				return _bulletsDecimal;
			}
		}

		#endregion Decimal

		#region BlackCircle

		/// <summary>
		/// Gets the black circle marker.
		/// </summary>
		public static Bullets BlackCircle
		{
			get
			{
				return _bulletsBlackCircle;
			}
		}

		#endregion BlackCircle

		#region BlackSquare

		/// <summary>
		/// Gets the black square marker.
		/// </summary>
		public static Bullets BlackSquare
		{
			get
			{
				return _bulletsBlackSquare;
			}
		}

		#endregion BlackSquare

		#region SmallLetters

		/// <summary>
		/// Gets the small letters marker.
		/// </summary>
		public static Bullets SmallLetters
		{
			get
			{
				return _bulletsSmallLetters;
			}
		}

		#endregion SmallLetters

		#region SmallRoman

		/// <summary>
		/// Gets the small roman marker.
		/// </summary>
		public static Bullets SmallRoman
		{
			get
			{
				return _bulletsSmallRoman;
			}
		}

		#endregion SmallRoman

		#region WhiteCircle

		/// <summary>
		/// Gets the white circle marker.
		/// </summary>
		public static Bullets WhiteCircle
		{
			get
			{
				return _bulletsWhiteCircle;
			}
		}

		#endregion WhiteCircle

		#region WhiteSquare

		/// <summary>
		/// Gets the white square marker.
		/// </summary>
		public static Bullets WhiteSquare
		{
			get
			{
				return _bulletsWhiteSquare;
			}
		}

		#endregion WhiteSquare


		#endregion Public Static Properties


		#region Public Property

		#region Glyph

		/// <summary>
		/// Gets/sets integer value which corresponds to a custom marker. 
		/// Can be specified in decimals, octals, hexadecimals. 
		/// Valid after setting <see cref="Type"/> property to <c>BulletType.<see cref="BulletType.Custom"/></c> value. 
		/// To do this use the Bullets(Int32) constructor or enumerate the marker char as follows:
		/// <code>
		/// Paragraph paragraph = section.AddParagraph();
		/// Bullets bullets = new Bullets(3456, Text.DefaultStyle);
		/// //  Bullets bullets = new Bullets(0xd80, Text.Text.DefaultStyle); //hexadecimals
		/// paragraph.List = new List(bullets);
		/// paragraph.AddText().AddContent("Custom Marker");
		/// </code>
		/// Detailed specification of Custom Markers can be found at 
		/// <a target="_blank" href="http://www.adobe.com/products/acrobat/pdf/wingdings3.pdf">http://www.adobe.com/products/acrobat/pdf/wingdings3.pdf</a> and 
		/// <a target="_blank" href="http://www.adobe.com/products/acrobat/pdfs/ZapfDingbats.pdf">http://www.adobe.com/products/acrobat/pdfs/ZapfDingbats.pdf</a>
		/// <seealso cref="Style"/>
		/// <seealso cref="Text.Style"/>
		/// <seealso cref="Paragraph"/>
		/// <seealso cref="List"/>
		/// </summary>
		public int Glyph
		{
			get
			{
				return _glyph;
			}
			set
			{
				_glyph = value;
			}
		}
		#endregion Glyph

		#region Indent

		/// <summary>
		/// Sets float value which corresponds to amount of space that will be left between the marker and the contents of the list item. 
		/// Actual only when <c><see cref="Paragraph"/>.<see cref="Paragraph.List "/>Paragraph.List.Indent</c> property of <see cref="Paragraph"/> = true.
		/// To do this you can use constructors which contain float argument.
		/// <code>
		/// Paragraph paragraph = section.AddParagraph();
		/// Bullets bullets = new Bullets(BulletType.WhiteCircle, 25, Text.DefaultStyle);
		/// paragraph.List = new List(bullets);
		/// paragraph.List.Indent = true;
		/// paragraph.AddText().AddContent("Some Content");
		/// </code>
		/// <seealso cref="Paragraph"/>
		/// <seealso cref="List"/>
		/// </summary>
		public float Indent
		{
			get
			{
				return _indent;
			}
			set
			{
				_indent = value;
			}
		}
		#endregion Indent

		#region OffsetX

		/// <summary>
		/// Sets float value which corresponds to horizontal alignment of maker. 
		/// </summary>
		public float OffsetX
		{
			get
			{
				return _offsetX;
			}
			set
			{
				_offsetX = value;
			}
		}
		#endregion OffsetX

		#region OffsetY

		/// <summary>
		/// Sets float value which corresponds to vertical alignment of maker. 
		/// </summary>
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
		#endregion OffsetY

		#region Style

		/// <summary>
		/// Sets <see cref="Infragistics.Documents.Reports.Report.Text.Style"/> instance which determines the appearance of a marker. 
		/// If a style is not described for a marker, the style of the list item will be taken.
		/// To set the property you should use <see cref="Text.Style"/> class.
		/// </summary>
		public Style Style
		{
			get
			{
				return _style;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_style = value;
			}
		}
		#endregion Style
		#region Template

		/// <summary>
		/// Gets the marker template.
		/// </summary>
		public string Template
		{
			get
			{
				return _template;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_template = value;
			}
		}
		#endregion Template
		#region Type

		/// <summary>
		/// Sets <see cref="BulletType"/> enumeration value, which determines the marker type. 
		/// There are 11 types of markers available.
		/// To set the property you should use <see cref="BulletType"/> enumeration.
		/// <seealso cref="Style"/> 
		/// <seealso cref="Text.Style"/>
		/// <seealso cref="BulletType"/>
		/// </summary>
		public BulletType Type
		{
			get
			{
				return _type;
			}
			set
			{
				// Changing Type does not update the template chosen in the constructor, which
				// keeps its period or parenthesis.
				_type = value;
			}
		}
		#endregion Type

		#endregion Public Property

		#endregion Properties
	}
}
