/*
 * Builds an outgoing command packet whose one-byte payload is the command's CommandValue. It has
 * no parsing constructor.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class CommandRequest : Packet
    {
        public const int Size = 1;

        public GscCommand GscCommand { get; set; }

        public CommandRequest(PacketAddress address, GscCommand gscCommand)
            : base(PacketType.Command, address)
        {
            GscCommand = gscCommand;
        }

        public override byte[] GetBytes()
        {
            // The payload size is set to 1 before the value goes into Payload[0].
            SetDataSize(1);
            Payload[0] = GscCommand.CommandValue;
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), GscCommand);
        }
    }
}
