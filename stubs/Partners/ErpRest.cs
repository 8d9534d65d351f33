// Stands in for the ERP's REST inbox that the fee-platform jobs post to (App.config ERPURL_*: Jodo, Paytm, ACE).
// POST /erp/{topic}, text/plain. An XML body (<CRoot><data_for>..</data_for><data_source>..</data_source>fields..</CRoot>)
// is a transaction: it is kept under a new receipt number, against the student its psid names, and answered
// <CRoot><status>SUCCESS</status><receipt_no>..</receipt_no>..</CRoot>. A JSON body {"psid":..} asks for the
// student: answered with the transactions kept for that psid, 404 when there are none.
using System.Text.Json.Nodes;
using System.Xml.Linq;

public static class ErpRest
{
    public class State { public readonly List<JsonObject> Receipts = new(); public long Seq; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("erp");
        IResult XmlFail(string msg) => Results.Text(new XElement("CRoot", new XElement("status", "FAILED"), new XElement("message", msg)).ToString(), "text/xml", statusCode: 400);

        app.MapPost("/erp/{topic}", (HttpRequest r, string topic) =>
        {
            var body = Journal.Body(r).Trim();
            if (body.StartsWith("<"))
            {
                XElement x;
                try { x = XDocument.Parse(body).Root; } catch (Exception e) { return XmlFail("not well-formed XML: " + e.Message); }
                if (x.Name != "CRoot" || string.IsNullOrEmpty((string)x.Element("data_for")) || string.IsNullOrEmpty((string)x.Element("data_source")))
                    return XmlFail("CRoot with data_for and data_source expected");
                var rec = new JsonObject { ["topic"] = topic };
                foreach (var e in x.Descendants().Where(e => !e.HasElements)) rec[e.Name.LocalName] = e.Value;
                var psid = x.Descendants().FirstOrDefault(e => e.Name.LocalName.Equals("psid", StringComparison.OrdinalIgnoreCase))?.Value;
                lock (s) { rec["receipt_no"] = $"RCPT{++s.Seq:D7}"; rec["psid"] = psid; s.Receipts.Add(rec); }
                return Results.Text(new XElement("CRoot", new XElement("status", "SUCCESS"), new XElement("receipt_no", (string)rec["receipt_no"]),
                    new XElement("psid", psid), new XElement("data_for", (string)x.Element("data_for"))).ToString(), "text/xml");
            }
            JsonObject q;
            try { q = JsonNode.Parse(body) as JsonObject; } catch { q = null; }
            var id = q?.FirstOrDefault(p => p.Key.Equals("psid", StringComparison.OrdinalIgnoreCase)).Value?.ToString();
            if (string.IsNullOrEmpty(id)) return Results.Json(new { status = "FAILED", message = "psid is required" }, statusCode: 400);
            JsonArray found;
            lock (s) found = new JsonArray(s.Receipts.Where(t => (string)t["psid"] == id).Select(t => t.DeepClone()).ToArray());
            if (found.Count == 0) return Results.Json(new { status = "FAILED", message = $"student {id} not found" }, statusCode: 404);
            return Results.Json(new JsonObject { ["status"] = "SUCCESS", ["psid"] = id, ["topic"] = topic, ["transactions"] = found });
        });
    }
}
