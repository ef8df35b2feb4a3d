/*
 * Unary square-root token, tagged with the "SQRT" keyword and written as OperatorType 22 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("SQRT")]

    [OperatorType(OperatorType.Squareroot)]
    public class Squareroot : UnaryOperatorBase
    {
        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.Squareroot; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Only a trailing space, since the operand follows: "SQRT M1".
            return "SQRT ";
        }

        #endregion
    }
}
