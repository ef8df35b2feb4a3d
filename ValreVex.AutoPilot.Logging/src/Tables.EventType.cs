/*
 * Holds the column names and default rows of the EventType lookup table.
 * GetCommaSeparatedColumnList names the ID, name and user type columns in that order.
 * GetDefaultValues returns one string per row, holding those three values in the same order, with
 * text values already in single quotes.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	public class EventTypeFields
	{
		#region PUBLIC Constants

		public const String EventTypeIDField = "EventTypeID";
		public const String EventTypeField = "EventType";
		public const String EventUserTypeField = "EventUserType";

		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private EventTypeFields()
		{
		}

		#endregion PRIVATE Constructors

		#region INTERNAL Methods

		/// <summary>
		/// Creates a comma separated list of all fields included in the table.
		/// </summary>
		internal static String GetCommaSeparatedColumnList()
		{
		    // Yields "EventTypeID, EventType, EventUserType".
		    return EventTypeIDField + ", " +
                   EventTypeField + ", " +
                   EventUserTypeField;
		}

        /// <summary>
        /// Returns the default records for the table.
        /// </summary>
	    public static List<String> GetDefaultValues()
	    {
		    // IDs are not contiguous. Rows 0 to 17 are 'General', except row 0, which is 'User';
		    // separate blocks of 'Warning' and 'Error' rows follow.
		    List<String> values = new List<String>();

		    values.Add( "0, 'None', 'User'" );
		    values.Add( "1, 'Macro Start', 'General'" );
		    values.Add( "2, 'Macro Text', 'General'" );
		    values.Add( "3, 'Macro Stop', 'General'" );
		    values.Add( "4, 'IO unit First Online', 'General'" );
		    values.Add( "5, 'IO unit back Online', 'General'" );
		    values.Add( "6, 'Clear Alarm', 'General'" );
		    values.Add( "7, 'Cleared All System Alarms', 'General'" );
		    values.Add( "8, 'Login TCP', 'General'" );
		    values.Add( "9, 'Login ESI', 'General'" );
		    values.Add( "10, 'Logout TCP', 'General'" );
		    values.Add( "11, 'Logout ESI', 'General'" );
		    values.Add( "12, 'Reboot', 'General'" );
		    values.Add( "13, 'Maintenance Mode', 'General'" );
		    values.Add( "14, 'New Firmware', 'General'" );
		    values.Add( "15, 'Configuration Change', 'General'" );
		    values.Add( "16, 'No Email Address', 'General'" );
		    values.Add( "17, 'SMTP Error', 'General'" );
		    // The 'Warning' rows start here; their IDs jump from 21847 to 21878.
		    values.Add( "21845, 'Value Change', 'Warning'" );
		    values.Add( "21846, 'Limit Reached', 'Warning'" );
		    values.Add( "21847, 'Link Lost', 'Warning'" );
		    values.Add( "21878, 'Link Established', 'Warning'" );
		    values.Add( "21879, 'Unit Lost', 'Warning'" );
		    values.Add( "21880, 'Alarm', 'Warning'" );
		    // The 'Error' rows start here and run consecutively up to 43701.
		    values.Add( "43690, 'IO Failure', 'Error'" );
		    values.Add( "43691, 'Menu Failue', 'Error'" );
		    values.Add( "43692, 'Macro Failure', 'Error'" );
		    values.Add( "43693, 'Comm Failure', 'Error'" );
		    values.Add( "43694, 'Config Failure', 'Error'" );
		    values.Add( "43695, 'Clock Failure', 'Error'" );
		    values.Add( "43696, 'Unable to Save Config', 'Error'" );
		    values.Add( "43697, 'Unable to Save Alarms', 'Error'" );
		    values.Add( "43698, 'Unable to Save Events', 'Error'" );
		    values.Add( "43699, 'IO Interrupt', 'Error'" );
		    values.Add( "43700, 'Task Frozen', 'Error'" );
		    values.Add( "43701, 'Backup ESI Failure', 'Error'" );
		    // The last row is also 'Error' but lies outside the consecutive block.
		    values.Add( "56797, 'Divide Zero Error', 'Error'" );

		    return values;
	    }
		#endregion INTERNAL Methods
	}
}
