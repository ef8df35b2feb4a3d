/*
 * Carries a block directory as a one-byte count followed by that many 11-byte BlockDirectoryItem
 * records. The buffer constructor checks the length and then parses each item in order with one
 * shared index. The address constructor wraps a caller's collection, and GetBytes writes it out
 * after the count.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class BlockDirectoryListing : Packet
    {
        public ICollection<BlockDirectoryItem> Items { get; private set; }

        public byte Count { get; set; }

        public BlockDirectoryListing(byte[] buffer) : base(buffer)
        {
            int startIndex = 0;
            Count = Payload[startIndex++];
            Items = new List<BlockDirectoryItem>();
            // The length is checked before any item is parsed, so a short payload throws instead
            // of reading past the end. For example, Count 3 needs 3 × 11 + 1 = 34 bytes.
            if (Payload.Length < Count * 11 + 1)
            {
                throw new OverflowException();
            }
            for (int i = 0; i < Count; i++)
            {
                Items.Add(new BlockDirectoryItem(Payload, ref startIndex));
            }
        }

        public BlockDirectoryListing(PacketAddress address, ICollection<BlockDirectoryItem> items)
            : base(PacketType.BlockDirectoryListing, address)
        {
            // The collection is stored as given, not copied, and Count stays at zero.
            Items = items;
        }

        public override string ToString()
        {
            string result = "";
            result = $"{base.ToString()} [{Items.Count} item(s)] ";
            foreach (var blockDirectoryItem in Items)
            {
                result += blockDirectoryItem.BlockName;
                result += " ";
            }
            return result;
        }

        public override byte[] GetBytes()
        {
            // The count byte written below comes from Items.Count, not from the Count property.
            SetDataSize(1 + Items.Count * 11);
            int startIndex = 0;
            Payload[startIndex++] = (byte)Items.Count;
            foreach (BlockDirectoryItem blockDirectoryItem in Items)
            {
                Buffer.BlockCopy(blockDirectoryItem.GetBytes(), 0, Payload, startIndex, 11);
                startIndex += 11;
            }
            return base.GetBytes();
        }
    }
}
