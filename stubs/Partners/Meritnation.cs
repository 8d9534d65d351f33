// Stands in for the learning platform "MN" (Meritnation) API that MNFunction calls with Basic authentication
// (App.config MNUserPWD "user:password"): user creation (MNUserCreation), product subscription
// (ProductSubscriptionMN) and product creation (MNProductCreation). Answers
// {status, response_code, message, data{...}} / {..., error{code, message}} as the MN view models read them.
using System.Text;
using System.Text.Json.Nodes;

public static class Meritnation
{
    public class State
    {
        public readonly Dictionary<string, JsonNode> Users = new();          // mnUid -> user
        public readonly Dictionary<string, string> ByName = new();           // username -> mnUid
        public readonly Dictionary<string, JsonNode> Products = new();       // mnSku -> product
        public readonly Dictionary<string, JsonNode> Subscriptions = new();  // subscriptionId -> request
        public long Seq = 5000;
    }

    static IResult Ok(string message, object data) => Results.Json(new { status = 1, response_code = 200, message, data });
    static IResult Fail(int code, string message) => Results.Json(new { status = 0, response_code = code, message, error = new { code, message } }, statusCode: code);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("mn");
        JsonNode Body(HttpRequest r)
        {
            var h = r.Headers.Authorization.ToString();
            // Any Base64 user:password passes here, while the real API checks the credentials.
            try { if (!h.StartsWith("Basic ") || !Encoding.UTF8.GetString(Convert.FromBase64String(h[6..])).Contains(':')) return null; return JsonNode.Parse(Journal.Body(r)); }
            catch { return null; }
        }
        string F(JsonNode b, string k) => b?[k]?.ToString() ?? "";

        app.MapPost("/mn/user", (HttpRequest r) =>
        {
            var b = Body(r);
            if (b == null) return Fail(401, "authorization or body invalid");
            if (F(b, "username") == "" || F(b, "email") == "") return Fail(422, "username and email are required");
            lock (s)
            {
                if (!s.ByName.TryGetValue(F(b, "username"), out var uid)) s.ByName[F(b, "username")] = uid = "MN" + ++s.Seq;
                s.Users[uid] = b.DeepClone();
                return Ok("user created", new { message = "user created", mnUid = uid });
            }
        });

        app.MapPost("/mn/subscription", (HttpRequest r) =>
        {
            var b = Body(r);
            if (b == null) return Fail(401, "authorization or body invalid");
            lock (s)
            {
                if (!s.Users.ContainsKey(F(b, "mnUid"))) return Fail(404, "unknown mnUid");
                if (F(b, "mnSku") == "") return Fail(422, "mnSku is required");
                var id = "SUB" + ++s.Seq;
                s.Subscriptions[id] = b.DeepClone();
                return Ok("subscribed", new { message = "subscribed", subscriptionId = id });
            }
        });

        app.MapPost("/mn/product", (HttpRequest r) =>
        {
            var b = Body(r);
            if (b == null) return Fail(401, "authorization or body invalid");
            var sku = F(b, "mnSku");
            if (sku == "") return Fail(422, "mnSku is required");
            lock (s) { var created = !s.Products.ContainsKey(sku); s.Products[sku] = b.DeepClone(); return Ok(created ? "product created" : "product updated", new { message = "saved", mnSku = sku }); }
        });
    }
}
