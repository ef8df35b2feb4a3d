/*
 * Binary logical AND token. Its attributes map the AND keyword and the And operator type to this
 * class, and PadOperatorString formats its display text.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LogicalAnd)]
    [OperatorType(OperatorType.And)]
    public class LogicalAnd : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.And;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.LogicalAnd);
        }
    }
}
