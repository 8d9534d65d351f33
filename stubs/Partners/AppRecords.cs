// Stands in for the CRM's Apex REST service fetchAppRecords (SalesForceBL.GetSSAONameForCRPOrder: GET
// <instance_url>/services/apexrest/fetchAppRecords/<appId> with the CRM token). It finds the application
// (sObject EVTELIO_Application__c kept by the CRM stand-in in Crm.cs, by its Id or its EVTELIO_Order_ID__c) and answers
// {status (true/false), MKPersonEmplID, message}: the employee id of the sales officer on the application.
using System.Text.Json.Nodes;

public static class AppRecords
{
    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<Crm.State>("crm");
        app.MapGet("/crm/services/apexrest/fetchAppRecords/{appId}", (string appId, HttpRequest r) =>
        {
            var a = r.Headers.Authorization.ToString();
            lock (s)
            {
                if (!a.StartsWith("Bearer ") || !s.Tokens.ContainsKey(a[7..]))
                    return Results.Json(new[] { new { message = "Session expired or invalid", errorCode = "INVALID_SESSION_ID" } }, statusCode: 401);
                var rec = s.Records.FirstOrDefault(x => x.Value.Type == "EVTELIO_Application__c" && (x.Key == appId || (string)x.Value.Fields["EVTELIO_Order_ID__c"] == appId));
                if (rec.Key == null) return Results.Json(new { status = false, MKPersonEmplID = (string)null, message = "No application " + appId });
                return Results.Json(new { status = true, MKPersonEmplID = (string)rec.Value.Fields["MKPersonEmplID__c"], message = "" });
            }
        });
    }
}
