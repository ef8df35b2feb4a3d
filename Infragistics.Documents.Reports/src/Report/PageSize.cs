/*
 * Defines immutable page dimensions and a static registry of named standard sizes that maps both
 * ways, from name to size and from size back to name. The reverse map is keyed by
 * PageSize.ToString(), so any instance with matching width and height resolves to a name, not only
 * the shared instances. The nested type converter lets designers and property grids show a size as
 * its name or as "width, height" text. It parses either form back, and it describes a size as a
 * constructor call for code serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
	#region PageSizes class

	public static class PageSizes
	{
		#region Fields

		/// <summary>
		/// Name-to-size lookup. It uses the default string comparer, so keys are exact and
		/// case-sensitive: "a4" does not find A4.
		/// </summary>
		private static Dictionary<string, PageSize> _pageSizes = new Dictionary<string, PageSize> (25);
		/// <summary>
		/// Keyed by the size's text form rather than by instance, because PageSize does not
		/// override Equals. For example, new PageSize(612, 792).Name yields "Letter" even though it
		/// is a different object.
		/// </summary>
		private static Dictionary<string, string> _names = new Dictionary<string, string> (25);

		private static PageSize _pageSizeLetter = new PageSize (612, 792);
		private static PageSize _pageSizeLegal = new PageSize (612, 1008);
		private static PageSize _pageSizeTabloid = new PageSize (792, 1224);
		/// <summary>
		/// Width and height of Tabloid swapped, so the two names keep distinct keys in the reverse
		/// map.
		/// </summary>
		private static PageSize _pageSizeLedger = new PageSize (1224, 792);
		private static PageSize _pageSizeStatement = new PageSize (396, 612);
		private static PageSize _pageSizeExecutive = new PageSize (540, 720);
		private static PageSize _pageSizeFolio = new PageSize (612, 936);
		private static PageSize _pageSizeQuarto = new PageSize (610, 780);
		private static PageSize _pageSizeA5 = new PageSize (420, 595);
		private static PageSize _pageSizeA4 = new PageSize (595, 842);
		private static PageSize _pageSizeA3 = new PageSize (842, 1190);

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Every size must format to a distinct string, or _names.Add throws on a duplicate key and
		/// the type fails to initialize.
		/// </summary>
		static PageSizes ()
		{
			_pageSizes.Add ("Letter", _pageSizeLetter);
			_pageSizes.Add ("Legal", _pageSizeLegal);
			_pageSizes.Add ("Tabloid", _pageSizeTabloid);
			_pageSizes.Add ("Ledger", _pageSizeLedger);
			_pageSizes.Add ("Statement", _pageSizeStatement);
			_pageSizes.Add ("Executive", _pageSizeExecutive);
			_pageSizes.Add ("Folio", _pageSizeFolio);
			_pageSizes.Add ("Quarto", _pageSizeQuarto);
			_pageSizes.Add ("A5", _pageSizeA5);
			_pageSizes.Add ("A4", _pageSizeA4);
			_pageSizes.Add ("A3", _pageSizeA3);

			_names.Add (_pageSizeLetter.ToString (), "Letter");
			_names.Add (_pageSizeLegal.ToString (), "Legal");
			_names.Add (_pageSizeTabloid.ToString (), "Tabloid");
			_names.Add (_pageSizeLedger.ToString (), "Ledger");
			_names.Add (_pageSizeStatement.ToString (), "Statement");
			_names.Add (_pageSizeExecutive.ToString (), "Executive");
			_names.Add (_pageSizeFolio.ToString (), "Folio");
			_names.Add (_pageSizeQuarto.ToString (), "Quarto");
			_names.Add (_pageSizeA5.ToString (), "A5");
			_names.Add (_pageSizeA4.ToString (), "A4");
			_names.Add (_pageSizeA3.ToString (), "A3");
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Returns null for a null argument and for any dimensions that match no registered size.
		/// </summary>
		static public string GetName (PageSize pageSize)
		{
			if(pageSize == null)
			{
				return null;
			}

			string size = pageSize.ToString ();

			return _names.ContainsKey (size) ? _names[size] : null;
		}

		/// <summary>
		/// Returns null for null or unknown names; matching is case-sensitive.
		/// </summary>
		static public PageSize GetPageSize (string name)
		{
			if(name == null)
			{
				return null;
			}

			return _pageSizes.ContainsKey (name) ? _pageSizes[name] : null;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Each of these properties returns the same shared instance on every call. PageSize
		/// exposes no setters, so callers cannot change it through this type.
		/// </summary>
		static public PageSize A3
		{
			get
			{
				return _pageSizeA3;
			}
		}

		static public PageSize A4
		{
			get
			{
				return _pageSizeA4;
			}
		}

		static public PageSize A5
		{
			get
			{
				return _pageSizeA5;
			}
		}

		static public PageSize Executive
		{
			get
			{
				return _pageSizeExecutive;
			}
		}

		static public PageSize Folio
		{
			get
			{
				return _pageSizeFolio;
			}
		}

		static public PageSize Ledger
		{
			get
			{
				return _pageSizeLedger;
			}
		}

		static public PageSize Legal
		{
			get
			{
				return _pageSizeLegal;
			}
		}

		static public PageSize Letter
		{
			get
			{
				return _pageSizeLetter;
			}
		}

		static public PageSize Quarto
		{
			get
			{
				return _pageSizeQuarto;
			}
		}

		static public PageSize Statement
		{
			get
			{
				return _pageSizeStatement;
			}
		}

		static public PageSize Tabloid
		{
			get
			{
				return _pageSizeTabloid;
			}
		}

		#endregion // Properties
	}

	#endregion // PageSizes class

	#region PageSize class

	/// <summary>
	/// Width and height are fixed at construction. The TypeConverter attribute routes text
	/// conversion and designer serialization through PageSizeTypeConverter.
	/// </summary>
	[Serializable]
	[TypeConverter (typeof (PageSize.PageSizeTypeConverter))]
	public class PageSize
	{
		#region Fields

		private float _width;
		private float _height;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Zero is accepted for either dimension; only negative values throw.
		/// </summary>
		public PageSize (float width, float height)
		{
			if(width < 0)
			{
				throw new ArgumentOutOfRangeException ("width", "[0.0, ...]");
			}

			if(height < 0)
			{
				throw new ArgumentOutOfRangeException ("height", "[0.0, ...]");
			}

			_width = width;
			_height = height;
		}

		#endregion // Constructor

		#region Properties

		#region Public

		public float Height
		{
			get
			{
				return _height;
			}
		}

		/// <summary>
		/// Recomputed on each read through the reverse map; null for any custom size.
		/// </summary>
		public string Name
		{
			get
			{
				return PageSizes.GetName (this);
			}
		}

		public float Width
		{
			get
			{
				return _width;
			}
		}

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Formats with Converter.NumberFormatInfo rather than the current culture. The same method
		/// builds the _names keys, so both sides of the name lookup always format identically.
		/// </summary>
		public override string ToString ()
		{
			return _width.ToString (Converter.NumberFormatInfo) + ", " + _height.ToString (Converter.NumberFormatInfo);
		}

		#endregion // Public

		#endregion // Methods

		#region PageSizeTypeConverter Class

		#region Methods

		private class PageSizeTypeConverter : TypeConverter
		{
			#region Methods

			#region Overriden Public

			/// <summary>
			/// Standard values are offered only when a descriptor context is supplied.
			/// </summary>
			public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
			{
				return (context != null);
			}

			/// <summary>
			/// Lists the eleven registered sizes in alphabetical order of name.
			/// </summary>
			public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
			{
				List<PageSize> pss = new List<PageSize> ();

				pss.Add (PageSizes.A3);
				pss.Add (PageSizes.A4);
				pss.Add (PageSizes.A5);
				pss.Add (PageSizes.Executive);
				pss.Add (PageSizes.Folio);
				pss.Add (PageSizes.Ledger);
				pss.Add (PageSizes.Legal);
				pss.Add (PageSizes.Letter);
				pss.Add (PageSizes.Quarto);
				pss.Add (PageSizes.Statement);
				pss.Add (PageSizes.Tabloid);

				return new StandardValuesCollection (pss);
			}

			public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
			{
				if(sourceType == typeof (string))
				{
					return true;
				}

				return base.CanConvertFrom (context, sourceType);
			}

			/// <summary>
			/// InstanceDescriptor support lets designer code generation emit a constructor call for
			/// a size.
			/// </summary>
			public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
			{
				if(destinationType == typeof (string))
				{
					return true;
				}

				if(destinationType == typeof (InstanceDescriptor))
				{
					return true;
				}

				return base.CanConvertTo (context, destinationType);
			}

			[SecuritySafeCritical]
			public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				PageSize ps = value as PageSize;

				if(typeof (string) == destinationType && ps != null)
				{
					if(ps.Name != null && ps.Name.Length > 0)
					{
						return ps.Name;
					}

					if(culture == null)
					{
						culture = CultureInfo.CurrentCulture;
					}

					string separator = culture.TextInfo.ListSeparator;

					return string.Format (culture, "{0}{2} {1}", ps.Width, ps.Height, separator);
				}
				else
					if(destinationType == typeof (InstanceDescriptor) && ps != null)
					{
						Type type = typeof (PageSize);
						// Describes the value as a call to the public (float, float) constructor.
						// The final true marks the description as complete, so no further property
						// assignments are needed.
						ConstructorInfo ci = type.GetConstructor (new Type[] { typeof (float), typeof (float) });

						if(ci != null)
						{
							return new InstanceDescriptor (ci, new object[] { ps.Width, ps.Height }, true);
						}
					}

				return base.ConvertTo (context, culture, value, destinationType);
			}

			/// <summary>
			/// Parsing runs in a fixed order. Blank text gives Letter, then a registered name is
			/// tried, and only after that is "width, height" parsed.
			/// </summary>
			public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if(value is string)
				{
					if(culture == null)
					{
						culture = CultureInfo.CurrentCulture;
					}

					string separator = culture.TextInfo.ListSeparator;
					string s = ((string)value).Trim ();

					// Empty or whitespace-only text maps to Letter rather than failing.
					if(s.Length == 0)
					{
						return PageSizes.Letter;
					}

					PageSize ps = PageSizes.GetPageSize (s);

					if(ps != null)
					{
						return ps;
					}

					// Splits on the first character of the culture's list separator only. Exactly
					// two parts must result, so "600, 800, 5" throws.
					string[] values = s.Split (separator[0]);

					if(values.Length != 2)
					{
						throw new ArgumentException (string.Format ("Unable to parse text '{0}' into a PageSize. Expected format is 'Width, Height'", s));
					}

					TypeConverter converter = TypeDescriptor.GetConverter (typeof (float));
					float[] sizes = new float[2];

					for(int i = 0; i < sizes.Length; i++)
					{
						// Parts are parsed as floats with the same culture, so fractional sizes
						// such as "595.5" round-trip.
						sizes[i] = (float)converter.ConvertFromString (context, culture, values[i]);
					}

					// Passes through the constructor check, so negative parsed values throw
					// ArgumentOutOfRangeException.
					return new PageSize (sizes[0], sizes[1]);
				}

				return base.ConvertFrom (context, culture, value);
			}

			#endregion // Overriden Public

			#endregion // Methods
		}

		#endregion // PageSizeTypeConverter

		#endregion // PageSizeTypeConverter Class
	}

	#endregion // PageSize class
}
