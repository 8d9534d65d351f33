/*
 * Gets tokens from the configured Microsoft identity endpoint and sends HTTP calls to the
 * Teams-related APIs. login posts client credentials and stores the returned token through
 * SalesForceDR.InsertAccessToken. When a response body reports an invalid or expired token,
 * CallMethod and CallMethodGet call login, read the token back with GetAuthorisedData and send the
 * request again. The depth of those resends is kept in thread-static counters, so each thread has
 * its own limits across nested calls, and the counters are restored on the way out.
 * ExLog.InsertMsTeamsLog logs each request with its outcome. LoginWithUser gets a user token with
 * the password grant and returns it without storing it.
 */
using IxriDor.DataRepository.SalesForce;
using IxriDor.ViewModel;
using IxriDor.ViewModel.BFLViewModel;
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace IxriDor.Util.MsTeams
{
    public class MsTeamsAuthenticationcs
    {
        /// <summary>
        /// Static, so all instances share it, and every constructor call replaces it. The
        /// token-refresh paths read the new token through this object.
        /// </summary>
        static SalesForceDR SFdr;

        /// <summary>
        /// Per-thread depth of CallMethod's token-refresh resends. [ThreadStatic] gives each thread
        /// its own copy, starting at 0, so concurrent callers don't use up each other's retries.
        /// </summary>
        [ThreadStatic]
        private static int callMethodLoginDepth;
        /// <summary>
        /// Per-thread depth of CallMethod's resends after a subscription-validation timeout.
        /// </summary>
        [ThreadStatic]
        private static int callMethodTimeoutDepth;
        /// <summary>
        /// Per-thread depth of CallMethodGet's token-refresh resends. It is separate from
        /// CallMethod's counter.
        /// </summary>
        [ThreadStatic]
        private static int callMethodGetLoginDepth;

        public MsTeamsAuthenticationcs()
        {
            SFdr = new SalesForceDR();
            // ServicePointManager.SecurityProtocol is process-wide, so this setting applies to
            // every later HttpWebRequest in the process, not only to this class.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Requests an app-only token with the client-credentials form and stores it. Any failure
        /// is logged and rethrown wrapped, so the caller sees it and does not go on with the old
        /// token.
        /// </summary>
        public void login()
        {
            string result = "";
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            AccessTokenResponse objContent = new AccessTokenResponse();
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            ExLog objLog = new ExLog();
            string url, GrantType, strContentType, Resource, byteAPIKey, clientId, ClientSecret;

            byteAPIKey = null;

            string tenant = ConfigurationManager.AppSettings["tenantId"].ToString();
            string MsTeamsVersion = ConfigurationManager.AppSettings["MsTeamsAuthVersion"].ToString();
            // The token URL is MsTeamsURL, tenantId and MsTeamsAuthVersion joined with no
            // separator, so the settings themselves must hold any slashes.
            url = ConfigurationManager.AppSettings["MsTeamsURL"].ToString() + tenant + MsTeamsVersion;
            GrantType = ConfigurationManager.AppSettings["MsTeamsGrantType"].ToString();
            Resource = ConfigurationManager.AppSettings["MsTeamsResource"].ToString();
            clientId = ConfigurationManager.AppSettings["MsTeamsclientId"].ToString();
            ClientSecret = ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
            // The MsTeamsAuth setting is the key under which the token is stored here and later
            // read back by GetAuthorisedData.
            strContentType = ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();

            // Copy of the form for logging, with the secret masked. Only this masked text goes
            // into the log and into exception messages.
            str.Append("grant_type=" + GrantType + "&client_id=" + clientId + "&client_secret=" + "*****" + "&resource=" + Resource);

            Boolean flgMsTeamsToken = false;
            try
            {
                //Insert authorisation request
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";

                    // Values are URL encoded, so a secret or resource holding '&', '=' or '+'
                    // keeps the form fields intact.
                    string stringData = "grant_type=" + Uri.EscapeDataString(GrantType) + "&client_id=" + Uri.EscapeDataString(clientId) + "&client_secret=" + Uri.EscapeDataString(ClientSecret) + "&resource=" + Uri.EscapeDataString(Resource);

                    string json = "";
                    // ASCII is enough here because every value in the body has been
                    // percent-escaped.
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), System.Text.Encoding.ASCII))
                    {
                        streamWriter.Write(stringData);
                    }

                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        result = streamReader.ReadToEnd();

                        objContent = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessTokenResponse>(result);

                        SalesForceDR objSFDr = new SalesForceDR();

                        // The token is stored only when one came back. flgMsTeamsToken records
                        // whether the insert succeeded and is logged below.
                        if (!string.IsNullOrEmpty(objContent.access_token.ToString()))
                        {
                            flgMsTeamsToken = objSFDr.InsertAccessToken(strContentType, objContent.access_token.ToString(), Resource);
                        }
                    }

                    objLog.InsertMsTeamsLog("Login", "MsTeams", str.ToString(), result, flgMsTeamsToken.ToString());
                }
            }
            //On any Exception
            catch (System.Net.WebException exception)
            {
                // The error body from the token endpoint is logged before the wrapped rethrow. The
                // generic catch below does not catch this rethrow, because sibling catch clauses
                // don't catch each other's exceptions.
                using (System.Net.WebResponse responseFromServer = exception.Response)
                {
                    using (System.Net.HttpWebResponse httpResponse = (System.Net.HttpWebResponse)responseFromServer)
                    {
                        using (System.IO.Stream stream = responseFromServer.GetResponseStream())
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                        {
                            var text = reader.ReadToEnd();

                            objLog.InsertMsTeamsLog("Login", "MsTeams", str.ToString(), text, "");

                            throw new Exception(string.Format("Unable to login to MsTeams: {0}", str), exception);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Exception
                objLog.InsertMsTeamsLog("Login", "MsTeams", str.ToString(), ex.Message.ToString(), "");

                throw new Exception(string.Format("Unable to login to MsTeams: {0}", str), ex);
            }
        }


        /// <summary>
        /// Sends stringData with the given method and a full Authorization header value, which
        /// includes any Bearer prefix. Returns the response text, a fixed JSON success string for
        /// 204, or "Unauthorized". A token-error body triggers login and a resend. "Subscription
        /// validation request timed out." triggers a plain resend.
        /// </summary>
        public string CallMethod(string url, string methodtype, string contenttype, string authorisation, string stringData, string Key = "", string APIType = "")
        {
            // Both counters start from the per-thread depth of the enclosing retries, so the
            // limits build up across recursive calls.
            int timeoutResendCounter = callMethodTimeoutDepth;
            int resendCounter = callMethodLoginDepth;
            int MaxLoginRecur = 2;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            ExLog objLog = new ExLog();
            StringBuilder str = new System.Text.StringBuilder();
            string result = "";

            string strContentType = ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
            // TryParse overwrites the default of 2, so if the setting doesn't parse, MaxLoginRecur
            // becomes 0. With a limit of 2, the depth check passes at 0, 1 and 2: up to three
            // re-logins and four requests in all. With 0 there is one re-login.
            bool flgParseLoginLimit = Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["MsTeamsLoginRecurLimit"].ToString(), out MaxLoginRecur);

            LoginResponseObject objLoginResponse = new LoginResponseObject();

            try
            {
                //Preparing an HttpWebRequest object for further post operation.  
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url.ToString()) as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;

                    httpWebRequest.Headers.Add("Authorization", authorisation);
                    if (!string.IsNullOrEmpty(Key))
                    {
                        // Optional Azure API Management subscription key, added only when Key is
                        // non-empty.
                        httpWebRequest.Headers.Add("Ocp-Apim-Subscription-Key", Key);
                    }

                    var httpContent = Encoding.UTF8.GetBytes(stringData);

                    // ContentLength is the UTF-8 byte count, which can exceed the character count
                    // when the body has non-ASCII text.
                    httpWebRequest.ContentLength = httpContent.Length;

                    var requestStream = httpWebRequest.GetRequestStream();
                    requestStream.Write(httpContent, 0, httpContent.Length);
                    requestStream.Close();

                    using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        // Success codes are mapped to text: 204 becomes a fixed JSON success
                        // string, 429 becomes "Unauthorized", and the rest return the body. 401
                        // also yields "Unauthorized". Any other status leaves result empty.
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted || httpResponse.StatusCode == HttpStatusCode.NoContent || httpResponse.StatusCode == (HttpStatusCode)429)
                        {
                            if (httpResponse.StatusCode == HttpStatusCode.NoContent)
                            {
                                result = "{\"ResponseCode\":204,\"ResponseMessage\":\"Success\"}";
                            }
                            else if (httpResponse.StatusCode == (HttpStatusCode)429)
                            {
                                result = "Unauthorized";
                            }
                            else
                            {
                                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                                {
                                    result = streamReader.ReadToEnd();
                                }
                            }
                        }
                        else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorized";
                        }
                    }
                }

                // Logs the URL and body together with the mapped result.
                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, result, "");
            }
            //On any Exception
            catch (System.Net.WebException exception)
            {
                // No response at all, such as a DNS failure, timeout or refused connection. The
                // message is logged and result is returned still empty, because nothing was
                // assigned before the exception.
                if (exception.Response == null)
                {
                    objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, exception.Message.ToString(), "");
                    return result;
                }
                using (System.Net.WebResponse responseFromServer = exception.Response)
                {
                    using (var streamReader = new StreamReader(responseFromServer.GetResponseStream()))
                    {
                        string responseText = streamReader.ReadToEnd();
                        // Token errors are recognised by text in the response body, not by status
                        // code.
                        if (responseText.Contains("InvalidAuthenticationToken") || responseText.Contains("Authentication_ExpiredToken"))
                        {
                            result = "Unauthorized";

                            // Example with limit 2: depths 0, 1 and 2 each re-login and recurse,
                            // and the call at depth 3 stops and returns "Unauthorized".
                            if (resendCounter <= MaxLoginRecur)
                            {
                                resendCounter = resendCounter + 1;
                                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, responseText, resendCounter.ToString());
                                // login must finish storing the new token before GetAuthorisedData
                                // reads it back under the same MsTeamsAuth key. If login throws,
                                // its exception leaves this method as is, because the generic
                                // catch below doesn't cover code inside this catch.
                                login();
                                //Update existing token with new token
                                objLoginResponse = SFdr.GetAuthorisedData(strContentType);

                                //Generate Bearer
                                authorisation = "Bearer " + objLoginResponse.access_token;

                                // The incremented depth is published so the nested call starts
                                // from it. finally restores the value this call read on entry,
                                // even if the nested call throws.
                                callMethodLoginDepth = resendCounter;
                                try
                                {
                                    result = CallMethod(url, methodtype, contenttype, authorisation, stringData, Key, APIType);
                                }
                                finally
                                {
                                    callMethodLoginDepth = resendCounter - 1;
                                }
                                // The nested result replaces the logged text, so the log line
                                // below records the resend's outcome.
                                responseText = result;
                            }
                        }
                        else
                        {
                            result = responseText;
                            // Timeout resends run while the counter is 0 through 10, which allows
                            // up to 11 resends with the same authorisation. They leave the login
                            // depth unchanged.
                            if (result.Contains("Subscription validation request timed out.") && timeoutResendCounter <= 10)
                            {
                                timeoutResendCounter = timeoutResendCounter + 1;
                                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, responseText, "");
                                callMethodTimeoutDepth = timeoutResendCounter;
                                try
                                {
                                    result = CallMethod(url, methodtype, contenttype, authorisation, stringData, Key, APIType);
                                }
                                finally
                                {
                                    callMethodTimeoutDepth = timeoutResendCounter - 1;
                                }
                                responseText = result;
                            }
                        }
                        // One log line for each failed attempt, written after any nested resend
                        // has logged its own.
                        objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, responseText, "");
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Exception
                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, ex.Message.ToString(), "");
                // Other failures, such as a stream error, are logged and rethrown wrapped.
                throw new Exception(string.Format("Unable to login to MsTeams: {0}", str), ex);
            }

            return result;
        }


        /// <summary>
        /// Posts JSON and returns the Location header of a successful response. It returns
        /// "Unauthorized" for 401 or 429, and otherwise the response's text summary. It has no
        /// token refresh or retry.
        /// </summary>
        public string CallMethodTeam(string url, string methodtype, string contenttype, string authorisation, string stringData, string Key = "", string APIType = "")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            ExLog objLog = new ExLog();
            StringBuilder str = new System.Text.StringBuilder();
            string result = "";

            try
            {
                //Preparing an HttpWebRequest object for further post operation.  
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url.ToString()) as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;

                    httpWebRequest.Headers.Add("Authorization", authorisation);
                    if (!string.IsNullOrEmpty(Key))
                    {
                        httpWebRequest.Headers.Add("Ocp-Apim-Subscription-Key", Key);
                    }

                    var httpContent = Encoding.UTF8.GetBytes(stringData);

                    System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();

                    // Here authorisation is the bare token, and AuthenticationHeaderValue adds the
                    // Bearer scheme.
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authorisation);

                    var httpContent1 = new System.Net.Http.StringContent(stringData, Encoding.UTF8, "application/json");

                    // Always sends a POST, whatever methodtype says, with an application/json
                    // body.
                    var httpMessage = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, url);
                    httpMessage.Content = httpContent1;

                    // .Result blocks the calling thread until the response arrives. A send failure
                    // arrives as an AggregateException, which the catch below wraps.
                    var httpResponse = httpClient.SendAsync(httpMessage).Result;

                    var reslocation = httpResponse.Headers.Location;


                    if (httpResponse.IsSuccessStatusCode)
                    {
                        // If a success response has no Location header, reslocation is null, so
                        // ToString throws and the catch below logs it and rethrows it wrapped.
                        result = reslocation.ToString();
                    }
                    else
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.Unauthorized || httpResponse.StatusCode == (HttpStatusCode)429)
                        {
                            result = "Unauthorized";
                        }
                        else
                        {
                            // HttpResponseMessage.ToString gives the status line and headers, not
                            // the response body.
                            result = httpResponse.ToString();
                        }
                        
                    }
                }

                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, result, "");
            }
            //On any Exception
            catch (Exception ex)
            {
                //Log Exception
                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, ex.Message.ToString(), "");
                throw new Exception(string.Format("Unable to login to MsTeams: {0}", str), ex);
            }

            return result;
        }

        /// <summary>
        /// Follows the same path as CallMethod but sends no request body and has no timeout resend.
        /// It maps status codes the same way. On a token error it logs in and resends, limited by
        /// its own thread-static depth.
        /// </summary>
        public string CallMethodGet(string url, string methodtype, string contenttype, string authorisation, string stringData, string Key = "", string APIType = "")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            ExLog objLog = new ExLog();
            StringBuilder str = new System.Text.StringBuilder();

            string result = "";
            int resendCounter = callMethodGetLoginDepth;
            string strContentType = ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
            int MaxLoginRecur = 2;
            bool flgParseLoginLimit = Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["MsTeamsLoginRecurLimit"].ToString(), out MaxLoginRecur);
            LoginResponseObject objLoginResponse = new LoginResponseObject();

            try
            {
                //Preparing an HttpWebRequest object for the request.  
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url.ToString()) as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;

                    httpWebRequest.Headers.Add("Authorization", authorisation);
                    if (!string.IsNullOrEmpty(Key))
                    {
                        httpWebRequest.Headers.Add("Ocp-Apim-Subscription-Key", Key);
                    }

                    // No request stream is written, so this method never sends a body, even for
                    // methods that take one.
                    using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted || httpResponse.StatusCode == HttpStatusCode.NoContent || httpResponse.StatusCode == (HttpStatusCode)429)
                        {
                            if (httpResponse.StatusCode == HttpStatusCode.NoContent)
                            {
                                result = "{\"ResponseCode\":204,\"ResponseMessage\":\"Success\"}";
                            }
                            else if (httpResponse.StatusCode == (HttpStatusCode)429)
                            {
                                result = "Unauthorized";
                            }
                            else
                            {
                                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                                {
                                    result = streamReader.ReadToEnd();
                                }
                            }
                        }
                        else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorized";
                        }
                    }
                }

                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, result, "");
            }
            //On any Exception
            catch (System.Net.WebException exception)
            {
                // No response at all: the message is logged and an empty result is returned.
                if (exception.Response == null)
                {
                    objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, exception.Message.ToString(), "");
                    return result;
                }
                using (System.Net.WebResponse responseFromServer = exception.Response)
                {
                    using (var streamReader = new StreamReader(responseFromServer.GetResponseStream()))
                    {
                        string responseText = streamReader.ReadToEnd();
                        if (responseText.Contains("InvalidAuthenticationToken") || responseText.Contains("Authentication_ExpiredToken"))
                        {
                            result = "Unauthorized";

                            // Same limit as CallMethod: with MaxLoginRecur 2, depths 0 to 2 retry
                            // and depth 3 returns "Unauthorized".
                            if (resendCounter <= MaxLoginRecur)
                            {
                                resendCounter = resendCounter + 1;
                                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, responseText, resendCounter.ToString());

                                login();
                                //Update existing token with new token
                                objLoginResponse = SFdr.GetAuthorisedData(strContentType);

                                //Generate Bearer
                                authorisation = "Bearer " + objLoginResponse.access_token;

                                // CallMethodGet has its own counter, so its resends don't use up
                                // CallMethod's budget on the same thread.
                                callMethodGetLoginDepth = resendCounter;
                                try
                                {
                                    result = CallMethodGet(url, methodtype, contenttype, authorisation, stringData, Key, APIType);
                                }
                                finally
                                {
                                    callMethodGetLoginDepth = resendCounter - 1;
                                }
                                responseText = result;
                            }

                        }
                        else
                        {
                            // Other error bodies are returned to the caller unchanged.
                            result = responseText;
                        }
                        objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, responseText, "");
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Exception
                objLog.InsertMsTeamsLog(APIType, "MsTeams", url + "-" + stringData, ex.Message.ToString(), "");

                throw new Exception(string.Format("Unable to login to MsTeams: {0}", str), ex);
            }

            return result;
        }

        /// <summary>
        /// Gets a password-grant token for the configured service user. It returns the token, or an
        /// empty string on any failure, without throwing, and never stores the token.
        /// </summary>
        public string LoginWithUser()
        {
            string result = "";
            string accesstoken = "";

            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            AccessTokenResponse objContent = new AccessTokenResponse();
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            ExLog objLog = new ExLog();
            string url, GrantType, UserName, Resource, clientId, ClientSecret, tenant, MsTeamsVersion, Password;

            string byteAPIKey = null;

            tenant = ConfigurationManager.AppSettings["tenantId"].ToString();
            MsTeamsVersion = ConfigurationManager.AppSettings["MsTeamsAuthVersion"].ToString();
            url = ConfigurationManager.AppSettings["MsTeamsURL"].ToString() + tenant + MsTeamsVersion;
            GrantType = ConfigurationManager.AppSettings["MsTeamsUserGrantType"].ToString();
            Resource = ConfigurationManager.AppSettings["MsTeamsResource"].ToString();
            clientId = ConfigurationManager.AppSettings["MsTeamsclientId"].ToString();
            ClientSecret = ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
            UserName = ConfigurationManager.AppSettings["MsTeamsUserName"].ToString();
            Password = ConfigurationManager.AppSettings["MsTeamsPassword"].ToString();

            // Log copy with both the client secret and the password masked.
            str.Append("grant_type=" + GrantType + "&client_id=" + clientId + "&client_secret=" + "*****" + "&resource=" + Resource + "&username=" + UserName + "&password=" + "*****");

            try
            {
                //Insert authorisation request
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";

                    string stringData = "grant_type=" + Uri.EscapeDataString(GrantType) + "&client_id=" + Uri.EscapeDataString(clientId) + "&client_secret=" + Uri.EscapeDataString(ClientSecret) + "&resource=" + Uri.EscapeDataString(Resource) + "&username=" + Uri.EscapeDataString(UserName) + "&password=" + Uri.EscapeDataString(Password);

                    string json = "";
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), System.Text.Encoding.ASCII))
                    {
                        streamWriter.Write(stringData);
                    }

                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        result = streamReader.ReadToEnd();

                        objContent = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessTokenResponse>(result);

                        // A token is returned before the log call, so successful user logins are
                        // not logged. An empty token falls through to the log and returns an empty
                        // string.
                        if (!string.IsNullOrEmpty(objContent.access_token.ToString()))
                        {
                            accesstoken = objContent.access_token.ToString();
                            return accesstoken;
                        }
                    }

                    objLog.InsertMsTeamsLog("LoginWithUser", "MsTeams", str.ToString(), result, "");
                }
            }
            //On any Exception
            catch (System.Net.WebException exception)
            {
                // No response: the message is logged and an empty string is returned.
                if (exception.Response == null)
                {
                    objLog.InsertMsTeamsLog("LoginWithUser", "MsTeams", str.ToString(), exception.Message.ToString(), "");
                    return "";
                }
                using (System.Net.WebResponse responseFromServer = exception.Response)
                {
                    using (System.Net.HttpWebResponse httpResponse = (System.Net.HttpWebResponse)responseFromServer)
                    {
                        using (System.IO.Stream stream = responseFromServer.GetResponseStream())
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                        {
                            // The error body is logged, and the method ends with an empty token.
                            var text = reader.ReadToEnd();

                            objLog.InsertMsTeamsLog("LoginWithUser", "MsTeams", str.ToString(), text, "");

                            accesstoken = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Exception
                objLog.InsertMsTeamsLog("LoginWithUser", "MsTeams", str.ToString(), ex.Message.ToString(), "");
                accesstoken = "";
            }

            return accesstoken;
        }
    }
}
