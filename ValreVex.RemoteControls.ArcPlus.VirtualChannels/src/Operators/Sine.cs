/*
 * Unary sine token, tagged with the "SIN" keyword and written as OperatorType 17 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("SIN")]

    [OperatorType(OperatorType.Sine)]
    public class Sine : UnaryOperatorBase
    {
        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.Sine; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Only a trailing space, since the operand follows: "SIN M1".
            return "SIN ";
        }

        #endregion
    }
}
