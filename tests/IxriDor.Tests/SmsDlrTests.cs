/*
 * Posts form-encoded delivery reports to both endpoint paths through Hosts.Post, then checks the
 * database with Hosts.Rows. One test posts the same message id twice with a new status and expects
 * both reports kept and the status row holding the later value. The other expects a body that is
 * not a report to be answered and logged as 202.
 */
using System;
using System.Linq;
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>SMS delivery reports pushed by the provider (LorrinexSMSDLR.svc and api/LorrinexSmsDLR).</summary>
    public class SmsDlrTests
    {
        const string Form = "application/x-www-form-urlencoded";

        /// <summary>
        /// Only the message id and status vary between reports; every other field is fixed.
        /// </summary>
        static string Report(string id, string status) =>
            $"sMessageId={id}&sMobileNo=9000000001&sStatus={status}&sDlrErrCode=000&sSender=LRNX&dtSubmit=2026-12-01 10:00:00" +
            "&dtDone=2026-12-01 10:00:05&iCostPerSms=0.12&iCharge=1&sDlrErrExp=NA&iMCCMNC=40410&iMessageCount=1";

        [Theory]
        [InlineData("LorrinexSMSDLR.svc/PushROneSMSDLRStatus")]
        [InlineData("Service1.svc/api/LorrinexSmsDLR/PushROneSMSDLRStatus")]
        public void StoresTheReportAndUpdatesItsStatus(string path)
        {
            // A fresh id per run keeps rows from earlier runs out of the row count and the Single
            // lookup.
            var id = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var first = Hosts.Post(path, Report(id, "SUBMITD"), Form);
            Assert.Equal((200, "200"), first);
            var second = Hosts.Post(path, Report(id, "DELIVRD"), Form);
            Assert.Equal((200, "200"), second);
            // Both posts are stored as separate report rows, while the status table keeps a single
            // row for the id.
            Assert.Equal(2, Hosts.Rows("select * from dbo.tbl_sms_dlr where smessageid = @id", ("id", id)).Count);
            var status = Hosts.Rows("select status from dbo.tbl_sms_status where message_id = @id", ("id", id)).Single();
            Assert.Equal("DELIVRD", status["status"]);
        }

        [Fact]
        public void ABodyThatIsNoReportIsLoggedAndAnswered202()
        {
            var body = "not a report " + Guid.NewGuid().ToString("N");
            // The HTTP status stays 200; the 202 is carried in the response body.
            Assert.Equal((200, "202"), Hosts.Post("LorrinexSMSDLR.svc/PushROneSMSDLRStatus", body, Form));
            var log = Hosts.Rows("select response, querytype from dbo.tbl_dlr_request_log where request = @r", ("r", body)).Single();
            Assert.Equal(("202", "Update"), ((string)log["response"], (string)log["querytype"]));
        }
    }
}
