/*
 * Column names for the virtual channel tables. VirtualStatusChangeFields does not derive from
 * Fields; it declares its own timestamp and offset names with the same text.
 * VirtualTelemetryFields inherits all of them and adds the meter column.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	#region Fields Classes
	public class VirtualStatusChangeFields
	{
		public const String TimestampField = "UTCDateTime";
		public const String TimeZoneOffsetField = "TimeZoneOffset";
		public const String ChannelNameField = "ChannelName";
		public const String StatusMessageField = "StatusMessage";
		public const String StatusValueField = "StatusValue";

		/// <summary>
		/// The constructor is protected so that VirtualTelemetryFields can derive from this class
		/// while other code cannot create it directly.
		/// </summary>
		protected VirtualStatusChangeFields()
		{
		}
	}

	// This class defines the database fields used in the VirtualTelemetry table.
	public class VirtualTelemetryFields : VirtualStatusChangeFields
	{
		#region PUBLIC Constants

		public const String MeterValueField = "MeterValue";
		#endregion PUBLIC Constants

		#region PRIVATE Constructors

		private VirtualTelemetryFields()
		{
		}

		#endregion PRIVATE Constructors
	}
	#endregion Fields Classes
}
