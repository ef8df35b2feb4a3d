/*
 * Operand for a macro variable, read from words with the "V" prefix and numbered from 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.MacroVariable)]
    public class MacroVariable : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.MacroVariable; }
        }

        public MacroVariable(Int32 variableIndex)
            : base(variableIndex)
        {

        }

        public override string ToString()
        {
            // Round-trips with ReadWord: variable 4 prints as "V4".
            return MacroVariablePrefix + MyValue.ToString();
        }


    }
}
