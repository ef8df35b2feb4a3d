using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Field names for the "AlarmTypes" table.
	/// </summary>
	/// <seealso cref="AlarmTypesFields"/>
	public class AlarmTypesFields
	{
		#region PUBLIC Constants

		public const String AlarmTypeIDField = "AlarmTypeID";
		public const String AlarmTypeField = "AlarmType";
		public const String AlarmUserTypeField = "AlarmUserType";

		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private AlarmTypesFields()
		{
		}

		#endregion PRIVATE Constructors

		#region PUBLIC Methods

		/// <summary>
		/// Creates a comma separated list of all fields included in the table.
		/// </summary>
		public static String GetCommaSeparatedList()
		{
			// Order is id, type, user type, the same order as each default row's values.
			return AlarmTypeIDField +
				", " +
				AlarmTypeField +
				", " +
				AlarmUserTypeField;
		}

		/// <summary>
		/// Returns the default records for the table.
		/// </summary>
		public static List<String> GetDefaultValues()
		{
			// Both limit types share the user type 'Meter'; the other three user types repeat
			// their own type name.
			List<String> values = new List<String>();
			values.Add("0, 'High Limit', 'Meter'");
			values.Add("1, 'Low Limit', 'Meter'");
			values.Add("2, 'Status', 'Status'");
			values.Add("3, 'System', 'System'");
			values.Add("4, 'User', 'User'");

			return values;
		}

		#endregion PUBLIC Methods
	}
}
