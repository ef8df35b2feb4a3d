/*
 * Holds per-site behavior settings: the constructor sets two of them, while AlwaysAddArc16s and
 * SynchronizeConfiguration stay false until assigned.
 */
using System;


namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the basic behavior of a remote control site
    /// </summary>
    public class GlobalSiteBehavior
    {
        public bool DownloadAllPids { get; set; }
        public Version MinimumFirmwareVersion { get; set; }
        public bool AlwaysAddArc16s { get; set; }
        public bool SynchronizeConfiguration { get; set; }

        /// <summary>
        /// The version is stored as passed, with no check.
        /// </summary>
        public GlobalSiteBehavior(bool downloadAllPids, Version minimumFirmwareVersion)
        {
            DownloadAllPids = downloadAllPids;
            MinimumFirmwareVersion = minimumFirmwareVersion;
        }
    }
}
