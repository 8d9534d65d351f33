/*
 * Drives the utility operations over three surfaces: SOAP envelopes posted to Service1.svc/soap,
 * JSON posts to the REST route with the AccessToken header, and plain GETs. Most tests count the
 * entries a partner host has already received before they start, then compare only the later
 * entries and the rows read through Hosts.Rows. Work the service does on background threads is
 * awaited by WaitFor, which polls until the expected call appears or time runs out. The SQS
 * endpoint and the graph and CRM hosts are also called directly: to create the queue the service
 * writes to, to read messages back, and to fetch records with tokens taken from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>The utility contracts (api/LorrinexInteraUtilRest, /soap, api/LorrinexUtility) against the stand-ins.</summary>
    public class UtilityTests
    {
        /// <summary>
        /// A long timeout for the direct calls to the queue and partner hosts.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };
        static string Partners => Hosts.Partners;
        /// <summary>
        /// The environment variable is used when set; otherwise a local endpoint.
        /// </summary>
        static string Sqs => Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_SQS") ?? "http://127.0.0.1:5000";
        /// <summary>
        /// Each read yields ten new hex characters, so two uses in one expression give two
        /// different values.
        /// </summary>
        static string Uid => Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Wraps inner in an envelope whose body element is op in the tempuri namespace and sends
        /// the matching SOAPAction header. It returns the text of the first element named op plus
        /// Result, matched by local name so its prefix does not matter. Value undoes XML escaping,
        /// as GetData shows.
        /// </summary>
        static string Soap(string op, string inner)
        {
            var (status, body) = Hosts.Post("Service1.svc/soap", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                $"<{op} xmlns=\"http://tempuri.org/\">{inner}</{op}></s:Body></s:Envelope>", "text/xml",
                new Dictionary<string, string> { ["SOAPAction"] = $"\"http://tempuri.org/ILorrinexInteraUtilSoap/{op}\"" });
            Assert.Equal(200, status);
            // First throws when the answer holds no such element, for example on a fault, which
            // fails the test.
            var x = System.Xml.Linq.XElement.Parse(body).Descendants().First(e => e.Name.LocalName == op + "Result");
            return x.Value;
        }

        /// <summary>POSTs to api/LorrinexInteraUtilRest/op with the AccessToken header (and more headers) and returns the operation's string.</summary>
        static string Rest(string op, string json, params (string, string)[] headers)
        {
            var h = Hosts.MitevikHeader();
            // Caller headers such as UserId or GroupId are added to the default token header or
            // override it.
            foreach (var (k, v) in headers) h[k] = v;
            var (status, body) = Hosts.Post("Service1.svc/api/LorrinexInteraUtilRest/" + op, json, "application/json", h);
            Assert.Equal(200, status);
            // The REST answer is a JSON string, and parsing then casting unwraps it.
            return (string)JToken.Parse(body);
        }

        static JArray Received(string partner) => Hosts.Received(partner);
        /// <summary>
        /// Gives the method and path of every entry after the first seen, so with seen 3 and five
        /// entries it returns entries four and five as strings like "POST /path".
        /// </summary>
        static List<string> Calls(string partner, int seen) => Received(partner).Skip(seen).Select(e => e["method"] + " " + e["path"]).ToList();

        static string SqsCall(string form)
        {
            // Posts a query-protocol form to the queue endpoint with a fixed Authorization header.
            // It blocks on the tasks and returns the raw XML answer.
            var request = new HttpRequestMessage(HttpMethod.Post, Sqs + "/") { Content = new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded") };
            request.Headers.TryAddWithoutValidation("Authorization", "AWS4-HMAC-SHA256 Credential=testing/20200101/us-east-1/sqs/aws4_request, SignedHeaders=host, Signature=0");
            return http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        static void WaitFor(Func<bool> done, int seconds)
        {
            // Checks done first and then every 500 ms. Once the given seconds pass without done,
            // the assertion fails the test.
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !done(); Thread.Sleep(500))
                Assert.True(DateTime.UtcNow < end, "timed out");
        }

        [Fact]
        public void GetDataEchoesEachValue()
        {
            // The entity is decoded on the way in, and the echo comes back decoded.
            Assert.Equal("a & b", Soap("GetData", "<data>a &amp; b</data>"));
            // A second value shows that the answer follows the input.
            Assert.Equal("second", Soap("GetData", "<data>second</data>"));
        }

        [Fact]
        public void LongUrlsAreShortenedOverSoap()
        {
            var urls = new[] { "https://example.org/fees?id=" + Uid, "https://example.org/admit?roll=" + Uid };
            foreach (var url in urls)
            {
                // The long URL is sent as base64 of its UTF-8 bytes, and the answer is JSON
                // holding both URLs.
                var answer = JObject.Parse(Soap("getShortUrlSoap", $"<longUrlBase64>{Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(url))}</longUrlBase64>"));
                Assert.Equal(url, (string)answer["longUrl"]);
                Assert.StartsWith(Partners + "short/", (string)answer["shortUrl"]);
                // Exactly one ShortURL log row exists per URL.
                Assert.Single(Hosts.Rows("select id from ixridor.tbl_website_api_log where vendor = 'ShortURL' and request like @u", ("u", "%" + url + "%")));
            }
            // The shortener host received both URLs in send order; entries left by other tests are
            // dropped by the Where.
            Assert.Equal(urls, Received("short").Select(e => (string)JObject.Parse((string)e["body"])["longUrl"]).Where(u => urls.Contains(u)));
        }

        [Fact]
        public void SmsGoesOutSingleWithATokenAndInBulk()
        {
            var token = Hosts.SeedToken();
            // Counts the SMS entries received before this test so only later ones are compared.
            int seen = Received("sms").Count;
            var (_, single) = Hosts.Get($"Service1.svc/api/LorrinexUtility/sendSmsReq?accessToken={token}&mobileNumber=9876500011&message=Fee%20due%20{Uid}");
            // The body is a JSON string. Its status object's ResponseMessage is another JSON
            // string, the partner's reply, so parsing happens three times.
            var sent = JObject.Parse((string)JObject.Parse((string)JToken.Parse(single))["ResponseMessage"]);
            Assert.Equal(("9876500011", "SUBMITTED"), ((string)sent["mobile"], (string)sent["status"]));
            // A wrong query token gives an answer containing 401.
            var (_, refused) = Hosts.Get("Service1.svc/api/LorrinexUtility/sendSmsReq?accessToken=wrong&mobileNumber=9876500012&message=x");
            Assert.Contains("401", refused);

            // The bulk call sends no token header.
            var (status, bulk) = Hosts.Post("Service1.svc/api/LorrinexUtility/sendSmsBulkReq",
                "[{\"mobile\":\"9876500013\",\"message\":\"a\"},{\"mobile\":\"9876500014\",\"message\":\"b\"}]", "application/json");
            Assert.Contains("202", bulk);
            // Keeps only entries after seen that mention the shared number prefix. Exactly two
            // paths are expected, so the refused call must not have reached the SMS host.
            var calls = Received("sms").Skip(seen).Where(e => ((string)e["query"] + e["body"]).Contains("98765000")).ToList();
            Assert.Equal(new[] { "/sms/single", "/sms/bulk" }, calls.Select(e => (string)e["path"]));
            // The bulk relay is the second entry and carries the second recipient.
            Assert.Contains("9876500014", (string)calls[1]["body"]);
        }

        [Fact]
        public void NotificationsAreQueuedWithTheSourcesCredentials()
        {
            // The queue is the FIFO name derived from source, and none is a source with no
            // credentials row.
            var source = "src" + Uid; var queue = source + ".fifo"; var none = "none" + Uid;
            // Creates the FIFO queue with content-based deduplication directly on SQS and checks
            // that its URL comes back.
            Assert.Contains(queue, SqsCall($"Action=CreateQueue&QueueName={queue}&Attribute.1.Name=FifoQueue&Attribute.1.Value=true&Attribute.2.Name=ContentBasedDeduplication&Attribute.2.Value=true"));
            // The credentials row maps the source to the endpoint and queue. The endpoint's path
            // segment is repeated in the ReceiveMessage URL below.
            Hosts.Rows("insert into dbo.tbl_awssqscredentials (source, accesskey, secretkey, awsqueueendpoint, queuename) values (@s, 'testing', 'testing', @e, @q) returning id",
                ("s", source), ("e", Sqs + "/123456789012"), ("q", queue));
            // Each Notification answers the message id that SQS returns, as the next checks show.
            var ids = new[] { "R1", "R2" }.Select(r => Rest("Notification", $"{{\"Source\":\"{source}\",\"RefrenceId\":\"{r}\",\"Request\":{{\"mobile\":\"98765\",\"text\":\"hi {r}\"}}}}")).ToList();
            // Reads up to ten messages from the same queue URL the service was given.
            var got = SqsCall($"Action=ReceiveMessage&QueueUrl={Sqs}/123456789012/{queue}&MaxNumberOfMessages=10");
            foreach (var id in ids) Assert.Contains($"<MessageId>{id}</MessageId>", got);
            Assert.Contains("hi R2", got);
            // A source with no credentials row is answered with an empty string.
            Assert.Equal("", Rest("Notification", "{\"Source\":\"" + none + "\",\"RefrenceId\":\"R3\",\"Request\":{}}"));
            var log = Hosts.Rows("select refrenceid, response, status from ixridor.tbl_notification_log where source in (@s, @n) order by id", ("s", source), ("n", none));
            // Log rows in id order: the two sends hold their message ids and status S, and the
            // unknown source has an empty response and status F.
            Assert.Equal(new[] { ("R1", ids[0], "S"), ("R2", ids[1], "S"), ("R3", "", "F") }, log.Select(r => ((string)r["refrenceid"], (string)r["response"], (string)r["status"])));

            // Sending only a wrong AccessToken header gives an answer containing 401.
            var (_, refused) = Hosts.Post("Service1.svc/api/LorrinexInteraUtilRest/Notification", "{}", "application/json", new Dictionary<string, string> { ["AccessToken"] = "wrong" });
            Assert.Contains("401", refused);
        }

        /// <summary>
        /// Creates a user through the one-step operation and returns its Id. The answer is a
        /// one-element JSON array, unwrapped by trimming its brackets.
        /// </summary>
        static string NewUser(string nick) => (string)JObject.Parse(Rest("CreateUserMsTeamsOne",
            $"{{\"PSID\":\"{nick}\",\"FirstName\":\"Ravi\",\"LastName\":\"Kumar\",\"DOB\":\"2008-04-05\"}}").Trim('[', ']'))["Id"];

        [Fact]
        public void TeamsUsersAreCreatedChangedAndDeleted()
        {
            int seen = Received("graph").Count;
            var psid = "9" + Uid;
            // The one-step create answers Success and a user principal name built from the PSID.
            var one = JObject.Parse(Rest("CreateUserMsTeamsOne", $"{{\"PSID\":\"{psid}\",\"FirstName\":\"Ravi\",\"LastName\":\"D'Souza\",\"DOB\":\"2008-04-05\"}}").Trim('[', ']'));
            Assert.Equal(("Success", psid + "@campus.example"), ((string)one["Status"], (string)one["UserPrincipalName"]));
            // The first user POST after seen carries the display name as first name, space, last
            // name, with the apostrophe kept.
            Assert.Equal("Ravi D'Souza", (string)JObject.Parse((string)Received("graph").Skip(seen).First(e => (string)e["path"] == "/graph/v1.0/users")["body"])["displayName"]);
            // PSID 123 makes the one-step create answer Failed.
            var bad = JObject.Parse(Rest("CreateUserMsTeamsOne", "{\"PSID\":\"123\",\"FirstName\":\"A\",\"LastName\":\"B\",\"DOB\":\"2008-04-05\"}").Trim('[', ']'));
            Assert.Equal("Failed", (string)bad["Status"]);
            var nick = "u" + Uid;
            // The direct create takes a full user body. Its answer is the user JSON followed at
            // once by a second object.
            var created = Rest("CreateUserMsTeams", $"{{\"accountEnabled\":true,\"displayName\":\"Asha Rao\",\"mailNickname\":\"{nick}\",\"userPrincipalName\":\"{nick}@campus.example\",\"passwordProfile\":{{\"password\":\"Xy@12345\"}}}}");
            // Cuts at the }{ join to parse only the first object and read the id.
            var id = (string)JObject.Parse(created.Substring(0, created.IndexOf("}{") + 1))["id"];
            // The second object holds the id as base64 of its ASCII bytes.
            Assert.EndsWith($"{{\"ImmutableId\":\"{Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(id))}\"}}", created);

            // Each per-user operation takes the user in the UserId header.
            Assert.Contains("204", Rest("UpdateUserMsTeams", "{\"accountEnabled\":false}", ("UserId", id)));
            Assert.Contains("newPassword", Rest("ResetPasswordMsTeams", "{\"newPassword\":\"N3w@pass1\"}", ("UserId", id)));
            var licensed = JObject.Parse(Rest("AssignLicenseMsTeams", "{\"addLicenses\":[{\"skuId\":\"sku-2\"}],\"removeLicenses\":[]}", ("UserId", id)));
            // The licence answer lists two assigned licences and shows accountEnabled false from
            // the earlier update.
            Assert.Equal(2, ((JArray)licensed["assignedLicenses"]).Count);
            Assert.False((bool)licensed["accountEnabled"]);
            Assert.Contains("true", Rest("RevokeSignInSessionsMsTeams", "", ("UserId", id)));
            Assert.Contains("true", Rest("invalidateAllRefreshTokensMsTeams", "", ("UserId", id)));
            Assert.Contains("204", Rest("DeleteUserMsTeams", "", ("UserId", id)));
            // A second delete of the same user is reported as not found.
            Assert.Contains("Request_ResourceNotFound", Rest("DeleteUserMsTeams", "", ("UserId", id)));
            // With no UserId header the update answers 401, even though the token header is
            // present.
            Assert.Contains("401", Rest("UpdateUserMsTeams", "{}"));

            var u = "/graph/v1.0/users/" + id;
            // Token fetches are dropped and the first two remaining calls are skipped, so the list
            // starts at the direct creation.
            var calls = Calls("graph", seen).Where(c => !c.Contains("/oauth2/")).Skip(2).ToList();
            // The order shows what each operation sends. The update sends assignLicense, a PATCH
            // and a beta revokeSignInSessions, and the reset uses a fixed password-method path.
            // The licence assignment posts assignLicense, revoke uses v1.0, invalidate uses beta,
            // and both deletes reach the host. The refused update adds nothing.
            Assert.Equal(new[] { "POST /graph/v1.0/users", $"POST {u}/assignLicense", $"PATCH {u}", $"POST /graph/beta/users/{id}/revokeSignInSessions",
                $"POST {u}/authentication/passwordMethods/28c10230-6103-485e-b985-444c60001490/resetPassword", $"POST {u}/assignLicense", $"POST {u}/revokeSignInSessions",
                $"POST /graph/beta/users/{id}/invalidateAllRefreshTokens", $"DELETE {u}", $"DELETE {u}" }, calls);
            // Contains is used because the update also calls assignLicense; at least one matching
            // log row must be typed AssignLicenseMsTeams.
            Assert.Contains(Hosts.Rows("select apitype from ixridor.tbl_msteams_api_log where request like @u", ("u", "%" + id + "/assignLicense%")), r => (string)r["apitype"] == "AssignLicenseMsTeams");
        }

        [Fact]
        public void TeamsGroupsGetTheirTeamChannelsMembersAndOwners()
        {
            int seen = Received("graph").Count;
            // The user who is later added as a member and made an owner.
            var user = NewUser("8" + Uid);
            // The Stream header chooses the set of channels made for the group.
            var group = JObject.Parse(Rest("CreateGroupMsTeams", $"{{\"displayName\":\"JEE {Uid}\",\"mailNickname\":\"g{Uid}\",\"mailEnabled\":true,\"securityEnabled\":false,\"groupTypes\":[\"Unified\"]}}", ("Stream", "JEE")));
            var g = (string)group["id"];
            // The stream's channels are made on background threads three seconds apart.
            WaitFor(() => Calls("graph", seen).Count(c => c == $"POST /graph/v1.0/teams/{g}/channels") == 3, 30);
            // The group is turned into a team with a PUT.
            Assert.Contains($"PUT /graph/v1.0/groups/{g}/team", Calls("graph", seen));

            Assert.Contains("204", Rest("AddMemberGroup", $"{{\"members@odata.bind\":[\"https://graph.microsoft.com/v1.0/directoryObjects/{user}\"]}}", ("GroupId", g)));
            Assert.Contains("204", Rest("RemoveMemberGroup", "", ("GroupId", g), ("UserId", user)));
            // Removing the same member a second time is reported as not found.
            Assert.Contains("Request_ResourceNotFound", Rest("RemoveMemberGroup", "", ("GroupId", g), ("UserId", user)));
            Assert.Contains("204", Rest("AddOwnerMemberGroup", $"{{\"@odata.id\":\"https://graph.microsoft.com/v1.0/users/{user}\"}}", ("GroupId", g)));
            Assert.Equal("Doubts", (string)JObject.Parse(Rest("CreateChannel", "{\"displayName\":\"Doubts\",\"description\":\"d\"}", ("TeamId", g)))["displayName"]);
            // A channel named Physics already exists in the team, so creating it again is refused.
            Assert.Contains("NameAlreadyExists", Rest("CreateChannel", "{\"displayName\":\"Physics\"}", ("TeamId", g)));
            // CreateTeam answers the location of the team's operation, with a 36-character team id
            // in quotes.
            Assert.Matches("^/teams\\('[0-9a-f-]{36}'\\)/operations", Rest("CreateTeam", $"{{\"displayName\":\"Staff {Uid}\",\"template@odata.bind\":\"standard\"}}"));
            Assert.Equal("succeeded", (string)JObject.Parse(Rest("ArchiveMsTeams", "", ("TeamId", g)))["status"]);
            // Archiving a team a second time is refused as already archived.
            Assert.Contains("already archived", Rest("ArchiveMsTeams", "", ("TeamId", g)));
            // A PATCH of the group and a POST to its owners $ref were sent at some point after
            // seen.
            Assert.Contains($"PATCH /graph/v1.0/groups/{g}", Calls("graph", seen));
            Assert.Contains($"POST /graph/v1.0/groups/{g}/owners/$ref", Calls("graph", seen));
        }

        [Fact]
        public void MeetingsSubscriptionsAndCallRecords()
        {
            var user = NewUser("7" + Uid);
            var ev = JObject.Parse(Rest("CreateEventMsTeams", "{\"subject\":\"Physics class\",\"start\":{\"dateTime\":\"2026-12-20T10:00:00\",\"timeZone\":\"UTC\"}," +
                "\"end\":{\"dateTime\":\"2026-12-20T11:00:00\",\"timeZone\":\"UTC\"},\"isOnlineMeeting\":true}", ("UserId", user)));
            // The update needs both UserId and EventId headers, and it keeps the event's id.
            var moved = JObject.Parse(Rest("UpdateEventMsTeams", "{\"subject\":\"Physics class (moved)\"}", ("UserId", user), ("EventId", (string)ev["id"])));
            Assert.Equal(((string)ev["id"], "Physics class (moved)"), ((string)moved["id"], (string)moved["subject"]));
            // An event without start and end is refused.
            Assert.Contains("ErrorInvalidRequest", Rest("CreateEventMsTeams", "{\"subject\":\"no times\"}", ("UserId", user)));

            // Sets the expiry two days ahead, in UTC, in the form the body expects.
            var exp = DateTime.UtcNow.AddDays(2).ToString("yyyy-MM-ddTHH:mm:ssZ");
            var sub = JObject.Parse(Rest("Subscriptions", $"{{\"changeType\":\"created\",\"notificationUrl\":\"https://hooks.example/{Uid}\",\"resource\":\"/communications/callRecords\",\"expirationDateTime\":\"{exp}\"}}"));
            // The subscription id is 36 characters long, the length of a GUID string.
            Assert.Equal(36, ((string)sub["id"]).Length);

            // With the stored id cleared, the first GetSubscriptions call must store the id it
            // answers.
            Hosts.Rows("update ixridor.tbl_subscriptionsmsteams set subscriptionsid = null where apitype = 'Subscriptions' returning apitype");
            var first = JObject.Parse((string)JToken.Parse(Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/GetSubscriptions").Body));
            Assert.Equal((string)first["id"], (string)Hosts.Rows("select subscriptionsid from ixridor.tbl_subscriptionsmsteams where apitype = 'Subscriptions'").Single()["subscriptionsid"]);
            // Counts graph entries before the second call so only that call's requests are
            // compared.
            int seen = Received("graph").Count;
            var renewed = JObject.Parse((string)JToken.Parse(Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/GetSubscriptions").Body));
            Assert.Equal((string)first["id"], (string)renewed["id"]);
            // With an id stored, the second call sends exactly one PATCH of that subscription and
            // answers the same id.
            Assert.Equal(new[] { "PATCH /graph/v1.0/subscriptions/" + first["id"] }, Calls("graph", seen));

            var join = (string)ev["onlineMeeting"]["joinUrl"];
            // The most recent graph token the service stored.
            var token = (string)Hosts.Rows("select accesstoken from sf.tbl_authentication where authoriseduser = 'MsTeamsGraph' order by id desc limit 1").Single()["accesstoken"];
            var list = new HttpRequestMessage(HttpMethod.Get, Partners + "graph/v1.0/communications/callRecords");
            list.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
            // Lists call records straight from the graph host and picks the one whose joinWebUrl
            // is the event's join URL.
            var record = JObject.Parse(http.SendAsync(list).Result.Content.ReadAsStringAsync().Result)["value"].Single(c => (string)c["joinWebUrl"] == join);
            // The call record's id is passed in the UserId header.
            var got = JObject.Parse(Rest("GetCommunicationCallrecord", "", ("UserId", (string)record["id"])));
            Assert.Equal(join, (string)got["joinWebUrl"]);
            Assert.Single(got["sessions"][0]["segments"]);
            // An unknown record id is answered NotFound.
            Assert.Contains("NotFound", Rest("GetCommunicationCallrecord", "", ("UserId", "nope")));
        }
        [Fact]
        public void BflLeadsGoWithAFreshTokenAndInboundCallsAreRelayed()
        {
            // Inserts a newer row with a stale token for the lead partner's user. The first lead
            // call is refused with it, a new token is fetched, and the lead is retried, as the
            // call order below shows.
            Hosts.Rows("insert into sf.tbl_authentication (authoriseduser, accesstoken, instanceurl) values ('dev-BFLusername', @t, 'r') returning id", ("t", "stale-" + Uid));
            int seen = Received("bfl").Count;
            // The mobile is 98 plus eight characters, so m is ten characters long.
            var m = "98" + Uid.Substring(0, 8);
            var first = JObject.Parse(Rest("BFLLeadManagement", $"{{\"name\":\"Kiran\",\"mobile\":\"{m}\"}}"));
            var second = JObject.Parse(Rest("BFLLeadManagement", $"[{{\"mobile\":\"{m}1\"}},{{\"mobile\":\"{m}2\"}}]"));
            // A JSON array of leads is accepted and counted.
            Assert.Equal(("success", 2), ((string)second["status"], (int)second["count"]));
            // Each lead call gets its own reference id.
            Assert.NotEqual((string)first["referenceId"], (string)second["referenceId"]);
            // Text that is not JSON is answered with an error.
            Assert.Contains("error", Rest("BFLLeadManagement", "not json"));
            // Each inbound operation's reference id starts with its own prefix.
            Assert.StartsWith("IA", (string)JObject.Parse(Rest("BFLInboundOne", $"{{\"callId\":\"{m}\"}}"))["referenceId"]);
            Assert.StartsWith("IB", (string)JObject.Parse(Rest("BFLInboundTwo", $"{{\"callId\":\"{m}\"}}"))["referenceId"]);
            Assert.Equal(new[] { "POST /bfl/lead", "POST /bfl/oauth2/token", "POST /bfl/lead", "POST /bfl/lead", "POST /bfl/lead", "POST /bfl/inboundone", "POST /bfl/inboundtwo" }, Calls("bfl", seen));
            // Five log rows for this partner mention m.
            Assert.Equal(5, Hosts.Rows("select id from ixridor.tbl_website_api_log where vendor = 'BFL' and request like @m", ("m", "%" + m + "%")).Count);
        }
        /// <summary>A student of the ERP (11-character PSID) with two outstanding instalments of one course at a centre whose receipts are raised online.</summary>
        static string ErpStudent(string centre)
        {
            // T plus the absolute GUID hash, zero-padded to ten digits and cut to ten, gives an
            // 11-character PSID.
            var psid = "T" + Math.Abs(Guid.NewGuid().GetHashCode()).ToString("D10").Substring(0, 10);
            // INST1 has 5000 due with 2000 paid and INST2 has 5000 unpaid, so 3000 and 5000 are
            // outstanding. The returning clause lets the insert run through Hosts.Rows.
            Hosts.Rows("insert into sysadm.ps_aes_stdnt_fee (emplid, business_unit, crse_id, strm, item_type, descr, orig_due_date, amount, paid) values " +
                "(@p, @c, '191551', '2610', 'INST1', 'Instalment', '2026-06-01', 5000, 2000), (@p, @c, '191551', '2610', 'INST2', 'Instalment', '2026-09-01', 5000, 0) returning emplid", ("p", psid), ("c", centre));
            // Marks the centre with Y in the set-up table.
            Hosts.Rows("insert into sysadm.ps_aes_master_stup values (@c, 'Y') returning centerid", ("c", centre));
            return psid;
        }

        [Fact]
        public void OutstandingFeesComeFromTheErp()
        {
            var psid = ErpStudent("C" + Uid.Substring(0, 6));
            // The answer is a JSON array with one object per outstanding item.
            var rows = JArray.Parse(Soap("GetoutstandingfromERPMobile", $"<AccessToken>x</AccessToken><PSID>{psid}</PSID>"));
            // Outstanding is amount minus paid for each item: 5000 − 2000 = 3000 and 5000 − 0 =
            // 5000.
            Assert.Equal(new[] { ("INST1", 3000m), ("INST2", 5000m) }, rows.Select(r => ((string)r["ITEM_TYPE"], (decimal)r["OUTSTANDING"])));
            // A PSID with no fee rows is answered No data.
            Assert.Equal("No data", Soap("GetoutstandingfromERPMobile", "<AccessToken>x</AccessToken><PSID>T0000000000</PSID>"));
        }

        [Fact]
        public void MobilePaymentsAreSavedInTheErpSettledWithAReceiptAndRefunded()
        {
            var centre = "C" + Uid.Substring(0, 6);
            var psid = ErpStudent(centre);
            var token = Hosts.SeedToken();
            // Sends centerid, STRM and LastName empty, with 8000 split over INST1 and INST2, and
            // returns the operation's string.
            string Save(string voucher, string course) => Soap("SaveTransactionNewonlineMobile", $"<AccessToken>{token}</AccessToken><UserID>u1</UserID><FirstName>Ravi</FirstName>" +
                $"<LastName></LastName><Email>r@x.in</Email><VoucherID>{voucher}</VoucherID><TransactionAmount>8000</TransactionAmount><centerid></centerid><CourseName>JEE</CourseName>" +
                $"<Source>Paytm</Source><regno>R1</regno><usid>U1</usid><Installment_Detail>INST1,INST2</Installment_Detail><PSEMPID>{psid}</PSEMPID><STRM></STRM><Courseid>{course}</Courseid>");
            // Two different vouchers, since each Uid read is new.
            var v = new[] { "V" + Uid, "V" + Uid };
            Assert.Equal("success", Save(v[0], "191551"));
            Assert.Equal("success", Save(v[1], "191551"));
            // Course 999 has no fee rows for the student, so the answer is No Record Found.
            Assert.Equal("No Record Found", Save("V" + Uid, "999"));
            // A wrong token gives an answer containing 401.
            Assert.Contains("401", Soap("SaveTransactionNewonlineMobile", $"<AccessToken>wrong</AccessToken><VoucherID>x</VoucherID><PSEMPID>{psid}</PSEMPID>"));
            var items = Hosts.Rows("select t.centerid, t.last_name, i.item_type, i.cashier_office, i.amount from sysadm.ps_aks_online_tran t join sysadm.ps_aks_online_tran_inst i on i.ot_id = t.id where t.voucherid = @v order by i.id", ("v", v[0]));
            // The empty centre is filled from the student's fee centre, the empty last name is
            // saved as a dot, and each instalment is saved with its outstanding amount. That is
            // 3000 plus 5000, matching the 8000 paid.
            Assert.Equal(new[] { (centre, ".", "INST1", centre, 3000m), (centre, ".", "INST2", centre, 5000m) },
                items.Select(r => ((string)r["centerid"], (string)r["last_name"], (string)r["item_type"], (string)r["cashier_office"], (decimal)r["amount"])));

            string Update(string voucher, string status) => Soap("UpdateTransStatusMobile", $"<AccessToken>{token}</AccessToken><USID>U1</USID><SDID>S1</SDID>" +
                $"<VoucherID>{voucher}</VoucherID><PaymentID>P{voucher}</PaymentID><PaymentStatus>{status}</PaymentStatus><PaymentSource>Paytm</PaymentSource><PSID></PSID>");
            // Money Settled answers Success, Pending answers the student's psid, and an unknown
            // voucher answers Failed.
            Assert.Equal("Success", Update(v[0], "Money Settled"));
            Assert.Equal(psid, Update(v[1], "Pending"));
            Assert.Equal("Failed", Update("V" + Uid, "Money Settled"));
            // Each voucher's row stores its status and the P-prefixed payment id.
            Assert.Equal(new[] { ("Money Settled", "P" + v[0]), ("Pending", "P" + v[1]) }, v.Select(x => Hosts.Rows("select status, transaction_id from sysadm.ps_aks_online_tran where voucherid = @v", ("v", x)).Single())
                .Select(r => ((string)r["status"], (string)r["transaction_id"])));
            // The receipt goes to the ERP on a background thread.
            WaitFor(() => Received("erpci").Any(e => ((string)e["body"]).Contains(v[0])), 30);
            // The pending voucher's receipt must not have been sent.
            Assert.DoesNotContain(Received("erpci"), e => ((string)e["body"]).Contains(v[1]));

            // The web refund of that payment updates the student's refund form in the ERP.
            string Refund(string emplid, string rq) => Soap("WebToErpRefund", $"<BUSINESS_UNIT>{centre}</BUSINESS_UNIT><EMPLID>{emplid}</EMPLID><CASHIER_OFFICE>{centre}</CASHIER_OFFICE>" +
                $"<CAMPUS>C1</CAMPUS><STRM>2610</STRM><CRSE_ID>191551</CRSE_ID><CRSE_OFFER_NBR>1</CRSE_OFFER_NBR><AES_WEB_RFND_RQNUM>{rq}</AES_WEB_RFND_RQNUM><AES_WB_RFND_STATUS>A</AES_WB_RFND_STATUS>");
            Assert.Equal("Success", Refund(psid, "71"));
            // A student with no fee rows is answered failed.
            Assert.Equal("failed", Refund("T0000000000", "72"));
            // The refund form request sent to the ERP names the student.
            Assert.Contains(Received("erpci"), e => (string)e["path"] == "/erpci/CI_AES_RFND_FORM_CMP_CI_V" && ((string)e["body"]).Contains($"<EMPLID>{psid}</EMPLID>"));
        }

        [Fact]
        public void AutoReceiptNumbersReachTheLmsVouchers()
        {
            var v = new[] { "V" + Uid, "V" + Uid };
            foreach (var x in v) Hosts.Rows("insert into lms.tbl_fee_voucher (voucherid, psid, amount) values (@v, 'T1234567890', 5000) returning voucherid", ("v", x));
            // Each update of a matching voucher and psid answers 1.
            Assert.Equal("1", Soap("UpdateAutoReceipt", $"<Voucherid>{v[0]}</Voucherid><Psid>T1234567890</Psid><ReceiptNumber>R{v[0]}</ReceiptNumber>"));
            Assert.Equal("1", Soap("UpdateAutoReceipt", $"<Voucherid>{v[1]}</Voucherid><Psid>T1234567890</Psid><ReceiptNumber>R{v[1]}</ReceiptNumber>"));
            // A psid that does not match the voucher updates nothing and answers 0.
            Assert.Equal("0", Soap("UpdateAutoReceipt", $"<Voucherid>{v[0]}</Voucherid><Psid>T0000000000</Psid><ReceiptNumber>X</ReceiptNumber>"));
            // An empty receipt number answers an empty string and leaves the stored receipt as it
            // was, as the next check shows.
            Assert.Equal("", Soap("UpdateAutoReceipt", $"<Voucherid>{v[1]}</Voucherid><Psid>T1234567890</Psid><ReceiptNumber></ReceiptNumber>"));
            Assert.Equal(v.Select(x => "R" + x), v.Select(x => (string)Hosts.Rows("select receiptnumber from lms.tbl_fee_voucher where voucherid = @v", ("v", x)).Single()["receiptnumber"]));
        }
        [Fact]
        public void ActiveExamTimeCodesGoToTheErp()
        {
            var codes = new[] { "ETC" + Uid, "ETC" + Uid, "ETC" + Uid };
            // i < 2 makes the first two codes active and the third inactive.
            for (int i = 0; i < 3; i++)
                Hosts.Rows("insert into arms.tbl_examtimecode (examtimecode, examname, examdate, isactive) values (@c, 'Test', '2026-12-01', @a) returning examtimecode", ("c", codes[i]), ("a", i < 2));
            var (status, body) = Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/getExamTimeCodeFromScoreTool?accessToken=x");
            // Active codes left by other tests may also appear, so only membership is checked.
            var got = JArray.Parse(body).Select(x => (string)x["ExamTimeCode"]).ToList();
            Assert.Equal(200, status);
            Assert.Contains(codes[0], got);
            Assert.Contains(codes[1], got);
            Assert.DoesNotContain(codes[2], got);
        }
        [Fact]
        public void StudentEnquiriesAreSavedInTheLms()
        {
            // Sends an enquiry with a token in the query and returns the unwrapped JSON string
            // holding the status object.
            string Save(string first, string mobile) => (string)JToken.Parse(Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/saveStudentIntera?accessToken=x&firstName=" + first +
                $"&lastName=Rao&mobile={mobile}&emailId=a@x.in&city=Kota&state=RJ&source=web&streamId=1&courseHeadTypeId=2&courseId=3&centerId=C1&NeedResponse=true").Body);
            // n is below 100000000, so D8 pads it to eight digits and each mobile is 9, eight
            // digits, then 0 or 1: ten digits.
            var n = Math.Abs(Guid.NewGuid().GetHashCode()) % 100000000;
            var m = new[] { $"9{n:D8}0", $"9{n:D8}1" };
            int seen = Received("lms").Count;
            // Each new mobile is given a numeric usid in ResponseMessage.
            var usids = m.Select(x => (string)JObject.Parse(Save("Asha", x))["ResponseMessage"]).ToList();
            Assert.All(usids, u => Assert.Matches("^[0-9]+$", u));
            Assert.NotEqual(usids[0], usids[1]);
            // The same mobile with another first name is refused as a different student.
            Assert.Contains("different student", Save("Bina", m[0]));
            // A two-digit mobile is refused as invalid data.
            Assert.StartsWith("Invalid data", Save("Asha", "12"));
            // Exactly one LMS relay after seen carries the second mobile.
            Assert.Single(Received("lms").Skip(seen), e => ((string)e["body"]).Contains($"<Mobile>{m[1]}</Mobile>"));
        }

        [Fact]
        public void ErpDataIsPushedToTheCrm()
        {
            // Sends the JSON with the default token header and unwraps the JSON string answer.
            string Push(string json) => (string)JToken.Parse(Hosts.Post("Service1.svc/api/LorrinexUtility/PushDataErpSf", json, "application/json", Hosts.MitevikHeader()).Body);
            var names = new[] { "School " + Uid, "School " + Uid };
            // The body names the HTTP verb and the Account path, and carries the payload as a JSON
            // string.
            string Body(string verb, string url, JObject payload) => new JObject { ["methodType"] = verb, ["url"] = "/services/data/v51.0/sobjects/Account/" + url, ["payload"] = payload.ToString() }.ToString();
            // Each post creates an account, and its id is read from the answer.
            var ids = names.Select(n => (string)JObject.Parse(Push(Body("post", "", new JObject { ["Name"] = n })))["id"]).ToList();
            Assert.Equal("NoContent", Push(Body("patch", ids[1], new JObject { ["Phone"] = "12345" })));
            // Patching an unknown id passes on the CRM's NOT_FOUND.
            Assert.Contains("NOT_FOUND", Push(Body("patch", "001NOPE", new JObject())));
            // The token the service stored for its CRM user, used to read the accounts directly.
            var token = (string)Hosts.Rows("select accesstoken from sf.tbl_authentication where authoriseduser = 'dev-username' order by id desc limit 1").Single()["accesstoken"];
            JObject Account(string id)
            {
                var request = new HttpRequestMessage(HttpMethod.Get, $"{Partners}crm/services/data/v51.0/sobjects/Account/{id}");
                request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
                return JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
            }
            // The CRM holds both accounts under the names they were created with.
            Assert.Equal(names, ids.Select(i => (string)Account(i)["Name"]));
            Assert.Equal("12345", (string)Account(ids[1])["Phone"]);
            // Sending only a wrong AccessToken header gives an answer containing 401.
            Assert.Contains("401", Hosts.Post("Service1.svc/api/LorrinexUtility/PushDataErpSf", "{}", "application/json", new Dictionary<string, string> { ["AccessToken"] = "x" }).Body);
        }
    }
}
