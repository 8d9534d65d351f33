// Stands in for the test vendor's quiz report API (App.config DOMAINTBRESULT): ExternalResultBL.GetResultTB GETs
// /tb/api/get/quizreport?nid=<quiz>&timestamp=<unix seconds> and reads the attempts of that quiz synced since then,
// each a JSON object with the vendor's field names ("ID", "User Name", "Start Time", "Total Questions", ...).
// Attempts reach the vendor by POST /tb/quiz/<nid>/attempts (the attempt's fields); it stamps "ID" and "Sync Time".
using System.Text.Json.Nodes;

public static class TestBook
{
    public class State { public readonly List<JsonObject> Attempts = new(); }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("tb");
        app.MapPost("/tb/quiz/{nid}/attempts", (string nid, HttpRequest r) =>
        {
            if (JsonNode.Parse(Journal.Body(r)) is not JsonObject a || string.IsNullOrEmpty((string)a["User Name"]))
                return Results.Json(new { error = "an attempt needs its User Name" }, statusCode: 400);
            a["ID"] = nid; a["Sync Time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            lock (s) s.Attempts.Add(a);
            return Results.Json(new { nid, syncTime = (string)a["Sync Time"] });
        });
        app.MapGet("/tb/api/get/quizreport", (string nid, long? timestamp) =>
        {
            if (string.IsNullOrEmpty(nid)) return Results.Json(new { error = "nid is required" }, statusCode: 400);
            lock (s)
                return Results.Text(new JsonArray(s.Attempts.Where(a => (string)a["ID"] == nid && long.Parse((string)a["Sync Time"]) >= (timestamp ?? 0))
                    .Select(a => (JsonNode)a.DeepClone()).ToArray()).ToJsonString(), "application/json");
        });
    }
}
