// Stands in for the result cache API (App.config ExternalResultAPIURL): the service that writes students'
// results into the result Redis cache (the real redis-server, REDIS_HOST or 127.0.0.1:6379) and counts and
// deletes its keys. ExternalResultBL POSTs text/plain JSON to /resultcache/SyncDataAllRest_Json
// ({accessToken, json_data:[student], keyVal, testRecId}) and /resultcache/SyncResultDataAllRest_Json (the same
// with prefix, one student); each student goes onto the list <prefix><rollno>_<DOB yyyy/MM/dd>. The Performance,
// Score and Difficulty syncs POST {key, data, AccessToken} to Sync{Performance,Test,Difficulty}DataAllRest_Json;
// data goes onto the list key. It POSTs
// DeleteKeyFromRedis_Ext?accessToken&TID&rollno&dob, DeleteKeyFromRedisRest?accessToken&key and
// GetRedisKeysCountByTestRecIdAnthe ({pattern, TestRecIdKeys}), and GETs GetRedisKeyCountWithPattern?accessToken&Pattern.
// Answers are {"<Operation>Result": ...} as a WCF service gives them; a call without accessToken is refused (401).
using System.Text.Json.Nodes;
using StackExchange.Redis;

public static class ResultCache
{
    public static void Map(WebApplication app, Journal j)
    {
        var mux = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(Environment.GetEnvironmentVariable("REDIS_HOST") ?? "127.0.0.1:6379"));
        IDatabase Db() => mux.Value.GetDatabase();
        RedisKey[] Keys(string pattern) => mux.Value.GetServer(mux.Value.GetEndPoints()[0]).Keys(pattern: pattern).ToArray();
        IResult Answer(string op, JsonNode v) => Results.Text(new JsonObject { [op + "Result"] = v }.ToJsonString(), "application/json");
        bool Denied(HttpRequest r, JsonNode b = null) => string.IsNullOrEmpty(r.Query["accessToken"].ToString()) && string.IsNullOrEmpty((string)b?["accessToken"]);

        // Pushes each student's result and answers the keys written.
        List<string> Push(JsonNode b, string prefix)
        {
            var keys = new List<string>();
            foreach (var s in b["json_data"]?.AsArray() ?? new JsonArray())
            {
                var key = prefix + (string)s["rollno"] + "_" + DateTime.Parse((string)s["DOB"]).ToString("yyyy/MM/dd");
                Db().ListRightPush(key, s.ToJsonString()); keys.Add(key);
            }
            return keys;
        }
        foreach (var op in new[] { "SyncDataAllRest_Json", "SyncResultDataAllRest_Json" })
            app.MapPost("/resultcache/" + op, (HttpRequest r) =>
            {
                var b = JsonNode.Parse(Journal.Body(r));
                if (Denied(r, b)) return Results.StatusCode(401);
                var keys = Push(b, (string)b["prefix"] ?? "");
                var res = new JsonObject { ["isSuccess"] = keys.Count > 0, ["key"] = keys.FirstOrDefault(), ["count"] = keys.Count };
                return Answer(op, res.ToJsonString());
            });
        foreach (var op in new[] { "SyncPerformanceDataAllRest_Json", "SyncTestDataAllRest_Json", "SyncDifficultyDataAllRest_Json" })
            app.MapPost("/resultcache/" + op, (HttpRequest r) =>
            {
                var b = JsonNode.Parse(Journal.Body(r));
                if (string.IsNullOrEmpty((string)b["AccessToken"])) return Results.StatusCode(401);
                Db().ListRightPush((string)b["key"], (string)b["data"]);
                return Answer(op, new JsonObject { ["isSuccess"] = true }.ToJsonString());
            });
        app.MapPost("/resultcache/DeleteKeyFromRedis_Ext", (HttpRequest r, string rollno, string dob) =>
        {
            if (Denied(r) || string.IsNullOrEmpty(rollno)) return Results.StatusCode(401);
            var keys = Keys("*" + rollno + "_" + (DateTime.TryParse(dob, out var d) ? d.ToString("yyyy/MM/dd") : "*"));
            return Answer("DeleteKeyFromRedis_Ext", Db().KeyDelete(keys));
        });
        app.MapPost("/resultcache/DeleteKeyFromRedisRest", (HttpRequest r, string key) =>
            Denied(r) ? Results.StatusCode(401) : Answer("DeleteKeyFromRedisRest", Db().KeyDelete(key ?? "")));
        app.MapGet("/resultcache/GetRedisKeyCountWithPattern", (HttpRequest r, string Pattern) =>
            Denied(r) ? Results.StatusCode(401) : Answer("GetRedisKeyCountWithPattern", Keys(Pattern ?? "*").Length));
        app.MapPost("/resultcache/GetRedisKeysCountByTestRecIdAnthe", (HttpRequest r) =>
        {
            var b = JsonNode.Parse(Journal.Body(r));
            if (Denied(r, b)) return Results.StatusCode(401);
            var listed = (b["TestRecIdKeys"]?.AsArray() ?? new JsonArray()).Select(k => (string)k).ToHashSet();
            return Answer("GetRedisKeysCountByTestRecIdAnthe", Keys((string)b["pattern"] ?? "*").Count(k => listed.Contains(k)));
        });
    }
}
