/*
 * Carries the AliasWriterResult that an AliasWriter reports through its Completed event.
 */
using System;

namespace ValreVex.RemoteControls.Gsc
{
    public class AliasWriterCompleteEventArgs : EventArgs
    {
        public AliasWriterResult Result { get; protected set; }

        public AliasWriterCompleteEventArgs(AliasWriterResult result)
        {
            Result = result;
        }
    }
}
