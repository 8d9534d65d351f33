// Stands in for the CRM REST API (Salesforce-style) that the SalesForce/Pririro/DorveFen code calls:
// the OAuth token endpoint (App.config ApplicationUrl), sObject create / read / update, composite tree and
// sObject collection create, all under /crm (the instance_url this token endpoint hands out).
// Apex REST routes (/crm/services/apexrest/...) belong to the jobs that call them.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

public static class Crm
{
    public class State
    {
        public readonly Dictionary<string, string> Tokens = new();            // access_token -> user
        public readonly Dictionary<string, string> Users = new();             // user -> user id
        public readonly Dictionary<string, (string Type, JsonObject Fields)> Records = new();
        public long Seq = DateTime.UtcNow.Ticks / 10000;
        public string Org;
    }

    static readonly Dictionary<string, string> Prefix = new()
    {
        ["Account"] = "001", ["Contact"] = "003", ["Opportunity"] = "006", ["Lead"] = "00Q", ["User"] = "005",
        ["Organization"] = "00D", ["Campaign"] = "701", ["Quote"] = "0Q0", ["QuoteLineItem"] = "0QL",
    };
    const string B62 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

    /// <summary>A new 18-character record id: key prefix of the object, counter, case-check suffix.</summary>
    static string NewId(State s, string type)
    {
        var n = Interlocked.Increment(ref s.Seq);
        var c = new char[10];
        for (int i = 9; i >= 0; i--) { c[i] = B62[(int)(n % 62)]; n /= 62; }
        var id = (Prefix.TryGetValue(type, out var p) ? p : "a0" + (char)('A' + type.Sum(ch => ch) % 26)) + "Ix" + new string(c);
        for (int k = 0; k < 3; k++)
        {
            int b = 0;
            for (int i = 0; i < 5; i++) if (char.IsAsciiLetterUpper(id[k * 5 + i])) b |= 1 << i;
            id += "ABCDEFGHIJKLMNOPQRSTUVWXYZ012345"[b];
        }
        return id;
    }

    static IResult Error(int status, string code, string message) => Results.Json(new[] { new { message, errorCode = code } }, statusCode: status);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("crm");
        s.Org = NewId(s, "Organization");

        app.MapPost("/crm/services/oauth2/token", async (HttpRequest r) =>
        {
            var p = r.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
            if (r.HasFormContentType) foreach (var f in await r.ReadFormAsync()) p[f.Key] = f.Value.ToString();
            string V(string k) => p.TryGetValue(k, out var v) ? v : "";
            var grant = V("grant_type");
            // Any non-empty client_id, username and password are accepted here, whereas Salesforce
            // checks them against the connected app and the user.
            if (V("client_id") == "") return Results.Json(new { error = "invalid_client_id", error_description = "client identifier invalid" }, statusCode: 400);
            if (grant != "password" && grant != "refresh_token")
                return Results.Json(new { error = "unsupported_grant_type", error_description = "grant type not supported" }, statusCode: 400);
            if (grant == "password" ? V("username") == "" || V("password") == "" : V("refresh_token") == "")
                return Results.Json(new { error = "invalid_grant", error_description = "authentication failure" }, statusCode: 400);
            // A refresh token becomes a user of its own here, whereas Salesforce issues the new
            // session to the user the refresh token was granted to.
            var user = grant == "password" ? V("username") : "refresh:" + V("refresh_token");
            var inst = $"{r.Scheme}://{r.Host}/crm";
            string token, id;
            lock (s)
            {
                if (!s.Users.TryGetValue(user, out var uid)) s.Users[user] = uid = NewId(s, "User");
                token = s.Org[..15] + "!" + Convert.ToBase64String(RandomNumberGenerator.GetBytes(48)).Replace('+', '.').Replace('/', '_').TrimEnd('=');
                // Tokens are never expired or revoked in this stub, unlike Salesforce sessions.
                s.Tokens[token] = user;
                id = $"{inst}/id/{s.Org}/{uid}";
            }
            var issued = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            var sig = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(V("client_secret")), Encoding.UTF8.GetBytes(id + issued)));
            return Results.Json(new { access_token = token, instance_url = inst, id, token_type = "Bearer", issued_at = issued, signature = sig });
        });

        // Every data route wants "Authorization: Bearer <access_token>" from the token endpoint.
        var data = app.MapGroup("/crm/services/data/{v}").AddEndpointFilter(async (ctx, next) =>
        {
            var a = ctx.HttpContext.Request.Headers.Authorization.ToString();
            bool ok;
            lock (s) ok = a.StartsWith("Bearer ") && s.Tokens.ContainsKey(a[7..]);
            return ok ? await next(ctx) : Error(401, "INVALID_SESSION_ID", "Session expired or invalid");
        });

        // Any type name and any field names are accepted on create and update, whereas Salesforce
        // rejects an unknown sObject type or field.
        data.MapPost("/sobjects/{type}", (string type, HttpRequest r) =>
        {
            if (Parse(r) is not JsonObject o) return Error(400, "JSON_PARSER_ERROR", "The request body is not a JSON object");
            var id = Insert(s, type, o);
            return Results.Json(new { id, success = true, errors = Array.Empty<object>() }, statusCode: 201);
        });

        data.MapGet("/sobjects/{type}/{id}", (string v, string type, string id, HttpRequest r) =>
        {
            lock (s)
            {
                if (!s.Records.TryGetValue(id, out var rec) || rec.Type != type) return Error(404, "NOT_FOUND", "The requested resource does not exist");
                var o = new JsonObject { ["attributes"] = new JsonObject { ["type"] = type, ["url"] = $"/services/data/{v}/sobjects/{type}/{id}" }, ["Id"] = id };
                foreach (var f in rec.Fields) o[f.Key] = f.Value?.DeepClone();
                return Results.Json(o);
            }
        });

        data.MapPatch("/sobjects/{type}/{id}", (string type, string id, HttpRequest r) =>
        {
            if (Parse(r) is not JsonObject o) return Error(400, "JSON_PARSER_ERROR", "The request body is not a JSON object");
            lock (s)
            {
                if (!s.Records.TryGetValue(id, out var rec) || rec.Type != type) return Error(404, "NOT_FOUND", "The requested resource does not exist");
                foreach (var f in o) if (f.Key != "attributes") rec.Fields[f.Key] = f.Value?.DeepClone();
            }
            return Results.NoContent();
        });

        // Composite tree: all records (and their nested child records) are created, or none.
        data.MapPost("/composite/tree/{type}", (string type, HttpRequest r) =>
        {
            if (Parse(r)?["records"] is not JsonArray recs) return Error(400, "JSON_PARSER_ERROR", "The request body has no records array");
            var errors = new JsonArray();
            Walk(recs, type, null, null, (rec, t, refId, _, _) =>
            {
                // No cap on record count or nesting depth is applied, and referenceIds are not
                // checked for uniqueness, all of which Salesforce enforces on a composite tree.
                if (refId == "" || t != (rec["attributes"]?["type"]?.ToString() ?? ""))
                    errors.Add(new JsonObject { ["referenceId"] = refId, ["errors"] = new JsonArray(new JsonObject {
                        ["statusCode"] = "INVALID_INPUT", ["message"] = $"Each record needs attributes.type {t} and a referenceId", ["fields"] = new JsonArray() }) });
                return null;
            });
            if (errors.Count > 0) return Results.Json(new JsonObject { ["hasErrors"] = true, ["results"] = errors }, statusCode: 400);
            var results = new JsonArray();
            Walk(recs, type, null, null, (rec, t, refId, parentType, parentId) =>
            {
                var fields = new JsonObject();
                foreach (var f in rec) if (f.Key != "attributes" && !(f.Value is JsonObject c && c["records"] is JsonArray)) fields[f.Key] = f.Value?.DeepClone();
                // Children always get a lookup named after the parent type plus Id, which matches
                // standard relationships such as AccountId but not a custom lookup field that
                // Salesforce would fill from the relationship.
                if (parentId != null) fields[parentType + "Id"] = parentId;
                var id = Insert(s, t, fields);
                results.Add(new JsonObject { ["referenceId"] = refId, ["id"] = id });
                return id;
            });
            return Results.Json(new JsonObject { ["hasErrors"] = false, ["results"] = results }, statusCode: 201);
        });

        // sObject collection create: one {id, success, errors} per record, in order.
        data.MapPost("/composite/sobjects", (HttpRequest r) =>
        {
            var body = Parse(r);
            if (body?["records"] is not JsonArray recs) return Error(400, "JSON_PARSER_ERROR", "The request body has no records array");
            var types = recs.Select(x => x?["attributes"]?["type"]?.ToString()).ToList();
            // Salesforce caps a collection request at 200 records, but this stub takes any number.
            bool all = body["allOrNone"]?.GetValueKind() == System.Text.Json.JsonValueKind.True, bad = types.Any(string.IsNullOrEmpty);
            return Results.Json(recs.Select((x, i) => string.IsNullOrEmpty(types[i]) || (all && bad)
                ? new { id = (string)null, success = false, errors = new object[] { new { statusCode = string.IsNullOrEmpty(types[i]) ? "INVALID_TYPE" : "ALL_OR_NONE_OPERATION_ROLLED_BACK", message = "Record rolled back or without attributes.type", fields = Array.Empty<string>() } } }
                : new { id = Insert(s, types[i], (JsonObject)x), success = true, errors = Array.Empty<object>() }).ToList());
        });
    }

    static JsonNode Parse(HttpRequest r)
    {
        try { return JsonNode.Parse(Journal.Body(r)); } catch { return null; }
    }

    internal static string Insert(State s, string type, JsonObject o)
    {
        var fields = new JsonObject();
        foreach (var f in o) if (f.Key != "attributes") fields[f.Key] = f.Value?.DeepClone();
        lock (s) { var id = NewId(s, type); s.Records[id] = (type, fields); return id; }
    }

    /// <summary>Visits each record of a tree (parents before children); visit returns the record's id.</summary>
    static void Walk(JsonArray recs, string type, string parentType, string parentId, Func<JsonObject, string, string, string, string, string> visit)
    {
        foreach (var rec in recs.OfType<JsonObject>())
        {
            var id = visit(rec, type, rec["attributes"]?["referenceId"]?.ToString() ?? "", parentType, parentId);
            foreach (var f in rec)
                if (f.Value is JsonObject c && c["records"] is JsonArray kids)
                    Walk(kids, kids.FirstOrDefault()?["attributes"]?["type"]?.ToString() ?? f.Key, type, id, visit);
        }
    }
}
