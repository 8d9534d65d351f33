/*
 * Exercises the partner-facing operations end to end over HTTP. Each test calls an operation
 * through Hosts, then checks three things: the status the service answered, the rows it wrote, and
 * the requests it relayed to partner hosts, which Received reads back. Operations under
 * Service1.svc/api answer a JSON string that wraps the status object, and Status unwraps it after
 * requiring HTTP 200. Keys are made unique with Id, so each test finds its own rows and relayed
 * requests by substring and never needs to clear what earlier runs left behind. A token comes from
 * Hosts.SeedToken or the AccessToken_Mitevik app setting, and the caller sends it either in a
 * header through Post or inside the query or body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>The partner contracts: JustDial, SparkTG, Daffodil, LearnTron, Jodo, Paytm, ACE and student attendance.</summary>
    public class PartnerContractTests
    {
        const string Json = "application/json", Form = "application/x-www-form-urlencoded";
        static readonly HttpClient http = new HttpClient();
        /// <summary>
        /// Read from the app settings on each access. It is used by operations that take their
        /// token in the AccessToken header rather than a seeded one.
        /// </summary>
        static string Mitevik => System.Configuration.ConfigurationManager.AppSettings["AccessToken_Mitevik"];
        /// <summary>
        /// Gives the prefix plus the first ten hex characters of a new GUID, so Id("W") is W
        /// followed by ten characters. Tests filter rows and relayed requests by this value, so
        /// each call has to yield a fresh one.
        /// </summary>
        static string Id(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>What the partner stand-in received for a partner (IXRIDOR_PARTNERS, default http://127.0.0.1:8090/).</summary>
        static List<JObject> Received(string partner, string containing) =>
            Hosts.Received(partner)
                .Cast<JObject>().Where(e => Uri.UnescapeDataString((string)e["query"] + e["body"]).Contains(containing)).ToList();

        /// <summary>The operations answer a JSON string holding the status object.</summary>
        static JObject Status((int Status, string Body) r) { Assert.Equal(200, r.Status); return JObject.Parse(JsonConvert.DeserializeObject<string>(r.Body)); }

        /// <summary>
        /// Prefixes the api route and turns a non-null token into the header from
        /// Hosts.MitevikHeader. With a null token no extra header is sent, which lets operations
        /// that read the token from the body be tested on their own.
        /// </summary>
        static (int, string) Post(string path, string body, string token = null, string type = Json) =>
            Hosts.Post("Service1.svc/api/" + path, body, type, token == null ? null : Hosts.MitevikHeader(token));

        /// <summary>
        /// Each case puts the wrong token in a different place: mitevik and header send it as the
        /// header through Post, query puts it in the GET query, and body leaves the header off so
        /// only the body's accessToken is wrong.
        /// </summary>
        [Theory]
        [InlineData("Jodo/GetStdInfo", "mitevik")]
        [InlineData("LtRest/BatchCreation", "header")]
        [InlineData("STG/pushCSATData", "query")]
        [InlineData("LorrinexStdAtt/PushStdFcmToken", "body")]
        public void AWrongTokenIsRefused(string op, string where)
        {
            var psid = Id("W");
            // One body serves every POST case because it holds every key the POST operations read:
            // psid, BatchCode and a token list all carry psid. That lets the absence checks below
            // search by psid whichever operation ran.
            var r = where == "query" ? Hosts.Get($"Service1.svc/api/{op}?accessToken=wrong&sdid=1&callId={psid}&callDuration=1&customerNumber=1&startTime=a&endTime=b&callType=in&ivr=[]")
                : Post(op, $"{{\"accessToken\":\"wrong\",\"psid\":\"{psid}\",\"BatchCode\":\"{psid}\",\"stdAttFCMTokens\":[{{\"PSID\":\"{psid}\",\"FCMTOKEN\":\"f\"}}]}}", where == "body" ? null : "wrong");
            // The refusal is reported as 401 inside the status object, while the HTTP status is
            // still 200, since Status asserts that.
            Assert.Equal(401, (int)Status(r)["ResponseCode"]);
            // One union query covers both tables these operations write to; neither may hold a row
            // for psid.
            Assert.Empty(Hosts.Rows("select 1 from dbo.tbl_stdatt_fcmtoken where psid = @p union all select 1 from dbo.tbl_ivr_master where callid = @p", ("p", psid)));
            // Nothing carrying psid may have been relayed to either partner host these operations
            // forward to.
            Assert.Empty(Received("erp", psid).Concat(Received("learntron", psid)));
        }

        [Fact]
        public void JustDialLeadsGoToTheCrm()
        {
            // Builds the GET for the lead endpoint. The mobile is 9 plus nine characters of the
            // name taken from index 2, which skips the two-letter prefix and keeps the number
            // unique per lead. The name is also the e-mail local part, and the reply markup is
            // returned unparsed.
            string Lead(string name, string dnc) => Hosts.Get("Service1.svc/api/JD/getLeadData?leadid=1&leadtype=web&prefix=Mr&name=" + name + "&mobile=9" + name.Substring(2, 9) +
                "&phone=&email=" + name + "%40example.com&date=2026-12-13&category=tuition&city=Delhi&Area=Dwarka&brancharea=Dwarka&dncmobile=" + dnc +
                "&dncphone=0&company=&pincode=110075&time=10:00&branchpin=110075&parentid=P1").Body;
            // Three leads that differ only in dncmobile: 0, 1 and empty.
            string a = Id("JD"), b = Id("JD"), blank = Id("JD");
            Assert.Contains(">Received<", Lead(a, "0"));
            Assert.Contains(">Received<", Lead(b, "1"));
            // An empty dncmobile makes the service fail a number parse, and the text of that
            // exception is echoed in the reply.
            Assert.Contains(">ErrorInput string was not in a correct format.<", Lead(blank, ""));
            // The accepted lead is relayed once to the CRM host as XML carried in the URL query,
            // with the lead's name in the Last Name field.
            Assert.Contains("<FL val=\"Last Name\">" + a + "</FL>", Uri.UnescapeDataString((string)Received("zoho", a).Single()["query"]));
            // A lead flagged 1 is still relayed, while the one that failed parsing is not.
            Assert.Single(Received("zoho", b));
            Assert.Empty(Received("zoho", blank));
        }

        [Fact]
        public void SparkTgStoresTheCallAndItsAnswersOnce()
        {
            var call = Id("C");
            // The ivr parameter is a JSON array of two answers escaped as a single query value;
            // the times keep their space escaped as %20.
            var path = $"Service1.svc/api/STG/pushCSATData?accessToken={Hosts.SeedToken()}&sdid=SD1&callId={call}&callDuration=35&customerNumber=9000011111" +
                "&startTime=2026-12-13%2010:00:00&endTime=2026-12-13%2010:00:35&callType=inbound&ivr=" + Uri.EscapeDataString("[{\"dtmf\":\"1\",\"name\":\"q1\",\"value\":\"5\"},{\"dtmf\":\"2\",\"name\":\"q2\",\"value\":\"4\"}]");
            // Sending the identical call twice: the first is stored with 200, and the repeat is
            // answered 202. The single-row checks below show that the repeat adds nothing.
            Assert.Equal(200, (int)Status(Hosts.Get(path))["ResponseCode"]);
            Assert.Equal(202, (int)Status(Hosts.Get(path))["ResponseCode"]);
            // Single() proves the call produced exactly one master row.
            Assert.Equal("inbound", Hosts.Rows("select calltype from dbo.tbl_ivr_master where callid = @c", ("c", call)).Single()["calltype"]);
            // Each IVR answer becomes one detail row, with name=value built in SQL and ordered by
            // id. The two answers must come back as q1=5 and q2=4, each exactly once.
            Assert.Equal(new[] { "q1=5", "q2=4" }, Hosts.Rows("select name || '=' || value v from dbo.tbl_ivr_details where callid = @c order by id", ("c", call)).Select(r => (string)r["v"]));
        }

        [Fact]
        public void DaffodilGetsTheVoucherDataAndTheSyncIsStored()
        {
            string token = Hosts.SeedToken(), a = Id("V"), b = Id("V");
            // Seeds two voucher rows directly, one with a non-ASCII name, so the relayed encoding
            // is checked too.
            Hosts.Rows("insert into dbo.tbl_daffodil_anthe (voucherid, studentname, mobile, class, examdate) values (@a, 'Asha Rao', '9000022222', '8', '2026-12-20'), (@b, 'Vikram Señ', '9000033333', '9', '2026-12-21') returning 1", ("a", a), ("b", b));
            // Each seeded voucher is answered with the bare JSON string success.
            foreach (var v in new[] { a, b })
                Assert.Equal((200, "\"success\""), Hosts.Get($"Service1.svc/api/deffodilRest/AntheDataSyncDDIL?accessToken={token}&voucherId={v}"));
            // A voucher with no row is answered failed.
            Assert.Equal((200, "\"failed\""), Hosts.Get($"Service1.svc/api/deffodilRest/AntheDataSyncDDIL?accessToken={token}&voucherId={Id("V")}"));
            // The relayed body is a JSON array holding one object for the voucher.
            var sent = JArray.Parse((string)Received("daffodil", a).Single()["body"]).Single();
            Assert.Equal(("Asha Rao", "2026-12-20"), ((string)sent["student_name"], (string)sent["exam_date"]));
            Assert.Equal("Vikram Señ", (string)JArray.Parse((string)Received("daffodil", b).Single()["body"]).Single()["student_name"]);
            var rows = Hosts.Rows("select syncstatus, syncresponse from dbo.tbl_daffodil_anthe where voucherid in (@a, @b)", ("a", a), ("b", b));
            // Both rows are marked synced, with status 1 read back as a short, and keep the
            // partner's reply, which carries the partner's id field.
            Assert.All(rows, r => { Assert.Equal((short)1, r["syncstatus"]); Assert.Contains("daffodil_id", (string)r["syncresponse"]); });
        }

        [Fact]
        public void LearnTronMasterDataIsRelayed()
        {
            string token = Hosts.SeedToken(), code = Id("B");
            // All four operations use the same code, so Received gathers every one of their relays
            // with a single substring.
            foreach (var (op, body) in new[] { ("BatchCreation", $"{{\"BatchCode\":\"{code}\",\"BatchName\":\"Morning\"}}"), ("BatchUpdation", $"{{\"BatchCode\":\"{code}\",\"BatchName\":\"Evening\"}}"),
                ("ProgramUpdate", $"{{\"ProgramCode\":\"{code}\",\"ProgramName\":\"Foundation\"}}"), ("SubjectUpdation", $"{{\"SubjectCode\":\"{code}\",\"SubjectName\":\"Physics\"}}") })
            {
                // Token goes in the header.
                var s = Status(Post("LtRest/" + op, body, token));
                Assert.Equal(200, (int)s["ResponseCode"]);
                // The partner's reply comes back as a JSON string in ResponseMessage, and its
                // status must be Success.
                Assert.Equal("Success", (string)JObject.Parse((string)s["ResponseMessage"])["status"]);
            }
            // An update for the code with an X prefix is answered 501. Its BatchCode still
            // contains code, so its relay shows up as the fifth path below.
            Assert.Equal(501, (int)Status(Post("LtRest/BatchUpdation", $"{{\"BatchCode\":\"X{code}\"}}", token))["ResponseCode"]);
            Assert.Equal(new[] { "/learntron/batch/create", "/learntron/batch/update", "/learntron/program/update", "/learntron/subject/update", "/learntron/batch/update" }, Received("learntron", code).Select(e => (string)e["path"]));
            // Every relayed call, the failed one included, leaves one log row whose request
            // contains the code: five in all.
            Assert.Equal(5, Hosts.Rows("select 1 from ixridor.tbl_website_api_log where vendor = 'LearnTron' and request like @c", ("c", "%" + code + "%")).Count);
        }

        [Fact]
        public void PaytmVanTransactionsReachTheErp()
        {
            var psid = Id("P");
            foreach (var amount in new[] { "1500.00", "2500.00" })
            {
                // Form body with no token. The txnId is the amount followed by psid, so each push
                // has its own id. The reply is a JSON string holding XML.
                var reply = JsonConvert.DeserializeObject<string>(Post("PayTM/PushTransactionPTM", $"psid={psid}&vanNumber=VAN001&amount={amount}&txnId={amount}{psid}", null, Form).Item2);
                Assert.Contains("<status>SUCCESS</status>", reply);
            }
            // An empty form is refused with 501 inside the status object.
            Assert.Equal(501, (int)Status(Post("PayTM/PushTransactionPTM", "", null, Form))["ResponseCode"]);
            var sent = Received("erp", psid);
            // Only the two valid pushes reach the ERP host.
            Assert.Equal(2, sent.Count);
            // The ERP receives XML that starts with a fixed declaration and root, names the
            // payment source, and then gives the psid.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?><CRoot><data_for>PAYTM</data_for><data_source>VAN</data_source><psid>" + psid, (string)sent[0]["body"]);
            // Each successful push is logged with status VAN-In-Out-Success and the psid in its
            // response.
            Assert.Equal(2, Hosts.Rows("select 1 from ixridor.tbl_jodo_api_log where requeststatus = 'VAN-In-Out-Success' and response like @p", ("p", "%" + psid + "%")).Count);
        }

        [Fact]
        public void AceTransactionReachesTheErp()
        {
            var psid = Id("A");
            // The token goes in the header from app settings. The reply is a JSON string holding
            // XML that carries a receipt number.
            var reply = JsonConvert.DeserializeObject<string>(Post("Ace/PushDataACE", $"{{\"psid\":\"{psid}\",\"amount\":\"900\"}}", Mitevik).Item2);
            Assert.Contains("<receipt_no>RCPT", reply);
            // The relayed XML marks the data as an ACE transaction.
            Assert.Contains("<data_for>Transaction</data_for><data_source>ACE</data_source>", (string)Received("erp", psid).Single()["body"]);
        }

        [Theory]
        [InlineData("Jodo/GetStdInfo")]
        [InlineData("PayTM/GetStdInfoPTM")]
        public void StudentInfoComesFromTheErp(string op)
        {
            string psid = Id("S");
            // Seeds a 700 transaction for the psid through the service itself; its reply is not
            // checked.
            Post("PayTM/PushTransactionPTM", $"psid={psid}&amount=700", null, Form);
            // Both info operations answer a JSON string whose object lists the psid's
            // transactions.
            var info = JObject.Parse(JsonConvert.DeserializeObject<string>(Post(op, $"{{\"psid\":\"{psid}\"}}", Mitevik).Item2));
            // The seeded push must be the only transaction, with amount 700.
            Assert.Equal(("SUCCESS", "700"), ((string)info["status"], (string)info["transactions"].Single()["amount"]));
            // A psid with no pushes is answered 501.
            Assert.Equal(501, (int)Status(Post(op, $"{{\"psid\":\"{Id("S")}\"}}", Mitevik))["ResponseCode"]);
            // Exactly two log rows with a -Success status must carry this exact JSON request.
            Assert.Equal(2, Hosts.Rows("select 1 from ixridor.tbl_jodo_api_log where request = @r and requeststatus like '%-Success'", ("r", $"{{\"psid\":\"{psid}\"}}")).Count);
        }

        [Fact]
        public void FcmTokensAreStored()
        {
            // The token goes in the body. The two PSIDs share the prefix p and are told apart by
            // the suffixes a and b.
            string p = Id("F"), body = $"{{\"accessToken\":\"{Hosts.SeedToken()}\",\"stdAttFCMTokens\":[{{\"PSID\":\"{p}a\",\"FCMTOKEN\":\"fa\"}},{{\"PSID\":\"{p}b\",\"FCMTOKEN\":\"fb\"}}]}}";
            Assert.Equal(200, (int)Status(Post("LorrinexStdAtt/PushStdFcmToken", body))["ResponseCode"]);
            // Ordering by psid puts a before b, so the tokens must come back as fa then fb.
            Assert.Equal(new[] { "fa", "fb" }, Hosts.Rows("select fcmtoken from dbo.tbl_stdatt_fcmtoken where psid like @p order by psid", ("p", p + "%")).Select(r => (string)r["fcmtoken"]));
            // The exact request body is logged once, and its response includes code 200.
            Assert.Contains("\"ResponseCode\":200", (string)Hosts.Rows("select response from dbo.tbl_stdatt_log where request = @r", ("r", body)).Single()["response"]);
        }

        [Fact]
        public void FaceRecoPunchesAreStoredInOneBatch()
        {
            var p = Id("R");
            var body = $"[{{\"PSID\":\"{p}a\",\"FaceRecoSysId\":\"1\",\"CapturedDateTime\":\"2026-12-13 09:01:00\",\"CenterId\":\"C1\",\"DeviceId\":\"D1\"}},{{\"PSID\":\"{p}b\",\"FaceRecoSysId\":\"2\",\"CapturedDateTime\":\"2026-12-13 09:02:00\",\"CenterId\":\"C1\",\"DeviceId\":\"D1\"}}]";
            // The status object's ResponseMessage is the batch id under which every punch of this
            // call is stored.
            var batch = (string)Status(Post("LorrinexStdAtt/PushFaceRecoAttendance", body, Hosts.SeedToken()))["ResponseMessage"];
            var rows = Hosts.Rows("select psid, punchtime from dbo.tbl_facereco_punch where batchid = @b order by psid", ("b", batch));
            // A CapturedDateTime in the form yyyy-MM-dd HH:mm:ss is stored as punchtime with the
            // same value.
            Assert.Equal(new[] { (p + "a", new DateTime(2026, 12, 13, 9, 1, 0)), (p + "b", new DateTime(2026, 12, 13, 9, 2, 0)) }, rows.Select(r => ((string)r["psid"], (DateTime)r["punchtime"])));
            // A single log row covers the whole batch; it is found through the first PSID.
            Assert.Single(Hosts.Rows("select 1 from dbo.tbl_stdatt_log where kind = 'FaceRecoAttendance' and request like @p", ("p", "%" + p + "a%")));
            // A punch whose time cannot be read is not stored, and the answer says so.
            var bad = Status(Post("LorrinexStdAtt/PushFaceRecoAttendance", $"[{{\"PSID\":\"{p}c\",\"FaceRecoSysId\":\"3\",\"CapturedDateTime\":\"13/12/2026 09:03:00\",\"CenterId\":\"C1\",\"DeviceId\":\"D1\"}}]", Hosts.SeedToken()));
            // Only the status is checked here: a day-first time such as 13/12/2026 must not be
            // answered 200.
            Assert.NotEqual(200, (int)bad["ResponseCode"]);
        }

        [Fact]
        public void StudentsGoToTheFaceRecoSystem()
        {
            string a = Id("E"), b = Id("E");
            // Sends facerecosysid empty, so only the picture path varies between calls. The raw
            // body is returned.
            string Push(string psid, string pic) => Hosts.Get($"Service1.svc/api/LorrinexStdAtt/PushStdToFaceReco?psid={psid}&studentName=Asha%20Rao&studentPicPath={pic}" +
                "&studentPaymentStatus=Paid&LastUpdatedDate=2026-12-13&mode=new&centerId=C1&facerecosysid=").Body;
            // Push returns only the body, so it is wrapped in a 200 tuple to reuse Status.
            var ok = Status((200, Push(a, "http://img.example/a.jpg")));
            var id = (string)JObject.Parse((string)ok["ResponseMessage"])["id"];
            // The partner receives the psid as employee_id, and the reply's JSON echoes the
            // student's name.
            Assert.Equal((a, "Asha Rao"), ((string)JObject.Parse((string)Received("facereco", a).Single()["body"])["employee_id"], (string)JObject.Parse((string)ok["ResponseMessage"])["name"]));
            var bad = Status((200, Push(b, "nopic")));
            // A picture path that is not a URL is refused with 501 and a fixed message.
            Assert.Equal((501, "Enter a valid image URL."), ((int)bad["ResponseCode"], (string)bad["ResponseMessage"]));
            // Ordering by psid = @b sorts the false row first, so a's row comes before b's.
            var rows = Hosts.Rows("select psid, facerecosysid, facerecopushedstatus from dbo.tbl_facereco_student where psid in (@a, @b) order by psid = @b", ("a", a), ("b", b));
            // Row a holds the id the partner returned and status Success. Row b has no id, with
            // null mapped to empty, and status Failed.
            Assert.Equal(new[] { (a, id, "Success"), (b, "", "Failed") }, rows.Select(r => ((string)r["psid"], (string)r["facerecosysid"] ?? "", (string)r["facerecopushedstatus"])));
        }
    }
}
