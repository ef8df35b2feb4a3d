/*
 * Packs a calendar id and a calendar time into one int and unpacks it again, and looks up a
 * calendar's current time either by that packed value or by name.
 */
using System;
using ValreVex.AutoPilot.Jet.Calendars;

namespace ValreVex.AutoPilot.Jet.Engine {
    
    public static class JetTime {
        public static int GetCalendarIntervalValue(int calendarId, FlowchartCalendarTime calendarTime) {
            // The id's low 16 bits go to the high half and the time's low 16 bits to the low half:
            // id 3 with time 2 gives 3 << 16 | 2 = 196610.
            return (calendarId & 0xFFFF) << 16 | ((int) calendarTime & 0xFFFF);
        }

        public static void ParseCalendarIntervalValue(
            int interval,
            out int calendarId,
            out FlowchartCalendarTime calendarTime
            ) {
            // Reverses the packing: 196610 >> 16 is 3 and 196610 & 0xFFFF is 2. The round trip
            // holds for ids 0 to 32767.
            calendarId = interval >> 16;
            calendarTime = (FlowchartCalendarTime) (interval & 0xFFFF);
        }

        public static DateTime GetCurrentCalendarTime(int value) {
            int index;
            FlowchartCalendarTime calendarTime;
            ParseCalendarIntervalValue(value, out index, out calendarTime);
            ICalendar calendar = CalendarManager.Calendars.GetCalendarById(index);
            // A calendar that can't be found yields DateTime.MinValue rather than an exception.
            if (calendar == null) {
                return DateTime.MinValue;
            }
            return calendar.GetActiveCalendarTime(calendarTime);
        }

        public static DateTime GetCurrentCalendarTime(string calendarName, FlowchartCalendarTime calendarTime) {
            ICalendar calendar = CalendarManager.FindCalendar(calendarName);
            if (calendar == null) {
                return DateTime.MinValue;
            }
            return calendar.GetActiveCalendarTime(calendarTime);
        }

        public static DateTime GetMinuteTime(DateTime value) {
            // Drops the seconds and smaller parts, so 10:15:42 becomes 10:15:00.
            return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
        }

        public static DateTime GetMinuteTimeToday(DateTime value) {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, value.Hour, value.Minute, 0);
        }
    }
}
