using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	/// <summary>
	/// A list of vocabulary words: the unit's dictionary, or the words of one phrase.
	/// </summary>
	public interface IEsiWordCollection : IList<IEsiWord>
	{
		string[] ToStringArray();

		string[] ToStringArray(string startsWith);

		string FindWord(int wordIndex);

		int[] ToIntArray(int length);

		IEsiWord FindWord(string text);

		void LoadDictionary(System.IO.Stream dictionary);
	}
}
