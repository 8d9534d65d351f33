// Stands in for the CRM's Apex REST service ExamRegistrationDetails (SalesForceBL.CallExamDetailsAPI: POST
// <instance_url>/services/apexrest/ExamRegistrationDetails with the CRM token, body [{Rollno, Examdate}]). It answers
// the CRM's exam registration records (sObject EVTELIO_Exam_Registration__c, kept by the CRM stand-in in Crm.cs) of
// each roll number (and exam date when given), as the Apex class does: the serialised list as one JSON string.
using System.Text.Json.Nodes;

public static class ExamRegistration
{
    const string Type = "EVTELIO_Exam_Registration__c";

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<Crm.State>("crm");
        app.MapPost("/crm/services/apexrest/ExamRegistrationDetails", (HttpRequest r) =>
        {
            var a = r.Headers.Authorization.ToString();
            lock (s) if (!a.StartsWith("Bearer ") || !s.Tokens.ContainsKey(a[7..]))
                return Results.Json(new[] { new { message = "Session expired or invalid", errorCode = "INVALID_SESSION_ID" } }, statusCode: 401);
            if (JsonNode.Parse(Journal.Body(r)) is not JsonArray asked) return Results.Json(new[] { new { message = "A list of {Rollno, Examdate} is expected", errorCode = "JSON_PARSER_ERROR" } }, statusCode: 400);
            var list = new JsonArray();
            lock (s)
                foreach (var q in asked)
                    foreach (var rec in s.Records.Where(x => x.Value.Type == Type && (string)x.Value.Fields["EVTELIO_Roll_No__c"] == (string)q["Rollno"]
                        && (string.IsNullOrEmpty((string)q["Examdate"]) || (string)x.Value.Fields["EVTELIO_Date_of_Exam__c"] == (string)q["Examdate"])))
                    {
                        var o = new JsonObject { ["attributes"] = new JsonObject { ["type"] = Type, ["url"] = $"/services/data/v52.0/sobjects/{Type}/{rec.Key}" }, ["Id"] = rec.Key };
                        foreach (var f in rec.Value.Fields) o[f.Key] = f.Value?.DeepClone();
                        list.Add(o);
                    }
            return Results.Json(list.ToJsonString());
        });
    }
}
