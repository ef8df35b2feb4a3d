/*
 * Closing-parenthesis token: it prints ")", is written as OperatorType 1 and limits which token
 * may follow it.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [VirtualChannelKeyword(")")]

    [OperatorType(OperatorType.RightParen)]
    public class RightParen : ParenBase
    {
        #region Abstracts

        public override OperatorType OperatorType
        {
            get { return OperatorType.RightParen; }
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            // Null throws. After ")" only a terminator, a binary operator or another ")" may come,
            // so "(M1) + 2" passes while "(M1) M2" and "(M1) (" fail; only the next token is
            // checked here, not whether the parentheses balance.
            if (nextToken == null) throw new ArgumentNullException("nextToken");
            Type type = nextToken.GetType();
            bool isTerminator = type == typeof(Terminator);
            bool isOperator = type.IsSubclassOf(typeof(BinaryOperatorBase));
            bool isParen = type == typeof(RightParen);

            bool isValid = true;
            error = "";
            if (!(isTerminator || isOperator || isParen))
            {
                error = CreateValidationErrorString(ToString(), BinaryOperatorBase.Operators, nextToken.ToString());
                isValid = false;
            }
            return isValid;
        }
        #endregion Abstracts

        #region method regions
        public override string ToString()
        {
            return ")";
        }

        #endregion
    }
}
