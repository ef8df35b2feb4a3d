/*
 * Stores a phrase parameter of four words, written and read as eight little-endian bytes.
 */
using System.IO;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    public class EsiPhraseParameter : MacroParameter<EsiPhrase>
    {
        public EsiPhraseParameter(IMacroCommand myCommand, ParameterType parameterType)
            : base(myCommand, parameterType)
        {
            // Four filler words, so an unset parameter still writes the eight bytes that Read
            // expects.
            Value = new EsiPhrase(4);
        }

        public override byte[] GetBytes()
        {
            return Value.GetBytes(true);
        }

        public override void Read(BinaryReader br)
        {
            Value = new EsiPhrase(br.ReadBytes(8), true);
        }
    }
}
