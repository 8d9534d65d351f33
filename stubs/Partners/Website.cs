// Stands in for the website's (Mitevik) partner APIs that the Iklt jobs call with Basic authentication
// (App.config GalbelixUserPWD "user:password"): product create/update (MitevikProductCreationApi), concession
// master (KeltoConcessionnApiTest), post-order mail (MitevikPostOrderApi), vendor-id callback
// (MitevikMNCallbackResApi), user migration / CMS register (MitevikCognitoUserMigration, CmsRegister), offline
// course mapping (OfflineCourseMapping), the PSID callback (GET), and the ePMR notification relay. A post whose key it
// already holds answers "already exists" (the register API's answer for a known user), a new one "Saved Successfully".
using System.Text;
using System.Text.Json.Nodes;

public static class Website
{
    public class State
    {
        public readonly Dictionary<int, JsonObject> Products = new();
        public readonly Dictionary<string, JsonNode> Kept = new();   // kind/key -> last body
        public int Seq = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 10_000_000) * 10; // ids stay new across restarts
    }

    static bool Authorized(HttpRequest r)
    {
        var h = r.Headers.Authorization.ToString();
        if (!h.StartsWith("Basic ")) return false;
        try { var up = Encoding.UTF8.GetString(Convert.FromBase64String(h[6..])).Split(':', 2); return up.Length == 2 && up[0] != "" && up[1] != ""; }
        catch { return false; }
    }

    static JsonNode Parse(HttpRequest r) { try { return JsonNode.Parse(Journal.Body(r)); } catch { return null; } }

    static IResult Unprocessable(string m) => Results.Json(new { message = "Unprocessable Entity: " + m }, statusCode: 422);

    static string V(JsonNode n, string field) => (n?[field] is JsonArray a ? a.FirstOrDefault()?["value"] : n?[field]?["value"])?.ToString() ?? "";

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("website");

        // One URL for both create (no product_id) and update (product_id of a product it made).
        app.MapPost("/website/product", (HttpRequest r) =>
        {
            if (!Authorized(r)) return Results.Json(new { message = "Unauthorized" }, statusCode: 401);
            var b = Parse(r) as JsonObject;
            if (b == null) return Unprocessable("body must be a JSON object");
            var sku = V(b, "erp_sku");
            if (sku == "") return Unprocessable("erp_sku is required");
            lock (s)
            {
                bool update = int.TryParse(V(b, "product_id"), out var id);
                if (update && !s.Products.ContainsKey(id)) return Unprocessable("unknown product_id " + id);
                if (!update) id = ++s.Seq;
                var p = new JsonObject
                {
                    ["product_id"] = new JsonArray(new JsonObject { ["value"] = id }),
                    ["title"] = new JsonArray(new JsonObject { ["value"] = V(b, "display_title") == "" ? sku : V(b, "display_title") }),
                    ["erp_sku"] = new JsonArray(new JsonObject { ["value"] = sku }),
                    ["variations"] = new JsonArray(new JsonObject { ["target_id"] = id * 10 + 1, ["target_type"] = "commerce_product_variation", ["target_uuid"] = Guid.NewGuid().ToString() }),
                };
                s.Products[id] = p;
                return Results.Json(p, statusCode: update ? 200 : 201);
            }
        });

        // JSON posts kept by kind and the key field the website knows them by.
        foreach (var (kind, key) in new[] { ("concession", "concession_code"), ("postorder", "psid"), ("mncallback", "PSID"), ("usermigration", "email"), ("cmsregister", "email"), ("coursemapping", "psid") })
            app.MapPost("/website/" + kind, (HttpRequest r) =>
            {
                if (!Authorized(r)) return Results.Json(new { message = "Unauthorized" }, statusCode: 401);
                var b = Parse(r);
                var items = b is JsonArray a ? a.ToList() : new List<JsonNode> { b };
                if (b == null || items.Count == 0 || items.Any(i => string.IsNullOrEmpty(i?[key]?.ToString()))) return Unprocessable(key + " is required");
                bool known;
                lock (s) { known = items.Any(i => s.Kept.ContainsKey(kind + "/" + i[key])); foreach (var i in items) s.Kept[kind + "/" + i[key]] = i.DeepClone(); }
                return Results.Json(new { status = "success", kind, saved = items.Select(i => i[key].ToString()).ToArray(), message = known ? "Record already exists" : "Saved Successfully" });
            });

        // GET callback: the PSID of a voucher.
        app.MapGet("/website/psidupdate", (string vid, string PSID, string key) =>
            string.IsNullOrEmpty(vid) || string.IsNullOrEmpty(PSID) || string.IsNullOrEmpty(key) ? Results.Json(new { status = "failed", message = "vid, PSID and key are required" }, statusCode: 400)
            : Results.Json(new { status = "success", vid, PSID }));

        // ePMR: text/plain notification for a user's devices.
        app.MapPost("/epmr/notify", (HttpRequest r) =>
        {
            var b = Journal.Body(r);
            if (b.Trim() == "") return Results.Json(new { status = "failed", message = "empty notification" }, statusCode: 400);
            return Results.Json(new { status = "success", notificationId = Guid.NewGuid().ToString("N"), length = b.Length });
        });
    }
}
