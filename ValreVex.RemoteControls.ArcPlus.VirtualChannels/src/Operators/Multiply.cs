/*
 * Binary multiplication token, tagged with the "*" keyword and written as OperatorType 3 through
 * OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("*")]

    [OperatorType(OperatorType.Multiply)]
    public class Multiply : BinaryOperatorBase
    {

        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.Multiply; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Prints " * ", so joined tokens keep one space on each side.
            return PadOperatorString("*");
        }

        #endregion
    }
}
