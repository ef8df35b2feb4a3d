/*
 * Parses timer words such as "TS4" or "TTKH2" into typed timer operand tokens and holds their
 * shared rules. ReadWord tries each prefix, takes at most six digits after it and returns the
 * matching subclass at once. Validate first applies the operand rule to the following token and
 * then requires the number to lie between 1 and 64. Written values are shifted from the 1-based
 * text number to a 0-based four-byte integer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public abstract class TimerChannelBase : OperandBase
    {
        /// <summary>
        /// Inclusive upper bound for timer numbers, enforced only in Validate.
        /// </summary>
        public const int MaxTimerChannelNumber = 64;

        public const string TimerSecondPrefix = "TS";
        public const string TimerMinutePrefix = "TM";
        public const string TimerHourPrefix = "TH";
        public const string TimerDayPrefix = "TD";
        /// <summary>
        /// Longer prefixes do not clash with shorter ones, since digits must follow the prefix
        /// directly: "TTS5" fails "^(TS)[0-9]+$".
        /// </summary>
        public const string TimerTotalSecondPrefix = "TTS";
        public const string TimerTotalMinutePrefix = "TTM";
        public const string TimerTotalHourPrefix = "TTH";
        public const string TimerTotal1000HourPrefix = "TTKH";

               /// <summary>
               /// The 1-based timer number as it appears in the expression text.
               /// </summary>
               public virtual Int32 MyValue { get; set; }

        protected TimerChannelBase(Int32 channel)
        {
            MyValue = channel;
        }

        protected override byte[] GetValueBytes()
        {
            // Timer 1 is written as 0 and timer 64 as 63, in the platform's byte order.
            return BitConverter.GetBytes(MyValue - 1);
        }

        public static IToken ReadWord(string word)
        {
            // Null becomes empty so Regex.IsMatch does not throw; null, empty or unmatched words
            // all return null.
            if (word == null) word = "";
            IToken token = null;
            List<string> expressions = new List<string>();
            expressions.Add(TimerSecondPrefix);
            expressions.Add(TimerMinutePrefix);
            expressions.Add(TimerHourPrefix);
            expressions.Add(TimerDayPrefix);
            expressions.Add(TimerTotalSecondPrefix);
            expressions.Add(TimerTotalMinutePrefix);
            expressions.Add(TimerTotalHourPrefix);
            expressions.Add(TimerTotal1000HourPrefix);
            foreach (string expression in expressions)
            {
                string searchString = "^(" + expression + ")[0-9]+$";
                // Case-insensitive: "tth7" is upper-cased to "TTH" before the switch and yields
                // timer 7.
                if (Regex.IsMatch(word, searchString, RegexOptions.IgnoreCase))
                {
                    //Found a match; the word is a token
                    string prefix = word.Substring(0, expression.Length).ToUpperInvariant();
                    string numberValue = word.Substring(expression.Length);
                    // At most six digits, so Int32.Parse cannot overflow: "TS00000012" keeps
                    // "000000" and gives 0, which Validate then rejects.
                    if (numberValue.Length > 6) numberValue = numberValue.Substring(0, 6);
                    Int32 number = Int32.Parse(numberValue);
                    // Each case returns at once, so the first matching prefix wins; no later
                    // prefix could match the same word anyway.
                    switch (prefix)
                    {
                        case TimerSecondPrefix:
                            return new TimerSecondsValue(number);

                        case TimerMinutePrefix:
                            return new TimerMinutesValue(number);

                        case TimerHourPrefix:
                            return new TimerHoursValue(number);

                        case TimerDayPrefix:
                            return new TimerDaysValue(number);

                        case TimerTotalSecondPrefix:
                            return new TimerTotalSecondsValue(number);

                        case TimerTotalMinutePrefix:
                            return new TimerTotalMinutesValue(number);

                        case TimerTotalHourPrefix:
                            return new TimerTotalHoursValue(number);

                        case TimerTotal1000HourPrefix:
                            return new TimerTotal1000Hours(number);
                    }
                }
            }
            return token;
        }

        public override bool Validate(IToken nextToken, out string error)
        {
            bool isValid = base.Validate(nextToken, out error);
            if (isValid)
            {
                // TS0 and TS65 fail while TS1 and TS64 pass; the message replaces the empty one
                // from the operand check.
                if (MyValue <= 0 || MyValue > MaxTimerChannelNumber)
                {
                    error = "Channel or variable number out of range for " + ToString() +
                            ". Value must be between 1 and " + MaxTimerChannelNumber;
                    isValid = false;
                }
            }
            return isValid;
        }

    }
}
