/*
 * Binary subtraction token. TokenCollection.ProcessUnaryMinus removes it where it only negates a
 * following constant, so any Minus that is left must pass the binary-operator check.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(Minus)]
    [OperatorType(OperatorType.Minus)]
    public class Minus : BinaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Minus;
            }
        }

        public override string ToString()
        {
            return PadOperatorString(TokenBase.Minus);
        }
    }
}
