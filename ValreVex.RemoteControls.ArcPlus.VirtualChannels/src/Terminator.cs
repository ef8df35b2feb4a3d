/*
 * Closing marker appended to every parsed collection. Nothing may follow it, and it serializes to
 * six bytes in which only the type code is set.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    using System;

    [TokenType(TokenType.Terminator)]
    public class Terminator : TokenBase
    {
        public override TokenType TokenType
        {
            get
            {
                return TokenType.Terminator;
            }
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            if (nextToken == null)
            {
                throw new ArgumentNullException("nextToken");
            }
            // Always fails, but ValidateTokens stops before the last element, so this fires only
            // if some token follows the Terminator.
            error = CreateValidationErrorString("end of statement", "nothing", nextToken.ToString());
            return false;
        }

        public override string ToString()
        {
            return "";
        }

        protected override byte[] GetValueBytes()
        {
            return new byte[0];
        }
    }
}
