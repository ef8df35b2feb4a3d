using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// Field names for the "AnalogState" table.
	/// </summary>
	/// <seealso cref="AnalogStatusFields"/>
	public class AnalogStatusFields
	{
		#region PUBLIC Constants

		public const String AnalogStateIDField = "AnalogStateID";
		public const String AnalogStateField = "AnalogState";

		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private AnalogStatusFields()
		{
		}

		#endregion PRIVATE Constructors

		#region INTERNAL Methods

		/// <summary>
		/// Creates a comma separated list of all fields included in the table.
		/// </summary>
		internal static String GetCommaSeparatedColumnList()
		{
			// Column order matches the (id, name) tuples returned by GetDefaultValues.
			return AnalogStateIDField +
				", " +
				AnalogStateField;
		}

		/// <summary>
		/// Returns the default records for the table.
		/// </summary>
		public static List<String> GetDefaultValues()
		{
			// Analog states use the same -1/0/1 scheme as alarm severity, with -1 meaning Normal.
			List<String> values = new List<String>();
			values.Add("-1, 'Normal'");
			values.Add("0, 'Warning'");
			values.Add("1, 'Critical'");

			return values;
		}

		#endregion INTERNAL Methods
	}
}
