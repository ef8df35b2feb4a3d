/*
 * Binary logical OR token whose attributes give the OR keyword and the Or operator type. ToString
 * formats the keyword with PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LogicalOr)]
    [OperatorType(OperatorType.Or)]
    public class LogicalOr : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Or;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.LogicalOr);
        }
    }
}
