using System.Web.Configuration;
using IxriDor.App_Code.ApiUtil;

namespace IxriDor.Util.PeopleSoft
{
    /// <summary>
    /// Mails an ANTHE admission alert (subject and HTML body, the PSID appended when there is one)
    /// to the operations mailbox that also receives exception mails (setting SendEmailOnException).
    /// </summary>
    public static class AntheEmailer
    {
        public static void MailFromEmailer(string subject, string body, string psid = "")
        {
            string to = WebConfigurationManager.AppSettings["SendEmailOnException"];
            if (!string.IsNullOrEmpty(psid)) body += "<br/>PSID: " + psid;
            new ApiSendSMS().SendEmail(to, "", subject, body, "", "", "");
        }
    }
}
