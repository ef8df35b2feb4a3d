/*
 * Less-than-or-equal comparison token. As a binary operator it uses the shared next-token check,
 * and ToString pads its symbol through PadOperatorString for display.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LessThanOrEqual)]
    [OperatorType(OperatorType.LessThanOrEqual)]
    public class LessThanOrEqual : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.LessThanOrEqual;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.LessThanOrEqual);
        }
    }
}
