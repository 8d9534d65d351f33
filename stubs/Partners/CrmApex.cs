// Stands in for the CRM's Apex REST services (/crm/services/apexrest/<Service>/) that the ISalesForce jobs
// call: Lead, upsertAccount, SFNonSFUser, StudentAddress, updateStudentInfo, UpdateProfile, UpdateStudentDetails,
// ANTHERegistration. Each item of the body (an object, an array or {"records":[...]}) is kept as a CRM record
// of the service's object type (Crm's record store): an item with the Id of a kept record updates it, any
// other item creates one. The answer is one {id, success, errors, sfdc_<type>_id of a new record, the item's own
// us_id / sfdc_sdid when it has them} per item (an array for an array body). A Lead whose AESL_LMS_USID__c is the USID of a
// kept Account (a student the CRM already has) is answered success false with that account as sfdc_account_id, so the
// caller opens the enquiry's opportunity under it.
using System.Text.Json.Nodes;

public static class CrmApex
{
    static readonly Dictionary<string, string> Types = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Lead"] = "Lead", ["upsertAccount"] = "Account", ["SFNonSFUser"] = "User", ["StudentAddress"] = "Address__c",
        ["updateStudentInfo"] = "Account", ["UpdateProfile"] = "Account", ["UpdateStudentDetails"] = "Account", ["ANTHERegistration"] = "Lead",
    };

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<Crm.State>("crm");
        app.MapPost("/crm/services/apexrest/{service}", (string service, HttpRequest r) =>
        {
            var a = r.Headers.Authorization.ToString();
            lock (s) if (!a.StartsWith("Bearer ") || !s.Tokens.ContainsKey(a[7..]))
                return Results.Json(new[] { new { message = "Session expired or invalid", errorCode = "INVALID_SESSION_ID" } }, statusCode: 401);
            if (!Types.TryGetValue(service, out var type))
                return Results.Json(new[] { new { message = "Could not find a match for URL", errorCode = "NOT_FOUND" } }, statusCode: 404);
            JsonNode body;
            try { body = JsonNode.Parse(Journal.Body(r)); } catch { body = null; }
            var items = body as JsonArray ?? body?["records"] as JsonArray;
            if (items == null && body is not JsonObject)
                return Results.Json(new[] { new { message = "The request body is not JSON", errorCode = "JSON_PARSER_ERROR" } }, statusCode: 400);
            var answers = new JsonArray();
            foreach (var item in items ?? new JsonArray(body.DeepClone()))
            {
                if (item is not JsonObject o) { answers.Add(Answer(null, "INVALID_INPUT", "Each item must be a JSON object")); continue; }
                var id = o["Id"]?.ToString();
                lock (s)
                {
                    if (id != null && s.Records.TryGetValue(id, out var rec))
                    {
                        foreach (var f in o) if (f.Key != "attributes") rec.Fields[f.Key] = f.Value?.DeepClone();
                        answers.Add(Answer(id, null, null));
                    }
                    else if (id != null) answers.Add(Answer(null, "NOT_FOUND", "No record with Id " + id));
                    else { var a2 = Answer(Crm.Insert(s, type, o), null, null); a2["sfdc_" + type.ToLowerInvariant() + "_id"] = a2["id"].ToString();
                        foreach (var k in new[] { "us_id", "sfdc_sdid" }) if (o[k] != null) a2[k] = o[k].DeepClone();
                        var usid = type == "Lead" ? o["AESL_LMS_USID__c"]?.ToString() : null;
                        var account = usid == null ? null : s.Records.FirstOrDefault(x => x.Value.Type == "Account" && x.Value.Fields["USID"]?.ToString() == usid).Key;
                        if (account != null) { a2["success"] = false; a2["sfdc_account_id"] = account; }
                        answers.Add(a2); }
                }
            }
            return Results.Json(items == null ? answers[0] : answers);
        });
    }

    static JsonObject Answer(string id, string code, string message) => new()
    {
        ["id"] = id, ["success"] = code == null,
        ["errors"] = code == null ? new JsonArray() : new JsonArray(new JsonObject { ["statusCode"] = code, ["message"] = message }),
    };
}
