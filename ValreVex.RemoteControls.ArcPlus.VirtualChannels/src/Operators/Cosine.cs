/*
 * Unary cosine token tagged with the COS keyword and operator type. Its display text "COS " keeps
 * a trailing space because the collection's text is joined without separators.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(Cosine)]
    [OperatorType(OperatorType.Cosine)]
    public class Cosine : UnaryOperatorBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.Cosine;
            }
        }

        public override string ToString()
        {
            return "COS ";
        }
    }
}
