/*
 * Outgoing command packet that raises or lowers a channel for a time in seconds, converted to
 * protocol ticks for the parameter byte.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class CommandPacket : CommandPacketBase
    {
        public const float ArcTicksPerSecond = 4.54f;
        public const int MinimumCommandTicks = 2;

        public float Duration { get; set; }

        public CommandPacket(SiteLetter sourceSite, SiteLetter destinationSite, CommandType commandType, int channel, float duration)
            : base(PacketType.Command, sourceSite, destinationSite, commandType, channel, GetDuration(duration))
        {
            Duration = duration;
        }

        public override string ToString()
        {
            return DestinationSite + ": " + CommandType + " Channel " + Channel + " for " + Duration.ToString("0.00") + " seconds";
        }
        
        /// <summary>
        /// Truncates seconds times 4.54 and never returns fewer than two ticks; for example 1.0 s
        /// gives 4 ticks, and 0.3 s gives 1, which is raised to 2.
        /// </summary>
        public static int GetDuration(float duration)
        {
            int result = (int)(duration * ArcTicksPerSecond);
            if (result < MinimumCommandTicks)
                result = MinimumCommandTicks;
            return result;
        }
    }
}
