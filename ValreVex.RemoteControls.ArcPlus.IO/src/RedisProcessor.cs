using System;
using StackExchange.Redis;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// The pathway of a <see cref="RedisArcConnection"/>: the process-wide multiplexer of the cache
    /// server (<see cref="RedisDictionary"/>). The cache holds PID values rather than a byte stream,
    /// so the connection reads and writes them through <see cref="Database"/> and
    /// <see cref="Subscriber"/> instead of <see cref="Write(byte[])"/>.
    /// </summary>
    public sealed class RedisProcessor : ICommunicationsProcessor
    {
        private ConnectionMultiplexer m_redis;

        public event EventHandler<DataReceivedEventArgs> DataReceived
        {
            add { }
            remove { }
        }

        public event EventHandler ConnectionLost;

        public string HostName { get; set; }

        public int Port { get; set; }

        public IDatabase Database
        {
            get { return m_redis.GetDatabase(); }
        }

        public ISubscriber Subscriber
        {
            get { return m_redis.GetSubscriber(); }
        }

        public ConnectionResult Connect()
        {
            m_redis = RedisDictionary.Get(HostName, Port);
            if (!m_redis.IsConnected)
            {
                return ConnectionResult.HostUnreachable;
            }
            m_redis.ConnectionFailed += Redis_ConnectionFailed;
            return ConnectionResult.Connected;
        }

        /// <summary>
        /// The multiplexer is shared by every connection to that server, so it stays open.
        /// </summary>
        public void Disconnect()
        {
            if (m_redis != null)
            {
                m_redis.ConnectionFailed -= Redis_ConnectionFailed;
            }
        }

        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer == null ? 0 : buffer.Length);
        }

        public void Write(byte[] buffer, int offset, int size)
        {
            throw new NotSupportedException("The cache server takes PID values, not a byte stream.");
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void Redis_ConnectionFailed(object sender, ConnectionFailedEventArgs e)
        {
            ConnectionLost?.Invoke(this, EventArgs.Empty);
        }
    }
}
