/*
 * Repeatedly pings a unit until it answers, giving up after a fixed number of attempts or on
 * cancellation. Pinging goes through a small interface so another implementation can be supplied;
 * the default one wraps Ping and turns exceptions into an Unknown status.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.ComponentModel;

namespace ZaltaTra.UploadStates
{
    public interface IPing
    {
        IPStatus Send(string str);
    }

    public class GarrezoPing : IPing
    {
        public IPStatus Send(string str)
        {
            Ping ping = new Ping();
            try
            {
                return ping.Send(str).Status;
            }
            catch (Exception)
            {
                // Any exception, such as an unresolvable host, is reported as Unknown rather than
                // thrown.
                return IPStatus.Unknown;
            }
        }
    }

    public class WaitForPings : UploadStateBase
    {
        private string m_IPAddress;
        /// <summary>
        /// Caps the attempts at thirty.
        /// </summary>
        private const int MaxNumberOfPings = 30;
        private IPing m_Pinger;
        public WaitForPings(string IPAddress, IPing Pinger)
        {
            m_IPAddress = IPAddress;
            m_Pinger = Pinger;
        }

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            SendPings();
        }

        private void SendPings()
        {
            for (int x = 0; x < MaxNumberOfPings; ++x)
            {
                IPStatus status = m_Pinger.Send(m_IPAddress);
                // Progress is x out of 30, so the fifteenth attempt (x = 14) reports about 0.47.
                OnProgress((float)x / (float)MaxNumberOfPings);
                if (status != IPStatus.Unknown)
                {
                    if (status == IPStatus.Success)
                    {
                        OnComplete();
                        return;
                    }
                }
                else
                {
                    // Only Unknown results pause a second; other failures such as timeouts retry
                    // straight away.
                    Thread.Sleep(1000);
                }
                // Cancellation also ends in the "Unable to ping unit." error below.
                if (m_Worker.CancellationPending)
                    break;
            }
            OnError("Unable to ping unit.");
        }

        public override string Name
        {
            get { return "Waiting for pings..."; }
        }
    }
}
