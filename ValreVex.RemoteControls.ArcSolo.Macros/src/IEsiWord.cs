namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a single word of the Espeak speech engine's lexicon.
    /// </summary>
    internal interface IEsiWord
    {
        /// <summary>
        /// Gets or sets the index into the lexicon at which the word appears.
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Gets or sets the text portion of the word entry.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets a value indicating whether the word is really a phrase.
        /// </summary>
        bool IsPhrase { get; }
    }
}
