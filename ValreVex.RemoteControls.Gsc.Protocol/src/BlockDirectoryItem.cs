/*
 * Holds one 11-byte directory entry: a 3-character block name, a 6-byte TimeF timestamp and a
 * big-endian 16-bit size. The ref constructor advances the caller's index so that entries can be
 * read one after another, and GetBytes writes the same layout back out.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class BlockDirectoryItem : ICloneable
    {
        public const int BlockNameSize = 3;
        public const int BlockNameSizeLong = 20;
        /// <summary>
        /// 3 name bytes + 6 timestamp bytes + 2 size bytes.
        /// </summary>
        public const int Size = 11;

        public string BlockName { get; set; } = string.Empty;
        public DateTime ModifiedTime { get; set; }
        public ushort BlockSize { get; set; }

        /// <summary>
        /// The index is passed by value, so the caller's copy does not move.
        /// </summary>
        public BlockDirectoryItem(byte[] buffer, int startIndex) : this(buffer, ref startIndex)
        {
        }

        public BlockDirectoryItem(byte[] buffer, ref int startIndex)
        {
            BlockName = GscString.GetString(buffer, ref startIndex, 3);
            ModifiedTime = TimeF.GetDateValue(buffer, ref startIndex);
            BlockSize = GscBigEndianConverter.ToUInt16(buffer, ref startIndex);
        }

        public BlockDirectoryItem(string blockName, DateTime modifiedTime, ushort blockSize)
        {
            BlockName = blockName;
            ModifiedTime = modifiedTime;
            BlockSize = blockSize;
        }

        public override string ToString()
        {
            return string.Format("{0} [Block: {1} Size: {2} Modified: {3}]", base.ToString(), BlockName, BlockSize, ModifiedTime);
        }

        public byte[] GetBytes()
        {
            var array = new byte[Size];
            int startIndex = 0;
            GscString.CopyToArray(BlockName, 3, array, ref startIndex);
            // Exactly 6 bytes are copied from the TimeF encoding, which fills the slot the layout
            // sets aside for the timestamp.
            Buffer.BlockCopy(new TimeF(ModifiedTime).GetBytes(), 0, array, startIndex, 6);
            startIndex += 6;
            GscBigEndianConverter.CopyToArray(BlockSize, array, ref startIndex);
            return array;
        }

        /// <summary>
        /// String and DateTime can't be changed in place, so copying the three values gives an
        /// independent item.
        /// </summary>
        public object Clone()
        {
            return new BlockDirectoryItem(BlockName, ModifiedTime, BlockSize);
        }
    }
}
