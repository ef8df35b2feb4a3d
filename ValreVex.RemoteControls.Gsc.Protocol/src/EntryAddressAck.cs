namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// The answer to DetermineEntryAddress: the network (first value) and node (second value) of
    /// the unit the link enters the network at.
    /// </summary>
    public class EntryAddressAck : Ack
    {
        public int NetworkNumber => Value1;

        public int NodeNumber => Value2;

        public EntryAddressAck(byte[] buffer)
            : base(buffer)
        {
        }
    }
}
