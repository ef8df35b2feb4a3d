/*
 * Runs one connection attempt to an ArcSolo site as an ordered list of bool-returning steps on a
 * background thread. The constructor fills m_states through AddStates according to the cause, and
 * BeginConnect starts RunConnection asynchronously. Each step calls into m_site.Connection, and
 * the run stops at the first false return or at the first check after Cancel. RunConnection then
 * picks the result to report to m_site.HandleConnectionResult from the m_connected and
 * m_authorized flags set by the first two steps, and EndConnect handles any exception that
 * escapes. Static helpers turn a MAC string into a decimal serial number and hex text into bytes.
 */
using System;
using System.Web;
using StackExchange.Redis;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Linq;
using System.Threading;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ValreVex.RemoteControls.ArcSolo.IO;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class Connector
    {
        /// <summary>
        /// A step returns true to let the sequence go on and false to stop it; RunConnection turns
        /// a false into a cancel or failure result.
        /// </summary>
        protected delegate bool ConnectionStateHandler();
        /// <summary>
        /// Has the shape of RunConnection so that it can be started through the delegate's
        /// BeginInvoke.
        /// </summary>
        private delegate void RunConnectionHandler();

        private string m_password;
        private string m_username;
        private ArcSoloSite m_site;
        /// <summary>
        /// Set by Cancel from another thread and checked before each step and after Connect
        /// returns; it does not interrupt a step that is already running.
        /// </summary>
        private bool m_cancel;
        private bool m_connectionDropped;
        /// <summary>
        /// Set by OpenConnection and Authenticate; RunConnection reads them only after a failed
        /// sequence, to choose the failure message.
        /// </summary>
        private bool m_authorized;
        private bool m_connected;
        private bool m_DownloadConfigurationOnly;

        /// <summary>
        /// Steps in run order; protected so that an AddStates override can build a different list.
        /// </summary>
        protected List<ConnectionStateHandler> m_states = new List<ConnectionStateHandler>();
        

        /// <summary>
        /// Phone configuration contract: a list of dial-out numbers and a list of dial-out lists,
        /// each item its own contract below. The DataMember names are the keys, so a property can
        /// be renamed without changing the format.
        /// </summary>
        [DataContract]
        public class ConfigPhone
        {
            [DataMember(Name = "DialOutNumber")]
            public List<DialOutNum> DialOutNumber { get; set; }
            [DataMember(Name = "DialOutList")]
            public List<DialOutList> DialOutList { get; set; }
        }

        [DataContract]
        public class DialOutNum
        {
            [DataMember(Name = "DialOutNumber")]
            public string DialOutNumber { get; set; }
        }

        [DataContract]
        public class DialOutList
        {
            [DataMember(Name = "List")]
            public string List { get; set; }
            [DataMember(Name = "Repeat")]
            public bool Repeat { get; set; }
        }
        public Connector(ArcSoloSite site,
                           string username,
                           string password,
                           ConnectionCause cause)
        {
            m_site = site;
            m_username = username;
            m_password = password;
            m_cancel = false;
            m_connectionDropped = false;
            m_DownloadConfigurationOnly = (cause == ConnectionCause.WriteConfig);
            // AddStates is virtual and called from this constructor, so an override runs before a
            // derived class's constructor body and must not rely on fields that body sets.
            AddStates(cause);
        }

        /// <summary>
        /// OpenConnection is first in both lists. The failure messages in RunConnection assume
        /// Authenticate comes right after it: if a later step were moved ahead of Authenticate and
        /// failed, the run would report "Bad username or password".
        /// </summary>
        protected virtual void AddStates(ConnectionCause cause)
        {
            if (cause == ConnectionCause.CustomCommand)
            {
                m_states.Add(new ConnectionStateHandler(OpenConnection));
            }
            else
            {
                m_states.Add(new ConnectionStateHandler(OpenConnection));
                m_states.Add(new ConnectionStateHandler(Authenticate));
                m_states.Add(new ConnectionStateHandler(GetInfo));
                m_states.Add(new ConnectionStateHandler(GetJetData));
                m_states.Add(new ConnectionStateHandler(GetJetMessages));
                m_states.Add(new ConnectionStateHandler(GetChannelConfig));
                m_states.Add(new ConnectionStateHandler(GetEmailConfig));
                m_states.Add(new ConnectionStateHandler(GetPhoneConfig));
                m_states.Add(new ConnectionStateHandler(GetTemplates));
                m_states.Add(new ConnectionStateHandler(GetAlarms));
                m_states.Add(new ConnectionStateHandler(GetValues));
            }
        }

        public void BeginConnect()
        {
            RunConnectionHandler threadRun = new RunConnectionHandler(RunConnection);
            // The delegate is passed as the async state so EndConnect can call EndInvoke on the
            // same instance; BeginConnect returns at once while RunConnection runs on a
            // thread-pool thread.
            threadRun.BeginInvoke(new AsyncCallback(EndConnect), threadRun);
        }

        /// <summary>
        /// Completion callback for BeginConnect, run after RunConnection has returned or thrown.
        /// </summary>
        public void EndConnect(IAsyncResult result)
        {
            try
            {
                RunConnectionHandler runner = (RunConnectionHandler)result.AsyncState;
                // EndInvoke rethrows any exception that escaped RunConnection. Nothing reaches the
                // caller: a null reference is only written out; any other is a failed connect
                // while the site is still connecting (a step threw), not after its result.
                runner.EndInvoke(result);
            }
            catch(System.NullReferenceException e)
            {
                Console.WriteLine("Exception: " + e.ToString() + e.Message);
            }
            catch(Exception)
            {
                if (m_site.SiteConnectionState == SiteConnectionState.Connecting)
                {
                    m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Failed to connect");
                }
            }
        }

        // when called from the new thread
        private void RunConnection()
        {
            // Reset the value received values as we're starting over
            using (m_site.Units.CreateReaderLock())
            {
                // The reader lock guards the enumeration of m_site.Units; only each unit's flag
                // changes, not the collection.
                foreach (IUnit unit in m_site.Units)
                {
                    unit.ResetValueReceived(true);
                }
            }

            // loop through all connection state handlers.
            // loop until there is an error or the connection is cancelled
            try
            {
                bool success = true;

                // as a state handler fails, that loop will fail and bring us out here
                foreach (ConnectionStateHandler state in m_states)
                {
                    // Because of short-circuit evaluation, a cancelled run never calls the next
                    // step. A Cancel made during a step lets that step finish first.
                    if (m_cancel || !state())
                    {
                        success = false;
                        break;
                    }
                }

                // connect succeeded
                if (success)
                {
                    m_site.HandleConnectionResult(SiteConnectionResult.Success, "Connected");
                }
                else
                {
                    // if the state handler fails because the connection was closed,
                    // call the cancelled event if the Close button was pressed, 
                    // otherwise call the connection issue event
                    if (m_cancel && !m_connectionDropped)
                    {
                        // Cancel takes priority over any step failure, as long as
                        // m_connectionDropped is false.
                        m_site.HandleConnectionResult(SiteConnectionResult.Canceled, "Cancelled");
                    }
                    else if (!m_connected)
                    {
                        // OpenConnection has already reported the error.
                    }
                    else if (!m_authorized)
                    {
                        // Reached when OpenConnection succeeded but Authenticate returned false,
                        // because m_authorized stays false until Authenticate succeeds.
                        m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Bad username or password");
                    }
                    else
                    {
                        // A step after login returned false, for example GetTemplates.
                        m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Failed to connect");
                    }

                    // The connection is disposed only after a failed or cancelled sequence; on
                    // success it stays open for the site.
                    m_site.Connection.Dispose();
                }
            }
            catch(TimeoutException)
            {
                // A TimeoutException from any step gets its own result. Cancellation, abort and
                // interrupt exceptions are caught without sending a result, and any other
                // exception passes to EndConnect.
                m_site.HandleConnectionResult(SiteConnectionResult.Failed, "Timeout");
            }
            catch (OperationCanceledException)
            {

            }
            catch (ThreadAbortException)
            {

            }
            catch (ThreadInterruptedException)
            {

            }
        }

        public void Cancel()
        {
            // Only raises the flag. The running sequence sees it at its next check, and
            // RunConnection then reports Canceled.
            m_cancel = true;
        }

        protected bool OpenConnection()
        {
            bool retVal = false;
            // Connect is always called before m_cancel is checked, so a cancel during the connect
            // turns even a successful connect into false, with no message sent here.
            ConnectionResult result = m_site.Connection.Connect();

            if (m_cancel)
            {
                retVal = false;
            }
            else
            {
                if (result != ConnectionResult.Success)
                {
                    // OpenConnection reports its own failure text, which is why RunConnection
                    // sends nothing when m_connected is false.
                    m_site.HandleConnectionResult(SiteConnectionResult.Failed, ConnectionResultMessage.GetStatusMessage(result));
                }
                else
                {
                    retVal = true;
                    m_connected = true;
                }
            }

            return retVal;
        }

        protected bool Authenticate()
        {
            // Kept so that RunConnection can tell a bad login apart from a later failure.
            m_authorized = m_site.Connection.Authenticate();
            return m_authorized;
        }

        public static bool ConvertMacToSerialNumber(string mac, out string serialNumber)
        {
            serialNumber = "";
            try
            {
                // Removes the colons, skips four hex digits and reads the rest as hex. For
                // "AA:BB:00:00:01:00" the text "00000100" gives 256, so serialNumber becomes
                // "256". Any exception, such as from null, fewer than four digits, a non-hex
                // character or more than eight remaining digits, returns false with serialNumber
                // left empty.
                int number = Convert.ToInt32(mac.Replace(":", "").Substring(4), 16);
                serialNumber = Convert.ToString(number);
                return true;
            }
            catch ( Exception )
            {
            }
            return false;
        }

        protected bool GetInfo()
        {
            return m_site.Connection.GetInfo();
        }

        private bool GetJetData()
        {
            return m_site.Connection.GetJetData();
        }

        private bool GetJetMessages()
        {
            return m_site.Connection.GetJetMessages();
        }

        protected bool GetEmailConfig()
        {
            return m_site.Connection.GetEmailConfig();
        }
        private bool GetPhoneConfig()
        {
            return m_site.Connection.GetPhoneConfig();
        }

        private bool GetTemplates()
        {
            return m_site.Connection.GetTemplates();
        }
        protected bool GetChannelConfig()
        {
            // The result of PollChannelConfig is not checked, so this step always lets the
            // sequence continue.
            m_site.Connection.PollChannelConfig();
            return true;
        }

        protected bool GetAlarms()
        {
            // Like GetChannelConfig, this step always returns true, whatever PollAlarms does.
            m_site.Connection.PollAlarms(false);
            return true;
        }
        protected bool GetValues()
        {
            // This is the last step of the full sequence; its true result is what lets
            // RunConnection report Success.
            return m_site.Connection.GetValues();
        }

        /// <summary>
        /// Reads each pair of characters as one hex byte, so "0A1B" gives {0x0A, 0x1B}. With an odd
        /// length, the last Substring call throws ArgumentOutOfRangeException.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Convert mac line hex string to array of bytes
        ///
        /// Example macro line:  0F-49-20-50-40-42-48-20-3E-3D-20-32-35-37-20-20-20-20-20-2B-00
        /// </summary>
        /// <param name="p">hex string of mac line</param>
        /// <returns></returns>
        private byte[] ConvertStringToMacroLine(string p)
        {
            // Each dash-separated token becomes one byte, so "0F-49-2B" gives {15, 73, 43}; a
            // token that is not hex throws FormatException.
            string[] values = p.Split('-');
            byte[] retVal = new byte[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                retVal[i] = Convert.ToByte(values[i], 16);
            }
            return retVal;
        }
    }
}
