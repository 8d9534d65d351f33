// Stands in for the website's LMS lead call-back page (App.config CallBAckUrlAntheLead, key CallBAckUrlAntheLeadKey):
// LorrinexCommonBL.ResponseByCallBack GETs ...?vid=<voucher>&luid=<LMS USID>&suid=<SDID>&key=<key>; the page keeps
// the LMS ids against the voucher and answers with what it stored.
public static class LeadCallback
{
    public class State { public readonly Dictionary<string, (string Usid, string Sdid, int Calls)> Vouchers = new(); }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("leadcallback");
        var key = app.Configuration["LeadCallbackKey"] ?? "dev-CallBAckUrlAntheLeadKey";
        app.MapGet("/leadcallback/lms_update.php", (HttpRequest r) =>
        {
            string Q(string k) => r.Query[k].ToString();
            if (Q("key") != key) return Results.Json(new { status = "error", message = "invalid key" }, statusCode: 401);
            if (Q("vid") == "" || Q("luid") == "") return Results.Json(new { status = "error", message = "vid and luid are required" }, statusCode: 400);
            int calls;
            lock (s) { calls = (s.Vouchers.TryGetValue(Q("vid"), out var v) ? v.Calls : 0) + 1; s.Vouchers[Q("vid")] = (Q("luid"), Q("suid"), calls); }
            return Results.Json(new { status = "success", vid = Q("vid"), luid = Q("luid"), suid = Q("suid"), message = calls == 1 ? "lead updated" : "lead updated again" });
        });
    }
}
