/*
 * Provides one shared Redis connection, built on first use from the static Host and Port.
 */
using System;

namespace ValreVex.Core.IO
{
    public class RedisConnection
    {
        public static string Host { get; set; } = "192.168.0.178";
        public static int Port { get; set; } = 6379;

        /// <summary>
        /// Set Host and Port before Value is first read, because later changes don't affect the
        /// existing connection.
        /// </summary>
        public static Lazy<StackExchange.Redis.ConnectionMultiplexer> Connection =
            new Lazy<StackExchange.Redis.ConnectionMultiplexer>(() =>
                StackExchange.Redis.ConnectionMultiplexer.Connect($"{Host}:{Port},abortConnect=false,syncTimeout=5000,connectTimeout=5000"));
    }
}
