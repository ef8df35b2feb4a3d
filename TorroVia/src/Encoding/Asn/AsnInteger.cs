/*
 * Holds a 32-bit signed ASN.1 INTEGER and converts it to and from tag-length-value bytes, with the
 * value in big-endian two's complement. Encode builds the bytes least significant first, appends
 * length and tag, and reverses the whole array at the end.
 */
using System;

namespace TorroVia.Encoding.Asn
{
    public class AsnInteger : AsnObjectBase
    {
        private int _integer;

        public AsnInteger() : base()
        {
        }

        public AsnInteger( int integer ) : base()
        {
            _integer = integer;
        }

        public int Value
        {
            get {
                return _integer;
            }
        }

        public override byte[] Encode()
        {
            byte[]     result = null;
            ByteBuffer buffer = new ByteBuffer();
            byte       length = 1;

            int  value = _integer;
            // An extra byte is added while the magnitude still has bits above the sign bit of the
            // bytes so far. For example, 127 gives 02 01 7F; 128 gives 02 02 00 80, where the
            // leading zero keeps it positive; and -129 gives 02 02 FF 7F.
            uint bits = (uint) ((value < 0 ? -value : value) >> 7);

            buffer.Write((byte) (value & 0xff));

            for( ; bits > 0; bits = bits >> 8) {
                value = value >> 8;
                buffer.Write((byte) (value & 0xff));
                length++;
            }

            // A single raw byte suffices because the value never needs more than five bytes, well
            // under the 128 limit of the short length form.
            buffer.Write(length);                 // add the length field
            buffer.Write(AsnType.Integer);  // the object type

            result = buffer.Cut(0,buffer.Length);
            Array.Reverse(result); // want most significant bytes first

            return result;
        }

        //http://www.faqs.org/rfcs/rfc1902.html

        public override void Decode( ByteBuffer buffer )
        {
            if( AsnType.Decode(buffer,false) == AsnType.Integer ) {
                AsnType.Decode(buffer); //remove tag from buffer
                long length = AsnLength.Decode(buffer);

                if( length > buffer.Length ) {
                    throw new AsnException("Unable to decode ASN.1 Integer due to truncated buffer.");
                }

                // A zero length leaves the current value unchanged.
                if( length > 0 ) {
                    //first byte can be negitive
                    int integer = (int) (sbyte) buffer.Cut(0,1)[0];
                    
                    // Each following byte is shifted in below the earlier ones, so 02 02 FF 7F
                    // decodes as (-1 << 8) | 0x7F = -129.
                    while( --length > 0 ) {
                        integer <<= 8;
                        integer |= buffer.Cut(0,1)[0];
                    }

                    _integer = integer;
                }
            }
            else {
                throw new AsnException("Not an ASN.1 Integer type");
            }
        }
    }
}
