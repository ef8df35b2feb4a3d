/*
 * Keeps one shared calendar collection for the process, which Load fills from the files of a
 * folder. Load clears and refills the collection under the writer lock, so readers never see a
 * half-built set. Each file is parsed by FlowchartCalendar, and a file that fails is logged and
 * skipped without stopping the load. The other methods give the next free Id and find a calendar
 * by name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.Calendars
{
	public static class CalendarManager
	{
		private static CalendarDictionary s_calendars = new CalendarDictionary();

		public static CalendarDictionary Calendars
		{
			get { return s_calendars; }
		}

		public static void Load(string folder)
		{
			using (Calendars.CreateWriterLock())
			{
				Calendars.Clear();

				foreach (var fileName in Directory.GetFiles(folder))
				{
					try
					{
						Calendars.Add(new FlowchartCalendar(fileName));
					}
					catch (ArgumentException ae)
					{
						ApplicationLog.WriteEntry(EventLogEntryType.Error, fileName, "Unable to read calendar. Duplicate ID.");
					}
					catch (IOException ioe)
					{
						ApplicationLog.WriteEntry(EventLogEntryType.Error, string.Format("{0}\r\n\r\n{1}", fileName, ioe), string.Format("Unable to read calendar. {0}.", ioe.Message));
					}
				}
			}
		}

		/// <summary>
		/// The result is one past the highest Id, so Ids 2, 5 and 3 give 6. Gaps are not reused,
		/// and an empty set gives 1.
		/// </summary>
		public static int FindNextID()
		{
			List<int> ids = new List<int>();
			foreach (var cal in Calendars)
			{
				ids.Add(cal.Id);
			}

			ids.Sort();

			if (ids.Count <= 0)
			{
				return 1;
			}

			return ids[ids.Count - 1] + 1;
		}

		public static ICalendar FindCalendar(string name)
		{
			ICalendar result = null;
			// The name maps to <name>.xml in the user's custom calendars folder and is compared
			// with each FileName, ignoring case.
			string fileName = Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.UserCustomCalendarsFolder], name + ".xml");
			using (Calendars.CreateReaderLock())
			{
				foreach (var cal in Calendars)
				{
					if (cal.FileName.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
					{
						result = cal;
						break;
					}
				}
			}
			return result;
		}
	}
}
