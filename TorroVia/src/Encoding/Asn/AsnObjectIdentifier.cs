/*
 * Converts between dotted object identifier text and its BER form: a tag, a length, then the arcs
 * as base-128 subidentifiers. Encode splits the text, merges the first two arcs into one
 * subidentifier and passes each value through GetSubIdBytes; Decode reads subidentifiers back with
 * ParseSubId and rebuilds the dotted string in the Value field. A failed decode throws before
 * Value is changed.
 */
using System;

namespace TorroVia.Encoding.Asn
{
    public class AsnObjectIdentifier : AsnObjectBase
    {
        /// <summary>
        /// Never null, because the constructor ignores a null argument, so Encode can always split
        /// it.
        /// </summary>
        private string _objectidentifier = "";

        public AsnObjectIdentifier()
        {
        }

        public AsnObjectIdentifier( string objectidentifier )
        {
            if( objectidentifier != null ) {
                _objectidentifier = objectidentifier;
            }
        }

        public string Value
        {
            get {
                return _objectidentifier;
            }
        }

        /// <summary>
        /// Base-128 digits with the high bit set on every byte except the last. For example, 200
        /// becomes 81 48.
        /// </summary>
        private byte[] GetSubIdBytes( uint subid )
        {
            uint subidCopy = subid;
            ByteBuffer result = new ByteBuffer();

            result.Write((byte) (subidCopy & 0x7f));
            while( (subidCopy = subidCopy >> 7) > 0 ) {
                result.Write((byte) ((subidCopy |0x80) & 0xff));
            }

            byte[] temp = result.Cut(0,result.Length);
            Array.Reverse(temp,0,temp.Length);

            return temp;
        }

        public override byte[] Encode()
        {
            ByteBuffer buffer = new ByteBuffer();
            char[] x = new char[1];
            x[0] = '.';
            // uint.Parse throws on any arc that is empty or not a number, such as in "1..3".
            string[] subids = _objectidentifier.Split(x);

            // The first two arcs share one subidentifier, 40 * first + second, so "1.3.6" encodes
            // as 43, 6.
            if( subids.Length > 1 ) {
                uint b = uint.Parse(subids[0]);
                b *= 40;
                b += uint.Parse(subids[1]);
                buffer.Write(GetSubIdBytes(b));
                   
                for( int i=2; i < subids.Length; i++ ) {
                    b = uint.Parse(subids[i]);

                    buffer.Write(GetSubIdBytes(b));
                }
            }
            else if( _objectidentifier.Length > 0 ) {
                // A lone arc becomes 40 times its value, so "2" encodes as 80 and decodes as 2.0.
                // An empty string writes no content bytes at all.
                uint b = uint.Parse(subids[0]);
                b *= 40;
                buffer.Write(GetSubIdBytes(b));
            }

            ByteBuffer result = new ByteBuffer();

            result.Write(AsnType.ObjectIdentifier);
            // The length covers only the subidentifier bytes, not the tag or the length field.
            result.Write(AsnLength.Encode((uint)buffer.Length));
            result.Write(buffer.Cut(0,buffer.Length));

            return result.Cut(0,result.Length);
        }

        private uint ParseSubId( ByteBuffer buffer )
        {
            // Reads bytes until one has a clear high bit, adding seven bits from each. For
            // example, 81 48 gives 1 shifted left 7, OR 0x48, which is 200.
            byte b = buffer.Cut(0,1)[0];
            uint subid = (uint) (b & 0x7f);

            while( (b & 0x80) > 0 ) {
                b = buffer.Cut(0,1)[0];
                subid = subid << 7;
                subid = subid | (uint) (b & 0x7f);
            }

            return subid;
        }

        public override void Decode( ByteBuffer buffer )
        {
            string oid = "";

            if( AsnType.Decode(buffer,false) == AsnType.ObjectIdentifier ) {
                AsnType.Decode(buffer); //remove tag from buffer
                uint length = AsnLength.Decode(buffer);

                if( length > buffer.Length ) {
                    throw new AsnException("Unable to decode ASN.1 Object Identifier due to truncated buffer.");
                }

                // Copies exactly the content bytes into their own buffer, so parsing stops at the
                // declared length.
                byte[] temp = buffer.Cut(0,(int)length);
                ByteBuffer subidbuffer = new ByteBuffer(temp,0,(int)length);
                uint subid = ParseSubId(subidbuffer);
                // Splits the first subidentifier back into two arcs. For example, 43 gives 1.3.
                uint d = subid % 40;

                // Subtracting the remainder first makes the division exact, so major equals subid
                // / 40.
                uint major = (subid - d) / 40;
                uint minor = subid % 40;

                oid += major;
                oid += ".";
                oid += minor;

                // Each subidentifier after the first becomes one more dotted arc.
                while( subidbuffer.Length > 0 ) {
                    subid = ParseSubId(subidbuffer);
                    oid += ".";
                    oid += subid;
                }

                _objectidentifier = oid;
            }
            else {
                throw new AsnException("Not an ASN.1 Object Identifier type");
            }
        }
    }
}
