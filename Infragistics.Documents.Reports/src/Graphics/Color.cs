using System;


namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// The color of any item.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// See other members of the Colors class.
    /// </p>
    /// </remarks>
    public class Color
    {
        #region Private Members

        #region _r

        private byte _r;

        #endregion //_r

        #region _g

        private byte _g;

        #endregion //_g

        #region _b

        private byte _b;

        #endregion //_b

        #region _a

        private byte _a;

        #endregion //_a

        #endregion //Private Members

        #region Constructor

		#region Color(byte r, byte g, byte b)
		/// <summary>
		/// Alpha defaults to 255, which gives a fully opaque colour.
		/// </summary>
		public Color(byte r, byte g, byte b) :
			this(255, r, g, b)
		{
		}
		#endregion //Color

		#region Color(byte a, byte r, byte g, byte b)
		public Color(byte a, byte r, byte g, byte b)
		{
			_a = a;
			_r = r;
			_g = g;
			_b = b;
		}
		#endregion //Color

		#region Color(uint value)
		/// <summary>
		/// The layout is 0xAARRGGBB, so 0x80FF0000 gives A=128, R=255, G=0, B=0. This is the
		/// inverse of ToARGB.
		/// </summary>
		[CLSCompliant(false)]
		public Color(uint value)
		{
			_a = (byte)(value >> 24);
			_r = (byte)(value >> 16);
			_g = (byte)(value >> 8);
			_b = (byte)value;
		}
		#endregion //Color

        #region Color(System.Drawing.Color color)

        public Color(System.Drawing.Color color)
        {
            _a = color.A;
            _r = color.R;
            _g = color.G;
            _b = color.B;
        }

        #endregion //Color(System.Drawing.Color color)

        #endregion //Constructor

        #region A

        /// <summary>
        /// Gets the value of A (alpha) component.
        /// </summary>
        public byte A
        {
            get { return _a; }
        }
        #endregion //A

        #region B

        /// <summary>
        /// Gets the value of B (blue) component.
        /// </summary>
        public byte B
        {
            get { return _b; }
        }
        #endregion //B

        #region G

        /// <summary>
        /// Gets the value of G (green) component.
        /// </summary>
        public byte G
        {
            get { return _g; }
        }
        #endregion //G

        #region R

        /// <summary>
        /// Gets the value of R (red) component.
        /// </summary>
        public byte R
        {
            get { return _r; }
        }
        #endregion //R

        #region Name

        /// <summary>
        /// Gets Color name.
        /// </summary>
        public string Name
        {
            get { return Colors.GetName(this); }
        }
        #endregion //Name
        
        #region Equals
        /// <summary>
        /// Test for equality with another Color object.
        /// </summary>
        /// <param name="color">The Color to compare.</param>
        /// <returns>True if Color components are equal to the components of this Color, otherwise returns False.</returns>
		public bool Equals(Color color)
		{
            if (null == color)
                return false;

            if (color == this)
                return true;

            if (_a == color.A
                && _r == color.R
                && _g == color.G
                && _b == color.B)
                return true;
            else
                return false;
		}
        #endregion Equals
        #region ToARGB
        /// <summary>
        /// Returns unsigned 4-byte number that represents Color.
        /// </summary>
        /// <returns>Unsigned 4-byte number where highest byte represents alpha value, and 3 subsequent lower bytes represent red, green, and blue values.</returns>
		[CLSCompliant(false)]
        public uint ToARGB()
        {
            uint val = _a;
            val = val << (8);
            val |= _r;
            val = val << (8);
            val |= _g;
            val = val << (8);
            val |= _b;
            return val;
        }

        #endregion ToARGB

        #region ToHex

        /// <summary>
        /// Returns Color value in hexadecimal string format.
        /// </summary>
        /// <returns>Color hexadecimal representation.</returns>
        /// <remarks>
        /// <p class="body">
        /// AArrggbb if alpha is not equal to 255.
        /// </p>
        /// <p class="body">
        /// rrggbb if alpha is equal to 255.
        /// </p>
        /// </remarks>
        public string ToHex()
        {
            Utils.CharBuffer sb = new Utils.CharBuffer();

            sb.Add('#');

            // Alpha is written only when the colour is not fully opaque, so opaque colours come
            // out as #rrggbb and others as #aarrggbb. Parse accepts both lengths.
            if (_a != 0xFF)
            {
                sb.Add(Utils.Converter.ToHex(_a));
            }

            sb.Add(Utils.Converter.ToHex(_r));
            sb.Add(Utils.Converter.ToHex(_g));
            sb.Add(Utils.Converter.ToHex(_b));

            return sb.ToString();
        }
        #endregion ToHex
        
        #region ToNative

        internal System.Drawing.Color ToNative()
        {
            return System.Drawing.Color.FromArgb(_a, _r, _g, _b);
        }

        #endregion // ToNative

        #region Parse

        internal static Color Parse(String value)
		{

			if ( value == null )
				return null;

			int length = value.Length;
			if ( length == 0 )
				return null;

			// With a leading '#', a length of 4, 5, 7 or 9 is decoded. Any other length falls
			// through with the defaults and returns opaque black. Characters that are not hex make
			// Convert.ToByte throw FormatException.
			if ( value[0] == '#' )
			{
				byte a = 255, r = 0, g = 0, b = 0;
				switch ( length )
				{
					// #rbg
					case 4:
						r = Convert.ToByte(value.Substring(1,1),16);
						// Each short-form digit is doubled into both nibbles, so "#f80" becomes
						// ff, 88, 00.
						r |= (byte)(r<<4);

						g = Convert.ToByte(value.Substring(2,1),16);
						g |= (byte)(g<<4);

						b = Convert.ToByte(value.Substring(3,1),16);
						b |= (byte)(b<<4);
						break;

					// #argb
					case 5:
						a = Convert.ToByte(value.Substring(1,1),16);
						a |= (byte)(a<<4);

						r = Convert.ToByte(value.Substring(2,1),16);
						r |= (byte)(r<<4);

						g = Convert.ToByte(value.Substring(3,1),16);
						g |= (byte)(g<<4);

						b = Convert.ToByte(value.Substring(4,1),16);
						b |= (byte)(b<<4);
						break;

                    // #rrggbb
                    case 7:
                        r = Convert.ToByte(value.Substring(1, 2), 16);
                        g = Convert.ToByte(value.Substring(3, 2), 16);
                        b = Convert.ToByte(value.Substring(5, 2), 16);
                        break;

					// #aarrggbb
					case 9:
						a = Convert.ToByte(value.Substring(1,2), 16);
						r = Convert.ToByte(value.Substring(3,2), 16);
						g = Convert.ToByte(value.Substring(5,2), 16);
						b = Convert.ToByte(value.Substring(7,2), 16);
						break;
				}
				return new Color(a, r, g, b);
			}

			#region argb

			int parseMode = -1;
			if ( value.StartsWith("ARGB") )
				parseMode = 0;
			else if ( value.StartsWith("RGB") )
				parseMode = 1;
			if ( parseMode != -1 )
			{
				byte 
					a=255,
					r=0,
					g=0,
					b=0;
				int number=0;
				bool isNumber = false;
				// The prefix is skipped by using its length: "ARGB" is 4 characters and "RGB" is
				// 3. parseMode then tells which component comes next, and RGB starts at red.
				for ( int i = 4-parseMode; i < length; i++ )
				{
					char ch = value[i];
					// char.IsNumber also accepts non-ASCII digits, while ch-48 is only correct for
					// '0' to '9'.
					if ( char.IsNumber(ch) )
					{
						int digit = (byte)ch-48;

						number = number * 10 + digit;

						isNumber = true;
					}
					else if ( isNumber )
					{
						switch ( parseMode )
						{
							case 0:
								// The cast to byte keeps only the low 8 bits, so 300 becomes 44.
								a = (byte)number;
								break;
							case 1:
								r = (byte)number;
								break;
							case 2:
								g = (byte)number;
								break;
							case 3:
								b = (byte)number;
								// A colour is returned only when a separator follows the blue
								// value. For example, "RGB(1,2,3)" succeeds but "RGB 1,2,3" with
								// no trailing character falls through to the name lookup.
								return new Color(a,r,g,b);
						}
						parseMode++;
						number = 0;
						isNumber = false;
					}
				}
			}
			#endregion //rgb
       
			// Anything that is not hex and not a complete ARGB or RGB form is looked up as a
			// colour name.
			return Colors.GetColor(value);
		}
		#endregion //Parse
		#region override GetHashCode
		public override int GetHashCode()
		{
			// Only four bytes are XORed, so many different colours hash alike. This is still
			// consistent with Equals.
			return _a.GetHashCode() ^ _b.GetHashCode() ^ _g.GetHashCode() ^ _r.GetHashCode();
		}
		#endregion //GetHashCode
		#region override Equals
		public override bool Equals(object obj)
		{
			Color c = obj as Color;
			if (c == null)
				return false;

			return this.A == c.A && 
					this.B == c.B && 
					this.G == c.G && 
					this.R == c.R;
		}
		#endregion //Equals
	}
}
