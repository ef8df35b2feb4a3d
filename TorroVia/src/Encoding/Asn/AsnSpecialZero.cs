/*
 * Handler registered for tag 0: decoding drops that one tag byte, and encoding returns null.
 */
namespace TorroVia.Encoding.Asn
{
    public class AsnSpecialZero : AsnObjectBase
    {
        public AsnSpecialZero() : base()
        {
        }

        public override byte[] Encode()
        {
            return null;
        }

        public override void Decode( ByteBuffer buffer )
        {
            AsnType.Decode(buffer);
        }
    }
}
