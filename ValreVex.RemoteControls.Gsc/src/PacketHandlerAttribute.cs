/*
 * Marks a method as the handler for one packet type. AllowMultiple lets one method carry several,
 * and PacketHandler reads these when building its lookup table.
 */
using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    internal sealed class PacketHandlerAttribute : Attribute
    {
        public PacketType PacketType { get; set; }

        public PacketHandlerAttribute(PacketType packetType)
        {
            PacketType = packetType;
        }
    }
}
