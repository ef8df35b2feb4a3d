/*
 * IWritable packet whose GetBytes returns a new zero-filled ten-byte array on every call.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class SendPacket : IWritable
    {
        public byte[] GetBytes()
        {
            return new byte[10];
        }
    }
}
