/*
 * Converts typed phrases to lists of spoken-vocabulary word indexes and back, through one shared
 * instance whose vocabulary is loaded when the instance is created. Parse upper-cases the text and
 * joins multi-word vocabulary entries with underscores so they survive splitting on spaces. It
 * then turns each token into number words or a single vocabulary lookup, and pads the result to
 * the requested length. GetPhrase maps indexes back to text, skipping any index with no word, and
 * ReadVocabularyFile can run again to replace the vocabulary for all callers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    internal sealed class EsiParser
    {
        /// <summary>
        /// Created by a field initializer, which runs before the static constructor body assigns
        /// s_numbers, so the instance constructor must not use s_numbers.
        /// </summary>
        private static readonly EsiParser s_instance = new EsiParser();
        private static readonly string[] s_numbers;

        static EsiParser()
        {
            // The array index equals the number named, covering 0 through 20.
            s_numbers = new string[] { "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN",
                                       "EIGHT", "NINE", "TEN", "ELEVEN", "TWELVE", "THIRTEEN",
                                       "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN",
                                       "NINETEEN", "TWENTY" };
        }

        private EsiParser()
        {
            ReadVocabularyFile();
        }

        public static EsiParser Instance { get { return s_instance; } }

        public IEsiWordCollection Dictionary { get; private set; }

        /// <summary>
        /// Prefers the vocabulary file under common application data and falls back to the embedded
        /// resource only when the file or its folder is missing; other I/O errors propagate.
        /// </summary>
        public void ReadVocabularyFile()
        {
            string vocabFileName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"ValreVex\AutoLoad Plus")
                + @"\RsiVocab.xml";

            try
            {
                using (Stream dictionary = new FileStream(vocabFileName, FileMode.Open, FileAccess.Read))
                {
                    Dictionary = new EsiWordCollection(dictionary);
                }
            }
            catch (IOException ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                // If the resource is also absent, the stream is null and EsiWordCollection throws
                // ArgumentNullException.
                using (Stream dictionary = Assembly.GetAssembly(GetType()).GetManifestResourceStream("ValreVex.RemoteControls.ArcPlus.Esi.EsiVocab.xml"))
                {
                    Dictionary = new EsiWordCollection(dictionary);
                }
            }
        }

        public EsiPhrase Parse(string phrase, int maxLength)
        {
            if (phrase == null)
                phrase = "";

            // Upper-casing first lets the case-sensitive Replace calls in ReplacePhraseSpaces
            // match the upper-cased vocabulary text.
            phrase = phrase.ToUpper(CultureInfo.CurrentCulture);
            phrase = ReplacePhraseSpaces(phrase);

            // Runs of spaces give empty tokens, which the loop skips.
            string[] words = phrase.Split(' ');
            EsiWordCollection newPhrase = new EsiWordCollection();
            foreach (string word in words)
            {
                if (!string.IsNullOrEmpty(word))
                {
                    ParseWord(word, newPhrase);
                    // Checked after each token because one number can add several words; for
                    // example, "2500" adds TWO FIVE ZERO ZERO and so fails a three-word limit.
                    if (newPhrase.Count > maxLength)
                        throw new PhraseLengthException(maxLength);
                }
            }

            // Unused slots become ushort.MaxValue, so an empty or null phrase yields maxLength
            // filler words.
            return new EsiPhrase(newPhrase.ToIntArray(maxLength));
        }

        public bool TryParse(string phrase, int maxLength, out EsiPhrase value)
        {
            // On failure the value is the zero-length Empty phrase, not a padded one. Only length
            // errors and unknown-word errors are caught; others propagate.
            value = EsiPhrase.Empty;
            bool success = false;

            try
            {
                value = Parse(phrase, maxLength);
                success = true;
            }
            catch (PhraseLengthException) { }
            catch (InvalidWordException) { }

            return success;
        }

        public string GetPhrase(EsiPhrase phrase)
        {
            StringBuilder text = new StringBuilder("");
            int[] words = phrase.ToInt32Array();

            foreach (int wordIndex in words)
            {
                // Filler and unknown indexes find no text and are skipped, so no extra spaces
                // appear.
                string word = Dictionary.FindWord(wordIndex);
                if (!string.IsNullOrEmpty(word))
                {
                    if (text.Length > 0)
                        text.Append(" ");
                    text.Append(word);
                }
            }

            return text.ToString();
        }

        private void ParseWord(string sourceWord, IEsiWordCollection targetPhrase)
        {
            if (targetPhrase == null)
                throw new ArgumentNullException("targetPhrase");

            decimal number = 0;
            if (decimal.TryParse(sourceWord, out number))
                ParseNumber(number, targetPhrase);
            else
                ParseString(sourceWord, targetPhrase);
        }

        private void ParseString(string sourceWord, IEsiWordCollection targetPhrase)
        {
            if (targetPhrase == null)
                throw new ArgumentNullException("targetPhrase");
            if (sourceWord == null)
                sourceWord = "";

            // Underscores become spaces before lookup, whether ReplacePhraseSpaces added them or
            // the user typed them.
            sourceWord = sourceWord.Replace("_", " ");

            IEsiWord word = Dictionary.FindWord(sourceWord);
            if (word != null)
                targetPhrase.Add(word);
            else
                throw new InvalidWordException(sourceWord);
        }

        /// <summary>
        /// Worked examples: 300 becomes THREE HUNDRED, 5000 becomes FIVE THOUSAND, 45 becomes FOUR
        /// FIVE, 12.5 becomes TWELVE POINT FIVE and -7 becomes MINUS SEVEN.
        /// </summary>
        private void ParseNumber(decimal number, IEsiWordCollection targetPhrase)
        {
            if (targetPhrase == null)
                throw new ArgumentNullException("targetPhrase");

            bool thousands = false;
            bool hundreds = false;

            if (number < 0)
            {
                targetPhrase.Add(Dictionary.FindWord("MINUS"));
                number = Math.Abs(number);
            }

            if (number != 0)
            {
                // Multiples of 1000 up to 20000 are scaled down so the count fits the 0 to 20 word
                // list; only values below 1000 are tried as hundreds.
                if ((number <= 20000) && (number % 1000) == 0)
                {
                    number = number / 1000;
                    thousands = true;
                }
                else if ((number < 1000) && (number % 100) == 0)
                {
                    number = number / 100;
                    hundreds = true;
                }
            }

            string wholeNumberText = number.ToString(CultureInfo.InvariantCulture);
            string intPart = "";
            string decPart = "";

            int pt = wholeNumberText.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
            if (pt >= 0)
            {
                intPart = wholeNumberText.Substring(0, pt);
                decPart = wholeNumberText.Substring(pt + 1);
            }
            else
                intPart = wholeNumberText;

            // Compares the scaled value, so 20 and 20000 both say TWENTY, while 21 and above are
            // spoken digit by digit.
            if (number < 21)
                targetPhrase.Add(Dictionary.FindWord(GetNumberString(intPart)));
            else
            {
                for (int i = 0; i < intPart.Length; i++)
                {
                    targetPhrase.Add(Dictionary.FindWord(GetNumberString(intPart.Substring(i, 1))));
                }
            }

            if (thousands)
                targetPhrase.Add(Dictionary.FindWord("THOUSAND"));
            else if (hundreds)
                targetPhrase.Add(Dictionary.FindWord("HUNDRED"));

            if (decPart.Length > 0)
            {
                targetPhrase.Add(Dictionary.FindWord("POINT"));
                for (int i = 0; i < decPart.Length; i++)
                {
                    targetPhrase.Add(Dictionary.FindWord(GetNumberString(decPart.Substring(i, 1))));
                }
            }
        }

        /// <summary>
        /// Returns an empty string for anything that is not a whole number from 0 to 20.
        /// </summary>
        private static string GetNumberString(string digit)
        {
            string numString = "";
            int digitVal = 0;

            if (int.TryParse(digit, NumberStyles.Integer, CultureInfo.CurrentCulture, out digitVal))
                if (digitVal < s_numbers.Length)
                    numString = s_numbers[digitVal];

            return numString;
        }

        private string ReplacePhraseSpaces(string phrase)
        {
            string multiWord;
            // Entries are processed in vocabulary order, and each replacement changes the text
            // that the following entries search.
            foreach (IEsiWord word in Dictionary)
            {
                if (word.IsPhrase)
                {
                    multiWord = word.Text.ToUpper().Replace(" ", "_");
                    phrase = phrase.Replace(word.Text.ToUpper(), multiWord);
                }
            }

            return phrase;
        }
    }
}
