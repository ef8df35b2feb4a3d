/*
 * Binary addition token, tagged with the "+" keyword and written as OperatorType 6 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("+")]

    [OperatorType(OperatorType.Plus)]
    public class Plus : BinaryOperatorBase
    {

        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.Plus; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Prints " + ", so joined tokens keep one space on each side.
            return PadOperatorString("+");
        }

        #endregion
    }
}
