// Stands in for the DorveFen learning platform's API (App.config DOMAIN = /DOMAIN/) that DorveFenApi calls
// through URLUtils: every call carries ?accesskey=<APPKEY>&timestamp=<unix s>&authtoken=<HMAC-SHA1 of
// METHOD+path?accesskey..&timestamp.. under APPSECRET, hex digits written as decimals>, checked here.
// Users (createuser, getuserinfo, login/user, update/username, map/ssousername), products (create/product) and subscriptions
// (offline/subscription, user/product/unsubscribe) are kept in memory.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

public static class DorveFen
{
    public class State
    {
        public readonly Dictionary<string, JsonObject> Users = new();       // uid -> user
        public readonly Dictionary<string, JsonObject> Products = new();    // sku -> product
        public readonly HashSet<(string Uid, string Sku)> Subscriptions = new();
        public long Seq = 1000;
    }

    // The key and secret the program is registered with (its App.config APPKEY / APPSECRET).
    const string AppKey = "dev-APPKEY", AppSecret = "dev-APPSECRET";

    static string F(JsonObject o, params string[] keys) =>
        o?.FirstOrDefault(p => keys.Contains(p.Key, StringComparer.OrdinalIgnoreCase) && p.Value != null).Value?.ToString() ?? "";

    static string Token(string message) =>
        string.Concat(Convert.ToHexString(HMACSHA1.HashData(Encoding.UTF8.GetBytes(AppSecret), Encoding.UTF8.GetBytes(message))).ToLowerInvariant()
            .Select(c => Convert.ToInt32(c.ToString(), 16).ToString()));

    static IResult Err(int status, string message) => Results.Json(new { status = "error", message }, statusCode: status);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("DOMAIN");
        var api = app.MapGroup("/DOMAIN/api").AddEndpointFilter(async (ctx, next) =>
        {
            var r = ctx.HttpContext.Request;
            var q = r.QueryString.Value ?? "";
            int at = q.IndexOf("&authtoken=", StringComparison.Ordinal);
            if (r.Query["accesskey"] != AppKey || at < 0) return Err(401, "accesskey or authtoken missing");
            if (!long.TryParse(r.Query["timestamp"], out var ts) || Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - ts) > 300) return Err(401, "timestamp expired");
            if (r.Query["authtoken"] != Token(r.Method + r.Path.Value["/DOMAIN".Length..] + q[..at])) return Err(401, "authtoken does not match");
            try { var t = Journal.Body(r); ctx.HttpContext.Items["json"] = t == "" ? null : JsonNode.Parse(t) as JsonObject; } catch { return Err(400, "body is not JSON"); }
            return await next(ctx);
        });
        JsonObject Body(HttpRequest r) => r.HttpContext.Items["json"] as JsonObject;
        JsonObject User(string name) => s.Users.Values.FirstOrDefault(u => name != "" && (F(u, "username") == name || F(u, "email") == name));

        api.MapPost("/createuser", (HttpRequest r) =>
        {
            var b = Body(r);
            string name = F(b, "username"), email = F(b, "email");
            if (name == "" || email == "" || F(b, "password") == "") return Err(400, "username, email and password are required");
            lock (s)
            {
                if (User(name) != null || User(email) != null) return Err(409, "user already exists");
                var uid = (++s.Seq).ToString();
                var u = new JsonObject { ["uid"] = uid, ["username"] = name, ["email"] = email, ["password"] = F(b, "password"), ["mobile"] = F(b, "mobile"),
                    ["groups"] = F(b, "groups"), ["stream"] = F(b, "stream"), ["LoginVia"] = F(b, "sso_username") != "" ? "sso" : "email" };
                s.Users[uid] = u;
                return Results.Json(new[] { new { uid, username = name, email, LoginVia = (string)u["LoginVia"] } });
            }
        });

        api.MapPost("/login/user", (HttpRequest r) =>
        {
            var b = Body(r);
            lock (s)
            {
                var u = User(F(b, "username")) ?? User(F(b, "email"));
                if (u == null || F(u, "password") != F(b, "password")) return Err(401, "invalid username or password");
                var subs = s.Subscriptions.Where(x => x.Uid == F(u, "uid")).Select(x => x.Sku).ToArray();
                return Results.Json(new[] { new { uid = F(u, "uid"), username = F(u, "username"), email = F(u, "email"), status = "1", groups = new[] { F(u, "groups") }, products = subs } });
            }
        });

        api.MapGet("/getuserinfo", (string email = null) =>
        {
            lock (s)
                return User(email ?? "") is JsonObject u ? Results.Json(new[] { new { uid = F(u, "uid"), username = F(u, "username"), email = F(u, "email"), LoginVia = F(u, "LoginVia") } })
                    : Err(404, "no user " + email);
        });

        // By uid (MapUserSSO) or by psid, the username or e-mail (MapUserSSOPsid).
        api.MapPost("/map/ssousername", (HttpRequest r) =>
        {
            var b = Body(r);
            string sso = F(b, "sso_username"), key = F(b, "uid") != "" ? F(b, "uid") : F(b, "psid");
            if (sso == "" || key == "") return Err(400, "uid or psid and sso_username are required");
            lock (s)
            {
                var u = s.Users.TryGetValue(key, out var x) ? x : User(key);
                if (u == null) return Err(404, "no user " + key);
                u["sso_username"] = sso; u["LoginVia"] = "sso";
                return Results.Json(new { status = "mapped", uid = F(u, "uid"), sso_username = sso });
            }
        });

        api.MapPost("/update/username", (HttpRequest r) =>
        {
            var b = Body(r);
            string uid = F(b, "uid"), psid = F(b, "psid");
            if (uid == "" || psid == "") return Err(400, "psid and uid are required");
            lock (s)
            {
                if (!s.Users.TryGetValue(uid, out var u)) return Err(404, "no user " + uid);
                if (User(psid) is JsonObject o && o != u) return Err(409, "username taken");
                u["username"] = psid;
                return Results.Json(new { status = "updated", uid, username = psid });
            }
        });

        api.MapPost("/create/product", (HttpRequest r) =>
        {
            var b = Body(r);
            string sku = F(b, "product_sku", "sku"), title = F(b, "title", "name", "product_name");
            if (sku == "" || title == "") return Err(400, "product_sku and title are required");
            lock (s)
            {
                if (s.Products.ContainsKey(sku)) return Err(409, "product " + sku + " exists");
                var nid = (++s.Seq).ToString();
                s.Products[sku] = new JsonObject { ["nid"] = nid, ["product_sku"] = sku, ["title"] = title };
                return Results.Json(new { status = "created", nid, product_sku = sku, title });
            }
        });

        api.MapPost("/offline/subscription", (HttpRequest r) =>
        {
            var b = Body(r);
            string sku = F(b, "product_sku"), id = F(b, "product_id");
            lock (s)
            {
                var u = User(F(b, "username"));
                if (u == null) return Err(404, "no user " + F(b, "username"));
                var p = s.Products.TryGetValue(sku, out var x) ? x : s.Products.Values.FirstOrDefault(v => id != "" && F(v, "nid") == id);
                if (p == null) return Err(404, "no product " + sku);
                s.Subscriptions.Add((F(u, "uid"), F(p, "product_sku")));
                return Results.Json(new { status = "subscribed", uid = F(u, "uid"), product_sku = F(p, "product_sku"), nid = F(p, "nid") });
            }
        });

        api.MapPost("/user/product/unsubscribe", (HttpRequest r) =>
        {
            var b = Body(r);
            lock (s)
            {
                var u = User(F(b, "username"));
                if (u == null) return Err(404, "no user " + F(b, "username"));
                if (!s.Subscriptions.Remove((F(u, "uid"), F(b, "product_sku")))) return Err(404, "not subscribed to " + F(b, "product_sku"));
                return Results.Json(new { status = "unsubscribed", uid = F(u, "uid"), product_sku = F(b, "product_sku") });
            }
        });
    }
}
