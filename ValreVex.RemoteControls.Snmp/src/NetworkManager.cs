using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using nsoftware.IPWorksSNMP;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.Encryption;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Responsible for network polling.  Only one instance of this class will be present.
    /// </summary>
    public sealed class NetworkManager
    {
        /// <summary>
        /// Assigned once in the static constructor; every caller shares this instance and its one
        /// SNMP manager.
        /// </summary>
        private static readonly NetworkManager s_instance;
        private SimpleTimer m_pollingTimer;
        private Snmpmgr m_snmpManager;
        private Ping m_ping;
        /// <summary>
        /// A Ping object allows only one asynchronous request at a time. This flag is set before
        /// SendAsync and cleared in m_ping_PingCompleted, and it is volatile so each side sees the
        /// other's write without a lock.
        /// </summary>
        private volatile bool m_pingBusy;

        /// <summary>
        /// Explicit static constructor to tell C# compiler not to mark type as <c>beforefieldinit</c>.
        /// </summary>
        static NetworkManager()
        {
            // The runtime runs the type initializer exactly once, so the instance is created once
            // even with concurrent first access.
            s_instance = new NetworkManager();
        }

        /// <summary>
        /// Private, so no instance exists other than the one in s_instance.
        /// </summary>
        private NetworkManager()
        {
        }

        /// <summary>
        /// Gets the only instance of the <see cref="NetworkManager"/> class.
        /// </summary>
        public static NetworkManager Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Gets the <see cref="SnmpNetwork"/> object that is being polled.
        /// </summary>
        public SnmpNetwork MyNetwork
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes the network manager with a <see cref="SnmpNetwork"/>.
        /// </summary>
        /// <param name="myNetwork">The <see cref="SnmpNetwork"/> object to poll.</param>
        public bool Initialize(SnmpNetwork myNetwork)
        {
            // The manager, ping object and timer created here are used by every other member, so
            // this must run before Stop, ReadOidValue or any poll.
            MyNetwork = myNetwork;
            
            //Initialize the SNMP library and hook up response and trap handling
            m_snmpManager = new Snmpmgr();
            // The handlers are attached before the timer below is created. The timer has a zero
            // due time and a 500 ms period, so the first RunPolling can start immediately.
            m_snmpManager.OnResponse += new Snmpmgr.OnResponseHandler(m_snmpManager_OnResponse);
            m_snmpManager.OnTrap += new Snmpmgr.OnTrapHandler(m_snmpManager_OnTrap);

            //Create a ping object
            m_ping = new Ping();
            m_ping.PingCompleted += new PingCompletedEventHandler(m_ping_PingCompleted);

            //Start polling network
            m_pollingTimer = new SimpleTimer(new SimpleTimerCallback(RunPolling), TimeSpan.Zero, TimeSpan.FromMilliseconds(500));

            bool returnValue = false;

            try
            {
                returnValue = true;
            }
            catch (Exception)
            {
                //Error dialog, can't bind to that port
                Port162Error error = new Port162Error();
                error.ShowDialog();
            }

            return returnValue;
        }

        /// <summary>
        /// Disposed all objects in service of network polling.
        /// </summary>
        public void Stop()
        {
            //Stop polling timer
            m_pollingTimer.Dispose();

            //Stop trap listening
            m_snmpManager.Dispose();

            //Free up ping object
            m_ping.Dispose();
        }

        /// <summary>
        /// Manually reads an OID off a specific SNMP unit.
        /// </summary>
        /// <param name="ip">The <see cref="IPAddress"/> of the unit.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="oid">The string representation of the oid to read.</param>
        /// <param name="communityString">The community string to use.</param>
        /// <param name="version">The version of SNMP to use.</param>
        /// <param name="userName">The credential of the user name.</param>
        /// <param name="password">The password for SNMP V3 default authentication</param>
        /// <returns>An <see cref="object"/> representing the resulting data.</returns>
        public object ReadOidValue(IPAddress ip, int port, string oid, string communityString, SnmpmgrSNMPVersions version, string userName, string password)
        {
            //Check args
            if (ip == null)
                throw new ArgumentNullException("ip");

            if (oid == null)
                throw new ArgumentNullException("oid");

            lock (this)
            {
            //Set up network manager with specified configuration
            m_snmpManager.RemoteHost = ip.ToString();
            m_snmpManager.RemotePort = port;
            // The IPWorks timeout is in seconds. A manual read waits at most 5 seconds, whatever
            // timeout the unit is configured with.
            m_snmpManager.Timeout = 5;
            m_snmpManager.Objects.Clear();
            // A get request carries only OIDs, so each object is sent with a null type and no
            // value bytes; the agent supplies the values.
            m_snmpManager.Objects.Add(new SNMPObject(oid, new byte[0], SNMPObjectTypes.otNull));
            m_snmpManager.Community = communityString;
            m_snmpManager.SNMPVersion = version;

            // Only SNMPv3 uses the user name and authentication password. Version 1 and 2c rely on
            // the community string alone.
            if (m_snmpManager.SNMPVersion == SnmpmgrSNMPVersions.snmpverV3)
            {
                m_snmpManager.User = userName;
                m_snmpManager.AuthenticationPassword = password;
            }

            lock (this)
            {
                if (m_snmpManager.SNMPVersion == SnmpmgrSNMPVersions.snmpverV3)
                {
                    // SNMPv3 discovery learns the agent's engine details, which an authenticated
                    // request needs.
                    m_snmpManager.Discover();
                }
            }

            //Now re-create the one object we want to read
            m_snmpManager.Objects.Clear();
            // The list is rebuilt so the get request carries exactly this one OID after discovery.
            m_snmpManager.Objects.Add(new SNMPObject(oid, new byte[0], SNMPObjectTypes.otNull));

            try
            {
                lock (this)
                {
                    m_snmpManager.SendGetRequest();
                }
                return m_snmpManager.Objects[0];
            }
            catch (SocketException ex)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, ex, "Unable to poll OID");
                // Every failure returns the string "<Error>" instead of throwing, so callers must
                // test for a string before treating the result as an SNMP object.
                return "<Error>";
            }
            catch (IPWorksSNMPException ex)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, ex, "Unable to poll OID");
                return "<Error>";
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, ex, "Unable to poll OID");
                return "<Error>";
            }
            }
        }

        /// <summary>
        /// Runs the main polling cycle.
        /// </summary>
        private void RunPolling()
        {
            //Only announce polling cycle if there is something to poll
            bool somethingToBePolled = false;

            //Loop through all network sites
            //NOTE: We don't directly loop through the sites here because we want to maintain a lock on
            //      that collection only as long as necessary (basically, while enumerating it).  Once
            //      we have a list of items, we pull off the ones we need and lock on a per-site basis.
            List<SnmpSite> localSites = new List<SnmpSite>();
            using (MyNetwork.Sites.CreateReaderLock())
            {
                foreach (SnmpSite site in MyNetwork.Sites)
                {
                    //IMPORTANT: we only clone the reference to the site.  If we could make a copy
                    //           of the site (perhaps using the ICloneable interface), we could
                    //           release our hold on the collection.
                    localSites.Add(site);
                }
            }

            //Now that we're outside the critical region, process each site
            foreach (SnmpSite site in localSites)
            {
                //If this is a proper SNMP site...
                if (site.MainUnit != null)
                {
                    // PingRate is in minutes, because it is compared with TotalMinutes below. A
                    // value of zero or less turns pinging off. While a ping is outstanding, other
                    // sites that are due wait for a later tick.
                    if (site.MainUnit.PingRate > 0 && !m_pingBusy)
                    {
                        //Ping the site
                        if ((DateTime.Now - site.MainUnit.LastPing).TotalMinutes > site.MainUnit.PingRate)
                        {
                            try
                            {
                                // PollingStarted is raised at most once per cycle, and only when
                                // something is actually sent.
                                if (!somethingToBePolled)
                                {
                                    //Report start of a cycle
                                    OnPollingStarted();
                                    somethingToBePolled = true;
                                }
                                
                                // Set before sending so no later site in this cycle starts a
                                // second ping.
                                m_pingBusy = true;
                                // The unit timeout is in seconds and SendAsync takes milliseconds,
                                // so 3 becomes 3000. The site is passed as user state so the
                                // completion handler knows which unit answered.
                                m_ping.SendAsync(site.MainUnit.IPAddress, site.MainUnit.Timeout * 1000, site);
                            }
                            catch (PingException)
                            {
                                //Timeout
                                m_pingBusy = false;
                                site.MainUnit.RegisterPingResponse(SnmpUnit.NoResponsePing);
                            }
                        }
                    }
                    
                    //Find all channels that are currently overdue for polling
                    ICollection<IChannel> dueChannels = site.MainUnit.FindDueChannels();

                    //If anything is due...
                    if (dueChannels.Count > 0)
                    {
                        lock (this)
                        {
                        // The one shared Snmpmgr is reconfigured for each site. Every setting must
                        // be assigned here, because the previous site or ReadOidValue left its own
                        // values behind.
                        m_snmpManager.RemoteHost = site.MainUnit.IPAddress.ToString();
                        m_snmpManager.RemotePort = site.MainUnit.Port;
                        m_snmpManager.Timeout = site.MainUnit.Timeout;
                        m_snmpManager.Community = site.MainUnit.CommunityString;
                        m_snmpManager.SNMPVersion = site.MainUnit.SnmpVersion;

                        if (m_snmpManager.SNMPVersion == SnmpmgrSNMPVersions.snmpverV3)
                        {
                            m_snmpManager.User = site.MainUnit.UserName;
                            // The password is stored encrypted and is decrypted only when it is
                            // handed to the manager.
                            m_snmpManager.AuthenticationPassword = PasswordEncryptor.DecryptPassword(site.MainUnit.EncryptedPassword);
                        }

                        lock (this)
                        {
                            if (m_snmpManager.SNMPVersion == SnmpmgrSNMPVersions.snmpverV3)
                            {
                                m_snmpManager.Discover();
                            }
                        }
                        
                        //Now create the poll request (get request)
                        m_snmpManager.Objects.Clear();
                        // All due channels of the unit go into a single get request. Each channel
                        // must implement IOid; otherwise the cast fails, the generic catch below
                        // swallows the error, and this site is skipped for the tick.
                        foreach (IChannel channel in dueChannels)
                        {
                            //Convert the OID to a snmp object
                            string oidString = ((IOid)channel).Oid;
                            m_snmpManager.Objects.Add(new SNMPObject(oidString, new byte[0], SNMPObjectTypes.otNull));
                        }

                        //Poll the site
                        try
                        {
                            if (!somethingToBePolled)
                            {
                                //Report start of a cycle
                                OnPollingStarted();
                                somethingToBePolled = true;
                            }

                            lock (this)
                            {
                                // Only an IPWorksSNMPException marks the due channels offline.
                                // Socket, format and other errors leave the channel state as it
                                // was.
                                m_snmpManager.SendGetRequest();
                            }
                        }
                        catch (SocketException)
                        {
                            //Timeout
                        }
                        catch (IPWorksSNMPException)
                        {
                            //Timeout
                            UpdateChannel(site.MainUnit.IPAddress.ToString(), site.MainUnit.Port, false);
                        }
                        catch(FormatException)
                        {
                            //This will happen if the IPAddress or Port is somehow invalid, e.g. a garbage
                            //port in a corrupted profile.  The network won't poll, but at least AP will run.
                        }
                        catch(Exception)
                        {
                            //Something else happened.  Do nothing.  The network won't poll, but at least AP will run
                        }
                        }
                    }
                }
            }

            // PollingCompleted follows only a cycle that raised PollingStarted.
            if (somethingToBePolled)
            {
                //Report end of a cycle
                OnPollingCompleted();
            }
        }

        /// <summary>
        /// The source address and port of the response are used to match the values in Objects to
        /// configured channels.
        /// </summary>
        void m_snmpManager_OnResponse(object sender, SnmpmgrResponseEventArgs e)
        {
            //Update the channels for the response snmp object
            UpdateChannel(e.SourceAddress, e.SourcePort, true);
        }

        /// <summary>
        /// Each entry in Objects is matched to a channel by host, port and OID. If the address does
        /// not parse, nothing is updated.
        /// </summary>
        private void UpdateChannel(string IpAddress, int Port, bool Online)
        {
            IPAddress remoteHost;
            if (IPAddress.TryParse(IpAddress, out remoteHost))
            {
                //Update all channels that have data if their corresponding Oids
                for (int index = 0; index < m_snmpManager.Objects.Count; index++)
                {
                    string rawOid = m_snmpManager.Objects[index].Oid;

                    IOid channel = MyNetwork.FindChannel(remoteHost, Port, rawOid);

                    //This is a work-around for an error.
                    //Converting the Oid to it's string representation can lose a
                    //"0" if it is at the end of the string. This happens often
                    //when looking up sys desc which is something like "1.3.6.1.2.1.1.1.0",
                    //when used as a lookup key, the conversion into a string may strip off
                    //the "0" causing a false lookup failure.  The work around is the strip
                    //the "0" from the end of any Oid before attempting a lookup.

                    if (channel == null && rawOid.EndsWith(".0"))
                    {
                        channel = MyNetwork.FindChannel(remoteHost, Port, rawOid.Substring(0, rawOid.Length - 2));
                    }

                    if (channel != null)
                    {
                        channel.SetValue(m_snmpManager.Objects[index].Value, Online);
                    }
                }
            }
        }

        /// <summary>
        /// Traps are matched by source IP only, and the port is ignored. The first unit with that
        /// address takes the trap; a trap from an unknown address is dropped. Every unit in the
        /// sites must be an SnmpUnit, or the foreach cast throws.
        /// </summary>
        private void m_snmpManager_OnTrap(object sender, SnmpmgrTrapEventArgs e)
        {
            IPAddress remoteHost;
            if (IPAddress.TryParse(e.SourceAddress, out remoteHost))
            {
                //Loop through all the sites and units in the network
                using (MyNetwork.Sites.CreateReaderLock())
                {
                    foreach (IRemoteControlSite site in MyNetwork.Sites)
                    {
                        using (site.Units.CreateReaderLock())
                        {
                            foreach (SnmpUnit unit in site.Units)
                            {
                                // Returning from inside the using blocks still disposes both
                                // reader locks.
                                if (unit.IPAddress.Equals(remoteHost))
                                {
                                    //This is the exact source IP
                                    unit.HandleTrap(e.TrapOID);
                                    //No need to ask any other units
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void m_ping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            SnmpSite site = e.UserState as SnmpSite;
            if (site != null)
            {
                // LastPing is only updated on success. A unit that fails to answer is pinged again
                // at the next free tick rather than after PingRate minutes.
                if (e.Error == null && e.Reply != null && e.Reply.Status == IPStatus.Success)
                {
                    site.MainUnit.LastPing = DateTime.Now;
                    // RoundtripTime is a long in milliseconds and is narrowed to int here.
                    site.MainUnit.RegisterPingResponse((int)e.Reply.RoundtripTime);
                }
                else
                {
                    //Timeout
                    site.MainUnit.RegisterPingResponse(SnmpUnit.NoResponsePing);
                }
            }

            // Cleared whatever the user state was, so the next cycle can ping again.
            m_pingBusy = false;
        }

        /// <summary>
        /// Informs interested parties that the network manager has just begun a polling cycle.
        /// </summary>
        public event EventHandler PollingStarted;

        /// <summary>
        /// Informs interested parties that the network manager has just completed a polling cycle.
        /// </summary>
        public event EventHandler PollingCompleted;

        private void OnPollingStarted()
        {
            if (PollingStarted != null)
            {
                //Raise event, no need to surpress exceptions, can't think of a way a consumer would generate an exception here.
                PollingStarted(this, EventArgs.Empty);
            }
        }

        private void OnPollingCompleted()
        {
            if (PollingCompleted != null)
            {
                //Raise event, no need to surpress exceptions, can't think of a way a consumer would generate an exception here.
                PollingCompleted(this, EventArgs.Empty);
            }
        }
    }
}
