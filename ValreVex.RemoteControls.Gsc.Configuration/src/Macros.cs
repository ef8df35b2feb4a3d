/*
 * Reads and writes the whole macro set file. The file holds 32 token records, one per macro. When
 * at least one macro has tokens, a single compressed block follows them, holding every macro's
 * source text. The constructor reads the records first, then decompresses the block and attaches
 * each source to its macro by position. GetBytes builds the same layout in the same order.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class Macros : SetFile, IWritable
    {
        public Macro[] MacroItems { get; set; }

        public override SetFileName Name
        {
            get { return SetFileName.Macros; }
        }

        public Macros()
        {
            MacroItems = new Macro[Macro.MacroCount];

            for (int i = 0; i < MacroItems.Length; i++)
            {
                MacroItems[i] = new Macro();
            }
        }

        public Macros(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            int buffIndex = 0;
            bool found = false;

            MacroItems = new Macro[Macro.MacroCount];

            // An empty macro takes 2 bytes, so 32 of them take 64 bytes. A buffer of 64 bytes or
            // fewer has no room for tokens or a source block, and every macro is created empty.
            if (buffer.Length > Macro.MacroCount * 2)
            {
                for (int i = 0; i < Macro.MacroCount; i++)
                {
                    MacroItems[i] = new Macro(buffer, ref buffIndex);
                    if (MacroItems[i].Tokens.Length != 0) found = true;
                }

                if (found)
                {
                    // buffIndex now sits just past the 32nd record, so everything after it is the
                    // compressed source block. The block exists only when some macro has tokens,
                    // as GetBytes writes it.
                    byte[] longStr = Compression.DecompressData(buffer, buffIndex, buffer.Length - buffIndex);

                    int index = 0;
                    for (int i = 0; i < Macro.MacroCount; i++)
                    {
                        Macro item = MacroItems[i];
                        // Each source is a big-endian UInt16 byte count followed by that many
                        // UTF-8 bytes. A zero count leaves Source empty.
                        int length = GscBigEndianConverter.ToUInt16(longStr, ref index);
                        if (length > 0)
                        {
                            item.Source = System.Text.Encoding.UTF8.GetString(longStr, index, length);
                            index += length;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Macro.MacroCount; i++)
                {
                    MacroItems[i] = new Macro();
                }
            }
        }

        /// <summary>
        /// Gets the byte data representing this set file's contents.
        /// </summary>
        public byte[] GetBytes()
        {
            int tokenByteCount = 0;
            bool found = false;
            int longStringBytesCount = 0;

            for (int i = 0; i < Macro.MacroCount; i++)
            {
                // GetSize is 2 for an empty macro. Otherwise it is 2 + name length + 1 + token
                // count; for example, name "ABC" with 10 tokens gives 16.
                tokenByteCount += MacroItems[i].GetSize();
                if (MacroItems[i].Tokens.Length != 0) found = true;
                longStringBytesCount += System.Text.Encoding.UTF8.GetByteCount(MacroItems[i].Source);
            }

            byte[] ret = new byte[tokenByteCount];

            int index = 0;
            for (int i = 0; i < Macro.MacroCount; i++)
            {
                MacroItems[i].CopyToArray(ret, ref index);
            }

            if (found)
            {
                // Two length bytes per macro plus all the UTF-8 bytes, so 32 empty sources still
                // give 64 bytes.
                byte[] longStr = new byte[longStringBytesCount + sizeof(UInt16) * Macro.MacroCount];
                int longStrIndex = 0;

                for (int i = 0; i < Macro.MacroCount; i++)
                {
                    // The length is that of the UTF-8 bytes, which the constructor reads back.
                    byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(MacroItems[i].Source);
                    UInt16 len = (UInt16)strBytes.Length;
                    GscBigEndianConverter.CopyToArray(len, longStr, ref longStrIndex);

                    if (len > 0)
                    {
                        Buffer.BlockCopy(strBytes, 0, longStr, longStrIndex, len);
                        longStrIndex += len;
                    }
                }

                byte[] compressed = Compression.CompressData(longStr);
                Array.Resize(ref ret, ret.Length + compressed.Length);
                // index now equals tokenByteCount, so the compressed block goes straight after the
                // last token record.
                Buffer.BlockCopy(compressed, 0, ret, index, compressed.Length);
            }

            return ret;
        }
    }
}
