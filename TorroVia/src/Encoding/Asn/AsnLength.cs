/*
 * Reads and writes BER length fields. A length up to 127 is a single byte; a longer one is 0x80
 * plus the count of following bytes, then those bytes in big-endian order. Whether the last
 * decoded length used the indefinite form is reported through a static flag rather than the return
 * value.
 */
using System;
using System.IO;

namespace TorroVia.Encoding.Asn
{
    //http://www.rane.com/note154.html
    public class AsnLength
    {
        public static bool Indefinate
        {
            get {
                return _indefinate;
            }
        }

        /// <summary>
        /// Because the flag is static, it is shared by every caller and thread and reflects only
        /// the most recent Decode, so check it straight after the call.
        /// </summary>
        private static bool _indefinate;

        public AsnLength()
        {
        }

        public static uint Decode( ByteBuffer buffer )
        {
            _indefinate = false;

            uint result = 0;

            // An empty buffer returns 0 without throwing.
            if( buffer.Length > 0 ) {
                byte length = buffer.Cut(0,1)[0];

                // Short form: the byte itself is the length, 0 to 127.
                if( (length & 0x80) == 0 ) {
                    result = length;
                }
                else {
                    uint r = 0;

                    // Long form: the low seven bits count the length bytes that follow, so 82 01
                    // F4 reads two bytes and yields 500.
                    length &= 0x7f;

                    if( length > buffer.Length ) {
                        throw new AsnException("Unable to decode AsnLength due to truncated buffer.");
                    }

                    if( length > 0 ) {
                        r = buffer.Cut(0,1)[0];

                        while( --length > 0 ) {
                            r <<= 8;
                            r |= buffer.Cut(0,1)[0];
                        }
                    }
                    else {
                        // A count of zero (byte 0x80) is the indefinite form. The method returns
                        // 0, and only the flag tells it apart from a real zero length.
                        _indefinate = true;
                    }

                    result = r;
                }
            }

            return result;
        }

        public static void Encode( uint length, Stream stream )
        {
            byte[] temp = Encode(length);

            if( temp != null ) {
                stream.Write(temp,0,temp.Length);
            }
        }

        public static byte[] Encode( uint length )
        {
            ByteBuffer buffer = new ByteBuffer();
            uint       temp   = length;
            byte       count;

            if( temp > 127 ) {
                // 129 is 0x80 with a count of one, and the count is raised for each extra byte. So
                // 500 is written as F4, 01, 82 and then reversed to 82 01 F4.
                count = 129;
                buffer.Write((byte) (temp & 0xff));

                while( (temp = temp >> 8) > 0 ) {
                    buffer.Write((byte) (temp & 0xff));
                    count++;
                }

                buffer.Write((byte) (count & 0xff));
            }
            else {
                buffer.Write((byte) (temp & 0xff));
            }

            byte[] result = buffer.Cut(0,buffer.Length);
            Array.Reverse(result);
                
            return result;
        }
    }
}
