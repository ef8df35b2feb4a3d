/*
 * Shared base for two-operand operator tokens such as the arithmetic, logical and comparison
 * operators below. Its Validate decides what may come right after any of them, and Operators lists
 * their keywords as one space-separated string.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    using System;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;

    public abstract class BinaryOperatorBase : OperatorBase
    {
        /// <summary>
        /// With TokenBase's keyword values this reads "+ - * / AND OR XOR MOD = &lt;&gt; &lt; &lt;=
        /// &gt; &gt;=".
        /// </summary>
        public static readonly string Operators = Plus + " " + Minus + " " + Multiply + " " + Divide + " " + LogicalAnd + " " +
                                                         LogicalOr + " " + LogicalXor + " " + Mod + " " + EqualOperator + " " +
                                                         NotEqual + " " + LessThan + " " + LessThanOrEqual + " " + GreaterThan + " " +
                                                         GreaterThanOrEqual;

        public override bool Validate(IToken nextToken, out string error)
        {
            if (nextToken == null)
            {
                throw new ArgumentNullException("nextToken");
            }
            var nextType = nextToken.GetType();
            var nextIsOperand =  nextType.IsSubclassOf(typeof(OperandBase));
            var nextIsLeftParen = nextType == typeof(LeftParen);
            var nextIsUnaryOperator = nextType.IsSubclassOf(typeof(UnaryOperatorBase));
            var valid = true;
            error = "";
            // A binary operator needs a right-hand side: an operand, an opening parenthesis or a
            // unary operator. Another binary operator or the terminator fails.
            if (!(nextIsOperand || nextIsLeftParen || nextIsUnaryOperator))
            {
                // The Terminator prints as an empty string, so the message names it as the end of
                // the statement.
                var badString = (nextToken.GetType() == typeof(Terminator)) ? "end of statement" : (nextToken.ToString());
                error = CreateValidationErrorString(ToString(), UnaryOperatorBase.Operators + " ( or operand", badString);
                valid = false;
            }
            return valid;
        }
    }
}
