/*
 * Holds an inclusive-looking pair of System.Version bounds. Omitted bounds default to 0.0 and
 * 999.999, and Version parsing throws on malformed strings.
 */
using System;
using Pid = ValreVex.RemoteControls.ArcPlus.Protocol.Pid;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class VersionPair
    {
        private const string MinimumVersion = "0.0";
        private const string MaximumVersion = "999.999";
        
        public VersionPair()
        {
            StartVersion = new Version(MinimumVersion);
            EndVersion = new Version(MaximumVersion);
        }

        public VersionPair(string s)
        {
            StartVersion = new Version(s);
            EndVersion = new Version(MaximumVersion);
            // The start is checked against the fixed maximum, so "1000.0" is rejected because
            // 1000.0 is later than 999.999.
            if (StartVersion > EndVersion)
            {
                throw new ArgumentException("The start version is after the end version.");
            }
        }

        public VersionPair(string start, string end)
        {
            StartVersion = new Version(start);
            EndVersion = new Version(end);
            if (StartVersion > EndVersion)
            {
                throw new ArgumentException("The start version is after the end version.");
            }
        }

        public Version StartVersion;
        public Version EndVersion;
    }
}
