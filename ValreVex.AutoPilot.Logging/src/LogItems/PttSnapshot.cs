using System;

namespace ValreVex.AutoPilot.Logging.LogItems
{
    /// <summary>One push-to-talk power reading of a base-station channel.</summary>
    public class PttSnapshot
    {
        public DateTime Timestamp { get; set; }
        public int ChannelNumber { get; set; }
        public float FwdPower { get; set; }
        public float RefPower { get; set; }
        public bool PttStatus { get; set; }
    }
}
