/*
 * Equality comparison token, a binary operator whose attributes bind the EqualOperator keyword and
 * the Equal operator type. ToString pads its symbol through PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(EqualOperator)]
    [OperatorType(OperatorType.Equal)]
    public class EqualOperator : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Equal;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.EqualOperator);
        }
    }
}
