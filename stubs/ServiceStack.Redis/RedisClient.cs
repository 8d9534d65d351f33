// Stands in for ServiceStack.Redis's RedisClient and typed client (ServiceStack.Redis is not served): only the
// members the code calls, handed on to StackExchange.Redis against the real redis-server. A typed list item is
// stored as the string itself for string, else as its JSON (Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ServiceStack.Redis.Generic;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public class RedisClient : IDisposable
    {
        readonly ConnectionMultiplexer mux;
        internal readonly IDatabase Db;

        // host is "host" or "host:port" (port 6379 when left out).
        public RedisClient(string host)
        {
            mux = ConnectionMultiplexer.Connect(host);
            Db = mux.GetDatabase();
        }

        // The keys matching the glob pattern (SCAN on the server).
        public List<string> SearchKeys(string pattern) =>
            mux.GetServer(mux.GetEndPoints()[0]).Keys(Db.Database, pattern).Select(k => (string)k).ToList();

        public void RemoveAll(IEnumerable<string> keys)
        {
            var all = keys.Select(k => (RedisKey)k).ToArray();
            if (all.Length > 0) Db.KeyDelete(all);
        }

        public IRedisTypedClient<T> As<T>() => new RedisTypedClient<T>(Db);

        public void Dispose() => mux.Dispose();
    }
}

namespace ServiceStack.Redis.Generic
{
    public interface IRedisTypedClient<T>
    {
        RedisTypedLists<T> Lists { get; }
    }

    sealed class RedisTypedClient<T> : IRedisTypedClient<T>
    {
        public RedisTypedClient(IDatabase db) { Lists = new RedisTypedLists<T>(db); }
        public RedisTypedLists<T> Lists { get; }
    }

    public sealed class RedisTypedLists<T>
    {
        readonly IDatabase db;
        internal RedisTypedLists(IDatabase db) { this.db = db; }
        public RedisTypedList<T> this[string listId] => new RedisTypedList<T>(db, listId);
    }

    public sealed class RedisTypedList<T>
    {
        readonly IDatabase db;
        readonly string key;
        internal RedisTypedList(IDatabase db, string key) { this.db = db; this.key = key; }

        // Appends to the end of the list (RPUSH).
        public void Add(T item) => db.ListRightPush(key, item is string s ? s : JsonConvert.SerializeObject(item));
    }
}
