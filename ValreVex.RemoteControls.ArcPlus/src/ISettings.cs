using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Contract for a configuration object backed by ArcData. PidChannelNumber selects which
	/// channel's entries it reads and writes. PrepareData is called before the object is sent to
	/// the unit.
	/// </summary>
	public interface ISettings
	{
        /// <summary>
        /// Gets the name of the arc data.
        /// </summary>
        /// <value>
        /// The name of the arc data.
        /// </value>
        PidDictionary ArcData { get; }
        /// <summary>
        /// Gets the PID channel number.
        /// </summary>
        /// <value>
        /// The PID channel number.
        /// </value>
        ushort PidChannelNumber { get; }
        /// <summary>
        /// Refreshes the data on the configuration object.
        /// </summary>
        void RefreshData();
        /// <summary>
        /// Creates the default data.
        /// </summary>
        void CreateDefaultData();
        /// <summary>
        /// Called when preparing an object for sending to the ArcPlus unit.
        /// This method is generally implemented to create alarm or macro configuration data.
        /// </summary>
        void PrepareData();
	}
}
