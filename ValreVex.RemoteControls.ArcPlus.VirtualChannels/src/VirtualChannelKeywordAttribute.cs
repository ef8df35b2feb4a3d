/*
 * Class attribute that records the keyword text a token is spelled with, and returns the same
 * string as DictionaryKey for ValreVex.Core's IDefinesConstructorDictionaryKey contract.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    using System;

	using ValreVex.Core;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class VirtualChannelKeywordAttribute : Attribute, IDefinesConstructorDictionaryKey<string>
    {
        public string Keyword { get; private set; }

        public VirtualChannelKeywordAttribute(string keyword)
        {
            Keyword = keyword;
        }

        public string DictionaryKey
        {
            get
            {
                return Keyword;
            }
        }
    }
}
