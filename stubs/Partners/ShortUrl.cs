// Stands in for the short-URL service (App.config GetShortURL): LorrinexCommonBL.CallMethodGetShortURL
// POSTs {"longUrl":..., "ttl":<unix seconds>}; the answer carries a short URL under /short/<code>,
// which redirects back to the long URL until the ttl passes.
using System.Text.Json.Nodes;

public static class ShortUrl
{
    public class State
    {
        public readonly Dictionary<string, (string Url, long Ttl)> Codes = new();
        public long Seq = 1000;
    }

    const string B62 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("short");

        app.MapPost("/short", (HttpRequest r) =>
        {
            JsonNode b = null;
            try { b = JsonNode.Parse(Journal.Body(r)); } catch { }
            var url = b?["longUrl"]?.ToString();
            if (!Uri.TryCreate(url, UriKind.Absolute, out _)) return Results.Json(new { status = "error", message = "longUrl must be an absolute URL" }, statusCode: 400);
            long ttl = 0;
            if (b["ttl"] is JsonValue tv && !tv.TryGetValue(out ttl) && !long.TryParse(tv.ToString(), out ttl))
                return Results.Json(new { status = "error", message = "ttl must be unix seconds" }, statusCode: 400);
            string code = "";
            lock (s)
            {
                for (var n = ++s.Seq; n > 0; n /= 62) code = B62[(int)(n % 62)] + code;
                s.Codes[code] = (url, ttl);
            }
            return Results.Json(new { status = "success", code, shortUrl = $"{r.Scheme}://{r.Host}/short/{code}", longUrl = url, ttl });
        });

        app.MapGet("/short/{code}", (string code) =>
        {
            (string Url, long Ttl) e;
            lock (s) if (!s.Codes.TryGetValue(code, out e)) return Results.Json(new { status = "error", message = "unknown code" }, statusCode: 404);
            if (e.Ttl > 0 && e.Ttl < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return Results.Json(new { status = "error", message = "expired" }, statusCode: 410);
            return Results.Redirect(e.Url);
        });
    }
}
