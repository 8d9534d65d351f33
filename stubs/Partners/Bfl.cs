// Stands in for the BFL ("Chatop") partner APIs that BussinessObject/BFL/BFL.cs relays to: the OAuth token
// endpoint (App.config BFLApplicationUrl, form grant_type/client_id/client_secret/resource), the lead API
// (BFLLeadManagementURL: Bearer token + Ocp-Apim-Subscription-Key) and the two inbound-call notification
// endpoints (BFLInboundOneURL, BFLInboundTwoURL: no auth). Each accepted JSON body gets a reference id.
using System.Text.Json.Nodes;

public static class Bfl
{
    public class State
    {
        public readonly HashSet<string> Tokens = new();
        public readonly Dictionary<string, JsonNode> Items = new();   // reference id -> what was sent
        public long Seq;
    }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("bfl");

        app.MapPost("/bfl/oauth2/token", async (HttpRequest r) =>
        {
            var f = r.HasFormContentType ? await r.ReadFormAsync() : null;
            // Any non-empty client_id and client_secret get a token here, whereas a real
            // client-credentials endpoint checks them against the registered client.
            if (f == null || string.IsNullOrEmpty(f["client_id"]) || string.IsNullOrEmpty(f["client_secret"]))
                return Results.Json(new { error = "invalid_client", error_description = "client_id and client_secret are required" }, statusCode: 401);
            if (f["grant_type"] != "client_credentials") return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
            var token = Guid.NewGuid().ToString("N");
            // Tokens stay valid for the life of the process, so the advertised expires_in is never
            // enforced.
            lock (s) s.Tokens.Add(token);
            return Results.Json(new { token_type = "Bearer", expires_in = "3599", resource = f["resource"].ToString(), access_token = token });
        });

        IResult Keep(HttpRequest r, string kind)
        {
            JsonNode b = null;
            try { b = JsonNode.Parse(Journal.Body(r)); } catch { }
            if (b is not JsonObject && b is not JsonArray) return Results.Json(new { status = "error", message = "body must be a JSON object or array" }, statusCode: 400);
            string id;
            lock (s) { id = $"{kind}{++s.Seq:D8}"; s.Items[id] = b.DeepClone(); }
            return Results.Json(new { status = "success", referenceId = id, count = b is JsonArray a ? a.Count : 1 });
        }

        app.MapPost("/bfl/lead", (HttpRequest r) =>
        {
            var a = r.Headers.Authorization.ToString();
            bool ok; lock (s) ok = a.StartsWith("Bearer ") && s.Tokens.Contains(a[7..]);
            if (!ok) return Results.Json(new { error = new { code = "InvalidAuthenticationToken", message = "Access token is missing or invalid." } }, statusCode: 401);
            // Only the header's presence is checked, whereas Azure API Management also rejects a
            // key that is not a valid subscription.
            if (string.IsNullOrEmpty(r.Headers["Ocp-Apim-Subscription-Key"])) return Results.Json(new { statusCode = 401, message = "Access denied due to missing subscription key." }, statusCode: 401);
            return Keep(r, "LD");
        });
        app.MapPost("/bfl/inboundone", (HttpRequest r) => Keep(r, "IA"));
        app.MapPost("/bfl/inboundtwo", (HttpRequest r) => Keep(r, "IB"));
    }
}
