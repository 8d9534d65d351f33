/*
 * Sends JSON payloads to Meritnation endpoints and returns the reply text. Three methods read a
 * URL from app settings and hand the payload to CallMethodBasicAuth, which sets TLS 1.2, adds a
 * Basic Authorization header built from the MNUserPWD setting, posts the body and logs the
 * exchange through ExLog. Its failures come back as text starting with "Failed :", while
 * exceptions other than WebException escape to the calling method and become status 4 text from
 * HttpCodeResponse. CallMethod is a separate sender without that header that puts the payload in
 * both the query string and the body and labels replies "Success :" or "Failed :".
 */
using IxriDor.Util;
using System;
using System.Net;
using System.Web;
using System.Configuration;
using System.IO;

namespace IxriDor.BussinessObject.Meritnation
{
    public class MNFunction
    {
        public readonly string LearnTronAT = System.Configuration.ConfigurationManager.AppSettings["Learntron-Api-Token"].ToString();
        public readonly IxriDor.Util.Authorization _auth = null;
        private static string api_key = System.Web.Configuration.WebConfigurationManager.AppSettings["leantron_api_key"].ToString();

        /// <summary>
        /// Returns the raw reply, not wrapped by HttpCodeResponse, unless a non-web exception
        /// occurs.
        /// </summary>
        public string ProductCreationMN(string Data)
        {
            string responseData = String.Empty;
            // This lookup is outside the try, so a missing MNProductCreation setting throws to the
            // caller instead of returning status 4.
            string PCUrl = System.Configuration.ConfigurationManager.AppSettings["MNProductCreation"].ToString();
            string PostURL = PCUrl;
            try
            {
                responseData = CallMethodBasicAuth(PostURL, Data, "ProductCreationMN");
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }
            return responseData;
        }

        /// <summary>
        /// Only WebException is caught, so a missing MNUserPWD setting throws
        /// NullReferenceException to the calling method, which returns status 4, and nothing is
        /// logged for that attempt.
        /// </summary>
        public string CallMethodBasicAuth(string url, string data, string logName = "Callback")
        {
            string responseData = "";
            string PostURL = url; ;
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so every later
                // HttpWebRequest in the application also uses TLS 1.2 only.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest request = WebRequest.Create(PostURL.ToString()) as HttpWebRequest;
                string pwd = System.Configuration.ConfigurationManager.AppSettings["MNUserPWD"].ToString();
                if (request != null)
                {
                    request.Method = "Post";
                    request.ContentType = "application/json";
                    // The whole MNUserPWD value is Base64-encoded as the credential, so it must
                    // already hold the user:password form Basic authentication expects;
                    // Encoding.Default is the machine's ANSI code page on .NET Framework, so
                    // non-ASCII characters depend on that setting.
                    request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(pwd));
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        string json = data;
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {

                        // Non-success replies that get here are prefixed "Failed :" like the
                        // exception path, so both failure paths share one prefix.
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created ||
                            response.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                String temp = reader.ReadToEnd();
                                responseData = temp;
                            }
                        }
                        else
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                responseData = "Failed :" + reader.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    responseData = "Failed :No Request Create";
                }
            }
            catch (WebException ex)
            {
                // Only the exception message is kept, not the error response body the server may
                // have sent.
                responseData = "Failed :" + ex.Message.ToString();
            }
            ExLog.InsertAPILog(logName, "Meritnation", data, responseData, "");
            return responseData;
        }

        /// <summary>
        /// Sends data both in the strjson query string and as the body; the query value is
        /// URL-encoded before it is appended.
        /// </summary>
        public string CallMethod(string url, string data)
        {
            string responseData = "";
            // Example: data {"a":1} gives url?strjson=%7B%22a%22%3A1%7D, and the same text is also
            // written as the body.
            string PostURL = url+"?strjson="+Uri.EscapeDataString(data);
            try
            {
            HttpWebRequest request = WebRequest.Create(PostURL.ToString()) as HttpWebRequest;
            if (request != null)
            {
                request.Method = "Post";
                request.ContentType = "application/json";
                // The body is encoded as UTF-8, and ContentLength must match the byte count
                // written.
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(data);
                request.ContentLength = byteArray.Length;
                var dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {

                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created ||
                            response.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                // Success replies are prefixed "Success :", unlike
                                // CallMethodBasicAuth, which returns the body bare.
                                responseData = "Success :"+reader.ReadToEnd();
                            }
                        }
                        else
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                responseData = "Failed :" + reader.ReadToEnd();
                            }
                        }
                    }
                }
            else
            {
                responseData = "Failed :No Request Create";
            }
        }
            catch (Exception ex)
            {
                responseData = "Failed :"+ex.Message.ToString();
            }
            // Logged under the fixed name Callback and vendor Mitevik whatever the url.
            ExLog.InsertAPILog("Callback", "Mitevik", data, responseData, "");
            return responseData;
        }
        public bool createUserMNSSO(string username, string firstname, string lastname, string email, string pwd, string ssoId)
        {
            bool result = false;
            string usernameMN = string.Empty;

            string CUMNUrl = System.Configuration.ConfigurationManager.AppSettings["MNProductCreation"].ToString();
            string PostURL = CUMNUrl;
            string data = "";
            ExLog.InsertAPILog("createUserMNSSO", "Meritnation", data, result.ToString(), "");
            return result;
        }

        /// <summary>
        /// Same flow as ProductCreationMN against the MNUserCreation setting, logging under
        /// CreateUserMN.
        /// </summary>
        public string CreateUserMN(string Data)
        {
            string responseData = String.Empty;
            // Read outside the try, so a missing setting throws to the caller instead of returning
            // status 4.
            string CUMNUrl = System.Configuration.ConfigurationManager.AppSettings["MNUserCreation"].ToString();
            string PostURL = CUMNUrl;
            try
            {
                responseData = CallMethodBasicAuth(PostURL, Data, "CreateUserMN");
            }
            catch (Exception ex)
            {
                // Reached only for non-WebException failures; a null InnerException adds
                // nothing after the dash.
                return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }
            return responseData;
        }

        public string ProductSubscriptionMN(string Data)
        {
            string responseData = String.Empty;
            string PSUrl = System.Configuration.ConfigurationManager.AppSettings["ProductSubscriptionMN"].ToString();
            string PostURL = PSUrl;
            try
            {
                responseData = CallMethodBasicAuth(PostURL, Data, "ProductSubscriptionMN");
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }
            return responseData;
        }
    }
}
