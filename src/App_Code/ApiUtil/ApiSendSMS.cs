using IxriDor.App_Code.ApiBussinessObject;
using IxriDor.Util;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace IxriDor.App_Code.ApiUtil
{
    /// <summary>
    /// SMS through the gateway the ApiAllConfig settings name, bulk SMS through ApiSendSMSBL, and
    /// mail through the SMTP server of the SmtpHost/SmtpPort settings.
    /// </summary>
    public class ApiSendSMS
    {
        public string sendSmsReq(string accessToken, string senderId, string mobileNumber, string message)
        {
            if (!new ApiAccessBL().isValidAccessToken(accessToken, ""))
                return HttpCodeResponse.UnAuthrizedAccess("");
            try
            {
                string url = new ApiAllConfig().SmsUrlForOneSMS + "?username=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["LorrinexTransUsername"])
                    + "&password=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["LorrinexTransPassword"])
                    + "&senderid=" + Uri.EscapeDataString(senderId ?? "") + "&mobile=" + Uri.EscapeDataString(mobileNumber ?? "")
                    + "&message=" + Uri.EscapeDataString(message ?? "");
                using (var client = new WebClient())
                    return HttpCodeResponse.Success(client.DownloadString(url));
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.Failed(ex.Message);
            }
        }

        /// <summary>The file is the gateway's bulk JSON; Service1 passes no token, sender or text.</summary>
        public string sendSmsBulkReq(string accessToken, string senderId, string smsText, Stream file)
        {
            return new ApiSendSMSBL().sendSmsByFile(file);
        }

        /// <summary>
        /// Sends an HTML mail; a from that is not an address (ExLog passes "FromEmail") becomes the
        /// SmtpFrom setting. mailTypeId ("" or "18" from callers) plays no part in SMTP. Throws on failure.
        /// </summary>
        public void SendEmail(string to, string from, string subject, string body, string mailTypeId, string attachmentPath, string attachmentName)
        {
            using (var mail = new MailMessage(from != null && from.Contains("@") ? from : ConfigurationManager.AppSettings["SmtpFrom"], to, subject, body) { IsBodyHtml = true })
            using (var smtp = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"])))
            {
                if (!string.IsNullOrEmpty(attachmentPath))
                    mail.Attachments.Add(new Attachment(attachmentPath) { Name = attachmentName });
                smtp.Send(mail);
            }
        }
    }
}
