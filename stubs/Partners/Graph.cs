// Stands in for the Microsoft identity token endpoint and Microsoft Graph that the MsTeams jobs call
// (App.config MsTeamsURL + tenantId + MsTeamsAuthVersion for the token; GraphHost and the per-call URL
// settings CraeteUserTeamsURL, CraeteGroupTeamsURL, CraeteTeamsURL, ArchiveMsTeamsURL, SubscriptionsURL,
// ResetPasswordMsTeamsURL, InvalidateAllRefreshTokensMsTeamsURL for the rest): users, licences, groups and
// their members/owners, teams, channels, archive, calendar events, subscriptions and call records, kept
// in memory. Data calls want "Authorization: Bearer <token from the token endpoint>"; else 401
// InvalidAuthenticationToken. An online-meeting event leaves a call record behind (listed under
// communications/callRecords) as a held meeting would.
using System.Text.Json.Nodes;

/// <summary>
/// Tokens from the token route never expire here, though the answer says expires_in 3599, and no
/// scope or permission is checked on any call; Microsoft Graph rejects expired tokens and calls the
/// app holds no permission for.
/// </summary>
public static class Graph
{
    public class State
    {
        public readonly HashSet<string> Tokens = new();
        public readonly Dictionary<string, JsonObject> Users = new(), Groups = new(), Teams = new(), Events = new(), Subs = new(), Calls = new();
    }

    // A user's password method has this id, the same for every user.
    const string PasswordMethodId = "28c10230-6103-485e-b985-444c60001490";

    static IResult Err(int status, string code, string message) => Results.Json(new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } }, statusCode: status);
    static JsonObject Body(HttpRequest r) { try { return JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { return null; } }
    static string Id() => Guid.NewGuid().ToString();
    static string Last(string url) => url?.TrimEnd('/').Split('/').Last().Trim('\'', '(', ')');

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("graph");

        app.MapPost("/graph/login/{tenant}/oauth2/token", async (HttpRequest r) =>
        {
            var f = r.HasFormContentType ? await r.ReadFormAsync() : null;
            // Any non-empty client_id and client_secret are accepted and the tenant is ignored,
            // whereas the Microsoft identity endpoint checks them against the app registration and
            // refuses wrong credentials.
            if (f == null || string.IsNullOrEmpty(f["client_id"]) || string.IsNullOrEmpty(f["client_secret"]))
                return Results.Json(new { error = "invalid_client", error_description = "client_id and client_secret are required" }, statusCode: 401);
            if (f["grant_type"] != "client_credentials" && f["grant_type"] != "password")
                return Results.Json(new { error = "unsupported_grant_type", error_description = "grant_type not supported" }, statusCode: 400);
            // The token is a random string, not a signed JWT as the real endpoint issues, so no
            // claims can be read from it.
            var token = "eyJ0eXAi." + Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=');
            lock (s) s.Tokens.Add(token);
            return Results.Json(new { token_type = "Bearer", expires_in = "3599", resource = f["resource"].ToString(), access_token = token });
        });

        var g = app.MapGroup("/graph/{ver}").AddEndpointFilter(async (ctx, next) =>
        {
            var a = ctx.HttpContext.Request.Headers.Authorization.ToString();
            bool ok; lock (s) ok = a.StartsWith("Bearer ") && s.Tokens.Contains(a[7..]);
            return ok ? await next(ctx) : Err(401, "InvalidAuthenticationToken", "Access token is empty or not valid.");
        });
        JsonObject Find(Dictionary<string, JsonObject> d, string id) { lock (s) return d.TryGetValue(id ?? "", out var o) ? o : d.Values.FirstOrDefault(u => (string)u["userPrincipalName"] == id); }

        // Users
        g.MapPost("/users", (HttpRequest r) =>
        {
            var b = Body(r);
            foreach (var k in new[] { "displayName", "mailNickname", "userPrincipalName" })
                if (string.IsNullOrEmpty((string)b?[k])) return Err(400, "Request_BadRequest", $"Invalid value specified for property '{k}' of resource 'User'.");
            // Graph also requires accountEnabled to create a user; here it defaults to true when
            // missing.
            if (string.IsNullOrEmpty((string)b["passwordProfile"]?["password"])) return Err(400, "Request_BadRequest", "A password must be specified to create a new user.");
            lock (s)
            {
                if (s.Users.Values.Any(u => (string)u["userPrincipalName"] == (string)b["userPrincipalName"]))
                    return Err(400, "Request_BadRequest", "Another object with the same value for property userPrincipalName already exists.");
                var u = new JsonObject { ["id"] = Id(), ["displayName"] = (string)b["displayName"], ["userPrincipalName"] = (string)b["userPrincipalName"],
                    ["mailNickname"] = (string)b["mailNickname"], ["accountEnabled"] = b["accountEnabled"]?.DeepClone() ?? true, ["assignedLicenses"] = new JsonArray(), ["password"] = (string)b["passwordProfile"]["password"] };
                s.Users[(string)u["id"]] = u;
                return Results.Json(Public(u), statusCode: 201);
            }
        });
        g.MapGet("/users/{id}", (string id) => Find(s.Users, id) is JsonObject u ? Results.Json(Public(u)) : NotFound(id));
        g.MapMethods("/users/{id}", new[] { "PATCH" }, (string id, HttpRequest r) =>
        {
            if (Find(s.Users, id) is not JsonObject u) return NotFound(id);
            if (Body(r) is not JsonObject b) return Err(400, "BadRequest", "Empty or invalid payload.");
            // Every property sent is copied as is, whereas Graph rejects properties it does not
            // know or that are read-only.
            lock (s) foreach (var p in b) u[p.Key] = p.Value?.DeepClone();
            return Results.NoContent();
        });
        g.MapDelete("/users/{id}", (string id) => { lock (s) return Find(s.Users, id) is JsonObject u && s.Users.Remove((string)u["id"]) ? Results.NoContent() : NotFound(id); });
        g.MapPost("/users/{id}/assignLicense", (string id, HttpRequest r) =>
        {
            if (Find(s.Users, id) is not JsonObject u) return NotFound(id);
            // Graph requires removeLicenses too (an empty array when nothing is removed) and
            // checks each skuId against the tenant's subscriptions; here removeLicenses may be
            // absent and any skuId is taken.
            if (Body(r)?["addLicenses"] is not JsonArray add) return Err(400, "Request_BadRequest", "addLicenses is required.");
            lock (s)
            {
                var have = (JsonArray)u["assignedLicenses"];
                var drop = (Body(r)["removeLicenses"] as JsonArray)?.Select(x => x?.ToString()).ToHashSet() ?? new();
                foreach (var l in have.ToArray()) if (drop.Contains((string)l["skuId"])) have.Remove(l);
                foreach (var l in add) if (l?["skuId"] is JsonNode sku && !have.Any(h => (string)h["skuId"] == sku.ToString())) have.Add(new JsonObject { ["skuId"] = sku.ToString(), ["disabledPlans"] = new JsonArray() });
                return Results.Json(Public(u));
            }
        });
        foreach (var op in new[] { "revokeSignInSessions", "invalidateAllRefreshTokens" })
            g.MapPost("/users/{id}/" + op, (string id) =>
            {
                if (Find(s.Users, id) is not JsonObject u) return NotFound(id);
                lock (s) u["signInSessionsValidFrom"] = DateTime.UtcNow.ToString("o");
                return Results.Json(new { value = true });
            });
        g.MapPost("/users/{id}/authentication/passwordMethods/{mid}/resetPassword", (string id, string mid, HttpRequest r) =>
        {
            if (Find(s.Users, id) is not JsonObject u) return NotFound(id);
            if (mid != PasswordMethodId) return NotFound(mid);
            var pw = (string)Body(r)?["newPassword"];
            lock (s) u["password"] = string.IsNullOrEmpty(pw) ? Convert.ToBase64String(Guid.NewGuid().ToByteArray())[..12] : pw;
            return Results.Json(new { newPassword = string.IsNullOrEmpty(pw) ? (string)u["password"] : null }, statusCode: 202);
        });

        // Groups, members, owners, the team of a group
        g.MapPost("/groups", (HttpRequest r) =>
        {
            var b = Body(r);
            if (string.IsNullOrEmpty((string)b?["displayName"]) || string.IsNullOrEmpty((string)b["mailNickname"]))
                return Err(400, "Request_BadRequest", "displayName and mailNickname are required.");
            var gr = (JsonObject)b.DeepClone();
            gr["id"] = Id(); gr["members"] = new JsonArray(); gr["owners"] = new JsonArray();
            foreach (var rel in new[] { "members", "owners" })
                foreach (var m in (b[rel + "@odata.bind"] as JsonArray ?? new JsonArray())) ((JsonArray)gr[rel]).Add(Last(m?.ToString()));
            lock (s) s.Groups[(string)gr["id"]] = gr;
            return Results.Json(gr, statusCode: 201);
        });
        g.MapMethods("/groups/{id}", new[] { "PATCH" }, (string id, HttpRequest r) =>
        {
            if (Find(s.Groups, id) is not JsonObject gr) return NotFound(id);
            if (Body(r) is not JsonObject b) return Err(400, "BadRequest", "Empty or invalid payload.");
            lock (s)
                foreach (var p in b)
                    if (p.Key.EndsWith("@odata.bind") && gr[p.Key.Split('@')[0]] is JsonArray list)
                        foreach (var m in p.Value as JsonArray ?? new JsonArray()) { if (!list.Any(x => (string)x == Last(m?.ToString()))) list.Add(Last(m?.ToString())); }
                    else gr[p.Key] = p.Value?.DeepClone();
            return Results.NoContent();
        });
        g.MapPost("/groups/{id}/owners/$ref", (string id, HttpRequest r) =>
        {
            if (Find(s.Groups, id) is not JsonObject gr) return NotFound(id);
            var who = Last((string)Body(r)?["@odata.id"]);
            if (string.IsNullOrEmpty(who)) return Err(400, "Request_BadRequest", "@odata.id is required.");
            lock (s) { var o = (JsonArray)gr["owners"]; if (o.Any(x => (string)x == who)) return Err(400, "Request_BadRequest", "One or more added object references already exist for the following modified properties: 'owners'."); o.Add(who); }
            return Results.NoContent();
        });
        g.MapDelete("/groups/{id}/members/{uid}/$ref", (string id, string uid) =>
        {
            if (Find(s.Groups, id) is not JsonObject gr) return NotFound(id);
            lock (s) { var m = (JsonArray)gr["members"]; var x = m.FirstOrDefault(v => (string)v == uid); if (x == null) return NotFound(uid); m.Remove(x); }
            return Results.NoContent();
        });
        g.MapPut("/groups/{id}/team", (string id, HttpRequest r) =>
        {
            if (Find(s.Groups, id) is not JsonObject gr) return NotFound(id);
            var t = Body(r) ?? new JsonObject();
            t["id"] = id; t["displayName"] = (string)gr["displayName"]; t["isArchived"] = false; t["channels"] = new JsonArray();
            lock (s) s.Teams[id] = t;
            return Results.Json(t, statusCode: 201);
        });

        // Teams, channels, archive
        g.MapPost("/teams", (HttpRequest r) =>
        {
            var b = Body(r);
            if (string.IsNullOrEmpty((string)b?["displayName"])) return Err(400, "BadRequest", "displayName is required.");
            var t = (JsonObject)b.DeepClone(); var id = Id();
            t["id"] = id; t["isArchived"] = false; t["channels"] = new JsonArray();
            lock (s) s.Teams[id] = t;
            r.HttpContext.Response.Headers.Location = $"/teams('{id}')/operations('{Id()}')";
            r.HttpContext.Response.Headers.ContentLocation = $"/teams('{id}')";
            return Results.StatusCode(202);
        });
        g.MapPost("/teams/{id}/channels", (string id, HttpRequest r) =>
        {
            if (Find(s.Teams, id) is not JsonObject t) return NotFound(id);
            var name = (string)Body(r)?["displayName"];
            if (string.IsNullOrEmpty(name)) return Err(400, "BadRequest", "displayName is required.");
            lock (s)
            {
                var chs = (JsonArray)t["channels"];
                if (chs.Any(c => (string)c["displayName"] == name)) return Err(400, "NameAlreadyExists", "Channel name already existed, please use other name.");
                var c = new JsonObject { ["id"] = "19:" + Guid.NewGuid().ToString("N") + "@thread.tacv2", ["displayName"] = name, ["description"] = (string)Body(r)["description"] };
                chs.Add(c);
                return Results.Json(c.DeepClone(), statusCode: 201);
            }
        });
        g.MapPost("/teams/{id}/archive", (string id, HttpRequest r) =>
        {
            if (Find(s.Teams, id) is not JsonObject t) return NotFound(id);
            lock (s) { if ((bool)t["isArchived"]) return Err(400, "BadRequest", "Team is already archived."); t["isArchived"] = true; }
            var op = Id();
            r.HttpContext.Response.Headers.Location = $"/teams('{id}')/operations('{op}')";
            return Results.Json(new { id = op, operationType = "archiveTeam", status = "succeeded", targetResourceId = id }, statusCode: 202);
        });

        // Calendar events; an online meeting leaves a call record
        g.MapPost("/users/{uid}/events", (string uid, HttpRequest r) =>
        {
            if (Find(s.Users, uid) is not JsonObject u) return NotFound(uid);
            var b = Body(r);
            if (string.IsNullOrEmpty((string)b?["subject"]) || b["start"]?["dateTime"] == null || b["end"]?["dateTime"] == null)
                return Err(400, "ErrorInvalidRequest", "subject, start and end are required.");
            var e = (JsonObject)b.DeepClone(); var id = Id();
            e["id"] = id; e["organizer"] = new JsonObject { ["emailAddress"] = new JsonObject { ["address"] = (string)u["userPrincipalName"] } };
            lock (s)
            {
                if ((bool?)b["isOnlineMeeting"] == true)
                {
                    var join = "https://teams.example/l/meetup-join/" + id;
                    e["onlineMeeting"] = new JsonObject { ["joinUrl"] = join };
                    var cr = new JsonObject { ["id"] = Id(), ["type"] = "groupCall", ["joinWebUrl"] = join, ["startDateTime"] = (string)b["start"]["dateTime"], ["endDateTime"] = (string)b["end"]["dateTime"],
                        ["organizer"] = new JsonObject { ["user"] = new JsonObject { ["id"] = (string)u["id"], ["displayName"] = (string)u["displayName"] } },
                        ["sessions"] = new JsonArray(new JsonObject { ["id"] = Id(), ["startDateTime"] = (string)b["start"]["dateTime"], ["endDateTime"] = (string)b["end"]["dateTime"],
                            ["segments"] = new JsonArray(new JsonObject { ["id"] = Id(), ["startDateTime"] = (string)b["start"]["dateTime"], ["endDateTime"] = (string)b["end"]["dateTime"] }) }) };
                    s.Calls[(string)cr["id"]] = cr;
                }
                s.Events[id] = e;
            }
            return Results.Json(e, statusCode: 201);
        });
        g.MapMethods("/users/{uid}/events/{eid}", new[] { "PATCH" }, (string uid, string eid, HttpRequest r) =>
        {
            if (Find(s.Users, uid) is null) return NotFound(uid);
            if (Find(s.Events, eid) is not JsonObject e) return Err(404, "ErrorItemNotFound", "The specified object was not found in the store.");
            if (Body(r) is not JsonObject b) return Err(400, "ErrorInvalidRequest", "Empty or invalid payload.");
            lock (s) foreach (var p in b) e[p.Key] = p.Value?.DeepClone();
            return Results.Json(e);
        });

        // Subscriptions and call records
        g.MapPost("/subscriptions", (HttpRequest r) =>
        {
            var b = Body(r);
            foreach (var k in new[] { "changeType", "notificationUrl", "resource", "expirationDateTime" })
                if (string.IsNullOrEmpty((string)b?[k])) return Err(400, "InvalidRequest", $"{k} is required.");
            // Graph first sends a validation request to notificationUrl before creating a
            // subscription; this stub never calls it.
            if (Expiry(b) is IResult bad) return bad;
            var sub = (JsonObject)b.DeepClone(); sub["id"] = Id();
            lock (s) s.Subs[(string)sub["id"]] = sub;
            return Results.Json(sub, statusCode: 201);
        });
        g.MapMethods("/subscriptions/{id}", new[] { "PATCH" }, (string id, HttpRequest r) =>
        {
            if (Find(s.Subs, id) is not JsonObject sub) return Err(404, "ResourceNotFound", "The object was not found.");
            var b = Body(r);
            if (Expiry(b) is IResult bad) return bad;
            lock (s) sub["expirationDateTime"] = (string)b["expirationDateTime"];
            return Results.Json(sub);
        });
        g.MapGet("/communications/callRecords", () => { lock (s) return Results.Json(new { value = new JsonArray(s.Calls.Values.Select(c => (JsonNode)c.DeepClone()).ToArray()) }); });
        g.MapGet("/communications/callRecords/{id}", (string id) => Find(s.Calls, id) is JsonObject c ? Results.Json(c) : Err(404, "NotFound", "Call record not found."));
    }

    static IResult NotFound(string id) => Err(404, "Request_ResourceNotFound", $"Resource '{id}' does not exist or one of its queried reference-property objects are not present.");
    static JsonObject Public(JsonObject u) { var c = (JsonObject)u.DeepClone(); c.Remove("password"); return c; }

    /// <summary>Subscriptions must expire in the future and within 4230 minutes (the call-record limit).</summary>
    static IResult Expiry(JsonObject b)
    {
        if (!DateTimeOffset.TryParse((string)b?["expirationDateTime"], out var x)) return Err(400, "InvalidRequest", "expirationDateTime is not a date.");
        var m = (x - DateTimeOffset.UtcNow).TotalMinutes;
        // The 4230-minute ceiling applies whatever the resource, while Graph's maximum depends on
        // the resource subscribed to.
        return m <= 0 || m > 4230 ? Err(400, "InvalidRequest", "Subscription expiration can only be 4230 minutes in the future.") : null;
    }
}
