// Stands in for the results website API and its score-tool web API (App.config FetchRollNumberTestIdAPIURL,
// FetchRawResultDataWebAPIURL, FetchResultAccessTokenWebAPIURL, PushResultToScoreToolWebAPIURL). Students'
// attempts reach the website by POST /resultweb/attempts {rollNumber, testId, examDate, result} (it issues the
// userTestId); ExternalResultBL reads the day's roster GET /resultweb/rollnumbers/<yyyy-MM-dd>
// ({"<roll>":{"userTestId","testId"}}), an attempt's raw result GET /resultweb/rawresult/<userTestId>/<testId>,
// logs in POST /resultweb/oauth/token (form grant_type=password, client_id, username, password) and pushes a
// raw result to POST /resultweb/scoretool/results with header authorization: <access_token>.
using System.Text.Json.Nodes;

public static class ResultWeb
{
    public class Attempt { public long UserTestId; public string Roll, Date; public int TestId; public JsonNode Result; }
    public class State { public readonly List<Attempt> Attempts = new(); public readonly HashSet<string> Tokens = new(); public readonly List<JsonNode> Scored = new(); public long Seq = 700000; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("resultweb");
        app.MapPost("/resultweb/attempts", (HttpRequest r) =>
        {
            var b = JsonNode.Parse(Journal.Body(r));
            var a = new Attempt { Roll = (string)b["rollNumber"], TestId = (int)b["testId"], Date = (string)b["examDate"], Result = b["result"]?.DeepClone() };
            if (string.IsNullOrEmpty(a.Roll) || !DateTime.TryParse(a.Date, out var d)) return Results.Json(new { error = "rollNumber and examDate are required" }, statusCode: 400);
            a.Date = d.ToString("yyyy-MM-dd");
            lock (s) { a.UserTestId = ++s.Seq; s.Attempts.Add(a); }
            return Results.Json(new { userTestId = a.UserTestId, a.TestId });
        });
        app.MapGet("/resultweb/rollnumbers/{date}", (string date) =>
        {
            var o = new JsonObject();
            lock (s) foreach (var a in s.Attempts.Where(a => a.Date == date)) o[a.Roll] = new JsonObject { ["userTestId"] = a.UserTestId, ["testId"] = a.TestId };
            return Results.Text(o.ToJsonString(), "application/json");
        });
        app.MapGet("/resultweb/rawresult/{userTestId}/{testId}", (long userTestId, int testId) =>
        {
            Attempt a; lock (s) a = s.Attempts.FirstOrDefault(x => x.UserTestId == userTestId && x.TestId == testId);
            if (a == null) return Results.Json(new { status = 404, error = "Not Found", message = "no such attempt" }, statusCode: 404);
            var o = a.Result?.DeepClone() as JsonObject ?? new JsonObject();
            o["userTestId"] = a.UserTestId; o["testId"] = a.TestId; o["rollNumber"] = a.Roll;
            return Results.Text(o.ToJsonString(), "application/json");
        });
        app.MapPost("/resultweb/oauth/token", (HttpRequest r) =>
        {
            var f = System.Web.HttpUtility.ParseQueryString(Journal.Body(r));
            // Any non-empty username and password get a token, and client_id is never read,
            // whereas an OAuth password grant refuses wrong credentials.
            if (f["grant_type"] != "password" || string.IsNullOrEmpty(f["username"]) || string.IsNullOrEmpty(f["password"]))
                return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
            var token = Guid.NewGuid().ToString("N");
            lock (s) s.Tokens.Add(token);
            return Results.Json(new { token_type = "bearer", expires_in = 3600, access_token = token, refresh_token = Guid.NewGuid().ToString("N") });
        });
        app.MapPost("/resultweb/scoretool/results", (HttpRequest r) =>
        {
            var token = r.Headers.Authorization.ToString().Replace("Bearer ", "");
            // A token stays valid for as long as the state lasts, since the expires_in of 3600
            // given at login is never checked here; an OAuth server rejects expired tokens.
            bool known; lock (s) known = s.Tokens.Contains(token);
            if (!known) return Results.Json(new { timestamp = DateTime.UtcNow.ToString("o"), status = 500, error = "Internal Server Error", message = "invalid token", path = r.Path.Value }, statusCode: 500);
            JsonNode b; try { b = JsonNode.Parse(Journal.Body(r)); } catch { b = null; }
            if (b?["userTestId"] == null) return Results.Json(new { timestamp = DateTime.UtcNow.ToString("o"), status = 400, error = "Bad Request", message = "userTestId missing", path = r.Path.Value }, statusCode: 400);
            int n; lock (s) { s.Scored.Add(b); n = s.Scored.Count; }
            return Results.Json(new { status = "accepted", resultId = n, userTestId = (long)b["userTestId"], testId = (int)b["testId"] });
        });
    }
}
