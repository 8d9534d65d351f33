/*
 * Runs the two job services' operations end to end over HTTP, posting as their partners do and
 * checking the answer, the database rows and what the partner hosts received. Every key a test
 * writes comes from Id, so its rows do not clash in practice with rows from other tests or earlier
 * runs. Call posts a JSON-typed body, insists on HTTP 200 and unwraps the string the operation
 * returns. Partner and ErpRecord read back what a partner host holds. The D tests build on
 * NewCourse and Order, which set up a course at two centres and an admission over it.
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
    /// <summary>ILorrinexCommon (api/AC) and ILorrinexDigital (api/AD) jobs, called as their partners call them.</summary>
    public class CommonDigitalTests
    {
        /// <summary>
        /// Every call appends the operation name, and any query string, to one of these prefixes.
        /// </summary>
        const string AC = "Service1.svc/api/AC/", AD = "Service1.svc/api/AD/", Json = "application/json";
        /// <summary>
        /// One token for the whole class, read once when the class is first used;
        /// WrongTokensAreRefused replaces it with "wrong" in each of the three places a token can
        /// travel.
        /// </summary>
        static readonly string Token = Hosts.SeedToken();
        /// <summary>
        /// The prefix plus the 32 upper-case hex digits of a new GUID, cut to length: Id("P") gives
        /// "P" and 10 hex digits, Id("ORD-", 16) keeps 12. A length beyond the prefix plus 32 makes
        /// Substring throw.
        /// </summary>
        static string Id(string prefix, int length = 11) => (prefix + Guid.NewGuid().ToString("N").ToUpperInvariant()).Substring(0, length);
        /// <summary>
        /// Escapes a value for the query string, so spaces, "@" and the JSON sent in C5 survive the
        /// URL.
        /// </summary>
        static string E(string s) => Uri.EscapeDataString(s);

        // The operation's string answer (WCF sends it JSON-encoded).
        static string Call(string path, string body = "", Dictionary<string, string> headers = null)
        {
            // Any status other than 200 fails the test here, so refusals are checked through the
            // ResponseCode or text inside a 200 answer.
            var (status, text) = Hosts.Post(path, body, Json, headers);
            Assert.Equal(200, status);
            // Removes one layer of JSON string encoding; where the operation returns JSON text the
            // caller parses the result again, and an answer that is itself a quoted string keeps
            // its quotes.
            return JsonConvert.DeserializeObject<string>(text);
        }

        /// <summary>
        /// Blocks on the GET with .Result; GetStringAsync throws on a non-success status, which
        /// fails the test.
        /// </summary>
        static JToken Partner(string path) =>
            JToken.Parse(new HttpClient().GetStringAsync(Hosts.Partners + path).Result);

        /// <summary>
        /// The record a partner ERP component holds for one EMPLID: null when none matches, and
        /// SingleOrDefault throws if two do, so every test needs its own PSID.
        /// </summary>
        static JObject ErpRecord(string ci, string emplid) => Partner("erpci/" + ci + "/records").Cast<JObject>().SingleOrDefault(r => (string)r["EMPLID"] == emplid);

        [Fact]
        public void C1_StudentSummaryByPsid()
        {
            string psid = Id("P"), other = Id("P");
            // Two students, so the lookup is shown to pick its row by PSID and not just the first
            // row.
            Hosts.Rows("insert into oracle.ps_aes_active_stdnt values (@p, 'Asha Rao', 'US1', '12 MG Road', 'Delhi', '9876543210', 'a@x.in', '10', '2010-05-01', 'Medical', 'Ravi Rao', 'MATR'), " +
                "(@o, 'Ravi K', 'US2', '4 Park St', 'Kolkata', '9876500000', 'r@x.in', '11', '2009-01-02', 'Engg', 'K K', 'ACTV')", ("p", psid), ("o", other));
            var list = JArray.Parse(Call(AC + $"SerachbyPSID?PSID={psid}&AccessToken={Token}"));
            Assert.Equal(("Asha Rao", "US1", "Ravi Rao", "MATR"), ((string)list[0]["StudentName"], (string)list[0]["USID"], (string)list[0]["stdFatherName"], (string)list[0]["Matriculate"]));
            Assert.Equal("ACTV", (string)JArray.Parse(Call(AC + $"SerachbyPSID?PSID={other}&AccessToken={Token}")).Single()["Matriculate"]);
            // An unknown PSID answers a quoted string rather than an array: the operation returns
            // "No data found" already JSON-encoded, and Call removes only the outer layer.
            Assert.Equal("\"No data found\"", Call(AC + $"SerachbyPSID?PSID={Id("Q")}&AccessToken={Token}"));
        }

        [Fact]
        public void C2_BioDataUpdatesReachTheErp()
        {
            // Query tail shared by both bio-data calls; the PSID goes in front of it, which lets
            // the last call send it empty.
            string a = Id("B"), b = Id("B"), q = $"&FirstName=Asha&LastName=Rao&Addres={E("12 MG Road")}&City=Delhi&State=DL&Mobile=9876543210&AadharNo=123412341234&PinCode=110001&Email={E("a@x.in")}";
            Assert.Equal("Success", Call(AC + $"UpdateBioGraphical?AccessToken={Token}&PSID={a}" + q));
            // 60 + 1 + 60 + 1 + 30 = 152 characters; the assertion below joins the three address
            // fields back together and needs the exact text, spaces included.
            var longAddress = new string('A', 60) + " " + new string('B', 60) + " " + new string('C', 30);   // split over ADDRESS1..3
            // Only the address is swapped in the shared tail; the NEST variant adds exam, parent,
            // gender, roll and percentage fields.
            Assert.Equal("Success", Call(AC + $"UpdateBioGraphicalNEST?AccessToken={Token}&PSID={b}" + q.Replace(E("12 MG Road"), E(longAddress)) + "&ExamDate=2027-01-15&MotherName=Sita&Gender=F&RollNo=R100&Percentage=91.5"));
            var nest = ErpRecord("CI_AES_BIO_NEST_CI", b);
            Assert.Equal(longAddress, (string)nest["ADDRESS1"] + nest["ADDRESS2"] + nest["ADDRESS3"]);
            Assert.Equal("12 MG Road", (string)ErpRecord("CI_AES_BIO_DATA_CI", a)["ADDRESS1"]);
            // Values come back as text, so the percentage is compared as the string "91.5".
            Assert.Equal(("R100", "91.5"), ((string)nest["AES_EXT_ROLL_NO"], (string)nest["PERCENTAGE"]));
            // Unlike the query-string variants, this one takes the token and fields in a JSON body
            // and answers an array that echoes recordId with a status per record.
            string Update(string psid, string rec) => Call(AC + "ERPUpdateBioGraphical", JsonConvert.SerializeObject(new { AccessToken = Token, PSID = psid, FirstName = "Asha", LastName = "Rao",
                Addres = "14 MG Road", City = "Delhi", State = "DL", Mobile = "9876543210", Email = "a@x.in", recordId = rec, BirthDate = "2010-05-01", Percentage = "88", Grade = "A" }));
            Assert.Equal("[{\"recordId\":\"r1\",\"Status\":\"Success\"}]", Update(a, "r1"));
            Assert.Equal("14 MG Road", (string)ErpRecord("CI_AES_BIO_UPDT_CI", a)["ADDRESS1"]);
            Assert.Equal("[{\"recordId\":\"r2\",\"Status\":\"Failed\"}]", Update(Id("U"), "r2"));   // a student the ERP does not know
            Assert.Equal("Failed", Call(AC + $"UpdateBioGraphical?AccessToken={Token}&PSID=" + q));       // no PSID: the ERP refuses it
        }

        [Fact]
        public void C4_ResolveTicket()
        {
            // 14 characters: "T-" and 12 hex digits.
            var title = Id("T-", 14);
            // The same title twice: resolving by title must update both rows, as Assert.All below
            // checks.
            Hosts.Rows("insert into ixridor.tbl_helpdesk_ticket (title) values (@t), (@t)", ("t", title));
            Assert.Equal(200, (int)JObject.Parse(Call(AC + $"ResolveTicket?AccessToken={Token}&Title={title}&Data={E("reset done")}"))["ResponseCode"]);
            Assert.All(Hosts.Rows("select status, resolution from ixridor.tbl_helpdesk_ticket where title = @t", ("t", title)), r => Assert.Equal(("Resolved", "reset done"), ((string)r["status"], (string)r["resolution"])));
            // With both rows already resolved, a second resolve of the same title answers
            // ResponseCode 501.
            Assert.Equal(501, (int)JObject.Parse(Call(AC + $"ResolveTicket?AccessToken={Token}&Title={title}&Data=again"))["ResponseCode"]);
        }

        [Fact]
        public void C5_WebRefundRequestCreatesTheFormThenReadsIt()
        {
            var psid = Id("R");
            // The ERP keys of a refund form, sent as URL-escaped JSON in the data value and with
            // no token.
            var data = E(JsonConvert.SerializeObject(new { BUSINESS_UNIT = "DL001", EMPLID = psid, CASHIER_OFFICE = "C1", CAMPUS = "DLC", STRM = "2526", CRSE_ID = "100123", CRSE_OFFER_NBR = "1" }));
            var created = JObject.Parse(Call(AC + "WebRefundRequest?data=" + data));
            Assert.Equal((psid, "100123"), ((string)created["EMPLID"], (string)created["CRSE_ID"]));
            // The same data a second time reads back the form the first call made, with refund
            // amount and days-before both "0".
            var form = JObject.Parse(Call(AC + "WebRefundRequest?data=" + data));
            Assert.Equal((psid, "0", "0"), ((string)form["EMPLID"], (string)form["REFUND_AMT"], (string)form["DAYS_BEFORE"]));
            // The form is also held by the ERP component under the student's PSID.
            Assert.Equal("100123", (string)ErpRecord("CI_AES_RFND_FORM_CMP_CI_V", psid)["CRSE_ID"]);
            // Malformed JSON gives the plain answer "failed".
            Assert.Equal("failed", Call(AC + "WebRefundRequest?data=" + E("{not json")));
        }

        [Fact]
        public void C6_SynchPhotoToErpAndLogsARefusal()
        {
            // The photo is only a unique 20-character value, used as the key for finding the log
            // row.
            string psid = Id("F"), photo = Id("iVBOR", 20);
            Assert.Equal("Success", Call(AC + $"SynchPhotoToERP?PSID={psid}&Photo={photo}&RollNo=R7&AccessToken={Token}"));
            Assert.Equal((photo, "R7"), ((string)ErpRecord("CI_AES_ANTHE_ROLL_IMG_CI", psid)["DESCRLONG"], (string)ErpRecord("CI_AES_ANTHE_ROLL_IMG_CI", psid)["AES_EXT_ROLL_NO"]));
            // An empty PSID is refused by the ERP; the service still answers 200, with "Failed".
            Assert.Equal("Failed", Call(AC + $"SynchPhotoToERP?PSID=&Photo={photo}&RollNo=R8&AccessToken={Token}"));
            // Both calls sent this photo, yet Single() expects one log row, the refused call,
            // carrying the ERP's refusal text.
            var log = Hosts.Rows("select status, response from ixridor.tbl_synch_photo_log where photo = @p", ("p", photo)).Single();
            Assert.Equal("Failed", log["status"]);
            Assert.Contains("EMPLID is required", (string)log["response"]);
        }

        [Fact]
        public void C7_ResponseByCallBackPingsTheLeadPage()
        {
            string v1 = Id("V"), v2 = Id("V");
            // An empty link is accepted; the answer echoes the voucher id and "lead updated".
            var first = JObject.Parse(Call(AC + $"ResponseByCallBack?VoucherId={v1}&USID=US1&SDID=SD1&ResponseByCallBackURlLink="));
            Assert.Equal(("success", v1, "lead updated"), ((string)first["status"], (string)first["vid"], (string)first["message"]));
            // A link given explicitly, escaped because it carries its own query start.
            var link = E("http://127.0.0.1:8090/leadcallback/lms_update.php?");
            Assert.Equal("SD2", (string)JObject.Parse(Call(AC + $"ResponseByCallBack?VoucherId={v2}&USID=US2&SDID=SD2&ResponseByCallBackURlLink={link}"))["suid"]);
            // The entry matched is from the call with the empty link, so that call still reached
            // the lead callback host, exactly once, with a key parameter in its query.
            var got = Partner("_received?partner=leadcallback").Where(e => ((string)e["query"]).Contains(v1)).Single();
            Assert.Contains("key=dev-CallBAckUrlAntheLeadKey", (string)got["query"]);
        }

        [Fact]
        public void C8_GetShortUrl()
        {
            // u2 carries brackets and an ampersand, to show the long URL comes back unchanged.
            string u1 = "https://example.org/" + Id("a"), u2 = "https://example.org/" + Id("b") + "?tags[]=x&n=1";
            // These operations take their token in headers from Hosts rather than in the query.
            var a = JObject.Parse(Call(AC + "GetShortURL", "{\"longUrl\":\"" + u1 + "\",\"ExpiryDays\":\"10\"}", Hosts.MitevikHeader()));
            var b = JObject.Parse(Call(AC + "GetShortURL", "{\"longUrl\":\"" + u2 + "\"}", Hosts.MitevikHeader()));
            Assert.Equal((u1, u2), ((string)a["longUrl"], (string)b["longUrl"]));
            Assert.NotEqual((string)a["shortUrl"], (string)b["shortUrl"]);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // ttl is Unix seconds; 10 days is 864000 s, and the range allows a day either side.
            Assert.InRange((long)a["ttl"] - now, 9 * 86400, 11 * 86400);
            Assert.InRange((long)b["ttl"] - now, 89 * 86400, 91 * 86400);   // the default lifetime from USP_Get_GetShortURLKey
        }

        [Fact]
        public void C9_DigioMandateFlow()
        {
            var h = Hosts.MitevikHeader();
            // A 12-digit account with a well-formed IFSC verifies; a two-character IFSC answers
            // code INVALID_IFSC inside a 200 answer.
            Assert.True((bool)JObject.Parse(Call(AC + "BankAccVerification", "{\"beneficiary_account_no\":\"123456789012\",\"beneficiary_ifsc\":\"HDFC0001234\",\"beneficiary_name\":\"Asha\"}", h))["verified"]);
            Assert.Equal("INVALID_IFSC", (string)JObject.Parse(Call(AC + "BankAccVerification", "{\"beneficiary_account_no\":\"123456789012\",\"beneficiary_ifsc\":\"X1\"}", h))["code"]);
            var mandate = JObject.Parse(Call(AC + "CreateFormDigio", "{\"customer_identifier\":\"9876543210\",\"mandate_data\":{\"maximum_amount\":5000}}", h));
            var id = (string)mandate["id"];
            // Copies h and adds MandateId, so h itself stays without it for the 401 case below.
            var read = JObject.Parse(Call(AC + "GetMandateDetailsDigio", "", new Dictionary<string, string>(h) { ["MandateId"] = id }));
            Assert.Equal((id, "auth_pending"), ((string)read["id"], (string)read["state"]));
            Assert.Equal(401, (int)JObject.Parse(Call(AC + "GetMandateDetailsDigio", "", h))["ResponseCode"]);   // no MandateId header
            // The mandate id goes in as umrn; 1200 is within the 5000 maximum set at creation and
            // is scheduled, 9000 exceeds it.
            Assert.Equal("scheduled", (string)JObject.Parse(Call(AC + "CreateDebitRequestDigio", "{\"umrn\":\"" + id + "\",\"amount\":1200}", h))["state"]);
            Assert.Equal("AMOUNT_EXCEEDS_MANDATE", (string)JObject.Parse(Call(AC + "CreateDebitRequestDigio", "{\"umrn\":\"" + id + "\",\"amount\":9000}", h))["code"]);
            // The last request the mandate partner received must carry Basic authentication.
            Assert.StartsWith("Basic ", (string)Partner("_received?partner=digio").Last()["headers"]["Authorization"]);
        }

        [Fact]
        public void C10_PaytmQrAndStatusSignedByPaytmCheckSum()
        {
            var h = Hosts.MitevikHeader();
            string order = Id("ORD-", 16), body = "{\"mid\":\"LORRIN01\",\"orderId\":\"" + order + "\",\"amount\":\"1500.00\",\"businessType\":\"UPI_QR_CODE\",\"comment\":\"Fee ₹1500\"}";   // non-ASCII: sent by UTF-8 byte count
            // The signature comes from the service's own checksum operation over exactly the text
            // b, which is then embedded unchanged, so signing and checking see the same bytes.
            string Signed(string b) => "{\"body\":" + b + ",\"head\":{\"signature\":\"" + Call(AC + "PaytmCheckSum", b) + "\"}}";
            var qr = JObject.Parse(Call(AC + "CreateQRCodePaytm", Signed(body), h))["body"];
            Assert.Equal(("SUCCESS", order), ((string)qr["resultInfo"]["resultStatus"], (string)qr["orderId"]));
            // qrData carries the order id as its tr value.
            Assert.Contains("tr=" + order, (string)qr["qrData"]);
            var status = JObject.Parse(Call(AC + "PaytmTransactionStatus", Signed("{\"mid\":\"LORRIN01\",\"orderId\":\"" + order + "\"}"), h))["body"];
            // A fresh QR order reads back as PENDING with its amount.
            Assert.Equal(("PENDING", "1500.00"), ((string)status["resultInfo"]["resultStatus"], (string)status["txnAmount"]));
            Assert.Equal("Invalid Order Id", (string)JObject.Parse(Call(AC + "PaytmTransactionStatus", Signed("{\"mid\":\"LORRIN01\",\"orderId\":\"" + Id("NO") + "\"}"), h))["body"]["resultInfo"]["resultMsg"]);
            // The same body with a forged signature is refused with result code QR_1020.
            Assert.Equal("QR_1020", (string)JObject.Parse(Call(AC + "CreateQRCodePaytm", "{\"body\":" + body + ",\"head\":{\"signature\":\"forged\"}}", h))["body"]["resultInfo"]["resultCode"]);
        }

        [Fact]
        public void C11_LmsUserDisable()
        {
            string u1 = Id("LU"), u2 = Id("LU");
            Hosts.Rows("insert into lms.tbl_lms_user (userid, username) values (@a, 'a'), (@b, 'b')", ("a", u1), ("b", u2));
            // Called by GET with the raw body compared, so the quotes of the JSON-encoded string
            // remain.
            var (status, body) = Hosts.Get(AC + $"LMSUserDisable?UserId={u1}&Status=0");
            Assert.Equal((200, "\"Success\""), (status, body));
            Assert.Equal("\"Failed\"", Hosts.Get(AC + $"LMSUserDisable?UserId={Id("NO")}&Status=0").Body);
            // "userid = @a desc" sorts the true row first, so rows[0] is u1 and rows[1] is u2.
            var rows = Hosts.Rows("select userid, status from lms.tbl_lms_user where userid in (@a, @b) order by userid = @a desc", ("a", u1), ("b", u2));
            // Only u1 changes to "0"; u2 still reads "1".
            Assert.Equal(("0", "1"), ((string)rows[0]["status"], (string)rows[1]["status"]));
        }

        [Fact]
        public void WrongTokensAreRefused()
        {
            // A wrong token in the query, in a header and in the JSON body each give ResponseCode
            // 401 inside a 200 answer.
            Assert.Equal(401, (int)JObject.Parse(Call(AC + "SerachbyPSID?PSID=P1&AccessToken=wrong"))["ResponseCode"]);
            Assert.Equal(401, (int)JObject.Parse(Call(AC + "GetShortURL", "{\"longUrl\":\"https://example.org/x\"}", Hosts.MitevikHeader("wrong")))["ResponseCode"]);
            Assert.Equal(401, (int)JObject.Parse(Call(AD + "Lead", "{\"AccessToken\":\"wrong\",\"FirstName\":\"A\"}"))["ResponseCode"]);
        }

        // ---- ILorrinexDigital ----

        static string NewCourse(string center1, string center2)
        {
            // 12 characters: "CRS" and 9 hex digits.
            var course = Id("CRS", 12);
            // One course at two centres in the same term, so the NID master gets one row per
            // centre, as D1 and D7 count.
            var r = JObject.Parse(Call(AD + "Course", "{\"data\":[{\"Term\":\"2526\",\"Centerid\":\"" + center1 + "\",\"Courseid\":\"" + course + "\",\"Class\":\"10\",\"Stream\":\"Medical\"}," +
                "{\"Term\":\"2526\",\"Centerid\":\"" + center2 + "\",\"Courseid\":\"" + course + "\",\"Class\":\"10\",\"Stream\":\"Medical\"}]}"));
            Assert.Equal((200, "2 of 2 courses saved"), ((int)r["ResponseCode"], (string)r["ResponseMessage"]));
            return course;
        }

        [Fact]
        public void D1_MasterLists()
        {
            var code = Id("CL", 10);
            // The second country's code is a fresh Id, so the log lookup below finds this call
            // alone.
            var country = JObject.Parse(Call(AD + "Country", "{\"data\":[{\"CountryCode\":\"IN\",\"CountryName\":\"India\"},{\"CountryCode\":\"" + code + "\",\"CountryName\":\"X\"}]}"));
            Assert.Equal("2 records received", (string)country["ResponseMessage"]);
            Assert.Single(Hosts.Rows("select 1 from ixridor.tbl_lorrinexdigital_api_log where apitype = 'Country' and request like @c", ("c", "%" + code + "%")));
            // State, City and Stream accept two empty objects, but an empty data list is not
            // answered with 200.
            foreach (var op in new[] { "State", "City", "Stream" }) Assert.Equal(200, (int)JObject.Parse(Call(AD + op, "{\"data\":[{},{}]}"))["ResponseCode"]);
            Assert.NotEqual(200, (int)JObject.Parse(Call(AD + "State", "{\"data\":[]}"))["ResponseCode"]);
            // Maps the fresh class code to "10" for the Class call below.
            Hosts.Rows("insert into ixridor.tbl_classstudying_mapper values (@c, '10')", ("c", code));
            // ResponseMessage holds a JSON array as text, one entry per class code in order; a
            // code with no mapper row gets LMSClass null.
            var classes = JArray.Parse((string)JObject.Parse(Call(AD + "Class", "{\"data\":[{\"ClassCode\":\"" + code + "\"},{\"ClassCode\":\"NONE\"}]}"))["ResponseMessage"]);
            Assert.Equal(("10", null), ((string)classes[0]["LMSClass"], (string)classes[1]["LMSClass"]));
            var course = NewCourse("DL01", "DL02");
            Assert.Equal(2, Hosts.Rows("select 1 from sf.tbl_lms_sfdc_nid_master where courseid = @c", ("c", course)).Count);
            // A course row with no Courseid is not saved, and the message still counts it: 0 of 1.
            Assert.Equal("0 of 1 courses saved", (string)JObject.Parse(Call(AD + "Course", "{\"data\":[{\"Term\":\"2526\",\"Centerid\":\"DL01\"}]}"))["ResponseMessage"]);
        }

        [Fact]
        public void D2_LeadMapsItsProduct()
        {
            var course = NewCourse("DL01", "DL02");
            JObject Lead(string mobile, string center) => JObject.Parse(Call(AD + "Lead", JsonConvert.SerializeObject(new { AccessToken = Token, FirstName = "Asha", Mobile = mobile,
                Email = "a@x.in", CenterId = center, ProductID = course, Term = "2526", UID = "u-" + center })));
            var ok = Lead("9876543210", "DL02");
            // "1" when the centre offers the product; Message holds the matched master rows as a
            // JSON array in text.
            Assert.Equal("1", (string)ok["StatusCode"]);
            Assert.Equal("DL02", (string)JArray.Parse((string)ok["Message"])[0]["centerid"]);
            // MU01 has no row for this course, so StatusCode is "0".
            Assert.Equal("0", (string)Lead("9876543210", "MU01")["StatusCode"]);
            // A five-digit mobile gives "4" with its reason; the lead is sent twice, once per
            // field read.
            Assert.Equal(("4", "Mobile must be 10 digits"), ((string)Lead("98765", "DL01")["StatusCode"], (string)Lead("98765", "DL01")["Message"]));
        }

        static string Order(out string usid, out string voucher)
        {
            var course = NewCourse("DL01", "DL02");
            // Handed back through out so the tests can query rows by USID and voucher.
            usid = Id("US", 12); voucher = Id("V", 12);
            // Product A is the fresh course at a discounted 4500; product B names a product with
            // no NID master row and no price.
            var body = JsonConvert.SerializeObject(new { AccessToken = Token, USID = usid, FirstName = "Asha", LastName = "Rao", Email = "a@x.in", PSID = "P1", Transaction_Id = "TX1",
                Transaction_Amount = "5000", Payment_Vendor = "paytm", VoucherId = voucher, ProductDetails = new[] {
                    new { SDID = usid + "A", CenterId = "DL01", ProductId = course, Term = "2526", AfterDiscountPrice = "4500", ERPCourseId = "E100", product_sku = "SKU1" },
                    new { SDID = usid + "B", CenterId = "DL02", ProductId = "OTHER", Term = "2526", AfterDiscountPrice = (string)null, ERPCourseId = "E200", product_sku = "SKU2" } } });
            return Call(AD + "Admission", body);
        }

        [Fact]
        public void D3_AdmissionSavesEachProductInTheErp()
        {
            var answer = JObject.Parse(Order(out var usid, out var voucher));
            Assert.Equal(200, (int)answer["ResponseCode"]);
            // ResponseMessage is a JSON array as text, one entry per product in order.
            var products = JArray.Parse((string)answer["ResponseMessage"]);
            Assert.StartsWith("NID", (string)products[0]["ProductNID"]);
            // B's product has no master row, so it gets no NID.
            Assert.Null((string)products[1]["ProductNID"]);
            // The two sdids differ only in their last letter, so ordering by sdid puts A first.
            var rows = Hosts.Rows("select sdid, amount, coursecode, voucherid from oracle.ps_aes_online_trans where usid = @u order by sdid", ("u", usid));
            Assert.Equal((usid + "A", "4500", "E100"), ((string)rows[0]["sdid"], (string)rows[0]["amount"], (string)rows[0]["coursecode"]));
            // B had no price, so its row carries the order's Transaction_Amount of 5000, and it
            // keeps the voucher id.
            Assert.Equal((usid + "B", "5000", voucher), ((string)rows[1]["sdid"], (string)rows[1]["amount"], (string)rows[1]["voucherid"]));
        }

        [Fact]
        public void D4_UpdateTransStatusInErpThenLms()
        {
            Order(out var usid, out var voucher);
            // The LMS order row is inserted directly, so the update has an LMS row to change after
            // the ERP rows.
            Hosts.Rows("insert into lms.tbl_digital_order (sdid, usid, voucherid, amount) values (@s, @u, @v, 5000)", ("s", usid + "A"), ("u", usid), ("v", voucher));
            string Update(string v) => Call(AD + "UpdateTransStatus", JsonConvert.SerializeObject(new { AccessToken = Token, VoucherId = v, Transaction_Id = "PAY-" + v,
                TransactionStatus = "Success", Payment_Vendor = "paytm", Payment_Url = "https://pay/" + v }));
            // Update runs twice here, once per tuple member; the repeat for the same voucher still
            // answers 200 with the USID.
            Assert.Equal((200, usid), ((int)JObject.Parse(Update(voucher))["ResponseCode"], (string)JObject.Parse(Update(voucher))["ResponseMessage"]));
            // Every ERP row of the voucher, one per product, gets the status and payment id.
            Assert.All(Hosts.Rows("select paymentstatus, paymentid from oracle.ps_aes_online_trans where voucherid = @v", ("v", voucher)), r => Assert.Equal(("Success", "PAY-" + voucher), ((string)r["paymentstatus"], (string)r["paymentid"])));
            Assert.Equal("https://pay/" + voucher, Hosts.Rows("select paymenturl from lms.tbl_digital_order where voucherid = @v", ("v", voucher)).Single()["paymenturl"]);
            Assert.Equal(501, (int)JObject.Parse(Update(Id("V", 12)))["ResponseCode"]);   // no order for the voucher
        }

        [Fact]
        public void D5_GetAdmissionData()
        {
            string s1 = Id("SD", 12), s2 = Id("SD", 12);
            // One won and one open opportunity, each keyed by its SDID.
            Hosts.Rows("insert into ixridor.tbl_sfdc_opportunity_account values (@a, 'P1', '006A', '001A', 'Closed Won'), (@b, 'P2', '006B', '001B', 'Open')", ("a", s1), ("b", s2));
            var a = JArray.Parse((string)JObject.Parse(Call(AD + "GetAdmissionData", "{\"SDID\":\"" + s1 + "\"}"))["ResponseMessage"]);
            Assert.Equal(("006A", "001A"), ((string)a[0]["opportunityid"], (string)a[0]["accountid"]));
            Assert.Equal("Open", (string)JArray.Parse((string)JObject.Parse(Call(AD + "GetAdmissionData", "{\"SDID\":\"" + s2 + "\"}"))["ResponseMessage"])[0]["stagename"]);
            // An unknown SDID answers "No data found" as plain text in ResponseMessage.
            Assert.Equal("No data found", (string)JObject.Parse(Call(AD + "GetAdmissionData", "{\"SDID\":\"" + Id("NO") + "\"}"))["ResponseMessage"]);
        }

        [Fact]
        public void D6_UpdateApplicationNumberBulk()
        {
            string s1 = Id("SD", 12), s2 = Id("SD", 12);
            Hosts.Rows("insert into lms.tbl_digital_order (sdid, usid) values (@a, 'U'), (@b, 'U')", ("a", s1), ("b", s2));
            // The third record has an empty sdid and is not counted, giving 2 of 3.
            var r = JObject.Parse(Call(AD + "UpdateApplicationNumberBulk", "{\"Records\":[{\"sdid\":\"" + s1 + "\",\"ApplicationNumber\":\"APP1\"},{\"sdid\":\"" + s2 + "\",\"ApplicationNumber\":\"APP2\"},{\"sdid\":\"\",\"ApplicationNumber\":\"APP3\"}]}"));
            Assert.Equal("2 of 3 application numbers updated", (string)r["ResponseMessage"]);
            // The same ordering as in C11, putting s1 first.
            var rows = Hosts.Rows("select applicationnumber from lms.tbl_digital_order where sdid in (@a, @b) order by sdid = @a desc", ("a", s1), ("b", s2));
            Assert.Equal(("APP1", "APP2"), ((string)rows[0]["applicationnumber"], (string)rows[1]["applicationnumber"]));
        }

        [Fact]
        public void D7_GetLmsSfdcNidMaster()
        {
            var course = NewCourse("DL01", "MU02");
            // Empty SubscriptionType and Keyword do not filter, so both centres come back.
            var all = JArray.Parse(Call(AD + $"Get_LMSSFDCNIDMASTER?ProductId={course}&SubscriptionType=&Keyword="));
            Assert.Equal(2, all.Count);
            // Term 2526 with Keyword MU02 narrows the result to the one centre.
            var one = JArray.Parse(Call(AD + $"Get_LMSSFDCNIDMASTER?ProductId={course}&SubscriptionType=2526&Keyword=MU02")).Single();
            Assert.Equal("MU02", (string)one["centerid"]);
            // An unknown product gives an empty array rather than an error string.
            Assert.Empty(JArray.Parse(Call(AD + $"Get_LMSSFDCNIDMASTER?ProductId={Id("NO")}&SubscriptionType=&Keyword=")));
        }
    }
}
