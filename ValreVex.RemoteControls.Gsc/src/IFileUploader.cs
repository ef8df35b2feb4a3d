/*
 * Defines what Uploader needs from its target: whether a CRC goes into the send request, progress
 * and completion callbacks, and the destination address.
 */
using System;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public interface IFileUploader
    {
        bool SupportsCrc { get; }
        void OnFileTransferComplete(SetFileName setFile, Boolean success);
        void OnFileTransferProgress(SetFileName setFile, Double progress);

        PacketAddress CreatePacketAddress();
    }
}
