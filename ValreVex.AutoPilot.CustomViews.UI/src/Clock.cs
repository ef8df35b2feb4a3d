/*
 * Shows the current time in a chosen time zone on a label, refreshed by a Windows Forms timer. The
 * constructor applies default settings, draws the time once and starts the timer. On each tick,
 * UpdateTime converts local time to UTC, then to the zone named in TimeZoneName, and writes the
 * formatted result to Caption. ClockData holds the settings for JSON storage, and
 * TimeZoneStringConverter fills the property grid drop-down with zone names.
 */
#region Using directives

using System;
using System.Windows.Forms;
using ValreVex.Core;
using System.Drawing;
using ValreVex.Core.UI.Design;
using System.CodeDom;
using System.ComponentModel;
using ValreVex.AutoPilot.CustomViews;
using Newtonsoft.Json;

#endregion

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>Storage for custom view "Clock" objects.</summary>
	public class ClockData : LabelData
	{
		/// <summary>
		/// Caption is rebuilt from the clock on every tick, so it is left out of the JSON.
		/// </summary>
		[JsonIgnore]
		public override string Caption { get; set; }

		public virtual string Format { get; set; }

		public virtual bool FollowDstRules { get; set; }

		public virtual string TimeZoneName { get; set; }

		public virtual int RefreshRate { get; set; }
	}

	#region TimeZoneStringConverter for Clock
	// Converter class for displaying and picking valid time zone
	// strings at DesignTime.
	public class TimeZoneStringConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the property grid offer a drop-down list instead of free text
			// only.
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return TimeZoneConverter.GetTimeZones();
		}
	}
	#endregion

	[
	ToolboxName("Clock"),
	ToolboxBitmap(typeof(Clock), @"ToolboxIcons.Clock.ico"),
	HideProperty("Caption")
	]
	public class Clock : Label
	{
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Specifies how the date/time is displayed, such as hh:mm:ss.")
		]
		public virtual string Format
		{
			get
			{
				return m_format;
			}
			set
			{
				m_format = value;
			}
		}
		public virtual string GetDefaultFormat()
		{
			return "";
		}
		public virtual void ResetFormat() { Format = GetDefaultFormat(); }
		public virtual bool ShouldSerializeFormat() { return !(Format == GetDefaultFormat()); }

		// Calculated from offset of TimeZoneOffset and standard time now
		public virtual int TimeZoneOffset
		{
			set
			{
				// If no case below matches, the search keeps the local standard zone name.
				string sSearchName = TimeZone.CurrentTimeZone.StandardName;
				TimeSpan jOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
				// GetUtcOffset includes daylight saving, so one hour is removed to get the
				// standard offset.
				if (DateTime.Now.IsDaylightSavingTime())
				{
					jOffset = jOffset.Add(new TimeSpan(-1, 0, 0));
				}
				// The sum is the local standard offset plus the given value, with the cast
				// truncating fractional hours. Example: local standard −5 plus value −3 gives −8,
				// which selects Pacific Standard Time.
				switch ((int)jOffset.TotalHours + value)
				{
					case -5:
						sSearchName = "Eastern Standard Time";
						break;
					case -6:
						sSearchName = "Central Standard Time";
						break;
					case -7:
						sSearchName = "Mountain Standard Time";
						break;
					case -8:
						sSearchName = "Pacific Standard Time";
						break;
				}
				TypeConverter.StandardValuesCollection jZones = TimeZoneConverter.GetTimeZones();
				int iZoneIndex;
				for (iZoneIndex = 0; iZoneIndex < jZones.Count; iZoneIndex++)
				{
					// The first listed zone whose text begins with the name wins; if none matches,
					// TimeZoneName is left unchanged.
					if (((string)jZones[iZoneIndex]).StartsWith(sSearchName))
					{
						TimeZoneName = (string)jZones[iZoneIndex];
						return;
					}
				}
			}
		}

		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Does this time zone follow the DST rules?"),
		System.ComponentModel.DisplayName("Follow DST Rules")
		]
		public virtual bool FollowDstRules
		{
			get
			{
				return m_followDstRules;
			}
			set
			{
				m_followDstRules = value;
			}
		}
		[
		System.ComponentModel.TypeConverter(typeof(TimeZoneStringConverter)),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("The name of the timezone of the clock.  Blank is the local timezone."),
		System.ComponentModel.DisplayName("Time Zone Name")
		]
		public virtual string TimeZoneName
		{
			get
			{
				return m_timeZoneName;
			}
			set
			{
				m_timeZoneName = value;
			}
		}
		public virtual int GetDefaultTimeZoneOffset()
		{
			return 0;
		}

		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("The frequency with which the clock updates (in ms)."),
		System.ComponentModel.DisplayName("Refresh Rate")
		]
		public virtual int RefreshRate
		{
			get
			{
				return m_refreshRate;
			}
			set
			{
				// Sanity Check
				if (value <= 0)
				{
					value = 50;
				}
				if (value > 1000)
				{
					value = 1000;
				}
				
				m_refreshRate = value;
				// Applies the new interval to the running timer right away.
				m_timer.Interval = m_refreshRate;
			}
		}
		public virtual int GetDefaultRefreshRate()
		{
			return 500;
		}
		public virtual void ResetRefreshRate() { RefreshRate = GetDefaultRefreshRate(); }
		public virtual bool ShouldSerializeRefreshRate() { return !(RefreshRate == GetDefaultRefreshRate()); }
		/// <summary>
		/// Field initializers run before the constructor body, so the timer exists when
		/// ResetRefreshRate sets its interval.
		/// </summary>
		private Timer m_timer = new Timer();
		private string m_format = "";
		private int m_refreshRate = 500;
		private bool m_followDstRules = true;
		private string m_timeZoneName = "";

		public Clock()
		{
			ResetFormat();
			ResetRefreshRate();
			// Fills the caption at once instead of waiting for the first tick.
			UpdateTime();
			m_timer.Interval = RefreshRate;
			m_timer.Tick += new EventHandler(m_timer_Tick);
			m_timer.Start();
		}

		private void m_timer_Tick(object sender, EventArgs e)
		{
			UpdateTime();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is stopped and unhooked so a late tick cannot update a disposed
				// control.
				m_timer.Stop();
				m_timer.Tick -= new EventHandler(m_timer_Tick);
				m_timer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void UpdateTime()
		{
			try
			{
				DateTime jTime = DateTime.Now;
				string sStandardName = "";

				// Determine the standard name the user entered as a parameter
				if (TimeZoneName.LastIndexOf(')') != -1)
				{
					// Keeps the text before the last '(' minus the space before it, for example
					// "Name (x)" becomes "Name". If TimeZoneName is empty, sStandardName stays
					// empty, the same value passed for the default zone in the first conversion.
					sStandardName = TimeZoneName.Substring(0, TimeZoneName.LastIndexOf('(') - 1);
				}

				// Convert from the current time to UTC, using the default time zone.
				jTime = TimeZoneConverter.SiteTimeToUtc(jTime, "");

				// Convert from the UTC to the new time zone and whether the new time zone should use DST
				jTime = TimeZoneConverter.UtcToSiteTime(jTime, sStandardName, m_followDstRules);
				// An empty Format falls back to the culture's long time pattern.
				if (Format.Length == 0)
				{
					Caption = jTime.ToLongTimeString();
				}
				else
				{
					Caption = jTime.ToString(Format);
				}
			}
			catch (Exception)
			{
				// Any failure shows "ERROR". Setting the caption is guarded too, so a tick never
				// throws.
				try
				{
					Caption = "ERROR";
				}
				catch { }
			}
		}
	}
}
