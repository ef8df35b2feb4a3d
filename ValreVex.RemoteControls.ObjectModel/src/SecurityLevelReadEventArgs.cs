/*
 * Gives the security level read from a site; AllowConnection stays true unless a handler sets it
 * false.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class SecurityLevelReadEventArgs : EventArgs
    {
        public int SecurityLevel { get; protected set; }
        public bool AllowConnection { get; set; }

        public SecurityLevelReadEventArgs(int securityLevel)
        {
            SecurityLevel = securityLevel;
            AllowConnection = true;
        }
    }
}
