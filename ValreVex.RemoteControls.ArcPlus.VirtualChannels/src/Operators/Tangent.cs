/*
 * Unary tangent token, tagged with the "TAN" keyword and written as OperatorType 19 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("TAN")]

    [OperatorType(OperatorType.Tangent)]
    public class Tangent : UnaryOperatorBase
    {
        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.Tangent; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Only a trailing space, since the operand follows: "TAN M1".
            return "TAN ";
        }

        #endregion
    }
}
