/*
 * Column names for PTT rows, added to the shared unit columns inherited from Fields; the private
 * constructor leaves only the constants usable.
 */
using System;

namespace ValreVex.AutoPilot.Logging
{
	public class PttFields : Fields
	{
		#region Public Fields

		public const String PttBaseStationId = "PttBaseStationId";
		public const String PttEventId = "PttEventId";
		public const String ChannelNumberField = "ChannelNumber";
		public const String FwdPowerField = "FwdPower";
		public const String RefPowerField = "RefPower";
		public const String PttStatusField = "PttStatus";

		#endregion
		#region Private Constructors

		private PttFields()
		{
		}

		#endregion
	}
}
