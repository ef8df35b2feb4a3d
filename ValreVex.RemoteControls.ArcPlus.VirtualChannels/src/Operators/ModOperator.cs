/*
 * Binary remainder token mapped by its attributes to the MOD keyword and the Mod operator type.
 * ToString pads the keyword with PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(Mod)]
    [OperatorType(OperatorType.Mod)]
    public class ModOperator : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Mod;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.Mod);
        }
    }
}
