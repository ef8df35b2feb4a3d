/*
 * Holds calendars in a thread-safe collection keyed by file name, and offers lookup by numeric Id
 * and a sorted list of names, scanning under the collection's reader lock each time.
 */
using System.Collections.Generic;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.Calendars
{
	public class CalendarDictionary : ThreadSafeKeyedCollection<string, ICalendar>
	{
		protected override string GetKeyForItem(ICalendar item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item");
			}
			return item.FileName;
		}

		/// <summary>
		/// This is a linear scan that returns the first calendar with a matching Id, or null when
		/// none matches.
		/// </summary>
		public ICalendar GetCalendarById(int id)
		{
			ICalendar result = null;
			using (this.CreateReaderLock())
			{
				foreach (var item in this)
				{
					if (item.Id == id)
					{
						result = item;
						break;
					}
				}
			}
			return result;
		}

		public IEnumerable<string> GetNames()
		{
			List<string> result = new List<string>();
			using (this.CreateReaderLock())
			{
				foreach (var item in this)
				{
					result.Add(item.Name);
				}
			}
			result.Sort();
			return result;
		}
	}
}
