/*
 * Authenticates against the BFL service and sends HTTP calls to it, logging every exchange through
 * ExLog.InsertBFLLog. login posts client credentials as a URL-encoded form to the configured token
 * URL, parses the JSON reply into an AccessTokenResponse and hands a non-empty access token to
 * SalesForceDR.InsertAccessToken for storage. CallMethod sends a caller-built body with an
 * Authorization header and an optional subscription key. CallMethodInboundOne and
 * CallMethodInboundTwo send bodies with no auth headers and differ only in their log label. login
 * and CallMethod rethrow failures wrapped in a new Exception, while the two inbound methods
 * swallow them and return an empty string.
 */
using IxriDor.DataRepository.SalesForce;
using IxriDor.ViewModel.BFLViewModel;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace IxriDor.Util.BFL
{
    /// <summary>
    /// Holds no fields. Each call creates its own request and ExLog, and login also creates a
    /// SalesForceDR, so instances share nothing except the process-wide TLS setting.
    /// </summary>
    public class BFLAuthentication
    {
        public BFLAuthentication()
        {
            // ServicePointManager.SecurityProtocol is a static, process-wide setting. Assigning
            // Tls12 replaces whatever protocols were enabled before, for every later
            // HttpWebRequest in the process and not just this instance's.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        public void login()
        {
            string response = "";
            // Set again here so this call uses TLS 1.2 even if other code changed the global
            // setting after construction.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            AccessTokenResponse Accesstokenres = new AccessTokenResponse();
            StringBuilder exPost = new StringBuilder();
            ExLog exlog = new ExLog();

            string loginUrl, grant_type, username, resource, client_id, client_secret;
            // All six keys are required. Indexing a missing appSettings key yields null, and
            // ToString on it throws before the try block is entered, so no log row is written.
            loginUrl = System.Configuration.ConfigurationManager.AppSettings["BFLApplicationUrl"].ToString();
            grant_type = System.Configuration.ConfigurationManager.AppSettings["BFLgranttype"].ToString();
            resource = System.Configuration.ConfigurationManager.AppSettings["BFLResource"].ToString();
            client_id = System.Configuration.ConfigurationManager.AppSettings["BFLclientId"].ToString();
            client_secret = System.Configuration.ConfigurationManager.AppSettings["BFLclientSecret"].ToString();
            // username is not sent in the form; it only keys the saved token below.
            username = System.Configuration.ConfigurationManager.AppSettings["BFLusername"].ToString();
            // exPost is the loggable copy of the form. The secret is replaced by asterisks and the
            // values are not URL-encoded, so it feeds only log rows and exception messages and
            // never goes on the wire.
            exPost.Append("grant_type=" + grant_type + "&client_id=" + client_id + "&client_secret=*****" + "&resource=" + resource);

            try
            {
                // WebRequest.Create picks a handler by URL scheme. An http or https URL yields an
                // HttpWebRequest; any other scheme makes this cast throw InvalidCastException,
                // which the general catch below handles.
                var request = (HttpWebRequest)System.Net.WebRequest.Create(loginUrl);
                if (request != null)
                {
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";

                    // The real body carries the secret; each value is URL-encoded so a value
                    // containing '&', '=' or '+' keeps the form fields intact.
                    var formContent = "grant_type=" + Uri.EscapeDataString(grant_type) + "&client_id=" + Uri.EscapeDataString(client_id) + "&client_secret=" + Uri.EscapeDataString(client_secret) + "&resource=" + Uri.EscapeDataString(resource);
                    string responseFromServer = string.Empty;
                    // The request stream must be written and disposed before GetResponse is
                    // called. ASCII encoding loses nothing here because EscapeDataString leaves
                    // only ASCII characters in formContent.
                    using (Stream stmStreamWriter = request.GetRequestStream())
                    using (var stmWriter = new StreamWriter(stmStreamWriter, Encoding.ASCII))
                    {
                        stmWriter.Write(formContent);
                    }
                    //Pass the response string to JSON deserialize

                    var responseLogin = (HttpWebResponse)request.GetResponse();
                    // GetResponse throws WebException for an error status, so reaching this point
                    // means a success reply whose body should hold the token JSON.
                    using (Stream stream = responseLogin.GetResponseStream())
                    using (StreamReader rdr = new StreamReader(stream))
                    {
                        response = rdr.ReadToEnd();
                        Accesstokenres = JsonConvert.DeserializeObject<AccessTokenResponse>(response);
                        SalesForceDR SaveToken = new SalesForceDR();
                        // An empty token skips storage, but the exchange is still logged below.
                        // The log gets the raw response text, not the parsed object.
                        if (!string.IsNullOrEmpty(Accesstokenres.access_token.ToString()))
                        {
                            // The token is stored under the configured username and resource.
                            SaveToken.InsertAccessToken(username, Accesstokenres.access_token.ToString(), resource);
                        }
                    }
                    // Logged only after the reading block completes. A JSON parse failure above
                    // skips this row and is logged instead by the general catch clause.
                    exlog.InsertBFLLog("Login", "BFL", exPost.ToString(), response, "");
                }
            }
            catch (WebException ex)
            {
                // ex.Response is null for timeouts and DNS or connection failures, so those are
                // logged from the exception message.
                if (ex.Response == null)
                {
                    exlog.InsertBFLLog("Login", "BFL", exPost.ToString(), ex.Message, "");
                    // The wrapper message embeds exPost, the masked copy, so the secret does not
                    // appear in the exception text.
                    throw new Exception(String.Format("Unable to login to salesforce: {0}", exPost), ex);
                }
                // With an error status the exception carries the server's reply, and its body is
                // logged in place of the exception message.
                using (var errResponse = ex.Response)
                {
                    var httpResponse = (HttpWebResponse)errResponse;
                    // The status code goes to the console only; the log row holds the body text
                    // alone.
                    System.Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream errData = errResponse.GetResponseStream())
                    using (var reader = new StreamReader(errData))
                    {
                        string text = reader.ReadToEnd();
                        exlog.InsertBFLLog("Login", "BFL", exPost.ToString(), text, "");
                        // A throw inside a catch clause is not caught by the sibling catch
                        // (Exception) below, so this failure is logged exactly once.
                        throw new Exception(String.Format("Unable to login to salesforce: {0}", exPost), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Handles every other failure, such as a malformed URL, a non-HTTP scheme or a
                // JSON parse error, logging its message and wrapping it the same way.
                exlog.InsertBFLLog("Login", "BFL", exPost.ToString(), ex.Message.ToString(), "");
                throw new Exception(String.Format("Unable to login to salesforce: {0}", exPost), ex);
            }
        }

        /// <summary>
        /// Sends stringData with the given method and content type and returns the response body,
        /// the marker "Unauthorised", or an empty string. authorisation is added verbatim as the
        /// Authorization header, so the caller supplies the full value, including any scheme
        /// prefix. A non-empty Key adds the Ocp-Apim-Subscription-Key header; an empty or omitted
        /// Key sends none.
        /// </summary>
        public string CallMethod(string url, string methodtype, string contenttype, string authorisation, string stringData, string Key = "")
        {
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ExLog exlog = new ExLog();
            StringBuilder exPost = new StringBuilder();
            string Response = "";
            try
            {
                var httpWebRequest = WebRequest.Create($"{url}") as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;
                    httpWebRequest.Headers.Add("Authorization", authorisation);
                    if (!string.IsNullOrEmpty(Key))
                    {
                        httpWebRequest.Headers.Add("Ocp-Apim-Subscription-Key", Key);
                    }                                      
                    // ContentLength must be the UTF-8 byte count, not the string length. A body of
                    // "é" is one char but two bytes, and a ContentLength of 1 would make the write
                    // throw. Because a request stream is always opened, the method must be one
                    // that allows a body, such as POST or PUT; HttpWebRequest refuses a request
                    // stream for GET.
                    byte[] data5 = Encoding.UTF8.GetBytes(stringData);
                    httpWebRequest.ContentLength = data5.Length;
                    Stream stream5 = httpWebRequest.GetRequestStream();
                    stream5.Write(data5, 0, data5.Length);
                    stream5.Close();
                    using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        // Only 200, 201 and 202 return the body. Any other success code, such as
                        // 204, leaves Response empty, and that empty value is what gets logged and
                        // returned.
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode==HttpStatusCode.Created || response.StatusCode==HttpStatusCode.Accepted)
                        {

                            using (StreamReader httpWebStreamReader = new StreamReader(response.GetResponseStream()))
                            {
                                var result = httpWebStreamReader.ReadToEnd();
                                Response = result;
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Response = "Unauthorised";
                        }
                    }
                }
                // Each completed call is logged under ApiType "Lead", together with the request
                // body and the resulting Response.
                exlog.InsertBFLLog("Lead", "BFL", stringData, Response, "");
            }
            catch (WebException ex)
            {             
                // A missing response means a transport failure such as a timeout or a DNS error.
                // Unlike an error status, this case is rethrown.
                if (ex.Response == null)
                {
                    exlog.InsertBFLLog("Lead", "BFL", stringData, ex.Message, "");
                    // exPost is never filled in this method, so the message ends after the colon;
                    // the request body is recorded in the log row instead.
                    throw new Exception(String.Format("Unable to login to BFL: {0}", exPost), ex);
                }
                using (var errResponse = ex.Response)
                {
                    using (Stream errData = errResponse.GetResponseStream())
                    using (var reader = new StreamReader(errData))
                    {
                        string text = reader.ReadToEnd();
                        // An error body containing InvalidAuthenticationToken maps to the same
                        // "Unauthorised" marker, so callers test a single value for a bad or
                        // expired token. Any other error body is returned as-is, with no exception
                        // thrown.
                        if (text.Contains("InvalidAuthenticationToken"))
                        {
                            Response = "Unauthorised";
                        }
                        else
                        {
                            Response = text;
                        }
                        exlog.InsertBFLLog("Lead", "BFL", stringData, text, "");
                    }
                }
            }
            catch (Exception ex)
            {
                exlog.InsertBFLLog("Lead", "BFL", stringData, ex.Message.ToString(), "");
                // Non-web failures, such as a GET with a body or a malformed URL, are logged and
                // rethrown wrapped.
                throw new Exception(String.Format("Unable to login to BFL: {0}", exPost), ex);
            }
            return Response;
        }


        /// <summary>
        /// Follows the same request path as CallMethod, but with no Authorization or
        /// subscription-key header and no TLS assignment of its own, so it relies on the
        /// process-wide protocol already set, for example by this class's constructor. Every
        /// failure is logged under "BFLInboundOne" and swallowed. The caller gets the body,
        /// "Unauthorised" or an empty string, and cannot tell a failure from an empty reply.
        /// </summary>
        public string CallMethodInboundOne(string url, string methodtype, string contenttype, string stringData)
        {
            ExLog exlog = new ExLog();
            StringBuilder exPost = new StringBuilder();
            string Response = "";
            try
            {
                var httpWebRequest = WebRequest.Create($"{url}") as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;
                    byte[] data5 = Encoding.UTF8.GetBytes(stringData);
                    httpWebRequest.ContentLength = data5.Length;
                    Stream stream5 = httpWebRequest.GetRequestStream();
                    stream5.Write(data5, 0, data5.Length);
                    stream5.Close();
                    using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.Accepted)
                        {

                            using (StreamReader httpWebStreamReader = new StreamReader(response.GetResponseStream()))
                            {
                                var result = httpWebStreamReader.ReadToEnd();
                                Response = result;
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Response = "Unauthorised";
                        }
                    }
                }
                exlog.InsertBFLLog("BFLInboundOne", "BFL", stringData, Response, "");
            }
            catch (WebException ex)
            {
                // A transport failure carries no ex.Response, so it is logged from the exception
                // message.
                if (ex.Response == null)
                {
                    exlog.InsertBFLLog("BFLInboundOne", "BFL", stringData, ex.Message, "");
                    // Returns the still-empty Response rather than throwing.
                    return Response;
                }
                // An error status is logged with its body, but Response stays empty, so unlike
                // CallMethod the error text is not returned to the caller.
                using (var errResponse = ex.Response)
                {
                    using (Stream errData = errResponse.GetResponseStream())
                    using (var reader = new StreamReader(errData))
                    {
                        string text = reader.ReadToEnd(); 
                        exlog.InsertBFLLog("BFLInboundOne", "BFL", stringData, text, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Swallowed as well; execution falls through to return the empty Response.
                exlog.InsertBFLLog("BFLInboundOne", "BFL", stringData, ex.Message.ToString(), "");
            }
            return Response;
        }


        /// <summary>
        /// Identical to CallMethodInboundOne except that log rows use ApiType "BFLInboundTwo".
        /// Failures are likewise logged and swallowed, and the method returns an empty string.
        /// </summary>
        public string CallMethodInboundTwo(string url, string methodtype, string contenttype, string stringData)
        {
            ExLog exlog = new ExLog();
            StringBuilder exPost = new StringBuilder();
            string Response = "";
            try
            {
                var httpWebRequest = WebRequest.Create($"{url}") as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;
                    byte[] data5 = Encoding.UTF8.GetBytes(stringData);
                    httpWebRequest.ContentLength = data5.Length;
                    Stream stream5 = httpWebRequest.GetRequestStream();
                    stream5.Write(data5, 0, data5.Length);
                    stream5.Close();
                    using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.Accepted)
                        {

                            using (StreamReader httpWebStreamReader = new StreamReader(response.GetResponseStream()))
                            {
                                var result = httpWebStreamReader.ReadToEnd();
                                Response = result;
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Response = "Unauthorised";
                        }
                    }
                }
                exlog.InsertBFLLog("BFLInboundTwo", "BFL", stringData, Response, "");
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                {
                    exlog.InsertBFLLog("BFLInboundTwo", "BFL", stringData, ex.Message, "");
                    // A transport failure returns the empty Response without throwing.
                    return Response;
                }
                using (var errResponse = ex.Response)
                {
                    using (Stream errData = errResponse.GetResponseStream())
                    using (var reader = new StreamReader(errData))
                    {
                        string text = reader.ReadToEnd();
                        exlog.InsertBFLLog("BFLInboundTwo", "BFL", stringData, text, "");
                    }
                }
            }
            catch (Exception ex)
            {
                exlog.InsertBFLLog("BFLInboundTwo", "BFL", stringData, ex.Message.ToString(), "");
            }
            return Response;
        }
    }
}
