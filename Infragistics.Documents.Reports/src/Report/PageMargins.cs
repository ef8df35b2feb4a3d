/*
 * Immutable set of left, top, right and bottom margins with four named presets. The static
 * constructor registers each preset both by name and by its ToString text, so Name finds a preset
 * for any instance with equal values and GetPageMargins returns the shared preset instance for a
 * name. The nested type converter turns margins into a preset name or a culture-separated list of
 * four numbers and parses either form back, also offering the presets as standard values and an
 * InstanceDescriptor for the four-float constructor.
 */
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
namespace Infragistics.Documents.Reports.Report
{
	[Serializable]
	[TypeConverter(typeof(PageMargins.PageMarginsTypeConverter))]
	public class PageMargins
	{
		private static Dictionary<string, PageMargins> _pageMargins;
		private static Dictionary<string, string> _names;
		private static PageMargins _pageMarginsNormal;
		private static PageMargins _pageMarginsNarrow;
		private static PageMargins _pageMarginsModerate;
		private static PageMargins _pageMarginsWide;
		/// <summary>
		/// Presets are given as left, top, right, bottom; the four ToString texts must differ,
		/// since Add throws on a duplicate key.
		/// </summary>
		static PageMargins()
		{
			_pageMargins = new Dictionary<string, PageMargins>(4);
			_names = new Dictionary<string, string>(4);
			_pageMarginsNormal = new PageMargins(72.0f, 72.0f, 72.0f, 72.0f);
			_pageMarginsNarrow = new PageMargins(36.0f, 36.0f, 36.0f, 36.0f);
			_pageMarginsModerate = new PageMargins(54.0f, 72.0f, 54.0f, 72.0f);
			_pageMarginsWide = new PageMargins(144.0f, 72.0f, 144.0f, 72.0f);
			_pageMargins.Add("Normal", _pageMarginsNormal);
			_pageMargins.Add("Narrow", _pageMarginsNarrow);
			_pageMargins.Add("Moderate", _pageMarginsModerate);
			_pageMargins.Add("Wide", _pageMarginsWide);
			_names.Add(_pageMarginsNormal.ToString(), "Normal");
			_names.Add(_pageMarginsNarrow.ToString(), "Narrow");
			_names.Add(_pageMarginsModerate.ToString(), "Moderate");
			_names.Add(_pageMarginsWide.ToString(), "Wide");
		}

		/// <summary>
		/// Any margin below zero throws ArgumentOutOfRangeException; zero is accepted.
		/// </summary>
		public PageMargins(float left, float top, float right, float bottom)
		{
			if (left < 0)
			{
				throw new ArgumentOutOfRangeException("width", "[0.0, ...]");
			}
			if (top < 0)
			{
				throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
			}
			if (right < 0)
			{
				throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
			}
			if (bottom < 0)
			{
				throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
			}
			this._left = left;
			_top = top;
			_right = right;
			_bottom = bottom;
		}

		private float _left;
		public float Left { get { return _left; } }

		private float _top;
		public float Top { get { return _top; } }

		private float _right;
		public float Right { get { return _right; } }

		private float _bottom;
		public float Bottom { get { return _bottom; } }

		/// <summary>
		/// Matches by value, not by instance: new PageMargins(36, 36, 36, 36).Name is "Narrow",
		/// while margins matching no preset give null.
		/// </summary>
		public string Name { get { return GetName(this); } }

		public static PageMargins Normal { get { return _pageMarginsNormal; } }
		public static PageMargins Narrow { get { return _pageMarginsNarrow; } }
		public static PageMargins Moderate { get { return _pageMarginsModerate; } }
		public static PageMargins Wide { get { return _pageMarginsWide; } }

		public static string GetName(PageMargins pageMargins)
		{
			if (pageMargins == null)
				return null;

			string key = pageMargins.ToString();
			return _names.ContainsKey(key) ? _names[key] : null;
		}

		public static PageMargins GetPageMargins(string name)
		{
			if (name == null)
				return null;

			// Lookup uses the dictionary's default case-sensitive comparison, so "narrow" returns
			// null.
			return _pageMargins.ContainsKey(name) ? _pageMargins[name] : null;
		}

		/// <summary>
		/// Serves as the key of the reverse name map, with values joined by ", ", so Moderate gives
		/// "54, 72, 54, 72".
		/// </summary>
		public override string ToString()
		{
			return _left.ToString(Utils.Converter.NumberFormatInfo) + ", " +
				_top.ToString(Utils.Converter.NumberFormatInfo) + ", " +
				_right.ToString(Utils.Converter.NumberFormatInfo) + ", " +
				_bottom.ToString(Utils.Converter.NumberFormatInfo);
		}

		class PageMarginsTypeConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				// Standard values are offered only when a descriptor context is present.
				return context != null;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				List<PageMargins> list = new List<PageMargins>();
				list.Add(PageMargins.Normal);
				list.Add(PageMargins.Narrow);
				list.Add(PageMargins.Moderate);
				list.Add(PageMargins.Wide);
				return new StandardValuesCollection(list);
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;

				return base.CanConvertFrom(context, sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			[SecuritySafeCritical]
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
			{
				PageMargins pageMargins = value as PageMargins;

				if (typeof(string) == destinationType && pageMargins != null)
				{
					// Values equal to a preset convert to its name; others fall through to a list.
					if (pageMargins.Name != null && pageMargins.Name.Length > 0)
						return pageMargins.Name;

					if (culture == null)
						culture = CultureInfo.CurrentCulture;

					string sep = culture.TextInfo.ListSeparator;
					// The separator follows the culture, defaulting to the current one; with ","
					// margins 10, 20, 10, 20 become "10, 20, 10, 20".
					return string.Format(culture, "{0}{4} {1}{4} {2}{4} {3}",
						pageMargins.Left, pageMargins.Top, pageMargins.Right, pageMargins.Bottom, sep);
				}

				if (destinationType == typeof(InstanceDescriptor) && pageMargins != null)
				{
					ConstructorInfo ci = typeof(PageMargins).GetConstructor(new Type[] { typeof(float), typeof(float), typeof(float), typeof(float) });
					if (ci != null)
					{
						// The true argument marks the constructor call as a complete description,
						// so the value can be recreated from these four arguments alone.
						return new InstanceDescriptor(ci, new object[] { pageMargins.Left, pageMargins.Top, pageMargins.Right, pageMargins.Bottom }, true);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context,
											   CultureInfo culture, Object value)
			{
				if (value is string)
				{
					if (culture == null)
						culture = CultureInfo.CurrentCulture;

					string sep = culture.TextInfo.ListSeparator;
					string text = ((string)value).Trim();

					// Blank or whitespace-only text yields the Normal preset.
					if (text.Length == 0)
						return PageMargins.Normal;

					PageMargins pageMargins = PageMargins.GetPageMargins(text);

					if (pageMargins != null)
						return pageMargins;

					// Only the first character of the list separator splits the text, and exactly
					// four parts are required; "narrow" matches no preset, splits into one part
					// and throws.
					string[] tokens = text.Split(sep[0]);
					if (tokens.Length != 4)
						throw new ArgumentException(string.Format("Unable to parse text '{0}' into a PageMargins. Expected format is 'Width, Height'", text));

					var tc = TypeDescriptor.GetConverter(typeof(float));
					float[] values = new float[4];
					// Each part is parsed as a number in the given culture, so fractional margins
					// typed as text convert.
					for (int i = 0; i < values.Length; i++)
						values[i] = (float)tc.ConvertFromString(context, culture, tokens[i]);

					return new PageMargins(
						values[0],
						values[1],
						values[2],
						values[3]);
				}
				// Non-string input is left to the base converter.
				return base.ConvertFrom(context, culture, value);
			}

		} // class PageMarginsTypeConverter

	} // class PageMargins
} // namespace
