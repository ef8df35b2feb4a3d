/*
 * Parses an incoming suspend notice whose first payload byte is a local-mode flag, where any
 * nonzero byte reads as true.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class CommandSuspend : Packet
    {
        public bool LocalMode { get; set; }

        public CommandSuspend(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            LocalMode = Convert.ToBoolean(Payload[index++]);
        }

        public override string ToString()
        {
            return string.Format("{0} [Local Mode: {1}]", base.ToString(), LocalMode);
        }
    }
}
