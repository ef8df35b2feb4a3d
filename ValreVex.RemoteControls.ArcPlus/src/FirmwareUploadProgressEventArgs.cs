/*
 * Event data for firmware upload progress: a status message plus progress for the current state
 * and for the whole upload, all fixed at construction through private setters.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class FirmwareUploadProgressEventArgs : EventArgs
    {
        public string StatusMessage { get; private set; }
        public double CurrentStateProgress { get; private set; }
        public double OverallProgress { get; private set; }

        public FirmwareUploadProgressEventArgs(string statusMessage, double currentStateProgress, double overallProgress)
        {
            this.StatusMessage = statusMessage;
            this.CurrentStateProgress = currentStateProgress;
            this.OverallProgress = overallProgress;
        }
    }
}
