// Stands in for the learning platform's master-data API that the LearnTron jobs call (App.config
// LearnTronBatchCreationApi, LearnTronBatchUpdationApi, LearnTronProgramUpdateApi, LearnTronSubjectUpdateApi),
// header Learntron-Api-Token. POST /learntron/{batch|program|subject}/{create|update} with a JSON object keyed
// by <Kind>Code (BatchCode, ProgramCode, SubjectCode). A batch is created once and updated after; programs and
// subjects are created or updated. Answers {"status":"Success",..,"record":..} or {"status":"Failed","message":..}.
using System.Text.Json.Nodes;

public static class LearnTron
{
    public class State { public readonly Dictionary<string, JsonObject> Records = new(); public long Seq; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("learntron");
        IResult Fail(int status, string msg) => Results.Json(new { status = "Failed", message = msg }, statusCode: status);

        app.MapPost("/learntron/{kind:regex(^(batch|program|subject)$)}/{action:regex(^(create|update)$)}", (HttpRequest r, string kind, string action) =>
        {
            if (string.IsNullOrEmpty(r.Headers["Learntron-Api-Token"])) return Fail(401, "Learntron-Api-Token missing");
            JsonObject o;
            try { o = JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { o = null; }
            if (o == null) return Fail(400, "a JSON object is expected");
            var keyName = char.ToUpper(kind[0]) + kind[1..] + "Code";
            var code = o.FirstOrDefault(p => p.Key.Equals(keyName, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
            if (string.IsNullOrEmpty(code)) return Fail(400, keyName + " is required");
            lock (s)
            {
                var exists = s.Records.TryGetValue(kind + ":" + code, out var rec);
                if (kind == "batch" && action == "create" && exists) return Fail(409, $"Batch {code} already exists");
                if (kind == "batch" && action == "update" && !exists) return Fail(404, $"Batch {code} not found");
                rec ??= new JsonObject { ["id"] = ++s.Seq };
                foreach (var p in o) rec[p.Key] = p.Value?.DeepClone();
                s.Records[kind + ":" + code] = rec;
                return Results.Json(new JsonObject { ["status"] = "Success", ["message"] = $"{keyName} {code} {(exists ? "updated" : "created")}", ["record"] = rec.DeepClone() });
            }
        });
    }
}
