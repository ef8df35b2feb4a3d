/*
 * Holds vocabulary entries in load order, reading them from XML where each child of the root
 * element supplies Index, Type and Text. Entries whose Type is HELP, in any letter case, are
 * skipped. Lookups scan the list and return the first match, and ToIntArray turns the entries into
 * a padded index array for EsiPhrase.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections.ObjectModel;
using System.IO;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	internal sealed class EsiWordCollection : Collection<IEsiWord>, IEsiWordCollection
	{
		#region Constructors

		public EsiWordCollection()
		{
		}

		internal EsiWordCollection(Stream dictionary)
		{
			this.Clear();
			LoadDictionary(dictionary);
		}

		#endregion Constructors


		#region Public Methods

		/// <summary>
		/// Appends to the entries already held; a document that fails to load as XML adds nothing
		/// and raises no error.
		/// </summary>
		public void LoadDictionary(Stream dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(dictionary);
				foreach (XmlNode node in doc.DocumentElement)
				{
					Add(node);
				}
			}
			catch (XmlException)
			{
			}
		}

		#endregion Public Methods


		#region Private Methods
		
		private void Add(System.Xml.XPath.IXPathNavigable newItem)
		{
			int index = XmlProcessor.ReadValue(newItem, "Index", 0);
			string itemType = XmlProcessor.ReadValue(newItem, "Type", "");
			string text = XmlProcessor.ReadValue(newItem, "Text", "");
			if (!itemType.Equals("HELP", StringComparison.CurrentCultureIgnoreCase))
			{
				this.Add(new EsiWord(text, index));
			}
		}

		#endregion Private Methods


		#region IEsiWordCollection Members

		public string[] ToStringArray()
		{
			return ToStringArray("");
		}

		/// <summary>
		/// An empty prefix returns every text; prefix matching ignores case, and the result is
		/// sorted.
		/// </summary>
		public string[] ToStringArray(string startsWith)
		{
			if (startsWith == null)
			{
				throw new ArgumentNullException("startsWith");
			}
			List<string> list = new List<string>();
			foreach (IEsiWord w in this)
			{
				if ((startsWith.Length == 0) || w.Text.StartsWith(startsWith, StringComparison.CurrentCultureIgnoreCase))
				{
					list.Add(w.Text);
				}
			}
			list.Sort();
			return list.ToArray();
		}

		/// <summary>
		/// Returns an empty string when no entry has that index.
		/// </summary>
		public string FindWord(int wordIndex)
		{
			foreach (IEsiWord tmpWord in this)
			{
				if (tmpWord.Index == wordIndex)
				{
					return tmpWord.Text;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Fills length slots with the entries' indexes in order, padding with NoWord and dropping
		/// entries past length, so two words with length 4 give [a, b, 65535, 65535].
		/// </summary>
		public int[] ToIntArray(int length)
		{
			int[] result = new int[length];
			for (int i = 0; i < length; i++)
			{
				if (i < this.Count)
				{
					result[i] = this[i].Index;
				}
				else
				{
					result[i] = EsiPhrase.NoWord;
				}
			}
			return result;
		}

		public IEsiWord FindWord(string text)
		{
			foreach (IEsiWord tmpWord in this)
			{
				// Stored underscores count as spaces and case is ignored, so an entry stored as
				// GOOD_MORNING matches "good morning".
				if (tmpWord.Text.Replace("_", " ").Equals(text, StringComparison.CurrentCultureIgnoreCase))
				{
					return tmpWord;
				}
			}
			return null;
		}
		#endregion IEsiWordCollection Members
	}
}
