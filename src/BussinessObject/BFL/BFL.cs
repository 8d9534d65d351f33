/*
 * Forwards request bodies to the partner's HTTP endpoints and returns the partner's reply as the
 * answer. Each public method first reads the body through ReadBody, then posts it to the URL named
 * in an app setting. Only the lead path sends a bearer token and subscription key: it reads the
 * stored token, logs in when none is stored, and logs in and resends once when the reply is
 * "Unauthorised". The inbound paths forward the body with no token.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.BFL;
using IxriDor.Util;
using IxriDor.Util.BFL;
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace IxriDor.BussinessObject.BFL
{
    /// <summary>
    /// Chatop (BFL) integration: relays a lead to the partner's lead API with the OAuth token
    /// kept under the BFLusername setting, and relays the two inbound-call notifications.
    /// </summary>
    public class BFL
    {
        public string BFLLeadManagement(Stream data)
        {
            string body = ReadBody(data);
            // An oversized body gets an empty reply, with no outbound call and no log entry.
            if (body == null)
                return string.Empty;
            try
            {
                BFLAuthentication auth = new BFLAuthentication();
                BFLDr dr = new BFLDr();
                string user = ConfigurationManager.AppSettings["BFLusername"];
                string url = ConfigurationManager.AppSettings["BFLLeadManagementURL"];
                // A missing subscription key setting is passed on as "" rather than null.
                string key = ConfigurationManager.AppSettings["BFLSubscriptionKey"] ?? "";
                string token = dr.GetAccessToken(user);
                // An empty stored token means a login is needed before the first send, after which
                // the token is read again.
                if (token == "")
                {
                    auth.login();
                    token = dr.GetAccessToken(user);
                }
                string response = auth.CallMethod(url, "POST", "application/json", "Bearer " + token, body, key);
                if (response == "Unauthorised")
                {
                    // The stored token expired: log in once more and send again.
                    auth.login();
                    response = auth.CallMethod(url, "POST", "application/json", "Bearer " + dr.GetAccessToken(user), body, key);
                }
                return response;
            }
            catch (Exception ex)
            {
                // Errors from the token lookup, the login or the send are logged with the body and
                // returned as a failed status.
                ExLog.SaveExLog("BFL_BFLLeadManagement", ex, body);
                return HttpCodeResponse.Failed(ex.Message);
            }
        }

        public string BFLInboundOne(Stream data)
        {
            string body = ReadBody(data);
            return body == null ? string.Empty : new BFLAuthentication().CallMethodInboundOne(ConfigurationManager.AppSettings["BFLInboundOneURL"], "POST", "application/json", body);
        }

        public string BFLInboundTwo(Stream data)
        {
            string body = ReadBody(data);
            return body == null ? string.Empty : new BFLAuthentication().CallMethodInboundTwo(ConfigurationManager.AppSettings["BFLInboundTwoURL"], "POST", "application/json", body);
        }

        // The request body as UTF-8 text; null when it is over 1,000,000 bytes.
        private static string ReadBody(Stream data)
        {
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            // get1MbBytes stops at 1,048,576 bytes, so any body larger than that reads back as
            // 1,048,576 bytes and is refused. A body of exactly 1,000,000 bytes passes.
            return bytes.Length > 1000000 ? null : Encoding.UTF8.GetString(bytes);
        }
    }
}
