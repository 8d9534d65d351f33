// Stands in for the LeadSquared lead platform API (App.config LSAPI* keys, base /lsq/v2/): leads
// (LeadManagement.svc/Lead.Create, RetrieveLeadByPhoneNumber), lead activities (ProspectActivity.svc/Create),
// opportunity activities (OpportunityActivity.svc/Create, /Update) and the activity advanced search
// (ProspectActivity.svc/Activity/Retrieve/BySearchParameter: every "eq" row condition must hold; ActivityEvent
// matches the activity's event code, any other LSO one of its fields). Every call needs accessKey and secretKey
// in the query; posts of activities also the x-api-key header. Errors answer 500 {"Status":"Error",...}.
using System.Text.Json.Nodes;

public static class LeadSquared
{
    public class Activity { public string Id, ProspectId, OpportunityId; public int Event; public Dictionary<string, string> Fields = new(); }
    public class State { public readonly Dictionary<string, string> Leads = new(); public readonly List<Activity> Activities = new(); }

    // The platform's JSON keeps the property names as written (PascalCase).
    static IResult J(object o, int code = 200) => Results.Json(o, new System.Text.Json.JsonSerializerOptions(), statusCode: code);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("lsq");
        IResult Error(string m) => J(new { Status = "Error", ExceptionType = "MXInvalidInputException", ExceptionMessage = m }, 500);
        IResult Ok(string id) => J(new { Status = "Success", Message = new { Id = id } });
        bool Keys(HttpRequest r, bool apiKey) => r.Query["accessKey"].ToString() != "" && r.Query["secretKey"].ToString() != "" && (!apiKey || r.Headers["x-api-key"].ToString() != "");
        void Flatten(JsonNode fields, Dictionary<string, string> into)
        {
            foreach (var f in fields?.AsArray() ?? new JsonArray()) { if ((string)f["SchemaName"] is string n) into[n] = (string)f["Value"]; Flatten(f["Fields"], into); }
        }
        var lsq = app.MapGroup("/lsq/v2");
        lsq.MapPost("/LeadManagement.svc/Lead.Create", (HttpRequest r) =>
        {
            if (!Keys(r, false)) return Error("Invalid keys");
            var phone = JsonNode.Parse(Journal.Body(r)).AsArray().FirstOrDefault(a => (string)a["Attribute"] == "Phone")?["Value"]?.ToString();
            if (string.IsNullOrEmpty(phone)) return Error("Phone is required");
            var id = Guid.NewGuid().ToString();
            lock (s) s.Leads[id] = phone;
            return Ok(id);
        });
        lsq.MapGet("/LeadManagement.svc/RetrieveLeadByPhoneNumber", (HttpRequest r, string phone) =>
        {
            if (!Keys(r, false)) return Error("Invalid keys");
            lock (s) return J(s.Leads.Where(l => l.Value == phone).Select(l => new { ProspectID = l.Key, Phone = l.Value }).ToArray());
        });
        foreach (var path in new[] { "/ProspectActivity.svc/Create", "/OpportunityActivity.svc/Create" })
            lsq.MapPost(path, (HttpRequest r) =>
            {
                if (!Keys(r, true)) return Error("Invalid keys");
                var b = JsonNode.Parse(Journal.Body(r));
                var a = new Activity { Id = Guid.NewGuid().ToString(), ProspectId = (string)b["RelatedProspectId"], OpportunityId = (string)b["RelatedOpportunityId"], Event = (int?)b["ActivityEvent"] ?? 0 };
                Flatten(b["Fields"], a.Fields);
                lock (s)
                {
                    if (a.ProspectId == null || !s.Leads.ContainsKey(a.ProspectId)) return Error("Lead does not exist");
                    s.Activities.Add(a);
                }
                return Ok(a.Id);
            });
        lsq.MapPost("/OpportunityActivity.svc/Update", (HttpRequest r) =>
        {
            if (!Keys(r, true)) return Error("Invalid keys");
            var b = JsonNode.Parse(Journal.Body(r));
            lock (s)
            {
                var a = s.Activities.FirstOrDefault(x => x.Id == (string)b["ProspectActivityId"]);
                if (a == null) return Error("Activity does not exist");
                Flatten(b["Fields"], a.Fields);
                return Ok(a.Id);
            }
        });
        lsq.MapPost("/ProspectActivity.svc/Activity/Retrieve/BySearchParameter", (HttpRequest r) =>
        {
            if (!Keys(r, false)) return Error("Invalid keys");
            var b = JsonNode.Parse(Journal.Body(r));
            // Only row conditions whose Operator is "eq" and whose LSO_Type is not DateTime are
            // kept, and every other condition, such as a date range, is dropped. So this stub can
            // return activities that the LeadSquared advanced search would leave out under those
            // conditions.
            var conds = JsonNode.Parse((string)b["AdvancedSearch"])["Conditions"].AsArray().SelectMany(c => c["RowCondition"].AsArray())
                .Where(c => (string)c["Operator"] == "eq" && (string)c["LSO_Type"] != "DateTime").Select(c => ((string)c["LSO"], (string)c["RSO"])).ToList();
            lock (s)
            {
                var found = s.Activities.Where(a => conds.All(c => c.Item1 == "ActivityEvent" ? a.Event.ToString() == c.Item2 : a.Fields.GetValueOrDefault(c.Item1) == c.Item2)).ToList();
                return J(new { RecordCount = found.Count, List = found.Select(a => new { ProspectActivityId = a.Id, RelatedProspectId = a.ProspectId, ActivityEvent = a.Event.ToString() }) });
            }
        });
    }
}
