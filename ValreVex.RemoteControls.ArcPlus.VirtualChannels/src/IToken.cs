/*
 * Contract for a writable token that reports its kind and vets the token after it.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    public interface IToken : IWritable
    {
        TokenType TokenType { get; }
        bool Validate(IToken nextToken, out string error);
    }
}
