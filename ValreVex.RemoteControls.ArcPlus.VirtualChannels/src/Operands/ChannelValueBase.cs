/*
 * Parses channel-style words such as "M12" or "SS3" into typed operand tokens and holds the rules
 * those tokens share. ReadWord tests the word against each prefix, takes up to six digits after it
 * and builds the matching subclass. Validate first checks the token that follows and then requires
 * the number to lie between 1 and 256. When written, the stored 1-based number is shifted to
 * 0-based before it becomes bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public abstract class ChannelValueBase : OperandBase
    {
        /// <summary>
        /// Inclusive upper bound, enforced only by Validate; parsing itself accepts larger numbers.
        /// </summary>
        public const int MaxChannelNumber = 256;

        public const string MeterPrefix = "M";
        public const string StatusPrefix = "S";
        public const string MacroVariablePrefix = "V";
        public const string RaisePrefix = "R";
        public const string LowerPrefix = "L";
        /// <summary>
        /// Two-letter prefixes cannot be confused with the one-letter ones, because the pattern
        /// requires digits right after the prefix: "MM5" fails "^(M)[0-9]+$".
        /// </summary>
        public const string MeterWithStatePrefix = "MM";
        public const string StatusWithStatePrefix = "SS";

        /// <summary>
        /// The 1-based channel or variable number as written in the expression text.
        /// </summary>
        public virtual Int32 MyValue { get; set; }

        protected ChannelValueBase(Int32 channel)
        {
            MyValue = channel;
        }

        protected override byte[] GetValueBytes()
        {
            // Converts to 0-based before encoding as four bytes in the platform's byte order:
            // channel 1 becomes 0 and channel 256 becomes 255.
            return BitConverter.GetBytes(MyValue - 1);
        }

        /// <summary>
        /// Returns null for null, empty or unmatched words, and a new token otherwise.
        /// </summary>
        public static IToken ReadWord(string word)
        {
            if (word == null) word = "";
            IToken token = null;
            List<string> expressions = new List<string>();
            expressions.Add(MeterPrefix);
            expressions.Add(StatusPrefix);
            expressions.Add(MacroVariablePrefix);
            expressions.Add(RaisePrefix);
            expressions.Add(LowerPrefix);
            expressions.Add(MeterWithStatePrefix);
            expressions.Add(StatusWithStatePrefix);
            foreach (string expression in expressions)
            {
                // Anchored, so the whole word must be the prefix followed by one or more ASCII
                // digits: "M12" matches, but "M12A" and "M" do not.
                string searchString = "^(" + expression + ")[0-9]+$";
                // Matching ignores letter case, and the prefix is upper-cased for the switch, so
                // lowercase "m5" reads as "M5".
                if (Regex.IsMatch(word, searchString, RegexOptions.IgnoreCase))
                {
                    //Found a match; the word is a token
                    string prefix = word.Substring(0, expression.Length).ToUpperInvariant();
                    string numberValue = word.Substring(expression.Length);
                    // Keeps only the first six digits, so "M1234567" yields 123456; Int32.Parse
                    // cannot overflow, and Validate then rejects the value as above 256.
                    if (numberValue.Length > 6) numberValue = numberValue.Substring(0, 6);
                    Int32 number = Int32.Parse(numberValue);
                    // The loop does not stop on a match, but at most one prefix can match a given
                    // word, so the token is never overwritten.
                    switch (prefix)
                    {
                        case MeterPrefix:
                            token = new MeterValue(number);
                            break;
                        case StatusPrefix:
                            token = new StatusValue(number);
                            break;
                        case MacroVariablePrefix:
                            token = new MacroVariable(number);
                            break;
                        case RaisePrefix:
                            token = new RaiseRelayState(number);
                            break;
                        case LowerPrefix:
                            token = new LowerRelayState(number);
                            break;
                        case MeterWithStatePrefix:
                            token = new MeterWithStateValue(number);
                            break;
                        case StatusWithStatePrefix:
                            token = new StatusWithStateValue(number);
                            break;
                    }
                }
            }
            return token;
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            // The next-token check runs first; the range check runs only if it passed, and its
            // message then replaces the empty one.
            bool isValid = base.Validate(nextToken, out error);
            if (isValid)
            {
                // Zero is rejected here even though "M0" parses: M0 and M257 both fail, while M1
                // and M256 pass.
                if (MyValue <= 0 || MyValue > MaxChannelNumber)
                {
                    error = "Channel or variable number out of range for " + ToString() +
                            ". Value must be between 1 and " + MaxChannelNumber;
                    isValid = false;
                }
            }
            return isValid;
        }

        
    }
}
