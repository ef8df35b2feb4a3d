/*
 * Greater-than comparison token. Its attributes link the GreaterThan keyword and operator type to
 * this class, and ToString returns the symbol formatted by PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(GreaterThan)]
    [OperatorType(OperatorType.GreaterThan)]
    public class GreaterThan : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.GreaterThan;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.GreaterThan);
        }
    }
}
