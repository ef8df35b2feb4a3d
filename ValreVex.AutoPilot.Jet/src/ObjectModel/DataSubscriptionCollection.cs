using System;
using System.Collections;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    /// <summary>
    /// A thing the engine's components use (a site connection, a real-time channel) and the
    /// components that use it. Once nobody has used it for the engine's UnsubscribeDelay seconds
    /// it has expired, and the engine unsubscribes from it.
    /// </summary>
    public class DataSubscription<T> where T : class, IEngineComponent
    {
        private readonly IAutoPilotEngine m_engine;
        private DateTime? m_unusedSince;

        internal DataSubscription(IAutoPilotEngine engine, ISubscriptionTarget target)
        {
            m_engine = engine;
            Target = target;
            Subscribers = new List<T>();
        }

        public ISubscriptionTarget Target { get; private set; }

        public IList<T> Subscribers { get; private set; }

        public bool Expired
        {
            get
            {
                lock (Subscribers)
                {
                    if (Subscribers.Count > 0)
                    {
                        m_unusedSince = null;
                        return false;
                    }
                    if (m_unusedSince == null)
                    {
                        m_unusedSince = DateTime.Now;
                    }
                    return DateTime.Now - m_unusedSince.Value >= TimeSpan.FromSeconds(m_engine.UnsubscribeDelay);
                }
            }
        }
    }

    /// <summary>
    /// The subscriptions of an engine, keyed by their target's key.
    /// </summary>
    public class DataSubscriptionCollection<T> : IEnumerable<DataSubscription<T>> where T : class, IEngineComponent
    {
        private readonly IAutoPilotEngine m_engine;
        private readonly Dictionary<object, DataSubscription<T>> m_subscriptions = new Dictionary<object, DataSubscription<T>>();

        public DataSubscriptionCollection(IAutoPilotEngine engine)
        {
            m_engine = engine;
        }

        public DataSubscription<T> this[object key]
        {
            get
            {
                lock (m_subscriptions)
                {
                    return m_subscriptions[key];
                }
            }
        }

        /// <summary>Records that the subscriber uses the target; a target already held is kept.</summary>
        public void RegisterSubscriber(ISubscriptionTarget target, T subscriber)
        {
            DataSubscription<T> subscription;
            lock (m_subscriptions)
            {
                if (!m_subscriptions.TryGetValue(target.Key, out subscription))
                {
                    subscription = new DataSubscription<T>(m_engine, target);
                    m_subscriptions.Add(target.Key, subscription);
                }
            }
            lock (subscription.Subscribers)
            {
                if (!subscription.Subscribers.Contains(subscriber))
                {
                    subscription.Subscribers.Add(subscriber);
                }
            }
        }

        /// <summary>Records that the subscriber no longer uses the target.</summary>
        public void UnregisterSubscriber(ISubscriptionTarget target, T subscriber)
        {
            DataSubscription<T> subscription;
            lock (m_subscriptions)
            {
                m_subscriptions.TryGetValue(target.Key, out subscription);
            }
            if (subscription != null)
            {
                lock (subscription.Subscribers)
                {
                    subscription.Subscribers.Remove(subscriber);
                }
            }
        }

        /// <summary>Records that the subscriber uses nothing any more.</summary>
        public void UnregisterSubscriber(T subscriber)
        {
            foreach (var subscription in this)
            {
                lock (subscription.Subscribers)
                {
                    subscription.Subscribers.Remove(subscriber);
                }
            }
        }

        public bool Remove(object key)
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.Remove(key);
            }
        }

        /// <summary>Enumerates a copy, so subscriptions may be added or removed meanwhile.</summary>
        public IEnumerator<DataSubscription<T>> GetEnumerator()
        {
            lock (m_subscriptions)
            {
                return new List<DataSubscription<T>>(m_subscriptions.Values).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
