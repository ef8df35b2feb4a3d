/*
 * Shared rule for every operand: which token may follow a value in an expression.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{

    public abstract class OperandBase : TokenBase
    {

        public override bool Validate(IToken nextToken, out string error)
        {
            // Null throws, so the end of an expression must be passed as a Terminator token.
            if (nextToken == null) throw new ArgumentNullException("nextToken");
            Type type = nextToken.GetType();
            bool isTerminator = type == typeof(Terminator);
            bool isOperator = type.IsSubclassOf(typeof(BinaryOperatorBase));
            bool isParen = type == typeof(RightParen);

            bool isValid = true;
            error = "";
            // Only a terminator, a binary operator or ")" may follow, so "M1 + 2" passes at M1,
            // while "M1 (" or "M1 M2" fail.
            if (!(isTerminator || isOperator || isParen))
            {
                error = CreateValidationErrorString(ToString(), BinaryOperatorBase.Operators + " or )", nextToken.ToString());
                isValid = false;
            }
            return isValid;
        }

    }
}
