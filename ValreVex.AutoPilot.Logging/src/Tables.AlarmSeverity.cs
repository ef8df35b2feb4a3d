using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Field names for the "AlarmSeverity" table.
	/// </summary>
	/// <seealso cref="AlarmSeverityFields"/>
	public class AlarmSeverityFields
	{
		#region PUBLIC Constants

		public const String AlarmSeverityIDField = "AlarmSeverityID";
		public const String AlarmSeverityField = "AlarmSeverity";

		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private AlarmSeverityFields()
		{
		}

		#endregion PRIVATE Constructors

		#region INTERNAL Methods

		/// <summary>
		/// Creates a comma separated list of all fields included in the table.
		/// </summary>
		internal static String GetCommaSeparatedList()
		{
			// Column order must match the value order of each default row below, because every row
			// is spliced positionally after this list.
			return AlarmSeverityIDField +
				", " +
				AlarmSeverityField;
		}

		/// <summary>
		/// Returns the default records for the table.
		/// </summary>
		internal static IEnumerable<Object> GetDefaultValues()
		{
			// Each string is a ready-made SQL value tuple (id, name). The ids follow the severity
			// numbering used elsewhere, where -1 means Normal.
			List<String> values = new List<String>();
			values.Add("-1, 'Normal'");
			values.Add("0, 'Warning'");
			values.Add("1, 'Critical'");

			return values;
		}

		#endregion INTERNAL Methods
	}
}
