// Stand-in (not the maker's code): root Infragistics.Win types that only the ValreVex controls need.
// Types that the core stand-in (stubcore) also writes are dropped from here when it lands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, InsetSoft, Raised, RaisedSoft, Etched, Rounded1, Rounded4, TwoColor, WindowsVista }
	public enum UIElementButtonStyle { Default, Borderless, Button, Button3D, Flat, Office2007ScrollbarButton, ScenicRibbonButton, WindowsVistaButton, Office2003ToolbarButton, OfficeXPToolbarButton, PopupBorderless, PopupSoft, Button3DOldStyle, FlatBorderless, ButtonSoft, ButtonSoftExtended, Office2007RibbonButton, VisualStudio2005Button, WindowsXPCommandButton }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump, GlassTop20, GlassTop37, GlassTop50, GlassBottom20, GlassBottom37, GlassBottom50, GlassLeft20, GlassLeft37, GlassLeft50, GlassRight20, GlassRight37, GlassRight50, VerticalWithGlassTop50, VerticalWithGlassBottom50, VerticalWithGlassLeft50, VerticalWithGlassRight50, HorizontalWithGlassTop50 }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
	public enum DropDownStyle { Default, DropDown, DropDownList }
	public enum ValueListDisplayStyle { Default, DisplayText, Picture, DisplayTextAndPicture, DataValue }

	/// <summary>Font settings of an appearance.</summary>
	public class FontData
	{
		public string Name { get; set; }
		public float SizeInPoints { get; set; }
		public DefaultableBoolean Bold { get; set; }
		public DefaultableBoolean Italic { get; set; }
		public DefaultableBoolean Underline { get; set; }
		public DefaultableBoolean Strikeout { get; set; }
	}

	public abstract class AppearanceBase
	{
		public virtual Color BackColor { get; set; }
		public virtual Color BackColor2 { get; set; }
		public virtual Color ForeColor { get; set; }
		public virtual Color BorderColor { get; set; }
		public virtual object Image { get; set; }
		public virtual GradientStyle BackGradientStyle { get; set; }
		public virtual GradientAlignment BackGradientAlignment { get; set; }
		public virtual TextTrimming TextTrimming { get; set; }
		public virtual HAlign TextHAlign { get; set; }
		public virtual VAlign TextVAlign { get; set; }
		public virtual HAlign ImageHAlign { get; set; }
		public virtual VAlign ImageVAlign { get; set; }
		public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); } }
		private FontData m_font = new FontData();
		public FontData FontData { get { return m_font; } }
	}

	public class Appearance : AppearanceBase
	{
		public Appearance() { }
		public Appearance(string key) { Key = key; }
		public string Key { get; set; }
	}

	/// <summary>One entry of a value list: a stored value and the text shown for it.</summary>
	public class ValueListItem
	{
		public ValueListItem() { }
		public ValueListItem(object dataValue) { DataValue = dataValue; }
		public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
		public object DataValue { get; set; }
		private string m_text;
		public string DisplayText { get { return m_text ?? (DataValue == null ? "" : DataValue.ToString()); } set { m_text = value; } }
		public object Tag { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public override string ToString() { return DisplayText; }
	}

	public class ValueListItemsCollection : List<ValueListItem>
	{
		public ValueListItem Add(object dataValue) { var i = new ValueListItem(dataValue); Add(i); return i; }
		public ValueListItem Add(object dataValue, string displayText) { var i = new ValueListItem(dataValue, displayText); Add(i); return i; }
		public ValueListItem ValueListItemFor(object dataValue) { return Find(i => Equals(i.DataValue, dataValue)); }
	}

	/// <summary>A list of value/text pairs that editors and grid columns show as a drop-down.</summary>
	public class ValueList
	{
		public ValueList() { }
		public ValueList(int key) { Key = key.ToString(); }
		public string Key { get; set; }
		public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
		public ValueListDisplayStyle DisplayStyle { get; set; }
		public bool ScaleItemImage { get; set; }
		/// <summary>The index of the chosen item (-1 for none), for editors that show the list.</summary>
		public int SelectedIndex { get; set; } = -1;
		public ValueListItem SelectedItem { get { return SelectedIndex >= 0 && SelectedIndex < ValueListItems.Count ? ValueListItems[SelectedIndex] : null; } }
		public Appearance Appearance { get; set; } = new Appearance();
		/// <summary>The text shown for a stored value (the value's own text where no item holds it).</summary>
		public string GetText(object dataValue)
		{
			var item = ValueListItems.ValueListItemFor(dataValue);
			return item != null ? item.DisplayText : (dataValue == null ? "" : dataValue.ToString());
		}
	}
}

namespace Infragistics.Win
{
	public enum SaveSettingsFormat { Binary, Xml }
}

namespace Infragistics.Shared
{
	/// <summary>Base of the keyed collections of sub-objects.</summary>
	public abstract class KeyedSubObjectsCollectionBase
	{
	}
}

namespace Infragistics.Win
{
	/// <summary>A time zone of the machine, as the time-zone editor lists them.</summary>
	public class TimeZoneInfo
	{
		private readonly System.TimeZoneInfo m_zone;
		private TimeZoneInfo(System.TimeZoneInfo zone) { m_zone = zone; }
		public string StandardName { get { return m_zone.StandardName; } }
		public string DaylightName { get { return m_zone.DaylightName; } }
		public string DisplayName { get { return m_zone.DisplayName; } }
		/// <summary>The zone's offset from UTC, without daylight saving.</summary>
		public TimeSpan UtcOffset { get { return m_zone.BaseUtcOffset; } }
		public static TimeZoneInfo CurrentTimeZone { get { return new TimeZoneInfo(System.TimeZoneInfo.Local); } }
		public static IEnumerable<TimeZoneInfo> TimeZones
		{
			get { foreach (System.TimeZoneInfo z in System.TimeZoneInfo.GetSystemTimeZones()) yield return new TimeZoneInfo(z); }
		}
		public override string ToString() { return DisplayName; }
	}
}
