/*
 * Less-than comparison token, binary like the other comparisons. Its attributes bind the keyword
 * and operator type, and PadOperatorString formats its display symbol.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LessThan)]
    [OperatorType(OperatorType.LessThan)]
    public class LessThan : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.LessThan;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.LessThan);
        }
    }
}
