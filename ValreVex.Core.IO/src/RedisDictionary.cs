using System.Collections.Generic;
using StackExchange.Redis;

namespace ValreVex.Core.IO
{
    public class RedisDictionary
    {
        private static Dictionary<string, ConnectionMultiplexer> m_collection =
                            new Dictionary<string, ConnectionMultiplexer>();
        private static object sync = new object();

        /// <summary>
        /// One multiplexer is shared per hostname across the process, so once a hostname is cached,
        /// a different port is ignored. With abortConnect=false, Connect returns even while the
        /// server is down. The lock is held during that connect.
        /// </summary>
        public static ConnectionMultiplexer Get(string hostname, int port)
        {
            lock (sync)
            {
                if (m_collection.ContainsKey(hostname)) return m_collection[hostname];
                ConnectionMultiplexer connections = ConnectionMultiplexer.Connect(string.Concat(hostname, ":", port, ",abortConnect=false,syncTimeout=5000,connectTimeout=5000"));
                m_collection.Add(hostname, connections);

                return connections;
            }
        }

    }
}
