namespace ValreVex.AutoPilot.Jet {

	using System;

	/// <summary>
	/// Specifies schedule settings for an <see cref="ActiveFlowchart"/>.
	/// </summary>
	public class FlowchartSchedule : IFlowchartSchedule {

		#region Public Properties

		/// <summary>
		/// Specifies the schedule type to use.
		/// </summary>
		public ScheduleType Schedule { get; set; }

		/// <summary>
		/// Specifies the time interval used to run at specific time intervals or a time if Schedule is set to FlowchartScheduleType.Time.
		/// </summary>
		public int Interval { get; set; }

		/// <summary>
		/// Returns this <see cref="FlowchartSchedule"/>'s current flowchart.
		/// </summary>
		public ActiveFlowchart MyFlowchart { get; private set; }

		/// <summary>
		/// Specifies the last time this flowchart ran after system reboot.
		/// </summary>
		public DateTime LastRun { get; set; }

		/// <summary>
		/// Indicates whether or not a flowchart is dirty.
		/// </summary>
		public bool Dirty { get; set; }

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Called when a schedule is created.
		/// </summary>
		/// <param name="myFlowchart">The flowchart this schedule belongs to.</param>
		public FlowchartSchedule(ActiveFlowchart myFlowchart) {
			MyFlowchart = myFlowchart;
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Returns a text representation of this object.
		/// </summary>
		public override string ToString() {

			// Interval is interpreted differently for each schedule type: milliseconds for
			// Interval, seconds after midnight for Time, and a calendar event code in its low 16
			// bits for Calendar.
			var result = "";

			switch (Schedule) {
				case ScheduleType.AtStartup:
					result = "At startup";
					break;
				case ScheduleType.Calendar:
					// Only the low 16 bits select the calendar event; e.g. 0x00020003 gives the
					// same description as 0x0003.
					result = "At " + GetCalendarDescription((FlowchartCalendarTime)(Interval & 0xFFFF));
					break;
				case ScheduleType.Interval:
					result = "Every " + GetIntervalDescription(Interval);
					break;
				case ScheduleType.Time:
					result = "At " + GetTimeDescription(Interval);
					break;
				case ScheduleType.OnDemand:
					result = "On demand";
					break;
				default:
					result = "[Unknown]";
					break;
			}

			return result;

		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Returns the descriptive interval string lengths.
		/// </summary>
		private static string GetIntervalDescription(int interval) {

			// The largest whole unit is chosen: 7200000 gives "2 hour(s)", 90000 gives "90
			// second(s)" because it is not a whole number of minutes, and 0 gives "0 hour(s)".
			string result;

			// Hour?
			if (interval % (60 * 60 * 1000) == 0) {
				result = (interval / (60 * 60 * 1000)) + " hour(s)";
			// Minute?
			} else if (interval % (60 * 1000) == 0) {
				result = (interval / (60 * 1000)) + " minute(s)";
			// Otherwise, second
			} else {
				// Sub-second remainders are truncated, so 1500 shows as "1 second(s)".
				result = (interval / 1000) + " second(s)";
			}

			return result;

		}

		/// <summary>
		/// Returns the am/pm format style for the specified value.
		/// </summary>
		private static string GetTimeDescription(int value) {

			// Value is seconds since midnight, e.g. 45000 is 12:30 PM, formatted in the current
			// culture's short time style.
			var result = DateTime.Now;
			result = result.Date;
			result = result.AddSeconds(value);

			return result.ToShortTimeString();

		}

		/// <summary>
		/// Returns the user-friendly description for a given calendar event time.
		/// </summary>
		private static string GetCalendarDescription(FlowchartCalendarTime value) {

			string result;

			switch (value) {
			case FlowchartCalendarTime.PreSunrise:
				result = "Pre-Sunrise";
				break;
			case FlowchartCalendarTime.Sunrise:
				result = "Sunrise";
				break;
			case FlowchartCalendarTime.Sunset:
				result = "Sunset";
				break;
			case FlowchartCalendarTime.PostSunset:
				result = "Post-Sunset";
				break;
			case FlowchartCalendarTime.User1:
				result = "User 1";
				break;
            case FlowchartCalendarTime.User2:
                result = "User 2";
                break;
			default:
				result = "[Unknown]";
				break;
			}

			return result;

		}

		#endregion Private Methods

	}

}
