/*
 * Binary not-equal comparison token, tagged with the "<>" keyword and written as OperatorType 13
 * through OperatorBase.
 */
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    [VirtualChannelKeyword("<>")]

    [OperatorType(OperatorType.NotEqual)]
    public class NotEqual : BinaryOperatorBase
    {

        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.NotEqual; }
        }
        #endregion

        #region method regions
        public override string ToString()
        {
            // Takes its text from the shared TokenBase constant, the same one
            // OperatorBase.ReadWord matches, so printing and reading stay in step.
            return PadOperatorString(TokenBase.NotEqual);
        }

        #endregion
    }
}
