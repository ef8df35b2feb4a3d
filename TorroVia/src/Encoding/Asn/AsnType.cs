/*
 * Supplies the identifier bytes used by the ASN.1 classes and reads a one-byte tag from the front
 * of a ByteBuffer. An identifier is the class bits, the primitive or constructed bit and the tag
 * number ORed together.
 */
using System;

namespace TorroVia.Encoding.Asn
{
    public class AsnType
    {
        public AsnType()
        {
        }

        /// <summary>
        /// With remove false, the byte is read through Copy and stays in the buffer, so a
        /// type-specific Decode can check it again; with remove true, it is taken through Cut. An
        /// empty buffer throws, so a 0 result always comes from a real byte.
        /// </summary>
        public static Byte Decode( ByteBuffer buffer, Boolean remove )
        {
            byte result = 0;

            if( buffer.Length > 0 ) {
                byte[] b = null;

                if( remove ) {
                    b = buffer.Cut(0,1);
                }
                else {
                    b = buffer.Copy(0,1);
                }

                result = b[0];
            }
            else {
                throw new AsnException("Unable to decode AsnType due to truncated buffer.");
            }

            return result;
        }

        public static Byte Decode( ByteBuffer buffer )
        {
            return Decode(buffer,true);
        }

        /// <summary>
        /// Class bits occupy the top two bits of the identifier: 0x00, 0x40, 0x80 and 0xC0.
        /// </summary>
        public static Byte Universal
        {
            get {
                return 0;
            }
        }

        public static Byte Application
        {
            get {
                return 64;
            }
        }

        public static Byte ContextSpecific
        {
            get {
                return 128;
            }
        }

        public static Byte Private
        {
            get {
                return 192;
            }
        }

        public static Byte Primitive
        {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Bit 0x20 marks a constructed encoding, one that contains other encodings.
        /// </summary>
        public static Byte Construct
        {
            get {
                return 32;
            }
        }

        /// <summary>
        /// Universal primitive tag 2, so the identifier byte is 0x02; OctetString, Null and
        /// ObjectIdentifier give 0x04, 0x05 and 0x06.
        /// </summary>
        public static Byte Integer
        {
            get {
                return (Byte) (Universal | Primitive | 2);
            }
        }

        public static Byte OctetString
        {
            get {
                return (Byte) (Universal | Primitive | 4);
            }
        }

        public static Byte Null
        {
            get {
                return (Byte) (Universal | Primitive | 5);
            }
        }

        public static Byte ObjectIdentifier
        {
            get {
                return (Byte) (Universal | Primitive | 6);
            }
        }

        /// <summary>
        /// The constructed bit makes Sequence 0x30 and SetOf 0x31.
        /// </summary>
        public static Byte Sequence
        {
            get {
                return (Byte) (Universal | Construct | 16);
            }
        }

        public static Byte SetOf
        {
            get {
                return (Byte) (Universal | Construct | 17);
            }
        }        
    }
}
