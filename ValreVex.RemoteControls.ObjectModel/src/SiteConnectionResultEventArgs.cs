/*
 * Pairs a connection attempt's outcome with a message for SiteConnectionResult handlers; both are
 * set only at construction.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class SiteConnectionResultEventArgs : EventArgs
    {
        public SiteConnectionResult Result { get; protected set; }
        public string Message { get; protected set; }


        public SiteConnectionResultEventArgs(SiteConnectionResult result, string message)
        {
            Result = result;
            Message = message;
        }
    }

}
