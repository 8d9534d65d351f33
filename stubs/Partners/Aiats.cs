// Stands in for the test-series portal's admit-card API (App.config GetAIATSAdmitCardURL): PririroBL.GetAIATSAdmitCard
// POSTs the caller's JSON ({"PSID":..., "TestCode":...}) and hands the reply back as it is. The portal issues one roll
// number per PSID and test and answers with the admit card; a request without PSID or TestCode is refused (400).
using System.Text.Json.Nodes;

public static class Aiats
{
    public class State { public readonly Dictionary<string, string> Rolls = new(); public int Seq = 100; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("aiats");
        app.MapPost("/aiats/admitcard", (HttpRequest r) =>
        {
            JsonNode b = null;
            try { b = JsonNode.Parse(Journal.Body(r)); } catch { }
            string psid = b?["PSID"]?.ToString(), test = b?["TestCode"]?.ToString();
            if (string.IsNullOrEmpty(psid) || string.IsNullOrEmpty(test)) return Results.Json(new { status = "error", message = "PSID and TestCode are required" }, statusCode: 400);
            string roll;
            lock (s) if (!s.Rolls.TryGetValue(psid + "|" + test, out roll)) s.Rolls[psid + "|" + test] = roll = test + (++s.Seq).ToString("D6");
            return Results.Json(new JsonObject { ["PSID"] = psid, ["TestCode"] = test, ["RollNo"] = roll, ["Status"] = "Issued" });
        });
    }
}
