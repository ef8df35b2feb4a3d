/*
 * Keeps one named modem in auto-answer listening and passes answered and missed calls to the
 * ModemManager singleton. The constructor creates the ModemDevice, subscribes to its events and
 * starts listening. Suspending detaches the events and, on request, stops listening so the modem
 * is free for other use; resuming restarts listening and reattaches. The event handlers restart
 * listening when a call or dial ends, cancel on DSR loss and reinitialize on DSR return. The
 * disposed flag stops that pool-thread restart once Dispose has run.
 */
using System;
using System.IO;
using System.Threading;

namespace ValreVex.Core.IO
{
    public sealed class ModemListener : IModemListener, IDisposable
    {
        /// <summary>
        /// Volatile because InitializeListening reads it on a thread-pool thread while Dispose sets
        /// it on another thread.
        /// </summary>
        private volatile bool disposed;

        #region Properties

        public string ModemName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the InitializationString.
        /// </summary>
        /// <value>The InitializationString.</value>
        public string InitializationString
        {
            get;
            set;
        }

        public int NumberOfRings
        {
            get;
            private set;
        }

        public bool Suspended
        {
            get;
            private set;
        }

        public IModem Modem
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Throws IOException when no installed modem has this name. Events are subscribed before
        /// StartListening so that the first state changes are already seen.
        /// </summary>
        public ModemListener(string modemName, int numberOfRings, string initializationString)
        {
            this.ModemName = modemName;
            this.NumberOfRings = numberOfRings;
            this.Modem = ModemDevice.CreateModem(modemName, initializationString);

            if (this.Modem == null)
            {
                throw new IOException("Modem not found");
            }

            SubscribeEvents();

            this.Modem.NumberOfRings = this.NumberOfRings;
            this.Modem.StartListening();
        }

        /// <summary>
        /// New ring counts take effect through a stop and restart of listening. A suspended
        /// listener only stores the value, which applies once ResumeListening starts listening
        /// again.
        /// </summary>
        public void UpdateSettings(int numberOfRings)
        {
            this.NumberOfRings = numberOfRings;
            this.Modem.NumberOfRings = numberOfRings;
            if (!this.Suspended)
            {
                this.Modem.StopListening();
                this.Modem.StartListening();
            }
        }

        /// <summary>
        /// Suspends this instance.
        /// </summary>
        public void SuspendListening(bool hangup)
        {
            // Repeated calls do nothing. With hangup false the modem stays in its current state,
            // but its events are detached, so calls are no longer reported.
            if (!Suspended)
            {
                Suspended = true;

                if (hangup)
                {
                    Modem.StopListening();
                }

                UnsubscribeEvents();
            }
        }

        public void Suspend()
        {
            SuspendListening(true);
        }

        /// <summary>
        /// Only a suspended listener is restarted. If StartListening throws, for example because
        /// the modem is not Closed, the error is wrapped as IOException and SubscribeEvents is not
        /// reached.
        /// </summary>
        public void ResumeListening()
        {
            if (Suspended)
            {
                this.Suspended = false;

                try
                {
                    this.Modem.StartListening();
                }
                catch (Exception e)
                {
                    throw new IOException("Error enabling auto answer", e);
                }

                SubscribeEvents();
            }
        }

        /// <summary>
        /// Must stay paired with UnsubscribeEvents; subscribing twice would deliver every event
        /// twice. The Suspended checks keep the two paired.
        /// </summary>
        private void SubscribeEvents()
        {
            Modem.StateChanged += new EventHandler<ModemDeviceStateChangedEventArgs>(Modem_StateChanged);
            Modem.CallAnswered += new EventHandler(Modem_CallAnswered);
            Modem.CallMissed += new EventHandler(Modem_CallMissed);
            Modem.DsrChanged += new EventHandler<ModemDeviceDsrChangedEventArgs>(Modem_DsrChanged);
        }

        /// <summary>
        /// DSR loss cancels the dialer at once. DSR return queues a restart on the thread pool,
        /// because StopListening and StartListening can block.
        /// </summary>
        private void Modem_DsrChanged(object sender, ModemDeviceDsrChangedEventArgs e)
        {
            if (e.NewState == false)
                this.Modem.Cancel();

            if (e.NewState == true)
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.InitializeListening));
        }

        /// <summary>
        /// Skipped after Dispose. Failures are logged rather than thrown because this runs on a
        /// pool thread with no caller.
        /// </summary>
        private void InitializeListening(Object obj)
        {
            if (this.disposed)
            {
                return;
            }

            try
            {
                this.Modem.StopListening();
                this.Modem.StartListening();
            }
            catch (Exception ex)
            {
                // The port failed or the modem went away; listening resumes on the next DSR change.
                ApplicationEvents.ApplicationLog.WriteEntry(ex);
            }
        }


        

        /// <summary>
        /// From Listening, Modem.Hangup leaves the modem listening and the StartListening call
        /// returns early. From a call, it hangs up and then listens again.
        /// </summary>
        public void Hangup()
        {
            this.Modem.Hangup();
            this.Modem.StartListening();
        }

        /// <summary>
        /// Two listeners are equal when their modem names match, ignoring case under the current
        /// culture.
        /// </summary>
        public override bool Equals(object obj)
        {
            ModemListener other = obj as ModemListener;

            return other != null
                && ModemName.Equals(other.ModemName, StringComparison.CurrentCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ModemName.GetHashCode();
        }

        private void Modem_CallMissed(object sender, EventArgs e)
        {
            ModemManager.Instance.OnCallMissed(this);
        }

        /// <summary>
        /// The CallAnswered notification is dropped while suspended.
        /// </summary>
        private void Modem_CallAnswered(object sender, EventArgs e)
        {
            if (!Suspended)
            {
                ModemManager.Instance.OnCallAnswered(this);
            }
        }

        /// <summary>
        /// Runs synchronously inside ModemDevice's State setter. Only the end of a call or a dial
        /// restarts listening. Listening to Closed, as raised by Hangup or StopListening, does not,
        /// so this handler does not loop.
        /// </summary>
        private void Modem_StateChanged(object sender, ModemDeviceStateChangedEventArgs e)
        {
            if (e.OldState == ModemDeviceState.Connected && e.NewState == ModemDeviceState.Closed
                || e.OldState == ModemDeviceState.Dialing && e.NewState == ModemDeviceState.Closed)
            {
                this.Modem.StartListening();
            }
        }

        /// <summary>
        /// The flag is set first so that a queued InitializeListening exits without touching the
        /// modem being disposed.
        /// </summary>
        public void Dispose()
        {
            this.disposed = true;
            UnsubscribeEvents();
            Modem.Hangup();
            Modem.Dispose();
        }

        /// <summary>
        /// A suspended listener only has its events detached and its modem is not disposed.
        /// Otherwise it is fully disposed.
        /// </summary>
        public void SafeDispose()
        {
            if (Suspended)
            {
                UnsubscribeEvents();
            }
            else
            {
                Dispose();
            }
        }

        private void UnsubscribeEvents()
        {
            this.Modem.StateChanged -= new EventHandler<ModemDeviceStateChangedEventArgs>(Modem_StateChanged);
            this.Modem.CallMissed -= new EventHandler(Modem_CallMissed);
            this.Modem.CallAnswered -= new EventHandler(Modem_CallAnswered);
            this.Modem.DsrChanged -= new EventHandler<ModemDeviceDsrChangedEventArgs>(Modem_DsrChanged);
        }
    }
}
