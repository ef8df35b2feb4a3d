/*
 * Binary exclusive-or token tied by its attributes to the XOR keyword and the Xor operator type.
 * It is displayed through PadOperatorString like the other binary operators.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LogicalXor)]
    [OperatorType(OperatorType.Xor)]
    public class LogicalXor : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Xor;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.LogicalXor);
        }
    }
}
