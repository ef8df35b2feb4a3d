/*
 * Writes a new alias into one unit through a state machine over a single connection. Its handlers
 * open the port unless the connection is already open, find the local unit to learn its address,
 * fetch an encryption key and log on with the password encrypted under that key. They then check
 * the login, read the unit's existing alias and send the new alias together with it. Response
 * handlers store what later states use: the address, the key, the login result and the existing
 * alias. Both Fail and HandleDone unhook the disconnect handler, disconnect an open connection,
 * dispose it and report the result through Completed.
 */
using System;
using System.Threading;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public sealed class AliasWriter : GscStateMachineBase, IDisposable
    {
        /// <summary>
        /// Source network and node placed in every address; a TCP connection replaces the node with
        /// the one it is assigned.
        /// </summary>
        private int m_sourceNetwork = 198;
        private int m_sourceNode = 85;
        /// <summary>
        /// Rebuilt from the entry-address acknowledgement, then pointed at the target unit before
        /// its alias is read.
        /// </summary>
        private PacketAddress m_address;
        private string m_password;
        private ushort m_encryptionKey;
        private bool m_loginSuccess;
        private GscAlias m_newAlias;
        private GscAlias m_existingAlias;
        private int m_unitNumber;

        public event EventHandler<AliasWriterCompleteEventArgs> Completed;

        public AliasWriter(IGscConnection connection, string password, int unitNumber, GscAlias alias)
            : base(connection, 5, 3000, typeof(AliasWriterState))
        {
            if (connection == null)
                throw new ArgumentNullException("connection");

            if (alias == null)
                throw new ArgumentNullException("alias");

            // unitNumber must lie in 0 to 16 inclusive, because it later becomes the destination
            // node of the read and set packets.
            if (unitNumber < 0 || unitNumber > 16)
                throw new ArgumentOutOfRangeException("unitNumber", "Must be between 0 and 16.");

            m_newAlias = alias;
            m_unitNumber = unitNumber;
            m_password = password;
        }

        protected override void connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            // Losing the connection at any point ends the run with ConnectionLost.
            Fail(AliasWriterResult.ConnectionLost);
        }

        public void WriteAlias()
        {
            // An already open connection skips the port step and goes straight to finding the
            // local unit, which sets the packet address.
            if (MyConnection.State == ConnectionState.Open)
                SetState(AliasWriterState.FindLocalUnit);
            else
                SetState(AliasWriterState.OpenPort);

            RunStateMachine();
        }

        protected override void Timeout()
        {
            Fail(AliasWriterResult.Timeout);
        }

        private void SetState(AliasWriterState state)
        {
            SetState((int)state);
        }

        private void SetState(AliasWriterState state, int tryCount)
        {
            base.SetState((int)state, tryCount);
        }

        public override void Cancel()
        {
            // Cancelling goes through the same cleanup as any failure and reports Canceled.
            Fail(AliasWriterResult.Canceled);
        }

        private void OnCompleted(AliasWriterResult result)
        {
            if (Completed != null)
                Completed(this, new AliasWriterCompleteEventArgs(result));
        }

        private void Fail(AliasWriterResult result)
        {
            Fail();
            // The handler is unhooked before disconnecting, so a Disconnected event raised by this
            // disconnect cannot call Fail again with ConnectionLost.
            MyConnection.Disconnected -= connection_Disconnected;

            if (MyConnection.State == ConnectionState.Open)
                MyConnection.Disconnect();

            MyConnection.Dispose();
            OnCompleted(result);
        }

        #region State Handling

        #region Sending

        [GscStateHandler((int)AliasWriterState.OpenPort)]
        public void HandleOpenPort()
        {
            ConnectionResult result;
            TcpConnection tcpConnection;

            result = MyConnection.Connect();

            tcpConnection = MyConnection as TcpConnection;

            // For TCP, once the connection succeeds, the method sleeps 1 ms between checks until a
            // node number is assigned and then uses it as the source node; other connections keep
            // the default node.
            if (tcpConnection != null)
            {
                while (result == ConnectionResult.Success && !tcpConnection.NodeAssigned)
                    Thread.Sleep(1);

                if (result == ConnectionResult.Success)
                    m_sourceNode = tcpConnection.NodeNumber;
            }

            if (result != ConnectionResult.Success)
                Fail(AliasWriterResult.PortOpenFailed);
            else
                CompleteState();
        }

        [GscStateHandler((int)AliasWriterState.FindLocalUnit)]
        public void HandleFindLocalUnit()
        {
            // The acknowledgement to this entry-address request supplies the network and node
            // numbers that replace this address.
            m_address = new PacketAddress(0, 31, m_sourceNetwork, m_sourceNode);
            MyConnection.SendPacket(new Packet(PacketType.EntryAddress, m_address), TryCount > 1);
        }

        [GscStateHandler((int)AliasWriterState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKey()
        {
            MyConnection.SendPacket(new Packet(PacketType.RequestEncryptionKey, m_address), TryCount > 1);
        }

        [GscStateHandler((int)AliasWriterState.LogOn)]
        public void HandleLogOn()
        {
            byte[] encryptedPassword;

            // The password is encrypted with the key stored by the RequestEncryptionKey response.
            encryptedPassword = GscSecurity.Encrypt(m_password, m_encryptionKey);
            MyConnection.SendPacket(new InitiateConversation(m_address, encryptedPassword), TryCount > 1);
        }

        [GscStateHandler((int)AliasWriterState.CheckPassword)]
        public void HandleCheckPassword()
        {
            // m_loginSuccess comes from the LogOn response, and false ends the run with
            // InvalidPassword.
            if (m_loginSuccess)
                CompleteState();
            else
                Fail(AliasWriterResult.InvalidPassword);
        }

        [GscStateHandler((int)AliasWriterState.ReadAlias)]
        public void HandleReadAlias()
        {
            // From here on, packets go to the target unit's node; the byte cast loses nothing
            // because the constructor limits unitNumber to 0 to 16.
            m_address.DestinationNode = (byte)m_unitNumber;
            MyConnection.SendPacket(new Packet(PacketType.QueryUnitStatus, m_address));
        }

        [GscStateHandler((int)AliasWriterState.SetAlias)]
        public void HandleSetAlias()
        {
            // Both the new alias and the one read from the unit go into the packet.
            MyConnection.SendPacket(new SetAlias(m_address, m_newAlias, m_existingAlias));
        }

        [GscStateHandler((int)AliasWriterState.Done)]
        public void HandleDone()
        {
            // Same cleanup as Fail, but it marks the machine done and reports Success.
            MyConnection.Disconnected -= connection_Disconnected;

            if (MyConnection.State == ConnectionState.Open)
                MyConnection.Disconnect();

            MyConnection.Dispose();
            Done = true;
            OnCompleted(AliasWriterResult.Success);
        }

        #endregion

        #region Receiving

        [GscStateResponseHandler((int)AliasWriterState.FindLocalUnit)]
        public void HandleFindLocalUnitResponse(Packet response)
        {
            EntryAddressAck entryAckPacket;

            entryAckPacket = response as EntryAddressAck;

            if (entryAckPacket != null)
            {
                // Keeps the same source network and node, narrowed to bytes.
                m_address = new PacketAddress(entryAckPacket.NetworkNumber, entryAckPacket.NodeNumber, (byte)m_sourceNetwork, (byte)m_sourceNode);
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AliasWriterState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKeyResponse(Packet response)
        {
            RequestEncryptionKeyAck encryptionKeyResponse;

            encryptionKeyResponse = response as RequestEncryptionKeyAck;

            if (encryptionKeyResponse != null)
            {
                m_encryptionKey = encryptionKeyResponse.EncryptionKey;
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AliasWriterState.LogOn)]
        public void HandleLogOnResponse(Packet response)
        {
            InitiateConversationAck initiateConversationResponse;

            initiateConversationResponse = response as InitiateConversationAck;

            if (initiateConversationResponse != null)
            {
                // Only a User1 security level is accepted, and any other level fails with
                // AccessDenied whatever the Success flag says. With User1, the Success flag is
                // only stored here and is judged in the CheckPassword state.
                if (initiateConversationResponse.SecurityLevel == SecurityLevel.User1)
                {
                    m_loginSuccess = initiateConversationResponse.Success;
                    CompleteState();
                }
                else
                    Fail(AliasWriterResult.AccessDenied);
            }
        }

        [GscStateResponseHandler((int)AliasWriterState.ReadAlias)]
        public void HandleReadAliasResponse(Packet response)
        {
            UnitStatus unitStatusResponse;

            unitStatusResponse = response as UnitStatus;

            if (unitStatusResponse != null)
            {
                m_existingAlias = unitStatusResponse.Alias;
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AliasWriterState.SetAlias)]
        public void HandleSetAliasResponse(Packet response)
        {
            // Only an Ack whose packet type is SetAlias completes the state; other packets are
            // ignored.
            if (response is Ack && response.PacketType == PacketType.SetAlias)
                CompleteState();
        }

        #endregion

        #endregion

        #region Disposer

        public void Dispose()
        {
            // Disposes only the connection and does not raise Completed.
            MyConnection.Dispose();
        }

        #endregion
    }
}
