/*
 * Builds and parses the packet that offers a named block for transfer, with its size, modification
 * time, transfer options and, when the UseCrc flag is set, a CRC. The buffer constructor reads the
 * fields out of the received Payload in wire order, and GetBytes writes them back in the same
 * order before handing off to the base Packet. Times go through TimeF as six bytes, and the CRC
 * field is present only when the options byte carries UseCrc.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class QuerySendBlock : Packet
   {
      /// <summary>
      /// Window size this side advertises; QuerySendBlockAck's accepting constructor sends it as
      /// its second value.
      /// </summary>
      public const int WindowSize = 1;

      public UInt32 BlockSize
      { get; set; }

      public DateTime ModifiedTime
      { get; set; }

      public String BlockName
      { get; set; }

      public TransferOptions TransferOptions
      { get; set; }

      public UInt32 Crc
      { get; set; }

      public Boolean UseCrc => (this.TransferOptions & TransferOptions.UseCrc) == TransferOptions.UseCrc;

      public QuerySendBlock(Byte[] buffer) : base(buffer)
      {
         int startIndex = 0;
         this.BlockSize = GscBigEndianConverter.ToUInt32(this.Payload, ref startIndex);
         this.ModifiedTime = TimeF.GetDateValue(this.Payload, ref startIndex);
         // Skips the one byte that GetBytes always writes as 1.
         startIndex++;
         this.BlockName = GscString.GetString(this.Payload, ref startIndex, 20).Substring(0, 3);
         // The options byte is read only from a payload of at least 32 bytes; a shorter one leaves
         // TransferOptions at None, so no CRC is read either.
         if (this.Payload.Length >= 32)
         {
            this.TransferOptions = (TransferOptions)this.Payload[startIndex++];
         }

         if (this.UseCrc)
         {
            this.Crc = GscBigEndianConverter.ToUInt32(this.Payload, ref startIndex);
         }
      }

      public QuerySendBlock(PacketAddress address, UInt32 blockSize, DateTime modifiedTime, String blockName)
         : this(address, blockSize, modifiedTime, blockName, TransferOptions.None, 0)
      {
      }

      public QuerySendBlock(PacketAddress address, UInt32 blockSize, DateTime modifiedTime, String blockName, UInt32 crc)
         : this(address, blockSize, modifiedTime, blockName, TransferOptions.UseCrc, crc)
      {
      }

      private QuerySendBlock(PacketAddress address, UInt32 blockSize, DateTime modifiedTime, String blockName, TransferOptions transferOptions, UInt32 crc)
         : base(PacketType.QuerySendBlock, address)
      {
         this.BlockSize = blockSize;
         this.ModifiedTime = modifiedTime;
         this.BlockName = blockName;
         this.TransferOptions = transferOptions;
         this.Crc = crc;
      }

      public override Byte[] GetBytes()
      {
         // 32 bytes = 4 size + 6 time + 1 fixed byte + 20 name + 1 options; the CRC adds 4 more,
         // making 36.
         this.SetDataSize(this.UseCrc ? 36 : 32);
         int offset = 0;
         GscBigEndianConverter.CopyToArray(this.BlockSize, this.Payload, ref offset);
         TimeF.CopyToArray(this.ModifiedTime, this.Payload, ref offset);
         this.Payload[offset++] = 1;
         GscString.CopyToArray(this.BlockName, 20, this.Payload, ref offset);
         this.Payload[offset++] = (Byte)this.TransferOptions;
         if (this.UseCrc)
         {
            GscBigEndianConverter.CopyToArray(this.Crc, this.Payload, ref offset);
         }

         return base.GetBytes();
      }

      public override String ToString() =>
         String.Format("{0} [{1} Size: {2} Modified: {3}]", base.ToString(), this.BlockName, this.BlockSize, this.ModifiedTime);
   }
}
