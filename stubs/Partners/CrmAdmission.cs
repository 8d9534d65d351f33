// Stands in for the CRM's admission Apex REST services that the Iklt admission jobs call (bearer token from the
// CRM stand-in's OAuth endpoint, records in its record store): GetAdmissionData/ answers the admission form
// (record type AdmissionForm__c) whose PaymentLinkId the body names; Profile writes each {Profile:[...]} entry's
// fields onto the Account its AccountId names; GetUSIDSDIDFromSF answers the USID/SDID/PSID fields of the record whose
// Mobile is the body's Mobile ("null" for each when there is none); AdmissionAPIIW keeps an admission form (the Account, an
// Opportunity per product, the form under its Paymnent_Link_Id) and answers [{us_id, success, message, account_id, product_details}].
using System.Text.Json.Nodes;

public static class CrmAdmission
{
    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<Crm.State>("crm");
        bool Authorized(HttpRequest r)
        {
            var a = r.Headers.Authorization.ToString();
            lock (s) return a.StartsWith("Bearer ") && s.Tokens.ContainsKey(a[7..]);
        }
        IResult Error(int status, string code, string message) => Results.Json(new[] { new { message, errorCode = code } }, statusCode: status);

        app.MapPost("/crm/services/apexrest/GetAdmissionData", (HttpRequest r) =>
        {
            if (!Authorized(r)) return Error(401, "INVALID_SESSION_ID", "Session expired or invalid");
            string link;
            try { link = JsonNode.Parse(Journal.Body(r))?["PaymentLinkId"]?.ToString(); } catch { return Error(400, "JSON_PARSER_ERROR", "The request body is not JSON"); }
            if (string.IsNullOrEmpty(link)) return Error(400, "REQUIRED_FIELD_MISSING", "PaymentLinkId is required");
            lock (s)
            {
                var form = s.Records.Values.FirstOrDefault(x => x.Type == "AdmissionForm__c" && x.Fields["PaymentLinkId"]?.ToString() == link);
                return form.Fields == null ? Error(404, "NOT_FOUND", "No admission form for payment link " + link) : Results.Json(form.Fields);
            }
        });

        app.MapPost("/crm/services/apexrest/GetUSIDSDIDFromSF", (HttpRequest r) =>
        {
            if (!Authorized(r)) return Error(401, "INVALID_SESSION_ID", "Session expired or invalid");
            string mobile;
            try { mobile = JsonNode.Parse(Journal.Body(r))?["Mobile"]?.ToString(); } catch { return Error(400, "JSON_PARSER_ERROR", "The request body is not JSON"); }
            lock (s)
            {
                var f = s.Records.Values.Select(x => x.Fields).FirstOrDefault(x => !string.IsNullOrEmpty(mobile) && x["Mobile"]?.ToString() == mobile && x["SDID"] != null);
                string V(string k) => f?[k]?.ToString() is { Length: > 0 } v ? v : "null";
                return Results.Json(new { USID = V("USID"), SDID = V("SDID"), PSID = V("PSID") });
            }
        });

        app.MapPost("/crm/services/apexrest/AdmissionAPIIW", (HttpRequest r) =>
        {
            if (!Authorized(r)) return Error(401, "INVALID_SESSION_ID", "Session expired or invalid");
            JsonObject form;
            try { form = JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { form = null; }
            var usid = form?["USID"]?.ToString() ?? "";
            var products = (form?["ProductDetails"] as JsonArray)?.OfType<JsonObject>().ToList();
            if (usid == "" || products == null || products.Count == 0 || products.Any(p => string.IsNullOrEmpty(p["SDID"]?.ToString())))
                return Results.Json(new[] { new { us_id = usid, success = false, message = "USID and a SDID for every product are required", account_id = (string)null } });
            lock (s)
            {
                var account = s.Records.FirstOrDefault(x => x.Value.Type == "Account" && x.Value.Fields["USID"]?.ToString() == usid).Key;
                if (account == null) account = Crm.Insert(s, "Account", new JsonObject { ["USID"] = usid, ["FirstName"] = form["FirstName"]?.ToString(), ["LastName"] = form["LastName"]?.ToString(), ["Mobile"] = form["Mobile"]?.ToString() });
                var details = products.Select(p => new { sd_id = p["SDID"].ToString(), opportunity_id = Crm.Insert(s, "Opportunity", new JsonObject { ["AccountId"] = account, ["SDID"] = p["SDID"].ToString(), ["ProductId"] = p["ProductId"]?.ToString() }), message = "Success" }).ToList();
                var kept = (JsonObject)form.DeepClone(); kept["PaymentLinkId"] = form["Paymnent_Link_Id"]?.ToString(); kept["AccountId"] = account;
                Crm.Insert(s, "AdmissionForm__c", kept);
                return Results.Json(new[] { new { us_id = usid, success = true, message = "Success", account_id = account, product_details = details } });
            }
        });

        app.MapPost("/crm/services/apexrest/Profile", (HttpRequest r) =>
        {
            if (!Authorized(r)) return Error(401, "INVALID_SESSION_ID", "Session expired or invalid");
            JsonArray items;
            try { items = JsonNode.Parse(Journal.Body(r))?["Profile"] as JsonArray; } catch { items = null; }
            if (items == null) return Error(400, "JSON_PARSER_ERROR", "Profile list expected");
            var answers = new JsonArray();
            lock (s)
                foreach (var p in items.OfType<JsonObject>())
                {
                    var id = p["AccountId"]?.ToString() ?? "";
                    var ok = s.Records.TryGetValue(id, out var acc) && acc.Type == "Account";
                    if (ok) foreach (var f in p) if (f.Key != "AccountId") acc.Fields[f.Key] = f.Value?.DeepClone();
                    answers.Add(new JsonObject { ["id"] = id, ["success"] = ok, ["errors"] = ok ? new JsonArray() : new JsonArray(new JsonObject { ["statusCode"] = "NOT_FOUND", ["message"] = "No account " + id }) });
                }
            return Results.Json(answers);
        });
    }
}
