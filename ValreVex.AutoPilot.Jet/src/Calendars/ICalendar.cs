/*
 * Describes a file-backed calendar: month-keyed calendar times plus an Id, a file name, a name,
 * today's active time and saving.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.Jet.Calendars
{
	public interface ICalendar : IDictionary<int, IDictionary<FlowchartCalendarTime, DateTime>>
	{
		int Id { get; set; }
		string FileName { get; set; }
		string Name { get; }
		DateTime GetActiveCalendarTime(FlowchartCalendarTime calendar);

		void Save(string fileName);
		void Save();
	}
}
