/*
 * Base for both parenthesis tokens, with a reader that turns "(" or ")" into a new token.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    public abstract class ParenBase : OperatorBase
    {

        public static IToken ReadParen(string word)
        {
            switch (word)
            {
                case "(":
                    return new LeftParen();

                case ")":
                    return new RightParen();

            }
            // Any other word, null included, gives null.
            return null;

        }
    }
}
