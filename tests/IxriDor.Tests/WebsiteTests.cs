/*
 * Integration tests that call the service's SetRest operations over HTTP with the JSON bodies a
 * website would send. Each test then checks three things: the answer, the database rows read
 * through Hosts.Rows, and the calls the partner hosts recorded, read through Hosts.Received. Post
 * and Get wrap every call: they assert HTTP 200 and unwrap the doubly encoded answer through
 * Answer. Received filters one partner's recorded calls by a marker, and Eventually polls for work
 * the service finishes after answering 202. Each test embeds a fresh Id() marker in its codes,
 * e-mails or mobiles so that its rows and calls can be told apart from other tests sharing the
 * same database and hosts.
 */
using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>Iklt (api/SetRest) website, admission and learning-platform jobs, called as the website calls them.</summary>
    public class WebsiteTests
    {
        /// <summary>
        /// Relative path prefix for every SetRest operation; the operation name, and for Get its
        /// query string, is appended directly.
        /// </summary>
        const string Api = "Service1.svc/api/SetRest/";
        /// <summary>
        /// Base URL of the partner hosts, used both to build expected login URLs and for direct
        /// calls in PartnerPost and LearnTronUser.
        /// </summary>
        static string Partners => Hosts.Partners;
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, and only the first 10 are kept, so a
        /// marker looks like "3f9a0c12be". That is short enough to fit in codes and mobiles yet
        /// unlikely to repeat between runs.
        /// </summary>
        static string Id() => Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// The token goes through Hosts.MitevikHeader into a request header, and tests pass "wrong"
        /// to provoke a refusal. HTTP 200 is asserted even then, because a refusal is reported
        /// inside the body as ResponseCode 401, not as the HTTP status.
        /// </summary>
        static JToken Post(string op, string body, string token = null)
        {
            var (status, text) = Hosts.Post(Api + op, body, "application/json", Hosts.MitevikHeader(token));
            Assert.Equal(200, status);
            return Answer(text);
        }

        /// <summary>
        /// Same contract as Post for query-string operations: HTTP status must be 200, and the
        /// answer is unwrapped by Answer.
        /// </summary>
        static JToken Get(string op, string token = null)
        {
            var (status, text) = Hosts.Get(Api + op, Hosts.MitevikHeader(token));
            Assert.Equal(200, status);
            return Answer(text);
        }

        // The operations answer a JSON string; most strings hold JSON again.
        static JToken Answer(string text)
        {
            // The first parse yields a JSON string value whose ToString is the inner text without
            // quotes; if the answer was already an object, ToString gives its JSON text, which
            // parses again just as well.
            var s = JToken.Parse(text).ToString();
            // Plain-text answers such as "Success", "Accepted" or a login URL fail the second
            // parse and come back as a string token, so tests can compare them with ToString().
            try { return JToken.Parse(s); } catch { return s; }
        }

        /// <summary>What the partner stand-in received whose path or body contains the marker.</summary>
        static JObject[] Received(string partner, string marker) =>
            Hosts.Received(partner)
                .Cast<JObject>().Where(e => ((string)e["path"] + e["query"] + e["body"]).Contains(marker)).ToArray();

        /// <summary>
        /// Reads at least once, then sleeps a second between reads until done is true or the
        /// deadline passes. With 60 seconds that is about 61 reads at most. The last value is
        /// returned even when done never became true, so the caller's assertion fails on the last
        /// observed state instead of a timeout exception.
        /// </summary>
        static T Eventually<T>(Func<T> read, Func<T, bool> done, int seconds = 60)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            T value;
            while (!done(value = read()) && DateTime.UtcNow < until) Thread.Sleep(1000);
            return value;
        }

        /// <summary>
        /// Both request shapes, a bare array and a "data"-wrapped object, must be refused with a
        /// 401 in the body when the token is wrong.
        /// </summary>
        [Fact]
        public void AWrongTokenIsRefused()
        {
            // The refusal is checked before any record content matters, so the placeholder code
            // "X" is never saved.
            Assert.Equal(401, (int)Post("ConcessionMaster", "[{\"concession_code\":\"X\"}]", "wrong")["ResponseCode"]);
            Assert.Equal(401, (int)Post("SetCountry", "{\"data\":[{\"CountryCode\":\"IN\"}]}", "wrong")["ResponseCode"]);
        }

        [Fact]
        public void LookupListsAreReceivedAndLogged()
        {
            // The marker goes into the first country's name so that the API log row of this call
            // can be found with a LIKE match on the request.
            var m = Id();
            var r = Post("SetCountry", "{\"data\":[{\"CountryCode\":\"IN\",\"CountryName\":\"" + m + "\"},{\"CountryCode\":\"NP\",\"CountryName\":\"Nepal\"}]}");
            // The message counts the records in "data", here the two countries.
            Assert.Equal("2 records received", (string)r["ResponseMessage"]);
            Assert.Single(Hosts.Rows("select 1 from ixridor.tbl_lorrinexdigital_api_log where apitype = 'Country' and request like @m", ("m", "%" + m + "%")));
            // An empty data array is answered with ResponseCode 405 rather than an empty success.
            Assert.Equal(405, (int)Post("SetState", "{\"data\":[]}")["ResponseCode"]);

            // Seeds one class-code mapping; the "returning" clause lets the insert run through
            // Hosts.Rows, which reads rows back.
            Hosts.Rows("insert into ixridor.tbl_classstudying_mapper (classcode, lmsclass) values (@c, 'XI') returning classcode", ("c", "K" + m));
            // ResponseMessage holds a JSON array as text, so it is parsed once more. It has one
            // entry per requested class code, in request order.
            var classes = JArray.Parse((string)Post("SetClass", "{\"data\":[{\"ClassCode\":\"K" + m + "\"},{\"ClassCode\":\"none\"}]}")["ResponseMessage"]);
            // The seeded code maps to its LMS class "XI", while the unknown code "none" yields a
            // null LMSClass instead of being dropped.
            Assert.Equal(new[] { "XI", null }, classes.Select(c => (string)c["LMSClass"]));
        }

        [Fact]
        public void CoursesAreSavedAndALeadMapsToThem()
        {
            // The same course id under two centres must give two master rows, so courses are kept
            // per centre and not per course id alone.
            var c = "C" + Id();
            var r = Post("SetCourse", "{\"data\":[{\"Term\":\"2401\",\"Centerid\":\"CN1\",\"Courseid\":\"" + c + "\",\"Stream\":\"MED\",\"Class\":\"XI\"}," +
                "{\"Term\":\"2401\",\"Centerid\":\"CN2\",\"Courseid\":\"" + c + "\",\"Stream\":\"MED\",\"Class\":\"XI\"}]}");
            Assert.Equal("2 of 2 courses saved", (string)r["ResponseMessage"]);
            Assert.Equal(2, Hosts.Rows("select 1 from sf.tbl_lms_sfdc_nid_master where courseid = @c", ("c", c)).Count);

            // The SetLead token travels inside the body as AccessToken, not in the header;
            // ProductID and UID both carry the course id saved above, centre CN1.
            string Lead(string token, string mobile) => "{\"AccessToken\":\"" + token + "\",\"FirstName\":\"Asha\",\"Mobile\":\"" + mobile + "\",\"Email\":\"a@x.in\"," +
                "\"CenterId\":\"CN1\",\"ProductID\":\"" + c + "\",\"Term\":\"2401\",\"CourseClass\":\"XI\",\"UID\":\"" + c + "\"}";
            // Hosts.SeedToken supplies a token the service accepts for body-borne tokens.
            var token = Hosts.SeedToken();
            var lead = Post("SetLead", Lead(token, "9876543210"));
            Assert.Equal("1", (string)lead["StatusCode"]);
            // On success, Message is JSON text listing the matched course rows, and the first one
            // is the course saved above.
            Assert.Equal(c, (string)JArray.Parse((string)lead["Message"])[0]["courseid"]);
            // A five-digit mobile is answered with StatusCode "4", and a body token that is wrong
            // gives ResponseCode 401.
            Assert.Equal("4", (string)Post("SetLead", Lead(token, "98765"))["StatusCode"]);
            Assert.Equal(401, (int)Post("SetLead", Lead("wrong", "9876543210"))["ResponseCode"]);
        }

        [Fact]
        public void ProductsAreCreatedAndUpdatedAtTheWebsite()
        {
            var sku = "SKU" + Id();
            // The website's answer, embedded as JSON text in ResponseMessage, carries
            // product_id[0].value and variations[0].target_id.
            var created = Post("ProductCreation", "{\"erp_sku\":{\"value\":\"" + sku + "\"},\"display_title\":{\"value\":\"Course A\"}}");
            Assert.Equal(200, (int)created["ResponseCode"]);
            var product = JObject.Parse((string)created["ResponseMessage"]);
            var pid = (int)product["product_id"][0]["value"];
            // The saved request row links the ERP SKU to the website's variation id (websku) and
            // product id (parentid).
            var kept = Hosts.Rows("select websku, parentid from ixridor.tbl_savejsonrequest where erpsku = @s", ("s", sku)).Single();
            Assert.Equal(((string)product["variations"][0]["target_id"], pid.ToString()), ((string)kept["websku"], (string)kept["parentid"]));

            // Updating by product id returns the website's new title, showing the update call
            // reached the website with the new display_title.
            var updated = Post("ProductUpdation", "{\"product_id\":{\"value\":" + pid + "},\"erp_sku\":{\"value\":\"" + sku + "\"},\"display_title\":{\"value\":\"Course B\"}}");
            Assert.Equal("Course B", (string)JObject.Parse((string)updated["ResponseMessage"])["title"][0]["value"]);
            // The SKU marker matches exactly the create call and the update call at the website.
            Assert.Equal(2, Received("website", sku).Length);
            // A product body without erp_sku is answered with 501.
            Assert.Equal(501, (int)Post("ProductCreation", "{\"display_title\":{\"value\":\"no sku\"}}")["ResponseCode"]);
        }

        [Fact]
        public void ConcessionsArePushedWithTheirCredentials()
        {
            var m = Id();
            // Two concession codes marked with A and B prefixes; the "saved" list in the answer
            // echoes them in request order.
            var r = Post("ConcessionMaster", "[{\"concession_code\":\"A" + m + "\",\"percent\":10},{\"concession_code\":\"B" + m + "\",\"percent\":20}]");
            Assert.Equal(new[] { "A" + m, "B" + m }, JObject.Parse((string)r["ResponseMessage"])["saved"].Select(x => (string)x));
            // The TESTA variant pushes to the website as well, with a different Authorization
            // header from the main operation.
            Post("ConcessionMasterTESTA", "[{\"concession_code\":\"T" + m + "\"}]");
            var auth = Received("website", m).Select(e => (string)e["headers"]["Authorization"]).ToArray();
            // Exactly one website call per operation matches the marker, and their credentials
            // differ.
            Assert.Equal(2, auth.Length);
            Assert.NotEqual(auth[0], auth[1]);
            // A concession with no concession_code is answered with 501.
            Assert.Equal(501, (int)Post("ConcessionMaster", "[{\"percent\":10}]")["ResponseCode"]);
        }

        [Fact]
        public void SsoFlagAndSkuMapGoToTheErp()
        {
            var m = Id();
            // Query parameters are forwarded to the soais partner as path segments in the order
            // Psid, CourseId, SsoVerify, Mobile, Email, as checked below.
            Assert.Equal("S", (string)Get("WebSsoSyncErp?Psid=P" + m + "&CourseId=CRS1&SsoVerify=Y&Mobile=9876543210&Email=a@b.in")["status"]);
            // The first call for a new MitevikSku inserts the mapping, and a second call for the
            // same SKU with another TbSku updates it.
            Assert.Equal("inserted SKU_MAP", (string)Get("InsertUpdateSkuErp?ParentId=101&MitevikSku=W" + m + "&TbSku=T1&CalrinixLiveId=L1")["message"]);
            Assert.Equal("updated SKU_MAP", (string)Get("InsertUpdateSkuErp?ParentId=101&MitevikSku=W" + m + "&TbSku=T2&CalrinixLiveId=L1")["message"]);
            Assert.Single(Received("soais", "UpdateSsoFlag/P" + m + "/CRS1/Y/9876543210/a@b.in"));
            // An SsoVerify value other than the accepted flag is answered with a text containing
            // "Failed" and no ERP call is expected for it.
            Assert.Contains("Failed", Get("WebSsoSyncErp?Psid=P" + m + "&CourseId=CRS1&SsoVerify=maybe&Mobile=1&Email=e").ToString());
        }

        [Fact]
        public void UsersAndCourseMappingsGoToTheWebsite()
        {
            var m = Id();
            // Each operation answers with the kind of website call it made; the marker is in the
            // e-mail for the user and in both PSIDs of the mapping.
            Assert.Equal("cmsregister", (string)Post("CognitoUserMigration", "{\"email\":\"" + m + "@b.in\",\"psid\":\"1\"}")["kind"]);
            Assert.Equal("coursemapping", (string)Post("OfflineCourseMapping", "[{\"psid\":\"P" + m + "\",\"course\":\"C1\"},{\"psid\":\"Q" + m + "\",\"course\":\"C2\"}]")["kind"]);
            // Two website calls between the two operations contain the marker.
            Assert.Equal(2, Received("website", m).Length);
            // A mapping sent as an object without psid, instead of an array, fails.
            Assert.Contains("Failed", Post("OfflineCourseMapping", "{\"course\":\"C1\"}").ToString());
        }

        [Fact]
        public void NotificationsAreRelayedToEpmr()
        {
            var m = Id();
            // The marker travels as UserId, and the epmr partner must receive it as plain text
            // rather than JSON.
            Assert.Equal("success", (string)Post("SendNotyToMobUserDevice", "{\"UserId\":\"" + m + "\",\"Message\":\"hi\"}")["status"]);
            var got = Received("epmr", m).Single();
            Assert.Equal("text/plain", (string)got["headers"]["Content-Type"]);
        }
        /// <summary>
        /// Talks to the partner hosts directly, bypassing the service, to seed data the service
        /// will later read. The bearer token is only set when one is given.
        /// </summary>
        static string PartnerPost(string path, string body, string contentType, string bearer = null)
        {
            using (var c = new System.Net.WebClient())
            {
                c.Headers["Content-Type"] = contentType;
                if (bearer != null) c.Headers["Authorization"] = "Bearer " + bearer;
                return c.UploadString(Partners + path, body);
            }
        }

        [Fact]
        public void AnOfflineUserIsCreatedAndSubscribedAtMnAndReportedToTheWebsite()
        {
            var m = Id();
            // Gender arrives as "Female", and the DOB and batch date in ISO form; the WebUid
            // marker is how the later website callback is recognised.
            var r = Post("OfflineJourneyPririro", "{\"UserName\":\"u" + m + "\",\"PSID\":\"P" + m + "\",\"FirstName\":\"Asha\",\"Email\":\"" + m + "@x.in\"," +
                "\"Gender\":\"Female\",\"DOB\":\"2008-04-12T00:00:00\",\"BranchCode\":\"B1\",\"ProductBatchDate\":\"2026-12-20T00:00:00\",\"ProductBatchTime\":\"10:00\",\"mnSku\":\"MNSKU1\",\"WebUid\":\"W" + m + "\"}");
            // 202 means the journey is accepted and runs after the answer, so its results are
            // polled for below.
            Assert.Equal(202, (int)r["ResponseCode"]);
            var callback = Eventually(() => Received("website", "W" + m), a => a.Length > 0);
            // The callback body is a JSON array; its first entry carries the user id and
            // subscription id that the mn partner issued.
            var sent = JArray.Parse((string)callback.Single()["body"])[0];
            Assert.StartsWith("MN", (string)sent["mnUid"]);
            Assert.StartsWith("SUB", (string)sent["subscriptionId"]);
            // The mn partner receives gender shortened from "Female" to "F".
            Assert.Equal("F", (string)JObject.Parse((string)Received("mn", "u" + m).Single()["body"])["gender"]);
            // A body that is not JSON is answered synchronously with StatusCode "405" as a string.
            Assert.Equal("405", (string)Post("OfflineJourneyPririro", "{not json")["StatusCode"]);
        }

        [Fact]
        public void AdmissionDataComesFromTheCrmFormOfThePaymentLink()
        {
            var link = "PL" + Id();
            // A password-grant form post to the CRM partner yields an access token for the record
            // creation below.
            var token = (string)JObject.Parse(PartnerPost("crm/services/oauth2/token", "grant_type=password&client_id=t&username=tests&password=p", "application/x-www-form-urlencoded"))["access_token"];
            // The C# escaping puts \" into the JSON, so LastName is Rao "Ji". This checks that
            // quotes survive the service's round trip through the CRM form.
            PartnerPost("crm/services/data/v50.0/sobjects/AdmissionForm__c", "{\"PaymentLinkId\":\"" + link + "\",\"USID\":\"U1\",\"FirstName\":\"Asha\",\"LastName\":\"Rao \\\"Ji\\\"\"," +
                "\"ProductDetails\":[{\"SDID\":\"S1\",\"ProductId\":\"P1\"},{\"SDID\":\"S2\",\"ProductId\":\"P2\"}],\"Address\":[{\"City\":\"Delhi\"}]}", "application/json", token);
            var form = Post("GetAdmissionDataPririro", "{\"PaymentLinkId\":\"" + link + "\"}");
            Assert.Equal(("U1", "Asha", "Rao \"Ji\""), ((string)form["USID"], (string)form["FirstName"], (string)form["LastName"]));
            // Both products of the form come back in order, read by payment link id.
            Assert.Equal(new[] { "P1", "P2" }, form["ProductDetails"].Select(p => (string)p["ProductId"]));
            // An unknown payment link id gives an empty answer instead of an error code.
            Assert.Equal("", Post("GetAdmissionDataPririro", "{\"PaymentLinkId\":\"none" + link + "\"}").ToString());
        }
        [Fact]
        public void AProfileIsSavedInTheLmsAndSentToTheStudentsCrmAccount()
        {
            var m = Id();
            var token = (string)JObject.Parse(PartnerPost("crm/services/oauth2/token", "grant_type=password&client_id=t&username=tests&password=p", "application/x-www-form-urlencoded"))["access_token"];
            // A CRM account is created first so that its id can be linked to the student below.
            var account = (string)JObject.Parse(PartnerPost("crm/services/data/v50.0/sobjects/Account", "{\"Name\":\"Asha\"}", "application/json", token))["id"];
            // The mapping row ties USID "U"+m and SDID S1 to the CRM account; the service looks
            // the account up from the contact's USID and SDID.
            Hosts.Rows("insert into sf.tbl_student_id_mapping_master (usid, sdid, sfaccountid, sfopportunityid) values (@u, 'S1', @a, '006X') returning id", ("u", "U" + m), ("a", account));
            var r = Post("ProfileUpdation", "{\"Profile\":[{\"FirstName\":\"Asha\",\"LastName\":\"K\",\"Dob\":\"2008-04-12\",\"Gender\":\"F\",\"City\":\"Delhi\"}]," +
                "\"Education\":[{\"SchoolCollegeNameAddress\":\"DPS\",\"MarksGradeObtained\":[{\"Class\":\"X\",\"GradePercentage\":\"91\"},{\"Class\":\"IX\",\"GradePercentage\":\"88\"}],\"MockTest\":[{\"MockType\":\"M1\",\"RollNo\":\"R" + m + "\"}]}]," +
                "\"Contacts\":[{\"USID\":\"U" + m + "\",\"SDID\":\"S1\",\"Email\":\"a@x.in\",\"Mobile\":\"9876543210\",\"CountryCode\":\"IND\"}]}");
            // ProfileUpdation only accepts the data, and the LMS save and the CRM push happen
            // afterwards.
            Assert.Equal(202, (int)r["ResponseCode"]);
            var saved = Eventually(() => Hosts.Rows("select firstname, rollno, schoolname from ixridor.tbl_student_profile where usid = @u", ("u", "U" + m)), x => x.Count > 0).Single();
            Assert.Equal(("Asha", "R" + m, "DPS"), ((string)saved["firstname"], (string)saved["rollno"], (string)saved["schoolname"]));
            // The roll number marker identifies the CRM call made for this profile.
            var sent = Eventually(() => Received("crm", "R" + m), a => a.Length > 0).First();
            var profile = JObject.Parse((string)sent["body"])["Profile"].Single();
            // The account id comes from the mapping row, and GradePercentage is the first grade
            // entry (class X, 91), not class IX's 88.
            Assert.Equal((account, "91"), ((string)profile["AccountId"], (string)profile["GradePercentage"]));
            // An empty Profile array fails validation with a message, not a response code.
            Assert.Equal("Invalid data or datatype in JSON", (string)Post("ProfileUpdation", "{\"Profile\":[]}")["Message"]);
        }
        [Fact]
        public void ABatchUpdateDescribesTheCourseInTheErpAndCreatesTheMnProduct()
        {
            var sku = "SKU" + Id();
            // A fresh product gives the product id and variation id that the batch update must
            // refer to.
            var created = JObject.Parse((string)Post("ProductCreation", "{\"erp_sku\":{\"value\":\"" + sku + "\"},\"erp_title\":{\"value\":\"T " + sku + "\"}}")["ResponseMessage"]);
            var pid = (string)created["product_id"][0]["value"];
            var vid = (string)created["variations"][0]["target_id"];
            // A batch made through the LtRest operation already has an id, so the update's
            // "Morning" batch reuses it instead of creating one.
            var known = (string)JObject.Parse((string)Answer(Hosts.Post("Service1.svc/api/LtRest/BatchCreation", "{\"BatchCode\":\"" + sku + "\"}", "application/json", Hosts.MitevikHeader()).Body)["ResponseMessage"])["record"]["id"];
            // Builds one batch entry; an empty batch_id means the batch does not exist yet and
            // must be created at learntron.
            string Batch(string name, string id) => "{\"galbelix_batch_id\":{\"value\":\"G" + name + "\"},\"batch_name\":{\"value\":\"" + name + "\"},\"batch_id\":{\"value\":\"" + id + "\"}}";
            // Builds the update for a delivery platform list and ERP id. It has two subjects with
            // ids 11 and 12, one variation, and a batch group holding the known and a new batch.
            string Update(string platform, string erpId) => "{\"product_id\":{\"value\":\"" + pid + "\"},\"display_name\":{\"value\":\"Course " + sku + "\"},\"description\":{\"value\":\"d\"}," +
                "\"delivery_platform\":{\"value\":\"" + platform + "\"},\"mnSku\":{\"value\":\"MN" + sku + "\"},\"class\":{\"value\":\"XI\"},\"stream\":{\"value\":\"MED\"},\"status\":{\"value\":\"1\"}," +
                "\"course_validity\":{\"start_date\":\"2026-12-01T00:00:00\",\"end_date\":\"2027-06-01T00:00:00\"},\"subjects_list\":{\"id\":[{\"id\":\"11\",\"target_id\":\"Physics\"},{\"id\":\"12\",\"target_id\":\"Botany\"}]}," +
                "\"variations\":[{\"variation_id\":{\"value\":\"" + vid + "\"},\"erp_id\":{\"value\":\"" + erpId + "\"},\"business_unit\":{\"value\":\"006\"},\"dorvefen_id\":{\"value\":\"TB1\"}}]," +
                "\"live_course_details\":[{\"same_batch_id\":\"S" + sku + "\",\"batch_details\":[" + Batch("Morning", known) + "," + Batch("Evening " + sku, "") + "]}]}";
            // Platforms "LT,MN" ask for both the learntron batches and the mn product; the answer
            // has one entry per variation.
            var r = (JArray)Post("UpdateBatchMitevik", Update("LT,MN", "100234"));
            Assert.Equal(("MN" + sku, vid), ((string)r[0]["mnSku"], (string)r[0]["WebSKU"]));
            // Only the new "Evening" batch is created at learntron, with the subject names in
            // request order.
            var made = JObject.Parse((string)Received("learntron", "Evening " + sku).Single()["body"]);
            Assert.Equal(new[] { "Physics", "Botany" }, made["subjects"].Select(x => (string)x["subjectName"]));
            var ids = r[0]["BatchIds"].Select(b => (string)b["LearntronBatchId"]).ToArray();
            // The known batch keeps its id, and Response stays null for the LT,MN update.
            Assert.Equal((known, null), (ids[0], (string)r[0]["Response"]));
            // The new batch's id field is a comma-separated list of two distinct ids.
            Assert.Equal(2, ids[1].Split(',').Distinct().Count());
            // With platform "LT" only, the same product answers "WizIQ Success".
            Assert.Equal("WizIQ Success", (string)Post("UpdateBatchMitevik", Update("LT", "100901"))[0]["Response"]);
            // The second update finds the Evening batch already created and does not send it to
            // learntron again.
            Assert.Single(Received("learntron", "Evening " + sku));
            // The ERP course description call carries the ERP id and display name as path
            // segments, here for the first update's erp id 100234.
            Assert.Single(Received("soais", "UpdateCourseDescSOAIS/100234/Course " + sku));
            var mn = JObject.Parse((string)Received("mn", "MN" + sku).Single()["body"]);
            // The mn product links back to the website SKU and product id, with the subject ids
            // joined as "11,12".
            Assert.Equal((sku, pid, "11,12"), ((string)mn["webSku"], (string)mn["websiteProductId"], (string)mn["subjectIds"]));
            // An empty body with a wrong token is refused before being read.
            Assert.Equal(401, (int)Post("UpdateBatchMitevik", "{}", "wrong")["ResponseCode"]);
        }
        /// <summary>
        /// A website transaction body for one voucher and USID, with utm source "google" so saved
        /// rows can be found by it.
        /// </summary>
        static string Transaction(string voucher, string usid) => "{\"FirstName\":\"Asha\",\"LastName\":\"K\",\"Mobile\":\"9876543210\",\"Email\":\"a@x.in\",\"VoucherID\":\"" + voucher +
            "\",\"TransactionAmount\":\"1500\",\"USId\":\"" + usid + "\",\"SDId\":\"S1\",\"UtmSource\":\"google\",\"CourseId\":\"C1\",\"ItemType\":\"TUITION-1500\"}";

        [Fact]
        public void AWebsiteTransactionIsSavedAndItsPaymentStatusReachesErpAndLms()
        {
            var m = Id();
            // Success is reported as text starting "Saved@".
            var saved = Post("SaveStudentTransactionWebsiteUTM", Transaction("V" + m, "U" + m));
            Assert.StartsWith("Saved@", (string)saved["ResponseMessage"]);
            // The scheduler variant takes the token and the whole transaction, URL-escaped, in the
            // query string with an empty body and no token header.
            var (status, text) = Hosts.Post(Api + "SaveStudentTransactionWebsiteUTM_Scheduler?AccessToken=" + System.Configuration.ConfigurationManager.AppSettings["AccessToken_Mitevik"] +
                "&Data=" + Uri.EscapeDataString(Transaction("W" + m, "U" + m)), "", "application/json");
            Assert.StartsWith("Saved@", (string)Answer(text)["ResponseMessage"]);
            // An empty VoucherID is answered with 500 and saves nothing, so only the V and W
            // transactions are counted next.
            Assert.Equal(500, (int)Post("SaveStudentTransactionWebsiteUTM", Transaction("", "U" + m))["ResponseCode"]);
            Assert.Equal(2, Hosts.Rows("select 1 from dbo.tbl_onlinetransaction where usid = @u and enquiry->>'utmsource' = 'google'", ("u", "U" + m)).Count);

            // A payment status body for one voucher of this USID; the payment id carries the
            // marker.
            string Status(string voucher) => "{\"USID\":\"U" + m + "\",\"SDID\":\"S1\",\"VoucherID\":\"" + voucher + "\",\"PaymentID\":\"pay_" + m + "\",\"PaymentStatus\":\"success\",\"PaymentSource\":\"PayTM\"}";
            // Success is answered as the plain text "Success".
            Assert.Equal("Success", Post("UpdateTransStatus", Status("V" + m)).ToString());
            Assert.Equal("success", (string)Hosts.Rows("select transstatus from dbo.tbl_onlinetransaction where voucherid = @v", ("v", "V" + m)).Single()["transstatus"]);
            // The status is written both to the transaction row and to the ERP status table with
            // the payment id.
            Assert.Equal("pay_" + m, (string)Hosts.Rows("select paymentid from public.ps_aks_trans_status where voucherid = @v", ("v", "V" + m)).Single()["paymentid"]);
            // An unknown voucher gives a text starting "failed", and no ERP status row is written
            // for it.
            Assert.StartsWith("failed", Post("UpdateTransStatus", Status("X" + m)).ToString());
            Assert.Empty(Hosts.Rows("select 1 from public.ps_aks_trans_status where voucherid = @v", ("v", "X" + m)));
        }

        [Fact]
        public void APaymentStatusUpdatesTheDigitalOrderInErpAndLms()
        {
            var m = Id();
            // The ERP transaction and the digital order are seeded with the same voucher and USID
            // so UpdatePaymentStatus can find both.
            Hosts.Rows("insert into oracle.ps_aes_online_trans (voucherid, usid) values (@v, @u) returning id", ("v", "V" + m), ("u", "U" + m));
            Hosts.Rows("insert into lms.tbl_digital_order (sdid, usid, voucherid) values (@s, @u, @v) returning sdid", ("s", "S" + m), ("u", "U" + m), ("v", "V" + m));
            var r = Post("UpdatePaymentStatus", "{\"USID\":\"U" + m + "\",\"VoucherId\":\"V" + m + "\",\"TransactionId\":\"pay_" + m + "\",\"TransStatus\":\"success\",\"TransactionSource\":\"PayTM\"}");
            // ResponseMessage echoes the USID on success.
            Assert.Equal((200, "U" + m), ((int)r["ResponseCode"], (string)r["ResponseMessage"]));
            Assert.Equal("success", (string)Hosts.Rows("select paymentstatus from lms.tbl_digital_order where voucherid = @v", ("v", "V" + m)).Single()["paymentstatus"]);
            // A body with only USID is rejected with 405.
            Assert.Equal(405, (int)Post("UpdatePaymentStatus", "{\"USID\":\"U" + m + "\"}")["ResponseCode"]);
        }
        [Fact]
        public void AWebsiteEnquiryBecomesAnLmsStudentWithItsUtmAndCallsBack()
        {
            var m = Id();
            // Builds a ten-digit mobile from the marker's hash. For a hash remainder of -1234567,
            // Abs and "D8" give "01234567", so the mobile is "9801234567".
            var mobile = "98" + Math.Abs(m.GetHashCode() % 100000000).ToString("D8");
            // The term comes from the test configuration so that the seeded course row matches the
            // term the service uses.
            var term = System.Configuration.ConfigurationManager.AppSettings["TermId"];
            // Seeds the ERP course view with course "C"+m at centre DEL01 for stream MED and class
            // XI-MED.
            Hosts.Rows("insert into sysadm.ps_aes_sfdc_crse_v values (@t, 'DEL01', @c, 'MED', 'XI-MED', 'SOM') returning crse_id", ("t", term), ("c", "C" + m));
            // Course type 77 for stream MED; "on conflict do nothing" lets every run insert it,
            // and then no row is returned.
            Hosts.Rows("insert into dbo.tbl_streamcrsmasterid values (77, 'MED', @t, 'Medical', 'XI-MED') on conflict do nothing returning 1", ("t", term));
            // callback sets ResponseInCallBackURL, and the campaign marker lets the UTM rows and
            // CRM leads be found.
            string Lead(string first, string mob, bool callback) => "{\"FirstName\":\"" + first + "\",\"LastName\":\"R\",\"Mobile\":\"" + mob + "\",\"Email\":\"m@x.in\",\"City\":\"Delhi\"," +
                "\"State\":\"DL\",\"Source\":\"1\",\"InquiryStatus\":\"Open\",\"WebMessage\":\"call " + first + "\",\"CourseId\":\"C" + m + "\",\"CenterCode\":\"DEL\",\"strClass\":\"XI\",\"UtmSource\":\"google\",\"UtmCampaign\":\"" + m + "\"," +
                "\"ResponseInCallBackURL\":" + (callback ? "true" : "false") + ",\"Voucherid\":\"VL" + m + "\"}";
            // Only the first lead asks for a callback; the second uses the same eight digits
            // behind "97", so it is a different mobile.
            Assert.Equal(202, (int)Post("SaveStudentWebsiteUTM", Lead("Meena", mobile, true))["ResponseCode"]);
            Assert.Equal(202, (int)Post("SaveStudentWebsiteUTM", Lead("Ravi", "97" + mobile.Substring(2), false))["ResponseCode"]);
            // Ordered by first name, Meena comes before Ravi, so students[0] is the lead that
            // asked for the callback.
            var students = Eventually(() => Hosts.Rows("select usid, sdid, coursetypeid from lms.tbl_student where courseid = @c order by firstname", ("c", "C" + m)), x => x.Count == 2);
            // Both students get course type 77 from the stream table seeded above.
            Assert.Equal(new[] { "77", "77" }, students.Select(x => (string)x["coursetypeid"]));
            Assert.Equal(2, Eventually(() => Hosts.Rows("select 1 from lms.tbl_utms where utmcampaign = @m", ("m", m)), x => x.Count == 2).Count);
            // Only one callback arrives, carrying that student's USID and SDID as luid and suid.
            var callback = Eventually(() => Received("leadcallback", "VL" + m), a => a.Length > 0).Single();
            Assert.Contains("luid=" + students[0]["usid"] + "&suid=" + students[0]["sdid"], (string)callback["query"]);
            // The CRM step: each lead reaches the CRM; a student the CRM already has (an account with USID, SDID, mobile) gets the
            // enquiry's opportunity under that account; the website message goes to api/SF as the lead's remark.
            string known = "91" + mobile.Substring(2), sdid = (600000000 + Math.Abs(m.GetHashCode() % 100000000)).ToString();
            // The CRM account is created through the service's api/SF with this USID, SDID and
            // mobile, so the third lead matches a known student.
            var account = (string)JObject.Parse(JToken.Parse(Hosts.Post("Service1.svc/api/SF/InsertAccount", "{\"USID\":\"U" + m + "\",\"SDID\":\"" + sdid +
                "\",\"Mobile\":\"" + known + "\"}", "application/json").Body).ToString())["id"];
            Assert.Equal(202, (int)Post("SaveStudentWebsiteUTM", Lead("Asha", known, false))["ResponseCode"]);
            // The remark log is keyed by the known SDID, and its request carries the WebMessage
            // "call Asha" as Remark.
            var remark = Eventually(() => Hosts.Rows("select requeststring from sf.tbl_saleforce_remarks_log where sdid = @s", ("s", sdid)), x => x.Count > 0).Single();
            Assert.Contains("\"Remark\":\"call Asha\"", (string)remark["requeststring"]);
            // Waits until all three leads of this campaign have reached the CRM.
            var leads = Eventually(() => Received("crm", "\"AESL_UTM_Campaign__c\":\"" + m + "\""), a => a.Length == 3);
            // The CRM leads' SDIDs are the two new students' plus the known one, compared in
            // sorted order.
            Assert.Equal(students.Select(x => (string)x["sdid"]).Concat(new[] { sdid }).OrderBy(x => x),
                leads.Select(e => (string)JObject.Parse((string)e["body"])["records"][0]["AESL_SDID__c"]).OrderBy(x => x));
            // Exactly one Opportunity tree call mentions the existing account id.
            Assert.Single(Received("crm", account), e => (string)e["path"] == "/crm/services/data/v39.0/composite/tree/Opportunity/");
            Assert.StartsWith("006", (string)Hosts.Rows("select sfopportunityid from sf.tbl_student_id_mapping_master where sdid = @s and sfaccountid = @a",
                ("s", sdid), ("a", account)).Single()["sfopportunityid"]);
            // The ERP mapping of the first student uses the configured course; its SDID is parsed
            // to a long for the query parameter.
            Assert.Equal(System.Configuration.ConfigurationManager.AppSettings["ErpCourse"],
                Hosts.Rows("select courseid from sf.tbl_student_erp_mapping where sdid = @s", ("s", long.Parse((string)students[0]["sdid"]))).Single()["courseid"]);
            Assert.Equal(401, (int)Post("SaveStudentWebsiteUTM", Lead("X", mobile, false), "wrong")["ResponseCode"]);
        }
        /// <summary>
        /// Builds a Pre or Post order: "Pre" sends a pending status, anything else success. Its two
        /// products, at centres DEL01 and 007, have vouchers V{m}-1 and V{m}-2, and only the second
        /// has a TBSKU.
        /// </summary>
        static string Order(string m, string type, string mobile, string psid = "") => "{\"USID\":\"\",\"PSID\":\"" + psid + "\",\"FirstName\":\"Kavya\",\"LastName\":\"S\",\"Mobile\":\"" + mobile + "\",\"Email\":\"k" + m + "@x.in\"," +
            "\"DOB\":\"2008-05-01\",\"Gender\":\"F\",\"FatherName\":\"Raj\",\"Payment_Mode\":\"online\",\"Transaction_Id\":\"T" + m + "\",\"Payment_Date\":\"2026-12-13 10:00:00\"," +
            "\"Transaction_Amount\":\"3000\",\"Payment_Vendor\":\"PayTM\",\"VoucherId\":\"V" + m + "\",\"Paymnent_Link_Id\":\"PL" + m + "\",\"RequestType\":\"" + type + "\"," +
            "\"TransactionStatus\":\"" + (type == "Pre" ? "pending" : "success") + "\",\"Address\":[{\"Address1\":\"A1\",\"City\":\"Delhi\",\"State\":\"DL\",\"Pincode\":\"110001\"}],\"ProductDetails\":[" +
            "{\"Stream\":\"Medical\",\"CenterId\":\"DEL01\",\"ProductId\":\"CRS1\",\"Term\":\"10\",\"ClassCourse\":\"XIth\",\"ProductVoucherId\":\"V" + m + "-1\",\"AfterDiscountPrice\":\"1500\"}," +
            "{\"Stream\":\"Medical\",\"CenterId\":\"007\",\"ProductId\":\"CRS2\",\"Term\":\"10\",\"ClassCourse\":\"XIth\",\"ProductVoucherId\":\"V" + m + "-2\",\"AfterDiscountPrice\":\"1500\",\"TBSKU\":\"TB-55\"}]}";

        [Fact]
        public void APreOrderAdmitsEachProductInLmsAndCrmAndKeepsItsTransactions()
        {
            var m = Id();
            // Same hash scheme as the enquiry test but with prefix "96", so the mobiles of the two
            // tests differ.
            var mobile = "96" + Math.Abs(m.GetHashCode() % 100000000).ToString("D8");
            // The order is accepted with 202 and admitted in the background.
            Assert.Equal(202, (int)Post("PreOrder", Order(m, "Pre", mobile))["ResponseCode"]);
            // Joins the ID mapping to the admissions by mobile and waits for one row per product.
            var ids = Eventually(() => Hosts.Rows("select m.usid, m.sdid, m.sfaccountid from sf.tbl_student_id_mapping_master m join ixridor.tbl_admission a on a.sdid = m.sdid where a.mobile = @p", ("p", mobile)), x => x.Count == 2);
            // Both products share one CRM account, while each gets its own SDID.
            Assert.Single(ids.Select(x => (string)x["sfaccountid"]).Distinct());
            var sdids = ids.Select(x => (string)x["sdid"]).OrderBy(x => x).ToArray();
            var tx = Hosts.Rows("select sdid, transstatus from dbo.tbl_onlinetransaction where voucherid like @v order by voucherid", ("v", "V" + m + "-%"));
            // Each product voucher has its own transaction row, tied to that product's SDID.
            Assert.Equal(sdids, tx.Select(x => (string)x["sdid"]).OrderBy(x => x));
            // Transaction rows of a pre-order are saved with status "Pending".
            Assert.All(tx, x => Assert.Equal("Pending", x["transstatus"]));
            // The admission data by payment link now lists the same SDIDs that were just assigned.
            Assert.Equal(sdids, Post("GetAdmissionDataPririro", "{\"PaymentLinkId\":\"PL" + m + "\"}")["ProductDetails"].Select(p => (string)p["SDID"]).OrderBy(x => x));
            // The LMS source of each product: the iTutor website's for centre 007, the live classes' for the other.
            Assert.Equal(new[] { "LMS_Source_ItutWeb", "LMS_Source_LorrinexLive" }.Select(k => System.Configuration.ConfigurationManager.AppSettings[k]),
                Hosts.Rows("select source from ixridor.tbl_admission where mobile = @p order by center", ("p", mobile)).Select(x => x["source"].ToString()));
            // Malformed JSON is answered at once with StatusCode "405", and a wrong header token
            // with 401.
            Assert.Equal("405", (string)Post("PreOrder", "{not json")["StatusCode"]);
            Assert.Equal(401, (int)Post("PreOrder", Order(m, "Pre", mobile), "wrong")["ResponseCode"]);
        }
        [Fact]
        public void APostOrderAfterPaymentUpdatesTheAdmissionsAndAsksTheErpForTheFeeReceipt()
        {
            var m = Id();
            // Prefix "95" keeps this test's mobile apart from the pre-order test's.
            var mobile = "95" + Math.Abs(m.GetHashCode() % 100000000).ToString("D8");
            Post("PreOrder", Order(m, "Pre", mobile));
            // Payment status can only be updated after both product transactions of the pre-order
            // exist.
            Eventually(() => Hosts.Rows("select 1 from dbo.tbl_onlinetransaction where voucherid like @v", ("v", "V" + m + "-%")), x => x.Count == 2);
            foreach (var v in new[] { "-1", "-2" })
                Assert.Equal("Success", Post("UpdateTransStatus", "{\"VoucherID\":\"V" + m + v + "\",\"PaymentID\":\"p" + m + "\",\"PaymentStatus\":\"success\",\"PaymentSource\":\"PayTM\"}").ToString());
            // An eleven-digit PSID: "9" then ten digits of the marker's hash, zero-padded.
            var psid = "9" + Math.Abs(m.GetHashCode() % 1000000000).ToString("D10");
            // Seeds the business unit of centre 007, which the DorveFen user creation uses as its
            // campus.
            Hosts.Rows("insert into public.ps_aes_sfdc_bu_vw values ('007', '007DL', @b) returning campus", ("b", "bu" + m));
            Assert.Equal(202, (int)Post("PostOrder", Order(m, "Post", mobile, psid))["ResponseCode"]);
            // Both admissions are updated to the Post request type and carry the PSID sent with
            // the order.
            var admitted = Eventually(() => Hosts.Rows("select requesttype, psid from ixridor.tbl_admission where mobile = @p and requesttype = 'Post'", ("p", mobile)), x => x.Count == 2);
            Assert.All(admitted, x => Assert.Equal(psid, x["psid"]));
            // After the fee receipt: PSID callback, DorveFen user (centre 007's campus), CMS register, login mail, ERP opportunity per product.
            var sent = Eventually(() => Received(null, psid), a => a.Count(e => ((string)e["path"]).EndsWith("CI_AES_SFDC_EMPLID_CI")) == 2);
            // The ATM integration call is made once for the order, not per product.
            Assert.Single(sent, e => ((string)e["path"]).Contains("CI_AES_ATM_INTG_COM_CI"));
            // Among the non-ERP calls, the order is PSID update, DorveFen user, CMS register, then
            // mail.
            Assert.Equal(new[] { "/website/psidupdate", "/DOMAIN/api/createuser", "/website/cmsregister", "/smtp" },
                sent.Select(e => (string)e["path"]).Where(p => p.StartsWith("/website") || p.EndsWith("createuser") || p == "/smtp"));
            // The login mail's password is the first two letters of the first name plus "@" and
            // the DOB as day, month, year: Kavya, 2008-05-01 gives Ka@01052008.
            Assert.Contains("student id " + psid + ", password Ka@01052008", (string)sent.Single(e => (string)e["partner"] == "smtp")["body"]);
        }
            [Fact]
        public void ALearnerIsEnrolledAtWizIqAndGetsTheCoursesLoginUrl()
        {
            var m = Id();
            var token = Hosts.SeedToken();
            // Builds a login body for one vendor and batch; the e-mail marker identifies the calls
            // made at the wiziq partner.
            string Login(string vendor, string batch) => "{\"Email\":\"" + m + "@x.in\",\"Vendor\":\"" + vendor + "\",\"FirstName\":\"Asha\",\"LastName\":\"K\",\"WiziqBatchId\":\"" + batch + "\"}";
            Assert.StartsWith(Partners + "wiziq/course/B" + m + "/?", Post("LoginToLearingPortal", Login("WizIQ", "B" + m), token).ToString());
            // The vendor name is matched regardless of case: "WizIQ" and "wiziq" both give a
            // course URL for their batch.
            Assert.StartsWith(Partners + "wiziq/course/C" + m + "/?", Post("LoginToLearingPortal", Login("wiziq", "C" + m), token).ToString());
            Assert.Equal(2, Received("wiziq", m).Length);
            // An unsupported vendor gives "Failed: <vendor> Not Found", and a wrong token gives
            // 401.
            Assert.Equal("Failed: moodle Not Found", Post("LoginToLearingPortal", Login("moodle", "B1"), token).ToString());
            Assert.Equal(401, (int)Post("LoginToLearingPortal", Login("wiziq", "B1"), "wrong")["ResponseCode"]);
        }
            [Fact]
        public void SsoUsernamesWaitingForDorveFenArePushedAndLogged()
        {
            var m = Id();
            // Two SSO users waiting to be pushed, each with its own psid marker and username.
            Hosts.Rows("insert into ixridor.tbl_sso_user (psidemail, ssousername) values (@p, @s), (@q, @t) returning ssousername", ("p", "P" + m), ("s", "sso." + m), ("q", "Q" + m), ("t", "sso2." + m));
            // Flag TB pushes to DorveFen only and answers "Accepted".
            Assert.Equal("Accepted", Get("PushUserTBLT?Flag=TB").ToString());
            var sent = Received("DOMAIN", "sso." + m).Concat(Received("DOMAIN", "sso2." + m)).ToArray();
            Assert.Equal(2, sent.Length);
            Assert.All(sent, e => Assert.Equal("/DOMAIN/api/map/ssousername", (string)e["path"]));
            // Each push is logged per psid, with isboth false for the TB-only flag.
            Assert.Equal(2, Hosts.Rows("select 1 from ixridor.tbl_sso_push_log where psidemail in (@p, @q) and not isboth", ("p", "P" + m), ("q", "Q" + m)).Count);
            // An unknown flag answers "InvalidFlag".
            Assert.Equal("InvalidFlag", Get("PushUserTBLT?Flag=XX").ToString());
        }

        // A DorveFen user made through the program's CreateUser (api/TB): its e-mail and uid.
        static (string Email, string Uid) DorveFenUser(string token)
        {
            var n = "u" + Id();
            // The token is sent in the header built by Hosts.MitevikHeader; the username, and so
            // the e-mail, carry a fresh marker.
            var (_, text) = Hosts.Post("Service1.svc/api/TB/CreateUser", "{\"username\":\"" + n + "\",\"password\":\"pw\",\"email\":\"" + n + "@x.in\",\"mobile\":\"9876543210\"}",
                "application/json", Hosts.MitevikHeader(token));
            // ResponseMessage is JSON text holding an array, and its first entry has the new
            // user's uid.
            return (n + "@x.in", (string)JArray.Parse((string)Answer(text)["ResponseMessage"])[0]["uid"]);
        }

        // A LearnTron learner, made at the stand-in with a token it issued.
        static void LearnTronUser(string userName, string email)
        {
            using (var c = new System.Net.WebClient())
            {
                // The access key from configuration buys an API token from the learntron partner.
                c.Headers["Learntron-Access-Key"] = System.Configuration.ConfigurationManager.AppSettings["leantron_api_key"];
                var token = (string)JToken.Parse(c.DownloadString(Partners + "learntron/leantron_service_url_generateapi/"));
                // Headers are cleared so that only the token and content type go with create_user.
                c.Headers.Clear();
                c.Headers["learntron-api-token"] = token;
                c.Headers["Content-Type"] = "application/json";
                // Creation is answered with the plain text "true".
                Assert.Equal("true", c.UploadString(Partners + "learntron/create_user/", "{\"userName\":\"" + userName + "\",\"email\":\"" + email + "\"}"));
            }
        }

        [Fact]
        public void CheckIfUserExistAsksDorveFenByEmail()
        {
            // Creates a DorveFen user so that one e-mail is known to exist.
            var (email, _) = DorveFenUser(Hosts.SeedToken());
            var known = Get("CheckIfUserExist?Email=" + email);
            Assert.Equal((200, "True"), ((int)known["ResponseCode"], (string)known["ResponseMessage"]));
            var unknown = Get("CheckIfUserExist?Email=none" + email);
            // An unknown e-mail gives 501 and "False", not an error.
            Assert.Equal((501, "False"), ((int)unknown["ResponseCode"], (string)unknown["ResponseMessage"]));
            // Both lookups reach getuserinfo, and both bodies contain the e-mail because the
            // unknown one only adds a "none" prefix.
            Assert.Equal(2, Received("DOMAIN", email).Count(e => (string)e["path"] == "/DOMAIN/api/getuserinfo"));
        }

        [Fact]
        public void LoginToLearingPortalGivesTheDorveFenAndLearnTronLoginUrls()
        {
            var token = Hosts.SeedToken();
            var (email, uid) = DorveFenUser(token);
            // The learntron e-mail is marked, and its username is the same text with an extra "l"
            // in front.
            var lt = "l" + Id() + "@x.in";
            LearnTronUser("l" + lt, lt);
            string Login(string vendor, string mail) => "{\"Email\":\"" + mail + "\",\"Vendor\":\"" + vendor + "\"}";
            // The DorveFen URL embeds the uid returned at creation, followed by an access key.
            Assert.StartsWith(Partners + "DOMAIN_STAGING/api/login/redirect?uid=" + uid + "&path=/&accesskey=", Post("LoginToLearingPortal", Login("DorveFen", email), token).ToString());
            Assert.StartsWith(Partners + "learntron/login?user=", Post("LoginToLearingPortal", Login("learntron", lt), token).ToString());
            // The learntron login goes through exactly one authenticated-URL request for this
            // user.
            Assert.Single(Received("learntron", lt).Where(e => ((string)e["path"]).EndsWith("/Get_Authenticated_Url_For_User/")));
            Assert.Equal("No User Exist", Post("LoginToLearingPortal", Login("learntron", "none" + lt), token).ToString());
            // An unknown user gives "No User Exist" for both vendors, also with the lowercase
            // "dorvefen".
            Assert.Equal("No User Exist", Post("LoginToLearingPortal", Login("dorvefen", "none" + email), token).ToString());
        }

        [Fact]
        public void SsoUsernamesAreMappedAtBothPlatformsForKnownUsers()
        {
            var m = Id();
            // One e-mail known at both platforms; the second SSO user's "none" psid is known at
            // neither.
            var (email, _) = DorveFenUser(Hosts.SeedToken());
            LearnTronUser("l" + m, email);
            Hosts.Rows("insert into ixridor.tbl_sso_user (psidemail, ssousername) values (@p, @s), (@q, @t) returning ssousername", ("p", email), ("s", "sso." + m), ("q", "none" + m), ("t", "sso2." + m));
            // Flag BOTHTL maps each username at DorveFen and learntron and logs both responses in
            // one row.
            Assert.Equal("Accepted", Get("PushUserTBLT?Flag=BOTHTL").ToString());
            // Ordered by username, "sso." comes before "sso2." because '.' sorts before '2', so
            // log[0] is the known user.
            var log = Hosts.Rows("select tbresponse, ltresponse from ixridor.tbl_sso_push_log where ssousername in (@s, @t) and isboth order by ssousername", ("s", "sso." + m), ("t", "sso2." + m));
            Assert.Equal(("Success", "Success"), ((string)log[0]["tbresponse"], (string)log[0]["ltresponse"]));
            // The unknown user's DorveFen response contains "Failed :" and its learntron response
            // starts with "Failed_".
            Assert.Contains("Failed :", (string)log[1]["tbresponse"]);
            Assert.StartsWith("Failed_", (string)log[1]["ltresponse"]);
            var user = Hosts.Rows("select tb_mapped, lt_mapped from ixridor.tbl_sso_user where ssousername = @s", ("s", "sso." + m)).Single();
            // Successful mappings also set both mapped flags on the SSO user row.
            Assert.Equal((true, true), ((bool)user["tb_mapped"], (bool)user["lt_mapped"]));
        }

        [Fact]
        public void AnAcstOrderGetsItsPsidFromTheErpAndAnswersIt()
        {
            var m = Id();
            // Eight digits from the marker's hash, shared by the exam course id, the product ids
            // and the mobile.
            var n = Math.Abs(m.GetHashCode() % 100000000).ToString("D8");
            // The exam map row for course "1"+n gives the exam time code "EX"+m that the service
            // must look up and log.
            Hosts.Rows("insert into oracle.ps_aes_exm_map_vw values ('DEL01', 'RCC', 'SOM', 'XIth', '10', @c, '2026-12-20', @e) returning crse_id", ("c", "1" + n), ("e", "EX" + m));
            // Product "1" gets id "1"+n, which matches the seeded exam course; each product
            // voucher is A{m}{id}.
            string Product(string id, string stream) => "{\"Stream\":\"" + stream + "\",\"CenterId\":\"DEL01\",\"ProductId\":\"" + id + n + "\",\"Term\":\"10\",\"ClassCourse\":\"XIth\",\"ProductVoucherId\":\"A" + m + id + "\",\"AfterDiscountPrice\":\"1500\"}";
            var r = Post("PostOrderForACST", "{\"FirstName\":\"Rohan\",\"LastName\":\"M\",\"Mobile\":\"94" + n + "\",\"Email\":\"r" + m + "@x.in\",\"DOB\":\"2009-02-03\",\"Gender\":\"M\"," +
                "\"Payment_Mode\":\"online\",\"Transaction_Id\":\"T" + m + "\",\"Payment_Date\":\"2026-12-13 10:00:00\",\"Transaction_Amount\":\"3000\",\"Payment_Vendor\":\"PayTM\",\"VoucherId\":\"A" + m + "\",\"RequestType\":\"Post\"," +
                "\"TransactionStatus\":\"success\",\"ExamDate\":\"2026-12-20\",\"RollNo\":\"R" + m + "\",\"Address\":[{\"Address1\":\"A1\",\"City\":\"Delhi\",\"State\":\"DL\"}]," +
                "\"ProductDetails\":[" + Product("1", "Medical") + "," + Product("2", "Engineering") + "]}");
            Assert.Equal(200, (int)r["ResponseCode"]);
            // The answer is "PSID is:" followed by the PSID, so the prefix is cut off.
            var psid = ((string)r["ResponseMessage"]).Substring("PSID is:".Length);
            Assert.Equal(11, psid.Length);
            // Each product gets its own mapping row under the one PSID.
            Assert.Equal(2, Hosts.Rows("select 1 from sf.tbl_student_id_mapping_master where psid = @p", ("p", psid)).Count);
            // The bypass ERP call carries the roll number.
            Assert.Single(Received("erpci", "R" + m), e => ((string)e["path"]).EndsWith("CI_AES_BYPASS_LMS_CI"));
            Assert.Single(Hosts.Rows("select 1 from ixridor.tbl_acst_api_log where apitype = 'GetERPExamTimeCode' and response = @e", ("e", "EX" + m)));
            // The CRM receives the order's total amount of 3000, not 1500 from either product.
            Assert.Contains(Received("crm", "\"Website_Order_Id\":\"A" + m + "\""), e => ((string)e["body"]).Contains("\"Transaction_Amount\":\"3000\""));   // the order's amount, not one product's
        }

        // A paid order of two centre "006" products (more: extra order fields, each product's platform fields), posted; its PSID.
        static string PlatformOrder(string m, string more, string p1, string p2)
        {
            // Prefix "92" keeps these orders' mobiles apart from the other order tests'.
            var mobile = "92" + Math.Abs(m.GetHashCode() % 100000000).ToString("D8");
            // Builds a centre "006" product with batch date and time; f adds that product's
            // platform fields.
            string P(string n, string f) => "{\"Stream\":\"Medical\",\"CenterId\":\"006\",\"ProductId\":\"CRS" + n + "\",\"Term\":\"10\",\"ClassCourse\":\"XIth\",\"ProductVoucherId\":\"V" + m + "-" + n +
                "\",\"AfterDiscountPrice\":\"1500\",\"ProductBatchDate\":\"2026-12-20T00:00:00\",\"ProductBatchTime\":\"10:00\"," + f + "}";
            // Cuts the standard order just before "ProductDetails", inserts the extra order fields
            // there, then appends the two centre 006 products.
            string Body(string type, string psid = "") { var o = Order(m, type, mobile, psid); return o.Substring(0, o.IndexOf("\"ProductDetails\"")) + more + "\"ProductDetails\":[" + P("1", p1) + "," + P("2", p2) + "]}"; }
            Post("PreOrder", Body("Pre"));
            // Pays both product vouchers once their transactions exist, so the PostOrder below is
            // for a paid order.
            Eventually(() => Hosts.Rows("select 1 from dbo.tbl_onlinetransaction where voucherid like @v", ("v", "V" + m + "-%")), x => x.Count == 2);
            foreach (var v in new[] { "-1", "-2" })
                Post("UpdateTransStatus", "{\"VoucherID\":\"V" + m + v + "\",\"PaymentID\":\"p" + m + "\",\"PaymentStatus\":\"success\",\"PaymentSource\":\"PayTM\"}");
            // An eleven-digit PSID starting with "8", distinct from the other order tests' PSIDs.
            var psid = "8" + Math.Abs(m.GetHashCode() % 1000000000).ToString("D10");
            Assert.Equal(202, (int)Post("PostOrder", Body("Post", psid))["ResponseCode"]);
            return psid;
        }

        // The paths, in order, of the calls a partner received whose body holds one of the markers.
        static string[] Paths(string partner, params string[] markers) =>
            Hosts.Received(partner).Where(e => markers.Any(((string)e["body"] ?? "").Contains)).Select(e => (string)e["path"]).ToArray();
        /// <summary>
        /// Exactly one website API log row of the type must contain the marker, and its response
        /// text is returned.
        /// </summary>
        static string Logged(string apiType, string marker) =>
            (string)Hosts.Rows("select response from ixridor.tbl_website_api_log where apitype = @t and request like @m", ("t", apiType), ("m", "%" + marker + "%")).Single()["response"];

        [Fact]
        public void APaidOrderOfCentre006ProductsEnrolsTheLearnerAtLearnTronAndMnAndTellsTheWebsite()
        {
            var m = Id();
            // Product 1 goes to learntron batches 11 and 12, and product 2 to the mn SKU; the
            // WebUid identifies the website callback.
            var psid = PlatformOrder(m, "\"WebUid\":\"W" + m + "\",", "\"LearntronBatchId\":\"11,12\"", "\"mnSku\":\"MN" + m + "\"");
            // Enrolment runs after the 202 answer, so the wait is 120 seconds.
            var callback = JArray.Parse((string)Eventually(() => Received("website", "MN" + m), a => a.Length > 0, 120).Single()["body"])[0];
            Assert.Equal((psid, "W" + m), ((string)callback["PSID"], (string)callback["WebUid"]));
            Assert.StartsWith("SUB", (string)callback["subscriptionId"]);
            // The learntron calls for this learner are user validation, creation and batch
            // mapping, in that order.
            Assert.Equal(new[] { "/learntron/validate_User_By_Email/", "/learntron/create_user/", "/learntron/map_user_to_batches/" }, Paths("learntron", "k" + m, psid + "@"));
            // The log shows the batch ids parsed from "11,12" as numbers, and both were mapped.
            Assert.Contains("\"batchIds\":[11,12],\"mapped\":2", Logged("mapUsertoBatches", psid));
            var mnUser = JObject.Parse((string)Received("mn", psid).Single(e => (string)e["path"] == "/mn/user")["body"]);
            // The mn user has gender "F", and the mnUid in the callback is the one logged from the
            // mn answer.
            Assert.Equal(("F", (string)callback["mnUid"]), ((string)mnUser["gender"], JObject.Parse(Logged("CreateUserMN", psid))["data"]["mnUid"].ToString()));
        }

        [Fact]
        public void AnOrderWithAnSsoUsernameEnrolsTheLearnerBySsoIdAtLearnTronAndAtWizIq()
        {
            var m = Id();
            // An SsoUsername sends product 1 through the SSO path at learntron; product 2 has a
            // WizIq SKU.
            var psid = PlatformOrder(m, "\"SsoUsername\":\"sso." + m + "\",", "\"LearntronBatchId\":\"21\"", "\"WizIqSku\":\"WZ" + m + "\"");
            var wiz = Eventually(() => Received("wiziq", "WZ" + m), a => a.Length > 0, 120).Single();
            // The wiziq call is form-encoded, so the order's e-mail appears with "@" escaped as
            // %40.
            Assert.Contains("email=k" + m + "%40x.in", (string)wiz["body"]);
            // With an SSO username the learner is looked up with get_user_by_email and mapped
            // through the SSO endpoint.
            Assert.Equal(new[] { "/learntron/get_user_by_email/", "/learntron/create_user/", "/learntron/map_user_to_batches_SSO/" }, Paths("learntron", "k" + m, "sso." + m));
            // The SSO mapping logs the learner's username, built from the PSID and a fixed domain,
            // and the single batch 21.
            Assert.Contains("\"userName\":\"" + psid + "@learners.example\",\"batchIds\":[21]", Logged("mapUsertoBatchesSSO", "sso." + m));
        }
    }
}
