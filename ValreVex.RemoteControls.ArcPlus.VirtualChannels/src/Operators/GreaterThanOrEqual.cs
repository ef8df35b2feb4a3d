/*
 * Greater-than-or-equal comparison token, a binary operator. The attributes tie its keyword and
 * operator type to the class, and ToString formats the symbol through PadOperatorString.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(GreaterThanOrEqual)]
    [OperatorType(OperatorType.GreaterThanOrEqual)]
    public class GreaterThanOrEqual : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.GreaterThanOrEqual;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.GreaterThanOrEqual);
        }
    }
}
