/*
 * Converts virtual channel definitions between text and a fixed 120-byte buffer. Parse upper-cases
 * the text, spaces out the operators, turns the words into a TokenCollection, folds unary minus
 * into constants, validates, and only then serializes. GetString decodes the buffer six bytes at a
 * time back into tokens and text. The exception types below all derive from ParserException, which
 * is the type the decoder catches.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels
{
    using System;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

	using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

    public static class Parser
    {
        /// <summary>
        /// Token slots per buffer: 20 slots of 6 bytes make VirtualChannelBufferLength, and
        /// TokenCollection.ValidateLength turns this into a limit of 19 words plus the terminator.
        /// </summary>
        public const int VirtualChannelDefinitionLength = 20;
        public const int VirtualChannelBufferLength = 120;

        public static bool Parse(string definition, out byte[] buffer, out string error)
        {
            var valid = true;
            error = "";
            // Null is parsed as an empty definition, which yields only the start and terminator
            // tokens and passes validation.
            if (definition == null)
            {
                definition = "";
            }
            try
            {
                definition = definition.ToUpper();
                definition = AddWhiteSpace(definition);

                var tokens = TokenCollection.CreateTokenCollection(definition);

                // Must run before Validate. A minus directly in front of a constant at the start,
                // or after an operator or an opening parenthesis, would otherwise fail as a binary
                // operator with nothing on its left.
                tokens.ProcessUnaryMinus();

                valid = tokens.Validate(out error);
                // The buffer is built only from a valid collection, so ValidateLength has already
                // kept the bytes within 120. On failure the buffer is null.
                buffer = valid ? tokens.GetBytes() : null;
            }
            catch (BadTokenException e)
            {
                error = e.Message;
                valid = false;
                buffer = null;
            }
            return valid;
        }

        public static string GetString(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            string definition;
            if (!TryGetString(buffer, out definition))
            {
                // Any buffer that cannot be decoded, including one of the wrong length, becomes
                // the text "Error" instead of an exception.
                definition = "Error";
            }
            return definition;
        }

        private static bool TryGetString(byte[] buffer, out string definition)
        {
            var tokens = new TokenCollection();
            definition = "";
            var returnValue = false;
            // Only full 120-byte buffers are decoded; any other length returns false with an empty
            // definition.
            if (buffer.Length == VirtualChannelBufferLength)
            {
                var i = 0;
                var tokenOperation = new byte[6];
                // All 20 slices are decoded, including those after the Terminator. The first slice
                // that throws a ParserException makes the whole decode fail.
                while (i < buffer.Length)
                {
                    Buffer.BlockCopy(buffer, i, tokenOperation, 0, 6);
                    try
                    {
                        var token = TokenFactory.GetToken(tokenOperation);
                        if (token != null)
                        {
                            tokens.Add(token);
                        }
                        i += 6;
                    }
                    catch (ParserException)
                    {
                        return false;
                    }
                }
                // No StartToken is added, since the buffer holds none. Spacing in the text comes
                // from each token's own ToString.
                definition = tokens.ToString();
                returnValue = true;
            }
            return returnValue;
        }

        private static string AddWhiteSpace(string definition)
        {
            // Two-character comparisons come first in the alternation so "<=" is not split into
            // "<" and "=". Keywords are padded wherever they appear, even inside a longer word.
            // For example "-5*2" becomes " - 5 * 2", and TokenCollection drops the empty pieces
            // that the doubled spaces produce.
            definition = Regex.Replace(definition, @"(<>)|(<=)|(>=)|\+|-|\*|/|\(|\)|<|>|=|(NOT)|(OR)|(AND)|(XOR)|(MOD)|(SIN)|(COS)|(TAN)|(LOG10)|(LN)|(SQRT)", WhiteSpaceEvaluator);
            return definition;
        }

        private static string WhiteSpaceEvaluator(Match m)
        {
            if (m == null)
            {
                throw new ArgumentNullException("m");
            }
            return " " + m + " ";
        }
    }

    /// <summary>
    /// Common base for the parser's exceptions. Parser.TryGetString catches this type, so every
    /// subclass below counts as a decode failure there.
    /// </summary>
    [Serializable]
    public abstract class ParserException : Exception
    {
        protected ParserException() : base("Error parsing virtual channel")
        {
        }

        protected ParserException(string message) : base(message)
        {
        }

        protected ParserException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ParserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class BadTokenException : ParserException
    {
        public BadTokenException() : this("Unrecognized term")
        {
        }

        public BadTokenException(string word) : base("Unrecognized term: " + word)
        {
        }

        public BadTokenException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected BadTokenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class ParenthesesMismatchException : ParserException
    {
        public ParenthesesMismatchException() : this("Missing one or more parentheses")
        {
        }

        public ParenthesesMismatchException(string message) : base(message)
        {
        }

        public ParenthesesMismatchException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ParenthesesMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class ValidationException : ParserException
    {
        /// <summary>
        /// Builds the same text as TokenBase.CreateValidationErrorString does for the same three
        /// arguments.
        /// </summary>
        public ValidationException(string word, string expectedNext, string actualNext) : this("Syntax error: " + actualNext + " cannot follow " + word + ". Expected " + expectedNext)
        {
        }

        public ValidationException() : base("Validation error")
        {
        }

        public ValidationException(string message) : base(message)
        {
        }

        public ValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class ChannelOutOfRangeException : ParserException
    {
        /// <summary>
        /// With ("X", 1, 10) the message is "Channel or variable number out of range for X. Value
        /// must be between 1 and 10".
        /// </summary>
        public ChannelOutOfRangeException(string word, int minValue, int maxValue) : this("Channel or variable number out of range for " + word + ". Value must be between " + minValue + " and " + maxValue)
        {
        }

        public ChannelOutOfRangeException() : base("Channel or variable number of out range.")
        {
        }

        public ChannelOutOfRangeException(string message) : base(message)
        {
        }

        public ChannelOutOfRangeException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ChannelOutOfRangeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class DefinitionLengthException : ParserException
    {
        /// <summary>
        /// With (25, 19) the message is "25 operators and operands found. Cannot have more than
        /// 19."
        /// </summary>
        public DefinitionLengthException(int actualLength, int maxLength) : this(actualLength + " operators and operands found. Cannot have more than " + maxLength + ".")
        {
        }

        public DefinitionLengthException() : base("Too many operators and operands found.")
        {
        }

        public DefinitionLengthException(string message) : base(message)
        {
        }

        public DefinitionLengthException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected DefinitionLengthException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
