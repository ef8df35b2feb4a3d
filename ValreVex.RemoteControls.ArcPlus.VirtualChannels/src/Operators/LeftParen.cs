/*
 * Opening-parenthesis token. Its Validate accepts a unary operator, an operand or either
 * parenthesis as the next token, so "()" and nested "((" pass here, while a binary operator or the
 * end of the statement is rejected.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    using System;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;

    [VirtualChannelKeyword(LeftParen)]
    [OperatorType(OperatorType.LeftParen)]
    public class LeftParen : ParenBase
    {
        public override OperatorType OperatorType
        {
            get
            {
                return OperatorType.LeftParen;
            }
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            if (nextToken == null)
            {
                throw new ArgumentNullException("nextToken");
            }
            var nextType = nextToken.GetType();
            var nextIsUnaryOperator = nextType.IsSubclassOf(typeof(UnaryOperatorBase));
            var nextIsOperand = nextType.IsSubclassOf(typeof(OperandBase));
            var nextIsRightParen = nextType == typeof(RightParen);
            var nextIsLeftParen = nextType == typeof(LeftParen);
            var valid = true;
            error = "";
            // Whether the parentheses balance is not checked here;
            // TokenCollection.ValidateParentheses compares the totals afterwards.
            if (!(nextIsUnaryOperator || nextIsOperand || nextIsRightParen || nextIsLeftParen))
            {
                error = CreateValidationErrorString(ToString(), UnaryOperatorBase.Operators + " ) or operand", nextToken.ToString());
                valid = false;
            }
            return valid;
        }

        public override string ToString()
        {
            // Returned without padding, so TokenCollection.ToString writes it directly against the
            // following token.
            return LeftParen;
        }
    }
}
