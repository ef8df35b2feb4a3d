using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>QueryReceiveBlock</c>
    /// </summary>
    public class QueryReceiveBlock : Packet
    {
        /// <summary>
        /// Gets or sets the name of the block.
        /// </summary>
        /// <value>
        /// The name of the block.
        /// </value>
        public string BlockName { get; set; }


        /// <summary>
        /// Gets or sets the transfer options.
        /// </summary>
        /// <value>
        /// The transfer options.
        /// </value>
        public TransferOptions TransferOptions { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlock" /> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public QueryReceiveBlock(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            // The name field is 20 bytes on the wire, but only its first three characters are
            // kept; a shorter string makes Substring throw.
            BlockName = GscString.GetString(Payload, ref index, 20).Substring(0, 3);
            TransferOptions = (TransferOptions)Payload[index++];
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlock"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="blockName">Name of the block.</param>
        public QueryReceiveBlock(PacketAddress address, string blockName)
            : this(address, blockName, TransferOptions.None)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryReceiveBlock"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="blockName">Name of the block.</param>
        /// <param name="transferOptions">The transfer options.</param>
        public QueryReceiveBlock(PacketAddress address, string blockName, TransferOptions transferOptions)
            : base(PacketType.QueryReceiveBlock, address)
        {
            BlockName = blockName;
            TransferOptions = transferOptions;
        }


        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            // A 20-byte name field plus one options byte.
            SetDataSize(21);
            int index = 0;
            // The options byte always sits at offset 20, whatever length the name has.
            GscString.CopyToArray(BlockName, Payload, index);
            index += 20;
            Payload[index++] = (byte)TransferOptions;
            return base.GetBytes();
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), BlockName);
        }
    }
}
