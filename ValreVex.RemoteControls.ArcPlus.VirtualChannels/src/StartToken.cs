/*
 * Marker token that TokenCollection.CreateTokenCollection puts first in every collection. Because
 * of it, the first real word is checked by this Validate like any other pair of neighbours.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    using System;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;
	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators;

    public class StartToken : TokenBase
    {
        public override TokenType TokenType
        {
            get
            {
                return TokenType.StartToken;
            }
        }

        public override byte[] GetBytes()
        {
            // Contributes no bytes, so the first six bytes of the serialized buffer belong to the
            // first real token.
            return new byte[0];
        }

        protected override byte[] GetValueBytes()
        {
            return new byte[0];
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            if (nextToken == null)
            {
                throw new ArgumentNullException("nextToken");
            }
            var nextType = nextToken.GetType();
            var isTerminator = nextType == typeof(Terminator);
            var isUnaryOperator = nextType.IsSubclassOf(typeof(UnaryOperatorBase));
            var isOperand = nextType.IsSubclassOf(typeof(OperandBase));
            var isLeftParen = nextType == typeof(LeftParen);
            var valid = true;
            error = "";
            // A Terminator is allowed here, so an empty definition passes. A binary operator or a
            // right parenthesis cannot open a statement.
            if (!(isTerminator || isUnaryOperator || isOperand || isLeftParen))
            {
                error = CreateValidationErrorString("beginning of statement", UnaryOperatorBase.Operators, nextToken.ToString());
                valid = false;
            }
            return valid;
        }

        public override string ToString()
        {
            // Prints nothing, so TokenCollection.ToString starts with the first real token.
            return "";
        }
    }
}
