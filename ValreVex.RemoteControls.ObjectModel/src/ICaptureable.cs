using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A unit whose telemetry can be captured, either on demand or by scheduled background
    /// downloads.
    /// </summary>
    public interface ICaptureable : IUnit
    {
        /// <summary>
		/// Specifies this units ability to be captured.
		/// <para>Let the UI know what, if any, issues need to be addressed before initiating a data capture.</para>
		/// </summary>
		AbleToCaptureEnum AbleToCapture { get; }
		/// <summary>
		/// Specifies the minimum firmware version required by the device to be captured.
		/// </summary>
		Version MinimumVersion { get; }

        /// <summary>
        /// Whether to download device captures in the background on a schedule.
        /// </summary>
        bool DownloadCapturesEnabled { get; set; }
        /// <summary>
        /// The interval (in minutes) between scheduled device capture downloads.
        /// </summary>
        int DownloadCapturesInterval { get; set; }
        /// <summary>
        /// The UTC time when the last device capture download occured.
        /// </summary>
        DateTime LastCaptureDownloadTime { get; set; }
        /// <summary>
        /// The UTC time when the next device capture download should occur.
        /// </summary>
        DateTime NextCaptureDownloadTime { get; set; }
        /// <summary>
        /// True if the most recent device capture download attempt succeeded. False if it failed.
        /// </summary>
        bool LastCaptureDownloadSucceeded { get; set; }
		/// <summary>
		/// TakeCapture asks the unit for a new capture, and GetCaptureSnapshots returns the
		/// snapshots held for the unit.
		/// </summary>
		List<TelemetrySnapshot> GetCaptureSnapshots();
		void TakeCapture();
    }
}
