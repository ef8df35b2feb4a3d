/*
 * Runs one connection attempt to a site as an ordered list of step methods on a background
 * delegate, stopping at the first step that returns false. The steps are: open the port (skipped
 * for a user search), find the local site, compare passwords, authorize the serial number, then
 * wait for channel values. The packet handler fills m_chassisID and forwards label and value
 * packets to the site, while the steps poll that shared state. The volatile m_cancel flag ends
 * every polling loop. It is set by Cancel, by a disconnect or by a failed authorization.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;
using System.Threading;

namespace ValreVex.RemoteControls.Arc16
{
    internal class Connector
    {
        /// <summary>
        /// Seconds GetChannelValues waits for all channel values before giving up quietly.
        /// </summary>
        public const int ReceiveChannelsTimeout = 180;
        /// <summary>
        /// Milliseconds GetChassisID waits for a reply to one who-is-this packet.
        /// </summary>
        public const int ChassisIDTimeout = 500;
        /// <summary>
        /// Number of full passes FindLocalSite makes over the site letters.
        /// </summary>
        public const int ChassisIDAttempts = 3;
        /// <summary>
        /// Seconds after OpenPort before units that have not answered are removed from the site.
        /// </summary>
        public const int UnitLostTimeout = 20;
        private delegate bool ConnectionStateHandler();

        private delegate void RunConnectionHandler();

        /// <summary>
        /// Filled in execution order by the constructor; RunConnection walks it front to back.
        /// </summary>
        private List<ConnectionStateHandler> m_states = new List<ConnectionStateHandler>();
        /// <summary>
        /// Volatile because Cancel and the connection's event handlers write it from other threads
        /// while the polling loops read it.
        /// </summary>
        private volatile bool m_cancel;
        private string m_userPassword;
        private Arc16Site m_site;
        /// <summary>
        /// MaxValue means no lost-unit sweep is pending. Only OpenPort sets a finite value, so a
        /// user search never removes lost units.
        /// </summary>
        private DateTime m_unitExpiration = DateTime.MaxValue;
        /// <summary>
        /// Null until the first chassis ID reply arrives; later replies are ignored.
        /// </summary>
        private ChassisIdPacket m_chassisID;
        private string m_serialNumber;
        private string m_sitePassword;
        private SiteLetter m_localSite;
        /// <summary>
        /// Random value from 0 to 126, because the upper bound of Random.Next is exclusive. It is
        /// sent in every who-is-this packet of this attempt.
        /// </summary>
        private int m_encryptionKey;

        public Connector(Arc16Site site, string password)
        {
            m_site = site;
            m_userPassword = password;
            m_localSite = m_site.LocalSiteLetter;
            m_encryptionKey = new Random().Next(0, 127);
            if (site.ConnectionCause != ConnectionCause.UserSearch)
            {
                m_states.Add(OpenPort);
            }
            m_states.Add(FindLocalSite);
            m_states.Add(CheckPassword);
            m_states.Add(CheckAuthorization);
            m_states.Add(GetChannelValues);
        }

        /// <summary>
        /// BeginInvoke runs RunConnection on a pool thread. Passing the delegate as state lets
        /// EndConnection call EndInvoke on it, which rethrows anything RunConnection threw.
        /// </summary>
        public IAsyncResult BeginConnection()
        {
            RunConnectionHandler handler = RunConnection;
            return handler.BeginInvoke(EndConnection, handler);
        }

        private void EndConnection(IAsyncResult result)
        {
            ((RunConnectionHandler)result.AsyncState).EndInvoke(result);
        }

        private void RunConnection()
        {
            // Subscribes before any step runs, so replies to the first who-is-this packet are
            // caught.
            m_site.Connection.Disconnected += Connection_Disconnected;
            m_site.Connection.PacketReceived += Connection_PacketReceived;
            m_site.ResetValueReceived(true);
            m_site.ConnectionTime = DateTime.Now;

            using (m_site.Units.CreateReaderLock())
            {
                // MinValue deadlines make every unit inactive until a value packet from it sets a
                // new deadline.
                foreach (var unit in m_site.Units)
                {
                    ((Arc16Unit)unit).InactivityDeadline = DateTime.MinValue;
                }
            }
            try
            {
                bool connected = true;
                foreach (var stateHandler in m_states)
                {
                    // m_cancel is checked before each step, so a cancel raised by one step keeps
                    // the next one from running.
                    if (m_cancel || !stateHandler())
                    {
                        connected = false;
                        break;
                    }
                }

                // Unsubscribes before reporting, so no packet or disconnect handler runs after the
                // result is delivered.
                m_site.Connection.Disconnected -= Connection_Disconnected;
                m_site.Connection.PacketReceived -= Connection_PacketReceived;

                if (connected)
                {
                    m_site.HandleConnectionResult(SiteConnectionResult.Success, "Connected");
                }
                else
                {
                    // A failed step has already reported its own failure; only a cancel is
                    // reported here.
                    if (m_cancel)
                    {
                        m_site.HandleConnectionResult(SiteConnectionResult.Canceled, "Cancelled");
                    }
                    m_site.Connection.Dispose();
                }
            }
            catch (ThreadAbortException) { }
            catch (ThreadInterruptedException) { }
            finally
            {
                // Repeats the unsubscribe so the handlers are also detached when an abort or
                // interrupt skips the try body.
                m_site.Connection.Disconnected -= Connection_Disconnected;
                m_site.Connection.PacketReceived -= Connection_PacketReceived;
            }
        }

        private bool OpenPort()
        {
            m_site.HandleConnectionProgress("Connecting...");
            bool rt = true;

            ConnectionResult result = m_site.Connection.Connect();
            // Starts the lost-unit timer at connect time; GetChannelValues checks it.
            m_unitExpiration = DateTime.Now.AddSeconds(UnitLostTimeout);
            if (result != ConnectionResult.Success)
            {
                m_site.HandleConnectionResult(SiteConnectionResult.Failed, ConnectionResultMessage.GetStatusMessage(result));
                rt = false;
            }

            return rt;
        }

        /// <summary>
        /// Sends who-is-this to the starting letter and waits ChassisIDTimeout for a reply. With no
        /// reply it moves to the next letter, and once the cycle returns to the start letter it
        /// begins another of up to ChassisIDAttempts passes. A worst case costs passes × letters ×
        /// 500 ms.
        /// </summary>
        private bool FindLocalSite()
        {
            m_site.HandleConnectionProgress("Finding local site...");
            bool finished = false;
            bool rt = true;

            for (int i = 0; (i < ChassisIDAttempts) && (!finished); ++i)
            {
                while (!finished)
                {
                    if (GetChassisID(m_localSite))
                    {
                        finished = true;
                        break;
                    }

                    m_localSite = IncrementSiteLetter(m_localSite);

                    if (m_localSite == m_site.LocalSiteLetter)
                    {
                        break;
                    }
                } 
            }
            // Tests the packet field rather than the loop flag, so a reply that came after its
            // letter's deadline still counts.
            if (m_chassisID == null)
            {
                // On cancel the cancelling path reports the result, so no second failure message
                // is sent.
                if (!m_cancel)
                {
                    m_site.HandleConnectionResult(SiteConnectionResult.Failed, "No response from site");
                }
                rt = false;
            }
            else
            {
                m_sitePassword = m_chassisID.Password;
                m_serialNumber = m_chassisID.SerialNumber;
                m_site.SerialNumber = m_serialNumber;
                // The local letter comes from the reply's source site, not from the letter that
                // was probed.
                m_site.LocalSiteLetter = m_chassisID.SourceSite;
            }

            return rt;
        }

        private bool CheckPassword()
        {
            m_site.HandleConnectionProgress("Verifying password...");
            bool rt = m_userPassword == m_sitePassword;

            if (!rt)
            {
                m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Incorrect password");
            }

            return rt;
        }

        /// <summary>
        /// A refusal sets m_cancel, so RunConnection reports Canceled rather than Failed, and no
        /// message is sent here.
        /// </summary>
        private bool CheckAuthorization()
        {
            m_site.HandleConnectionProgress("Authorizing...");
            bool rt = m_site.AuthorizeSite(m_serialNumber);

            if (!rt)
            {
                m_cancel = true;
            }

            return rt;
        }

        /// <summary>
        /// Polls every 250 ms for up to ReceiveChannelsTimeout seconds, reporting the percentage
        /// received. Once the lost-unit deadline passes it removes lost units a single time, then
        /// resets the deadline to MaxValue so the sweep does not repeat.
        /// </summary>
        private bool GetChannelValues()
        {
            m_site.InitializeChannelReceivedData();

            DateTime timeOutDeadline = DateTime.Now.AddSeconds(ReceiveChannelsTimeout);

            while (!m_cancel && DateTime.Now < timeOutDeadline)
            {
                double percentReceived;
                if (m_site.AllValuesReceived(out percentReceived))
                {
                    break;
                }
                m_site.HandleConnectionProgress("Reading channel values...", percentReceived);
                
                if (DateTime.Now > m_unitExpiration)
                {
                    m_site.RemoveLostUnits();
                    m_unitExpiration = DateTime.MaxValue;
                }

                Thread.Sleep(250);
            }

            return true;//we don't want to count missing data as a failed connection.
        }

        public void Cancel()
        {
            m_cancel = true;
        }

        private bool GetChassisID(SiteLetter siteLetter)
        {
            bool rt = false;
            // The letter is passed as both addresses of the packet.
            m_site.Connection.SendPacket(new WhoIsThisPacket(siteLetter, siteLetter, m_encryptionKey));
            DateTime deadline = DateTime.Now.AddMilliseconds(ChassisIDTimeout);
            while (!m_cancel && (DateTime.Now < deadline))
            {
                if (m_chassisID != null)
                {
                    rt = true;
                    break;
                }
                Thread.Sleep(1);
            }
            return rt;
        }

        /// <summary>
        /// Value 3 wraps to SiteLetter.A; any other value steps to the next enum value.
        /// </summary>
        private static SiteLetter IncrementSiteLetter(SiteLetter siteLetter)
        {
            int val = (int)siteLetter;
            if (val == 3)
            {
                return SiteLetter.A;
            }
            return (SiteLetter)(++val);
        }

        /// <summary>
        /// Runs on the connection's thread. Only the first chassis ID packet is kept. Label packets
        /// reach the site only through the switch.
        /// </summary>
        private void Connection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            if ((e.Packet.PacketType == PacketType.ChassisId) && (m_chassisID == null))
            {
                m_chassisID = (ChassisIdPacket)e.Packet;
            }
            else if (e.Packet.PacketType == PacketType.Value)
            {
                m_site.HandleValuePacket((ValuePacket)e.Packet);
            }
            else switch (e.Packet.PacketType)
            {
                case PacketType.ChassisId:
                    if (m_chassisID == null)
                    {
                        m_chassisID = (ChassisIdPacket)e.Packet;
                    }
                    break;
                case PacketType.Label:
                    m_site.HandleLabelPacket((LabelPacket)e.Packet);
                    break;
                case PacketType.Value:
                    m_site.HandleValuePacket((ValuePacket)e.Packet);
                    break;
            }
        }

        private void Connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            // Reports the disconnect message and sets m_cancel so the running step's loop exits.
            m_site.HandleConnectionResult(SiteConnectionResult.Failed, e.Message);
            m_cancel = true;
        }
    }
}
