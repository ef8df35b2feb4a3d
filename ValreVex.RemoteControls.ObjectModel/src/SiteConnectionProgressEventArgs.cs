/*
 * Reports connection progress as a message and a fraction from 0 to 1.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class SiteConnectionProgressEventArgs : EventArgs
    {
        public double Progress { get; protected set; }
        public string Message { get; protected set; }


        public SiteConnectionProgressEventArgs(string message)
            : this(message, 0)
        {
        }


        public SiteConnectionProgressEventArgs(string message, double progress)
        {
            // Out-of-range values are clamped: 1.5 becomes 1 and -0.2 becomes 0; NaN fails both
            // tests and is kept.
            if (progress > 1)
                progress = 1;

            if (progress < 0)
                progress = 0;

            Progress = progress;
            Message = message;
        }
    }

}
