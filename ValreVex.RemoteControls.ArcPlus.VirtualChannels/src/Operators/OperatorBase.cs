/*
 * Common base for operator tokens, and the place where operator text or enum values become
 * operator instances. ReadWord maps an exact, case-sensitive word to a new token, and GetToken
 * does the same for an OperatorType value; both return null when nothing matches. Every operator
 * reports TokenType.Operator and is written as its OperatorType number, so the enum's numbers are
 * what ends up in the output bytes. Subclasses supply OperatorType and their printed text.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operators
{
    [TokenType(TokenType.Operator)]
    public abstract class OperatorBase : TokenBase
    {
        /// <summary>
        /// Drives both the written bytes in GetValueBytes and the reverse mapping in GetToken.
        /// </summary>
        public abstract OperatorType OperatorType { get; }

        /// <summary>
        /// Every operator, parentheses included, reports the single Operator kind; only
        /// OperatorType tells one operator from another.
        /// </summary>
        public override TokenType TokenType
        {
            get { return TokenType.Operator; }
        }

        #region Read and create methods

        /// <summary>
        /// A new instance is returned on each call. Matching is exact, so " + " with spaces returns
        /// null, as do null, "(" and ")"; the parentheses are read by ParenBase.ReadParen instead.
        /// </summary>
        public static IToken ReadWord(string word)
        {
            switch (word)
            {
                case "+":
                    return new Plus();

                case "-":
                    return new Minus();


                case "/":
                    return new Divide();

                case "*":
                    return new Multiply();

                // The named operators match TokenBase string constants; in a case label the bare
                // name resolves to that inherited constant, while after new it names the operator
                // class.
                case LogicalNot:
                    return new LogicalNot();

                case LogicalAnd:
                    return new LogicalAnd();

                case LogicalOr:
                    return new LogicalOr();

                case LogicalXor:
                    return new LogicalXor();

                case Mod:
                    return new ModOperator();


                case "<":
                    return new LessThan();

                case ">":
                    return new GreaterThan();



                case LessThanOrEqual:
                    return new LessThanOrEqual();


                case GreaterThanOrEqual:
                    return new GreaterThanOrEqual();

                case "=":
                    return new EqualOperator();

                case NotEqual:
                    return new NotEqual();

                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.Sine:
                    return new Sine();
                    
                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.Cosine:
                    return new Cosine();
                    
                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.Tangent:
                    return new Tangent();

                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.LogBaseTen:
                    return new LogBaseTen();

                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.NaturalLog:
                    return new NaturalLog();

                case ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.TokenBase.Squareroot:
                    return new Squareroot();
            }
            return null;
        }

        /// <summary>
        /// Covers all 23 OperatorType members, including both parentheses that ReadWord leaves out;
        /// a value cast from an int outside the enum matches no case and returns null.
        /// </summary>
        public static IToken GetToken(OperatorType operatorType)
        {
            IToken token = null;
            switch (operatorType)
            {
                case OperatorType.And:
                    token = new LogicalAnd();
                    break;

                case OperatorType.Divide:
                    token = new Divide();
                    break;

                case OperatorType.Equal:
                    token = new EqualOperator();
                    break;

                case OperatorType.GreaterThan:
                    token = new GreaterThan();
                    break;

                case OperatorType.GreaterThanOrEqual:
                    token = new GreaterThanOrEqual();
                    break;

                case OperatorType.LeftParen:
                    token = new LeftParen();
                    break;

                case OperatorType.LessThan:
                    token = new LessThan();
                    break;

                case OperatorType.LessThanOrEqual:
                    token = new LessThanOrEqual();
                    break;

                case OperatorType.Minus:
                    token = new Minus();
                    break;

                case OperatorType.Mod:
                    token = new ModOperator();
                    break;

                case OperatorType.Multiply:
                    token = new Multiply();
                    break;

                case OperatorType.Not:
                    token = new LogicalNot();
                    break;

                case OperatorType.NotEqual:
                    token = new NotEqual();
                    break;

                case OperatorType.Or:
                    token = new LogicalOr();
                    break;

                case OperatorType.Plus:
                    token = new Plus();
                    break;

                case OperatorType.RightParen:
                    token = new RightParen();
                    break;

                case OperatorType.Xor:
                    token = new LogicalXor();
                    break;

                case OperatorType.Sine:
                    token = new Sine();
                    break;

                case OperatorType.Cosine:
                    token = new Cosine();
                    break;

                case OperatorType.Tangent:
                    token = new Tangent();
                    break;

                case OperatorType.LogBaseTen:
                    token = new LogBaseTen();
                    break;

                case OperatorType.NaturalLog:
                    token = new NaturalLog();
                    break;

                case OperatorType.Squareroot:
                    token = new Squareroot();
                    break;
            }
            return token;
        }

        #endregion Read and create methods


        protected override byte[] GetValueBytes()
        {
            // Writes the operator's enum number as four bytes: Multiply is 3 and becomes 03 00 00
            // 00 on a little-endian machine, so renumbering OperatorType changes the written
            // bytes.
            return BitConverter.GetBytes((Int32)OperatorType);
        }

        #region helper methods
        /// <summary>
        /// Surrounds binary operator text with one space on each side: "*" becomes " * ".
        /// </summary>
        protected static string PadOperatorString(string value)
        {
            return " " + value + " ";
        }
        #endregion

    }
}
