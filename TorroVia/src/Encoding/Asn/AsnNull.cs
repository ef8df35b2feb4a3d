/*
 * ASN.1 NULL: encodes as the tag followed by a zero length, and decoding consumes exactly those
 * two bytes.
 */
namespace TorroVia.Encoding.Asn
{
    public class AsnNull : AsnObjectBase
    {
        public AsnNull() : base()
        {
        }

        public override byte[] Encode()
        {
            byte[] buffer = new byte[2];

            buffer[0] = AsnType.Null;
            buffer[1] = 0;

            return buffer;
        }

        public override void Decode( ByteBuffer buffer )
        {
            if( AsnType.Decode(buffer,false) == AsnType.Null ) {
                AsnType.Decode(buffer); //remove tag from buffer
                // The length byte is consumed without checking that it is zero.
                byte[] temp = buffer.Cut(0,1); //length
            }
            else {
                throw new AsnException("Not an ASN.1 NULL type");
            }
        }
    }
}
