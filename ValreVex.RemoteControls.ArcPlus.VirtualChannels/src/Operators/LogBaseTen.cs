/*
 * Unary base-ten logarithm token bound to the LOG10 keyword and operator type. It displays as
 * "LOG10 ", and the trailing space separates it from the next token.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(LogBaseTen)]
    [OperatorType(OperatorType.LogBaseTen)]
    public class LogBaseTen : UnaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.LogBaseTen;
            }
        }

        public override string ToString()
        {
            return "LOG10 ";
        }
    }
}
