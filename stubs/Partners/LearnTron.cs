// Stands in for the learning platform's master-data API that the LearnTron jobs call (App.config
// LearnTronBatchCreationApi, LearnTronBatchUpdationApi, LearnTronProgramUpdateApi, LearnTronSubjectUpdateApi),
// header Learntron-Api-Token. POST /learntron/{batch|program|subject}/{create|update} with a JSON object keyed
// by <Kind>Code (BatchCode, ProgramCode, SubjectCode). A batch is created once and updated after; programs and
// subjects are created or updated. Answers {"status":"Success",..,"record":..} or {"status":"Failed","message":..}.
// UpdateBatchMitevik's batch calls: batch/update with a list of {batchId, batchName} answers [{batchId, batchName, isFound}]
// for the batches held (by id); batch/create with {courseName, batchName, subjects:[{subjectName}]} makes a course and one
// batch per subject, held after, and answers {courseId, course_name, subjects:[{subjectName, batchName, batchId}]}.
// Learners (LearntronFunction, App.config keys of the same names): leantron_service_url_generateapi issues a token
// (header Learntron-Access-Key = leantron_api_key) that the other calls carry in learntron-api-token; create_user,
// get_user_by_email, validate_User_By_Email and Get_Authenticated_Url_For_User ({"stringParameter":..}), map_ssoId_forUsers
// (SSO id kept in the field ssoUdfId names, as create_user's organizationalMetaDataFields do), map_user_to_batches (by
// userName) and map_user_to_batches_SSO (by that field's value); users in memory.
using System.Text.Json.Nodes;

public static class LearnTron
{
    public class State { public readonly Dictionary<string, JsonObject> Records = new(), Users = new(); public readonly HashSet<string> Tokens = new(); public long Seq; }
    const string ApiKey = "dev-leantron_api_key";

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("learntron");
        IResult Fail(int status, string msg) => Results.Json(new { status = "Failed", message = msg }, statusCode: status);

        app.MapPost("/learntron/{kind:regex(^(batch|program|subject)$)}/{action:regex(^(create|update)$)}", (HttpRequest r, string kind, string action) =>
        {
            if (string.IsNullOrEmpty(r.Headers["Learntron-Api-Token"])) return Fail(401, "Learntron-Api-Token missing");
            JsonNode n;
            try { n = JsonNode.Parse(Journal.Body(r)); } catch { n = null; }
            // UpdateBatchMitevik's forms: a list of {batchId, batchName} to update, and a course batch with its subjects to create.
            if (kind == "batch" && action == "update" && n is JsonArray list) lock (s) return Results.Json(new JsonArray(list.OfType<JsonObject>().Select(b =>
            {
                var rec = s.Records.Where(x => x.Key.StartsWith("batch:")).Select(x => x.Value).FirstOrDefault(x => (long)x["id"] == (long)b["batchId"]);
                if (rec != null) rec["batchName"] = b["batchName"]?.DeepClone();
                return (JsonNode)new JsonObject { ["batchId"] = (long)b["batchId"], ["batchName"] = rec?["batchName"]?.DeepClone(), ["isFound"] = rec != null };
            }).ToArray()));
            var o = n as JsonObject;
            if (o == null) return Fail(400, "a JSON object is expected");
            if (kind == "batch" && action == "create" && o["subjects"] is JsonArray subjects) lock (s)
            {
                var course = ++s.Seq;
                return Results.Json(new JsonObject { ["courseId"] = course, ["course_name"] = o["courseName"]?.DeepClone(), ["subjects"] = new JsonArray(subjects.OfType<JsonObject>().Select(x =>
                {
                    var b = new JsonObject { ["id"] = ++s.Seq, ["courseId"] = course, ["batchName"] = o["batchName"]?.DeepClone(), ["subjectName"] = x["subjectName"]?.DeepClone() };
                    s.Records["batch:" + b["id"]] = b;
                    return (JsonNode)new JsonObject { ["subjectName"] = x["subjectName"]?.DeepClone(), ["batchName"] = o["batchName"]?.DeepClone(), ["batchId"] = b["id"]!.DeepClone() };
                }).ToArray()) });
            }
            var keyName = char.ToUpper(kind[0]) + kind[1..] + "Code";
            var code = o.FirstOrDefault(p => p.Key.Equals(keyName, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
            if (string.IsNullOrEmpty(code)) return Fail(400, keyName + " is required");
            lock (s)
            {
                var exists = s.Records.TryGetValue(kind + ":" + code, out var rec);
                if (kind == "batch" && action == "create" && exists) return Fail(409, $"Batch {code} already exists");
                if (kind == "batch" && action == "update" && !exists) return Fail(404, $"Batch {code} not found");
                rec ??= new JsonObject { ["id"] = ++s.Seq };
                foreach (var p in o) rec[p.Key] = p.Value?.DeepClone();
                s.Records[kind + ":" + code] = rec;
                return Results.Json(new JsonObject { ["status"] = "Success", ["message"] = $"{keyName} {code} {(exists ? "updated" : "created")}", ["record"] = rec.DeepClone() });
            }
        });

        app.MapGet("/learntron/leantron_service_url_generateapi/", (HttpRequest r) =>
        {
            if (r.Headers["Learntron-Access-Key"] != ApiKey) return Fail(401, "Learntron-Access-Key is wrong");
            var t = Guid.NewGuid().ToString("N");
            lock (s) s.Tokens.Add(t);
            return Results.Json(t);
        });
        string host = "";
        // A learner call: the token checked, the JSON body parsed, the answer made under the lock.
        void Learner(string path, Func<JsonObject, IResult> answer) => app.MapPost(path, (HttpRequest r) =>
        {
            JsonObject o;
            try { o = JsonNode.Parse(Journal.Body(r).Replace('\'', '"')) as JsonObject; } catch { o = null; } // sent with single quotes
            lock (s)
            {
                host = r.Host.Value;
                return !s.Tokens.Contains(r.Headers["learntron-api-token"].ToString()) ? Fail(401, "learntron-api-token is not valid")
                    : o == null ? Fail(400, "a JSON object is expected") : answer(o);
            }
        });
        JsonObject Find(string key) => s.Users.Values.FirstOrDefault(u => key != "" && ((string)u["userName"] == key || (string)u["email"] == key));
        string Str(JsonObject o, string k) => o[k]?.ToString() ?? "";

        Learner("/learntron/create_user/", o =>
        {
            if (Str(o, "userName") == "" || Str(o, "email") == "") return Fail(400, "userName and email are required");
            if (Find(Str(o, "userName")) != null || Find(Str(o, "email")) != null) return Results.Json(false);
            s.Users[Str(o, "userName")] = new JsonObject { ["id"] = ++s.Seq, ["userName"] = Str(o, "userName"), ["email"] = Str(o, "email"),
                ["firstName"] = Str(o, "firstName"), ["lastName"] = Str(o, "lastName") };
            foreach (var f in (o["organizationalMetaDataFields"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()) s.Users[Str(o, "userName")]["udf" + Str(f, "fieldId")] = Str(f, "fieldValue");
            return Results.Json(true);
        });
        // Enrols a learner, found by userName or (the SSO form) by the value of its SSO field, in the batches.
        IResult MapBatches(JsonObject u, JsonObject o, string who)
        {
            if (u == null) return Fail(404, "no learner " + who);
            var ids = (o["batchIds"] as JsonArray ?? new JsonArray()).Select(b => (long)b).ToArray();
            if (ids.Length == 0) return Fail(400, "batchIds are required");
            var batches = u["batchIds"] as JsonArray ?? new JsonArray();
            foreach (var b in ids.Where(b => !batches.Any(x => (long)x == b))) batches.Add(b);
            u["batchIds"] = batches;
            u["userRole"] = Str(o, "userRole");
            return Results.Json(new { success = true, userName = (string)u["userName"], batchIds = ids, mapped = ids.Length });
        }
        Learner("/learntron/map_user_to_batches/", o => MapBatches(Find(Str(o, "userName")), o, Str(o, "userName")));
        Learner("/learntron/map_user_to_batches_SSO/", o => MapBatches(s.Users.Values.FirstOrDefault(u => Str(o, "UDFValue") != "" && (string)u["udf" + Str(o, "ssoUdfId")] == Str(o, "UDFValue")), o, Str(o, "UDFValue")));
        foreach (var lookup in new[] { "get_user_by_email", "validate_User_By_Email" })
            Learner("/learntron/" + lookup + "/", o => Find(Str(o, "stringParameter")) is JsonObject u ? Results.Json(u.DeepClone()) : Results.Text(""));
        Learner("/learntron/Get_Authenticated_Url_For_User/", o =>
        {
            if (Find(Str(o, "stringParameter")) is not JsonObject u) return Results.Json(false);
            var key = Guid.NewGuid().ToString("N");
            u["loginKey"] = key;
            return Results.Json(new { url = $"http://{host}/learntron/login?user={u["id"]}&key={key}" });
        });
        Learner("/learntron/map_ssoId_forUsers/", o =>
        {
            var maps = (o["ssoMappings"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            var missing = maps.Where(m => Find(Str(m, "userName")) == null).Select(m => Str(m, "userName")).ToArray();
            foreach (var m in maps) if (Find(Str(m, "userName")) is JsonObject u) u["udf" + Str(o, "ssoUdfId")] = Str(m, "UDFValue");
            return Results.Json(new { success = maps.Count > 0 && missing.Length == 0, mapped = maps.Count - missing.Length, notFound = missing });
        });
    }
}
