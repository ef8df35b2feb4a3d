/*
 * Maps a packet's raw type byte to the constructor that parses it, using a 255-slot table of
 * delegates that is built the first time it is needed. Slots 0–127 default to a plain Packet and
 * slots 128–254 to an Ack. Specific types then overwrite their own slots. Ack subclasses go 0x80
 * above their base type, which matches the top-bit ack flag in the wire type byte.
 * Packet.CreatePacket passes the byte at PacketTypeIndex straight in as the index, so the lookup
 * and the parse happen in one call.
 */
using System;

using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>PacketBuilder</c>
    /// </summary>
    internal static class PacketBuilder
    {
        /// <summary>
        /// Creates the packet.
        /// </summary>
        /// <param name="packetType">Type of the packet.</param>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        public static Packet CreatePacket(PacketType packetType, byte[] buffer)
        {
            // Both the lazy table build and the parse itself run under this lock. Concurrent
            // callers therefore never see a half-filled table, and every parse across threads is
            // serialized.
            lock (s_lock)
            {
                // The table is filled once; after that the null check fails and it is reused for
                // every call.
                if (s_constructors == null)
                {
                    Initialize();
                }
                try
                {
                    // The index is the whole wire type byte, ack bit included. For example, an
                    // InitiateConversation ack arrives with 0x80 added and lands on the slot that
                    // InsertAckType filled. A byte of 255 lies past the 255-slot table, so the
                    // lookup itself throws here.
                    return s_constructors[(int)packetType](buffer);
                }
                catch (Exception e)
                {
                    // Any failure, whether from the table lookup or from a subclass constructor's
                    // own header, size or checksum checks, reaches the caller as a PacketException
                    // with the original kept as the inner exception.
                    throw new PacketException("Invalid packet", e);
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Delegate PacketConstructor
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        private delegate Packet PacketConstructor(byte[] buffer);

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private static void Initialize()
        {
            // Fill all spots with a default packet constructor
            s_constructors = new PacketConstructor[255];
            // Defaults go in first so every slot holds a callable delegate. The specific
            // registrations below overwrite them, so this order must be kept.
            for (int i = 0; i < 128; i++)
            {
                s_constructors[i] = delegate(byte[] b)
                {
                    return new Packet(b);
                };
            }
            // Slots with the top bit set are acknowledgements, so the fallback there parses an
            // Ack.
            for (int i = 128; i < 255; i++)
            {
                s_constructors[i] = delegate(byte[] b)
                {
                    return new Ack(b);
                };
            }

            // Insert all packet types
            InsertPacketType(PacketType.SetDateTime, delegate(byte[] b) { return new GetSetDateTime(b); });
            // Each registration replaces the default at the type's own value. A type not listed
            // here still parses as a plain Packet with its payload unread.
            InsertPacketType(PacketType.ChangeCalibrationConstant, delegate(byte[] b) { return new ChangeCalibrationConstant(b); });
            InsertPacketType(PacketType.NetworkConfiguration, delegate(byte[] b) { return new NetworkConfiguration(b); });
            InsertPacketType(PacketType.QuerySendBlock, delegate(byte[] b) { return new QuerySendBlock(b); });
            InsertPacketType(PacketType.QueryReceiveBlock, delegate(byte[] b) { return new QueryReceiveBlock(b); });
            InsertPacketType(PacketType.TransferData, delegate(byte[] b) { return new TransferData(b); });
            InsertPacketType(PacketType.TransferFinish, delegate(byte[] b) { return new TransferFinish(b); });
            InsertPacketType(PacketType.BlockModificationInformation, delegate(byte[] b) { return new BlockModificationInformation(b); });
            InsertPacketType(PacketType.BlockModification, delegate(byte[] b) { return new BlockModification(b); });
            InsertPacketType(PacketType.BlockDirectoryListing, delegate(byte[] b) { return new BlockDirectoryListing(b); });
            InsertPacketType(PacketType.IOValueUpdate, delegate(byte[] b) { return new IOUpdate(b); });
            InsertPacketType(PacketType.MacroExecutionList, delegate(byte[] b) { return new MacroExecutionList(b); });
            InsertPacketType(PacketType.CommandSuspend, delegate(byte[] b) { return new CommandSuspend(b); });
            InsertPacketType(PacketType.UnitStatus, delegate(byte[] b) { return new UnitStatus(b); });
            InsertPacketType(PacketType.ModemVersionString, delegate(byte[] b) { return new ModemVersionString(b); });
            InsertPacketType(PacketType.Alarm, delegate(byte[] b) { return new AlarmNotification(b); });
            InsertPacketType(PacketType.Capture, delegate(byte[] b) { return new CaptureNotification(b); });
            InsertPacketType(PacketType.MacroNotification, delegate(byte[] b) { return new MacroNotification(b); });
            InsertPacketType(PacketType.StatusNotification, delegate(byte[] b) { return new UnitStatusNotification(b); });
            InsertPacketType(PacketType.WarningAlarm, delegate(byte[] b) { return new WarningAlarmNotification(b); });
            InsertPacketType(PacketType.LicenseReport, delegate(byte[] b) { return new LicenseReport(b); });
            // InitiateConversation is also registered as an ack below. The two land in different
            // slots because the ack form is offset by 0x80.
            InsertPacketType(PacketType.InitiateConversation, delegate(byte[] b) { return new InitiateConversation(b); });

            // Insert Ack types
            InsertAckType(PacketType.DetermineEntryAddress, delegate(byte[] b) { return new EntryAddressAck(b); });
            InsertAckType(PacketType.InitiateConversation, delegate(byte[] b) { return new InitiateConversationAck(b); });
            InsertAckType(PacketType.SetPassword, delegate(byte[] b) { return new SetPasswordAck(b); });
            InsertAckType(PacketType.RequestEncryptionKey, delegate(byte[] b) { return new RequestEncryptionKeyAck(b); });
            InsertAckType(PacketType.QuerySendBlock, delegate(byte[] b) { return new QuerySendBlockAck(b); });
            InsertAckType(PacketType.QueryReceiveBlock, delegate(byte[] b) { return new QueryReceiveBlockAck(b); });
            InsertAckType(PacketType.TransferData, delegate(byte[] b) { return new TransferDataAck(b); });
            // An ack type not listed in this group falls back to the generic Ack parser.
            InsertAckType(PacketType.TransferFinish, delegate(byte[] b) { return new TransferFinishAck(b); });

        }
        #endregion

        #region Members

        /// <summary>
        /// The s_lock
        /// </summary>
        private static object s_lock = new object();

        /// <summary>
        /// The s_ constructors
        /// </summary>
        private static PacketConstructor[] s_constructors = null;

        #endregion

        #region Private Helpers

        /// <summary>
        /// Inserts the packet type.
        /// </summary>
        /// <param name="packetType">Type of the packet.</param>
        /// <param name="constructor">The constructor.</param>
        private static void InsertPacketType(PacketType packetType, PacketConstructor constructor)
        {
            InsertPacketType((int)packetType, constructor);
        }

        /// <summary>
        /// Inserts the ack type.
        /// </summary>
        /// <param name="packetType">Type of the packet.</param>
        /// <param name="constructor">The constructor.</param>
        private static void InsertAckType(PacketType packetType, PacketConstructor constructor)
        {
            // 0x80 is the ack flag bit that Packet writes into the top of the type byte; for
            // example, a type value of 5 becomes slot 133.
            InsertPacketType((int)packetType + 0x80, constructor);
        }

        /// <summary>
        /// Inserts the packet type.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="constructor">The constructor.</param>
        private static void InsertPacketType(int index, PacketConstructor constructor)
        {
            // There is no bounds check, and a later call for the same index replaces the earlier
            // delegate, which is how the defaults get overridden.
            s_constructors[index] = constructor;
        }
        #endregion
    }
}
