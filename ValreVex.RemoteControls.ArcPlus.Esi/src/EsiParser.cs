/*
 * Converts between typed text and arrays of vocabulary indexes, using one shared instance whose
 * vocabulary comes from an embedded XML resource and can be extended from a file. Parse uppercases
 * the input and joins the words of multi-word entries with underscores so that splitting on spaces
 * keeps them whole. Each token then becomes either number words or a dictionary entry, and parsing
 * fails on an unknown word or when the word count passes the limit. GetPhrase goes the other way,
 * looking up the text for each index. A reload replaces Dictionary, so later lookups see only the
 * new collection.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
    public sealed class EsiParser
    {
        /// <summary>
        /// Created once by the static constructor, and the private constructor loads the
        /// vocabulary, so every user of Instance shares one Dictionary.
        /// </summary>
        private static readonly EsiParser s_instance;
        static EsiParser()
        {
            s_instance = new EsiParser();
        }

        private EsiParser()
        {
            ReadVocabularyFile();
        }

        public static EsiParser Instance
        {
            get { return s_instance; }
        }

        public IEsiWordCollection Dictionary
        {
            get;
            private set;
        }

        /// <summary>
        /// Indexed by numeric value, so entry n is the vocabulary text for each n from 0 to 20.
        /// </summary>
        static readonly string[] s_numbers = new string[] {  "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE", "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN", "TWENTY" };

        /// <summary>
        /// Replaces Dictionary with the entries from the embedded resource; any exception,
        /// including a missing resource that gives a null stream, leaves an empty collection
        /// instead.
        /// </summary>
        public void ReadVocabularyFile()
		{
			try
            {
                using (System.IO.Stream s =
                    Assembly.GetAssembly(GetType()).GetManifestResourceStream("ValreVex.RemoteControls.ArcPlus.Esi.EsiVocab.xml"))
                {
                    Dictionary = new EsiWordCollection(s);
                }
            }
            catch (Exception)
            {
                Dictionary = new EsiWordCollection();
            }
		}

        /// <summary>
        /// Starts from a fresh built-in vocabulary and appends the custom entries. Text lookups
        /// return the first match, so a custom entry wins only when no built-in entry matches. A
        /// missing directory or file leaves just the built-in words, access errors are logged, and
        /// other exceptions propagate.
        /// </summary>
        public void ReadVocabularyFile(String CustomFile)
        {
            ReadVocabularyFile();
            try
            {
                using (System.IO.Stream Stream = new System.IO.FileStream(CustomFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					Dictionary.LoadDictionary(Stream);
				}
            }
            // Access rights may not yet be set
            catch (UnauthorizedAccessException ex)
            {
                ApplicationLog.WriteEntry(ex, "Error opening custom speech XML file.");
            }
            // Configuration directory may not yet exist
            catch (System.IO.DirectoryNotFoundException)
            {
            }
			catch (System.IO.FileNotFoundException)
			{
			}
		}

        /// <summary>
        /// Example: if GO is in the vocabulary, "go 25" with a limit of 4 gives GO, TWO, FIVE and
        /// then one NoWord, because the result is padded to maxLength entries.
        /// </summary>
        public EsiPhrase Parse(String phrase, int maxLength)
        {
			EsiWordCollection targetPhrase = new EsiWordCollection();
            if (phrase == null)
            {
                phrase = "";
            }
            phrase = phrase.ToUpper(CultureInfo.CurrentCulture);

            // Must run before the split so that multi-word entries survive as single tokens, for
            // example GOOD MORNING becoming GOOD_MORNING.
            phrase = ReplacePhraseSpaces(phrase);
            string[] SourcePhrase = phrase.Split(' ');

            foreach (string Word in SourcePhrase)
            {
				// Repeated spaces leave empty tokens, which are skipped.
				if (!string.IsNullOrEmpty(Word))
				{
					ParseWord(Word, targetPhrase);
					// The count is checked after each token because one number can add several
					// words at once.
					if (targetPhrase.Count > maxLength)
					{
						throw new PhraseLengthException(maxLength);
					}
				}
            }
            return new EsiPhrase(targetPhrase.ToIntArray(maxLength));
        }

		/// <summary>
		/// Only the two parse failures become a false return with value left as Empty; any other
		/// exception still propagates.
		/// </summary>
		public bool TryParse(string phrase, int maxLength, out EsiPhrase value)
		{
			value = EsiPhrase.Empty;
			bool all_good = false;

			try
			{
				value = Parse(phrase, maxLength);
				all_good = true;
			}
			catch (PhraseLengthException)
			{
			}
			catch (InvalidWordException)
			{
			}

			return all_good;			
		}

		/// <summary>
		/// Joins the text for each index with spaces. NoWord slots are skipped silently, while
		/// other indexes with no text show as [unknown] and are written to the console. Example:
		/// indexes 12 and 65535, where 12 maps to HELLO, give HELLO.
		/// </summary>
		public string GetPhrase(EsiPhrase phrase)
		{
			StringBuilder phraseText = new StringBuilder("");
			foreach (int i in phrase.ToInt32Array())
			{
				string word = Dictionary.FindWord(i);
				if (!string.IsNullOrEmpty(word))
				{
					if (phraseText.Length > 0)
					{
						phraseText.Append(" ");
					}
					phraseText.Append(word);
				}
				else if (i != EsiPhrase.NoWord)
				{
					Console.WriteLine("Can't find ESI Phrase: " + i.ToString());
					if (phraseText.Length > 0)
					{
						phraseText.Append(" ");
					}
					phraseText.Append("[unknown]");
				}
			}
			return phraseText.ToString();
		}

        private void ParseWord(String sourceWord, IEsiWordCollection targetPhrase)
		{
			if (targetPhrase == null)
			{
				throw new ArgumentNullException("targetPhrase");
			}

            decimal NumericValue = 0;
            // Any token that decimal.TryParse accepts under the current culture is spoken as a
            // number, so a token made only of digits never reaches the dictionary.
            if (decimal.TryParse(sourceWord, out NumericValue))
            {
                ParseNumber(NumericValue, targetPhrase);
            }
            else
            {
                ParseString(sourceWord, targetPhrase);
            }
        }

        private void ParseString(String sourceWord, IEsiWordCollection targetPhrase)
        {
			if (targetPhrase == null)
			{
				throw new ArgumentNullException("targetPhrase");
			}
			if (sourceWord == null)
            {
                sourceWord = "";
            }
            // Undoes the underscores added by ReplacePhraseSpaces so the token can be compared
            // with the stored text.
            sourceWord = sourceWord.Replace("_", " ");

			IEsiWord result = Dictionary.FindWord(sourceWord);
			if (result != null)
            {
                targetPhrase.Add(result);
                return;
            }
            throw new InvalidWordException(sourceWord);
        }

        /// <summary>
        /// Examples: -7 gives MINUS SEVEN, 5000 gives FIVE THOUSAND, 300 gives THREE HUNDRED and 42
        /// gives FOUR TWO. 2.50 gives TWO POINT FIVE ZERO, because decimal keeps the trailing zero
        /// when formatted.
        /// </summary>
        private void ParseNumber(decimal number, IEsiWordCollection targetPhrase)
        {
			if (targetPhrase == null)
			{
				throw new ArgumentNullException("targetPhrase");
			}
			bool UseThousands = false;
            bool UseHundreds = false;
            if (number < 0)
            {
                targetPhrase.Add(Dictionary.FindWord("MINUS"));
                number = Math.Abs(number);
            }
            if (number != 0)
            {
                // Whole thousands up to 20000 and whole hundreds below 1000 are divided down so
                // the prefix fits the 0–20 word table, so 12000 becomes 12 followed by THOUSAND.
                // 1200 passes neither test and is read digit by digit.
                if (number <= 20000 && number % 1000 == 0)
                {
                    number = number / 1000;
                    UseThousands = true;
                }
                else if (number < 1000 && number % 100 == 0)
                {
                    number = number / 100;
                    UseHundreds = true;
                }
            }
            string source = number.ToString(CultureInfo.CurrentCulture);
            string left = "";
            string right = "";
            int index = source.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
            if (index >= 0)
            {
                left = source.Substring(0, index);
                right = source.Substring(index + 1);
            }
            else
            {
                left = source;
            }

            // Values below 21, including fractions such as 20.5 whose integer part is "20", map to
            // a single word; larger values are read one digit at a time.
            if (number < 21)
            {
                targetPhrase.Add(Dictionary.FindWord(GetNumberString(left)));
            }
            else
            {
                for (int i = 0; i < left.Length; i++)
                {
                    targetPhrase.Add(Dictionary.FindWord(GetNumberString(left.Substring(i, 1))));
                }
            }

            if (UseThousands)
            {
                targetPhrase.Add(Dictionary.FindWord("THOUSAND"));
            }
            else if (UseHundreds)
            {
                targetPhrase.Add(Dictionary.FindWord("HUNDRED"));
            }

            // Fractional digits are always read one by one after POINT.
            if (right.Length > 0)
            {
                targetPhrase.Add(Dictionary.FindWord("POINT"));
                for (int i = 0; i < right.Length; i++)
                {
                    targetPhrase.Add(Dictionary.FindWord(GetNumberString(right.Substring(i, 1))));
                }
            }
        }

        /// <summary>
        /// Returns the table entry for a value from 0 to 20, or an empty string for any other value
        /// or for text that does not parse.
        /// </summary>
        private static string GetNumberString(string digit)
        {
            string Result = "";
            int Value = 0;
            if (int.TryParse(digit, NumberStyles.Integer, CultureInfo.CurrentCulture, out Value))
            {
                if (Value < s_numbers.Length)
                {
                    Result = s_numbers[Value];
                }
            }
            return Result;
        }

        /// <summary>
        /// Each vocabulary entry that contains a space is found in the uppercased input and has its
        /// spaces swapped for underscores, taking entries in collection order.
        /// </summary>
        private String ReplacePhraseSpaces(String phrase)
        {
            string replacedPhrase;
			foreach (IEsiWord word in Dictionary)
            {
                if (word.IsPhrase)
                {
                    replacedPhrase = word.Text.ToUpper().Replace(" ", "_");
                    phrase = phrase.Replace(word.Text.ToUpper(), replacedPhrase);
                }
            }
            return phrase;
        }
    }
}
