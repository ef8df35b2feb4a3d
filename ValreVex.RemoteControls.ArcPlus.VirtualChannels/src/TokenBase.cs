/*
 * Root of all virtual channel tokens. It holds the keyword spellings and the six-byte serialized
 * layout: a two-byte type code followed by up to four value bytes from GetValueBytes.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    using System;

	using ValreVex.Core;

    public abstract class TokenBase : IToken, IWritable
    {
        public const string Plus = "+";
        public const string Minus = "-";
        public const string Divide = "/";
        public const string Multiply = "*";
        public const string LeftParen = "(";
        public const string RightParen = ")";
        public const string LogicalNot = "NOT";
        public const string LogicalAnd = "AND";
        public const string LogicalOr = "OR";
        public const string LogicalXor = "XOR";
        public const string Mod = "MOD";
        public const string LessThan = "<";
        public const string GreaterThan = ">";
        public const string LessThanOrEqual = "<=";
        public const string GreaterThanOrEqual = ">=";
        public const string NotEqual = "<>";
        public const string EqualOperator = "=";
        public const string Sine = "SIN";
        public const string Cosine = "COS";
        public const string Tangent = "TAN";
        public const string LogBaseTen = "LOG10";
        public const string NaturalLog = "LN";
        public const string Squareroot = "SQRT";

        /// <summary>
        /// TokenFactory.GetToken checks against this value, and GetBytes builds arrays of the same
        /// size.
        /// </summary>
        public const int VirtualChannelTokenLength = 6;

        public abstract TokenType TokenType { get; }
        public abstract bool Validate(IToken nextToken, out string error);
        protected abstract byte[] GetValueBytes();

        public virtual byte[] GetBytes()
        {
            var bytes = new byte[6];
            // The type code goes into bytes 0-1 in BitConverter's machine byte order, which is the
            // same order TokenFactory.GetToken reads it back with.
            BitConverter.GetBytes((ushort)TokenType).CopyTo(bytes, 0);
            // Value bytes start at offset 2. More than four bytes make CopyTo throw, and fewer
            // leave the rest zero.
            GetValueBytes().CopyTo(bytes, 2);
            return bytes;
        }

        protected static string CreateValidationErrorString(string word, string expectedNext, string actualNext)
        {
            // For example ("end of statement", "nothing", "X") gives "Syntax error: X cannot
            // follow end of statement. Expected nothing".
            return "Syntax error: " + actualNext + " cannot follow " + word + ". Expected " + expectedNext;
        }
    }
}
