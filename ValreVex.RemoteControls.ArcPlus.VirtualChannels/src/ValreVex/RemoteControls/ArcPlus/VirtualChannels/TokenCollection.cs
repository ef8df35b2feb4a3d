/*
 * Ordered token list for one definition, wrapped in a StartToken and a Terminator. Parser builds
 * it from text, folds unary minus into constants, validates it in length, neighbour and
 * parenthesis stages, and then writes the tokens back to back into a 120-byte buffer.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;
	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands;
	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators;

    public class TokenCollection : Collection<IToken>
    {
        public static TokenCollection CreateTokenCollection(string definition)
        {
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            // The StartToken lets the first word be validated as the successor of something, like
            // every other word.
            var tokens = new TokenCollection { new StartToken() };
            foreach (var word in definition.Split(' '))
            {
                // Splitting on single spaces yields empty entries wherever spaces were doubled,
                // and those entries are skipped.
                if (!string.IsNullOrEmpty(word))
                {
                    var token = TokenFactory.CreateToken(word);
                    if (token != null)
                    {
                        tokens.Add(token);
                    }
                    else
                    {
                        // An unknown word aborts the whole parse, for example with "Unrecognized
                        // term: FOO".
                        throw new BadTokenException(word);
                    }
                }
            }
            tokens.Add(new Terminator());

            return tokens;
        }

        public void ProcessUnaryMinus()
        {
            if (Count <= 1)
            {
                return;
            }
            // Walks backwards from the token before the Terminator down to index 1. RemoveAt
            // therefore shifts only tokens already visited, and the StartToken is never examined.
            for (var i = Count - 2; i > 0; i--)
            {
                if ((this[i].GetType() == typeof(Minus)))
                {
                    var previousTokenType = this[i - 1].GetType();
                    var nextTokenType = this[i + 1].GetType();
                    var previousTokenIsOperator = previousTokenType.IsSubclassOf(typeof(BinaryOperatorBase));
                    var previousTokenIsUnary = previousTokenType.IsSubclassOf(typeof(UnaryOperatorBase));
                    var previousTokenIsLeftParen = previousTokenType == typeof(LeftParen);
                    var previousTokenIsStart = previousTokenType == typeof(StartToken);
                    var nextTokenIsConstant = nextTokenType == typeof(ConstantValue);
                    // For example "--5" gives Start, -, -, 5. The second minus follows a Minus,
                    // which is a binary operator, and turns 5 into -5. The first minus then
                    // follows the StartToken and turns it back into 5.
                    if ((previousTokenIsOperator || previousTokenIsUnary || previousTokenIsLeftParen || previousTokenIsStart) && nextTokenIsConstant)
                    {
                        var constantValue = (ConstantValue)this[i + 1];
                        constantValue.MyValue = -constantValue.MyValue;
                        RemoveAt(i);
                    }
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder("");
            foreach (var token in this)
            {
                // No separators are added; the spacing comes from each token's ToString.
                sb.Append(token.ToString());
            }
            return sb.ToString();
        }

        public byte[] GetBytes()
        {
	        // A full collection of 21 tokens fits exactly: the StartToken adds no bytes, and 20
	        // tokens of six bytes make 120. Unused tail bytes stay zero. A longer collection would
	        // make CopyTo throw, which is why Parse validates first.
	        var bytes = new byte[Parser.VirtualChannelBufferLength];
            var currentPosition = 0;
            foreach (var token in this)
            {
	            var tokenBytes = token.GetBytes();
                tokenBytes.CopyTo(bytes, currentPosition);
                currentPosition += tokenBytes.Length;
            }

            return bytes;
        }

        public bool Validate(out string error)
        {
            // The stages short-circuit in this order, so the error returned is the message of the
            // first failing stage. Each stage resets the error, which leaves it empty on success.
            return ValidateLength(out error) && ValidateTokens(out error) && ValidateParentheses(out error);
        }

        private bool ValidateTokens(out string error)
        {
            error = "";
            var tokensValid = true;
            // Each token judges its successor. The last token is never asked, which keeps the
            // Terminator's always-false Validate from failing every definition.
            for (var i = 0; i < (Count - 1); i++)
            {
                var valid = this[i].Validate(this[i + 1], out error);
                if (valid)
                {
                    continue;
                }

                tokensValid = false;
                break;
            }

            return tokensValid;
        }

        private bool ValidateLength(out string error)
        {
            var lengthValid = true;
            error = "";
            // At most 21 tokens are allowed. The message leaves out the start and terminator, so
            // 22 tokens report "20 operators and operands found. Cannot have more than 19."
            if (Count > Parser.VirtualChannelDefinitionLength + 1)
            {
                error = (Count - 2) + " operators and operands found. Cannot have more than " + (Parser.VirtualChannelDefinitionLength - 1) + ".";
                lengthValid = false;
            }
            return lengthValid;
        }

        private bool ValidateParentheses(out string error)
        {
            var numLeftParen = 0;
            var numRightParen = 0;
            var parensValid = true;
            error = "";
            foreach (var token in this)
            {
                if (token is LeftParen)
                {
                    numLeftParen++;
                }
                else if (token is RightParen)
                {
                    numRightParen++;
                }
            }
            // Only the totals are compared; the order of the parentheses is not checked here.
            if (numLeftParen != numRightParen)
            {
                parensValid = false;
                error = "Missing one or more parentheses";
            }

            return parensValid;
        }
    }
}
