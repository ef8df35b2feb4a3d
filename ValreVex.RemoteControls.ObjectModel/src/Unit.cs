using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Represents a unit containing meter and status channels connected to a site.
	/// </summary>
	[Serializable]
	public abstract class Unit<TSite> : UnitBase where TSite : IRemoteControlSite
	{
		#region Protected constants
		/// <summary>
		///Name of the attribute of the parent node containing the poll period.
		/// </summary>
		protected const string PollRateNode = "PollRate";
		
		/// <summary>
		///Name of the attribute of the parent node containing the configuration poll period.
		/// </summary>
		protected const string ConfigPollRateNode = "ConfigPollRate";
		
		/// <summary>
		///Name of the attribute of the parent node containing the last time this site was polled.
		/// </summary>
		protected const string LastConfigPollNode = "LastConfigPoll";
		
		/// <summary>
		/// Name of the attribute of the parent node containing the password hash for polling.
		/// </summary>
		protected const string PollPasswordHashNode = "PollPasswordHash";
		
		/// <summary>
		///Name of the attribute of the parent node containing the poll port.
		/// </summary>
		protected const string PollPortNode = "PollPort";

		/// <summary>
		/// Name of the attribute of the parent node containing whether poll connect is enabled or not.
		/// </summary>
		protected const string PollEnabledNode = "PollEnabled";

		/// <summary>
		/// Name of the attribute of the parent node containing whether alarms should be downloaded.
		/// This setting affected the PollController behavior of the unit.
		/// This setting is only applied on redesign equipment.
		/// </summary>
		protected const string PollDownloadAlarms = "DownloadAlarms";

		/// <summary>
		/// Name of the parent node containing the saved channel polling options.
		/// </summary>
		protected const string PollChannelsNode = "PollChannels";

		/// <summary>
		/// Name of the meter channel attribute for each node in the parent polling channels node.
		/// </summary>
		protected const string PollMeterChannelNode = "MeterChannel";
		
		/// <summary>
		/// Name of the status channel attribute for each node in the parent polling channels node.
		/// </summary>
		protected const string PollStatusChannelNode = "StatusChannel";
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new instance of Unit.
		/// </summary>
		/// <param name="mySite">The site that the unit is connected to.</param>
    protected Unit(TSite mySite)
      : base(mySite)
		{
			// This MySite, typed TSite, hides UnitBase.MySite. The base constructor sets the base
			// property and this line sets the typed one. Later assigning either one does not
			// update the other.
			MySite = mySite;
		}
		#endregion

		#region Properties
  	/// <summary>
		/// Gets or sets the site that the unit is connected to.
		/// </summary>
    public TSite MySite { get; set;}
		#endregion
	}
}
