/*
 * Runs HTTP jobs against a running service and checks each answer against rows the test seeds into
 * the database itself. Every test makes random keys through Num and Psid, inserts the rows it
 * needs through Exec, and calls an operation under B through Get or Post. Those helpers assert
 * status 200 and unwrap the JSON string the service returns. Some tests read back the database
 * afterwards: log tables, stored transactions and receipts. Others read back what the partner
 * service recorded through Received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>Iklt (api/SetRest) jobs on student data, fees and ERP records: the ERP rows are seeded per test (db/erp/).</summary>
    public class ErpRecordTests
    {
        /// <summary>
        /// Each operation path is appended to this prefix, and Hosts then puts its Root in front of
        /// it.
        /// </summary>
        const string B = "Service1.svc/api/SetRest/";
        /// <summary>
        /// Built once, when the class is first used, and sent by Get and by Post unless Post is
        /// given other headers.
        /// </summary>
        static readonly Dictionary<string, string> H = Hosts.MitevikHeader();
        /// <summary>
        /// One generator is shared by every key this class makes, so keys differ from test to test
        /// and from run to run.
        /// </summary>
        static readonly Random R = new Random();

        /// <summary>
        /// Builds a string of independently drawn digits, so leading zeros are kept; for example,
        /// Num(3) may give "047".
        /// </summary>
        static string Num(int digits) => string.Concat(Enumerable.Range(0, digits).Select(_ => R.Next(10)));
        /// <summary>
        /// Gives eleven characters, "T" and ten digits; Student takes Substring(5) of it, which is
        /// the last six digits.
        /// </summary>
        static string Psid() => "T" + Num(10);
        static void Exec(string sql, params object[] a) => Hosts.Rows(sql, a.Select((v, i) => ("p" + i, v ?? DBNull.Value)).ToArray());
        static List<Dictionary<string, object>> Rows(string sql, params object[] a) => Hosts.Rows(sql, a.Select((v, i) => ("p" + i, v)).ToArray());

        // The operation's answer: WCF hands the string back as a JSON string.
        static string Get(string path) { var (s, b) = Hosts.Get(B + path, H); Assert.Equal(200, s); return JsonConvert.DeserializeObject<string>(b); }
        /// <summary>
        /// Post asserts HTTP 200 and returns the operation's answer after unwrapping it from its
        /// JSON string.
        /// </summary>
        static string Post(string path, object body, Dictionary<string, string> h = null)
        {
            // A string body is sent unchanged, so a raw "{}" stays raw; any other body is
            // serialized to JSON first.
            var (s, b) = Hosts.Post(B + path, body as string ?? JsonConvert.SerializeObject(body), "application/json", h ?? H);
            Assert.Equal(200, s);
            return JsonConvert.DeserializeObject<string>(b);
        }
        /// <summary>
        /// Parses an answer that has already been unwrapped as a JSON array.
        /// </summary>
        static JArray Arr(string s) => JArray.Parse(s);

        /// <summary>
        /// Seeds a student with a random PSID and a name of "Asha " plus the PSID's last six
        /// digits. The mobile is ten digits beginning with 9, and the password is the given one.
        /// Guardian "Ravi Kumar" and birth date 2004-11-05 are fixed, and the GetPSID test relies
        /// on both.
        /// </summary>
        static string Student(string pwd = "Secret#1")
        {
            var psid = Psid();
            Exec("insert into sysadm.ps_aes_student values (@p0, @p1, 'Ravi Kumar', '2004-11-05', @p2, @p3, @p4)",
                psid, "Asha " + psid.Substring(5), "9" + Num(9), psid + "@students.example", pwd);
            return psid;
        }

        /// <summary>
        /// Sends the same wrong header to three operations and checks that each refuses in its own
        /// way. The calls go through Hosts directly because Get and Post would fail the test on any
        /// status other than 200.
        /// </summary>
        [Fact]
        public void AWrongTokenIsRefused()
        {
            // The wrong token is encrypted exactly as the real one is, so the header is present
            // and well formed and only its value is wrong.
            var bad = Hosts.MitevikHeader("not-the-token");
            Assert.Contains("401", Hosts.Get(B + "WebsiteOrderHistory?PSID=T1", bad).Body);
            Assert.Contains("Unauthorized", Hosts.Post(B + "GetPSID", "{}", "application/json", bad).Body);
            Assert.Equal((200, "\"\""), Hosts.Post(B + "GetCourseFees", "{}", "application/json", bad)); // answers nothing, as written
        }

        [Fact] // 13
        public void ConcessionLookupsReadTheErpCategories()
        {
            string psid = Student(), newcomer = Student(), bu = "B" + Num(6);
            // Three concessions for the same unit, career, group, term and course. Only ALUMNI has
            // its last column set to 'Y', which is the one the Ex lookup should return; MERIT and
            // SIBLING carry 'N' and are the two the web lookups return.
            foreach (var (cat, sub, ex) in new[] { ("MERIT", "RANK", "N"), ("SIBLING", "FAMILY", "N"), ("ALUMNI", "EXSTD", "Y") })
                Exec("insert into sysadm.ps_aes_conc values (@p0, 'UGRD', 'ENGG', '2610', '100200', @p1, @p2, @p3, 'S', @p4, 10, @p5, null)",
                    bu, cat, cat.Substring(0, 3), sub, cat + " concession", ex);
            // Gives psid an earlier enrolment in the same unit; newcomer gets no enrolment. This
            // is the only seeded difference between the two students, and it is why newcomer gets
            // an empty Ex lookup.
            Exec("insert into sysadm.ps_aes_enrl values (@p0, @p1, 'UGRD', '100100', '2510', 'C')", psid, bu);
            var req = new { PSID = psid, BU = bu, AcadCareer = "UGRD", AcadGroup = "ENGG", Term = "2610", Course_ID = "100200" };

            // The unwrapped answer still carries surrounding double quotes here, so they are
            // trimmed before it is parsed.
            var web = Arr(Post("WebConcessionCategoryFromERP", req).Trim('"'));
            Assert.Equal(new[] { "MERIT", "SIBLING" }, web.Select(r => (string)r["CATEGORY"]).OrderBy(c => c));
            Assert.Equal(2, Arr(Post("GetConcCatWeb", req)).Count);
            Assert.Equal("ALUMNI", (string)Arr(Post("GetConcExAakashian", req)).Single()["CATEGORY"]);
            Assert.Empty(Arr(Post("GetConcExAakashian", new { PSID = newcomer, BU = bu, AcadCareer = "UGRD", Term = "2610", Course_ID = "100200" })));
            // Filtering by SubCategory FAMILY leaves only SIBLING, whose sub-category was seeded
            // as FAMILY.
            var all = Arr(Post("GetAllConcession", new { PSID = psid, BU = bu, AcadCareer = "UGRD", Term = "2610", Course_ID = "100200", SubCategory = "FAMILY" }));
            Assert.Equal("SIBLING", (string)all.Single()["CATEGORY"]);
            // The request carries only PSID and BU, without group, term or course, and is answered
            // with InvalidInput instead of an array.
            Assert.Contains("InvalidInput", Post("GetConcCatWeb", new { PSID = psid, BU = bu }));
            // request and answer, both under the operation's own name
            Assert.Equal(2, Rows("select 1 from ixridor.tbl_website_api_log where apitype = 'GetAllConcession' and request like @p0", "%" + psid + "%").Count);
        }

        [Fact] // 37
        public void GetPsidFindsTheStudentByNameMobileGuardianAndBirthDate()
        {
            var psid = Student();
            // Reads back the name and mobile exactly as Student stored them, so the search below
            // uses the stored values.
            var s = Rows("select name, mobile from sysadm.ps_aes_student where emplid = @p0", psid).Single();
            // The date is day/month/year: "05/11/2004" matches the stored 2004-11-05. The dash
            // form "05-11-2004" used further down is accepted as well.
            var found = Arr(Post("GetPSID", new { StudentName = s["name"], MobileNumber = s["mobile"], GuardianName = "Ravi Kumar", DOB = "05/11/2004" }));
            Assert.Equal(psid, (string)found.Single()["EMPLID"]);
            // A mobile that matches no one gives the literal text "[]" rather than an error.
            Assert.Equal("[]", Post("GetPSID", new { StudentName = s["name"], MobileNumber = "9000000000", GuardianName = "Ravi Kumar", DOB = "05-11-2004" }));
            // The middle part is read as the month, so 13 is refused with this message.
            Assert.Equal("Invalid Month", Post("GetPSID", new { StudentName = s["name"], MobileNumber = s["mobile"], GuardianName = "Ravi Kumar", DOB = "05-13-2004" }));
            var fullName = "Venkata Lakshmi " + s["name"];   // longer than twenty characters
            Exec("update sysadm.ps_aes_student set name = @p1 where emplid = @p0", psid, fullName);
            // After the name is lengthened, a search with the full stored name still finds the
            // student.
            Assert.Equal(psid, (string)Arr(Post("GetPSID", new { StudentName = fullName, MobileNumber = s["mobile"], GuardianName = "Ravi Kumar", DOB = "05-11-2004" })).Single()["EMPLID"]);
        }

        [Fact] // 38
        public void GetCourseFeesPricesTheCourseWithAndWithoutConcession()
        {
            // A random unit, course, security course and concession category keep these fee rows
            // apart from other seeded rows.
            string bu = "B" + Num(6), crse = "1" + Num(5), sec = "3" + Num(5), cat = "CAT" + Num(6);
            // Seeds two tuition items on the course and one security item on a course of its own.
            // Only the security row gets parent_crse_id set to the course; the other two get null.
            foreach (var (c, item, bas, tax) in new[] { (crse, "TUITION1", 10000m, 1800m), (crse, "TUITION2", 5000m, 900m), (sec, "SECURITY", 2000m, 0m) })
                Exec("insert into sysadm.ps_aes_crse_fee (business_unit, acad_career, acad_group, crse_id, parent_crse_id, strm, class, year, descr, " +
                     "start_date, end_date, item_type, item_type_title, orig_due_date, base, stax) values (@p0, 'UGRD', 'ENGG', @p1, @p2, '2610', '11', " +
                     "'2026', 'Two year course', '2026-04-01', '2028-03-31', @p3, @p3, '2026-05-01', @p4, @p5)", bu, c, c == sec ? crse : null, item, bas, tax);
            // The field names, including AcadCarrier, are sent as the operation reads them.
            var req = new { BUUnitId = bu, AcadCarrier = "UGRD", CrseID = crse, Term = "2610" };

            var plain = JObject.Parse(Post("GetCourseFees", req));
            // Amount is the base of the two tuition items, 10000 + 5000 = 15000. The total adds
            // their taxes, 15000 + 1800 + 900 = 17700.
            Assert.Equal(("15000.00", "17700.00"), ((string)plain["Amount"], (string)plain["Amount_Total"]));
            // The security item is not counted among the price rows; it comes back under
            // securityDetail.
            Assert.Equal(2, ((JArray)plain["priceBreakup"]).Count);
            Assert.Equal(sec, (string)plain["securityDetail"].Single()["crse_id"]);

            // Asks for the same prices with a 10 percent concession under the random category.
            var conc = JObject.Parse(Post("GetCourseFees", new { req.BUUnitId, req.AcadCarrier, req.CrseID, req.Term, Concession = new[] { new { Category = cat, Concession = "10" } } }));
            var first = conc["priceBreakup"].First(r => (string)r["item_type"] == "TUITION1");
            // For TUITION1, the base after the concession is 10000 × 0.9 = 9000. The tax keeps its
            // 18 percent rate on the reduced base, 9000 × 1.18 = 10620.
            Assert.Equal(("9000.00", "10620.00", "10.00"), ((string)first["BASE_AFTER_CON"], (string)first["TOTAL_AFTER_CON"], (string)first["CONCESSION_PERC"]));
            // The security deposit keeps its full 2000 and gets no concession.
            Assert.Equal("2000.00", (string)conc["securityDetail"].Single()["TOTAL_AFTER_CON"]);
            // The concession request leaves one row behind for its category at 10 percent.
            Assert.Single(Rows("select 1 from oracle.aes_conc_pricebreakuptmp where category_v = @p0 and percentage_v = 10", cat));
            // An unknown course gets this text instead of a JSON object.
            Assert.Equal("Fee Not Found", Post("GetCourseFees", new { req.BUUnitId, req.AcadCarrier, CrseID = "999999", req.Term }));
        }

        [Fact] // 39
        public void GetStdAcstScoreReadsTheScoreOfTheStudent()
        {
            string roll = Num(8), mobile = "9" + Num(9);
            // The roll number and mobile are random so that this row is the only match for the
            // lookup.
            Exec("insert into ixridor.tbl_acst_score values ('Meera Das', @p0, 'Ravi Das', '2008-02-07', @p1, 182, 200, 14, 60)", mobile, roll);
            // The date is day-month-year, matching the stored 2008-02-07; the GaurdianName
            // spelling is sent as the operation reads it.
            var score = Arr(Post("GetStdACSTScore", new { StudentName = "Meera Das", MobileNo = mobile, GaurdianName = "Ravi Das", DOB = "07-02-2008", Rollno = roll }));
            Assert.Equal(182m, (decimal)score.Single()["score"]);
            // A birth date one day off returns an empty array, not an error.
            Assert.Empty(Arr(Post("GetStdACSTScore", new { StudentName = "Meera Das", MobileNo = mobile, GaurdianName = "Ravi Das", DOB = "08-02-2008", Rollno = roll })));
        }

        [Fact] // 18, 19
        public void PasswordsAreValidatedAndReset()
        {
            var psid = Student("Sec#5");   // Base64 "U2VjIzU=": its escaped "=" padding reaches the operation
            string B64(string s) => Uri.EscapeDataString(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(s)));   // as the website sends it
            // The PSID carries an "@web" suffix and is still accepted for the stored student.
            Assert.Equal("True", Get($"ValidatePassword?PSID={psid}@web&Password={B64("Sec#5")}"));
            // The same password with a lower-case first letter is refused, so the comparison is
            // case-sensitive.
            Assert.Equal("False", Get($"ValidatePassword?PSID={psid}&Password={B64("sec#5")}"));
            Assert.Equal(psid, (string)Arr(Get($"ValidatePwdAndGetDetails?PSID={psid}&Password={B64("Sec#5")}")).Single()["EMPLID"]);
            // A wrong password still returns one row, with VALID set to "False", rather than an
            // empty array.
            Assert.Equal("False", (string)Arr(Get($"ValidatePwdAndGetDetails?PSID={psid}&Password={B64("nope!!")}")).Single()["VALID"]);
            // The new password is sent only URL-escaped, not Base64: %23 is '#'. The next
            // assertion reads it back from the table as plain text.
            Assert.Equal("True", Get($"ResetPassword?PSID={psid}&NewPassword=Fresh%232xy"));
            Assert.Equal("Fresh#2xy", Rows("select pwd from sysadm.ps_aes_student where emplid = @p0", psid).Single()["pwd"]);
            Assert.Equal("True", Get($"ValidatePassword?PSID={psid}&Password={B64("Fresh#2xy")}"));
            // A PSID that was never seeded gets "False".
            Assert.Equal("False", Get($"ResetPassword?PSID={Psid()}&NewPassword=x"));
        }

        [Fact] // 20
        public void OutstandingFeesComeFromTheErp()
        {
            string psid = Student(), c1 = "1" + Num(5), c2 = "1" + Num(5);
            // c1's first instalment owes 5000 − 2000 = 3000, and its second owes all 5000. c2's
            // only instalment is fully paid, so it owes nothing.
            foreach (var (c, item, due, amount, paid) in new[] { (c1, "INST1", "2026-06-01", 5000m, 2000m), (c1, "INST2", "2026-09-01", 5000m, 0m), (c2, "INST1", "2026-06-01", 4000m, 4000m) })
                Exec("insert into sysadm.ps_aes_stdnt_fee values (@p0, 'B01', @p1, '2610', @p2, 'Instalment', @p3::date, @p4, @p5)", psid, c, item, due, amount, paid);

            var items = Arr(Get("GetOutstanding_ERP?PSID=" + psid));
            // The fully paid c2 row is left out. The order is asserted without sorting: the June
            // instalment comes before the September one.
            Assert.Equal(new[] { 3000m, 5000m }, items.Select(r => (decimal)r["OUTSTANDING"]));
            // Filtering by course returns c1's two instalments and nothing for the paid-up c2.
            Assert.Equal(2, Arr(Get($"GetOutstanding_ERP_Kel?PSID={psid}&CourseId={c1}")).Count);
            Assert.Empty(Arr(Get($"GetOutstanding_ERP_Kel?PSID={psid}&CourseId={c2}")));
            // The total comes back as one row, 3000 + 5000 = 8000.
            Assert.Equal(8000m, (decimal)Arr(Get("GetOutstandingFromERP?PSID=" + psid)).Single()["OUTSTANDING"]);
            Assert.Equal(2, Arr(Get($"GetOutstanding?SearchType=PSID&SearchValue={psid}")).Count);
            Assert.Equal(2, Arr(Get($"GetStudentDataQR?SearchType=psid&SearchValue={psid}&Operation=outstanding")).Count);
            // The QR lookups leave at least one log row that mentions the student.
            Assert.NotEmpty(Rows("select 1 from ixridor.tbl_qr_api_log where request like @p0", "%" + psid + "%"));
            // Each WebSKu is the course id followed by the term. c1 still owes and gets a date,
            // while c2 owes nothing and fails.
            var dates = JArray.Parse(Post("GetOutstandingDate", new[] { new { PSID = psid, WebSKu = c1 + "2610" }, new { PSID = psid, WebSKu = c2 + "2610" } }));
            Assert.StartsWith("S", (string)dates[0]["Result"]);
            Assert.Contains("2026", (string)dates[0]["Date"]);
            Assert.StartsWith("Failed", (string)dates[1]["Result"]);
            var other = Student();   // nothing outstanding: the QR lookup answers with the student
            Assert.Equal(other, (string)Arr(Get($"GetOutstanding?SearchType=PSID&SearchValue={other}")).Single()["EMPLID"]);
        }

        [Fact] // 15, 16
        public void OrderHistoryAndReceiptsComeFromTheErp()
        {
            var psid = Student();
            // Application A1 gets two receipts, 1000 and 500, and A2 gets one of 700. The PSID is
            // appended to every application and receipt number so they stay unique.
            foreach (var (appl, rcpt, amount) in new[] { ("A1", "R1", 1000m), ("A1", "R2", 500m), ("A2", "R3", 700m) })
                Exec("insert into sysadm.ps_aes_web_receipt values (@p0, '100200', '2610', @p1, @p2, '2026-05-01', 'FEE', 'Tuition', @p3)", psid, appl + psid, rcpt + psid, amount);
            var orders = Arr(Get("WebsiteOrderHistory?PSID=" + psid));
            // The history gives one amount per application, so A1's receipts add up to 1500 next
            // to A2's 700. The amounts are sorted before comparing.
            Assert.Equal(new[] { 700m, 1500m }, orders.Select(o => (decimal)o["AMOUNT"]).OrderBy(a => a));
            // The key is PSID@course@term@application, and it returns A1's two receipts in the
            // order seeded.
            var receipts = Arr(Get($"WebsiteReceipt?Key={psid}@100200@2610@A1{psid}"));
            Assert.Equal(new[] { "R1" + psid, "R2" + psid }, receipts.Select(r => (string)r["RECEIPT_NBR"]));
            // A key with only two parts gets "0".
            Assert.Equal("0", Get($"WebsiteReceipt?Key={psid}@100200"));
            Assert.NotEmpty(Rows("select 1 from ixridor.tbl_website_api_log where apitype = 'WebsiteReceipt' and request like @p0", "%" + psid + "%"));
        }

        [Fact] // 23
        public void NestFeedsListAllAndRecentlyUpdatedStudents()
        {
            string a = Psid(), b = Psid();
            // A was created three days ago and never updated; B was created at the same time and
            // updated just now.
            Exec("insert into ixridor.tbl_nest_student (psid, student_name, created_on, updated_on) values (@p0, 'Nest A', localtimestamp - interval '3 days', null), " +
                 "(@p1, 'Nest B', localtimestamp - interval '3 days', localtimestamp)", a, b);
            // The feeds are checked as raw text containing the PSIDs, without being parsed.
            var all = Get("GetAllNestStudents");
            Assert.Contains(a, all);
            Assert.Contains(b, all);
            var updated = Get("GetUpdatedNestStudents");
            Assert.Contains(b, updated);
            // Only B, the recently updated student, appears in the updated feed.
            Assert.DoesNotContain(a, updated);
        }

        [Fact] // 24
        public void AcademicsComeFromTheErpAndTheResults()
        {
            string psid = Student(), bu = "B" + Num(6);
            // An active ('A') enrolment ties the student to the random unit and to course 100200.
            Exec("insert into sysadm.ps_aes_enrl values (@p0, @p1, 'UGRD', '100200', '2610', 'A')", psid, bu);
            // Two sessions fall in mid-December and one in January, so the December range below
            // leaves Biology out.
            Exec("insert into sysadm.ps_aes_timetable values (@p0, '100200', '2026-12-14', '09:00', '10:30', 'Physics', 'R Rao'), (@p0, '100200', '2026-12-15', '09:00', '10:30', 'Chemistry', 'S Sen'), " +
                 "(@p0, '100200', '2027-01-20', '09:00', '10:30', 'Biology', 'S Sen')", bu);
            Exec("insert into sysadm.ps_aes_attendance values (@p0, '100200', '2026-12-14', 'Physics', 'P'), (@p0, '100200', '2026-12-15', 'Chemistry', 'A')", psid);
            Exec("insert into sysadm.ps_aes_test_sched values (@p0, '100200', '2610', '2026-12-20', 'FT01', 'Fortnightly 1'), (@p0, '100200', '2610', '2026-12-27', 'FT02', 'Fortnightly 2')", bu);
            // Unit Test 2 has the later date and is the one GetLastExam returns.
            Exec("insert into ixridor.tbl_exam_result values (@p0, 'Unit Test 1', '2026-10-01', 150, 200, 40), (@p0, 'Unit Test 2', '2026-11-01', 170, 200, 21)", psid);

            Assert.Equal("Unit Test 2", (string)Arr(Get("GetLastExam?Psid=" + psid)).Single()["exam_name"]);
            // These dates are day/month/two-digit year, so the range runs from 14 to 31 December
            // 2026.
            var range = new { PSID = psid, BuisnessUnit = bu, CourseId = "100200", FromDate = "14/12/26", ToDate = "31/12/26", Term = "2610" };
            Assert.Equal(new[] { "Physics", "Chemistry" }, Arr(Post("GetTimeTable", range)).Select(r => (string)r["SUBJECT"]));
            Assert.Equal(new[] { "P", "A" }, Arr(Post("GetStudentAttendance", range)).Select(r => (string)r["STATUS"]));
            // This operation takes ISO dates instead and returns the two seeded tests inside the
            // range.
            Assert.Equal(2, Arr(Post("GetUpcomingTest", new { range.PSID, range.BuisnessUnit, range.CourseId, FromDate = "2026-12-14", ToDate = "2026-12-31", Term = "2610" })).Count);
            // No unit or course is sent, so the single Physics session on 14 December can only be
            // reached through the student's seeded enrolment.
            var viaActive = Arr(Post("GetMitevikStudentData", new { PSID = psid, FromDate = "14/12/26", ToDate = "14/12/26", ApiName = "GetTimeTable" }));
            Assert.Equal("Physics", (string)viaActive.Single()["SUBJECT"]);
            // Without ApiName the answer is this literal text, spelled as the service sends it.
            Assert.Equal("ApiName Requirred", Post("GetMitevikStudentData", new { PSID = psid }));
        }

        [Fact] // 25
        public void WebExamDetailsListTheRegistrations()
        {
            var psid = Psid();
            Exec("insert into ixridor.tbl_exam_registration values (@p0, 'ANTHE1', 'Talent Exam', '2026-11-10', 'Delhi 1', 'R1'), (@p0, 'AIATS2', 'Test Series', '2026-12-20', 'Delhi 2', 'R2')", psid);
            // The codes come back in the order they were inserted.
            Assert.Equal(new[] { "ANTHE1", "AIATS2" }, Arr(Get("WebExamDetails?PSID=" + psid)).Select(r => (string)r["exam_code"]));
            Assert.Empty(Arr(Get("WebExamDetails?PSID=" + Psid())));
        }

        [Fact] // 26
        public void AiatsAdmitCardsComeFromTheDatabaseAndThePartner()
        {
            var psid = Psid();
            Exec("insert into ixridor.tbl_aiats_admitcard values (@p0, 'RN1', 'Kiran', 'Centre 1', 'Main Road', '2026-12-20', '08:30'), (@p0, 'RN2', 'Kiran', 'Centre 1', 'Main Road', '2027-01-10', '08:30')", psid);
            // The admit cards stored in the table come back by roll number, in the order seeded.
            Assert.Equal(new[] { "RN1", "RN2" }, Arr(Get("GetAiatsAdmitCard?PSID=" + psid)).Select(r => (string)r["roll_no"]));
            // This admit card comes from the partner service, not from the seeded rows; its roll
            // number begins with the test code.
            var card = JObject.Parse(Post("GetAIATSAdmitCard", new { PSID = psid, TestCode = "AIATS2" }));
            Assert.Equal(psid, (string)card["PSID"]);
            Assert.StartsWith("AIATS2", (string)card["RollNo"]);
            // Asking again gives the same roll number.
            Assert.Equal((string)card["RollNo"], (string)JObject.Parse(Post("GetAIATSAdmitCard", new { PSID = psid, TestCode = "AIATS2" }))["RollNo"]);
            // The partner recorded a request that mentions the student.
            Assert.Contains(psid, Received("aiats"));
            Assert.StartsWith("Failed", Post("GetAIATSAdmitCard", new { PSID = psid }));   // the portal refuses a request without its test
        }

        [Fact] // 21
        public void SaveTransactionNewOnlineWritesTheHeaderAndItsItemsInOneTransaction()
        {
            string psid = Student(), v1 = "V" + Num(12), v2 = "V" + Num(12);
            // The items are comma-separated "TYPE-amount" pairs. LastName is deliberately empty so
            // the test can check how an empty last name is stored.
            object Tran(string v, string items) => new { UserID = "web", FirstName = "Asha", LastName = "", Email = "a@students.example", VoucherID = v,
                TransactionAmount = "5750", centerid = "C01", CourseName = "Two year", Source = "Website", regno = "R1", usid = "U1",
                Installment_Detail = "INST1", PSEMPID = psid, STRM = "2610", Courseid = "100200", Cashierofficer = "CO1", itemTypes = items };
            Assert.Equal("success", Post("SaveTransactionNewOnline", Tran(v1, "TUITION-5000,BOOK-750")));
            var head = Rows("select id, last_name, tran_amount from sysadm.ps_aks_online_tran where voucherid = @p0", v1).Single();
            // The empty last name is stored as "." and the amount as 5750, which is 5000 + 750.
            Assert.Equal((".", 5750m), ((string)head["last_name"], (decimal)head["tran_amount"]));
            // One item row per pair, read in insertion order.
            Assert.Equal(new[] { 5000m, 750m }, Rows("select amount from sysadm.ps_aks_online_tran_inst where ot_id = @p0 order by id", head["id"]).Select(r => (decimal)r["amount"]));
            Assert.Equal("error", Post("SaveTransactionNewOnline", Tran(v2, "TUITION5000")));   // an item without its amount: nothing stays
            // The failed call leaves no header row for v2.
            Assert.Empty(Rows("select 1 from sysadm.ps_aks_online_tran where voucherid = @p0", v2));
        }

        [Fact] // 22
        public void UpdateTransStatusOutstandingRecordsTheStatusAndRaisesTheErpReceipt()
        {
            string psid = Student(), v = "V" + Num(12), centre = "C" + Num(6);
            // Marks the random centre with 'Y' in the setup table the operation uses.
            Exec("insert into sysadm.ps_aes_master_stup values (@p0, 'Y')", centre);
            // The transaction the status update refers to, already linked to the student and the
            // centre.
            Exec("insert into sysadm.ps_aks_online_tran (voucherid, emplid, centerid, tran_amount) values (@p0, @p1, @p2, 5000)", v, psid, centre);
            // PSID is sent empty, so the student has to be found from the voucher row.
            object Status(string voucher) => new { USID = "U1", SDID = "S1", VoucherID = voucher, PaymentID = "PAY" + v, PaymentStatus = "Success", PaymentSource = "Website", PSID = "" };
            // The operation name is spelled as the service exposes it.
            Assert.Equal("Success", Post("UpdateTransStatus_Outsatnding", Status(v)));
            var t = Rows("select status, transaction_id from sysadm.ps_aks_online_tran where voucherid = @p0", v).Single();
            // The payment status is stored, and PaymentID is stored as transaction_id.
            Assert.Equal(("Success", "PAY" + v), ((string)t["status"], (string)t["transaction_id"]));
            List<Dictionary<string, object>> log = null;
            // The receipt log is polled up to 40 times, 500 ms apart, or about 20 seconds. The
            // sleep is in the loop's iterator, so each check comes first. If nothing has arrived
            // by then, Single fails.
            for (int i = 0; i < 40 && (log == null || log.Count == 0); i++, System.Threading.Thread.Sleep(500))
                log = Rows("select log from dbo.tbl_voucher_log where voucherid = @p0 and paymentstatus = 'CI_AES_RT_RECEIPT_CI_C_UpdateTransStatus_Outsatnding'", v);
            Assert.Contains("\"Value\":1", (string)log.Single()["log"]);
            // The ERP partner received a request that mentions the student.
            Assert.Contains(psid, Received("erpci"));
            // An unknown voucher gets "Failed".
            Assert.Equal("Failed", Post("UpdateTransStatus_Outsatnding", Status("V-none-" + v)));
        }

        [Fact] // 32, 33
        public void ProvisionalAdmissionsAndTheirPickUpAreRecorded()
        {
            string p1 = "PMR" + Num(9), p2 = "PMR" + Num(9), psid = Student();
            // The two payment details, 3000 and 2000, add up to the 5000 Amount.
            object Prov(string pmr) => new { SfId = "SF" + pmr, CenterId = "C01", Term = "2610", CrsCode = "100200", Name = "Kiran", State = "Delhi", City = "Delhi",
                Address = "Main Road", Stream = "Medical", Email = "k@students.example", PMRNo = pmr, Paymode = "Cheque", PayModeNo = "CH1", PayDate = "2026-12-01",
                BankName = "Bank", Amount = "5000", Foc = "N", Psid = psid, Usid = "U1", CreatedBy = "epmr", DepositeDate = "2026-12-02", PMRType = "1",
                PaidStudentNo = "1", FreeStudentNo = "0", SDID = "S1", MobileNo = "9" + Num(9), SecurityDeposit = "N", CashierOffice = "CO1",
                PaymentDetail = new[] { new { PayMode = "Cheque", PayModeNo = "CH1", PayModeDate = "2026-12-01", BankName = "Bank", Amount = "3000", TransId = "T1", VoucherID = "V1", TransStatus = "Success" },
                                        new { PayMode = "Cash", PayModeNo = "", PayModeDate = "2026-12-01", BankName = "", Amount = "2000", TransId = "T2", VoucherID = "V2", TransStatus = "Success" } } };
            // In a batch of p1, p2 and p1 again, the repeated PMR is answered with 409 while the
            // first two get 200.
            var answer = JArray.Parse(Post("PushProvisionalData", new[] { Prov(p1), Prov(p2), Prov(p1) }));
            Assert.Equal(new[] { "200", "200", "409" }, answer.Select(a => (string)a["ResponseCode"]));
            Assert.Equal("SF" + p1, (string)answer[0]["SFId"]);
            // Single proves the repeated p1 added no second row for this student.
            var id = Rows("select id from sysadm.ps_aks_provisional where pmrno = @p0 and emplid = @p1", p1, psid).Single()["id"];
            // The payment rows keep their order, and their amounts are read as int.
            Assert.Equal(new[] { 3000, 2000 }, Rows("select amount from sysadm.ps_aks_provisional_pay where pmrid = @p0 order by id", id).Select(r => (int)r["amount"]));

            object Pickup(string pmr) => new { PMRNO = pmr, Remarks = "Picked up at centre", Status = "Approved", CreatedBy = "caller1", CallDuration = "120",
                StartTime = "10:00", EndTime = "10:02", ApprovalDateTime = "2026-12-03 10:02" };
            // The unwrapped answer is itself a quoted string, so the quotes are part of the
            // comparison.
            Assert.Equal("\"success\"", Post("PushPickUpConfirmation", new[] { Pickup(p1), Pickup(p2) }));
            Assert.Equal(2, Rows("select 1 from sysadm.ps_aks_provisional where pmrno in (@p0, @p1) and pickup_flag = 'Approved'", p1, p2).Count);
            // An unknown PMR number fails.
            Assert.StartsWith("\"Failed", Post("PushPickUpConfirmation", new[] { Pickup("PMR-none-" + p1) }));
            Assert.StartsWith("\"Failed", Post("PushPickUpConfirmation", new[] { Pickup("PMR-none-" + p1), Pickup(p2) }));   // an earlier failure is not hidden by a later success
        }

        /// <summary>
        /// Turns the partner's record into text so Assert.Contains can search every entry for a
        /// PSID.
        /// </summary>
        static string Received(string partner) => Hosts.Received(partner).ToString();

        [Fact] // 36
        public void CheckKeepsEachCourseOnce()
        {
            // "A-11+B-12+C-11+13" keeps the part after each '-' and drops the repeated 11, which
            // gives "11+12+13" in first-seen order. The token is escaped so its '+' signs are not
            // read as spaces.
            Assert.Equal("11+12+13", Get("Check?accessToken=" + Uri.EscapeDataString("A-11+B-12+C-11+13")));
            // A token with no '+' comes back unchanged.
            Assert.Equal("plain", Get("Check?accessToken=plain"));
        }
    }
}
