namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Knows how to request a calibration value from a device.
	/// </summary>
	public interface ICanCalibrate
	{
		/// <summary>
		/// Calibrates a device with the Calibration value specified.
		/// </summary>
		/// <param name="calibrationValue">The calibration value to use.</param>
		void CalibrateTo(float calibrationValue);
	}
}
