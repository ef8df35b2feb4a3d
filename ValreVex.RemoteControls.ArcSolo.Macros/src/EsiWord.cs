/*
 * One vocabulary entry, pairing the spoken text with its numeric index.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    internal class EsiWord : IEsiWord
    {
        public EsiWord(String text, int index)
        {
            Text = text;
            Index = index;
        }

        public string Text { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// A space after the first character marks a multi-word entry.
        /// </summary>
        public bool IsPhrase { get { return (Text.IndexOf(' ') > 0); } }
    }
}
