// Stands in for the exam partner's ANTHE sync API (App.config Daffodil_AntheSync_APIURL, key in the API_KEY header):
// POST /daffodil/anthe/sync with a JSON array of registrations, each with voucher_id and student_name.
// Each registration is kept (a voucher sent again is updated) and given the partner's id.
// Answers {"success":true,"data":[{voucher_id, daffodil_id}]}, or {"success":false,"message":..}.
using System.Text.Json.Nodes;

public static class Daffodil
{
    public class State { public readonly Dictionary<string, JsonObject> Registrations = new(); public long Seq; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("daffodil");
        IResult Fail(int status, string msg) => Results.Json(new { success = false, message = msg }, statusCode: status);

        app.MapPost("/daffodil/anthe/sync", (HttpRequest r) =>
        {
            if (string.IsNullOrEmpty(r.Headers["API_KEY"])) return Fail(401, "API_KEY header missing");
            JsonArray items;
            try { items = JsonNode.Parse(Journal.Body(r)) as JsonArray; } catch { items = null; }
            if (items == null || items.Count == 0) return Fail(400, "a JSON array of registrations is expected");
            var data = new JsonArray();
            foreach (var it in items)
            {
                if (it is not JsonObject o || string.IsNullOrEmpty((string)o["voucher_id"]) || string.IsNullOrEmpty((string)o["student_name"]))
                    return Fail(200, "voucher_id and student_name are required");
                lock (s)
                {
                    var v = (string)o["voucher_id"];
                    var id = s.Registrations.TryGetValue(v, out var old) ? (string)old["daffodil_id"] : $"DF{++s.Seq:D6}";
                    var kept = (JsonObject)o.DeepClone(); kept["daffodil_id"] = id;
                    s.Registrations[v] = kept;
                    data.Add(new JsonObject { ["voucher_id"] = v, ["daffodil_id"] = id });
                }
            }
            return Results.Json(new JsonObject { ["success"] = true, ["message"] = $"{data.Count} registration(s) synced", ["data"] = data });
        });
    }
}
