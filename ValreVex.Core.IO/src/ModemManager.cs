/*
 * A single process-wide registry of modem listeners, keyed by modem name. It is also where
 * listener call notifications are raised again as CallAnswered and CallMissed. FindModemListener,
 * GetAllModems and UpdateModem take the collection's reader lock; RemoveModems and Clear take the
 * writer lock. Add, Remove, Contains, Suspend and Resume take neither lock themselves.
 * ModemProcessor calls Suspend and Resume to take a listening modem for an outgoing call and give
 * it back afterwards.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.Core.IO
{
    public sealed class ModemManager
    {
        #region Singleton
        static readonly ModemManager s_instance;

        /// <summary>
        /// The static constructor creates the one instance when the type is first used; the private
        /// constructor blocks any other.
        /// </summary>
        static ModemManager()
        {
            s_instance = new ModemManager();
        }

        #endregion

        #region Member Variables
        ModemListenerCollection m_modems = new ModemListenerCollection();
        #endregion


        #region Properties
        public static ModemManager Instance
        {
            get { return s_instance; }
        }

        public int IncomingCallDisconnectPeriod
        {
            get;
            set;
        }
        #endregion

        private ModemManager()
        {
        }


        #region Events
        /// <summary>
        /// Occurs when a call has been answered
        /// </summary>
        public event EventHandler<CallEventArgs> CallAnswered;

        /// <summary>
        /// Occurs when a call has been missed
        /// </summary>
        public event EventHandler<CallEventArgs> CallMissed;
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null for a null or empty name and for a name that is not registered.
        /// </summary>
        public IModemListener FindModemListener(string modem)
        {
            IModemListener modemListener = null;

            // Protect against large number of incoming connections
            using (m_modems.CreateReaderLock())
            {
                if (!String.IsNullOrEmpty(modem) && m_modems.Contains(modem))
                {
                    modemListener = m_modems[modem];
                }
            }

            return modemListener;
        }


        /// <summary>
        /// Returns a copy, so the caller can enumerate it without holding the lock.
        /// </summary>
        public IList<string> GetAllModems()
        {
            List<string> result = new List<string>();

            using (m_modems.CreateReaderLock())
            {
                foreach (IModemListener listener in m_modems)
                {
                    result.Add(listener.ModemName);
                }
            }

            return result;
        }
        #endregion

        #region ModemProcess Methods
        /// <summary>
        /// Updates the settings of a listening modem
        /// </summary>
        /// <param name="modemName"></param>
        public void UpdateModem(string modemName, int numberOfRings)
        {
            // The reader lock stays held while the listener stops and restarts listening.
            using (m_modems.CreateReaderLock())
            {
                if (!String.IsNullOrEmpty(modemName) && m_modems.Contains(modemName))
                {
                    m_modems[modemName].UpdateSettings(numberOfRings);
                }
            }
        }

        /// <summary>
        /// Removes the modems.
        /// </summary>
        /// <param name="list">The list.</param>
        public void RemoveModems(IEnumerable<string> list)
        {
            // A null list does nothing and unknown names are skipped. Each listener found is
            // SafeDisposed before removal, so a suspended one only loses its event subscriptions.
            if (list == null)
            {
                return;
            }

            // Ensure no one else is removing or adding
            using (m_modems.CreateWriterLock())
            {
                foreach (string modemName in list)
                {
                    if (m_modems.Contains(modemName))
                    {
                        m_modems[modemName].SafeDispose();
                        m_modems.Remove(modemName);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified modem name contains the modem.
        /// </summary>
        /// <param name="modemName">Name of the modem.</param>
        /// <returns>
        /// 	<c>true</c> if the specified modem name contains modem; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string modemName)
        {
            return m_modems.Contains(modemName);
        }

        /// <summary>
        /// Suspends the specified modem.
        /// </summary>
        /// <param name="modem">The modem.</param>
        public void Suspend(string modem)
        {
            // Unknown or empty names are ignored silently.
            if (!String.IsNullOrEmpty(modem) && m_modems.Contains(modem))
            {
                m_modems[modem].Suspend();
            }
        }

        /// <summary>
        /// Resumes the specified modem.
        /// </summary>
        /// <param name="modem">The modem.</param>
        public void Resume(string modem)
        {
            if (!String.IsNullOrEmpty(modem) && m_modems.Contains(modem))
            {
                m_modems[modem].ResumeListening();
            }
        }

        /// <summary>
        /// Unlike RemoveModems, this fully disposes every listener, suspended ones included.
        /// </summary>
        public void Clear()
        {
            using (this.m_modems.CreateWriterLock())
            {
                foreach (IModemListener listener in m_modems)
                {
                    listener.Dispose();
                }

                m_modems.Clear();
            }
        }

        /// <summary>
        /// A second listener with a name already present is ignored, and the first one stays
        /// registered.
        /// </summary>
        public void Add(IModemListener modem)
        {
            if (modem == null)
            {
                throw new ArgumentNullException("modem");
            }
            else
            {
                if (!m_modems.Contains(modem.ModemName))
                {
                    m_modems.Add(modem);
                }
            }
        }

        /// <summary>
        /// An empty name throws ArgumentNullException too. The removed listener is not disposed.
        /// </summary>
        public void Remove(string modem)
        {
            if (String.IsNullOrEmpty(modem))
            {
                throw new ArgumentNullException("modem");
            }
            else
            {
                if (m_modems.Contains(modem))
                {
                    m_modems.Remove(modem);
                }
            }
        }
        #endregion

        #region Event Subscribers / OnDelegate methods
        /// <summary>
        /// Called by ModemListener on whatever thread delivered the modem event; for CallAnswered
        /// that is a thread-pool thread.
        /// </summary>
        internal void OnCallAnswered(ModemListener modemListener)
        {
            if (CallAnswered != null)
            {
                CallAnswered(this, new CallEventArgs(modemListener));
            }
        }

        internal void OnCallMissed(ModemListener modemListener)
        {
            if (CallMissed != null)
            {
                CallMissed(this, new CallEventArgs(modemListener));
            }
        }
        #endregion
    }


    /// <summary>
    /// Gives call subscribers the listener whose modem took or missed the call.
    /// </summary>
    public class CallEventArgs : EventArgs
    {
        public IModemListener ModemListener { get; private set; }

        public CallEventArgs(IModemListener modemListener)
        {
            this.ModemListener = modemListener;
        }
    }
}
