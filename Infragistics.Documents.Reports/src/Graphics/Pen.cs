/*
 * Models a line-drawing pen as six value fields: color, width, dash style, cap, join and miter
 * limit. The fields stay editable until the object is sealed through SealableBase. A pen can be
 * built from this library's Color or copied from a System.Drawing.Pen. ToNative turns it back into
 * a System.Drawing.Pen and caches the result in a weak reference; every setter clears that
 * reference, so the next call rebuilds the pen. GetStylePattern maps the dash style to a
 * DashStylePattern array, and the nested HashKey carries the same six values as an immutable key
 * whose equality and hash follow those values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Describes a Pen that can be used to draw paths using the DrawPath method of a 
	/// Canvas.
	/// </summary>
	/// <seealso cref="Infragistics.Documents.Reports.Graphics.Path"/>
	public class Pen : SealableBase
	{
		#region Private Members
		
		#region _color

		/// <summary>
		/// Never null after construction, because every constructor and the Color setter reject
		/// null, so Equals and ToNative can dereference it directly.
		/// </summary>
		private Color _color;

		#endregion //_color

		#region _width

		/// <summary>
		/// Kept above zero by the two validating constructors and the Width setter, which throw on
		/// zero or less; the System.Drawing.Pen copy takes the native width as it is.
		/// </summary>
		private float  _width;

		#endregion //_width

		#region _style

		private DashStyle _style;

		#endregion //_style

		#region _cap

		/// <summary>
		/// One cap for both line ends; ToNative writes it to both StartCap and EndCap of the native
		/// pen.
		/// </summary>
		private LineCap _cap;

		#endregion //_cap

		#region _join

		private LineJoin _join;

		#endregion //_join

		#region _miterLimit

		/// <summary>
		/// Stored as given with no range check; constructors without a miter argument use 10.
		/// </summary>
		private float	_miterLimit;

		#endregion //_miterLimit

		#region _nativePen

		/// <summary>
		/// Weakly held cache of the last pen built by ToNative, so the garbage collector may drop
		/// it; setters assign null to force a rebuild that reflects the new values.
		/// </summary>
		private WeakReference _nativePen;

		#endregion //_nativePen

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Width 1 and a solid dash style; cap, join and miter limit take the three-argument
		/// constructor's defaults.
		/// </summary>
		public Pen(Color color)
			: this(color, 1.0f, DashStyle.Solid)
		{
		}

		public Pen(Color color, float width)
			: this(color, width, DashStyle.Solid)
		{
		}

		public Pen(Color color, DashStyle style)
			: this(color, 1.0f, style)
		{
		}

		public Pen(Color color, float width, DashStyle style)
		{
			// The color check runs before the width check, so a call with both a null color and a
			// bad width reports the color.
			if (null == color)
				throw new ArgumentNullException("color");

			if (width <= 0)
				throw new ArgumentOutOfRangeException("width", "(0.0, ...]");

			_color = color;
			_width = width;
			_style = style;
			// Flat caps, miter joins and a miter limit of 10 are the defaults for every
			// constructor that does not take them as arguments.
			_cap = LineCap.Flat;
			_join = LineJoin.Miter;
			_miterLimit = 10.0f;
		}

		public Pen(Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit)
		{
			if (null == color)
				throw new ArgumentNullException("color");

			if (width <= 0)
				throw new ArgumentOutOfRangeException("width", "(0.0, ...]");

			_color = color;
			_width = width;
			_style = style;
			_cap = cap;
			_join = join;
			_miterLimit = miterLimit;
		}

		/// <summary>
		/// Copies a native pen's values; a dash style, cap or join with no matching case leaves
		/// that field at its enum type's default value.
		/// </summary>
		public Pen(System.Drawing.Pen pen)
		{
			if (null == pen)
				throw new ArgumentNullException("pen");

			_color = new Color(pen.Color);
			_width = pen.Width;

			switch (pen.DashStyle)
			{
				case System.Drawing.Drawing2D.DashStyle.Solid:
					_style = DashStyle.Solid;
					break;

				case System.Drawing.Drawing2D.DashStyle.Dash:
					_style = DashStyle.Dash;
					break;

				case System.Drawing.Drawing2D.DashStyle.DashDot:
					_style = DashStyle.DashDot;
					break;

				case System.Drawing.Drawing2D.DashStyle.DashDotDot:
					_style = DashStyle.DashDotDot;
					break;

				case System.Drawing.Drawing2D.DashStyle.Dot:
					_style = DashStyle.Dot;
					break;
			}

			// Only StartCap is read, so a native pen with different start and end caps comes back
			// from ToNative with the start cap at both ends.
			switch (pen.StartCap)
			{
				case System.Drawing.Drawing2D.LineCap.Flat:
					_cap = LineCap.Flat;
					break;

				case System.Drawing.Drawing2D.LineCap.Round:
					_cap = LineCap.Round;
					break;

				case System.Drawing.Drawing2D.LineCap.Square:
					_cap = LineCap.Square;
					break;
			}

			switch (pen.LineJoin)
			{
				case System.Drawing.Drawing2D.LineJoin.Miter:
					_join = LineJoin.Miter;
					break;

				case System.Drawing.Drawing2D.LineJoin.Round:
					_join = LineJoin.Round;
					break;

				case System.Drawing.Drawing2D.LineJoin.Bevel:
					_join = LineJoin.Bevel;
					break;
			}

			_miterLimit = pen.MiterLimit;
		}

		#endregion //Constructor

		#region Cap

		/// <summary>
		/// Gets or sets the <see cref="LineCap"/>that specifies the shape to be used at both ends of the pen.
		/// </summary>
		public LineCap Cap
		{
			get { return _cap; }
			set
			{
				// Each setter checks the seal first, then assigns, then drops the cached native
				// pen so ToNative cannot return one built from old values.
				VerifyNotSealed(this);
				_cap = value;
				_nativePen = null;
			}
		}

		#endregion //Cap 

		#region Color

		/// <summary>
		/// Gets the <see cref="Color"/> structure used to paint the line.
		/// </summary>
		public Color Color
		{
			get { return _color; }
			set
			{
				VerifyNotSealed(this);

				if (null == value)
					throw new ArgumentNullException();

				_color = value;
				_nativePen = null;
			}
		}

		#endregion //Color

        #region Join

        /// <summary>
        /// Gets or sets the <see cref="LineJoin"/>enumeration value that specifies the join 
        /// style for consecutive line segments.
        /// </summary>
        public LineJoin Join
        {
            get { return _join; }
            set
            {
                VerifyNotSealed(this);
                _join = value;
                _nativePen = null;
            }
        }

        #endregion //Join
		
		#region MiterLimit

		/// <summary>
		/// Gets or sets a factor that is used to calculate the limit on how far to extend the join between two lines when joining two lines whose LineJoin property is a LineJoin.Miter.
		/// </summary>
		public float MiterLimit
		{
			get { return _miterLimit; }
			set
			{
				VerifyNotSealed(this);
				_miterLimit = value;
				_nativePen = null;
			}
		}

		#endregion //MiterLimit

		#region Style

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> enumeration value that specifies the dash style for the line.
		/// </summary>
		public DashStyle Style
		{
			get { return _style; }
			set
			{
				VerifyNotSealed(this);
				_style = value;
				_nativePen = null;
			}
		}

		#endregion //Style

		#region Width

		/// <summary>
		/// Gets or sets the width of this Pen.
		/// </summary>
		public float Width
		{
			get { return _width; }
			set
			{
				VerifyNotSealed(this);

				// Same rule as the constructors: 0.5 is kept, while 0 or -1 throws before
				// assignment and leaves the old width and the cached native pen in place.
				if (value <= 0)
					throw new ArgumentOutOfRangeException(null, "(0.0, ...]");

				_width = value;
				_nativePen = null;
			}
		}

		#endregion //Width

		#region Equals
		/// <summary>
		/// Returns a value indicating whether this Pen is equivalent to the specified Pen.
		/// </summary>
		/// <param name="pen">The Pen to compare.</param>
		/// <returns>True if the Pen is equal to the specified Pen, otherwise returns False.</returns>
		public bool Equals(Pen pen)
		{
			if (null == pen)
				return false;

			if (pen == this)
				return true;

			// Color is compared component by component through Color.Equals, so two distinct Color
			// objects with equal ARGB values match; width and miter limit use exact float
			// equality.
			if (_color.Equals(pen.Color)
				&& _width == pen.Width
				&& _style == pen.Style
				&& _cap == pen.Cap
				&& _join == pen.Join
				&& _miterLimit == pen.MiterLimit)
				return true;
			else
				return false;
		}
		#endregion Equals
	
		internal System.Drawing.Pen ToNative()
		{
			// A non-null target from the weak reference is returned as is, so repeated calls with
			// no setter in between hand out the same System.Drawing.Pen instance.
			object nativePen = Utils.Utilities.GetWeakReferenceTarget(_nativePen);
			if ( nativePen != null )
				return (System.Drawing.Pen)nativePen;

			System.Drawing.Pen native = new System.Drawing.Pen(_color.ToNative(), _width);

			// Dash style, cap and join are translated case by case; a value with no case keeps
			// whatever the native pen was created with.
			switch (_style)
			{
				case DashStyle.Solid:
					native.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					break;

				case DashStyle.Dash:
					native.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					break;

				case DashStyle.DashDot:
					native.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
					break;

				case DashStyle.DashDotDot:
					native.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					break;

				case DashStyle.Dot:
					native.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
			}

			switch (_cap)
			{
				case LineCap.Flat:
					native.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
					native.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
					break;

				case LineCap.Round:
					native.StartCap = System.Drawing.Drawing2D.LineCap.Round;
					native.EndCap = System.Drawing.Drawing2D.LineCap.Round;
					break;

				case LineCap.Square:
					native.StartCap = System.Drawing.Drawing2D.LineCap.Square;
					native.EndCap = System.Drawing.Drawing2D.LineCap.Square;
					break;
			}

			switch (_join)
			{
				case LineJoin.Miter:
					native.LineJoin = System.Drawing.Drawing2D.LineJoin.Miter;
					break;

				case LineJoin.Round:
					native.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
					break;

				case LineJoin.Bevel:
					native.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
					break;
			}

			native.MiterLimit = _miterLimit;

			// Cache the new pen weakly; later ToNative calls return this same instance while it is
			// alive, so changing it changes what those calls return.
			_nativePen = new WeakReference(native);

			return native;
		}

		internal float[] GetStylePattern()
		{
			return GetStylePattern(this);
		}

		#region GetStylePattern

		/// <summary>
		/// Maps the pen's dash style to the matching DashStylePattern array; a style with no case
		/// falls back to the Solid pattern set before the switch.
		/// </summary>
		internal static float[] GetStylePattern(Pen pen)
		{
			float[] dashPattern = DashStylePattern.Solid;

			switch (pen.Style)
			{
				case DashStyle.Solid:
					dashPattern = DashStylePattern.Solid;
					break;

				case DashStyle.Dash:
					dashPattern = DashStylePattern.Dash;
					break;

				case DashStyle.DashDot:
					dashPattern = DashStylePattern.DashDot;
					break;

				case DashStyle.DashDotDot:
					dashPattern = DashStylePattern.DashDotDot;
					break;

				case DashStyle.Dot:
					dashPattern = DashStylePattern.Dot;
					break;
			}

			return dashPattern;
		}

		#endregion //GetStylePattern

		#region HashKey

		/// <summary>
		/// Immutable key holding the same six values a Pen is built from, with the same null and
		/// width checks, for looking pens up by value.
		/// </summary>
		internal class HashKey
		{
			#region Constructor

			public HashKey(Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit)
			{
				if (null == color)
					throw new ArgumentNullException("color");

				if (width <= 0)
					throw new ArgumentOutOfRangeException("width", "(0.0, ...]");

				_color = color;
				_width = width;
				_style = style;
				_cap = cap;
				_join = join;
				_miterLimit = miterLimit;
			}

            #endregion Constructor

			#region Private Members

			private Color _color;
			private float _width;
			private DashStyle _style;
			private LineCap _cap;
			private LineJoin _join;
			private float _miterLimit;

			#endregion Private Members

			#region Cap

			public LineCap Cap
			{
				get { return _cap; }
			}

			#endregion //Cap

			#region Color

			public Color Color
			{
				get { return _color; }
			}

			#endregion //Color

			#region Join

			public LineJoin Join
			{
				get { return _join; }
			}

			#endregion //Join

			#region MiterLimit

			public float MiterLimit
			{
				get { return _miterLimit; }
			}

			#endregion //MiterLimit

			#region Style

			public DashStyle Style
			{
				get { return _style; }
			}

			#endregion //Style

			#region Width

			public float Width
			{
				get { return _width; }
			}

			#endregion //Width

			#region override Equals

			/// <summary>
			/// Two keys match when the color components and the other five values are equal, which
			/// mirrors Pen.Equals; objects of other types never match.
			/// </summary>
			public override bool Equals(object key)
			{
				if (null == key)
					return false;

				if (key == this)
					return true;

				if (key is HashKey)
				{
					HashKey hashKey = (HashKey)key;
					if (_color.Equals(hashKey.Color)
						&& _width == hashKey.Width
						&& _style == hashKey.Style
						&& _cap == hashKey.Cap
						&& _join == hashKey.Join
						&& _miterLimit == hashKey.MiterLimit)
						return true;
				}

				return false;
			}

			#endregion //override Equals

			#region override GetHashCode

			public override int GetHashCode()
			{
				// XOR of the ARGB color value and each field's hash; keys that Equals treats as
				// equal have the same fields and so the same hash.
				return (int)_color.ToARGB() ^ _width.GetHashCode() ^ _style.GetHashCode() ^ _cap.GetHashCode() ^ _join.GetHashCode() ^ _miterLimit.GetHashCode();
			}

			#endregion //override GetHashCode
		}

		#endregion //HashKey
	}
}
