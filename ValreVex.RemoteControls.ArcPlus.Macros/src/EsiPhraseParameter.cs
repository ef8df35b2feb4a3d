/*
 * Wraps an EsiPhrase as a macro parameter. It writes the phrase's own byte encoding and reads back
 * a fixed 8-byte field.
 */
using ValreVex.RemoteControls.ArcPlus.Esi;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    public class EsiPhraseParameter : MacroParameter<EsiPhrase>
    {
        public EsiPhraseParameter(IMacroCommand myCommand, ParameterType parameterType) : base(myCommand, parameterType) 
        {
            // Starts with a default phrase, so GetBytes works before any value has been read or
            // assigned.
            Value = new EsiPhrase(4);
        }

        public override byte[] GetBytes()
        {
            return Value.GetBytes(true);
        }

        public override void Read(System.IO.BinaryReader br)
        {
            Value = new EsiPhrase(br.ReadBytes(8), true);
        }
    }
}
