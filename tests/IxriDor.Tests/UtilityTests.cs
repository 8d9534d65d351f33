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
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };
        static string Partners => Environment.GetEnvironmentVariable("IXRIDOR_PARTNERS") ?? "http://127.0.0.1:8090/";
        static string Sqs => Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_SQS") ?? "http://127.0.0.1:5000";
        static string Uid => Guid.NewGuid().ToString("N").Substring(0, 10);

        static string Soap(string op, string inner)
        {
            var (status, body) = Hosts.Post("Service1.svc/soap", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                $"<{op} xmlns=\"http://tempuri.org/\">{inner}</{op}></s:Body></s:Envelope>", "text/xml",
                new Dictionary<string, string> { ["SOAPAction"] = $"\"http://tempuri.org/ILorrinexInteraUtilSoap/{op}\"" });
            Assert.Equal(200, status);
            var x = System.Xml.Linq.XElement.Parse(body).Descendants().First(e => e.Name.LocalName == op + "Result");
            return x.Value;
        }

        /// <summary>POSTs to api/LorrinexInteraUtilRest/op with the AccessToken header (and more headers) and returns the operation's string.</summary>
        static string Rest(string op, string json, params (string, string)[] headers)
        {
            var h = Hosts.MitevikHeader();
            foreach (var (k, v) in headers) h[k] = v;
            var (status, body) = Hosts.Post("Service1.svc/api/LorrinexInteraUtilRest/" + op, json, "application/json", h);
            Assert.Equal(200, status);
            return (string)JToken.Parse(body);
        }

        static JArray Received(string partner) => JArray.Parse(http.GetStringAsync(Partners + "_received?partner=" + partner).Result);
        static List<string> Calls(string partner, int seen) => Received(partner).Skip(seen).Select(e => e["method"] + " " + e["path"]).ToList();

        static string SqsCall(string form)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Sqs + "/") { Content = new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded") };
            request.Headers.TryAddWithoutValidation("Authorization", "AWS4-HMAC-SHA256 Credential=testing/20200101/us-east-1/sqs/aws4_request, SignedHeaders=host, Signature=0");
            return http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        static void WaitFor(Func<bool> done, int seconds)
        {
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !done(); Thread.Sleep(500))
                Assert.True(DateTime.UtcNow < end, "timed out");
        }

        [Fact]
        public void GetDataEchoesEachValue()
        {
            Assert.Equal("a & b", Soap("GetData", "<data>a &amp; b</data>"));
            Assert.Equal("second", Soap("GetData", "<data>second</data>"));
        }

        [Fact]
        public void LongUrlsAreShortenedOverSoap()
        {
            var urls = new[] { "https://example.org/fees?id=" + Uid, "https://example.org/admit?roll=" + Uid };
            int seen = Received("short").Count;
            foreach (var url in urls)
            {
                var answer = JObject.Parse(Soap("getShortUrlSoap", $"<longUrlBase64>{Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(url))}</longUrlBase64>"));
                Assert.Equal(url, (string)answer["longUrl"]);
                Assert.StartsWith(Partners + "short/", (string)answer["shortUrl"]);
                Assert.Single(Hosts.Rows("select id from ixridor.tbl_website_api_log where vendor = 'ShortURL' and request like @u", ("u", "%" + url + "%")));
            }
            Assert.Equal(urls, Received("short").Skip(seen).Select(e => (string)JObject.Parse((string)e["body"])["longUrl"]));
        }

        [Fact]
        public void SmsGoesOutSingleWithATokenAndInBulk()
        {
            var token = Hosts.SeedToken();
            int seen = Received("sms").Count;
            var (_, single) = Hosts.Get($"Service1.svc/api/LorrinexUtility/sendSmsReq?accessToken={token}&mobileNumber=9876500011&message=Fee%20due%20{Uid}");
            var sent = JObject.Parse((string)JObject.Parse((string)JToken.Parse(single))["ResponseMessage"]);
            Assert.Equal(("9876500011", "SUBMITTED"), ((string)sent["mobile"], (string)sent["status"]));
            var (_, refused) = Hosts.Get("Service1.svc/api/LorrinexUtility/sendSmsReq?accessToken=wrong&mobileNumber=9876500012&message=x");
            Assert.Contains("401", refused);

            var (status, bulk) = Hosts.Post("Service1.svc/api/LorrinexUtility/sendSmsBulkReq",
                "[{\"mobile\":\"9876500013\",\"message\":\"a\"},{\"mobile\":\"9876500014\",\"message\":\"b\"}]", "application/json");
            Assert.Contains("202", bulk);
            var calls = Received("sms").Skip(seen).ToList();
            Assert.Equal(new[] { "/sms/single", "/sms/bulk" }, calls.Select(e => (string)e["path"]));
            Assert.Contains("9876500014", (string)calls[1]["body"]);
        }

        [Fact]
        public void NotificationsAreQueuedWithTheSourcesCredentials()
        {
            var source = "src" + Uid; var queue = source + ".fifo"; var none = "none" + Uid;
            Assert.Contains(queue, SqsCall($"Action=CreateQueue&QueueName={queue}&Attribute.1.Name=FifoQueue&Attribute.1.Value=true&Attribute.2.Name=ContentBasedDeduplication&Attribute.2.Value=true"));
            Hosts.Rows("insert into dbo.tbl_awssqscredentials (source, accesskey, secretkey, awsqueueendpoint, queuename) values (@s, 'testing', 'testing', @e, @q) returning id",
                ("s", source), ("e", Sqs + "/123456789012"), ("q", queue));
            var ids = new[] { "R1", "R2" }.Select(r => Rest("Notification", $"{{\"Source\":\"{source}\",\"RefrenceId\":\"{r}\",\"Request\":{{\"mobile\":\"98765\",\"text\":\"hi {r}\"}}}}")).ToList();
            var got = SqsCall($"Action=ReceiveMessage&QueueUrl={Sqs}/123456789012/{queue}&MaxNumberOfMessages=10");
            foreach (var id in ids) Assert.Contains($"<MessageId>{id}</MessageId>", got);
            Assert.Contains("hi R2", got);
            Assert.Equal("", Rest("Notification", "{\"Source\":\"" + none + "\",\"RefrenceId\":\"R3\",\"Request\":{}}"));
            var log = Hosts.Rows("select refrenceid, response, status from ixridor.tbl_notification_log where source in (@s, @n) order by id", ("s", source), ("n", none));
            Assert.Equal(new[] { ("R1", ids[0], "S"), ("R2", ids[1], "S"), ("R3", "", "F") }, log.Select(r => ((string)r["refrenceid"], (string)r["response"], (string)r["status"])));

            var (_, refused) = Hosts.Post("Service1.svc/api/LorrinexInteraUtilRest/Notification", "{}", "application/json", new Dictionary<string, string> { ["AccessToken"] = "wrong" });
            Assert.Contains("401", refused);
        }

        static string NewUser(string nick) => (string)JObject.Parse(Rest("CreateUserMsTeamsOne",
            $"{{\"PSID\":\"{nick}\",\"FirstName\":\"Ravi\",\"LastName\":\"Kumar\",\"DOB\":\"2008-04-05\"}}").Trim('[', ']'))["Id"];

        [Fact]
        public void TeamsUsersAreCreatedChangedAndDeleted()
        {
            int seen = Received("graph").Count;
            var psid = "9" + Uid;
            var one = JObject.Parse(Rest("CreateUserMsTeamsOne", $"{{\"PSID\":\"{psid}\",\"FirstName\":\"Ravi\",\"LastName\":\"Kumar\",\"DOB\":\"2008-04-05\"}}").Trim('[', ']'));
            Assert.Equal(("Success", psid + "@campus.example"), ((string)one["Status"], (string)one["UserPrincipalName"]));
            var bad = JObject.Parse(Rest("CreateUserMsTeamsOne", "{\"PSID\":\"123\",\"FirstName\":\"A\",\"LastName\":\"B\",\"DOB\":\"2008-04-05\"}").Trim('[', ']'));
            Assert.Equal("Failed", (string)bad["Status"]);
            var nick = "u" + Uid;
            var created = Rest("CreateUserMsTeams", $"{{\"accountEnabled\":true,\"displayName\":\"Asha Rao\",\"mailNickname\":\"{nick}\",\"userPrincipalName\":\"{nick}@campus.example\",\"passwordProfile\":{{\"password\":\"Xy@12345\"}}}}");
            var id = (string)JObject.Parse(created.Substring(0, created.IndexOf("}{") + 1))["id"];
            Assert.EndsWith($"{{\"ImmutableId\":\"{Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(id))}\"}}", created);

            Assert.Contains("204", Rest("UpdateUserMsTeams", "{\"accountEnabled\":false}", ("UserId", id)));
            Assert.Contains("newPassword", Rest("ResetPasswordMsTeams", "{\"newPassword\":\"N3w@pass1\"}", ("UserId", id)));
            var licensed = JObject.Parse(Rest("AssignLicenseMsTeams", "{\"addLicenses\":[{\"skuId\":\"sku-2\"}],\"removeLicenses\":[]}", ("UserId", id)));
            Assert.Equal(2, ((JArray)licensed["assignedLicenses"]).Count);
            Assert.False((bool)licensed["accountEnabled"]);
            Assert.Contains("true", Rest("RevokeSignInSessionsMsTeams", "", ("UserId", id)));
            Assert.Contains("true", Rest("invalidateAllRefreshTokensMsTeams", "", ("UserId", id)));
            Assert.Contains("204", Rest("DeleteUserMsTeams", "", ("UserId", id)));
            Assert.Contains("Request_ResourceNotFound", Rest("DeleteUserMsTeams", "", ("UserId", id)));
            Assert.Contains("401", Rest("UpdateUserMsTeams", "{}"));

            var u = "/graph/v1.0/users/" + id;
            var calls = Calls("graph", seen).Where(c => !c.Contains("/oauth2/")).Skip(2).ToList();
            Assert.Equal(new[] { "POST /graph/v1.0/users", $"POST {u}/assignLicense", $"PATCH {u}", $"POST /graph/beta/users/{id}/revokeSignInSessions",
                $"POST {u}/authentication/passwordMethods/{id}/resetPassword", $"POST {u}/assignLicense", $"POST {u}/revokeSignInSessions",
                $"POST /graph/beta/users/{id}/invalidateAllRefreshTokens", $"DELETE {u}", $"DELETE {u}" }, calls);
            Assert.Contains(Hosts.Rows("select apitype from ixridor.tbl_msteams_api_log where request like @u", ("u", "%" + id + "/assignLicense%")), r => (string)r["apitype"] == "AssignLicenseMsTeams");
        }

        [Fact]
        public void TeamsGroupsGetTheirTeamChannelsMembersAndOwners()
        {
            int seen = Received("graph").Count;
            var user = NewUser("8" + Uid);
            var group = JObject.Parse(Rest("CreateGroupMsTeams", $"{{\"displayName\":\"JEE {Uid}\",\"mailNickname\":\"g{Uid}\",\"mailEnabled\":true,\"securityEnabled\":false,\"groupTypes\":[\"Unified\"]}}", ("Stream", "JEE")));
            var g = (string)group["id"];
            // The stream's channels are made on background threads three seconds apart.
            WaitFor(() => Calls("graph", seen).Count(c => c == $"POST /graph/v1.0/teams/{g}/channels") == 3, 30);
            Assert.Contains($"PUT /graph/v1.0/groups/{g}/team", Calls("graph", seen));

            Assert.Contains("204", Rest("AddMemberGroup", $"{{\"members@odata.bind\":[\"https://graph.microsoft.com/v1.0/directoryObjects/{user}\"]}}", ("GroupId", g)));
            Assert.Contains("204", Rest("RemoveMemberGroup", "", ("GroupId", g), ("UserId", user)));
            Assert.Contains("Request_ResourceNotFound", Rest("RemoveMemberGroup", "", ("GroupId", g), ("UserId", user)));
            Assert.Contains("204", Rest("AddOwnerMemberGroup", $"{{\"@odata.id\":\"https://graph.microsoft.com/v1.0/users/{user}\"}}", ("GroupId", g)));
            Assert.Equal("Doubts", (string)JObject.Parse(Rest("CreateChannel", "{\"displayName\":\"Doubts\",\"description\":\"d\"}", ("TeamId", g)))["displayName"]);
            Assert.Contains("NameAlreadyExists", Rest("CreateChannel", "{\"displayName\":\"Physics\"}", ("TeamId", g)));
            Assert.Matches("^/teams\\('[0-9a-f-]{36}'\\)/operations", Rest("CreateTeam", $"{{\"displayName\":\"Staff {Uid}\",\"template@odata.bind\":\"standard\"}}"));
            Assert.Equal("succeeded", (string)JObject.Parse(Rest("ArchiveMsTeams", "", ("TeamId", g)))["status"]);
            Assert.Contains("already archived", Rest("ArchiveMsTeams", "", ("TeamId", g)));
            Assert.Contains($"PATCH /graph/v1.0/groups/{g}", Calls("graph", seen));
            Assert.Contains($"POST /graph/v1.0/groups/{g}/owners/$ref", Calls("graph", seen));
        }

        [Fact]
        public void MeetingsSubscriptionsAndCallRecords()
        {
            var user = NewUser("7" + Uid);
            var ev = JObject.Parse(Rest("CreateEventMsTeams", "{\"subject\":\"Physics class\",\"start\":{\"dateTime\":\"2026-12-20T10:00:00\",\"timeZone\":\"UTC\"}," +
                "\"end\":{\"dateTime\":\"2026-12-20T11:00:00\",\"timeZone\":\"UTC\"},\"isOnlineMeeting\":true}", ("UserId", user)));
            var moved = JObject.Parse(Rest("UpdateEventMsTeams", "{\"subject\":\"Physics class (moved)\"}", ("UserId", user), ("EventId", (string)ev["id"])));
            Assert.Equal(((string)ev["id"], "Physics class (moved)"), ((string)moved["id"], (string)moved["subject"]));
            Assert.Contains("ErrorInvalidRequest", Rest("CreateEventMsTeams", "{\"subject\":\"no times\"}", ("UserId", user)));

            var exp = DateTime.UtcNow.AddDays(2).ToString("yyyy-MM-ddTHH:mm:ssZ");
            var sub = JObject.Parse(Rest("Subscriptions", $"{{\"changeType\":\"created\",\"notificationUrl\":\"https://hooks.example/{Uid}\",\"resource\":\"/communications/callRecords\",\"expirationDateTime\":\"{exp}\"}}"));
            Assert.Equal(36, ((string)sub["id"]).Length);

            Hosts.Rows("update ixridor.tbl_subscriptionsmsteams set subscriptionsid = null where apitype = 'Subscriptions' returning apitype");
            var first = JObject.Parse((string)JToken.Parse(Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/GetSubscriptions").Body));
            Assert.Equal((string)first["id"], (string)Hosts.Rows("select subscriptionsid from ixridor.tbl_subscriptionsmsteams where apitype = 'Subscriptions'").Single()["subscriptionsid"]);
            int seen = Received("graph").Count;
            var renewed = JObject.Parse((string)JToken.Parse(Hosts.Get("Service1.svc/api/LorrinexInteraUtilRest/GetSubscriptions").Body));
            Assert.Equal((string)first["id"], (string)renewed["id"]);
            Assert.Equal(new[] { "PATCH /graph/v1.0/subscriptions/" + first["id"] }, Calls("graph", seen));

            var join = (string)ev["onlineMeeting"]["joinUrl"];
            var token = (string)Hosts.Rows("select accesstoken from sf.tbl_authentication where authoriseduser = 'MsTeamsGraph' order by id desc limit 1").Single()["accesstoken"];
            var list = new HttpRequestMessage(HttpMethod.Get, Partners + "graph/v1.0/communications/callRecords");
            list.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
            var record = JObject.Parse(http.SendAsync(list).Result.Content.ReadAsStringAsync().Result)["value"].Single(c => (string)c["joinWebUrl"] == join);
            var got = JObject.Parse(Rest("GetCommunicationCallrecord", "", ("UserId", (string)record["id"])));
            Assert.Equal(join, (string)got["joinWebUrl"]);
            Assert.Single(got["sessions"][0]["segments"]);
            Assert.Contains("NotFound", Rest("GetCommunicationCallrecord", "", ("UserId", "nope")));
        }
        [Fact]
        public void BflLeadsGoWithAFreshTokenAndInboundCallsAreRelayed()
        {
            Hosts.Rows("insert into sf.tbl_authentication (authoriseduser, accesstoken, instanceurl) values ('dev-BFLusername', @t, 'r') returning id", ("t", "stale-" + Uid));
            int seen = Received("bfl").Count;
            var m = "98" + Uid.Substring(0, 8);
            var first = JObject.Parse(Rest("BFLLeadManagement", $"{{\"name\":\"Kiran\",\"mobile\":\"{m}\"}}"));
            var second = JObject.Parse(Rest("BFLLeadManagement", $"[{{\"mobile\":\"{m}1\"}},{{\"mobile\":\"{m}2\"}}]"));
            Assert.Equal(("success", 2), ((string)second["status"], (int)second["count"]));
            Assert.NotEqual((string)first["referenceId"], (string)second["referenceId"]);
            Assert.Contains("error", Rest("BFLLeadManagement", "not json"));
            Assert.StartsWith("IA", (string)JObject.Parse(Rest("BFLInboundOne", $"{{\"callId\":\"{m}\"}}"))["referenceId"]);
            Assert.StartsWith("IB", (string)JObject.Parse(Rest("BFLInboundTwo", $"{{\"callId\":\"{m}\"}}"))["referenceId"]);
            Assert.Equal(new[] { "POST /bfl/lead", "POST /bfl/oauth2/token", "POST /bfl/lead", "POST /bfl/lead", "POST /bfl/lead", "POST /bfl/inboundone", "POST /bfl/inboundtwo" }, Calls("bfl", seen));
            Assert.Equal(5, Hosts.Rows("select id from ixridor.tbl_website_api_log where vendor = 'BFL' and request like @m", ("m", "%" + m + "%")).Count);
        }
    }
}
