/*
 * Holds one lazily created Redis connection for the process and reads JSON-serialized values
 * through it.
 */
using System;
using System.Configuration;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// Redis帮助类（连接取自appSettings的RedisConnection，值为JSON）
    /// </summary>
    public static class RedisHelper
    {
        /// <summary>
        /// The connection opens on first use. If the connect fails, Lazy caches the exception and
        /// rethrows it on every later access.
        /// </summary>
        private static readonly Lazy<ConnectionMultiplexer> connection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(ConfigurationManager.AppSettings["RedisConnection"]));

        internal static ConnectionMultiplexer Connection => connection.Value;

        /// <summary>
        /// 读取缓存，键不存在时返回default(T)
        /// </summary>
        public static T Get<T>(string key)
        {
            RedisValue value = Connection.GetDatabase().StringGet(key);
            // An empty string value also yields default(T).
            return value.IsNullOrEmpty ? default(T) : JsonConvert.DeserializeObject<T>(value);
        }
    }
}
