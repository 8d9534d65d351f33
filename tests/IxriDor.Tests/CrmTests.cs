/*
 * Exercises the program's CRM operations end to end over HTTP. Each test seeds rows with
 * Hosts.Rows and calls an operation under Service1.svc/api/SF or the SOAP endpoint. It then checks
 * the answer, the resulting database rows, the records the CRM host keeps, and the requests the
 * partner hosts logged through Hosts.Received. All tests share one HttpClient and one Random, and
 * tag their data with Uid suffixes so runs and neighbouring tests do not collide. Record and the
 * direct CRM posts read the newest stored token, so the program must already have logged in, which
 * is why some tests first send an empty InsertLead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>The CRM contract ISalesForce (api/SF) against the CRM stand-in, the SQL Server and Oracle stand-ins.</summary>
    public class CrmTests
    {
        /// <summary>
        /// A single client serves every direct call to the partner hosts; HttpClient is designed to
        /// be reused rather than created per request.
        /// </summary>
        static readonly HttpClient http = new HttpClient();
        /// <summary>
        /// Used as a URL prefix with paths such as "crm/..." appended directly, so no separator is
        /// added between the two.
        /// </summary>
        static string Partners => Hosts.Partners;
        /// <summary>
        /// A property, not a field: each read takes the first 8 of the 32 hex digits of a fresh
        /// GUID, so two reads differ. Tests that need one suffix in several places store it once in
        /// a local, such as n.
        /// </summary>
        static string Uid => Guid.NewGuid().ToString("N").Substring(0, 8);
        static readonly Random R = new Random(); // one generator: new ones made in the same tick repeat their numbers

        /// <summary>Posts to api/SF/op and returns the operation's string answer.</summary>
        static string Sf(string op, string json)
        {
            // The operation name is appended to the api/SF route and the body is sent as JSON.
            var (status, body) = Hosts.Post("Service1.svc/api/SF/" + op, json, "application/json");
            // Any status other than 200 fails the test with the operation, status and body in the
            // message. Answers that report errors as text (401, 405, NOT_FOUND) still come back
            // with 200.
            Assert.True(status == 200, op + " answered " + status + ": " + body);
            // If the body is a JSON string, ToString returns its content without quotes, so
            // "\"NoContent\"" becomes NoContent. Any other token is re-serialised with Json.NET's
            // indented formatting, which is why some callers strip spaces before comparing.
            return JToken.Parse(body).ToString();
        }

        /// <summary>
        /// Takes the newest token row for 'dev-username' by highest id. Single throws if the table
        /// has no such row, so the program must have logged in at least once before this is called.
        /// </summary>
        static string StoredToken() => (string)Hosts.Rows("select accesstoken from sf.tbl_authentication where authoriseduser = 'dev-username' order by id desc limit 1").Single()["accesstoken"];

        /// <summary>A record as the CRM stand-in keeps it.</summary>
        static JObject Record(string type, string id)
        {
            // Reads the record straight from the CRM host's REST path, without going through the
            // program, so the test sees what was actually stored there.
            var request = new HttpRequestMessage(HttpMethod.Get, $"{Partners}crm/services/data/v51.0/sobjects/{type}/{id}");
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + StoredToken());
            // Blocks on the result. A reply that is not a JSON object makes JObject.Parse throw a
            // JsonException, which the PSID polling loop further down catches and retries.
            return JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// The CRM host's request log; entries carry "path", "body" and "headers". Tests take its
        /// Count before acting and Skip that many entries, so only their own later requests are
        /// examined.
        /// </summary>
        static JArray Received() => Hosts.Received("crm");

        /// <summary>
        /// Builds a composite "records" body with one record per name, typed by type and given
        /// referenceId "r" plus the name. For example, Tree("Campaign","Cx","Dx") gives two
        /// Campaign records with referenceIds rCx and rDx.
        /// </summary>
        static string Tree(string type, params string[] names) => new JObject
        {
            ["records"] = new JArray(names.Select(n => new JObject { ["attributes"] = new JObject { ["type"] = type, ["referenceId"] = "r" + n }, ["Name"] = n }))
        }.ToString();

        static List<string> TreeIds(string answer)
        {
            // The answer is parsed after Sf has turned it back into JSON text.
            var o = JObject.Parse(answer);
            // A tree answer with hasErrors true fails here, and the whole answer is shown in the
            // message.
            Assert.False((bool)o["hasErrors"], answer);
            // The ids are returned in the order of "results", so ids[1] is the record made from
            // the second name.
            return o["results"].Select(r => (string)r["id"]).ToList();
        }

        [Fact]
        public void ARefusedStoredTokenLogsInAgainAndAStoredTokenIsReused()
        {
            // The inserted row has a higher id than any existing row, so StoredToken and the
            // program now pick the "stale-" token, which the CRM host refuses. This forces a fresh
            // login on the next CRM call.
            Hosts.Rows("insert into sf.tbl_authentication (authoriseduser, accesstoken, instanceurl) values ('dev-username', @t, @u) returning id",
                ("t", "stale-" + Uid), ("u", Partners + "crm"));
            // Marks the log position so that only calls made from here on are examined.
            int seen = Received().Count;
            var name = "Lead" + Uid;
            // InsertLead takes a JSON array of leads and answers with an array of results in the
            // same order.
            var ids = JArray.Parse(Sf("InsertLead", $"[{{\"LastName\":\"{name}\",\"Company\":\"A\"}}]"));
            // This lead's calls and the logins among them (a job of an earlier test may log in too, having read the stale token).
            var calls = Received().Skip(seen).Select(e => ((string)e["body"]).Contains(name) ? (string)e["path"] : (string)e["path"] == "/crm/services/oauth2/token" ? "login" : null).Where(c => c != null);
            // Requests whose body contains the lead name become their path, token requests become
            // "login", and all others are dropped. The regex expects the refused lead call, one or
            // more logins, and the lead call again, possibly followed by logins from other tests.
            // For example, "Lead/,login,Lead/" matches.
            Assert.Matches("^/crm/services/apexrest/Lead/,(login,)+/crm/services/apexrest/Lead/(,login)*$", string.Join(",", calls));
            // The retried call really created the lead under the returned id.
            Assert.Equal(name, (string)Record("Lead", (string)ids[0]["id"])["LastName"]);
            // After the re-login, the newest stored token is the one the program obtained.
            var stored = StoredToken();
            seen = Received().Count;
            var account = "Acc" + Uid;
            Assert.True((bool)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"" + account + "\"}"))["success"]);
            // The next call carries that same token as a Bearer header, so a stored, accepted
            // token is reused. Single requires exactly one logged request with this account name.
            Assert.Equal("Bearer " + stored, (string)Received().Skip(seen).Single(e => ((string)e["body"]).Contains(account))["headers"]["Authorization"]);
        }

        [Fact]
        public void LeadsAndAccountsReachTheCrmOverRestAndSoap()
        {
            // Two separate reads of Uid give two different last names.
            var a = "L" + Uid; var b = "L" + Uid;
            var ids = JArray.Parse(Sf("InsertLead", $"[{{\"LastName\":\"{a}\"}},{{\"LastName\":\"{b}\"}}]")).Select(x => (string)x["id"]).ToList();
            // The returned ids follow input order: the first id reads back as a, the second as b.
            Assert.Equal(new[] { a, b }, ids.Select(id => (string)Record("Lead", id)["LastName"]));
            // Malformed input is not an HTTP failure; the operation answers 200 with the CRM's
            // parser error text.
            Assert.Contains("JSON_PARSER_ERROR", Sf("InsertLead", "{not json"));
            Assert.Contains("JSON_PARSER_ERROR", Sf("InsertAccount", "{not json"));

            // Builds a SOAP 1.1 envelope around one data element and sends a quoted SOAPAction
            // header. SecurityElement.Escape encodes the JSON's quotes and angle brackets so the
            // payload stays valid XML. Only the body is returned; the status is not checked.
            string Soap(string op, string data) => Hosts.Post("Service1.svc/soap",
                $"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><{op} xmlns=\"http://tempuri.org/\"><data>{System.Security.SecurityElement.Escape(data)}</data></{op}></s:Body></s:Envelope>",
                "text/xml", new Dictionary<string, string> { ["SOAPAction"] = $"\"http://tempuri.org/ILorrinexInteraUtilSoap/{op}\"" }).Body;
            var bulk = $"[{{\"LastName\":\"{a}s\"}},{{\"LastName\":\"{b}s\"}}]";
            // The SOAP reply only says Success, so the created ids have to be found through the
            // bulk insert log.
            Assert.Contains("<InsertLeadSoapResult>Success</InsertLeadSoapResult>", Soap("InsertLeadSoap", bulk));
            // The log row is matched on its request column equal to the exact bulk text, so the
            // string sent and the string searched for must match character for character.
            var log = Hosts.Rows("select response from sf.tbl_anthebulkinsertlog where request = @r", ("r", bulk)).Single();
            var leadIds = JArray.Parse((string)log["response"]).Select(x => (string)x["id"]).ToList();
            // Both created leads got a student id mapping row; the array is passed as one
            // parameter to any(@ids).
            Assert.Equal(2, Hosts.Rows("select 1 from sf.tbl_student_id_mapping_master where sfleadid = any(@ids)", ("ids", leadIds.ToArray())).Count);
            var acc = Soap("InsertAccountSoap", "{\"Name\":\"S" + a + "\"}");
            // The account reply embeds JSON text, and the regex takes the first "id" value made of
            // word characters, assuming literal quotes in the reply.
            var accId = System.Text.RegularExpressions.Regex.Match(acc, "\"id\":\"(\\w+)\"").Groups[1].Value;
            Assert.Equal("S" + a, (string)Record("Account", accId)["Name"]);
        }

        [Fact]
        public void DealRecordsAreCreatedAsTrees()
        {
            var n = Uid;
            // Each tuple gives the operation, the record type put in the tree, and the type read
            // back. InsertScholarship sends QuoteLineItem records, so its results are read back as
            // quote line items.
            foreach (var (op, type, kept) in new[] { ("InsertOpportunity", "Opportunity", "Opportunity"), ("InsertQuote", "Quote", "Quote"),
                ("InsertQuoteLine", "QuoteLineItem", "QuoteLineItem"), ("InsertScholarship", "QuoteLineItem", "QuoteLineItem") })
            {
                var ids = TreeIds(Sf(op, Tree(type, op + n + "a", op + n + "b")));
                // Checking the second record by name confirms that result ids follow input order
                // for every operation.
                Assert.Equal(op + n + "b", (string)Record(kept, ids[1])["Name"]);
            }
            // A record with no attributes type makes the CRM answer hasErrors true. Spaces are
            // removed because Sf returns indented JSON, which has a space after each colon.
            Assert.Contains("\"hasErrors\":true", Sf("InsertOpportunity", "{\"records\":[{\"Name\":\"no type\"}]}").Replace(" ", ""));
        }

        [Fact]
        public void CampaignsAreCreatedAndUpdated()
        {
            var n = Uid;
            var ids = TreeIds(Sf("CreateCampaign", Tree("Campaign", "C" + n, "D" + n)));
            // The campaign to change is named by the id of the second created record. IsActive is
            // sent as the text "True" yet reads back as a boolean below.
            Assert.Equal("NoContent", Sf("UpdateCampaign", $"{{\"Salesforceid\":\"{ids[1]}\",\"SourceName\":\"E{n}\",\"Status\":\"Planned\",\"IsActive\":\"True\",\"BranchCode\":\"B1\"}}"));
            var c = Record("Campaign", ids[1]);
            // Name follows SourceName, so E plus n replaces the D plus n the campaign was created
            // with.
            Assert.Equal(("E" + n, "Planned", true), ((string)c["Name"], (string)c["Status"], (bool)c["IsActive"]));
            // An id the CRM does not know gives an empty answer rather than an error text.
            Assert.Equal("", Sf("UpdateCampaign", "{\"Salesforceid\":\"not-an-id\",\"SourceName\":\"x\"}"));
        }

        [Fact]
        public void OpportunityFieldsArePatched()
        {
            var ids = TreeIds(Sf("InsertOpportunity", Tree("Opportunity", "O" + Uid, "P" + Uid)));
            // The record to patch is named by the AccountId field, here holding an opportunity id
            // returned by InsertOpportunity.
            Assert.Equal("NoContent", Sf("UpdateOpportunity", $"{{\"records\":[{{\"AccountId\":\"{ids[0]}\",\"StageName\":\"Closed Won\"}}]}}"));
            // The two payment and roll-number updates both patch ids[1]; the read-back at 125
            // shows that the second patch did not clear the first.
            Assert.Equal("NoContent", Sf("UpdateOpportunityPayment", $"{{\"records\":[{{\"AccountId\":\"{ids[1]}\",\"AESL_Transaction_ID__c\":\"T1\"}}]}}"));
            Assert.Equal("NoContent", Sf("UpdateAntheOpportunity", $"{{\"records\":[{{\"AccountId\":\"{ids[1]}\",\"AESL_Roll_No__c\":\"R7\"}}]}}"));
            Assert.Equal("Closed Won", (string)Record("Opportunity", ids[0])["StageName"]);
            var p = Record("Opportunity", ids[1]);
            Assert.Equal(("T1", "R7"), ((string)p["AESL_Transaction_ID__c"], (string)p["AESL_Roll_No__c"]));
            // An unknown id yields the CRM's NOT_FOUND text inside a 200 answer.
            Assert.Contains("NOT_FOUND", Sf("UpdateOpportunity", "{\"records\":[{\"AccountId\":\"006NoSuchRecord\",\"StageName\":\"X\"}]}"));
        }

        [Fact]
        public void RemarksFromTheCrmAreStoredAndAWrongTokenIsRefused()
        {
            // The AccessToken the program accepts for inbound calls comes from Hosts.SeedToken and
            // is placed in the request body.
            var token = Hosts.SeedToken();
            // A random 9-digit SDID keeps this run's remark rows apart from earlier ones.
            int sdid = R.Next(100000000, 999999999);
            // The first two remarks are complete; the second contains an apostrophe, checking that
            // quotes survive storage. The third has an unparseable FollowupDate and no creator
            // fields.
            var answer = JArray.Parse(Sf("InsertUpdateRemarksSF", $"{{\"AccessToken\":\"{token}\",\"records\":[" +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r1\",\"Remark\":\"call back\",\"FollowupDate\":\"2026-12-20 10:00\",\"Createdby\":\"sf\",\"CreatedDate\":\"2026-12-13\"}}," +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r2\",\"Remark\":\"it's fine\",\"FollowupDate\":\"2026-12-21\",\"Createdby\":\"sf\",\"CreatedDate\":\"2026-12-13\"}}," +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r3\",\"Remark\":\"x\",\"FollowupDate\":\"no date\"}}]}}"));
            // Results come back per record in input order, so the third record alone fails.
            Assert.Equal(new[] { "Success", "Success", "Failed" }, answer.Select(r => (string)r["Message"]));
            // SDID is bound as text; rows ordered by id follow insertion order, and only the two
            // successful remarks were stored.
            var rows = Hosts.Rows("select id, remarks from sf.tbl_remarks where sdid = @s order by id", ("s", sdid.ToString()));
            Assert.Equal(new[] { "call back", "it's fine" }, rows.Select(r => (string)r["remarks"]));
            // Each successful result reports the id of its stored row as LMSRmkid.
            Assert.Equal(rows[1]["id"].ToString(), (string)answer[1]["LMSRmkid"]);
            // A wrong AccessToken yields an answer containing 401 while the HTTP status stays 200.
            Assert.Contains("401", Sf("InsertUpdateRemarksSF", "{\"AccessToken\":\"wrong-" + Uid + "\",\"records\":[]}"));
            // InsertRemarksByLMS with only an SDID answers the plain text NA.
            Assert.Equal("NA", Sf("InsertRemarksByLMS", "{\"SDID\":1}"));
        }

        [Fact]
        public void LmsUsersAndStudentInfoReachTheCrm()
        {
            var n = Uid;
            // The users are created in the CRM, and the answer lists their ids in input order.
            var users = JArray.Parse(Sf("SynchedLMSUser", $"[{{\"Username\":\"a{n}@x\"}},{{\"Username\":\"b{n}@x\"}}]"));
            Assert.Equal("b" + n + "@x", (string)Record("User", (string)users[1]["id"])["Username"]);
            var acc = (string)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"I" + n + "\"}"))["id"];
            // The answers of these two updates are not checked; their effect is read back from the
            // account at 155.
            Sf("UpdateApplicationNo", $"[{{\"Id\":\"{acc}\",\"AESL_Application_No__c\":\"APP{n}\"}}]");
            Sf("UpdateProfileSalesForce", $"{{\"Id\":\"{acc}\",\"PersonEmail\":\"{n}@x\"}}");
            var a = Record("Account", acc);
            Assert.Equal(("APP" + n, n + "@x"), ((string)a["AESL_Application_No__c"], (string)a["PersonEmail"]));
            // A profile update for an unknown account id answers with NOT_FOUND.
            Assert.Contains("NOT_FOUND", Sf("UpdateProfileSalesForce", "{\"Id\":\"001Missing\",\"PersonEmail\":\"x\"}"));
            // The Token operation takes AccessToken and Data in the query string with an empty
            // body. The tree is URI-escaped so its quotes and braces survive in the URL.
            var data = Uri.EscapeDataString(Tree("AESL_Token_Management__c", "T" + n));
            // Hosts.Post is called directly here, so unlike Sf the status is not asserted; the
            // body is normalised the same way before the ids are read.
            var id = TreeIds(JToken.Parse(Hosts.Post($"Service1.svc/api/SF/Token?AccessToken=x&Data={data}", "", "application/json").Body).ToString())[0];
            Assert.Equal("T" + n, (string)Record("AESL_Token_Management__c", id)["Name"]);
        }

        [Fact]
        public void StudentAddressesAreStoredAndSentToTheCrm()
        {
            var n = Uid; var token = Hosts.SeedToken(); var sdid = R.Next(100000000, 999999999).ToString();
            // Seeds a country, a state and a city keyed by n. The city's code is "a0Y" plus n and
            // its name is "City" plus n, which lets the two address operations translate between
            // them.
            Hosts.Rows("insert into ps_aes_sfdc_cntr_t values (@c, 'a0C' || @c); insert into ps_aes_sfdc_stat_t values (@c, 'KA', 'a0S' || @c);" +
                "insert into ps_aes_sfdc_city_t values (@c, 'KA', 'City' || @c, 'a0Y' || @c)", ("c", n));
            var acc = (string)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"A" + n + "\"}"))["id"];
            // Links the SDID to the new account so that an address sent for this SDID can point at
            // that account in the CRM.
            Hosts.Rows("insert into sf.tbl_student_id_mapping_master (sdid, sfaccountid, sfopportunityid) values (@s, @a, '006x')", ("s", sdid), ("a", acc));
            // SaveStudentAddress receives addresses carrying the city code. Two use the seeded
            // code; the third uses "unknown" and fails at 173.
            var saved = JArray.Parse(Sf("SaveStudentAddress", $"{{\"AccessToken\":\"{token}\",\"Data\":[{{\"SDID\":{sdid},\"Address1\":\"1 Rd\",\"City\":\"a0Y{n}\",\"SFID\":\"s1\"}}," +
                $"{{\"SDID\":{sdid},\"Address1\":\"2 Rd\",\"City\":\"a0Y{n}\",\"SFID\":\"s2\"}},{{\"SDID\":{sdid},\"Address1\":\"3\",\"City\":\"unknown\",\"SFID\":\"s3\"}}]}}"));
            Assert.Equal(new[] { "Success", "Success", "Failed" }, saved.Select(r => (string)r["Message"]));
            // InsertStudentAddress sends a city name, state and country, and answers with the CRM
            // ids of the records it created.
            var sent = JArray.Parse(Sf("InsertStudentAddress", $"{{\"SDID\":\"{sdid}\",\"Data\":[{{\"Address1\":\"5 Main\",\"City\":\"City{n}\",\"State\":\"KA\",\"Country\":\"{n}\"}}]}}"));
            var address = Record("Address__c", (string)sent[0]["id"]);
            // The CRM record points at the mapped account and holds the city code a0Y plus n,
            // translated from the name City plus n.
            Assert.Equal((acc, "a0Y" + n, "5 Main"), ((string)address["TORRERIO_Student__c"], (string)address["TORRERIO_City__c"], (string)address["TORRERIO_Address_1__c"]));
            var rows = Hosts.Rows("select address1, city from sf.tbl_student_address where sdid = @s order by id", ("s", sdid));
            // Three rows are stored: the two saved addresses and the one sent to the CRM. The
            // failed third address is absent.
            Assert.Equal(new[] { "1 Rd", "2 Rd", "5 Main" }, rows.Select(r => (string)r["address1"]));
            // Every stored row holds the city name, including the saved ones that arrived with the
            // code.
            Assert.All(rows, r => Assert.Equal("City" + n, r["city"]));
        }

        [Fact]
        public void SchoolDetailsAreAddedThenUpdated()
        {
            var token = Hosts.SeedToken(); var org = "S" + Uid;
            // Every call uses the same EXT_ORG_ID, so later calls address the same school.
            string School(string name) => $"{{\"AccessToken\":\"{token}\",\"data\":[{{\"EXT_ORG_ID\":\"{org}\",\"SSchoolName\":\"{name}\",\"City\":\"BLR\",\"UpdatedDate\":\"2026-12-13T00:00:00\",\"CreatedDate\":\"2026-12-13T00:00:00\"}}]}}";
            Assert.Equal("Success", Sf("UpdateSchoolDetails", School("First")));
            Assert.Equal("Success", Sf("UpdateSchoolDetails", School("Second")));
            // Single shows that the second call updated the one existing row instead of adding
            // another.
            Assert.Equal("Second", Hosts.Rows("select sschoolname from lms.tbl_school where ext_org_id = @o", ("o", org)).Single()["sschoolname"]);
            // Only the token is swapped, leaving the rest of the body valid, so the 401 comes from
            // the token alone.
            Assert.Contains("401", Sf("UpdateSchoolDetails", School("x").Replace(token, "wrong")));
        }

        [Fact]
        public void ErpLookupsAnswerFromTheErp()
        {
            // A 6-character business unit taken from a fresh Uid keeps the seeded lookup rows
            // apart between runs.
            var bu = Uid.Substring(0, 6); var token = Hosts.SeedToken();
            // Seeds two concession categories, two approval rows with ranges 0 to 10 and 0 to 100,
            // one document status, and two default centres for one user.
            Hosts.Rows("insert into ps_aes_concession_cat values (@b,'SCH','G','2601','Merit','M1','Merit',10),(@b,'SCH','G','2601','Sibling','S1','Sibling',5);" +
                "insert into ps_aes_adm_approval values (@b,0,10,1,'Branch Head'),(@b,0,100,2,'Zonal Head');" +
                "insert into ps_aes_doc_status values ('P' || @b,'C1',@b,'2026','A1','Verified');" +
                "insert into ixridor.tbl_user_default_center values ('u' || @b,'CTR1','One',@b,true),('u' || @b,'CTR2','Two',@b,true)", ("b", bu));
            var concession = $"{{\"AccessToken\":\"{token}\",\"PSID\":\"P{bu}\",\"BU\":\"{bu}\",\"AcadCareer\":\"SCH\",\"AcadGroup\":\"G\",\"Term\":\"2601\"";
            // The answer is an array carried as text; surrounding quotes are trimmed before it is
            // parsed.
            JArray Rows(string answer) => JArray.Parse(answer.Trim('"'));
            // This operation returns lower-case column names while the "New" variant below uses
            // upper case, so each assertion uses its own key.
            Assert.Equal(new[] { "M1", "S1" }, Rows(Sf("ConcessionCategoryFromERP", concession + "}")).Select(r => (string)r["category_cd"]));
            // Adding Category narrows the result to the matching seeded row.
            Assert.Equal(new[] { "S1" }, Rows(Sf("ConcessionCategoryFromERPNew", concession + ",\"Category\":\"Sibling\"}")).Select(r => (string)r["CATEGORY_CD"]));
            // With a concession of 25, only the row with the 0 to 100 range comes back, and the
            // one with 0 to 10 does not.
            Assert.Equal(new[] { "Zonal Head" }, Rows(Sf("GetAdmissionApproval", $"{{\"AccessToken\":\"{token}\",\"BU\":\"{bu}\",\"Concesssion\":\"25\"}}")).Select(r => (string)r["APPROVER_ROLE"]));
            Assert.Equal(new[] { "CTR1", "CTR2" }, Rows(Sf("GetUserDefaultCenter", $"{{\"AccessToken\":\"{token}\",\"UserId\":\"u{bu}\"}}")).Select(r => (string)r["centerid"]));
            var doc = $"{{\"AccessToken\":\"{token}\",\"EMPLID\":\"P{bu}\",\"crseid\":\"C1\",\"Bu\":\"{bu}\",\"year\":\"2026\",\"ApplicationId\":";
            // A known ApplicationId returns the seeded status; an unknown one answers with Result
            // Failed instead.
            Assert.Equal("Verified", (string)JObject.Parse(Sf("GetDocStatusERP", doc + "\"A1\"}"))["Status"]);
            Assert.Equal("Failed", (string)JObject.Parse(Sf("GetDocStatusERP", doc + "\"A2\"}"))["Result"]);
            Assert.Contains("401", Sf("GetAdmissionApproval", "{\"AccessToken\":\"wrong\",\"BU\":\"x\",\"Concesssion\":\"1\"}"));
        }
            [Fact]
        public void CampaignsFromTheCrmBecomeLmsSources()
        {
            // Both ids start with 701 and differ through two separate Uid reads.
            var token = Hosts.SeedToken(); var a = "701" + Uid; var b = "701" + Uid;
            string Post(string records) => Sf("InsertCampaignBySF", $"{{\"AccessToken\":\"{token}\",\"records\":[{records}]}}");
            var answer = JArray.Parse(Post($"{{\"SourceName\":\"A\",\"Salesforceid\":\"{a}\",\"Status\":\"Planned\"}},{{\"SourceName\":\"B\",\"Salesforceid\":\"{b}\"}}"));
            Assert.Equal(new[] { "Success", "Success" }, answer.Select(r => (string)r["Message"]));
            // Sending the first id again with a new name returns the same Sourceid, so an existing
            // source is updated rather than duplicated.
            var again = JArray.Parse(Post($"{{\"SourceName\":\"A2\",\"Salesforceid\":\"{a}\"}}"));
            Assert.Equal((string)answer[0]["Sourceid"], (string)again[0]["Sourceid"]);
            var rows = Hosts.Rows("select sourceid, sourcename from lms.tbl_source where salesforceid = any(@s) order by sourceid", ("s", new[] { a, b }));
            // Rows are ordered by sourceid, and the first source now carries the new name A2.
            Assert.Equal(new[] { "A2", "B" }, rows.Select(r => (string)r["sourcename"]));
            Assert.Equal((string)answer[1]["Sourceid"], rows[1]["sourceid"].ToString());
            // An empty record list with a wrong token still answers 401.
            Assert.Contains("401", Sf("InsertCampaignBySF", "{\"AccessToken\":\"wrong\",\"records\":[]}"));
        }

        [Fact]
        public void ErpOpportunitiesReachTheCrmAndCrmErrorsRaiseAHelpDeskTicket()
        {
            var n = Uid;
            // refId is either empty or a ready-made ",\"referenceId\":..." fragment spliced into
            // attributes, so the caller can leave the reference id out.
            string Opp(string refId, string name, string app) => $"{{\"attributes\":{{\"type\":\"Opportunity\"{refId}}},\"Name\":\"{name}\",\"PSID\":\"P{n}\",\"Term\":\"2601\",\"BusinessUnit\":\"BU1\",\"Application\":\"{app}\"}}";
            // Two opportunities with reference ids and an empty Application are created in one
            // tree.
            var ids = TreeIds(Sf("InsertOpportunityByERP", $"{{\"records\":[{Opp(",\"referenceId\":\"ErpOpportunity" + n + "a\"", "A" + n, "")},{Opp(",\"referenceId\":\"ErpOpportunity" + n + "b\"", "B" + n, "")}]}}"));
            Assert.Equal(new[] { "A" + n, "B" + n }, ids.Select(id => (string)Record("Opportunity", id)["Name"]));
            // Without a reference id the CRM refuses the tree, and the program answers with text
            // starting "Error@".
            Assert.StartsWith("Error@", Sf("InsertOpportunityByERP", $"{{\"records\":[{Opp("", "C" + n, "APP" + n)}]}}"));
            var tickets = Hosts.Received("helpdesk").Select(e => (string)e["body"]).Where(b => b.Contains("SaveTicket") && b.Contains("P" + n));
            // Exactly one ticket posted to the help desk host mentions this PSID, so the two
            // successful records raised none. That ticket carries the failed record's application.
            Assert.Contains("APP" + n, Assert.Single(tickets));
            // The same operation over SOAP; the payload is escaped so the JSON stays valid inside
            // the XML.
            var soap = Hosts.Post("Service1.svc/soap", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><InsertOpportunityByERPSoap xmlns=\"http://tempuri.org/\"><data>" +
                System.Security.SecurityElement.Escape($"{{\"records\":[{Opp(",\"referenceId\":\"ErpOpportunity" + n + "s\"", "S" + n, "APS" + n)}]}}") + "</data></InsertOpportunityByERPSoap></s:Body></s:Envelope>",
                "text/xml", new Dictionary<string, string> { ["SOAPAction"] = "\"http://tempuri.org/ILorrinexInteraUtilSoap/InsertOpportunityByERPSoap\"" }).Body;
            // The program stores the CRM's opportunity id against the application, and Single
            // requires one row.
            var oppId = (string)Hosts.Rows("select opportunityid from sf.tbl_opportunity_application where application = @a", ("a", "APS" + n)).Single()["opportunityid"];
            // The SOAP reply contains the id of the opportunity it created.
            Assert.Contains(oppId, soap);
            Assert.Equal("S" + n, (string)Record("Opportunity", oppId)["Name"]);
        }
            [Fact]
        public void AntheRegistrationsSyncToTheCrmAndTheCallbackIsStored()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // Two sync rows are staged under voucher ids built from n; the first name is what
            // should reach the CRM lead.
            Hosts.Rows("insert into anthe.tbl_anthe_sfdc_sync (voucherid, us_id, sfdc_sdid, first_name) values ('Va' || @n, 'Ua' || @n, 'Da' || @n, 'Asha'), ('Vb' || @n, 'Ub' || @n, 'Db' || @n, 'Ravi')", ("n", n));
            // The voucher ids are sent comma-separated in one GET query.
            var (status, body) = Hosts.Get($"Service1.svc/api/SF/AntheDataSyncSFDC?accessToken={token}&voucherId=Va{n},Vb{n}");
            // The body is the raw JSON string, including its quotes.
            Assert.Equal((200, "\"success\""), (status, body));
            var rows = Hosts.Rows("select syncstatus, sfresponse from anthe.tbl_anthe_sfdc_sync where voucherid in ('Va' || @n, 'Vb' || @n) order by id", ("n", n));
            // syncstatus is compared as a short because the column comes back as a 16-bit value; a
            // boxed int would not be equal.
            Assert.All(rows, r => Assert.Equal((short)1, r["syncstatus"]));
            var map = Hosts.Rows("select usid, sdid, sfleadid from sf.tbl_student_id_mapping_master where usid in ('Ua' || @n, 'Ub' || @n) order by usid", ("n", n));
            Assert.Equal(new[] { "Da" + n, "Db" + n }, map.Select(m => (string)m["sdid"]));
            // The mapping for the first user points at a CRM lead whose first_name came from the
            // staged row.
            Assert.Equal("Asha", (string)Record("Lead", (string)map[0]["sfleadid"])["first_name"]);
            // A wrong token does not change the HTTP status; the body becomes "failed".
            Assert.Equal((200, "\"failed\""), Hosts.Get($"Service1.svc/api/SF/AntheDataSyncSFDC?accessToken=wrong&voucherId=Va{n}"));
            // The callback is an array of entries. The second entry has no lead id and is still
            // echoed with its status.
            var back = JArray.Parse(Sf("AntherDataSyncCallBackSFDC", $"[{{\"us_id\":\"Ua{n}\",\"sfdc_lead_id\":\"00Q{n}\",\"status\":\"Registered\"}},{{\"us_id\":\"Ub{n}\",\"status\":\"Duplicate\"}}]"));
            Assert.Equal(new[] { "Registered", "Duplicate" }, back.Select(r => (string)r["callback_status"]));
            // The lead id from the callback is written back to the sync row of that user.
            Assert.Equal("00Q" + n, Hosts.Rows("select sfdc_lead_id from anthe.tbl_anthe_sfdc_sync where us_id = 'Ua' || @n", ("n", n)).Single()["sfdc_lead_id"]);
            // A single object instead of an array answers 405.
            Assert.Contains("405", Sf("AntherDataSyncCallBackSFDC", "{\"status\":\"none\"}"));
        }
            [Fact]
        public void StagedAntheOrdersAreKeptAndTheirPsidIsPatchedIntoTheCrm()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // The staging answer is text containing "batchId : " followed by the batch GUID.
            var staged = Sf("PostOrderForAntheCallBackPSID", $"{{\"AccessToken\":\"{token}\",\"USID\":\"U{n}\",\"VoucherId\":\"V{n}\",\"SFDC_ER_Id\":\"ER{n}\",\"RollNo\":\"R{n}\",\"ProductDetails\":[{{\"Career\":\"SCH\"}}]}}");
            // The pattern takes the 36-character GUID with hyphens.
            var batch = System.Text.RegularExpressions.Regex.Match(staged, "batchId : ([0-9a-f-]{36})").Groups[1].Value;
            // The staged row is found by batch and USID, and keeps the CRM exam registration id as
            // recordid along with the roll number.
            var row = Hosts.Rows("select recordid, rollno, request from ixridor.tbl_psid_generation_staging where batchid = @b and usid = @u", ("b", batch), ("u", "U" + n)).Single();
            Assert.Equal(("ER" + n, "R" + n), ((string)row["recordid"], (string)row["rollno"]));
            Assert.Contains("401", Sf("PostOrderForAntheCallBackPSID", "{\"AccessToken\":\"wrong\",\"ProductDetails\":[]}"));
            // The PSID step (ERP) leaves the CRM's answer in the staged row; here it is written as that step would.
            Sf("InsertLead", "[]"); // the program renews the stored CRM token if the CRM no longer knows it
            // Creates an exam registration record directly on the CRM host with the stored token,
            // so the callback has a real record to patch.
            var request = new HttpRequestMessage(HttpMethod.Post, Partners + "crm/services/data/v55.0/sobjects/EVTELIO_Exam_Registration__c") { Content = new StringContent("{\"Name\":\"ER\"}", System.Text.Encoding.UTF8, "application/json") };
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + StoredToken());
            var er = (string)JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result)["id"];
            // Stages two rows under batch "B" plus n. One has the real record and a patch in
            // sfrequest; the other has an id the CRM does not know and an empty patch.
            Hosts.Rows("insert into ixridor.tbl_psid_generation_staging (batchid, recordid, usid, sfrequest) values (@b, @r, 'U', @s), (@b, 'a0HMissing', 'U', '{}') returning id",
                ("b", "B" + n), ("r", er), ("s", $"{{\"AESL_PSID__c\":\"P{n}\"}}"));
            Assert.Equal("Success", Sf("POSTSFCallBackAPIStaging", $"{{\"BatchId\":\"B{n}\",\"RecordId\":\"{er}\"}}"));
            // The unknown record still answers Success; the difference is visible only in the row
            // status.
            Assert.Equal("Success", Sf("POSTSFCallBackAPIStaging", $"{{\"BatchId\":\"B{n}\",\"RecordId\":\"a0HMissing\"}}"));
            Assert.Equal("P" + n, (string)Record("EVTELIO_Exam_Registration__c", er)["AESL_PSID__c"]);
            var status = Hosts.Rows("select callbackapistatus from ixridor.tbl_psid_generation_staging where batchid = @b order by id", ("b", "B" + n));
            // In id order, the patched record is status 1 and the missing one 3. The values are
            // boxed ints, so the column must come back as an int for Equal to hold.
            Assert.Equal(new object[] { 1, 3 }, status.Select(r => r["callbackapistatus"]));
        }
        [Fact]
        public void ExamsAndResultsComeFromTheScoreTool()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // Two results for the same test and PSID: 150 and 240 out of 300.
            foreach (var (roll, marks) in new[] { ("R1" + n, 150), ("R2" + n, 240) })
                http.PostAsync(Partners + "ScoretoolAPI/exam", new StringContent($"{{\"PSID\":\"P{n}\",\"ExamType\":\"ANTHE\",\"ExamName\":\"Anthe {n}\",\"TestRecid\":\"T{n}\",\"Rollno\":\"{roll}\",\"Marks\":{marks},\"MaxMarks\":300}}",
                    System.Text.Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            // GetExam is read from the raw body rather than through Sf, because the answer is a
            // JSON array itself.
            var exams = JArray.Parse(Hosts.Post("Service1.svc/api/SF/GetExam", $"{{\"AccessToken\":\"{token}\",\"PSID\":\"P{n}\",\"ExamType\":\"ANTHE\"}}", "application/json").Body);
            Assert.Equal(new[] { "R1" + n, "R2" + n }, exams.Select(e => (string)e["rollno"]));
            var result = JObject.Parse(Hosts.Post("Service1.svc/api/SF/GetExamResult", $"{{\"AccessToken\":\"{token}\",\"TestRecid\":\"T{n}\",\"Rollno\":\"R1{n}\"}}", "application/json").Body);
            // The first roll scored 150 of 300, which gives "50%". It ranks 2 because the other
            // roll scored 240.
            Assert.Equal(("50%", 2), ((string)result["percentage"], (int)result["rank"]));
            // The 401 check also reads the raw body, since Sf's normalisation is not needed for a
            // substring test.
            Assert.Contains("401", Hosts.Post("Service1.svc/api/SF/GetExam", "{\"AccessToken\":\"wrong\",\"PSID\":\"x\"}", "application/json").Body);
        }
            [Fact]
        public void AdmissionFormsAreCreatedAndUpdatedInTheErp()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // student is appended to EMPLID and the application number, so "a" and "b" are
            // separate forms for the same LMS id.
            string Form(string student, string status, string pdf) => $"{{\"AccessToken\":\"{token}\",\"EMPLID\":\"P{n}{student}\",\"AES_LMS_ID\":\"U{n}\",\"ADM_APPL_NBR\":\"A{n}{student}\",\"AES_SFDC_OPPR_ID\":\"O{n}\",\"AES_FORM_STATUS\":\"{status}\",\"AES_S3_PDF_PATH\":\"{pdf}\"}}";
            int seen = Hosts.Received("erpci").Count;
            // The first submission of form "a" has no ERP record yet, so the program looks it up
            // and then creates it.
            Assert.Contains("\"notification\":{\"Value\":1}", Sf("AdmissionForm", Form("a", "D", "")));
            // The second submission of "a" finds the record and updates it with status S and the
            // PDF path; the answer is exactly this JSON text.
            Assert.Equal("{\"notification\":{\"Value\":1}}", Sf("AdmissionForm", Form("a", "S", "s3://a.pdf")));
            // The bulk operation takes an array and creates form "b" the same way.
            Assert.Contains("notification", Sf("AdmissionFormBulk", "[" + Form("b", "D", "") + "]"));
            var ops = Hosts.Received("erpci").Skip(seen).Select(e => (string)e["body"]).Where(b => b.Contains("P" + n)).ToList();
            // The regex takes the element name before "__CompIntfc" in each logged ERP body,
            // giving lookup then create, lookup then update, and lookup then create for the three
            // calls.
            Assert.Equal(new[] { "Get", "Create", "Get", "Updatedata", "Get", "Create" }, ops.Select(b => System.Text.RegularExpressions.Regex.Match(b, "<(\\w+)__CompIntfc").Groups[1].Value));
            // Records the ERP host holds are filtered by EMPLID prefix; ?? "" keeps StartsWith
            // from failing on records with no EMPLID.
            var erp = JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_ONLINE_PG_CI/records").Result).Where(r => ((string)r["EMPLID"] ?? "").StartsWith("P" + n)).ToList();
            // Form "a" ends at S after its update, and form "b" stays at D.
            Assert.Equal(new[] { ("A" + n + "a", "S"), ("A" + n + "b", "D") }, erp.Select(r => ((string)r["ADM_APPL_NBR"], (string)r["AES_FORM_STATUS"])));
            Assert.Contains("401", Sf("AdmissionForm", Form("c", "D", "").Replace(token, "wrong")));
        }

        [Fact]
        public void CrmLeadsAreSavedAsLmsStudents()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // Seeds lookup rows that map the display values a lead carries (str, trm, st, crs,
            // car, bu, sch and cls plus n) to the codes the student row should hold. The business
            // unit code is "AESL" plus the first three characters of n.
            Hosts.Rows("insert into ps_aes_sfdc_acgr_v values ('SOE', 'str' || @n); insert into ps_aes_sfdc_trm_vw values ('2601', 'trm' || @n);" +
                "insert into ps_aes_sfdc_stat_t values (@n, 'KA', 'st' || @n); insert into ps_aes_sfdc_crse_v values ('C' || @n, 'D' || @n, 'crs' || @n);" +
                "insert into ps_aes_sfdc_car_vw values ('RCC', 'car' || @n); insert into ps_aes_sfdc_bu_vw values ('AESL' || substr(@n, 1, 3), '042KA', 'bu' || @n);" +
                "insert into ps_aes_sfdc_schl_v values ('School', 'S1', 'sch' || @n); insert into dbo.tbl_crsheadtype values (1, 'Regular Classroom');" +
                "insert into sf.erpcourseattributemapping values (5, 'D' || @n); insert into lms.tbl_classstudying values ('XI', 'cls' || @n)", ("n", n));
            // Each lead gets a random 10-digit mobile starting with 9. An empty sdid asks for a
            // new student; a given one names an existing student.
            string Lead(string name, string lead, string sdid = "") => $"{{\"FirstName\":\"{name}\",\"LastName\":\"K\",\"Mobile\":\"9{R.Next(100000000, 999999999)}\",\"State\":\"st{n}\"," +
                $"\"StreamID\":\"str{n}\",\"CourseHeadTypeID\":\"car{n}\",\"CourseCode\":\"crs{n}\",\"Term\":\"trm{n}\",\"CampusIDPara\":\"bu{n}\",\"SchoolName\":\"sch{n}\"," +
                $"\"ALMSCreatedBy\":\"crm\",\"DOB\":\"2010-05-01\",\"FollowUpDate\":\"2026-12-20\",\"ClassCrsCode\":\"cls{n}\",\"SFLeadId\":\"{lead}\",\"SdIDPara\":\"{sdid}\"}}";
            var saved = JArray.Parse(Sf("SaveStudent", $"{{\"AccessToken\":\"{token}\",\"Data\":[{Lead("Asha", "QA" + n)},{Lead("Ravi", "QB" + n)}]}}"));
            // sdid is selected twice: as a numeric id for ordering and as text for comparison with
            // the answer.
            var rows = Hosts.Rows("select sdid as id, usid, sdid::text as sdid, state, center, crscode, term, coursetypeid, stream from sf.tbl_lead_student where sfleadid in ('QA' || @n, 'QB' || @n) order by id", ("n", n));
            // The answer's USID and SDID pairs follow the stored rows ordered by SDID, that is,
            // the order of creation.
            Assert.Equal(rows.Select(r => ((string)r["usid"], (string)r["sdid"])), saved.Select(r => ((string)r["USID"], (string)r["SDID"])));
            // Every row holds the translated values. Center is the first three characters of n,
            // the same part used in the business unit code, and coursetypeid 5 comes from the
            // course attribute mapping for D plus n.
            Assert.All(rows, r => Assert.Equal(("KA", substr(n), "C" + n, "2601", "5", "2"), ((string)r["state"], (string)r["center"], (string)r["crscode"], (string)r["term"], (string)r["coursetypeid"], (string)r["stream"])));
            // Sending the first student again with its SDID updates that student: the USID is
            // unchanged and the first name is replaced.
            var again = JArray.Parse(Sf("SaveStudent", $"{{\"AccessToken\":\"{token}\",\"Data\":[{Lead("Asha Rao", "QA" + n, (string)rows[0]["sdid"])}]}}"));
            Assert.Equal((string)rows[0]["usid"], (string)again[0]["USID"]);
            Assert.Equal("Asha Rao", Hosts.Rows("select firstname from sf.tbl_lead_student where sdid::text = @s", ("s", (string)rows[0]["sdid"])).Single()["firstname"]);
            Assert.Contains("401", Sf("SaveStudent", "{\"AccessToken\":\"wrong\",\"Data\":[]}"));
        }

        [Fact]
        public void CrmLeadsBypassingTheLmsGetTheirPsidFromTheErpAndTheirUsidReachesTheCrm()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // Seeds a course with its attribute mapping and an active source named after n.
            Hosts.Rows("insert into ps_aes_sfdc_crse_v values ('C' || @n, 'D' || @n, 'crs' || @n); insert into sf.erpcourseattributemapping values (5, 'D' || @n);" +
                "insert into lms.tbl_source (sourcename, isactive) values ('Src' || @n, '1')", ("n", n));
            // Each lead asks for a PSID and an application number and carries a lead id built from
            // the name and n.
            string Lead(string name) => $"{{\"FirstName\":\"{name}\",\"LastName\":\"K\",\"Mobile\":\"9{R.Next(100000000, 999999999)}\",\"DOB\":\"2010-05-01\"," +
                $"\"CourseCode\":\"crs{n}\",\"CourseHeadTypeID\":\"RCC\",\"StreamID\":\"2\",\"CampusIDPara\":\"042KA\",\"Source\":\"Src{n}\",\"ALMSCreatedBy\":\"crm\"," +
                $"\"ClassStudying\":\"XI\",\"ClassCrsCode\":\"XI\",\"Term\":\"2601\",\"Acad_Prgm\":\"P1\",\"Acad_Plan\":\"PL1\",\"SFLeadId\":\"00Q{name}{n}\",\"CreatePSID\":true,\"CreateApplicationNo\":true,\"StreamCrsMastrId\":\"0\",\"Address\":\"12 Road\",\"FollowUpDate\":\"\"}}";
            var saved = JArray.Parse(Sf("SaveStudentByPassLMS", $"{{\"AccessToken\":\"{token}\",\"Data\":[{Lead("Asha")},{Lead("Ravi")}]}}"));
            // The answer echoes each lead id as SFID, in input order.
            Assert.Equal(new[] { "00QAsha" + n, "00QRavi" + n }, saved.Select(r => (string)r["SFID"]));
            var erp = JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_BYPASS_LMS_CI/records").Result);
            foreach (var r in saved)
            {
                // Each PSID the ERP issued is 11 characters long.
                Assert.Equal(11, ((string)r["PSID"]).Length);
                // The ERP record ties together the PSID, the USID and the application number
                // returned for the same lead.
                Assert.Contains(erp, e => (string)e["EMPLID"] == (string)r["PSID"] && (string)e["AES_LMS_ID"] == (string)r["USID"] && (string)e["ADM_APPL_NBR"] == (string)r["ApplicationNo"]);
                List<Dictionary<string, object>> lms = null;
                // Polls up to 60 times, 500 ms apart (about 30 s), until the LMS row for this PSID
                // appears, since it is written after the answer.
                for (int i = 0; i < 60 && (lms == null || lms.Count == 0); i++, System.Threading.Thread.Sleep(500))
                    lms = Hosts.Rows("select usid, appid from lms.tbl_student_psid where psid = @p", ("p", (string)r["PSID"]));
                // Exactly one LMS row exists for the PSID, and its USID is also 11 characters.
                var usid = (string)Assert.Single(lms)["usid"];
                Assert.Equal(11, usid.Length);
                // A matching request is one to the CRM's UpdateStudentDetails path whose body
                // carries both this USID and this lead's SFID.
                bool Sent(JToken e) => ((string)e["path"]).EndsWith("UpdateStudentDetails/") && ((string)e["body"]).Contains($"\"usid\":\"{usid}\"") && ((string)e["body"]).Contains((string)r["SFID"]);
                for (int i = 0; i < 60 && !Received().Any(Sent); i++) System.Threading.Thread.Sleep(500); // the USID reaches the CRM after the LMS row
                // Checked again after the wait, so the failure message shows the log if the
                // request never arrived.
                Assert.Contains(Received(), Sent);
            }
            Assert.Contains("401", Sf("SaveStudentByPassLMS", "{\"AccessToken\":\"wrong\",\"Data\":[]}"));
        }

        [Fact]
        public void StagedAntheOrdersGetTheirPsidFromTheErpAndItReachesTheCrm()
        {
            var n = Uid; var token = Hosts.SeedToken();
            Sf("InsertLead", "[]"); // the program renews the stored CRM token if the CRM no longer knows it
            // Creates an exam registration record on the CRM host, stages an order pointing at it,
            // and starts PSID generation for that batch and record. It returns the record id so
            // the caller can poll it.
            string Stage(string name)
            {
                var create = new HttpRequestMessage(HttpMethod.Post, Partners + "crm/services/data/v55.0/sobjects/EVTELIO_Exam_Registration__c") { Content = new StringContent("{\"Name\":\"ER\"}", System.Text.Encoding.UTF8, "application/json") };
                create.Headers.TryAddWithoutValidation("Authorization", "Bearer " + StoredToken());
                var er = (string)JObject.Parse(http.SendAsync(create).Result.Content.ReadAsStringAsync().Result)["id"];
                var staged = Sf("PostOrderForAntheCallBackPSID", $"{{\"AccessToken\":\"{token}\",\"USID\":\"U{name}{n}\",\"VoucherId\":\"V{name}{n}\",\"SFDC_ER_Id\":\"{er}\",\"RollNo\":\"R{name}{n}\"," +
                    $"\"FirstName\":\"{name}\",\"LastName\":\"K\",\"Mobile\":\"98{R.Next(10000000, 99999999)}\",\"DOB\":\"2010-05-01\",\"Gender\":\"Female\",\"Campus\":\"042KA\"," +
                    "\"ProductDetails\":[{\"Career\":\"RCC\",\"Stream\":\"2\",\"ProductId\":\"5\",\"ClassCourse\":\"XI\",\"Term\":\"2601\",\"CenterId\":\"042\",\"SDID\":\"" + R.Next(500000000, 599999999) + "\"}]," +
                    "\"Address\":[{\"Address1\":\"12 Road\",\"City\":\"Kota\",\"State\":\"RJ\",\"Pincode\":\"324005\"}]}");
                // The batch GUID is read from the staging answer as in the earlier staging test.
                var batch = System.Text.RegularExpressions.Regex.Match(staged, "batchId : ([0-9a-f-]{36})").Groups[1].Value;
                Assert.Equal("Success", Sf("GeneratePSIDFromStaging", $"{{\"BatchId\":\"{batch}\",\"RecordId\":\"{er}\"}}"));
                return er;
            }
            // ToList runs Stage for both names before any polling. Without it the lazy Select
            // would stage each one only when the loop reached it.
            foreach (var (name, er) in new[] { "Asha", "Ravi" }.Select(x => (x, Stage(x))).ToList())
            {
                string psid = null;
                // Polls up to 180 times, 500 ms apart (about 90 s), until the CRM record has a
                // PSID.
                for (int i = 0; i < 180 && string.IsNullOrEmpty(psid); i++, System.Threading.Thread.Sleep(500))
                    try { psid = (string)Record("EVTELIO_Exam_Registration__c", er)["AESL_PSID__c"]; } catch (Newtonsoft.Json.JsonException) { } // the CRM may be renewing its token
                Assert.Equal(11, psid.Length);
                var row = Hosts.Rows("select psid, psidstatus, sfrequest from ixridor.tbl_psid_generation_staging where recordid = @r", ("r", er)).Single();
                // The staged row holds the same PSID with status 1.
                Assert.Equal((psid, 1), ((string)row["psid"], (int)row["psidstatus"]));
                var erp = JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_BYPASS_LMS_CI/records").Result).Single(e => (string)e["EMPLID"] == psid);
                // The ERP record for that PSID carries the staged USID, first name and roll
                // number.
                Assert.Equal(("U" + name + n, name, "R" + name + n), ((string)erp["AES_LMS_ID"], (string)erp["FIRST_NAME"], (string)erp["AES_EXT_ROLL_NO"]));
            }
            // An unknown batch and record answer 405.
            Assert.Contains("405", Sf("GeneratePSIDFromStaging", "{\"BatchId\":\"none\",\"RecordId\":\"none\"}"));
        }

        [Fact]
        public void CloseWonDealsAreSavedStoredAndPushedToTheErpAndThoseBypassingTheLmsGetTheirPsid()
        {
            var n = Uid; var token = Hosts.SeedToken();
            // Seeds the lookups for term, stream, course, business unit, course attribute, class
            // and source. The class mapping to '11' is what the ERP later receives as DESCR10.
            Hosts.Rows("insert into ps_aes_sfdc_trm_vw values ('2601', 'trm' || @n); insert into ps_aes_sfdc_acgr_v values ('SOE', 'str' || @n); insert into ps_aes_sfdc_crse_v values ('C' || @n, 'D' || @n, 'crs' || @n);" +
                "insert into ps_aes_sfdc_bu_vw values ('AESL' || substr(@n, 1, 3), '042KA', 'bu' || @n); insert into sf.erpcourseattributemapping values (5, 'D' || @n);" +
                "insert into lms.tbl_classstudying values ('XI', 'cls' || @n); insert into oracle.ps_aes_sfdc_cls_tl values ('cls' || @n, '11'); insert into dbo.tbl_crsheadtype values (1, 'Regular Classroom');" +
                "insert into lms.tbl_source (sourcename, isactive) values ('Src' || @n, '1')", ("n", n));
            // A deal nests opportunity, then quote, then quote line, then two scholarships;
            // scholarship ids end in k, then 0 or 1, then n. bypass switches term, campus and
            // stream to raw codes, leaves the PSID empty, and asks for a PSID and application
            // number.
            JObject Deal(string k, string price, bool bypass) => JObject.FromObject(new
            {
                FirstName = "Asha" + k, LastName = "K", Mobile = "9" + R.Next(100000000, 999999999), DOB = "2010-05-01", FollowUpDate = "", ALMSCreatedBy = "crm",
                CourseCode = "crs" + n, Term = bypass ? "2601" : "trm" + n, CampusIDPara = bypass ? "042KA" : "bu" + n, CourseHeadTypeID = "RCC", StreamID = bypass ? "2" : "str" + n, ClassStudying = "XI",
                ClassCrsCode = "cls" + n, Source = "Src" + n, StreamCrsMastrId = "0", Address = "12 Road", SFLeadId = "00Q" + k + n, SFDC_Account_Id = "001" + k + n,
                SFOpportunityId = "006" + k + n, PSID = bypass ? "" : "P" + k + n,
                LMSOpprtunity = new[] { new { SFDC_Opportunity_Id = "006" + k + n, StageName = "Closed Won", ClassCrsCode = "cls" + n, CloseDate = "", EVTELIO_FollowUpdate = "",
                    EVTELIO_PS_Created_Date = "", EVTELIO_PS_Modified_Date = "", CreatePSID = bypass, CreateApplicationNo = bypass, Acad_Prgm = "P1", Acad_Plan = "PL1",
                    EVTELIO_Quote = new[] { new { SFDC_Quote_Id = "0Q0" + k + n, Opportunity = "006" + k + n, EVTELIO_Stage = "Won", EVTELIO_PS_Created_Date = "", EVTELIO_PS_Modified_Date = "",
                        EVTELIO_QuoteLine = new[] { new { QuoteLineItem_SFDC_Id = "0QL" + k + n, Quote = "0Q0" + k + n, ServiceDate = "", ListPrice = price, Quantity = "1",
                            EVTELIO_Scholarship = new[] { 0, 1 }.Select(i => new { Scholarship_SFDC_Id = "a0S" + k + i + n, EVTELIO_Quote_Line_Item = "0QL" + k + n, EVTELIO_Effective_Date = "2026-12-01", EVTELIO_Percentage = "10" }) } } } } } }
            });
            // Wraps the deals in the AccessToken and Data envelope these operations expect.
            string Send(string op, params JObject[] deals) => Sf(op, new JObject { ["AccessToken"] = token, ["Data"] = new JArray(deals) }.ToString());
            // Finds the single ERP record whose opportunity id equals the deal's SFOpportunityId.
            JObject Erp(JObject d) => JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_SFDC_EMPLID_CI/records").Result).Cast<JObject>().Single(r => (string)r["AES_SFDC_OPPR_ID"] == (string)d["SFOpportunityId"]);
            // Returns the only column of each row as a string, with n bound as the parameter.
            List<string> Col(string sql) => Hosts.Rows(sql, ("n", n)).Select(r => r.Values.Single().ToString()).ToList();
            // Deal A has a discount on its quote line and a second opportunity; each account's own opportunity reaches the ERP.
            JObject Second(JObject d, string k) { var o = (JObject)d["LMSOpprtunity"][0].DeepClone(); o["SFDC_Opportunity_Id"] = "006" + k + n; o["EVTELIO_Quote"] = new JArray(); ((JArray)d["LMSOpprtunity"]).Add(o); return d; }
            // Deal G's opportunity has no quote: no other deal's quote line or scholarships are taken for it.
            var deals = new[] { Second(Deal("A", "1000", false), "E"), Deal("B", "2000", false), Deal("G", "0", false) };
            // Deal G's only opportunity loses its quote.
            deals[2]["LMSOpprtunity"][0]["EVTELIO_Quote"] = new JArray();
            // Only deal A's quote line gets a discount of 250; the others have none.
            deals[0]["LMSOpprtunity"][0]["EVTELIO_Quote"][0]["EVTELIO_QuoteLine"][0]["Discount"] = "250";
            var saved = JArray.Parse(Send("SaveStudentCloseWon", deals));
            // The '00Q_' || n pattern matches one character between 00Q and n, covering A, B and
            // G. The answer's USIDs follow that lead order.
            Assert.Equal(Col("select usid from sf.tbl_lead_student where sfleadid like '00Q_' || @n order by sfleadid"), saved.Select(r => (string)r["USID"]));
            // There is one mapping row per scholarship (A0, A1, B0, B1), each with its opportunity
            // and quote line. G's row has two empty strings, not nulls, which concat_ws would have
            // skipped, so it ends in two spaces. No row appears for the added opportunity E.
            Assert.Equal(new[] { "A0", "A1", "B0", "B1" }.Select(x => $"006{x[0]}{n} 0QL{x[0]}{n} a0S{x}{n}").Append($"006G{n}  "), Col("select concat_ws(' ', sfopportunityid, quotelineid, scholarshipid) from sf.tbl_student_id_mapping_opp where sfopportunityid like '%' || @n order by 1"));
            // data->>5 and data->>24 hold the list price and discount: 1000 and 250 for A, 2000
            // and 0 for B. The counts are 4 opportunities (A, E, B, G), 2 quotes and 4
            // scholarships.
            Assert.Equal(new[] { $"0QLA{n} 0Q0A{n} 1000 250", $"0QLB{n} 0Q0B{n} 2000 0", "4 2 4" }, Col("select concat_ws(' ', quotelineitem_sfdc_id, quote, data->>5, data->>24) from sf.tbl_quotelinedata where quote like '%' || @n union all " +
                "select concat_ws(' ', (select count(*) from sf.tbl_opportunitydata where sfdc_opportunity_id like '%' || @n), (select count(*) from sf.tbl_quotedata where opportunity like '%' || @n), " +
                "(select count(*) from sf.tbl_scholarshipdata where quote_line_item like '%' || @n)) order by 1"));
            // For A and B, the ERP got the PSID, USID, course C plus n, term 2601, class 11, and
            // business unit AESL plus the first three characters of n. AMOUNT is the list price,
            // so A's 250 discount is not subtracted there.
            for (int i = 0; i < 2; i++)
                Assert.Equal(((string)deals[i]["PSID"], (string)saved[i]["USID"], "C" + n, "2601", "11", "AESL" + n.Substring(0, 3), i == 0 ? "1000" : "2000"),
                    ((string)Erp(deals[i])["EMPLID"], (string)Erp(deals[i])["AES_LMS_ID"], (string)Erp(deals[i])["CRSE_ID"], (string)Erp(deals[i])["STRM"], (string)Erp(deals[i])["DESCR10"], (string)Erp(deals[i])["BUSINESS_UNIT"], (string)Erp(deals[i])["AMOUNT"]));
            // The ERP now holds the students: the deals sent again update their opportunities there.
            for (int i = 0; i < 2; i++)
            {
                // Registers each student in the ERP's employee table, so the next send takes the
                // update path.
                Hosts.Rows("insert into oracle.ps_aes_sfdc_empl_t values (@a, @u, @p)", ("a", (string)deals[i]["SFDC_Account_Id"]), ("u", (string)saved[i]["USID"]), ("p", (string)deals[i]["PSID"]));
                // New list prices make the update visible in AMOUNT.
                deals[i]["LMSOpprtunity"][0]["EVTELIO_Quote"][0]["EVTELIO_QuoteLine"][0]["ListPrice"] = i == 0 ? "1500" : "2500";
            }
            Send("SaveStudentCloseWon", deals);
            // G still has amount 0 because it has no quote line.
            Assert.Equal(new[] { "1500", "2500", "0" }, deals.Select(d => (string)Erp(d)["AMOUNT"]));
            var calls = Hosts.Received("erpci").Select(e => (string)e["body"]).Where(b => b.Contains("006B" + n)).ToList();
            // For deal B the ERP saw a create and then an update. Any other call maps to its own
            // body, so an unexpected call shows in the failure message.
            Assert.Equal(new[] { "Create", "Update" }, calls.Select(b => b.Contains("<Update__CompIntfc__AES_SFDC_EMPLID_CI") ? "Update" : b.Contains("<Create__CompIntfc__AES_SFDC_EMPLID_CI") ? "Create" : b));
            // Bypassing the LMS: the ERP issues the PSID and application number, and the deal reaches the ERP under them.
            var bypassing = new[] { Second(Deal("C", "3000", true), "F"), Deal("D", "4000", true) };
            // Deals C and D go through the bypass path: the ERP issues the PSID and application
            // number, and the ERP record is then matched as before.
            var bypassed = JArray.Parse(Send("SaveStudentCloseWonByPassLMS", bypassing));
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(11, ((string)bypassed[i]["PSID"]).Length);
                Assert.Equal(((string)bypassed[i]["PSID"], (string)bypassed[i]["USID"], i == 0 ? "3000" : "4000"), ((string)Erp(bypassing[i])["EMPLID"], (string)Erp(bypassing[i])["AES_LMS_ID"], (string)Erp(bypassing[i])["AMOUNT"]));
            }
            // One PSID staging row exists per deal, for its first opportunity, each with an
            // application id 8 characters long; the added opportunity F has none.
            Assert.Equal(new[] { $"006C{n} 8", $"006D{n} 8" }, Col("select concat_ws(' ', s.sfopportunityid, length(s.applicationid)) from sf.tbl_psid_appid_staging s where s.sfleadid like '00Q_' || @n order by 1"));
        }

        [Fact]
        public void AntheAdmissionGetsItsPsidApplicationFeeReceiptAndPlatformLoginAndARepeatIsRefused()
        {
            var n = Uid; var token = Hosts.SeedToken(); var r = R;
            // bu has three digits. usid is "8", nine random digits, then "1", for 11 characters.
            // c2 is c1 with "1" appended, so the two course ids differ.
            string bu = r.Next(100, 999).ToString(), usid = "8" + r.Next(100000000, 999999999) + "1", c1 = r.Next(10000000, 99999999).ToString(), c2 = c1 + "1", sku = "ANTHE-" + n + "-TB";
            // Both SDIDs drop usid's first character and add 1 or 2, keeping them 11 characters
            // long.
            string sd1 = usid.Substring(1) + "1", sd2 = usid.Substring(1) + "2", email = n + "@example.com";
            // Seeds a campus (bu plus KA), a payment source mapping Pay plus n to PS plus n, a TB
            // SKU for course c2, and fee items for c1 (1000) and c2 (500).
            Hosts.Rows("insert into oracle.ps_campus_tbl (campus, descr, eff_status) values (@b || 'KA', 'Kota', 'A'); insert into ixridor.tbl_erp_payment_source values ('Pay' || @n, 'PS' || @n);" +
                "insert into sf.tbl_anthe_tb_sku values ('SOE', '11', @c2, @k); insert into oracle.ps_aes_inst_kel_t values (@c1, '2601', @b, 'IT1', 'Tuition Fee', '1000', '1000', '0'), (@c2, '2601', @b, 'IT3', 'Tuition Fee', '500', '500', '0')",
                ("b", bu), ("n", n), ("c1", c1), ("c2", c2), ("k", sku));
            // The SKU is registered first, so the platform login step can find the product.
            Hosts.Post("Service1.svc/api/TB/CreateProduct", $"{{\"product_sku\":\"{sku}\",\"title\":\"Anthe\"}}", "application/json", Hosts.MitevikHeader(token));
            string Product(string sdid, string course, string voucher, string price, string discount) => $"{{\"SDID\":\"{sdid}\",\"Career\":\"RCC\",\"Stream\":\"SOE\",\"ProductId\":\"{course}\",\"ClassCourse\":\"XIth\",\"Term\":\"2601\",\"CenterId\":\"{bu}\"," +
                $"\"AcadPlan\":\"PL1\",\"AcadPrgm\":\"P1\",\"AfterDiscountPrice\":\"{price}\",\"ProductVoucherId\":\"{voucher}\",\"Created_By\":\"crm\",\"EVTELIO_OpportunityId\":\"006{voucher}\",\"DiscountDetails\":[{discount}]}}";
            // The order has two products: c1 at 1200 with a discount of 10 and a concession, and
            // c2 at 500 with no discount. The answer is an array whose first element is used.
            var answer = (JObject)JArray.Parse(Sf("PostOrderForANTHE", $"{{\"AccessToken\":\"{token}\",\"USID\":\"{usid}\",\"VoucherId\":\"V{n}\",\"FirstName\":\"Asha\",\"LastName\":\"K\",\"Mobile\":\"98{r.Next(10000000, 99999999)}\"," +
                $"\"Email\":\"{email}\",\"DOB\":\"2010-05-01\",\"Gender\":\"Female\",\"FatherName\":\".\",\"Transaction_Id\":\"TX{n}\",\"Payment_Date\":\"2026-12-13 10:00:00\",\"Payment_Vendor\":\"Pay{n}\"," +
                $"\"TransactionStatus\":\"Success\",\"RequestType\":\"Post\",\"Campus\":\"{bu}KA\",\"ExamDate\":\"2026-12-20\",\"RollNo\":\"R{n}\",\"SFDC_Account_Id\":\"001{n}\",\"CreateApplicationNo\":true,\"ProductDetails\":[" +
                Product(sd1, c1, "A" + n, "1200", "{\"DiscountAmount\":\"10\",\"ConcesssionCategory\":\"SCH\",\"ConcesssionSubCategory\":\"14\",\"ConcesssionSubSubCategory\":\"74\"}") + "," + Product(sd2, c2, "B" + n, "500", "") +
                "],\"Address\":[{\"Address1\":\"12 Road\",\"City\":\"Kota\",\"State\":\"RJ\",\"Pincode\":\"324005\"}]}"))[0];
            string psid = (string)answer["PSID"];
            var trans = Hosts.Rows("select id, voucherid, psid from oracle.ps_aks_onlinetrans_anthe where usid = @u order by id", ("u", usid));
            // The answer carries the second product's SDID and opportunity, and ERPTransId is the
            // id of the second transaction row.
            Assert.Equal((usid, sd2, 11, "001" + n, "006B" + n, trans[1]["id"].ToString()), ((string)answer["USID"], (string)answer["SDID"], psid.Length, (string)answer["SFDC_Account_Id"], (string)answer["EVTELIO_OpportunityId"], (string)answer["ERPTransId"]));
            // Both transaction rows carry their product's voucher and the one PSID issued for the
            // order.
            Assert.Equal(new[] { ("A" + n, psid), ("B" + n, psid) }, trans.Select(t => ((string)t["voucherid"], (string)t["psid"])));
            var erp = JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_BYPASS_LMS_CI/records").Result).Single(e => (string)e["EMPLID"] == psid);
            // The FatherName "." reaches the ERP as "Mr. NA".
            Assert.Equal((usid, "Mr. NA"), ((string)erp["AES_LMS_ID"], (string)erp["FATHER_NAME"]));
            var app = JArray.Parse(http.GetStringAsync(Partners + "erpci/CI_AES_CREATE_APPL_CI/records").Result).Single(e => (string)e["EMPLID"] == psid);
            // The application number the ERP created is stored for the first product's SDID.
            Assert.Equal((string)app["ADM_APPL_NBR"], Hosts.Rows("select applicationno from lms.tbl_student_application where sdid = @s", ("s", sd1)).Single()["applicationno"]);
            var sent = Hosts.Received("erpci").Select(e => (string)e["body"]).Where(b => b.Contains(psid)).ToList();
            // One ERP integration call carries both SDIDs, the mapped payment source, and the
            // totals 990 and 550.
            Assert.Contains(sent, b => b.Contains("AES_ATM_INTG_COM_CI") && b.Contains(sd1) && b.Contains(sd2) && b.Contains("<PAYMENT_SOURCE>PS" + n) && b.Contains("<TOTAL_AMOUNT>990") && b.Contains("<TOTAL_AMOUNT>550"));
            // Opportunity calls reach the ERP with business unit "KA" plus bu, one for each
            // product's opportunity, in product order.
            Assert.Equal(new[] { "006A" + n, "006B" + n }, sent.Where(b => b.Contains("AES_SFDC_EMPLID_CI") && b.Contains("<BUSINESS_UNIT>KA" + bu)).Select(b => System.Text.RegularExpressions.Regex.Match(b, "<AES_SFDC_OPPR_ID>(\\w+)<").Groups[1].Value));
            // The platform subscription uses a login built from the PSID followed by "@" and names
            // the registered SKU.
            Assert.Contains(Hosts.Received("DOMAIN"), e => ((string)e["path"]).EndsWith("/offline/subscription") && ((string)e["body"]).Contains(psid + "@") && ((string)e["body"]).Contains(sku));
            // The mail host received a message to the order's email containing the PSID.
            Assert.Contains(Hosts.Received("smtp"), e => ((string)e["query"]).Contains("to=" + email) && ((string)e["body"]).Contains(psid));
            var again = "{\"AccessToken\":\"wrong\",\"USID\":\"R" + n + "\",\"ProductDetails\":[]}";
            // The same body is sent twice: the first answer contains 401.
            Assert.Contains("401", Sf("PostOrderForANTHE", again));
            Assert.Contains("209", Sf("PostOrderForANTHE", again)); // the first call's USID is still in progress (for 60 s)
        }

        static string substr(string n) => n.Substring(0, 3);
    }
}
