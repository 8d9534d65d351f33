// Stands in for the SMS gateway (App.config LorrinexSmsBaseUrl, LorrinexSmsUrlForSingleSms): the bulk
// file upload that ApiSendSMSBL posts (multipart: status=fileupload, username, password, file field
// "filejson") and a single-message send (mobile + message as query, form or JSON fields).
// Each accepted message gets a message id kept in state.
using System.Text.Json.Nodes;

public static class Sms
{
    public class State
    {
        public readonly Dictionary<string, JsonObject> Messages = new();   // message id -> message
        public long Seq;
    }

    static readonly string[] MobileKeys = { "mobile", "mobileNumber", "to" }, TextKeys = { "message", "text", "msg" };

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("sms");

        JsonObject Keep(string mobile, string text, string batch)
        {
            lock (s)
            {
                var id = $"LX{DateTime.UtcNow:yyMMdd}{++s.Seq:D8}";
                // parts counts UTF-16 characters at 160 for a single part and 153 per part after
                // that, so 161 characters give (161+152)/153 = 2. GSM counts GSM 7-bit septets,
                // where extension characters take two, and text that needs UCS-2 splits at 70 and
                // 67, which this stub ignores.
                var m = new JsonObject { ["messageId"] = id, ["mobile"] = mobile, ["message"] = text, ["parts"] = text.Length <= 160 ? 1 : (text.Length + 152) / 153, ["batchId"] = batch, ["status"] = "SUBMITTED" };
                s.Messages[id] = m;
                return (JsonObject)m.DeepClone();
            }
        }

        // Bulk: the first line of the answer is all the caller reads.
        app.MapPost("/sms/bulk", async (HttpRequest r) =>
        {
            if (!r.HasFormContentType) return Results.Text("ERROR|multipart/form-data expected", statusCode: 400);
            var f = await r.ReadFormAsync();
            if (f["status"] != "fileupload") return Results.Text("ERROR|status must be fileupload", statusCode: 400);
            if (string.IsNullOrEmpty(f["username"]) || string.IsNullOrEmpty(f["password"])) return Results.Text("ERROR|username and password required", statusCode: 401);
            var file = f.Files["filejson"];
            if (file == null) return Results.Text("ERROR|file field filejson missing", statusCode: 400);
            JsonNode doc;
            try { doc = JsonNode.Parse(await new StreamReader(file.OpenReadStream()).ReadToEndAsync()); }
            catch { return Results.Text("ERROR|filejson is not JSON", statusCode: 400); }
            var items = doc as JsonArray ?? (doc as JsonObject)?.Select(p => p.Value).OfType<JsonArray>().FirstOrDefault() ?? new JsonArray(doc?.DeepClone());
            var batch = Guid.NewGuid().ToString("N")[..12];
            var ids = new List<string>();
            foreach (var it in items.OfType<JsonObject>())
            {
                string V(string[] ks) => ks.Select(k => it[k]?.ToString()).FirstOrDefault(x => !string.IsNullOrEmpty(x));
                if (V(MobileKeys) is string mob && V(TextKeys) is string txt) ids.Add((string)Keep(mob, txt, batch)["messageId"]);
            }
            if (ids.Count == 0) return Results.Text("ERROR|no message with mobile and message in filejson", statusCode: 400);
            return Results.Text($"SUCCESS|{batch}|{ids.Count}|{string.Join(",", ids)}\n");
        });

        // Single: GET or POST, fields from query, form or JSON body.
        app.MapMethods("/sms/single", new[] { "GET", "POST" }, async (HttpRequest r) =>
        {
            var p = r.Query.ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase);
            if (r.HasFormContentType) foreach (var f in await r.ReadFormAsync()) p[f.Key] = f.Value.ToString();
            else try { if (JsonNode.Parse(Journal.Body(r)) is JsonObject o) foreach (var f in o) p[f.Key] = f.Value?.ToString(); } catch { }
            string V(string[] ks) => ks.Select(k => p.GetValueOrDefault(k)).FirstOrDefault(x => !string.IsNullOrEmpty(x));
            if (V(MobileKeys) is not string mob || V(TextKeys) is not string txt)
                return Results.Json(new { status = "ERROR", message = "mobile and message are required" }, statusCode: 400);
            return Results.Json(Keep(mob, txt, null));
        });
    }
}
