/*
 * Loads the spoken vocabulary from an XML stream into an ordered list of words and answers lookups
 * by index or by text. It also serves as the scratch list EsiParser fills for one phrase, which
 * ToIntArray turns into a fixed-length index array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    internal sealed class EsiWordCollection
        : Collection<IEsiWord>, IEsiWordCollection
    {
        public EsiWordCollection() { }

        internal EsiWordCollection(Stream dictionary)
        {
            LoadDictionary(dictionary);
        }
        private void LoadDictionary(Stream dictionary)
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");

            Clear();
            XmlDocument dictDoc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched.
            dictDoc.XmlResolver = null;
            try
            {
                // Load parses the whole stream first, so malformed XML throws here before any word
                // is added. The exception is swallowed and the collection stays empty.
                dictDoc.Load(dictionary);

                foreach (XmlNode wordNode in dictDoc.DocumentElement)
                {
                    Add(wordNode);
                }
            }
            catch (XmlException) { }
        }

        private void Add(IXPathNavigable newItem)
        {
            int wordIndex = XmlProcessor.ReadValue(newItem, "Index", 0);
            string wordType = XmlProcessor.ReadValue(newItem, "Type", "");
            string text = XmlProcessor.ReadValue(newItem, "Text", "");

            // Entries of type HELP, in any letter case, are left out of the vocabulary.
            if (!wordType.Equals("HELP", StringComparison.CurrentCultureIgnoreCase))
            {
                base.Add(new EsiWord(text, wordIndex));
            }
        }

        public string[] ToStringArray()
        {
            return ToStringArray("");
        }

        public string[] ToStringArray(string startsWith)
        {
            if (startsWith == null)
                throw new ArgumentNullException("startsWith");

            List<string> words = new List<string>();

            foreach (IEsiWord item in this)
            {
                if (startsWith.Length == 0 || item.Text.StartsWith(startsWith, StringComparison.CurrentCultureIgnoreCase))
                    words.Add(item.Text);
            }

            // Sorted with the default comparer after filtering; an empty prefix returns every
            // word.
            words.Sort();
            return words.ToArray();
        }

        public int[] ToIntArray(int length)
        {
            int[] words = new int[length];
            for (int ct = 0; ct < length; ct++)
            {
                // Slots past Count get ushort.MaxValue filler and words beyond length are dropped;
                // for example, two words with length 4 give index, index, 65535, 65535.
                if (ct < this.Count)
                    words[ct] = this[ct].Index;
                else
                    words[ct] = ushort.MaxValue;
            }

            return words;
        }

        public string FindWord(int wordIndex)
        {
            foreach (IEsiWord item in this)
            {
                // The first match wins if indexes repeat, and no match returns an empty string.
                if (item.Index == wordIndex)
                    return item.Text;
            }

            return "";
        }

        public IEsiWord FindWord(string text)
        {
            foreach (IEsiWord item in this)
            {
                // Stored underscores count as spaces and case is ignored; no match returns null.
                if (item.Text.Replace("_", " ").Equals(text, StringComparison.CurrentCultureIgnoreCase))
                    return item;
            }

            return null;
        }
    }
}
