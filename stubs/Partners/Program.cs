// Partner stand-in: one web program on 127.0.0.1:8090 standing in for the partner HTTP APIs that the
// IxriDor jobs call (CRM REST + OAuth, SMS gateway, short-URL service so far; see each family's file).
//
// How to add a partner family (one file per family, e.g. Crm.cs, Sms.cs, ShortUrl.cs):
//  1. Write `static class <Family> { public static void Map(WebApplication app, Journal j) { ... } }`
//     with its routes under "/<partner>/..." (the first path segment names the partner in the journal).
//  2. Keep its state in `j.State<T>("<partner>")` (one in-memory object per partner) and answer from the
//     request and that state, in the shape the calling code reads (no fixed answers).
//  3. Add one `<Family>.Map(app, j);` line below, and point the family's App.config keys at
//     http://127.0.0.1:8090/<partner>/... .
// Every request is journaled before it reaches a route (partner, method, path, query, headers of interest,
// body): GET /_received?partner=<name> returns them as a JSON array, DELETE /_received clears them.
// A request no route matches is journaled too and answered 404, so a test can see what the code called.
// Run: dotnet run --project stubs/Partners  (or dotnet stubs/Partners/bin/Debug/net10.0/Partners.dll);
// it listens on http://127.0.0.1:8090 unless --urls says otherwise.
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:8090");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping);
var app = builder.Build();
var j = new Journal();

app.Use(async (ctx, next) =>
{
    if (!ctx.Request.Path.StartsWithSegments("/_received")) await j.Record(ctx.Request);
    // A 204 answer goes out a little later than at once: on loopback, Mono's HttpWebRequest (the program's client) now
    // and then fails a request whose bodiless answer is read before it has marked the request body as written.
    ctx.Response.OnStarting(() => ctx.Response.StatusCode == 204 ? Task.Delay(50) : Task.CompletedTask);
    await next();
});
app.MapGet("/_received", (string partner = null) => Results.Json(j.Entries(partner)));
app.MapDelete("/_received", () => { j.Clear(); return Results.NoContent(); });
app.MapFallback((HttpRequest r) => Results.Json(new { error = "no stand-in route", method = r.Method, path = r.Path.Value }, statusCode: 404));

Crm.Map(app, j);
CrmApex.Map(app, j);
HelpDesk.Map(app, j);
Sms.Map(app, j);
ShortUrl.Map(app, j);
Graph.Map(app, j);
Bfl.Map(app, j);
Payments.Map(app, j);
LeadCallback.Map(app, j);
Zoho.Map(app, j);
Daffodil.Map(app, j);
LearnTron.Map(app, j);
ErpRest.Map(app, j);
FaceReco.Map(app, j);
Aiats.Map(app, j);
ErpSoap.Map(app, j);
DorveFen.Map(app, j);
Lms.Map(app, j);
Educatorcom.Map(app, j);
Smtp.Start(j, int.Parse(app.Configuration["smtpport"] ?? "2525"));
ScoreTool.Map(app, j);
ResultWeb.Map(app, j);
ResultCache.Map(app, j);
TestBook.Map(app, j);
LeadSquared.Map(app, j);
ExamRegistration.Map(app, j);
AppRecords.Map(app, j);
Website.Map(app, j);
Soais.Map(app, j);
Meritnation.Map(app, j);
CrmAdmission.Map(app, j);
WizIq.Map(app, j);

app.Run();

/// <summary>The request journal and the per-partner in-memory state.</summary>
public class Journal
{
    static readonly string[] Headers = { "Authorization", "Content-Type", "SOAPAction", "AccessToken", "Ocp-Apim-Subscription-Key" };
    readonly List<JsonObject> entries = new();
    readonly Dictionary<string, object> state = new();

    public T State<T>(string partner) where T : new()
    {
        lock (state) { if (!state.TryGetValue(partner, out var s)) state[partner] = s = new T(); return (T)s; }
    }

    public async Task Record(HttpRequest r)
    {
        r.EnableBuffering();
        var body = await new StreamReader(r.Body).ReadToEndAsync();
        r.Body.Position = 0;
        r.HttpContext.Items["body"] = body;
        var h = new JsonObject();
        foreach (var n in Headers) if (r.Headers.TryGetValue(n, out var v)) h[n] = v.ToString();
        var e = new JsonObject
        {
            ["partner"] = r.Path.Value.Split('/', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "",
            ["method"] = r.Method, ["path"] = r.Path.Value, ["query"] = r.QueryString.Value, ["headers"] = h,
            ["body"] = body, ["at"] = DateTime.UtcNow.ToString("o"),
        };
        lock (entries) entries.Add(e);
    }

    public JsonArray Entries(string partner)
    {
        lock (entries)
            return new JsonArray(entries.Where(e => partner == null || (string)e["partner"] == partner).Select(e => e.DeepClone()).ToArray());
    }

    public void Clear() { lock (entries) entries.Clear(); }

    /// <summary>Journals what reached a stand-in by another protocol than HTTP (the mail server).</summary>
    public void Add(JsonObject e) { lock (entries) entries.Add(e); }

    /// <summary>The request body as read by the journal.</summary>
    public static string Body(HttpRequest r) => r.HttpContext.Items["body"] as string ?? "";
}
