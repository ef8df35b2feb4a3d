/*
 * Binary division token: its attributes map the Divide keyword and operator type to this class,
 * and ToString shows the symbol through PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(Divide)]
    [OperatorType(OperatorType.Divide)]
    public class Divide : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Divide;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.Divide);
        }
    }
}
