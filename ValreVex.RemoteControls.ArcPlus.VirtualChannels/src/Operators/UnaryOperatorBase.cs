/*
 * Rule for which token may follow a unary operator such as SIN or SQRT.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{

    public abstract class UnaryOperatorBase : OperatorBase
    {
        /// <summary>
        /// In this class it only supplies text for the validation error.
        /// </summary>
        public static readonly string Operators = "NOT";

        public override bool Validate(IToken nextToken, out string error)
        {
            // Null throws, as in the other Validate methods.
            if (nextToken == null) throw new ArgumentNullException("nextToken");
            Type type = nextToken.GetType();
            bool isOperator = type.IsSubclassOf(typeof(UnaryOperatorBase));
            bool isOperand = type.IsSubclassOf(typeof(OperandBase));
            bool isLeftParen = type == typeof(LeftParen);

            bool isValid = true;
            error = "";
            // Accepted: another unary operator, any operand or "(", so "SIN ( M1 )" and "SQRT M1"
            // pass while "SIN + M1" and "SIN )" fail.
            if (!(isOperator || isOperand || isLeftParen))
            {
                error = CreateValidationErrorString(ToString(), Operators + " ( or operand", nextToken.ToString());
                isValid = false;
            }
            return isValid;
        }

    }
}
