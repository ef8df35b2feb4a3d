namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary> Specifies a DataLogger's ability to be captured. </summary>
	public enum AbleToCaptureEnum
	{
        /// <summary> Unit is not capable of being captured. </summary>
        Unable = 0,
        /// <summary> Unit is capable of being captured but will require assistance during the firmware update process. </summary>
        AbleWithFirmwareUpdate,
        /// <summary> Unit is capable of being captured. </summary>
		Able,
        /// <summary> Firmware new enough for captures, but the unit's capture setting is not valid for it. </summary>
        NotSet,

        // Names other versions use: no capture at all; firmware too old for captures.
        NoCaptureAvailable = Unable,
        FirmwareNotSupported = AbleWithFirmwareUpdate
	}
}
