using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Column names and default rows for the status state lookup table.
	/// </summary>
	public class StatusStateFields
	{
		#region PUBLIC Constants

		public const String StatusStateIDField = "StatusStateID";
		public const String StatusStateField = "StatusState";

		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private StatusStateFields()
		{
		}

		#endregion PRIVATE Constructors

		#region INTERNAL Methods
		/// <summary>
		/// Creates a comma separated list of all fields included in the table.
		/// </summary>
		internal static String GetCommaSeparatedColumnList()
		{
			return StatusStateIDField +
				", " +
				StatusStateField;
		}

		/// <summary>
		/// Returns the default records for the table.
		/// </summary>
		public static List<String> GetDefaultValues()
		{
			// Status states use the same -1/0/1 scheme as alarm severity and analog state.
			List<String> values = new List<String>();
			values.Add("-1, 'Normal'");
			values.Add("0, 'Warning'");
			values.Add("1, 'Critical'");

			return values;
		}

		#endregion INTERNAL Methods
	}
}
