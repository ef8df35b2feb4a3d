/*
 * Converts times between UTC, the machine's local time and a named Windows time zone whose rules
 * are read from the registry. GetTimeZoneInformation copies a zone's binary TZI value into
 * TimeZoneInformation, and each conversion wraps it in a new TimeZoneHelper. The helper turns the
 * biases into minute offsets and finds the daylight window around the time being converted.
 * Local-time conversions pass through UTC, and GetTimeZones lists the registry's zones as labels
 * sorted by whole-hour offset.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ValreVex.Core;

/// <summary>
/// There is currently a bug in the framework that will not allow the simple conversion of a time zone 
/// with or without daylight savings to ta new DateTime object. The ToDateTime is supposed to take a time 
/// in one zone and produce a new DateTime object for another given the parameters. It works, but only if daylight 
/// savings is not being followed by the specified time zone.
/// </summary>
public static class TimeZoneConverter
{
    public static DateTime UtcToSiteTime(DateTime utc, string timeZoneName, bool FollowDstRules)
    {
        var timeZone = new TimeZoneHelper(GetTimeZoneInformation(timeZoneName));

        return timeZone.FromUtcTime(utc, FollowDstRules);
    }

    /// <summary>
    /// Unlike UtcToSiteTime, whether daylight time applies here follows the machine's
    /// DynamicDaylightTimeDisabled registry setting, which is read in ToUtcTime.
    /// </summary>
    public static DateTime SiteTimeToUtc(DateTime siteTime, string timeZoneName)
    {
        var timeZone = new TimeZoneHelper(GetTimeZoneInformation(timeZoneName));

        return timeZone.ToUtcTime(siteTime);
    }

    public static DateTime LocalTimeToSiteTime(DateTime localTime, string timeZoneName, bool FollowDstRules)
    {
        return UtcToSiteTime(localTime.ToUniversalTime(), timeZoneName, FollowDstRules);
    }

    public static DateTime SiteTimeToLocalTime(DateTime siteTime, string timeZoneName)
    {
        return SiteTimeToUtc(siteTime, timeZoneName).ToLocalTime();
    }

    public static bool UsesDst(string timeZoneName)
    {
        var info = GetTimeZoneInformation(timeZoneName);
        // Month 0 in the daylight transition means the zone has no daylight rules; a failed lookup
        // also gives 0 here.
        return info.DaylightDate.month != 0;
    }

    private static TimeZoneInformation GetTimeZoneInformation(string standardName)
    {
        try
        {
            // Empty names and names with no subkey fall back to the machine's zone id. If that is
            // missing too, or any step throws, the default struct is returned, with zero biases
            // and no transition month, so conversions act as UTC without daylight time.
            if (string.IsNullOrEmpty(standardName))
            {
                standardName = TimeZoneInfo.Local.Id;
            }

            RegistryKey reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\" + standardName);

            if (reg == null)
            {
                standardName = TimeZoneInfo.Local.Id;
                reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\" + standardName);
            }

            if (reg == null)
            {
                return new TimeZoneInformation();
            }

            // Pins the byte array so PtrToStructure can read it through its address; the handle is
            // freed right after the copy.
            var ptrInfo = GCHandle.Alloc(reg.GetValue("TZI") as byte[], GCHandleType.Pinned);
            var value = (TimeZoneInformation)Marshal.PtrToStructure(ptrInfo.AddrOfPinnedObject(), typeof(TimeZoneInformation));
            ptrInfo.Free();

            return value;
        }
        catch (Exception)
        {
            return new TimeZoneInformation();
        }
    }

    public static TypeConverter.StandardValuesCollection GetTimeZones()
    {
        var reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\");

        if (reg == null)
        {
            return new TypeConverter.StandardValuesCollection(new[] { "No timezones found." });
        }

        var names = reg.GetSubKeyNames();
        var zones = new List<string>();

        foreach (var name in names)
        {
            reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\" + name);
            var ptrInfo = GCHandle.Alloc(reg.GetValue("TZI") as byte[], GCHandleType.Pinned);
            var value = (TimeZoneInformation)Marshal.PtrToStructure(ptrInfo.AddrOfPinnedObject(), typeof(TimeZoneInformation));
            ptrInfo.Free();
            // The label's hour is -Bias/60 with integer division, so Bias 300 gives "-5" and Bias
            // -330 gives "+5", dropping the half hour.
            zones.Add(name + " (" + (-value.Bias / 60).ToString("+#;-#;0") + ":00 UTC)");
        }

        zones.Sort((p1, p2) =>
        {
            try
            {
                // For "Zone (+5:00 UTC)" the substring starts after the last '(' and its length is
                // the span to ')' minus the eight suffix characters, leaving "+5" for int.Parse.
                // Unparseable labels compare as equal, and List.Sort is not stable, so zones with
                // equal offsets keep no set order.
                var a = p1.Substring(p1.LastIndexOf('(') + 1, p1.LastIndexOf(')') - p1.LastIndexOf('(') - (":00 UTC)".Length));
                var b = p2.Substring(p2.LastIndexOf('(') + 1, p2.LastIndexOf(')') - p2.LastIndexOf('(') - (":00 UTC)".Length));

                var first = int.Parse(a);
                var second = int.Parse(b);

                return first.CompareTo(second);
            }
            catch (Exception)
            {
                return 0;
            }
        });

        return new TypeConverter.StandardValuesCollection(zones);
    }

    private class TimeZoneHelper
    {
        public int StandardOffset { get; set; }
        public int DaylightOffset { get; set; }
        public bool UsesDst { get; set; }

        private SystemTime StandardDefinition { get; set; }
        private SystemTime DaylightDefinition { get; set; }

        /// <summary>
        /// Windows biases are minutes added to local time to reach UTC, so the offsets negate them:
        /// Bias 300 with DaylightBias -60 gives StandardOffset -300 and DaylightOffset -240.
        /// </summary>
        public TimeZoneHelper(TimeZoneInformation tzi)
        {
            this.StandardOffset = -(tzi.Bias + tzi.StandardBias);
            this.DaylightOffset = -(tzi.Bias + tzi.DaylightBias);
            this.UsesDst = tzi.DaylightDate.month != 0;

            this.StandardDefinition = tzi.StandardDate;
            this.DaylightDefinition = tzi.DaylightDate;
        }

        /// <summary>
        /// Only month, day, dayOfWeek and the time of day are used; day counts occurrences of
        /// dayOfWeek within the month, with 5 meaning the last one. Month 0 returns MinValue.
        /// </summary>
        private static DateTime GetTransitionDate(SystemTime time, int year)
        {
            if (time.month == 0)
            {
                return DateTime.MinValue;
            }

            var tran = new DateTime(
                year,
                time.month,
                1,
                time.hour,
                time.minute,
                time.second
            );

            if (time.day == 5)
            {
                // Goes to the month's last day, then steps back to the last matching weekday.
                tran = tran.AddMonths(1);
                tran = tran.AddDays(-1);

                while ((int)tran.DayOfWeek != time.dayOfWeek)
                {
                    tran = tran.AddDays(-1);
                }
            }
            else
            {
                // Starting the day before the 1st, steps forward and counts matching weekdays
                // until day of them are seen: day 2 with dayOfWeek 0 stops on the month's second
                // Sunday.
                tran = tran.AddDays(-1);
                var matchingWeekdays = 0;

                while (matchingWeekdays < time.day)
                {
                    tran = tran.AddDays(1);

                    if ((int)tran.DayOfWeek != time.dayOfWeek)
                    {
                        continue;
                    }

                    matchingWeekdays++;
                }
            }

            return tran;
        }

        public DateTime ToUtcTime(DateTime localTime)
        {
            var offsetMinutes = this.StandardOffset;
            //0 is Automatically adjust for Daylight Savings time if defined for region
            //http://support.microsoft.com/kb/914387
            bool AdjustForDaylightSavings = ((int)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation", "DynamicDaylightTimeDisabled", 0)) == 0;
            if (this.UsesDst && AdjustForDaylightSavings)
            {
                DateTime DstStart, DstEnd;
                GetTransitionDates(out DstStart, out DstEnd, localTime);

                // Both bounds are exclusive, so a local time exactly at a transition counts as
                // standard time.
                if (localTime > DstStart && localTime < DstEnd)
                {
                    offsetMinutes = this.DaylightOffset;
                }
            }

            return localTime.AddMinutes(-offsetMinutes);
        }

        public DateTime FromUtcTime(DateTime utcTime, bool UseDst)
        {
            // The standard-time result picks the year whose daylight window applies; the daylight
            // time is then recomputed from the original UTC value.
            var currentTime = utcTime.AddMinutes(this.StandardOffset);

            if (this.UsesDst && UseDst)
            {
                DateTime DstStart, DstEnd;
                GetTransitionDates(out DstStart, out DstEnd, currentTime);

                if (currentTime > DstStart && currentTime < DstEnd)
                {
                    currentTime = utcTime.AddMinutes(this.DaylightOffset);
                }
            }

            return currentTime;
        }

        private void GetTransitionDates(out DateTime start, out DateTime end, DateTime time)
        {
            int year = time.Year;
            start = GetTransitionDate(this.DaylightDefinition, year);
            end = GetTransitionDate(this.StandardDefinition, year);

            // A daylight period that spans the new year: before this year's end it began last
            // year, otherwise it ends next year.
            if (start > end)
            {
                if (time < end)
                    start = GetTransitionDate(this.DaylightDefinition, year - 1);
                else
                    end = GetTransitionDate(this.StandardDefinition, year + 1);
            }
        }
    }

    private struct SystemTime
    {
        public short year;
        public short month;
        public short dayOfWeek;
        public short day;
        public short hour;
        public short minute;
        public short second;
        public short milliseconds;
    }

    /// <summary>
    /// Sequential layout must match the TZI bytes: three int biases, then the standard and daylight
    /// SystemTime fields, in this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct TimeZoneInformation
    {
        public int Bias;
        public int StandardBias;
        public int DaylightBias;

        public SystemTime StandardDate;
        public SystemTime DaylightDate;
    }
}
