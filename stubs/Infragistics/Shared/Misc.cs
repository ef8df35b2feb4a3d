// Stand-in for the Infragistics core (Infragistics.Shared resources, attributes, design helpers): written
// from the callers in Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's
// code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>Strings that a program sets in place of an assembly's resource strings.</summary>
	public class ResourceCustomizer
	{
		private readonly Hashtable strings = new Hashtable();

		public string GetCustomizedString(string name)
		{
			return name == null ? null : this.strings[name] as string;
		}

		public void SetCustomizedString(string name, string value)
		{
			if (value == null)
				this.strings.Remove(name);
			else
				this.strings[name] = value;
		}

		public void ResetCustomizedString(string name) { this.strings.Remove(name); }

		public void ResetAllCustomizedStrings() { this.strings.Clear(); }
	}

	public enum FxCopIgnoreReason
	{
		ClassIsPublicForGlobalization,
	}

	/// <summary>Marks a class as a public resource class.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class InfragisticsResourceCategoryAttribute : Attribute
	{
		public InfragisticsResourceCategoryAttribute(FxCopIgnoreReason reason) { }
	}

	/// <summary>Names a designer property page of a component.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UltraPropertyPageAttribute : Attribute
	{
		private readonly string tabCaption;
		private readonly string typeName;

		public UltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
			: this(tabCaption, ultraPropControlType == null ? null : ultraPropControlType.AssemblyQualifiedName)
		{
		}

		public UltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
		{
			this.tabCaption = tabCaption;
			this.typeName = ultraPropControlType;
		}

		public virtual string TabCaption { get { return this.tabCaption; } }

		public string PropertyPageTypeName { get { return this.typeName; } }
	}

	/// <summary>A designer property page: a user control that edits one object.</summary>
	public class UltraPropertyPageBase : UserControl
	{
		private bool dirty;

		/// <summary>Whether the page has changes not yet applied.</summary>
		public bool IsDirty { get { return this.dirty; } }

		protected void Dirty() { this.dirty = true; }

		protected void Clean() { this.dirty = false; }

		public virtual void InitializeControl(object baseObject) { }
		public virtual void ApplyChanges() { }
		public virtual void CancelChanges() { }
	}

	/// <summary>The property grid of a designer property page.</summary>
	public class UltraPropPagePropertyGrid : PropertyGrid
	{
		public void Initialize(object obj)
		{
			this.SelectedObject = obj;
		}
	}

	/// <summary>Colours of the XP look and a hue/luminance/saturation helper.</summary>
	public static class XPItemColor
	{
		public static Color HighlightBorder { get { return SystemColors.Highlight; } }
		public static Color HighlightMouseDown { get { return ControlPaint.Light(SystemColors.Highlight); } }
		public static Color HighlightMouseOver { get { return ControlPaint.LightLight(SystemColors.Highlight); } }
		public static Color MenuIconArea { get { return SystemColors.Control; } }
		public static Color ToolSeparator { get { return SystemColors.ControlDark; } }

		/// <summary>The colour of the hue (degrees), luminance and saturation (0 to 1).</summary>
		public static Color ColorFromHLS(float hue, float luminance, float saturation)
		{
			luminance = Math.Max(0f, Math.Min(1f, luminance));
			saturation = Math.Max(0f, Math.Min(1f, saturation));
			if (saturation == 0f)
			{
				int g = (int)Math.Round(luminance * 255f);
				return Color.FromArgb(g, g, g);
			}
			float q = luminance < 0.5f ? luminance * (1f + saturation) : luminance + saturation - luminance * saturation;
			float p = 2f * luminance - q;
			float h = (hue % 360f) / 360f;
			return Color.FromArgb(Channel(p, q, h + 1f / 3f), Channel(p, q, h), Channel(p, q, h - 1f / 3f));
		}

		private static int Channel(float p, float q, float t)
		{
			if (t < 0f) t += 1f;
			if (t > 1f) t -= 1f;
			float v;
			if (t < 1f / 6f) v = p + (q - p) * 6f * t;
			else if (t < 0.5f) v = q;
			else if (t < 2f / 3f) v = p + (q - p) * (2f / 3f - t) * 6f;
			else v = p;
			return Math.Max(0, Math.Min(255, (int)Math.Round(v * 255f)));
		}
	}

	/// <summary>Converter of a property typed object that holds a primitive value.</summary>
	public class PrimitiveTypeConverter : TypeConverter
	{
	}

	/// <summary>Editor of a property typed object that holds a primitive value.</summary>
	public class PrimitiveTypeUITypeEditor : UITypeEditor
	{
	}

	/// <summary>Editor of a component's About property (shows nothing).</summary>
	public class AboutDialogEditor : UITypeEditor
	{
	}
}

namespace Infragistics.Shared.Serialization
{
	using System.Runtime.Serialization;

	/// <summary>Writes and reads properties of serialized objects.</summary>
	public static class Utils
	{
		/// <summary>Adds the value; an enum goes by its name (Mono's SoapFormatter reads enums back as 0).</summary>
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			info.AddValue(name, value is Enum ? value.ToString() : value);
		}

		/// <summary>Value of the entry as the given type; the default when it can't be had.</summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			object value = entry.Value;
			if (value == null)
				return defaultValue;
			if (type == null || type.IsInstanceOfType(value))
				return value;
			try
			{
				if (type.IsEnum)
				{
					if (value is string)
						return Enum.Parse(type, (string)value);
					return Enum.ToObject(type, value);
				}
				TypeConverter converter = TypeDescriptor.GetConverter(type);
				if (value is string && converter.CanConvertFrom(typeof(string)))
					return converter.ConvertFromInvariantString((string)value);
				return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return defaultValue;
			}
		}
	}
}
