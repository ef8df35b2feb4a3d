/*
 * Extension methods store typed settings as XML elements through an XmlWriter and read them back
 * through XPath with a fallback default. Each typed writer turns its value into a string and
 * funnels into the string AddSetting. Each typed reader calls the string ReadValue with the
 * default's text, then parses the result, returning the default when the node is missing or the
 * text does not parse. ReadValue<T> dispatches to these overloads by type.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using System.Drawing;

using System.Net;

namespace ValreVex.Core;

public static class XmlProcessor
{
	public static void AddAttribute(this XmlWriter xml, string name, string value)
	{
		if (xml == null)
		{
			throw new ArgumentNullException("xml");
		}

		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("name is null or empty", "name");
		}

		// Unlike AddSetting, an attribute needs a non-empty value; an empty value throws rather
		// than writing an empty attribute.
		if (string.IsNullOrEmpty(value))
		{
			throw new ArgumentException("value is null or empty", "value");
		}

		xml.WriteAttributeString(name, value);
	}
	public static void AddSetting(this XmlWriter xml, string name, Guid value)
	{
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}
	public static void AddSetting(this XmlWriter xml, string name, int value)
	{
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}
	public static void AddSetting(this XmlWriter xml, string name, Color value)
	{
		// Colors are stored as their ARGB integer, so color names are not kept.
		XmlProcessor.AddSetting(xml, name, value.ToArgb());
	}
	public static void AddSetting(this XmlWriter xml, string name, float value)
	{
		// float, double and their readers use the current culture for formatting and parsing, so
		// settings read back reliably only under the same number format.
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}
	public static void AddSetting(this XmlWriter xml, string name, double value)
	{
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}
	public static void AddSetting(this XmlWriter xml, string name, DateTime value)
	{
		// Stored in UTC round-trip form; the DateTime reader's default parsing turns it back into
		// local time.
		XmlProcessor.AddSetting(xml, name, value.ToUniversalTime().ToString("o"));
	}
	public static void AddSetting(this XmlWriter xml, string name, TimeSpan value)
	{
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}
	public static void AddSetting(this XmlWriter xml, string name, bool value)
	{
		XmlProcessor.AddSetting(xml, name, value.ToString());
	}

	/// <summary>
	/// A null or empty value is written as an empty element, which the typed readers then fail to
	/// parse and replace with their default.
	/// </summary>
	public static void AddSetting(this XmlWriter xml, string name, string value)
	{
		if (xml == null)
		{
			throw new ArgumentNullException("xml");
		}

		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("name is null or empty.", "name");
		}

		xml.WriteElementString(name, value);
	}
	public static void AddSetting(this XmlWriter xml, string name, IPAddress value)
	{
		if (value == null)
		{
			throw new ArgumentNullException("value");
		}

		XmlProcessor.AddSetting(xml, name, value.ToString());
	}

	public static string ReadValue(this IXPathNavigable xml, string name, string defaultValue)
	{
		if (xml == null)
		{
			throw new ArgumentNullException("xml");
		}

		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("name is null or empty.", "name");
		}

		var nav = xml.CreateNavigator();
		// name is an XPath expression evaluated from the navigator's position. The first match's
		// Value is its concatenated text, and no match returns defaultValue unchanged, including
		// null.
		var node = nav.SelectSingleNode(name);

		if (node == null)
		{
			return defaultValue;
		}

		return node.Value;
	}
	public static Guid ReadValue(this IXPathNavigable xml, string name, Guid defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());
		var result = defaultValue;

		try
		{
			// The Guid constructor throws on bad text, so its format and overflow failures are
			// caught and leave the default in place.
			result = new Guid(value);
		}
		catch (System.FormatException)
		{ }
		catch (System.OverflowException)
		{ }

		return result;
	}
	public static int ReadValue(this IXPathNavigable xml, string name, int defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		int result;

		if (!int.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}
	public static Color ReadValue(this IXPathNavigable xml, string name, Color defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToArgb());

		// A missing or unparseable value yields a color with the default's ARGB but, as FromArgb
		// always does, no known-color name.
		return Color.FromArgb(value);
	}
	public static float ReadValue(this IXPathNavigable xml, string name, float defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		float result;

		if (!float.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}
	public static double ReadValue(this IXPathNavigable xml, string name, double defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		double result;

		if (!double.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}

	public static DateTime ReadValue(this IXPathNavigable xml, string name, DateTime defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		DateTime result;

		if (!DateTime.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}

	public static TimeSpan ReadValue(this IXPathNavigable xml, string name, TimeSpan defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		TimeSpan result;

		if (!TimeSpan.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}

	public static bool ReadValue(this IXPathNavigable xml, string name, bool defaultValue)
	{
		var value = ReadValue(xml, name, defaultValue.ToString());

		bool result;

		if (!bool.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}

	public static IPAddress ReadValue(this IXPathNavigable xml, string name, IPAddress defaultValue)
	{
		if (defaultValue == null)
		{
			// A null default becomes IPAddress.None, which is then also what a missing or
			// unparseable setting returns.
			defaultValue = IPAddress.None;
		}

		var value = ReadValue(xml, name, defaultValue.ToString());

		IPAddress result;

		if (!IPAddress.TryParse(value, out result))
		{
			result = defaultValue;
		}

		return result;
	}

	/// <summary>
	/// The typed ReadValue for a type given by name, e.g. ReadValue&lt;DateTime&gt;.
	/// </summary>
	public static T ReadValue<T>(this IXPathNavigable xml, string name, T defaultValue)
	{
		object value;
		object fallback = defaultValue;
		// Boxes the default and unboxes it as the matching overload's type; Color, IPAddress and
		// every other type throw NotSupportedException.
		if (typeof(T) == typeof(int)) value = ReadValue(xml, name, (int)fallback);
		else if (typeof(T) == typeof(DateTime)) value = ReadValue(xml, name, (DateTime)fallback);
		else if (typeof(T) == typeof(bool)) value = ReadValue(xml, name, (bool)fallback);
		else if (typeof(T) == typeof(float)) value = ReadValue(xml, name, (float)fallback);
		else if (typeof(T) == typeof(double)) value = ReadValue(xml, name, (double)fallback);
		else if (typeof(T) == typeof(TimeSpan)) value = ReadValue(xml, name, (TimeSpan)fallback);
		else if (typeof(T) == typeof(Guid)) value = ReadValue(xml, name, (Guid)fallback);
		else if (typeof(T) == typeof(string)) value = ReadValue(xml, name, (string)fallback);
		else throw new NotSupportedException(typeof(T).Name);
		return (T)value;
	}


	public static string ReadAttribute(this IXPathNavigable xml, string name)
	{
		if (xml == null)
		{
			throw new ArgumentNullException("xml");
		}

		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("name is null or empty.", "name");
		}

		var nav = xml.CreateNavigator();

		// Reads an attribute on the navigator's starting node, in the namespace bound to that
		// node's prefix; XPathNavigator.GetAttribute returns an empty string when the attribute is
		// absent.
		return nav.GetAttribute(name, nav.LookupNamespace(nav.Prefix));
	}
}
