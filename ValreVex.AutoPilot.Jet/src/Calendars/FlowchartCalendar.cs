/*
 * Stores one time of day for each FlowchartCalendarTime in each month, and turns the current
 * month's entry into a DateTime for today. Months are keyed 0 to 11, so January is 0. The
 * parameterless constructor fills every month and every enum value with DateTime.MinValue, so the
 * file constructor only overwrites the entries the file lists. Save writes the same
 * Calendar/ID/Months/Month/CalendarTime layout that the loading constructor reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.Calendars
{
	/// <summary>
	/// Holds the calendar times of each month of the year, read from and saved to an XML file.
	/// </summary>
	public class FlowchartCalendar : Dictionary<int, IDictionary<FlowchartCalendarTime, DateTime>>, ICalendar
	{
		public int Id { get; set; }
		public string FileName { get; set; }
		public string Name
		{
			get { return Path.GetFileNameWithoutExtension(FileName); }
		}

		public DateTime GetActiveCalendarTime(FlowchartCalendarTime calendar)
		{
			DateTime result;

			var today = DateTime.Now;
			today = today.Date;

			var value = DateTime.Now;
			// The month key is Now.Month - 1, so March reads key 2. Only the stored time of day is
			// used, and it is added to today's date.
			value = this[value.Month - 1][calendar];

			result = today.Add(value.TimeOfDay);

			// When the result falls in daylight saving time, the year's daylight delta is added.
			// With a one-hour delta, a stored 06:30 becomes 07:30.
			if (result.IsDaylightSavingTime())
			{
				result += TimeZone.CurrentTimeZone.GetDaylightChanges(result.Year).Delta;
			}
			
			return result;
		}

		public FlowchartCalendar()
		{
			for (int index = 0; index < 12; index++)
			{
				var times = new Dictionary<FlowchartCalendarTime, DateTime>();
				foreach (FlowchartCalendarTime value in Enum.GetValues(typeof(FlowchartCalendarTime)))
				{
					times.Add(value, DateTime.MinValue);
				}
				
				this.Add(index, times);
			}
		}

		public FlowchartCalendar(string fileName)
			: this()
		{
			try
			{
				this.FileName = fileName;
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);

				this.Id = XmlProcessor.ReadValue(doc.DocumentElement, "ID", 0);
				var months = doc.DocumentElement.SelectSingleNode("Months");
				if (months != null)
				{
					foreach (XmlNode month in months.ChildNodes)
					{
						// The Number attribute is used directly as the key, so the file must use 0
						// to 11. Any other number finds no month, throws, and ends up as the
						// IOException below.
						var index = int.Parse(XmlProcessor.ReadAttribute(month, "Number"));
						foreach (XmlNode monthCalendar in month.ChildNodes)
						{
							var calendar = (FlowchartCalendarTime)(int.Parse(XmlProcessor.ReadAttribute(monthCalendar, "Calendar")));
							var value = DateTime.Parse(monthCalendar.InnerText);
							this[index][calendar] = value;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every load or parse failure, such as a missing attribute or a bad date, surfaces
				// as IOException, which CalendarManager.Load catches and logs.
				throw new IOException("Error reading calendar file.", ex);
			}
		}

		public override string ToString()
		{
			string result = "Unnamed calendar";
			if (!string.IsNullOrEmpty(this.FileName))
			{
				try
				{
					result = Path.GetFileNameWithoutExtension(this.FileName);
				}
				catch (ArgumentException)
				{
				}
			}
			return result;
		}

		public void Save()
		{
			this.Save(this.FileName);
		}

		public void Save(string fileName)
		{
			using (BufferedXmlWriter writer = new BufferedXmlWriter())
			{
				writer.WriteStartElement("Calendar");

				writer.WriteElementString("ID", this.Id.ToString());
				writer.WriteStartElement("Months");
				foreach (var month in this)
				{
					writer.WriteStartElement("Month");
					writer.WriteAttributeString("Number", month.Key.ToString());
					foreach (var time in month.Value)
					{
						writer.WriteStartElement("CalendarTime");
						writer.WriteAttributeString("Calendar", ((int)time.Key).ToString());
						// The "o" round-trip format is written so that DateTime.Parse in the
						// loading constructor reads the value back.
						writer.WriteString(time.Value.ToString("o"));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.Save(fileName);
			}
		}
	}
}

namespace ValreVex.AutoPilot.Jet
{
	public enum FlowchartCalendarTime
	{
		PreSunrise,
		Sunrise,
		Sunset,
		PostSunset,
		User1,
		User2
	}
}
