// Stand-in (not the maker's code): root Infragistics.Win types that only the ValreVex controls need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
	public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
	public enum DropDownStyle { Default, DropDown, DropDownList }
	public enum ValueListDisplayStyle { Default, DisplayText, Picture, DisplayTextAndPicture, DataValue }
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

namespace Infragistics.Win
{
	/// <summary>Look-ups on a value list that the controls share.</summary>
	internal static class ValueLists
	{
		public static int IndexOfValue(ValueList list, object dataValue)
		{
			for (int i = 0; i < list.ValueListItems.Count; i++) if (Same(list.ValueListItems[i].DataValue, dataValue)) return i;
			return -1;
		}
		/// <summary>Equal values, numbers of different types (an int item for a ushort cell) included.</summary>
		private static bool Same(object a, object b)
		{
			return Equals(a, b) || (a != null && b != null && a.GetType().IsPrimitive && b.GetType().IsPrimitive && a.ToString() == b.ToString());
		}
		public static int IndexOfItem(ValueList list, ValueListItem item)
		{
			for (int i = 0; i < list.ValueListItems.Count; i++) if (list.ValueListItems[i] == item) return i;
			return -1;
		}
		public static int IndexOfText(ValueList list, string text)
		{
			for (int i = 0; i < list.ValueListItems.Count; i++) if (list.ValueListItems[i].DisplayText == text) return i;
			return -1;
		}
		/// <summary>The text shown for a stored value (the value's own text where no item holds it).</summary>
		public static string TextFor(ValueList list, object dataValue)
		{
			int i = IndexOfValue(list, dataValue);
			return i >= 0 ? list.ValueListItems[i].DisplayText : (dataValue == null ? "" : dataValue.ToString());
		}
	}
}
