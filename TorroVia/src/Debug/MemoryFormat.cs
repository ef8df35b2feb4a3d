/*
 * Renders a byte array as a hex dump. Each line covers sixteen bytes and shows an eight-digit hex
 * offset, each byte as two hex digits, and then a text column. The whole dump is built by string
 * concatenation in one static call.
 */
namespace TorroVia.Debug
{
    public class MemoryFormat
    {
        internal MemoryFormat()
        {
        }

        public static string Format( byte[] buffer )
        {
            string result = "";

            if( buffer != null ) {
                int size   = buffer.Length;
                int offset = 0;
                int index  = 0;
                int count  = 0;

                while( index < size ) {
                    // The last line may be short. For a 20-byte buffer, the first pass takes 16
                    // bytes at offset 00000000 and the second takes 4 at offset 00000010.
                    if( (size - index) < 16 ) {
                        count  = size - index;
                    }
                    else {
                        count = 16;
                    }

                    result += offset.ToString("X8");
                    result += "h:  ";

                    // Missing bytes on a short line are padded with blanks so the text column
                    // stays aligned with the lines above.
                    for( int i=0; i<16; i++ ) {
                        if( i < count ) {
                            result += buffer[index+i].ToString("X2");
                        }
                        else {
                            result += "  ";
                        }

                        result += " ";
                    }

                    result += " ";

                    for( int i=0; i<count; i++ ) {
                        // Only bytes above 32 are shown as characters; space and control bytes
                        // show as a dot.
                        if( buffer[index+i] > 32 ) {
                            result += (char) buffer[index+i];
                        }
                        else {
                            result += ".";
                        }
                    }

                    result += "\r\n";
                    index  += count;
                    offset += 16;
                }
            }

            // Appended even for a null or empty buffer, which therefore yields just this line
            // break.
            result += "\r\n";

            return result;
        }
    }
}
