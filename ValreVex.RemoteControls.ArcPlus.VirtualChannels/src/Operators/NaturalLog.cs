/*
 * Unary natural-log token, tagged with the "LN" keyword and written as OperatorType 21 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("LN")]

    [OperatorType(OperatorType.NaturalLog)]
    public class NaturalLog : UnaryOperatorBase
    {
        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.NaturalLog; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Only a trailing space, since a unary operator comes before its operand: "LN M1".
            return "LN ";
        }

        #endregion
    }
}
