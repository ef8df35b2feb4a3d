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
        /// One multiplexer is shared per hostname and port across the process. With
        /// abortConnect=false, Connect returns even while the server is down. The lock is held
        /// during that connect.
        /// </summary>
        public static ConnectionMultiplexer Get(string hostname, int port)
        {
            lock (sync)
            {
                string server = string.Concat(hostname, ":", port);
                if (m_collection.ContainsKey(server)) return m_collection[server];
                ConnectionMultiplexer connections = ConnectionMultiplexer.Connect(string.Concat(server, ",abortConnect=false,syncTimeout=5000,connectTimeout=5000"));
                m_collection.Add(server, connections);

                return connections;
            }
        }

    }
}
