namespace ValreVex.AutoPilot.Framework.Polling
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ValreVex.Core.IO;
    using ValreVex.RemoteControls.ObjectModel;
    using RemoteControls;
    using RemoteControls.ArcPlus;
    using RemoteControls.ArcPlus.IO;
    using RemoteControls.ArcPlus.Protocol;
    using RemoteControls.ArcPlus.Protocol.Messages;
    using RemoteControls.ArcPlus.Protocol.Packets;

    public class ArcPlusPoller : UnitPoller
    {
        /// <summary>
        /// This count is shared by all pollers. It rises in Run and falls in Dispose.
        /// </summary>
        private static int udpOpenCount;
        private const int INIT_RETRY_COUNT = 10;

        private UdpConnection m_Udp;

        private DateTime m_LastTimeSent;
        private ArcPlusUnit MyUnit { get; set; }
        private DateTime m_TrueStartTime;
        private string m_hostName;
        
        public ArcPlusPoller(ArcPlusUnit Unit) : this(Unit, null)
        {
        }

        private object lockObject = new object();
        private const int MAX_CHANNEL_SUBSCRIPTIONS = 32;
        private List<IArcMessage> m_AllChannelsList = new List<IArcMessage>();
        private List<IArcMessage> m_CurrentRequestList = new List<IArcMessage>();

        public ArcPlusPoller(ArcPlusUnit Unit, UdpConnection Udp) : base(Unit)
        {
            MyUnit = Unit;
            MyUnit.LastPollTime = DateTime.Now;
            m_TrueStartTime = DateTime.Now;

            if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.ConnectionInProcess)
            {
                // Disregard this poll. 
                throw new InvalidOperationException("Site is already connected.");
            }

            // create UDP to site if necessary
            if (Udp == null)
            {
                ConnectionSettings connectSettings;
                if (MyUnit.MySite.PrimaryConnection.ConnectionMethod == ConnectionMethod.Udp)
                {
                    connectSettings = MyUnit.MySite.PrimaryConnection;
                }
                else if (MyUnit.MySite.BackupConnection.ConnectionMethod == ConnectionMethod.Udp)
                {
                    connectSettings = MyUnit.MySite.BackupConnection;
                }
                else
                {
                    // With neither connection using UDP, m_Udp stays null and Run returns without
                    // polling.
                    return;
                }

                m_hostName = connectSettings.HostName;
                m_Udp = new UdpConnection(connectSettings.HostName, connectSettings.Port);
            }
            else
            {
                m_Udp = Udp;
            }
        }

        protected override void Run()
        {
            try
            {
                try
                {
                    if (m_Udp == null)
                    {
                        return;
                    }

                    // Set up filtering on receiving packets so that we only get responses to our poll requests
                    MyUnit.StartReceivingPollData(m_Udp);

                    // now start the UDP connection, connect to the other end of the link
                    m_Udp.PacketReceived += m_Udp_PacketReceived;

                    m_Udp.Connect();
                    udpOpenCount++;

                    // fill in the token
                    m_Udp.Token.SetPassword(MyUnit.NetworkPassword);
                    m_Udp.Token.KeyValue = 1;

                    GatherChannels(); // Fill up our list of channels to poll

                    // send data request packet (which can return immediately)
                    BuildRequestDataPacket();
                }
                catch (Exception)
                {
                    Terminate("Plus::Run");
                }
            }
            catch
            {
                Terminate("run");
            }
        }

        /// <summary>
        /// System channels are added first so they always go in the first batch.
        /// </summary>
        private void GatherChannels()
        {
            m_AllChannelsList.Clear();
            
            // add pk channels
            m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(SystemChannels.ActionMessages)));
            m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(SystemChannels.ArcPlusSysStatus)));
            m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(SystemChannels.AlarmStatus)));

            // refresh the site's sys config from time to time
            if (DateTime.Now - UnitToPoll.LastConfigPoll >= UnitToPoll.ConfigPollRate)
            {
                // The config timestamp is updated when the request is queued, not when it is
                // answered.
                UnitToPoll.LastConfigPoll = DateTime.Now;
                m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(SystemChannels.ArcPlusSystemConfig)));
            }

            // add meter channels
            foreach (int ch in UnitToPoll.MeterChannelsToPoll)
            {
                // The channel number is cast to a byte, so only 0–255 is carried as is. A larger
                // value keeps only its low 8 bits; for example, 256 becomes 0.
                m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(PollChannelType.MeterChannel, (byte)ch)));
            }

            // add status channels
            foreach (int id in UnitToPoll.StatusChannelsToPoll)
            {
                m_AllChannelsList.Add(new MsgPollingDataRequest(new PollChannel(PollChannelType.StatusChannel, (byte)id)));
            }

        }

        private bool BuildRequestDataPacket()
        {
            try
            {
                if (m_AllChannelsList.Count == 0)
                {
                    return false;
                }

                // BuildCurrentRequest takes from the front of m_AllChannelsList, so each call
                // sends the next batch. With 3 system channels and 40 meter channels, the calls
                // send 32, then 11, and the third call returns false.
                BuildCurrentRequest(); // builds a list of polldata requests
                SendCurrentRequest();

                // request packet has been built - true means there's still more polldata to retrieve
                return true;
            }
            catch
            {
                // Any exception while building or sending ends the poll as failed. Returning true
                // keeps the packet handler from reporting the poll as finished.
                Terminate("Plus::BuildRequestDataPacket");
                return true;
            }
        }

        private void SendCurrentRequest()
        {
            // this is the last time we sent some data! later we'll record how much time passes between this and when
            // we receive a response.
            m_LastTimeSent = DateTime.Now;
            m_StartTime = DateTime.Now;
            MyUnit.LastPollTime = DateTime.Now;

            foreach (IArcMessage msg in m_CurrentRequestList)
            {
                m_Udp.QueueMessage(msg, ArcUnitNumber.Unspecified);
            }

            m_Udp.FlushQueue();
        }

        // Builds the most priority channels to poll this time.
        public void BuildCurrentRequest()
        {
            m_CurrentRequestList.Clear();

            // At most MAX_CHANNEL_SUBSCRIPTIONS messages are taken per batch, or fewer if fewer
            // remain.
            for (int i = 0; i < MAX_CHANNEL_SUBSCRIPTIONS; i++)
            {
                if (m_AllChannelsList.Count > 0)
                {
                    m_CurrentRequestList.Add(m_AllChannelsList[0]);
                    m_AllChannelsList.RemoveAt(0);
                }
            }
        }

        private void m_Udp_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            foreach (IArcMessage message in e.Packet.Messages)
            {
                switch (message.MessageType)
                {
                    case ArcMessageType.PollingReportMessageType:

                        MyUnit.LastPollSucceeded = true;
                        // Any successful report restores the full retry budget.
                        MyUnit.PollRetryCount = INIT_RETRY_COUNT;
                        // we know we have to have an open UDP path at this point, as we just received a polling report
                        if (MyUnit.MySite.SiteConnectionState != SiteConnectionState.ConnectionInProcess && MyUnit.MySite.SiteConnectionState != SiteConnectionState.ConnectionDisabled)
                        {
                            MyUnit.MySite.SiteConnectionState = SiteConnectionState.ConnectionUp;
                        }

                        // Each polling report triggers the next batch. The poll only finishes once
                        // no channels are left.
                        if (!BuildRequestDataPacket())
                        {
                            // SendCurrentRequest moves LastPollTime forward on every batch, so it
                            // is set back here to when this poller was created, covering the whole
                            // multi-batch cycle.
                            MyUnit.LastPollTime = m_TrueStartTime;
                            MyUnit.StopReceivingPolldata(m_Udp);
                            FinishedSuccessfully();
                        }
                        break;
                }
            }
        }

        protected override void Terminate(string str)
        {
            base.Terminate(str);

            // Turn OFF filters
            try
            {
                // Errors here are swallowed so that the failure bookkeeping below still runs.
                MyUnit.StopReceivingPolldata(m_Udp);
            }
            catch { }

            MyUnit.LastPollSucceeded = false;

            // The count stops at 0. From the reset value of 10, ten failed polls in a row bring it
            // to 0.
            if (MyUnit.PollRetryCount > 0)
            {
                MyUnit.PollRetryCount--;
            }

            // Only a site that is Up is moved to Down. In-process, disabled or already-down states
            // are left as they are.
            if (MyUnit.PollRetryCount <= 0 && MyUnit.MySite.SiteConnectionState == SiteConnectionState.ConnectionUp)
            {
                MyUnit.MySite.SiteConnectionState = SiteConnectionState.ConnectionDown;
            }
        }

        public override void Dispose()
        {
            lock (lockObject)
            {
                // The null check makes a repeated Dispose do nothing, so udpOpenCount is
                // decremented only once.
                if (m_Udp != null)
                {
                    m_Udp.PacketReceived -= m_Udp_PacketReceived;
                    m_Udp.Disconnect();
                    m_Udp.Dispose();
                    m_Udp = null;
                    udpOpenCount--;
                }
            }
        }
    }
}
