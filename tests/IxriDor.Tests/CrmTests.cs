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
        static readonly HttpClient http = new HttpClient();
        static string Partners => Environment.GetEnvironmentVariable("IXRIDOR_PARTNERS") ?? "http://127.0.0.1:8090/";
        static string Uid => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>Posts to api/SF/op and returns the operation's string answer.</summary>
        static string Sf(string op, string json)
        {
            var (status, body) = Hosts.Post("Service1.svc/api/SF/" + op, json, "application/json");
            Assert.Equal(200, status);
            return JToken.Parse(body).ToString();
        }

        static string StoredToken() => (string)Hosts.Rows("select accesstoken from sf.tbl_authentication where authoriseduser = 'dev-username' order by id desc limit 1").Single()["accesstoken"];

        /// <summary>A record as the CRM stand-in keeps it.</summary>
        static JObject Record(string type, string id)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, $"{Partners}crm/services/data/v51.0/sobjects/{type}/{id}");
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + StoredToken());
            return JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        static JArray Received() => JArray.Parse(http.GetStringAsync(Partners + "_received?partner=crm").Result);

        static string Tree(string type, params string[] names) => new JObject
        {
            ["records"] = new JArray(names.Select(n => new JObject { ["attributes"] = new JObject { ["type"] = type, ["referenceId"] = "r" + n }, ["Name"] = n }))
        }.ToString();

        static List<string> TreeIds(string answer)
        {
            var o = JObject.Parse(answer);
            Assert.False((bool)o["hasErrors"], answer);
            return o["results"].Select(r => (string)r["id"]).ToList();
        }

        [Fact]
        public void ARefusedStoredTokenLogsInAgainAndAStoredTokenIsReused()
        {
            Hosts.Rows("insert into sf.tbl_authentication (authoriseduser, accesstoken, instanceurl) values ('dev-username', @t, @u) returning id",
                ("t", "stale-" + Uid), ("u", Partners + "crm"));
            int seen = Received().Count;
            var name = "Lead" + Uid;
            var ids = JArray.Parse(Sf("InsertLead", $"[{{\"LastName\":\"{name}\",\"Company\":\"A\"}}]"));
            var calls = Received().Skip(seen).Select(e => (string)e["path"]).ToList();
            Assert.Equal(new[] { "/crm/services/apexrest/Lead/", "/crm/services/oauth2/token", "/crm/services/apexrest/Lead/" }, calls);
            Assert.Equal(name, (string)Record("Lead", (string)ids[0]["id"])["LastName"]);
            var tokens = Hosts.Rows("select count(*) as n from sf.tbl_authentication").Single()["n"];
            seen = Received().Count;
            Assert.True((bool)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"Acc" + Uid + "\"}"))["success"]);
            Assert.DoesNotContain(Received().Skip(seen), e => ((string)e["path"]).Contains("oauth2"));
            Assert.Equal(tokens, Hosts.Rows("select count(*) as n from sf.tbl_authentication").Single()["n"]);
        }

        [Fact]
        public void LeadsAndAccountsReachTheCrmOverRestAndSoap()
        {
            var a = "L" + Uid; var b = "L" + Uid;
            var ids = JArray.Parse(Sf("InsertLead", $"[{{\"LastName\":\"{a}\"}},{{\"LastName\":\"{b}\"}}]")).Select(x => (string)x["id"]).ToList();
            Assert.Equal(new[] { a, b }, ids.Select(id => (string)Record("Lead", id)["LastName"]));
            Assert.Contains("JSON_PARSER_ERROR", Sf("InsertLead", "{not json"));

            string Soap(string op, string data) => Hosts.Post("Service1.svc/soap",
                $"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><{op} xmlns=\"http://tempuri.org/\"><data>{System.Security.SecurityElement.Escape(data)}</data></{op}></s:Body></s:Envelope>",
                "text/xml", new Dictionary<string, string> { ["SOAPAction"] = $"\"http://tempuri.org/ILorrinexInteraUtilSoap/{op}\"" }).Body;
            var bulk = $"[{{\"LastName\":\"{a}s\"}},{{\"LastName\":\"{b}s\"}}]";
            Assert.Contains("<InsertLeadSoapResult>Success</InsertLeadSoapResult>", Soap("InsertLeadSoap", bulk));
            var log = Hosts.Rows("select response from sf.tbl_anthebulkinsertlog where request = @r", ("r", bulk)).Single();
            var leadIds = JArray.Parse((string)log["response"]).Select(x => (string)x["id"]).ToList();
            Assert.Equal(2, Hosts.Rows("select 1 from sf.tbl_student_id_mapping_master where sfleadid = any(@ids)", ("ids", leadIds.ToArray())).Count);
            var acc = Soap("InsertAccountSoap", "{\"Name\":\"S" + a + "\"}");
            var accId = System.Text.RegularExpressions.Regex.Match(acc, "\"id\":\"(\\w+)\"").Groups[1].Value;
            Assert.Equal("S" + a, (string)Record("Account", accId)["Name"]);
        }

        [Fact]
        public void DealRecordsAreCreatedAsTrees()
        {
            var n = Uid;
            foreach (var (op, type, kept) in new[] { ("InsertOpportunity", "Opportunity", "Opportunity"), ("InsertQuote", "Quote", "Quote"),
                ("InsertQuoteLine", "QuoteLineItem", "QuoteLineItem"), ("InsertScholarship", "QuoteLineItem", "QuoteLineItem") })
            {
                var ids = TreeIds(Sf(op, Tree(type, op + n + "a", op + n + "b")));
                Assert.Equal(op + n + "b", (string)Record(kept, ids[1])["Name"]);
            }
            Assert.Contains("\"hasErrors\":true", Sf("InsertOpportunity", "{\"records\":[{\"Name\":\"no type\"}]}").Replace(" ", ""));
        }

        [Fact]
        public void CampaignsAreCreatedAndUpdated()
        {
            var n = Uid;
            var ids = TreeIds(Sf("CreateCampaign", Tree("Campaign", "C" + n, "D" + n)));
            Assert.Equal("NoContent", Sf("UpdateCampaign", $"{{\"Salesforceid\":\"{ids[1]}\",\"SourceName\":\"E{n}\",\"Status\":\"Planned\",\"IsActive\":\"True\",\"BranchCode\":\"B1\"}}"));
            var c = Record("Campaign", ids[1]);
            Assert.Equal(("E" + n, "Planned", true), ((string)c["Name"], (string)c["Status"], (bool)c["IsActive"]));
            Assert.Equal("", Sf("UpdateCampaign", "{\"Salesforceid\":\"not-an-id\",\"SourceName\":\"x\"}"));
        }

        [Fact]
        public void OpportunityFieldsArePatched()
        {
            var ids = TreeIds(Sf("InsertOpportunity", Tree("Opportunity", "O" + Uid, "P" + Uid)));
            Assert.Equal("NoContent", Sf("UpdateOpportunity", $"{{\"records\":[{{\"AccountId\":\"{ids[0]}\",\"StageName\":\"Closed Won\"}}]}}"));
            Assert.Equal("NoContent", Sf("UpdateOpportunityPayment", $"{{\"records\":[{{\"AccountId\":\"{ids[1]}\",\"AESL_Transaction_ID__c\":\"T1\"}}]}}"));
            Assert.Equal("NoContent", Sf("UpdateAntheOpportunity", $"{{\"records\":[{{\"AccountId\":\"{ids[1]}\",\"AESL_Roll_No__c\":\"R7\"}}]}}"));
            Assert.Equal("Closed Won", (string)Record("Opportunity", ids[0])["StageName"]);
            var p = Record("Opportunity", ids[1]);
            Assert.Equal(("T1", "R7"), ((string)p["AESL_Transaction_ID__c"], (string)p["AESL_Roll_No__c"]));
            Assert.Contains("NOT_FOUND", Sf("UpdateOpportunity", "{\"records\":[{\"AccountId\":\"006NoSuchRecord\",\"StageName\":\"X\"}]}"));
        }

        [Fact]
        public void RemarksFromTheCrmAreStoredAndAWrongTokenIsRefused()
        {
            var token = Hosts.SeedToken();
            int sdid = new Random().Next(100000000, 999999999);
            var answer = JArray.Parse(Sf("InsertUpdateRemarksSF", $"{{\"AccessToken\":\"{token}\",\"records\":[" +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r1\",\"Remark\":\"call back\",\"FollowupDate\":\"2026-12-20 10:00\",\"Createdby\":\"sf\",\"CreatedDate\":\"2026-12-13\"}}," +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r2\",\"Remark\":\"it's fine\",\"FollowupDate\":\"2026-12-21\",\"Createdby\":\"sf\",\"CreatedDate\":\"2026-12-13\"}}," +
                $"{{\"SDID\":{sdid},\"SFRmkId\":\"r3\",\"Remark\":\"x\",\"FollowupDate\":\"no date\"}}]}}"));
            Assert.Equal(new[] { "Success", "Success", "Failed" }, answer.Select(r => (string)r["Message"]));
            var rows = Hosts.Rows("select id, remarks from sf.tbl_remarks where sdid = @s order by id", ("s", sdid.ToString()));
            Assert.Equal(new[] { "call back", "it's fine" }, rows.Select(r => (string)r["remarks"]));
            Assert.Equal(rows[1]["id"].ToString(), (string)answer[1]["LMSRmkid"]);
            Assert.Contains("401", Sf("InsertUpdateRemarksSF", "{\"AccessToken\":\"wrong-" + Uid + "\",\"records\":[]}"));
            Assert.Equal("NA", Sf("InsertRemarksByLMS", "{\"SDID\":1}"));
        }

        [Fact]
        public void LmsUsersAndStudentInfoReachTheCrm()
        {
            var n = Uid;
            var users = JArray.Parse(Sf("SynchedLMSUser", $"[{{\"Username\":\"a{n}@x\"}},{{\"Username\":\"b{n}@x\"}}]"));
            Assert.Equal("b" + n + "@x", (string)Record("User", (string)users[1]["id"])["Username"]);
            var acc = (string)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"I" + n + "\"}"))["id"];
            Sf("UpdateApplicationNo", $"[{{\"Id\":\"{acc}\",\"AESL_Application_No__c\":\"APP{n}\"}}]");
            Sf("UpdateProfileSalesForce", $"{{\"Id\":\"{acc}\",\"PersonEmail\":\"{n}@x\"}}");
            var a = Record("Account", acc);
            Assert.Equal(("APP" + n, n + "@x"), ((string)a["AESL_Application_No__c"], (string)a["PersonEmail"]));
            Assert.Contains("NOT_FOUND", Sf("UpdateProfileSalesForce", "{\"Id\":\"001Missing\",\"PersonEmail\":\"x\"}"));
            var data = Uri.EscapeDataString(Tree("AESL_Token_Management__c", "T" + n));
            var id = TreeIds(JToken.Parse(Hosts.Post($"Service1.svc/api/SF/Token?AccessToken=x&Data={data}", "", "application/json").Body).ToString())[0];
            Assert.Equal("T" + n, (string)Record("AESL_Token_Management__c", id)["Name"]);
        }

        [Fact]
        public void StudentAddressesAreStoredAndSentToTheCrm()
        {
            var n = Uid; var token = Hosts.SeedToken(); var sdid = new Random().Next(100000000, 999999999).ToString();
            Hosts.Rows("insert into ps_aes_sfdc_cntr_t values (@c, 'a0C' || @c); insert into ps_aes_sfdc_stat_t values (@c, 'KA', 'a0S' || @c);" +
                "insert into ps_aes_sfdc_city_t values (@c, 'KA', 'City' || @c, 'a0Y' || @c)", ("c", n));
            var acc = (string)JObject.Parse(Sf("InsertAccount", "{\"Name\":\"A" + n + "\"}"))["id"];
            Hosts.Rows("insert into sf.tbl_student_id_mapping_master (sdid, sfaccountid, sfopportunityid) values (@s, @a, '006x')", ("s", sdid), ("a", acc));
            var saved = JArray.Parse(Sf("SaveStudentAddress", $"{{\"AccessToken\":\"{token}\",\"Data\":[{{\"SDID\":{sdid},\"Address1\":\"1 Rd\",\"City\":\"a0Y{n}\",\"SFID\":\"s1\"}}," +
                $"{{\"SDID\":{sdid},\"Address1\":\"2 Rd\",\"City\":\"a0Y{n}\",\"SFID\":\"s2\"}},{{\"SDID\":{sdid},\"Address1\":\"3\",\"City\":\"unknown\",\"SFID\":\"s3\"}}]}}"));
            Assert.Equal(new[] { "Success", "Success", "Failed" }, saved.Select(r => (string)r["Message"]));
            var sent = JArray.Parse(Sf("InsertStudentAddress", $"{{\"SDID\":\"{sdid}\",\"Data\":[{{\"Address1\":\"5 Main\",\"City\":\"City{n}\",\"State\":\"KA\",\"Country\":\"{n}\"}}]}}"));
            var address = Record("Address__c", (string)sent[0]["id"]);
            Assert.Equal((acc, "a0Y" + n, "5 Main"), ((string)address["TORRERIO_Student__c"], (string)address["TORRERIO_City__c"], (string)address["TORRERIO_Address_1__c"]));
            var rows = Hosts.Rows("select address1, city from sf.tbl_student_address where sdid = @s order by id", ("s", sdid));
            Assert.Equal(new[] { "1 Rd", "2 Rd", "5 Main" }, rows.Select(r => (string)r["address1"]));
            Assert.All(rows, r => Assert.Equal("City" + n, r["city"]));
        }

        [Fact]
        public void SchoolDetailsAreAddedThenUpdated()
        {
            var token = Hosts.SeedToken(); var org = "S" + Uid;
            string School(string name) => $"{{\"AccessToken\":\"{token}\",\"data\":[{{\"EXT_ORG_ID\":\"{org}\",\"SSchoolName\":\"{name}\",\"City\":\"BLR\",\"UpdatedDate\":\"2026-12-13T00:00:00\",\"CreatedDate\":\"2026-12-13T00:00:00\"}}]}}";
            Assert.Equal("Success", Sf("UpdateSchoolDetails", School("First")));
            Assert.Equal("Success", Sf("UpdateSchoolDetails", School("Second")));
            Assert.Equal("Second", Hosts.Rows("select sschoolname from lms.tbl_school where ext_org_id = @o", ("o", org)).Single()["sschoolname"]);
            Assert.Contains("401", Sf("UpdateSchoolDetails", School("x").Replace(token, "wrong")));
        }

        [Fact]
        public void ErpLookupsAnswerFromTheErp()
        {
            var bu = Uid.Substring(0, 6); var token = Hosts.SeedToken();
            Hosts.Rows("insert into ps_aes_concession_cat values (@b,'SCH','G','2601','Merit','M1','Merit',10),(@b,'SCH','G','2601','Sibling','S1','Sibling',5);" +
                "insert into ps_aes_adm_approval values (@b,0,10,1,'Branch Head'),(@b,0,100,2,'Zonal Head');" +
                "insert into ps_aes_doc_status values ('P' || @b,'C1',@b,'2026','A1','Verified');" +
                "insert into ixridor.tbl_user_default_center values ('u' || @b,'CTR1','One',@b,true),('u' || @b,'CTR2','Two',@b,true)", ("b", bu));
            var concession = $"{{\"AccessToken\":\"{token}\",\"PSID\":\"P{bu}\",\"BU\":\"{bu}\",\"AcadCareer\":\"SCH\",\"AcadGroup\":\"G\",\"Term\":\"2601\"";
            JArray Rows(string answer) => JArray.Parse(answer.Trim('"'));
            Assert.Equal(new[] { "M1", "S1" }, Rows(Sf("ConcessionCategoryFromERP", concession + "}")).Select(r => (string)r["category_cd"]));
            Assert.Equal(new[] { "S1" }, Rows(Sf("ConcessionCategoryFromERPNew", concession + ",\"Category\":\"Sibling\"}")).Select(r => (string)r["CATEGORY_CD"]));
            Assert.Equal(new[] { "Zonal Head" }, Rows(Sf("GetAdmissionApproval", $"{{\"AccessToken\":\"{token}\",\"BU\":\"{bu}\",\"Concesssion\":\"25\"}}")).Select(r => (string)r["APPROVER_ROLE"]));
            Assert.Equal(new[] { "CTR1", "CTR2" }, Rows(Sf("GetUserDefaultCenter", $"{{\"AccessToken\":\"{token}\",\"UserId\":\"u{bu}\"}}")).Select(r => (string)r["centerid"]));
            var doc = $"{{\"AccessToken\":\"{token}\",\"EMPLID\":\"P{bu}\",\"crseid\":\"C1\",\"Bu\":\"{bu}\",\"year\":\"2026\",\"ApplicationId\":";
            Assert.Equal("Verified", (string)JObject.Parse(Sf("GetDocStatusERP", doc + "\"A1\"}"))["Status"]);
            Assert.Equal("Failed", (string)JObject.Parse(Sf("GetDocStatusERP", doc + "\"A2\"}"))["Result"]);
            Assert.Contains("401", Sf("GetAdmissionApproval", "{\"AccessToken\":\"wrong\",\"BU\":\"x\",\"Concesssion\":\"1\"}"));
        }
    }
}
