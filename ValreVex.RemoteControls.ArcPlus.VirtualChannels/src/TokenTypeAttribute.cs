/*
 * Class attribute that records a token's TokenType and returns it again as DictionaryKey, the key
 * that ValreVex.Core's IDefinesConstructorDictionaryKey contract asks for.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    using System;

	using ValreVex.Core;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TokenTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<TokenType>
    {
        public TokenType TokenType { get; private set; }

        public TokenTypeAttribute(TokenType tokenType)
        {
            TokenType = tokenType;
        }

        public TokenType DictionaryKey
        {
            get
            {
                return TokenType;
            }
        }
    }
}
