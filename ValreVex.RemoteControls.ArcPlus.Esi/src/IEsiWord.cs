namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	/// <summary>
	/// One word (or phrase) of the unit's speech vocabulary.
	/// </summary>
	public interface IEsiWord
	{
		string Text { get; set; }

		int Index { get; set; }

		bool IsPhrase { get; }
	}
}
