/*
 * Integration tests drive the running program's Service1.svc result, lead and sale operations over
 * HTTP and then check their effects in PostgreSQL, in SQS queues, in Redis and in the log of calls
 * the partner host received. Each test makes its own identifiers from fresh GUIDs or the shared
 * Random, so rows, keys and messages left by other runs cannot match its queries. Work the program
 * finishes later, such as score-tool calls, worker-thread writes and message deletion, is awaited
 * by polling with WaitFor. Queue tests first call NewQueue, which makes a queue and registers it
 * as the LMS/Result queue the jobs read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>Result processing (api/AR), LeadSquared (api/LSQ) and TORTEMEX (api/LS) jobs over HTTP.</summary>
    public class ResultTests
    {
        /// <summary>
        /// Relative prefix for the result operations. Hosts prepends Root, which ends in a slash,
        /// so this prefix has none at its start.
        /// </summary>
        const string AR = "Service1.svc/api/AR/";
        static readonly Random R = new Random(); // one generator: new ones made in the same tick repeat their numbers
        /// <summary>
        /// The endpoint comes from AWS_ENDPOINT_URL_SQS when it is set. NewQueue writes the same
        /// key pair into the queue row, so the program's job connects with the values this client
        /// uses.
        /// </summary>
        static readonly AmazonSQSClient sqs = new AmazonSQSClient("AKIDTEST", "secret",
            new AmazonSQSConfig { ServiceURL = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_SQS") ?? "http://127.0.0.1:5000" });

        /// <summary>A new FIFO queue in moto_server, made the result queue (LMS/Result) the jobs look up.</summary>
        static string NewQueue()
        {
            // SQS requires FIFO queue names to end in ".fifo". Content-based deduplication lets
            // the sends in this file leave out a deduplication id. Identical bodies would then
            // count as duplicates, so each test's messages differ at least in RollNo.
            var name = "results-" + Guid.NewGuid().ToString("N") + ".fifo";
            var url = sqs.CreateQueue(new CreateQueueRequest(name) { Attributes = { ["FifoQueue"] = "true", ["ContentBasedDeduplication"] = "true" } }).QueueUrl;
            // Each call adds another LMS/Result row. Every queue test calls this first, and the
            // tests run one at a time, so the row for the test's own queue is the newest one.
            Hosts.Rows("insert into arms.tbl_awssqsqueue (queuetype, subqueuetype, accesskey, secretkey, awsqueueendpoint, queuename) values ('LMS', 'Result', 'AKIDTEST', 'secret', @u, @n) returning id", ("u", url), ("n", name));
            return url;
        }

        static int Waiting(string url)
        {
            var a = sqs.GetQueueAttributes(url, new List<string> { "All" });
            // Visible plus in-flight messages, so a message that was received but not yet deleted
            // still counts. Zero therefore means every message was deleted, not just hidden by a
            // visibility timeout.
            return a.ApproximateNumberOfMessages + a.ApproximateNumberOfMessagesNotVisible;
        }

        static bool WaitFor(Func<bool> done, int seconds = 30)
        {
            // Polls every 300 ms until the deadline. The extra call after the loop catches a
            // condition that became true during the last sleep. With the default of 30 seconds
            // that is about 100 checks before false is returned.
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(300)) if (done()) return true;
            return done();
        }

        /// <summary>The operation's answer: a JSON string WCF serialised once more.</summary>
        static string Answer((int Status, string Body) r) { Assert.Equal(200, r.Status); return JsonConvert.DeserializeObject<string>(r.Body); }

        /// <summary>
        /// Body of one raw result in which only the exam id and roll number vary. For example,
        /// Raw("T1", "R1") gives RollNo "R1" and UserName "userR1", with fixed times and answers.
        /// </summary>
        static string Raw(string tid, string roll) => JsonConvert.SerializeObject(new
        {
            ExamUniqueID = tid, RollNo = roll, UserName = "user" + roll, Title = "Mock test", StartTime = "2026-12-01T10:00:00",
            EndTime = "2026-12-01T11:00:00", DOB = "2010-01-02", ExamDate = "2026-12-01", AttemptedQuestionsSequence = "1:A,2:B"
        });

        /// <summary>
        /// The unwrapped answer that Answer returns when an operation accepts its input.
        /// </summary>
        const string Ok = "{\"ResponseCode\":200,\"ResponseMessage\":\"Accepted\"}";

        [Fact]
        public void InsertMessageSendsTheResultToTheQueue()
        {
            var url = NewQueue(); var tid = "T" + Guid.NewGuid().ToString("N");
            // The first operation is given group g1. The V2 call below names no group, and the
            // last call uses a wrong token, so its R3 must not reach the queue.
            Assert.Equal(Ok, Answer(Hosts.Post(AR + "InsertMessageInExternalSQSQueue", "{\"MessageGroupId\":\"g1\",\"Data\":" + Raw(tid, "R1") + "}", "application/json", Hosts.MitevikHeader())));
            Assert.Equal(Ok, Answer(Hosts.Post(AR + "InsertMessageInExternalSQSQueueV2", "{\"Data\":" + Raw(tid, "R2") + "}", "application/json", Hosts.MitevikHeader())));
            Assert.Contains("401", Answer(Hosts.Post(AR + "InsertMessageInExternalSQSQueue", "{\"Data\":" + Raw(tid, "R3") + "}", "application/json", Hosts.MitevikHeader("wrong"))));

            // MessageGroupId is returned only when it is requested, and the check at the end of
            // this test needs it. Up to 10 messages are asked for, so both expected messages can
            // arrive in one receive.
            var got = sqs.ReceiveMessage(new ReceiveMessageRequest(url) { MaxNumberOfMessages = 10, AttributeNames = { "MessageGroupId" } }).Messages;
            // The roll numbers are sorted because the order across message groups is not fixed.
            // Exactly R1 and R2 also shows that the wrong-token call queued nothing.
            Assert.Equal(new[] { "R1", "R2" }, got.Select(m => (string)JObject.Parse(m.Body)["RollNo"]).OrderBy(x => x));
            Assert.All(got, m => Assert.Equal(tid, (string)JObject.Parse(m.Body)["ExamUniqueID"]));
            // The V2 call named no group, so the test expects the program to supply
            // ExternalResult, next to the caller's g1.
            Assert.Equal(new[] { "ExternalResult", "g1" }, got.Select(m => m.Attributes["MessageGroupId"]).OrderBy(x => x));
        }

        [Fact]
        public void FetchStoresQueuedResultsStartsScoringAndDeletesThem()
        {
            var url = NewQueue(); var tid = "T" + Guid.NewGuid().ToString("N");
            // The messages go straight into the queue without passing through the program, with
            // the same group so they are kept in order.
            foreach (var roll in new[] { "R1", "R2" }) sqs.SendMessage(new SendMessageRequest(url, Raw(tid, roll)) { MessageGroupId = "g" });
            // With ThreadCount=1, IsThreadAble=0 and waitTime=0, the test expects the rows to be
            // stored by the time the call returns, because they are read right after it without
            // WaitFor. Deletion (isDelete=1) and score-tool calls are awaited, since they may lag.
            Assert.Equal("{\"ResponseCode\":200,\"ResponseMessage\":\"Accepted\"}",
                Answer(Hosts.Get(AR + "FetchProcessResultFromAWSSQS?ThreadCount=1&MaxMessages=10&waitTime=0&VisibilityTimeout=0.5&ThreadSleep=5&IsThreadAble=0&isDelete=1")));

            var rows = Hosts.Rows("select rollno, batchid from arms.tbl_rawexternalresult where examuniqueid = @t order by rollno", ("t", tid));
            Assert.Equal(new[] { "R1", "R2" }, rows.Select(r => r["rollno"]));
            Assert.True(WaitFor(() => Waiting(url) == 0), "the handled messages were not deleted");
            // The batch id is read from the stored row, so each expected score-tool query ties the
            // call to that row, for example "BatchId=<batchid>&RollNumber=R1".
            foreach (var r in rows) Assert.True(WaitFor(() => Partner("scoretool").Contains("BatchId=" + r["batchid"] + "&RollNumber=" + r["rollno"])), "score tool not called for " + r["rollno"]);
        }

        [Fact]
        public void FetchV2StoresMarksAndDropsUnreadableMessages()
        {
            var url = NewQueue(); var tid = "T" + Guid.NewGuid().ToString("N");
            foreach (var roll in new[] { "R1", "R2" })
                sqs.SendMessage(new SendMessageRequest(url, JsonConvert.SerializeObject(new
                {
                    TestId = tid, RollNo = roll, Title = "Mock", StartTime = "2026-12-01T10:00:00", EndTime = "2026-12-01T11:00:00", TotalQuestions = 3,
                    TotalScore = 12, UserScore = 8, Percentage = 66.67, Source = "vendor", ExamDate = "2026-12-01",
                    SubjectMarks = new[] { new { Subject = "Maths", Marks = 8, totalMarks = 12, RightAnswer = "2", WrongAnswer = "1", BlankAnswer = "0", questionIds = "1,2,3" } },
                    lodWiseMarks = new[] { new { TypeOfQuestion = "Easy", TotalNoOfQuestion = 3, Maximum = 12, YourScore = 8, Subject = "Maths", SetName = "A" } }
                })) { MessageGroupId = "g" });
            // An unparsable body in the same group after the two valid results. Its text contains
            // the exam id, so it can be found again below.
            sqs.SendMessage(new SendMessageRequest(url, "{not json " + tid) { MessageGroupId = "g" });
            Assert.Equal("{\"ResponseCode\":200,\"ResponseMessage\":\"Accepted\"}",
                Answer(Hosts.Get(AR + "FetchProcessResultFromAWSSQSV2?ThreadCount=1&MaxMessages=10&waitTime=0&VisibilityTimeout=0.5&ThreadSleep=5&IsThreadAble=0&isDelete=1")));

            // One Maths row with marks 8 per valid message. The bad message adds no row.
            Assert.Equal(new object[] { "R1", "R2" }, Hosts.Rows("select rollno from arms.tbl_externalsubjectwisedata where tid = @t and subject = 'Maths' and marks = 8 order by rollno", ("t", tid)).Select(r => r["rollno"]));
            // Each valid message carries one difficulty entry, so two rows are expected.
            Assert.Equal(2, Hosts.Rows("select 1 from arms.tbl_externaldifficultydata where tid = @t", ("t", tid)).Count);
            // processed_on is set after the call returns, so the check polls.
            Assert.True(WaitFor(() => Hosts.Rows("select 1 from arms.tbl_externalresultmain where tid = @t and processed_on is not null", ("t", tid)).Count == 2), "results not processed");
            // The pattern has no % or _ (the GUID in "N" format is hex), so like matches only this
            // run's exact body. The test expects that body to be logged with the remark "Parsing
            // Failed".
            Assert.Equal("Parsing Failed", Hosts.Rows("select remarks from arms.tbl_externalresultsqsmessages where body like @b", ("b", "{not json " + tid))[0]["remarks"]);
            // The unreadable message must be deleted as well, otherwise Waiting would stay at 1.
            Assert.True(WaitFor(() => Waiting(url) == 0), "the handled messages were not deleted");
        }

        [Fact]
        public void ExamMasterIsMadeFromTheErp()
        {
            // The two master lookups below that go by date find these rows through the random exam
            // date, so rows from earlier runs, which share the campus and exam type, match them
            // only if the same day is drawn.
            var e = "E" + Guid.NewGuid().ToString("N").Substring(0, 8); var date = new DateTime(2030, 1, 1).AddDays(R.Next(14000)); var d = date.ToString("yyyy-MM-dd"); // the ERP query reads the year as two digits
            // Seeds campus, location, state, course and person rows plus two exam-master rows, T1
            // and T2. Persons e1 and e2 sit for rolls eR1 and eR2. Only person 1 gets an e-mail
            // address, so R2's EMAIL is expected to be null.
            Hosts.Rows(@"insert into oracle.ps_campus_tbl values ('KOT01', 'Kota Centre', 'A', 'LKOT'); insert into oracle.ps_location_tbl values ('LKOT', 'RJ', 'IND', 'A');
                insert into oracle.ps_state_tbl values ('RJ', 'IND', 'Rajasthan'); insert into oracle.ps_crse_catalog values (@e, 'Anthe Class 10');
                insert into oracle.ps_crse_offer values (@e, 'KOT01', 'ANTHE', 'SOM');
                insert into oracle.ps_aes_itemexam1 values (@e || '1', @e, 'ABKOT', '2610', @d::date, '10', @e || 'R1'), (@e || '2', @e, 'ABKOT', '2610', @d::date, '10', @e || 'R2');
                insert into oracle.ps_aes_person_tbl values (@e || '1', 'Ravi', 'Sita', null, 'GEN', 91.5, 'O+', null), (@e || '2', 'Om', 'Gita', null, 'OBC', 88, 'A+', null);
                insert into oracle.ps_names values (@e || '1', 'Asha', 'K', '2026-01-01'), (@e || '2', 'Bina', 'M', '2026-01-01');
                insert into oracle.ps_person values (@e || '1', '2010-01-02', 'Kota'), (@e || '2', '2010-03-04', 'Kota');
                insert into oracle.ps_pers_nid values (@e || '1', '9000000011', 'Y'), (@e || '2', '9000000012', 'Y');
                insert into oracle.ps_email_addresses values (@e || '1', 'asha@example.com', 'Y');
                insert into arms.tbl_externaltestmaster values (@e || 'T1', @d::date, 'KOT01', 'ANTHE', '2610', 'm', 'ERP', '1', 'ANTHE', '2026', '10'), (@e || 'T2', @d::date, 'KOT01', 'ANTHE', '2610', 'm', 'ERP', '1', 'ANTHE', '2026', '10');
                select 1", ("e", e), ("d", d));
            // The columns of masterdetails have mixed-case names, which PostgreSQL only matches
            // when they are quoted.
            List<Dictionary<string, object>> Master(string tid) => Hosts.Rows("select \"MASTERNAME\", \"ROLLNO\", \"NAME\", \"GFNAME\", \"EMAIL\", \"CENTRENAME\", \"Examdate\" from arms.masterdetails where \"TID\" = @t order by \"ROLLNO\"", ("t", tid));
            string Get(string op) => Answer(Hosts.Get(AR + op));
            const string Accepted = "{\"ResponseCode\":200,\"ResponseMessage\":\"Accepted\"}";

            // An empty RollNumber asks for every roll of the TID.
            Assert.Equal(Accepted, Get("CreateMasterDetails?TID=" + e + "T1&RollNumber="));
            var rows = Master(e + "T1");
            // NAME joins the first and last name from ps_names ("Asha" and "K" give "Asha K").
            // CENTRENAME comes from the campus, and Examdate comes back as the seeded date at
            // midnight.
            Assert.Equal(new object[] { e + "R1", "Asha K", "Ravi", "asha@example.com", "Kota Centre", date, e + "R2", "Bina M", "Om", null, "Kota Centre", date },
                rows.SelectMany(r => new[] { r["ROLLNO"], r["NAME"], r["GFNAME"], r["EMAIL"], r["CENTRENAME"], r["Examdate"] }));
            // Worked example: with e "E1a2b3c4d" and the date 2031-05-07, the expected name is
            // "ANTHE_SOM_888_10_2610_07052031_E1a2b3c4dT1".
            Assert.Equal("ANTHE_SOM_888_10_2610_" + date.ToString("ddMMyyyy") + "_" + e + "T1", rows[0]["MASTERNAME"]);

            // Changes person 1's e-mail address in the ERP data and overwrites R2's GFNAME in the
            // master, so each of the two calls below shows that it refreshed its own roll.
            Hosts.Rows("update oracle.ps_email_addresses set email_addr = 'asha.new@example.com' where emplid = @e || '1'; update arms.masterdetails set \"GFNAME\" = 'dummy' where \"ROLLNO\" = @e || 'R2'; select 1", ("e", e));
            Assert.Equal(Accepted, Get("CreateMasterDetails?TID=" + e + "T1&RollNumber=" + e + "R1"));
            Assert.Equal(Accepted, Get("UpdateDummyMasterFromERPExt?examdate=" + d + "&MasterName=x&TID=" + e + "T1&rollno=" + e + "R2"));
            rows = Master(e + "T1");
            Assert.Equal(new object[] { "asha.new@example.com", "Om" }, new[] { rows[0]["EMAIL"], rows[1]["GFNAME"] });

            // T2 is filled by exam date and TID. T3 has no exam-master row: the V2 operation gets
            // campus, type, term and the other fields from its query string instead.
            Assert.Equal(Accepted, Get("FetchMasterFromERP_TB?examdate=" + d + "&TID=" + e + "T2&RollNo="));
            Assert.Equal(Accepted, Get("CreateMasterDetailsV2?fromDate=" + d + "&campus=KOT01&examType=ANTHE&term=2610&masterName=x&masterFrom=ERP&stream=1&erptype=ANTHE&session=2026&Class=10&TID=" + e + "T3"));
            foreach (var tid in new[] { e + "T2", e + "T3" }) Assert.Equal(new object[] { e + "R1", e + "R2" }, Master(tid).Select(r => r["ROLLNO"]));
            // T9 has no exam-master row. The call still answers Accepted but writes no master
            // rows.
            Assert.Equal(Accepted, Get("CreateMasterDetails?TID=" + e + "T9&RollNumber="));
            Assert.Empty(Master(e + "T9"));
        }

        [Fact]
        public void CrmExamRegistrationsReachTheMastersAndResults()
        {
            var r = "SF" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var c = new System.Net.WebClient())
            {
                c.Headers["Content-Type"] = "application/x-www-form-urlencoded";
                // The partner host issues a bearer token for a form-encoded password grant. The
                // token authorises the record creations that follow.
                var token = (string)JObject.Parse(c.UploadString(PartnerRoot + "crm/services/oauth2/token", "grant_type=password&client_id=tests&username=tests&password=p"))["access_token"];
                foreach (var n in new[] { "1", "2" })
                {
                    c.Headers["Content-Type"] = "application/json"; c.Headers["Authorization"] = "Bearer " + token;
                    // Two exam registrations. Roll n is born on "2010-01-0" + n, so this works
                    // only for one-digit n.
                    c.UploadString(PartnerRoot + "crm/services/data/v52.0/sobjects/EVTELIO_Exam_Registration__c", JsonConvert.SerializeObject(new Dictionary<string, string> {
                        ["EVTELIO_Roll_No__c"] = r + n, ["NAME"] = "Student " + n, ["EVTELIO_Initial_Fathers_Name__c"] = "Father " + n, ["EVTELIO_Birth_Date__c"] = "2010-01-0" + n,
                        ["EVTELIO_Date_of_Exam__c"] = "2026-11-15", ["EVTELIO_PSID__c"] = "PS" + n, ["EVTELIO_Branch_Code__c"] = "KOT01" }));
                }
            }
            // Posts a JSON array of {Rollno, Examdate: ""}, one element per roll given.
            string Call(string op, params string[] rolls) => Answer(Hosts.Post(AR + op, JsonConvert.SerializeObject(rolls.Select(x => new { Rollno = x, Examdate = "" })), "application/json", Hosts.MitevikHeader()));
            // Ordered by ROLLNO and then MasterFrom, so a roll's SF row comes before its SF-Anthe
            // row.
            List<Dictionary<string, object>> Master() => Hosts.Rows("select \"ROLLNO\", \"NAME\", \"GFNAME\", \"PSID\", \"Examdate\", \"MasterFrom\" from arms.masterdetails where \"ROLLNO\" like @r order by 1, 6", ("r", r + "%"));
            Assert.Equal("success", Call("CreateExternalMasterFromSF", r + "1", r + "2"));
            Assert.Equal("success", Call("CreateExternalMasterFromSFAnthe", r + "1"));
            // Roll 1 was sent to both operations and gets two master rows; roll 2 gets only the SF
            // row.
            Assert.Equal(new[] { r + "1 Student 1 Father 1 PS1 2026-11-15 SF", r + "1 Student 1 Father 1 PS1 2026-11-15 SF-Anthe", r + "2 Student 2 Father 2 PS2 2026-11-15 SF" },
                Master().Select(m => string.Join(" ", m["ROLLNO"], m["NAME"], m["GFNAME"], m["PSID"], ((DateTime)m["Examdate"]).ToString("yyyy-MM-dd"), m["MasterFrom"])));
            // Overwrites roll 2's master name and adds a stale raw result for roll 1, so each
            // update operation below has something to correct.
            Hosts.Rows("update arms.masterdetails set \"NAME\" = 'dummy' where \"ROLLNO\" = @r || '2'; insert into arms.tbl_rawexternalresult (examuniqueid, rollno, firstname) values ('X', @r || '1', 'old'); select 1", ("r", r));
            Assert.Equal("success", Call("UpdateDummyMasterFromSF", r + "2"));
            // By the ordering of Master, the last row is roll 2's only row.
            Assert.Equal("Student 2", Master().Last()["NAME"]);
            Assert.Equal("success", Call("UpdateExamDetailsFromSF", r + "1"));
            Assert.Equal(new object[] { "Student 1", "PS1" }, Hosts.Rows("select firstname, psid from arms.tbl_rawexternalresult where rollno = @r || '1'", ("r", r)).Single().Values);
            // A roll with no registration gives this answer instead of "success".
            Assert.Equal("Master Data Not Found in SF", Call("CreateExternalMasterFromSF", "none" + r));
        }

        [Fact]
        public void BulkResultsAreLoadedAndScoredPerSection()
        {
            var tid = "T" + Guid.NewGuid().ToString("N");
            // Two pattern rows split questions 1–3 and 4–6 between subjects 11 and 12, as the
            // expected marks below show.
            Hosts.Rows("insert into arms.tbl_externaltestpattern values (@t, 1, 1, 3, 11, 1, 4, 1), (@t, 1, 4, 6, 12, 2, 4, 1) returning tid", ("t", tid));
            // R1 sends its own UserScore and PhysicsScore. R2 sends only the question lists.
            var body = JsonConvert.SerializeObject(new { Result = new object[] {
                new { TID = tid, RollNo = "R1", StartTime = "2026-12-01T10:00:00", EndTime = "2026-12-01T11:00:00", TotalQuestions = 6, CorrectQuestions = "1,2,5", IncorrectQuestions = "3", SkippedQuestions = "4,6", UserScore = 11, PhysicsScore = 7 },
                new { TID = tid, RollNo = "R2", StartTime = "2026-12-01T10:00:00", EndTime = "2026-12-01T11:00:00", TotalQuestions = 6, CorrectQuestions = "4,5,6", IncorrectQuestions = "", SkippedQuestions = "1,2,3" } } });
            Assert.Equal("{\"ResponseCode\":200,\"ResponseMessage\":\"Accepted\"}", Answer(Hosts.Post(AR + "PushExternalResultTB", body, "application/json", Hosts.MitevikHeader())));
            var rows = Hosts.Rows("select \"RollNo\", \"UserScore\", \"BatchId\", processed_on from arms.externalresults where \"TID\" = @t order by \"RollNo\"", ("t", tid));
            Assert.Equal(new object[] { "R1", "R2" }, rows.Select(r => r["RollNo"]));
            // The user score supplied in the body is stored unchanged, as a decimal.
            Assert.Equal(11m, rows[0]["UserScore"]);
            Assert.All(rows, r => Assert.NotNull(r["processed_on"]));
            // Both results of one push share a single batch id.
            Assert.Single(rows.Select(r => r["BatchId"]).Distinct());
            var marks = Hosts.Rows("select rollno, subjectid, rightanswer, wronganswer, blankanswer, marks from arms.tbl_testrecorddetails where tid = @t order by rollno, subjectid", ("t", tid));
            // The expected marks fit 4 per right answer and 1 off per wrong one. R1 has 1 and 2
            // right and 3 wrong in questions 1–3, so 2×4−1 = 7. Question 5 right gives 4 in the
            // second section, and 7+4 matches R1's UserScore of 11. R2 has 4, 5 and 6 right, so
            // 12.
            Assert.Equal(new object[] { "R1", 11, "1,2", "3", "", 7m, "R1", 12, "5", "", "4,6", 4m, "R2", 11, "", "", "1,2,3", 0m, "R2", 12, "4,5,6", "", "", 12m },
                marks.SelectMany(m => new[] { m["rollno"], m["subjectid"], m["rightanswer"], m["wronganswer"], m["blankanswer"], m["marks"] }));
            // Truncated JSON is answered 405 InvalidInput rather than as a server error.
            Assert.Equal("{\"ResponseCode\":405,\"ResponseMessage\":\"InvalidInput\"}", Answer(Hosts.Post(AR + "PushExternalResultTB", "{\"Result\":", "application/json", Hosts.MitevikHeader())));
        }

        [Fact]
        public void QuizReportIsPulledIntoTheResults()
        {
            var nid = "Q" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var c = new System.Net.WebClient())
                foreach (var user in new[] { "2026042", "20260000001x", "20260000002y" })
                {
                    c.Headers["Content-Type"] = "application/json";
                    c.UploadString(PartnerRoot + "tb/quiz/" + nid + "/attempts", JsonConvert.SerializeObject(new Dictionary<string, string> {
                        ["Title"] = "Mock", ["User Name"] = user, ["Start Time"] = "2026-12-01 10:00:00", ["End Time"] = "2026-12-01 11:00:00",
                        ["Total Questions"] = "6", ["Total Correct Questions"] = "3", ["User Score"] = "11", ["Physics - Score"] = "7", ["LogicalReasoning - Score"] = "4" }));
                }
            // A cutoff five minutes in the past, in Unix seconds.
            var since = DateTimeOffset.UtcNow.AddMinutes(-5).ToUnixTimeSeconds();
            // A cutoff 55 minutes in the future finds no attempts, so nothing is loaded.
            Assert.Equal("No Data found", Answer(Hosts.Get(AR + "CallTBResultAPI?nid=" + nid + "&accessToken=x&timespan=" + (since + 3600))));
            Assert.Equal("Success", Answer(Hosts.Get(AR + "CallTBResultAPI?nid=" + nid + "&accessToken=x&timespan=" + since)));
            var rows = Hosts.Rows("select \"RollNo\", \"PSID\", \"UserScore\", \"PhysicsScore\", \"LogicalReasoningScore\", \"Source\" from arms.externalresults where \"TID\" = @n order by \"RollNo\"", ("n", nid));
            // Rows are in text order of RollNo: "T20260000001" and "T20260000002" sort before
            // "T2026042" because '0' comes before '4' at the sixth character.
            Assert.Equal(new object[] { "T20260000001", "20260000001", 11m, 7m, 4m, "TB", "T20260000002", "20260000002", 11m, 7m, 4m, "TB", "T2026042", "2026042", 11m, 7m, 4m, "TB" },
                rows.SelectMany(r => r.Values));
        }

        [Fact]
        public void RawResultsArePushedStoredAndScored()
        {
            var tid = "T" + Guid.NewGuid().ToString("N");
            Assert.Equal(Ok, Answer(Hosts.Post(AR + "PushRawExternalResult", Raw(tid, "R1"), "application/json", Hosts.MitevikHeader())));
            Assert.Equal(Ok, Answer(Hosts.Post(AR + "PushRawExternalResult", Raw(tid, "R2"), "application/json", Hosts.MitevikHeader())));
            // R2 is pushed a second time. The query below still expects exactly one R2 row.
            Assert.Equal(Ok, Answer(Hosts.Post(AR + "PushRawExternalResult", Raw(tid, "R2"), "application/json", Hosts.MitevikHeader())));
            var rows = Hosts.Rows("select rollno, batchid, dob from arms.tbl_rawexternalresult where examuniqueid = @t order by rollno", ("t", tid));
            Assert.Equal(new object[] { "R1", "R2" }, rows.Select(r => r["rollno"]));
            foreach (var r in rows) Assert.True(WaitFor(() => Partner("scoretool").Contains("BatchId=" + r["batchid"] + "&RollNumber=" + r["rollno"])), "score tool not called for " + r["rollno"]);
            // A body that cannot be parsed is answered 405 InvalidInput.
            Assert.Equal("{\"ResponseCode\":405,\"ResponseMessage\":\"InvalidInput\"}", Answer(Hosts.Post(AR + "PushRawExternalResult", "{not json", "application/json", Hosts.MitevikHeader())));

            // A second exam id, so the rows of the next operation cannot mix with the raw results
            // above.
            var tid2 = "T" + Guid.NewGuid().ToString("N");
            foreach (var roll in new[] { "R1", "R2" })
                Assert.Equal("success", Answer(Hosts.Post(AR + "ProcessExternalResultNew", JsonConvert.SerializeObject(new
                {
                    TestId = tid2, RollNo = roll, Title = "Mock", StartTime = "2026-12-01T10:00:00", EndTime = "2026-12-01T11:00:00", TotalQuestions = 3, TotalScore = 12,
                    UserScore = 9, Percentage = 75, Source = "vendor", SubjectMarks = new[] { new { Subject = "Physics", Marks = 9, totalMarks = 12, RightAnswer = "3" } },
                    lodWiseMarks = new[] { new { TypeOfQuestion = "Hard", TotalNoOfQuestion = 3, Maximum = 12, YourScore = 9, Subject = "Physics" } }
                }), "application/json", Hosts.MitevikHeader())));
            // Both results are expected with score 9 and a processed_on time that is set later, so
            // the check polls.
            Assert.True(WaitFor(() => Hosts.Rows("select 1 from arms.tbl_externalresultmain where tid = @t and userscore = 9 and processed_on is not null", ("t", tid2)).Count == 2));
            Assert.Equal(2, Hosts.Rows("select 1 from arms.tbl_externalsubjectwisedata where tid = @t and subject = 'Physics' and rightanswer = 3", ("t", tid2)).Count);
            // This operation answers an unparsable body with "parseError" rather than a response
            // code.
            Assert.Equal("parseError", Answer(Hosts.Post(AR + "ProcessExternalResultNew", "{not json", "application/json", Hosts.MitevikHeader())));
        }

        [Fact]
        public void DeleteMessageRemovesItByReceiptHandle()
        {
            var url = NewQueue();
            // Each message is put in its own group.
            foreach (var roll in new[] { "R1", "R2" }) sqs.SendMessage(new SendMessageRequest(url, Raw("T", roll)) { MessageGroupId = roll });
            // The long visibility timeout keeps both messages hidden for the rest of the test.
            // Waiting still counts hidden messages, so a count of 0 later can only come from
            // deletion.
            var got = sqs.ReceiveMessage(new ReceiveMessageRequest(url) { MaxNumberOfMessages = 10, VisibilityTimeout = 600 }).Messages;
            Assert.Equal(2, got.Count);
            // The anonymous object takes its property names, ReceiptHandle and MessageId, from the
            // Message it is given.
            string Delete(string op, Message m) => Answer(Hosts.Post(AR + op, JsonConvert.SerializeObject(new { m.ReceiptHandle, m.MessageId }), "application/json", Hosts.MitevikHeader()));
            Assert.Equal("success", Delete("DeleteMessageFromExternalAWSSQSQueue", got[0]));
            Assert.Equal("success", Delete("DeleteMessageFromExternalAWSSQSQueueV2", got[1]));
            Assert.Equal(0, Waiting(url));
            // A receipt handle the queue does not know is answered with that error name.
            Assert.Equal("ReceiptHandleIsInvalid", Delete("DeleteMessageFromExternalAWSSQSQueue", new Message { ReceiptHandle = "no-such-handle", MessageId = "x" }));
        }

        [Fact]
        public void AttributesDescribeTheResultQueue()
        {
            var url = NewQueue();
            foreach (var roll in new[] { "R1", "R2" }) sqs.SendMessage(new SendMessageRequest(url, Raw("T", roll)) { MessageGroupId = roll });
            foreach (var op in new[] { "GetExternalAWSSQSAttributes", "GetExternalAWSSQSAttributesV2" })
            {
                var a = JObject.Parse(Answer(Hosts.Get(AR + op)));
                // The last path segment of the queue URL is the queue name, and the ARN ends with
                // that name.
                Assert.EndsWith(url.Split('/').Last(), (string)a["QueueARN"]);
                // The count matches only if the operation reads the newest LMS/Result queue, the
                // one this test just filled.
                Assert.Equal(2, (int)a["ApproximateNumberOfMessages"]);
            }
        }

        static StackExchange.Redis.IDatabase Redis => redis.Value.GetDatabase();
        /// <summary>
        /// Lazy, so the connection is made on first use.
        /// </summary>
        static readonly Lazy<StackExchange.Redis.ConnectionMultiplexer> redis = new Lazy<StackExchange.Redis.ConnectionMultiplexer>(() => StackExchange.Redis.ConnectionMultiplexer.Connect("127.0.0.1:6379,allowAdmin=true"));
        /// <summary>
        /// URL-encoded form of "[Anthe].[USP_GetResultDataForRedis]", placed in the query string as
        /// it stands.
        /// </summary>
        const string ResultEntity = "%5BAnthe%5D.%5BUSP_GetResultDataForRedis%5D";

        /// <summary>Two published results of a new test, roll numbers unique to this run.</summary>
        static (string TestRecId, string Roll) SeedResults()
        {
            // The roll is a base, and the two students are roll + "1" and roll + "2".
            var t = "TR" + Guid.NewGuid().ToString("N"); var roll = "R" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The two dates of birth, 2010-01-02 and 2010-03-04, appear in the cache keys as
            // "_2010/01/02" and "_2010/03/04".
            Hosts.Rows("insert into anthe.tbl_antheresult (testrecid, srno, centername, rollno, name, fname, dob, rank, displayremarks, staterank, psid, templatedatahtml, classstudying, status) values " +
                "(@t, 1, 'Centre A', @r || '1', 'Asha', 'Ravi', '2010-01-02', 1, 'Qualified', 3, 'PS1', '<b>1</b>', '10', 'Pass'), (@t, 2, 'Centre A', @r || '2', 'Bina', 'Om', '2010-03-04', 2, 'Qualified', 5, 'PS2', '<b>2</b>', '10', 'Pass') returning srno", ("t", t), ("r", roll));
            return (t, roll);
        }

        /// <summary>
        /// Syncs the results of one test under the prefix "Result", keyed by rollno.
        /// </summary>
        static string SyncV2(string t) => Answer(Hosts.Get(AR + "SyncDataAllRestAntheV2?accessToken=x&prefix=Result&keyVal=rollno&entityName=" + ResultEntity + "&testRecId=" + t + "&queryType=R&examStreamClass="));

        [Fact]
        public void SyncV2CachesEachResultInRedisAndRecordsTheKeys()
        {
            var (t, roll) = SeedResults();
            Assert.Equal("success", SyncV2(t));
            // Key = prefix + roll number + "_" + date of birth with slashes. For example, roll
            // "Rabc" gives "ResultRabc1_2010/01/02".
            var keys = new[] { "Result" + roll + "1_2010/01/02", "Result" + roll + "2_2010/03/04" };
            Assert.True(WaitFor(() => keys.All(k => Redis.KeyExists(k))), "the worker thread did not write the keys");
            var cached = JObject.Parse(Redis.ListRange(keys[1], 0, -1).Single());
            // Each key holds a one-element list with the student's JSON. Rank comes back as a
            // number and is read as a double.
            Assert.Equal(("Bina", 2.0, "Qualified"), ((string)cached["Name"], (double)cached["Rank"], (string)cached["DisplayRemarks"]));
            Assert.True(WaitFor(() => Hosts.Rows("select rediskey from anthe.tbl_antheresultrediskeys where testrecid = @t", ("t", t)).Count == 2));
            // The recorded keys must be exactly the two written above, in text order.
            Assert.Equal(keys, Hosts.Rows("select rediskey from anthe.tbl_antheresultrediskeys where testrecid = @t and prefix = 'Result' order by rediskey", ("t", t)).Select(r => (string)r["rediskey"]));
        }

        [Fact]
        public void DeleteV2RemovesTheRecordedKeys()
        {
            foreach (var op in new[] { "DeleteKeyFromRedisRestAntheV2", "DeleteKeyFromRedisRestAntheV2_MultiThread" })
            {
                // Each operation gets its own test and keys, so the first pass cannot affect the
                // second.
                var (t, roll) = SeedResults(); SyncV2(t);
                Assert.True(WaitFor(() => Hosts.Rows("select 1 from anthe.tbl_antheresultrediskeys where testrecid = @t", ("t", t)).Count == 2));
                // A wrong token is refused with 401, and the check right after it shows the key is
                // still there.
                Assert.Contains("401", Answer(Hosts.Post(AR + op + "?accessToken=x&TestRecId=" + t + "&prefix=Result", "", "application/json", Hosts.MitevikHeader("wrong"))));
                Assert.True(Redis.KeyExists("Result" + roll + "1_2010/01/02"));
                Assert.Equal("success", Answer(Hosts.Post(AR + op + "?accessToken=x&TestRecId=" + t + "&prefix=Result", "", "application/json", Hosts.MitevikHeader())));
                Assert.False(Redis.KeyExists("Result" + roll + "1_2010/01/02") || Redis.KeyExists("Result" + roll + "2_2010/03/04"), op);
                // Both operations remove the Redis keys. The test expects only the MultiThread
                // variant to remove the recorded key rows as well.
                Assert.Equal(op.EndsWith("MultiThread") ? 0 : 2, Hosts.Rows("select 1 from anthe.tbl_antheresultrediskeys where testrecid = @t", ("t", t)).Count);
            }
        }

        [Fact]
        public void CountV2ReportsTheCachedKeys()
        {
            var (t, roll) = SeedResults(); SyncV2(t);
            Assert.True(WaitFor(() => Hosts.Rows("select 1 from anthe.tbl_antheresultrediskeys where testrecid = @t", ("t", t)).Count == 2));
            var q = "accessToken=x&pattern=Result" + roll + "*&testrecid=" + t + "&prefix=Result";
            // These count operations return the number as the raw body, not as a wrapped JSON
            // string, so the whole response is compared without Answer.
            Assert.Equal((200, "2"), Hosts.Get(AR + "GetRedisKeysPatternCountRestV2?accessToken=x&Pattern=Result" + roll + "*"));
            Assert.Equal((200, "2"), Hosts.Get(AR + "GetRedisKeysCountByTestRecIdV2?" + q));
            Assert.Equal((200, "2"), Hosts.Get(AR + "GetRedisKeysCountByTestRecIdV2_Test?host=127.0.0.1:6379&" + q));
            Redis.KeyDelete("Result" + roll + "1_2010/01/02");
            // After one key is deleted straight in Redis the count drops to 1, although both key
            // rows are still recorded: the count follows the keys that exist.
            Assert.Equal((200, "1"), Hosts.Get(AR + "GetRedisKeysCountByTestRecIdV2?" + q));
            // The same test under another prefix has no keys, so the count is 0.
            Assert.Equal((200, "0"), Hosts.Get(AR + "GetRedisKeysCountByTestRecIdV2?accessToken=x&pattern=Result" + roll + "*&testrecid=" + t + "&prefix=Other"));
        }

        /// <summary>
        /// Like SyncV2, but the operation and token can be chosen; the token defaults to "tok".
        /// </summary>
        static string Sync(string op, string t, string token = "tok") => Answer(Hosts.Get(AR + op + "?accessToken=" + token + "&prefix=Result&keyVal=rollno&entityName=" + ResultEntity + "&testRecId=" + t + "&queryType=R&examStreamClass="));

        [Fact]
        public void SyncThroughTheResultCacheApiCachesTheResults()
        {
            var (t, roll) = SeedResults();
            // The answer nests a JSON string under SyncDataAllRest_JsonResult, so it is parsed
            // twice. This operation writes keys without the prefix, such as roll + "1_2010/01/02".
            var v1 = JObject.Parse(JObject.Parse(Sync("SyncDataAllRest", t))["SyncDataAllRest_JsonResult"].ToString());
            Assert.Equal((true, 2), ((bool)v1["isSuccess"], (int)v1["count"]));
            Assert.Equal("Asha", (string)JObject.Parse(Redis.ListRange(roll + "1_2010/01/02", 0, -1).Single())["Name"]);
            Assert.Equal("success", Sync("SyncDataAllRestAnthe", t));
            Assert.Equal(new[] { "Result" + roll + "1_2010/01/02", "Result" + roll + "2_2010/03/04" }, Hosts.Rows("select rediskey from anthe.tbl_antheresultrediskeys where testrecid = @t order by rediskey", ("t", t)).Select(r => (string)r["rediskey"]));
            Assert.True(Redis.KeyExists("Result" + roll + "2_2010/03/04"));
            var (t2, roll2) = SeedResults();
            // An empty token still gets "success", but neither a key nor a key row may appear.
            Assert.Equal("success", Sync("SyncDataAllRestAnthe", t2, ""));
            Assert.False(Redis.KeyExists("Result" + roll2 + "1_2010/01/02"), "the cache API refuses a call without its token");
            Assert.Empty(Hosts.Rows("select 1 from anthe.tbl_antheresultrediskeys where testrecid = @t", ("t", t2)));
        }

        [Fact]
        public void CountAndDeleteThroughTheResultCacheApi()
        {
            var (t, roll) = SeedResults(); Sync("SyncDataAllRest", t); Sync("SyncDataAllRestAnthe", t);
            // After both syncs each student has two keys, one with the prefix and one without, so
            // four match *roll*.
            Assert.Equal((200, "4"), Hosts.Get(AR + "GetRedisKeysPatternCountRest?accessToken=tok&Pattern=*" + roll + "*"));
            Assert.Equal((200, "2"), Hosts.Get(AR + "GetRedisKeysCountByTestRecId?accessToken=tok&pattern=Result" + roll + "*&testrecid=" + t + "&prefix=Result"));
            // Removes only the two Result-prefixed keys, leaving the two written by
            // SyncDataAllRest.
            Assert.Equal("success", Answer(Hosts.Post(AR + "DeleteKeyFromRedisRestAnthe?accessToken=tok&TestRecId=" + t + "&prefix=Result", "", "application/json", Hosts.MitevikHeader())));
            Assert.Equal((200, "2"), Hosts.Get(AR + "GetRedisKeysPatternCountRest?accessToken=tok&Pattern=*" + roll + "*"));
            // The date of birth is given as 2010-01-02, while the key holds 2010/01/02. The answer
            // reports one key deleted.
            Assert.Equal("{\"DeleteKeyFromRedis_ExtResult\":1}", Answer(Hosts.Post(AR + "DeleteKeyFromRedisRest?accessToken=tok&TID=" + t + "&rollno=" + roll + "1&dob=2010-01-02", "", "application/json", Hosts.MitevikHeader())));
            Assert.Equal(new[] { roll + "2_2010/03/04" }, Redis.Multiplexer.GetServer("127.0.0.1:6379").Keys(pattern: "*" + roll + "*").Select(k => (string)k));
        }

        [Fact]
        public void ExamRegistrationsFromTheLeadPlatformAreStored()
        {
            var pa = Guid.NewGuid().ToString("N");
            // Pushes one exam registration as JSON and returns the unwrapped answer.
            string Push(object er) => Answer(Hosts.Post(AR + "PushERDataToScoretool", JsonConvert.SerializeObject(er), "application/json", Hosts.MitevikHeader()));
            foreach (var n in new[] { "1", "2" })
            {
                var answer = Push(new Dictionary<string, string> { ["ProspectActivityId"] = pa + n, ["ProspectId"] = "p" + n, ["mx_EVTELIO_PS_ID"] = "PS" + n,
                    ["mx_Custom_5~mx_CustomObject_24"] = "R" + n, ["mx_Custom_3~mx_CustomObject_17"] = "Student " + n, ["mx_Custom_2~mx_CustomObject_26"] = "2026-12-01" });
                // Takes the text after "RequestId : " and strips the trailing quote and brace. For
                // example, an answer ending in `RequestId : abc"}` gives "abc". Split throws if
                // the marker is missing.
                var requestId = answer.Split(new[] { "RequestId : " }, StringSplitOptions.None)[1].TrimEnd('"', '}');
                Assert.StartsWith("{\"ResponseCode\":200", answer);
                Assert.Equal("Request Accepted", Hosts.Rows("select status from arms.tbl_lsqerdatarequestlogs where requestid = @r", ("r", requestId)).Single()["status"]);
            }
            // The prospect activity ids end in "1" and "2", so ordering by them lists student 1
            // first.
            Assert.Equal(new object[] { "R1", "Student 1", "PS1", "R2", "Student 2", "PS2" },
                Hosts.Rows("select rollnumber, name, psid from arms.tbl_examregistrationfromlsq where prospectactivityid like @p order by prospectactivityid", ("p", pa + "%")).SelectMany(r => r.Values));
            // A registration with none of the expected fields is answered 501 Failed.
            Assert.Equal("{\"ResponseCode\":501,\"ResponseMessage\":\"Failed\"}", Push(new { ProspectId = "p3" }));
        }

        /// <summary>A lead on the lead platform stand-in with this phone number; returns its ProspectID.</summary>
        static string Lead(string phone)
        {
            using (var c = new System.Net.WebClient())
            {
                c.Headers["Content-Type"] = "application/json";
                // Creates a lead whose Phone is the given number and returns the id that comes
                // back under Message.Id.
                return (string)JObject.Parse(c.UploadString(PartnerRoot + "lsq/v2/LeadManagement.svc/Lead.Create?accessKey=k&secretKey=s", "[{\"Attribute\":\"Phone\",\"Value\":\"" + phone + "\"}]"))["Message"]["Id"];
            }
        }

        [Fact]
        public void ResultsArePushedToTheLeadPlatformAndCounted()
        {
            // The phone number is random, so each run gets its own lead.
            var (t, roll) = SeedResults(); var lead = Lead("9" + R.Next(100000000, 999999999));
            // Links only roll 1 of the seeded results to the lead, under activity id "er-" + t, so
            // exactly one push row is expected.
            Hosts.Post(AR + "PushERDataToScoretool", JsonConvert.SerializeObject(new Dictionary<string, string> { ["ProspectActivityId"] = "er-" + t, ["ProspectId"] = lead, ["mx_Custom_5~mx_CustomObject_24"] = roll + "1" }), "application/json", Hosts.MitevikHeader());
            string Push() => Answer(Hosts.Post("Service1.svc/api/LSQ/PushResultToLS", JsonConvert.SerializeObject(new { TestRecId = t }), "application/json", Hosts.MitevikHeader()));
            Assert.Equal("{\"ResponseCode\":200,\"ResponseMessage\":\"Request Completed\"}", Push());
            var pushed = Hosts.Rows("select rollnumber, activityid, message, isupdated from arms.tbl_lsqresultpush where testrecid = @t", ("t", t));
            Assert.Equal(new object[] { roll + "1", "Success", false }, new[] { pushed.Single()["rollnumber"], pushed[0]["message"], pushed[0]["isupdated"] });
            // The log holds every call the host received, across tests, so the last Create call is
            // taken.
            var created = JArray.Parse(Partner("lsq")).Last(e => (string)e["path"] == "/lsq/v2/OpportunityActivity.svc/Create");
            var body = JObject.Parse((string)created["body"]);
            Assert.Equal((lead, "er-" + t, 211), ((string)body["RelatedProspectId"], (string)body["RelatedOpportunityId"], (int)body["ActivityEvent"]));
            Assert.Contains(body["Fields"], f => (string)f["SchemaName"] == "mx_Custom_28" && (string)f["Value"] == t);
            // Changes the remarks so that the second push has to update the activity instead of
            // creating one.
            Hosts.Rows("update anthe.tbl_antheresult set displayremarks = 'Revised' where testrecid = @t returning srno", ("t", t));
            Assert.Equal("{\"ResponseCode\":200,\"ResponseMessage\":\"Request Completed\"}", Push());
            // The same push row is now marked updated instead of a second row being added.
            Assert.Equal(true, Hosts.Rows("select isupdated from arms.tbl_lsqresultpush where testrecid = @t", ("t", t)).Single()["isupdated"]);
            Assert.Contains("Revised", (string)JArray.Parse(Partner("lsq")).Last(e => (string)e["path"] == "/lsq/v2/OpportunityActivity.svc/Update")["body"]);
            Assert.Equal("1", Answer(Hosts.Get("Service1.svc/api/LSQ/GetResultCountFromLSQ?testRecId=" + t)));
            Assert.Equal("0", Answer(Hosts.Get("Service1.svc/api/LSQ/GetResultCountFromLSQ?testRecId=none-" + t)));
            Assert.Equal("", Answer(Hosts.Get("Service1.svc/api/LSQ/TestLSQMethod")));
            Assert.Contains("548639250050", (string)JArray.Parse(Partner("lsq")).Last(e => ((string)e["path"]).EndsWith("BySearchParameter"))["body"]);
            // A wrong token is refused with 401.
            Assert.Contains("401", Answer(Hosts.Post("Service1.svc/api/LSQ/PushResultToLS", "{}", "application/json", Hosts.MitevikHeader("wrong"))));
        }

        [Fact]
        public void ScholarshipResultBecomesALeadActivity()
        {
            var phone = "9" + R.Next(100000000, 999999999); var lead = Lead(phone);
            // The answer is JSON encoded as a string twice, so it is decoded once by Answer and
            // once more here.
            string Call(string mobile, string psid) => JsonConvert.DeserializeObject<string>(Answer(Hosts.Get("Service1.svc/api/LS/UpdateScholarshipResultInLS?MobileNumber=" + mobile + "&PSID=" + psid +
                "&Type=Scholar&Eligible_Scholarship=Yes&Percentage=90&Centre_Name=Kota&Concession_Information=50&Display_Remarks=Qualified&Stream_Rank=4")));
            // Two PSIDs for the same phone number: each call must create its own activity on the
            // lead that the number matches.
            foreach (var psid in new[] { "PS" + phone + "a", "PS" + phone + "b" })
            {
                var answer = JObject.Parse(Call(phone, psid));
                Assert.Equal("Success", (string)answer["Status"]);
                var sent = JArray.Parse(Partner("lsq")).Last(e => (string)e["path"] == "/lsq/v2/ProspectActivity.svc/Create");
                Assert.Equal((lead, 212), ((string)JObject.Parse((string)sent["body"])["RelatedProspectId"], (int)JObject.Parse((string)sent["body"])["ActivityEvent"]));
                Assert.Contains(psid, (string)sent["body"]);
            }
            // A number with a leading "1" matches no lead, and the answer has Status "Error".
            Assert.Equal("Error", (string)JObject.Parse(Call("1" + phone, "PSX"))["Status"]);
        }

        [Fact]
        public void ErpOrdersBecomeLeadActivitiesWithTheirSalesOfficer()
        {
            var order = "ORD" + Guid.NewGuid().ToString("N").Substring(0, 10); var phones = new[] { "8" + R.Next(100000000, 999999999), "7" + R.Next(100000000, 999999999) };
            var leads = phones.Select(Lead).ToArray();
            using (var c = new System.Net.WebClient())
            {
                c.Headers["Content-Type"] = "application/x-www-form-urlencoded";
                var token = (string)JObject.Parse(c.UploadString(PartnerRoot + "crm/services/oauth2/token", "grant_type=password&client_id=tests&username=tests&password=p"))["access_token"];
                c.Headers["Content-Type"] = "application/json"; c.Headers["Authorization"] = "Bearer " + token;
                // Only order 1 is linked to a sales officer id in the CRM.
                c.UploadString(PartnerRoot + "crm/services/data/v52.0/sobjects/EVTELIO_Application__c", "{\"EVTELIO_Order_ID__c\":\"" + order + "1\",\"MKPersonEmplID__c\":\"EMP42\"}");
            }
            var orders = new[] { new { StudentName = "Asha", OrderID = order + "1", PSID = "PS1", PhoneNumber = phones[0], FinalAmount = "1000" },
                new { StudentName = "Bina", OrderID = order + "2", PSID = "PS2", PhoneNumber = phones[1], FinalAmount = "2000" },
                new { StudentName = "Nobody", OrderID = order + "3", PSID = "PS3", PhoneNumber = "1" + phones[0], FinalAmount = "0" } };
            Assert.Equal("success", Answer(Hosts.Post("Service1.svc/api/LS/PushOrderDataToLSFromERP", JsonConvert.SerializeObject(orders), "application/json", Hosts.MitevikHeader())));
            // Filtered by this run's order prefix, because the log holds the calls of earlier
            // tests too.
            var sent = JArray.Parse(Partner("lsq")).Where(e => (string)e["path"] == "/lsq/v2/ProspectActivity.svc/Create" && ((string)e["body"]).Contains(order)).Select(e => JObject.Parse((string)e["body"])).ToList();
            // Exactly the two matched leads, in order order.
            Assert.Equal(leads, sent.Select(b => (string)b["RelatedProspectId"]));
            Assert.All(sent, b => Assert.Equal(213, (int)b["ActivityEvent"]));
            Assert.Contains(sent[0]["Fields"], f => (string)f["Value"] == "EMP42");
            // Order 2 has no CRM record, so no officer id may appear in its fields.
            Assert.DoesNotContain(sent[1]["Fields"], f => (string)f["Value"] == "EMP42");
            Assert.Equal("failed", Answer(Hosts.Post("Service1.svc/api/LS/PushOrderDataToLSFromERP", "not json", "application/json", Hosts.MitevikHeader())));
        }

        /// <summary>An attempt the results website takes from a student; returns its userTestId.</summary>
        static long Attempt(string roll, int testId, DateTime date, object result = null)
        {
            using (var c = new System.Net.WebClient())
            {
                c.Headers["Content-Type"] = "application/json";
                // Records an attempt on the results website; result stays null unless the raw
                // answers are needed.
                return (long)JObject.Parse(c.UploadString(PartnerRoot + "resultweb/attempts", JsonConvert.SerializeObject(new { rollNumber = roll, testId, examDate = date.ToString("yyyy-MM-dd"), result })))["userTestId"];
            }
        }

        [Fact]
        public void RosterOfAnExamDateIsImportedFromTheWebsite()
        {
            // The random date, up to 19999 days after 2040-01-01, keeps other runs' attempts off
            // this exam date, which the expected count of "2 records" depends on.
            var date = new DateTime(2040, 1, 1).AddDays(R.Next(20000)); var roll = "W" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var ids = new[] { Attempt(roll + "1", 55, date), Attempt(roll + "2", 56, date) };
            Assert.Equal("success: 2 records", Answer(Hosts.Post(AR + "FetchRollNumberTestIdForExamDate?examDate=" + date.ToString("yyyy-MM-dd"), "", "application/json", Hosts.MitevikHeader())));
            var rows = Hosts.Rows("select rollnumber, usertestid, testid, examdate from arms.tbl_examdatafromwebsite where rollnumber like @r order by rollnumber", ("r", roll + "%"));
            Assert.Equal(new object[] { ids[0], 55, date, ids[1], 56, date }, rows.SelectMany(r => new[] { r["usertestid"], r["testid"], r["examdate"] }));
            Assert.Equal("failed", Answer(Hosts.Post(AR + "FetchRollNumberTestIdForExamDate?examDate=not-a-date", "", "application/json", Hosts.MitevikHeader())));
        }

        [Fact]
        public void RawResultIsFetchedFromTheWebsiteAndPushedToTheScoreTool()
        {
            var roll = "W" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var ids = new[] { Attempt(roll + "1", 57, DateTime.Today, new { answers = "1:A,2:C" }), Attempt(roll + "2", 57, DateTime.Today, new { answers = "1:B" }) };
            // The parameter named rollnumber is given the userTestId, and the test expects the raw
            // result of roll 1.
            var raw = JObject.Parse(Answer(Hosts.Post(AR + "FetchRawResultDataFromWeb?rollnumber=" + ids[0] + "&testid=57", "", "application/json", Hosts.MitevikHeader())));
            Assert.Equal(("1:A,2:C", roll + "1"), ((string)raw["answers"], (string)raw["rollNumber"]));
            foreach (var id in ids)
            {
                var scored = JObject.Parse(Answer(Hosts.Post(AR + "FetchPushResultFromWebToScoreTool", JsonConvert.SerializeObject(new { usertestid = id.ToString(), testid = "57" }), "application/json", Hosts.MitevikHeader())));
                Assert.Equal(("accepted", id), ((string)scored["status"], (long)scored["userTestId"]));
            }
            // The newest stored result-web token. The last push must have used it.
            var token = (string)Hosts.Rows("select accesstoken from arms.tbl_resultwebapiaccesstoken where apitype = 'ResultWebAPI' order by id desc limit 1")[0]["accesstoken"];
            // Only this run's score-tool calls are kept, matched by the roll prefix in their body.
            var pushed = JArray.Parse(Partner("resultweb")).Where(e => (string)e["path"] == "/resultweb/scoretool/results" && ((string)e["body"]).Contains(roll)).ToList();
            // a token the score tool no longer knows (e.g. after its restart) is answered 500, and the job logs in again once
            Assert.Equal(ids, pushed.Select(e => (long)JObject.Parse((string)e["body"])["userTestId"]).Distinct());
            // The last push carries the newest stored token.
            Assert.Equal(token, (string)pushed.Last()["headers"]["Authorization"]);
            // An empty usertestid is answered "failed".
            Assert.Equal("failed", Answer(Hosts.Post(AR + "FetchPushResultFromWebToScoreTool", "{\"usertestid\":\"\",\"testid\":\"57\"}", "application/json", Hosts.MitevikHeader())));
        }

        [Fact]
        public void SyncV2CachesEachStudentsPerformance()
        {
            var t = "T" + Guid.NewGuid().ToString("N"); var roll = "P" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Roll 1 gets two subject rows and roll 2 one.
            Hosts.Rows("insert into arms.tbl_externalsubjectwisedata (tid, rollno, subject, marks, maxmarks) values (@t, @r || '1', 'Maths', 8, 12), (@t, @r || '1', 'Physics', 5, 12), (@t, @r || '2', 'Maths', 12, 12) returning id", ("t", t), ("r", roll));
            Assert.Equal("success", Answer(Hosts.Get(AR + "SyncDataAllRestAntheV2?accessToken=x&prefix=Performance&keyVal=RollNo&entityName=%5BAnthe%5D.%5BUSP_GetPerformanceDataForRedis%5D&testRecId=" + t + "&queryType=P&examStreamClass=")));
            // Performance keys are recorded with the prefix "Performance", and the poll waits for
            // the worker thread to record one row per roll.
            Assert.True(WaitFor(() => Hosts.Rows("select 1 from anthe.tbl_antheresultrediskeys where testrecid = @t and prefix = 'Performance'", ("t", t)).Count == 2), "the worker thread did not record the keys");
            // Performance keys have no date-of-birth suffix. The single list element is a JSON
            // array with one entry per subject.
            var cached = JArray.Parse(Redis.ListRange("Performance" + roll + "1", 0, -1).Single());
            Assert.Equal(new[] { "Maths 8", "Physics 5" }, cached.Select(x => (string)x["Subject"] + " " + (int)x["Marks"]));
            Assert.Equal(12, (int)JArray.Parse(Redis.ListRange("Performance" + roll + "2", 0, -1).Single())[0]["Marks"]);
        }

        [Fact]
        public void SyncThroughTheResultCacheApiCachesPerformanceAndScores()
        {
            var t = "T" + Guid.NewGuid().ToString("N"); var roll = "Q" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Hosts.Rows("insert into arms.tbl_externalsubjectwisedata (tid, rollno, subject, marks, maxmarks) values (@t, @r || '1', 'Maths', 8, 12), (@t, @r || '2', 'Maths', 12, 12) returning id", ("t", t), ("r", roll));
            // Only roll 1 gets a main result row, so the Score sync yields a single key.
            Hosts.Rows("insert into arms.tbl_externalresultmain (tid, title, rollno, totalscore, userscore, percentage) values (@t, 'Mock 1', @r || '1', 40, 30, 75) returning id", ("t", t), ("r", roll));
            string Anthe(string prefix, string entity, string token = "tok") => Answer(Hosts.Get(AR + "SyncDataAllRestAnthe?accessToken=" + token + "&prefix=" + prefix + "&keyVal=RollNo&entityName=%5BAnthe%5D.%5BUSP_Get" + entity + "DataForRedis%5D&testRecId=" + t + "&queryType=P&examStreamClass="));
            // Without a token the call still answers "success", but nothing is cached.
            Assert.Equal("success", Anthe("Performance", "Performance", ""));
            Assert.False(Redis.KeyExists("Performance" + roll + "1"), "the cache API refuses a call without its token");
            Assert.Equal("success", Anthe("Performance", "Performance"));
            Assert.Equal("success", Anthe("Score", "Score"));
            // Two Performance keys and one Score key, in text order.
            Assert.Equal(new[] { "Performance" + roll + "1", "Performance" + roll + "2", "Score" + roll + "1" }, Hosts.Rows("select rediskey from anthe.tbl_antheresultrediskeys where testrecid = @t order by rediskey", ("t", t)).Select(r => (string)r["rediskey"]));
            Assert.Equal(12, (int)JArray.Parse(Redis.ListRange("Performance" + roll + "2", 0, -1).Single())[0]["Marks"]);
            // The score is stored as "userscore/totalscore" with two decimals, 30 of 40 here,
            // under a field named after the roll.
            Assert.Equal("30.00/40.00", (string)JArray.Parse(Redis.ListRange("Score" + roll + "1", 0, -1).Single())[0]["Roll No.(" + roll + "1)"]);
        }

        /// <summary>
        /// The whole log as one JSON text, so Contains searches every recorded call, including
        /// calls from other tests.
        /// </summary>
        static string Partner(string name) => Hosts.Received(name).ToString();
        /// <summary>
        /// The partner host's base URL from Hosts, used to seed leads, CRM records and website
        /// attempts.
        /// </summary>
        static string PartnerRoot => Hosts.Partners;
    }
}
