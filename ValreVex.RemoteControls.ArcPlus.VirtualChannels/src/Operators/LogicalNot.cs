/*
 * Unary logical negation token bound to the NOT keyword and the Not operator type. Its text "NOT "
 * ends in a space to separate it from the operand.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LogicalNot)]
    [OperatorType(OperatorType.Not)]
    public class LogicalNot : UnaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Not;
            }
        }

        public override string ToString()
        {
            return "NOT ";
        }
    }
}
