/*
 * Wraps a remote HTTP API whose endpoint URLs, access key and service user name come from
 * web.config app settings. Each public call first gets a token from getLearntronToken and then
 * POSTs a hand-built JSON body. The reply becomes a bool, a string or the parsed JSON object.
 * Every text value placed in a body first passes through JsonText, so the ASCII-encoded payload
 * keeps both its characters and its apostrophe quoting. Several methods log a copy of the body to
 * ExLog.InsertAPILog, with apostrophes turned into double quotes and any password masked. Each
 * caller fetches the token before its own try block, so anything getLearntronToken throws reaches
 * that caller.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Serialization;
using System.Net;
using System.Text;
using System.IO;
using System.Data;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Reflection;
using System.Data.SqlClient;
using IxriDor.Util;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
namespace IxriDor.BussinessObject.LearnTron
{
    /// <summary>
    /// Instances hold no fields, and the only state is the static api_key, so every instance
    /// behaves the same and none needs setup before a call.
    /// </summary>
    public class LearntronFunction
    {
        /// <summary>
        /// Read once, when the type is first used. If the leantron_api_key setting is missing,
        /// ToString on null throws inside the static initializer, and every later use of the class
        /// then fails with a TypeInitializationException.
        /// </summary>
        private static string api_key = WebConfigurationManager.AppSettings["leantron_api_key"].ToString();

        private static string JsonText(string value)
        {
            // A null value is sent as empty quotes, so the template still builds.
            if (value == null) return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Doubling the backslash stops a value that ends in one from escaping the closing
                // quote. For example, a\b is sent as a\\b.
                if (c == '\\') sb.Append("\\\\");
                else if (c == '\'' || c == '"' || c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            // Characters above 126 are escaped as well, since Encoding.ASCII would send each
            // one as '?'.
            return sb.ToString();
        }
        /// <summary>
        /// Sends a GET carrying the configured access key, with the caller's user name as the token
        /// header. It returns the reply parsed as JSON and turned back into text. Every other
        /// public method calls this first and uses the result as its learntron-api-token header.
        /// </summary>
        public string getLearntronToken(string username)
        {
            string strResponse = string.Empty;
            // A missing setting makes ToString throw here, before the try, so the exception goes
            // straight to the caller.
            string learntron_url = WebConfigurationManager.AppSettings["leantron_service_url_generateapi"].ToString();
            try
            {
                WebRequest reqLoadAllData = WebRequest.Create(learntron_url);

                if (reqLoadAllData != null)
                {
                    reqLoadAllData.Method = "GET";
                    // Twelve seconds, which is much shorter than the 60-second timeouts the POST
                    // methods set.
                    reqLoadAllData.Timeout = 12000;
                    reqLoadAllData.ContentType = "application/json";
                    reqLoadAllData.Headers.Add("Learntron-Access-Key", api_key);
                    // The user name supplied by the caller travels in this header, not in the URL
                    // or a body.
                    reqLoadAllData.Headers.Add("Learntron-Api-Token", username);

                    // GetResponse throws a WebException on a non-success HTTP status, so error
                    // replies end up in the catch below rather than being read.
                    using (var streamReader = reqLoadAllData.GetResponse().GetResponseStream())
                    {
                        using (var sr = new StreamReader(streamReader))
                        {
                            var result = sr.ReadToEnd();
                            // Formatting with "{0}" just copies the body text.
                            strResponse = string.Format("{0}", result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The exception only goes to the console, and strResponse stays empty.
                Console.WriteLine(ex.ToString());
            }
            // Parsing unwraps a JSON string reply: a body of "abc" in quotes yields abc. After a
            // failed request strResponse is empty, DeserializeObject returns null, and the
            // ToString call throws a NullReferenceException to the caller.
            return JsonConvert.DeserializeObject(strResponse).ToString();
        }

        /// <summary>
        /// Posts the user name and returns the trimmed url member of the reply. Any failure after
        /// the token step gives an empty string.
        /// </summary>
        public string GetUrl(string username)
        {
            string url = string.Empty;

            // Trim throws on a null username, and the token step runs outside the try, so both
            // kinds of failure propagate instead of producing an empty URL.
            string strResponse = getLearntronToken(username.Trim());
            string learntron_url = WebConfigurationManager.AppSettings["leantron_service_url_getauth"].ToString();

            try
            {
                // Unlike the URL setting above, a missing leantron_username setting is read inside
                // the try, so it is caught and the method returns an empty string.
                string learntron_username = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_url);
                if (reqLoadAllData != null)
                {
                    var postMessage = Encoding.ASCII.GetBytes("{'stringParameter':'" + JsonText(username) + "'}");

                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    reqLoadAllData.Headers.Add("username", learntron_username);

                    reqLoadAllData.ContentType = @"application/json";
                    // ContentLength must equal the number of bytes written below. ASCII gives one
                    // byte per character, and JsonText leaves only characters from 32 to 126 in
                    // each value.
                    reqLoadAllData.ContentLength = postMessage.Length;

                    // The request body must be written and the stream closed before GetResponse
                    // sends the request.
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    // This method sets no Timeout, so the WebRequest default applies, unlike the
                    // 60-second limit in the other POST methods.
                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {

                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            // If the reply has no url member, or it is null, this line throws
                            // inside the try, and the method falls back to the empty string.
                            url = jsonResponseObj.url.ToString().Trim();

                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {

            }

            return url;
        }

        /// <summary>
        /// Creates a remote user and returns the reply converted to bool. It writes an API log
        /// entry whatever the outcome.
        /// </summary>
        public bool createUser(string username, string firstname, string lastname, string email, string pwd)
        {
            bool blResponse = false;
            // The token is requested for the new user's own name, outside the try, so token
            // failures propagate.
            string strResponse = getLearntronToken(username.Trim());
            var script = string.Empty;
            // This variable holds the endpoint URL read from the create_user setting; it is passed
            // to WebRequest.Create below.
            string learntron_username = WebConfigurationManager.AppSettings["create_user"].ToString();
            string param = "";
            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);
                if (reqLoadAllData != null)
                {
                    // contexts is sent as the quoted text [5] rather than a JSON array, and
                    // authType is sent as a bare number.
                    var postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(username) + "','firstName':'" + JsonText(firstname) + "','lastName':'" + JsonText(lastname) + "','email':'" + JsonText(email) + "','password':'" + JsonText(pwd) + "','contexts':'[5]','authType':3}");
                    // The bytes are pure ASCII, so decoding them as UTF-8 gives back the same
                    // text. This copy is only for the log.
                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    // Only the template's quotes are affected, because JsonText already escaped
                    // any apostrophe inside the values.
                    param = param.Replace("'", "\"");
                    param = Regex.Replace(param, "\"password\":\".*?\",\"contexts\"", "\"password\":\"****\",\"contexts\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    // Sixty seconds, for both the request write and the reply.
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            // A JSON true or false converts directly. A reply that cannot be
                            // converted to a boolean throws here, and blResponse stays false.
                            blResponse = Convert.ToBoolean(jsonResponseObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under the class name joined to the method name by an
                // underscore, for example LearntronFunction_createUser.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // This log runs after both success and failure. param is still empty if the failure
            // came before the body was built, and only the bool result is logged, not the raw
            // reply.
            ExLog.InsertAPILog("createUser", "LearnTron", param, blResponse.ToString(), "");
            return blResponse;
        }

        /// <summary>
        /// Asks the validate endpoint about an email address and reports whether the reply carried
        /// any non-empty value.
        /// </summary>
        public bool checkIfUserExist(string email)
        {
            bool blResponse = false;
            // The email doubles as the token user name and as the stringParameter value.
            string username = email;
            string strResponse = getLearntronToken(email.Trim());
            string script = string.Empty;
            string learntron_url = WebConfigurationManager.AppSettings["validate_User_By_Email"].ToString();
            string param = "";
            try
            {
                string learntron_username = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_url);
                if (reqLoadAllData != null)
                {
                    var postMessage = Encoding.ASCII.GetBytes("{'stringParameter':'" + JsonText(username) + "'}");
                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    // Unlike createUser, this call also sends the configured service user name in
                    // a username header.
                    reqLoadAllData.Headers.Add("username", learntron_username);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            // An empty body, a JSON null or an empty JSON string gives false. Any
                            // other JSON, including false or {}, gives true, so a reply of false
                            // still counts as a user existing.
                            if (jsonResponseObj == null || Convert.ToString(jsonResponseObj) == "")
                            {
                                blResponse = false;
                            }
                            else
                            {
                                blResponse = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // Logs the bool result and the body sent, under the checkIfUserExist name.
            ExLog.InsertAPILog("checkIfUserExist", "LearnTron", param, blResponse.ToString(), "");
            return blResponse;
        }

        /// <summary>
        /// Posts new profile values for a user and returns true only for a JSON true reply. It
        /// writes no API log or exception log, so a false reply and a failure look the same to the
        /// caller.
        /// </summary>
        public bool updateUser(string username, string firstname, string lastname, string email, string pwd)
        {
            bool blResponse = false;

            string strResponse = getLearntronToken(username.Trim());

            var script = string.Empty;

            // This variable holds the endpoint URL read from the update_user setting.
            string learntron_username = WebConfigurationManager.AppSettings["update_user"].ToString();

            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();

                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);

                if (reqLoadAllData != null)
                {
                    // Unlike createUser, the body carries no contexts or authType, and the
                    // password is sent as given after escaping.
                    var postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(username)
                                + "','firstName': '" + JsonText(firstname) + "','lastName':'" + JsonText(lastname) + "','email':'" + JsonText(email) + "','password':'" + JsonText(pwd) + "'}");

                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    // The username header carries the configured service user name, not the user
                    // being updated.
                    reqLoadAllData.Headers.Add("username", learntron_url_per);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            // Only a JSON true sets the result. Any other reply, or a comparison
                            // that throws, leaves false.
                            if (jsonResponseObj == true)
                            {
                                blResponse = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {

            }

            return blResponse;
        }

        /// <summary>
        /// Assigns a user to batches and returns the parsed reply on success, or a boxed false on
        /// failure. The return type is therefore object, and callers must handle both a JSON value
        /// and a bool.
        /// </summary>
        public object mapUsertoBatches(string userName, int[] batchIds, string availableUntil, int userContext, string userRole)
        {
            string strResponse = getLearntronToken(userName.Trim());

            var script = string.Empty;
            string learntron_username = WebConfigurationManager.AppSettings["map_user_to_batches"].ToString();
            string param = "";
            string response = "";
            bool blResponse = false;

            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);

                if (reqLoadAllData != null)
                {
                    // A null batchIds throws on Length inside the try, so the method logs with an
                    // empty param and returns false.
                    byte[] postMessage = null;
                    // Each branch sends the same fields and differs only in how many batch ids it
                    // lists, from one to seven; the last branch lists any other count.
                    if (batchIds.Length == 1)
                    {
                        // Batch ids are sent as bare numbers, while userContext is sent as quoted
                        // text. For example, ids {3,7} and context 2 produce 'batchIds':[3,7] and
                        // 'userContext':'2'.
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                + "','batchIds':[" + batchIds[0] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");

                    }
                    else if (batchIds.Length == 2)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");

                    }
                    else if (batchIds.Length == 3)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "," + batchIds[2] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }
                    else if (batchIds.Length == 4)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "," + batchIds[2] + "," + batchIds[3] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }
                    else if (batchIds.Length == 5)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "," + batchIds[2] + "," + batchIds[3] + "," + batchIds[4] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }
                    else if (batchIds.Length == 6)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "," + batchIds[2] + "," + batchIds[3] + "," + batchIds[4] + "," + batchIds[5] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }
                    else if (batchIds.Length == 7)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + batchIds[0] + "," + batchIds[1] + "," + batchIds[2] + "," + batchIds[3] + "," + batchIds[4] + "," + batchIds[5] + "," + batchIds[6] + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }
                    else
                    {
                        // string.Join gives the same text as the explicit branches, for example
                        // "3,7". An empty array gives [] and is still sent.
                        postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(userName)
                                 + "','batchIds':[" + string.Join(",", batchIds) + "],'availableUntil':'" + JsonText(availableUntil) + "','userContext':'" + userContext + "','userRole':'" + JsonText(userRole) + "'}");
                    }

                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    reqLoadAllData.Headers.Add("username", learntron_url_per);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse webResponse = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            // The raw reply text is kept for the API log entry below.
                            response = result;
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);
                            // blResponse is computed from the reply but is not what this path
                            // returns.
                            if (jsonResponseObj == null || Convert.ToString(jsonResponseObj) == "")
                            {
                                blResponse = false;
                            }
                            else
                            {
                                blResponse = true;
                            }
                            // On success the raw reply, not a bool, is logged with the body sent.
                            ExLog.InsertAPILog("mapUsertoBatches", "LearnTron", param, response, "");
                            // Returns the parsed JSON, which may be null, straight out of the
                            // using blocks; the responses are disposed on the way out.
                            return jsonResponseObj;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message goes to the API log with whatever part of param had been
                // built.
                ExLog.InsertAPILog("mapUsertoBatches", "LearnTron", param, ex.Message, "");
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            // Reached only after an exception, so the caller receives a boxed false here.
            return blResponse;
        }

        /// <summary>
        /// Posts one string and hands back the parsed reply unchanged. Any failure after the token
        /// step gives a boxed false, and nothing is logged.
        /// </summary>
        public object getAuthenticatedUrlForUser(string strParam)
        {
            // The same string serves as the token user name and as the body's stringParameter.
            string strResponse = getLearntronToken(strParam.Trim());

            var script = string.Empty;

            string learntron_username = WebConfigurationManager.AppSettings["Get_Authenticated_Url_For_User"].ToString();

            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();

                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);

                if (reqLoadAllData != null)
                {
                    // Same one-field body shape as GetUrl, but sent to the endpoint from the
                    // Get_Authenticated_Url_For_User setting.
                    var postMessage = Encoding.ASCII.GetBytes("{'stringParameter':'" + JsonText(strParam) + "'}");

                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    reqLoadAllData.Headers.Add("username", learntron_url_per);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;

                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse webResponse = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            var jsonResponseObj = JsonConvert.DeserializeObject(result);
                            // The caller gets the parsed JSON, or null for an empty body, not a
                            // string.
                            return jsonResponseObj;

                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }

            // Any exception is swallowed, and the caller gets false boxed as object.
            object response = false;

            return response;
        }

        /// <summary>
        /// Creates a user the same way as createUser, adding notification and skill-assignment
        /// flags and an organizational metadata field that carries ssoId.
        /// </summary>
        public bool createUserSSO(string username, string firstname, string lastname, string email, string pwd,string ssoId)
        {
            bool blResponse = false;
            string strResponse = getLearntronToken(username.Trim());
            var script = string.Empty;
            string learntron_username = WebConfigurationManager.AppSettings["create_user"].ToString();
            string param = "";
            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);
                if (reqLoadAllData != null)
                {
                    // The extra members follow authType. ssoId is placed as the fieldValue of the
                    // metadata entry whose fieldId is 8.
                    var postMessage = Encoding.ASCII.GetBytes("{'userName':'" + JsonText(username) + "','firstName':'" + JsonText(firstname) + "','lastName':'" + JsonText(lastname) + "','email':'" + JsonText(email) + "','password':'" + JsonText(pwd) + "','contexts':'[5]','authType':3 , 'notifyUser':false, 'triggerDefaultSkillAssignment': false , 'organizationalMetaDataFields': [{ 'fieldId': 8 , 'fieldValue': '" + JsonText(ssoId) + "' , 'fieldType':'String'  }]    }");
                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    // The same mask still works because password is still directly followed by
                    // contexts in this body.
                    param = Regex.Replace(param, "\"password\":\".*?\",\"contexts\"", "\"password\":\"****\",\"contexts\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            blResponse = Convert.ToBoolean(jsonResponseObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // Logged under createUserSSO with the masked body and the bool result.
            ExLog.InsertAPILog("createUserSSO", "LearnTron", param, blResponse.ToString(), "");
            return blResponse;
        }

        /// <summary>
        /// Maps a user to batches through an SSO value and returns the parsed reply, or a boxed
        /// false, as mapUsertoBatches does.
        /// </summary>
        public object mapUsertoBatchesSSO(string userName, int[] batchIds, string availableUntil, int userContext, string userRole, string ssoId)
        {
            // userName is used only to get the token; the body identifies the user by ssoId.
            string strResponse = getLearntronToken(userName.Trim());

            var script = string.Empty;
            string learntron_username = WebConfigurationManager.AppSettings["map_user_to_batches_SSO"].ToString();
            string param = "";
            string response = "";
            bool blResponse = false;

            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);

                if (reqLoadAllData != null)
                {
                    byte[] postMessage = null;
                    // Ids {3,7} become "3,7", and all counts share one template.
                    string batchsValues = string.Join(",", batchIds);
                    // With an empty array postMessage stays null. GetString then throws an
                    // ArgumentNullException inside the try, so the method logs an empty param and
                    // returns false without sending anything.
                    if (batchIds.Length >= 1)
                    {
                        postMessage = Encoding.ASCII.GetBytes("{'ssoUdfId':8, 'UDFValue':'"+JsonText(ssoId)+"' , 'batchIds':[" + batchsValues+ "], 'userRole':'"+JsonText(userRole)+"' , 'userContext':'"+userContext+"'   }");
                    }

                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    reqLoadAllData.Method = "POST";

                    // Only the token header is sent. HTTP header names ignore case, so the
                    // different capitalization matches the other methods.
                    reqLoadAllData.Headers.Add("Learntron-Api-Token", strResponse);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse webResponse = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            response = result;
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);
                            if (jsonResponseObj == null || Convert.ToString(jsonResponseObj) == "")
                            {
                                blResponse = false;
                            }
                            else
                            {
                                blResponse = true;
                            }
                            ExLog.InsertAPILog("mapUsertoBatchesSSO", "LearnTron", param, response, "");
                            // Returns the parsed reply after logging the raw text, as in
                            // mapUsertoBatches.
                            return jsonResponseObj;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("mapUsertoBatchesSSO", "LearnTron", param, ex.Message, "");
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            // Reached only after an exception, giving a boxed false.
            return blResponse;
        }

        /// <summary>
        /// Links one user name to an SSO value and returns the parsed reply, or a boxed false after
        /// an exception.
        /// </summary>
        public object mapSSOIdForUsers(string userName,  string ssoId)
        {
            string strResponse = getLearntronToken(userName.Trim());

            var script = string.Empty;
            string learntron_username = WebConfigurationManager.AppSettings["map_ssoId_forUsers"].ToString();
            string param = "";
            string response = "";
            bool blResponse = false;

            try
            {
                string learntron_url_per = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_username);

                if (reqLoadAllData != null)
                {
                    byte[] postMessage = null;
                    // Sends a single-entry ssoMappings array. For example, user ann and value x1
                    // give [{ 'userName': 'ann' , 'UDFValue':'x1' }].
                    postMessage = Encoding.ASCII.GetBytes("{'ssoUdfId':8,'ssoMappings':[{ 'userName': '"+JsonText(userName)+"' , 'UDFValue':'"+JsonText(ssoId)+"' }]}");

                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("learntron-api-token", strResponse);
                    reqLoadAllData.Headers.Add("username", learntron_url_per);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse webResponse = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            response = result;
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);
                            if (jsonResponseObj == null || Convert.ToString(jsonResponseObj) == "")
                            {
                                blResponse = false;
                            }
                            else
                            {
                                blResponse = true;
                            }
                            ExLog.InsertAPILog("mapSSOIdForUsers", "LearnTron", param, response, "");
                            // On success the raw reply is logged and the parsed JSON is returned,
                            // which may be null.
                            return jsonResponseObj;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("mapSSOIdForUsers", "LearnTron", param, ex.Message, "");
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            // Reached only after an exception, giving a boxed false.
            return blResponse;
        }

        /// <summary>
        /// Uses the same request and truth test as checkIfUserExist, but posts to the
        /// get_user_by_email endpoint, sends no username header and logs under its own name.
        /// </summary>
        public bool getUserByEmail(string email)
        {
            bool blResponse = false;
            string username = email;
            string strResponse = getLearntronToken(email.Trim());
            string script = string.Empty;
            string learntron_url = WebConfigurationManager.AppSettings["get_user_by_email"].ToString();
            string param = "";
            try
            {
                string learntron_username = WebConfigurationManager.AppSettings["leantron_username"].ToString();
                WebRequest reqLoadAllData = WebRequest.Create(learntron_url);
                if (reqLoadAllData != null)
                {
                    var postMessage = Encoding.ASCII.GetBytes("{'stringParameter':'" + JsonText(username) + "'}");
                    param = System.Text.Encoding.UTF8.GetString(postMessage);
                    param = param.Replace("'", "\"");
                    reqLoadAllData.Method = "POST";

                    reqLoadAllData.Headers.Add("Learntron-api-token", strResponse);

                    reqLoadAllData.ContentType = @"application/json";
                    reqLoadAllData.ContentLength = postMessage.Length;
                    reqLoadAllData.Timeout = 60000;
                    Stream stream = reqLoadAllData.GetRequestStream();
                    stream.Write(postMessage, 0, postMessage.Length);
                    stream.Close();

                    using (HttpWebResponse response = reqLoadAllData.GetResponse() as HttpWebResponse)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string result = streamReader.ReadToEnd();
                            dynamic jsonResponseObj = JsonConvert.DeserializeObject(result);

                            // The same rule applies: only an empty body, a JSON null or an empty
                            // JSON string counts as not found.
                            if (jsonResponseObj == null || Convert.ToString(jsonResponseObj) == "")
                            {
                                blResponse = false;
                            }
                            else
                            {
                                blResponse = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // Logs the body sent and the bool result, including after a caught exception.
            ExLog.InsertAPILog("getUserByEmail", "LearnTron", param, blResponse.ToString(), "");
            return blResponse;
        }

    }
}
