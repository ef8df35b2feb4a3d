using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Asks a unit to stop one of its macros; the payload is the macro number.
    /// </summary>
    public class TerminateMacro : Packet
    {
        public byte MacroNumber { get; set; }

        public TerminateMacro(PacketAddress address, byte macroNumber)
            : base(PacketType.TerminateMacro, address)
        {
            MacroNumber = macroNumber;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(1);
            Payload[0] = MacroNumber;
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [Macro {1}]", base.ToString(), MacroNumber);
        }
    }
}
