/*
 * Exercises the learning-platform (api/TB) and exam (api/AE) web methods end to end through the
 * Hosts helper. Each test seeds its own rows with random suffixes, calls an endpoint, and checks
 * the JSON answer. It then checks the side effects: rows written to the database, requests
 * recorded for partner services (lms, sms, DOMAIN), and log tables. Answers arrive as JSON that
 * may be wrapped in JSON strings, so every read goes through Parse. A few helpers (NewUser,
 * NewProduct) create platform users and products that later tests build on, always with the same
 * header token.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>The learning-platform jobs (api/TB) and the exam jobs (api/AE).</summary>
    public class DorveFenEducatorcomTests
    {
        const string TB = "Service1.svc/api/TB/", AE = "Service1.svc/api/AE/", Json = "application/json";
        /// <summary>
        /// Takes the first 10 hex characters of a dash-free GUID, a suffix short enough for key
        /// columns yet unlikely to repeat, so reruns against the same database don't collide on
        /// seeded rows.
        /// </summary>
        static string U() => Guid.NewGuid().ToString("N").Substring(0, 10);
        /// <summary>
        /// Builds a 10-digit number: "98" followed by eight digits, each a GUID byte reduced modulo
        /// 10 (a byte of 237 gives digit 7).
        /// </summary>
        static string Mobile() => "98" + string.Concat(Guid.NewGuid().ToByteArray().Take(8).Select(b => (b % 10).ToString()));
        // The answer, unwrapped from the JSON strings it comes in.
        static JToken Parse(string body)
        {
            // The loop keeps parsing while the token is a string whose trimmed text starts with
            // '{', '[' or '"', peeling one layer of string encoding each pass. A plain string such
            // as "No data found" stays a string token, which some tests compare directly.
            var t = JToken.Parse(body);
            while (t.Type == JTokenType.String && "{[\"".Contains(((string)t).TrimStart().FirstOrDefault())) t = JToken.Parse((string)t);
            return t;
        }
        static JArray Received(string partner) => Hosts.Received(partner);
        static string Q(string s) => Uri.EscapeDataString(s);

        [Fact]
        public void GetRccGivesTheEnrolmentsOfTheDayAsked()
        {
            string a = "R" + U(), b = "R" + U(), other = "R" + U(), today = "R" + U(), token = Hosts.SeedToken();
            // A random day between 2001-01-01 and 4999 days later keeps this run's enrolment date
            // apart from other runs' rows.
            var day = new DateTime(2001, 1, 1).AddDays(new Random().Next(5000));
            // Two rows fall on the chosen day, one on the next day (must be excluded) and one on
            // today's date, which only getRCC2 is checked against.
            Hosts.Rows("insert into public.ps_aes_rcc_enrl_vw values (@a,'A','1',@d,10,'K'),(@b,'B','2',@d,20,'K'),(@o,'O','3',@n,30,'K'),(@t,'T','4',current_date,40,'K') returning emplid",
                ("a", a), ("b", b), ("o", other), ("t", today), ("d", day), ("n", day.AddDays(1)));
            var ids = Parse(Hosts.Get(TB + $"getRCC?accessToken={token}&receiptDate={day:yyyy-MM-dd}").Body).Select(r => (string)r["EMPLID"]).ToList();
            Assert.Contains(a, ids); Assert.Contains(b, ids); Assert.DoesNotContain(other, ids);
            // Seeds the fixed DorveFen token only if it is absent, so repeated runs don't add
            // duplicates; getRCC2 takes no token in its query.
            Hosts.Rows("insert into ixridor.tbl_accesstoken (accesstoken, vendor) select 'Dorvefenaccestoken', 'DorveFen' where not exists (select 1 from ixridor.tbl_accesstoken where accesstoken = 'Dorvefenaccestoken') returning id");
            Assert.Contains(today, Parse(Hosts.Get(TB + "getRCC2").Body).Select(r => (string)r["EMPLID"]));
            // A rejected token still comes back as a JSON body whose ResponseCode is 401, not as
            // an HTTP failure.
            Assert.Equal(401, (int)Parse(Hosts.Get(TB + $"getRCC?accessToken=wrong{token}&receiptDate={day:yyyy-MM-dd}").Body)["ResponseCode"]);
        }

        [Fact]
        public void SaveStudentRegistersAtTheLmsAndUpdateTransStatusPaysItsVoucher()
        {
            string token = Hosts.SeedToken(), mobile = Mobile(), voucher = "V" + U();
            // Every call reuses the same mobile, so the second registration differs only by first
            // name and must be answered "Duplicate".
            string Save(string first) => Hosts.Get(TB + $"saveStudent?accessToken={token}&firstName={first}&lastName=Rao&mobile={mobile}&emailId=a@x.in&city=Kota&state=RJ&source=App&streamId=1&courseHeadTypeId=2&courseId=3&centerId=7").Body;
            var saved = Parse(Save("Asha"));
            Assert.Equal(200, (int)saved["ResponseCode"]);
            // The new USID comes back in ResponseMessage and is trimmed before being reused in the
            // payment call.
            var usid = ((string)saved["ResponseMessage"]).Trim();
            Assert.Equal("Duplicate", (string)Parse(Save("Ravi"))["ResponseMessage"]);
            // The LMS stand-in gives SDID "SD" + USID.
            var paid = Parse(Hosts.Get(TB + $"updateTransStatus?accessToken={token}&usid={usid}&sdid=SD{usid}&voucherId={voucher}&paymentId=P1&paymentStatus=Paid&paymentSource=UPI").Body);
            Assert.Equal($"Voucher {voucher} of USID {usid} set to Paid (payment P1 via UPI).", (string)paid["ResponseMessage"]);
            // The voucher must reach the lms partner as a SOAP body carrying VoucherID, sent with
            // an UpdateTransStatus SOAPAction header.
            Assert.Contains(Received("lms"), e => ((string)e["body"]).Contains($"<VoucherID>{voucher}</VoucherID>") && ((string)e["headers"]["SOAPAction"]).Contains("UpdateTransStatus"));
        }

        [Fact]
        public void ItutorAppSaveLeadAndSaveLeadNewSaveTheLeadAtTheLms()
        {
            // One six-digit number serves as the lead's UID, its SKUID and the mapping's
            // lms_sku_nid, tying the posted lead to the seeded SKU row.
            int nid = new Random().Next(100000, 999999);
            string token = Hosts.SeedToken(), sku = "ITUT-" + U(), m1 = Mobile(), m2 = Mobile(), m3 = Mobile();
            // "on conflict do nothing" lets this shared stream-course row survive reruns; 158 is
            // the stream course the mapping and the asserts expect.
            Hosts.Rows("insert into lms.tbl_streamcrsmaster values (158, 1, 12, 4) on conflict do nothing returning id");
            // The mapping supplies stream course 158, class XI and course id 667877, which later
            // appear in lms.tbl_student and sf.tbl_student_erp_mapping.
            Hosts.Rows("insert into sf.tbl_itutor_sku_mapping (lms_sku_nid, subscription_type, subscription_id, sku, lms_sfdc_centerid, lms_sfdc_class, lms_sfdc_courseid, lms_sfdc_priority, lms_sfdc_strmcrsid, lms_sfdc_term) " +
                "values (@n, 'Monthly', '11', @s, '007', 'XI', '667877', '1', '158', '2026') returning id", ("n", nid.ToString()), ("s", sku));
            // The JSON is built by interpolation: Mobile is written as a bare number, and extra
            // must begin with a comma because it is spliced in before the closing brace.
            string Lead(string path, string mobile, string first, string extra) => Hosts.Post(TB + path,
                $"{{\"UID\":{nid},\"FirstName\":\"{first}\",\"LastName\":\"Rao\",\"Mobile\":{mobile},\"Email\":\"a@x.in\",\"SKUID\":{nid},\"SubScriptionID\":11,\"CourseType\":\"Monthly\",\"AccessToken\":\"{token}\",\"state\":\"RJ\"{extra}}}", Json).Body;
            var first = Parse(Lead("ItutorAppSaveLead", m1, "Asha", ""));
            var second = Parse(Lead("ItutorAppSaveLeadNew", m2, "Ravi Kumar", $",\"SKU\":\"{sku}\",\"Source\":\"Lorrinex iTutor Android registration\""));
            var third = Parse(Lead("ItutorAppSaveLeadNew", m3, "Meena", $",\"SKU\":\"{sku}\""));   // no Source: the app's default
            // Expected source codes: the old endpoint gives "3202", the new one with an explicit
            // Source gives "3203", and the new one without Source falls back to "3202".
            foreach (var (answer, mobile, source) in new[] { (first, m1, "3202"), (second, m2, "3203"), (third, m3, "3202") })
            {
                Assert.Equal("200", (string)answer["StatusCode"]);
                var row = Hosts.Rows("select sdid, source, coursetypeid, classstudying from lms.tbl_student where mobile = @m", ("m", mobile)).Single();
                Assert.Equal(((string)answer["SDID"], source, "158", "XI"), ((string)row["sdid"], (string)row["source"], (string)row["coursetypeid"], (string)row["classstudying"]));
                var sdid = long.Parse((string)answer["SDID"]);
                // Each saved lead must also produce exactly one UTM row for its SDID.
                Assert.Single(Hosts.Rows("select 1 from lms.tbl_utms where sdid = @s", ("s", sdid)));
                // The CRM side runs on its own thread: its ERP course mapping and the lead it sent (logged with the CRM's answer).
                var until = DateTime.Now.AddSeconds(60);
                while (Hosts.Rows("select 1 from sf.tbl_saleforce_lead_log where sdid = @s", ("s", sdid)).Count == 0 && DateTime.Now < until) System.Threading.Thread.Sleep(500);
                // The logged request is JSON whose records[0] is the lead as sent to the CRM,
                // carrying the mobile and SDID.
                var lead = JObject.Parse((string)Hosts.Rows("select requeststring from sf.tbl_saleforce_lead_log where sdid = @s", ("s", sdid)).Single()["requeststring"])["records"][0];
                Assert.Equal((mobile, (string)row["sdid"]), ((string)lead["EVTELIO_Primary_Mobile_Number__c"], (string)lead["EVTELIO_SDID__c"]));
                Assert.Single(Hosts.Rows("select 1 from sf.tbl_student_erp_mapping where sdid = @s and courseid = '667877'", ("s", sdid)));
            }
            // Only the ItutorAppSaveLeadNew call with an explicit Source is located in this log,
            // by a LIKE on its mobile.
            Assert.Equal("success", (string)Hosts.Rows("select exception from dbo.tbl_itutorappsaveleadnew_log where requeststring like @m", ("m", $"%{m2}%")).Single()["exception"]);
            // A five-digit mobile is rejected with a Message rather than saved.
            Assert.Contains("Mobile Number should be 10 digit", (string)Parse(Lead("ItutorAppSaveLead", "98222", "Asha", ""))["Message"]);
        }

        [Fact]
        public void ItutorForgetPasswordTextsTheLinkToTheStudentsMobile()
        {
            // The "F" prefix plus the 10-character suffix makes an 11-character PSID, the length
            // the endpoint accepts.
            string psid = "F" + U(), token = Hosts.SeedToken(), mobile = Mobile(), url = "http://app.example/reset/" + U();
            Hosts.Rows("insert into public.ps_aks_student (psid, name, mobile, emailid) values (@p, 'Asha', @m, 'asha@x.in') returning psid", ("p", psid), ("m", mobile));
            var answer = Parse(Hosts.Post(TB + "ItutorForgetPassword", $"{{\"PSID\":\"{psid}\",\"Url\":\"{url}\",\"AccessToken\":\"{token}\"}}", Json).Body);
            // The mobile is masked to its first two and last two digits: "9812345678" becomes
            // "98******78".
            Assert.Equal((mobile.Substring(0, 2) + "******" + mobile.Substring(8), "200"), ((string)answer["Mobile"], (string)answer["StatusCode"]));
            // The SMS request's query string must contain the raw mobile and the URL-escaped reset
            // link.
            Assert.Contains(Received("sms"), e => ((string)e["query"]).Contains(mobile) && ((string)e["query"]).Contains(Q(url)));
            // Appending "0" makes the PSID 12 characters, so the answer mentions the 11-digit
            // rule.
            Assert.Contains("11 digit", Hosts.Post(TB + "ItutorForgetPassword", $"{{\"PSID\":\"{psid}0\",\"Url\":\"{url}\",\"AccessToken\":\"{token}\"}}", Json).Body);
            // Truncated JSON gets a fixed Message instead of an exception.
            Assert.Equal("Invalid data or datatype in JSON", (string)Parse(Hosts.Post(TB + "ItutorForgetPassword", "{\"PSID\":", Json).Body)["Message"]);
        }

        // A DorveFen user made through CreateUser (HDR+DB token); its answer.
        static (string Name, string Uid, JObject Answer) NewUser(string token)
        {
            var name = "u" + U();
            // The password is "pw-" plus the name, so later tests can log in with it and check
            // that it is kept out of logs.
            var body = $"{{\"username\":\"{name}\",\"password\":\"pw-{name}\",\"email\":\"{name}@x.in\",\"mobile\":\"{Mobile()}\",\"groups\":\"Class 11\",\"stream\":\"Science\"}}";
            var answer = (JObject)Parse(Hosts.Post(TB + "CreateUser", body, Json, Hosts.MitevikHeader(token)).Body);
            var users = (string)answer["ResponseMessage"];
            // The uid is read only when ResponseMessage holds JSON array text; any other answer
            // yields a null Uid and the raw answer for inspection.
            return (name, users.StartsWith("[") ? (string)JArray.Parse(users)[0]["uid"] : null, answer);
        }

        static string NewProduct(string token)
        {
            var sku = "SKU-" + U();
            // Fails the calling test immediately unless the platform answers status "created".
            Assert.Equal("created", (string)Parse(Hosts.Post(TB + "CreateProduct", $"{{\"product_sku\":\"{sku}\",\"title\":\"Course {sku}\"}}", Json, Hosts.MitevikHeader(token)).Body)["status"]);
            return sku;
        }

        [Fact]
        public void CreateUserMakesThePlatformUserAndLogsTheCallWithoutThePassword()
        {
            var token = Hosts.SeedToken();
            var (name, uid, answer) = NewUser(token);
            Assert.Equal(200, (int)answer["ResponseCode"]);
            Assert.NotNull(uid);
            // The platform call must be recorded by the DOMAIN partner at /DOMAIN/api/createuser
            // with the new username in its body.
            Assert.Contains(Received("DOMAIN"), e => (string)e["path"] == "/DOMAIN/api/createuser" && ((string)e["body"]).Contains(name));
            var log = Hosts.Rows("select request, response from ixridor.tbl_website_api_log where apitype = 'CreateUser' and request like @n", ("n", $"%{name}%")).Single();
            // The logged request may contain the username but not the password.
            Assert.DoesNotContain("pw-" + name, (string)log["request"]);
            // Mixed-case column names are double-quoted so the database does not fold them to
            // lower case; the saved user must match the returned uid and be marked as an email
            // login.
            var saved = Hosts.Rows("select \"UID\" as uid, \"LoginVia\" as loginvia from ixridor.users where \"Name\" = @n", ("n", name)).Single();
            Assert.Equal((uid, "email"), ((string)saved["uid"], (string)saved["loginvia"]));
            // Even an empty body is refused with 401 when the header token is wrong, so the token
            // is checked before the body is used.
            Assert.Equal(401, (int)Parse(Hosts.Post(TB + "CreateUser", "{}", Json, Hosts.MitevikHeader("wrong" + token)).Body)["ResponseCode"]);
        }

        [Fact]
        public void LoginAnswersThePlatformsUserOrItsRefusal()
        {
            var (name, uid, _) = NewUser(Hosts.SeedToken());
            // Login takes no token; it relies on the email and password NewUser registered.
            var ok = Parse(Hosts.Post(TB + "Login", $"{{\"email\":\"{name}@x.in\",\"password\":\"pw-{name}\"}}", Json).Body);
            Assert.Equal((200, uid), ((int)ok["ResponseCode"], (string)JArray.Parse((string)ok["ResponseMessage"])[0]["uid"]));
            Assert.Equal(401, (int)Parse(Hosts.Post(TB + "Login", $"{{\"email\":\"{name}@x.in\",\"password\":\"bad\"}}", Json).Body)["ResponseCode"]);
        }

        [Fact]
        public void CreateProductPassesTheProductToThePlatform()
        {
            var sku = NewProduct(Hosts.SeedToken());
            Assert.Contains(Received("DOMAIN"), e => (string)e["path"] == "/DOMAIN/api/create/product" && ((string)e["body"]).Contains(sku));
            // Creating the same SKU again, even with a fresh token, returns a body containing 409.
            Assert.Contains("409", Hosts.Post(TB + "CreateProduct", $"{{\"product_sku\":\"{sku}\",\"title\":\"again\"}}", Json, Hosts.MitevikHeader(Hosts.SeedToken())).Body);
        }

        [Fact]
        public void ActivateUserSubscribesAndProductUnSubscribeEndsIt()
        {
            var token = Hosts.SeedToken();
            var (name, _, _) = NewUser(token);
            var sku = NewProduct(token);
            var body = $"{{\"username\":\"{name}\",\"product_id\":\"\",\"product_sku\":\"{sku}\"}}";
            // These calls use MitevikHeader without an argument, unlike the creating calls that
            // pass the seeded token.
            Assert.Equal("subscribed", (string)Parse(Hosts.Post(TB + "ActivateUser", body, Json, Hosts.MitevikHeader()).Body)["status"]);
            // An unknown SKU (the real one plus "x") surfaces as a body containing "(404)".
            Assert.Contains("(404)", Hosts.Post(TB + "ActivateUser", body.Replace(sku, sku + "x"), Json, Hosts.MitevikHeader()).Body);
            Assert.Equal("unsubscribed", (string)Parse(Hosts.Post(TB + "ProductUnSubscribe", body, Json, Hosts.MitevikHeader()).Body)["status"]);
            // A second unsubscribe of the same product is also answered with "(404)".
            Assert.Contains("(404)", Hosts.Post(TB + "ProductUnSubscribe", body, Json, Hosts.MitevikHeader()).Body);
            // Exactly one log row holds an "unsubscribed" answer mentioning this SKU; the failed
            // second attempt adds no match.
            Assert.Single(Hosts.Rows("select 1 from dbo.tbl_deactivatedptuser_log where response like @s", ("s", $"%\"unsubscribed\"%{sku}%")));
            Assert.Contains("401", Hosts.Post(TB + "ActivateUser", body, Json, Hosts.MitevikHeader("wrong")).Body);
        }

        [Fact]
        public void UpdateUsernameDorvefenMapsThePsidToTheUser()
        {
            var (_, uid, _) = NewUser(Hosts.SeedToken());
            var psid = "P" + U();
            // The answer's username becomes the PSID, showing the user now carries the PSID as its
            // login.
            Assert.Equal(psid, (string)Parse(Hosts.Post(TB + $"UpdateUsernameDorvefen?Psid={psid}&Uid={uid}", "", Json).Body)["username"]);
            // Uid 0 matches no platform user and yields "(404)".
            Assert.Contains("(404)", Hosts.Post(TB + $"UpdateUsernameDorvefen?Psid={psid}&Uid=0", "", Json).Body);
        }

        [Fact]
        public void SerachbyPsidGivesTheStudentsSummary()
        {
            string a = "E" + U(), b = "E" + U(), token = Hosts.SeedToken();
            Hosts.Rows("insert into public.ps_aks_student (psid, name, usid, city, mobile, emailid, class) values (@a,'Asha','U1','Kota','9811100001','a@x.in','XI'),(@b,'Ravi','U2','Delhi','9811100002','r@x.in','XII') returning psid", ("a", a), ("b", b));
            var s = Parse(Hosts.Get(AE + $"SerachbyPSID?PSID={a}&AccessToken={token}").Body).Single();
            Assert.Equal(("Asha", "Kota", "XI"), ((string)s["StudentName"], (string)s["City"], (string)s["stdClass"]));
            Assert.Equal("Delhi", (string)Parse(Hosts.Get(AE + $"SerachbyPSID?PSID={b}&AccessToken={token}").Body).Single()["City"]);
            // An unknown PSID gives the bare string "No data found", not an empty array.
            Assert.Equal("No data found", (string)Parse(Hosts.Get(AE + $"SerachbyPSID?PSID=none{a}&AccessToken={token}").Body));
            Assert.Equal(401, (int)Parse(Hosts.Get(AE + $"SerachbyPSID?PSID={a}&AccessToken=wrong").Body)["ResponseCode"]);
        }

        [Fact]
        public void ExamTypeAndExamDetailsListTheStudentsExams()
        {
            string psid = "E" + U(), token = Hosts.SeedToken();
            Hosts.Rows("insert into ixridor.tbl_educatorcom_exam (psid, examtype, examname, examdate, rollno, testrecid) values (@p,'NEET','Mock 1','2026-10-01','R1','T1'),(@p,'JEE','Mock 2','2026-10-05','R2','T2'),(@p,'NEET','Mock 3','2026-11-01','R3','T3') returning id", ("p", psid));
            // The two NEET rows collapse into one type, and types come back alphabetically: JEE
            // before NEET.
            Assert.Equal(new[] { "JEE", "NEET" }, Parse(Hosts.Get(AE + $"GetExamType?PSID={psid}&AccessToken={token}").Body).Select(r => (string)r["examtype"]));
            // All three exams are listed in the order Mock 1, Mock 2, Mock 3, which is both
            // insertion and date order.
            Assert.Equal(new[] { "Mock 1", "Mock 2", "Mock 3" }, Parse(Hosts.Get(AE + $"GetExamDetails?PSID={psid}&AccessToken={token}").Body).Select(r => (string)r["examname"]));
            Assert.Equal("No data found", (string)Parse(Hosts.Get(AE + $"GetExamDetails?PSID=none{psid}&AccessToken={token}").Body));
        }

        [Fact]
        public void GetExamAndGetExamResultReadTheScoreTool()
        {
            string a = "E" + U(), b = "E" + U(), test = "T" + U(), token = Hosts.SeedToken();
            foreach (var (p, roll, marks) in new[] { (a, "R1", 540), (b, "R2", 600) })
                new System.Net.WebClient { Headers = { ["Content-Type"] = Json } }.UploadString("http://127.0.0.1:8090/ScoretoolAPI/exam",
                    $"{{\"PSID\":\"{p}\",\"ExamType\":\"NEET\",\"ExamName\":\"Mock\",\"TestRecid\":\"{test}\",\"Rollno\":\"{roll}\",\"Marks\":{marks},\"MaxMarks\":720}}");
            // GetExam takes a single URL-escaped JSON Data parameter; filtering on student a
            // leaves exactly one exam.
            var exams = JArray.Parse(Hosts.Get(AE + "GetExam?Data=" + Q($"{{\"AccessToken\":\"{token}\",\"PSID\":\"{a}\",\"ExamType\":\"NEET\"}}")).Body);
            Assert.Equal((test, "R1"), ((string)exams.Single()["testRecid"], (string)exams.Single()["rollno"]));
            var result = JObject.Parse(Hosts.Get(AE + $"GetExamResult?Rollno=R1&TestRecid={test}&AccessToken={token}").Body);
            // 540 of 720 is 75%, and student b's 600 outranks it, so roll R1 is rank 2.
            Assert.Equal(("75%", 2), ((string)result["percentage"], (int)result["rank"]));
            Assert.Contains("Unauthorized", Hosts.Get(AE + $"GetExamResult?Rollno=R1&TestRecid={test}&AccessToken=wrong").Body);
        }
    }
}
