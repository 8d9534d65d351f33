/*
 * Forwards JSON request bodies to Salesforce REST endpoints for leads, accounts, opportunities,
 * quotes, quote lines, campaigns and one more record type, and holds two password-grant token
 * requests. Each forwarding method caps and decodes its body, loads the stored token for the
 * configured username through SalesForceDR, and when that token is empty or null calls
 * SalesForceAuthentication.login and reads the store again. It then sends the body with a Bearer
 * header through CallMethod or CallMethodbulk. A result of exactly "Unauthorised" causes one more
 * login, store read and send, with no further retry. No value returned by sfa.login is used; a
 * fresh token reaches these methods only by re-reading the store after each login.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using static IxriDor.BussinessObject.SalesForce.SalesForceConfig;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// Returns the text CallMethod gives back for the Lead endpoint. It returns "" when the
        /// body is over the cap, or when no non-empty token can be obtained even after a second
        /// login.
        /// </summary>
        public string InsertLead(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            // The cap check below works on whatever byte count get1MbBytes returns for the stream.
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            // The comparison is strictly greater-than. A 1,000,000-byte body still goes through,
            // but a 1,000,001-byte body returns "" before any token lookup or network call.
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            // The decoded UTF-8 text is the payload sent in every branch below; the stream itself
            // is not sent.
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            // The "username" key must exist in appSettings. A missing key makes the indexer return
            // null, and ToString on it throws.
            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            // The stored record supplies both the access token and the instance URL used to build
            // the endpoint.
            _object = objDR.GetAuthorisedData(sfusername);

            // This check treats null and "" alike, but the checks further down compare only
            // against "". A token that is still null after the second read therefore takes the
            // first branch and is sent as "Bearer " with nothing after it.
            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            // The URL is built once from the record read at this point. The retry and fallback
            // branches refresh only the bearer token, so they keep this instance URL.
            url = _object.instance_url + "/services/apexrest/Lead/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            // With a non-empty token the body is sent, and sent a second time only if the reply is
            // "Unauthorised". Otherwise a second login is tried, and the body is sent only if that
            // produces a token; if not, result stays "".
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                // Only the exact string "Unauthorised" triggers the refresh. Any other result from
                // CallMethod is returned to the caller unchanged.
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Lead);
                if (result == "Unauthorised")
                {
                    // Login, store read and token rebuild must happen in this order. The retry has
                    // to carry the token read after login, not the rejected one.
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Lead);
                }
            }
            else
            {
                // This is the second login in the same request when the first one also left the
                // token empty.
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                bearertoken = "Bearer " + _object.access_token;
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Lead);
                }
            }

            return result;
        }


        /// <summary>
        /// Sends the data argument as a bulk lead body (only an empty one is replaced by the lead
        /// file on disk), then records the request body and the result in the repository. The
        /// caller only receives "Success" or "Failed", never the CRM response.
        /// </summary>
        public string InsertLeadSoap(string data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();

            string filePath = "E:\\working project\\Working project latest\\IxriDor_Build\\IxriDor with Automation\\bin\\SF_Bulk_Anthe21092017_173541.json";
            string bodydata = data;
            // The caller's body is logged, sent and recorded; the file stands in only for an
            // empty one.
            if (string.IsNullOrEmpty(data) && File.Exists(filePath))
            {
                bodydata = File.ReadAllText(filePath);
            }
            ExLog.InsertAPILog("InsertLeadSoap", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            // The token handling and single retry match the other methods, but every send goes
            // through CallMethodbulk instead of CallMethod.
            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            url = _object.instance_url + "/services/apexrest/Lead/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethodbulk(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Lead);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethodbulk(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Lead);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                bearertoken = "Bearer " + _object.access_token;
                if (_object.access_token != "")
                {
                    result = sfa.CallMethodbulk(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Lead);
                }
            }
            // The repository call runs even when no send happened. In that case result is still
            // "", and that empty result is what gets recorded with the body.
            bool Insertdata = objDR.InsertBulkrecords(bodydata, result);
            if (Insertdata)
            {
                result = "Success";
            }
            else
            {
                result = "Failed";
            }
            return result;
        }

        /// <summary>
        /// Same flow as InsertLead: capped stream body, stored or refreshed token, one retry on
        /// "Unauthorised". The target is the upsertAccount REST endpoint with the Account mapping
        /// value. The request body is not written to the API log.
        /// </summary>
        public string InsertAccount(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            // Bodies over 1,000,000 bytes return "" before the token store is touched.
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            // The endpoint is fixed to the upsertAccount path under the stored instance URL; only
            // the token changes on retry.
            url = _object.instance_url + "/services/apexrest/upsertAccount/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Account);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Account);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                bearertoken = "Bearer " + _object.access_token;
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Account);
                }
            }

            return result;
        }

        /// <summary>
        /// Takes the body as a string. Unlike the stream overloads, it has no size cap and no
        /// request logging before the body is forwarded to the upsertAccount endpoint.
        /// </summary>
        public string InsertAccountSoap(string data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();

            string bodydata = data;
            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            url = _object.instance_url + "/services/apexrest/upsertAccount/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                // A null data throws at this point, after the token lookup and any login have
                // already run, because ToString is called on it.
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Account);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Account);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    // In this fallback branch the text sent is data.ToString(), which for a string
                    // is the same text as bodydata.
                    jsonBody = data.ToString();
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Account);
                }
            }
            return result;
        }
        /// <summary>
        /// Sends the capped body to the Opportunity composite tree endpoint. The request is logged
        /// with the caller's IP before any authentication, and it follows the same single-retry
        /// token flow.
        /// </summary>
        public string InsertOpportunity(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);
            // The log entry is written even when the token lookup or the send fails later.
            ExLog.InsertAPILog("InsertOpportunity", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            // A composite tree URL takes a body shaped as a record tree, so the caller's JSON must
            // already be in that form. This method does not reshape it.
            url = _object.instance_url + "/services/data/v39.0/composite/tree/Opportunity/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Opportunity);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Opportunity);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                bearertoken = "Bearer " + _object.access_token;
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Opportunity);
                }
            }

            return result;
        }

        /// <summary>
        /// Same flow as InsertOpportunity, aimed at the Quote composite tree endpoint with the
        /// Quote mapping value passed to CallMethod.
        /// </summary>
        public string InsertQuote(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);
            // The body is logged before the send, so a record of the request exists even when the
            // later calls throw.
            ExLog.InsertAPILog("InsertQuote", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            url = _object.instance_url + "/services/data/v39.0/composite/tree/Quote/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Quote);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Quote);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Quote);
                }
            }

            return result;
        }

        /// <summary>
        /// Same flow as InsertQuote, aimed at the QuoteLineItem composite tree endpoint with the
        /// QuoteLine mapping value.
        /// </summary>
        public string InsertQuoteLine(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);
            ExLog.InsertAPILog("InsertQuoteLine", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            url = _object.instance_url + "/services/data/v39.0/composite/tree/QuoteLineItem/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.QuoteLine);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.QuoteLine);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.QuoteLine);
                }
            }

            return result;
        }

        /// <summary>
        /// Logs the capped body under its own name, then posts to the same QuoteLineItem composite
        /// tree URL used by InsertQuoteLine. The only difference from that method is the
        /// Scholarship mapping value passed to CallMethod.
        /// </summary>
        public string InsertScholarship(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);
            ExLog.InsertAPILog("InsertScholarship", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            // The path here is the same one built in InsertQuoteLine.
            url = _object.instance_url + "/services/data/v39.0/composite/tree/QuoteLineItem/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Scholarship);
                }
            }

            return result;
        }


        /// <summary>
        /// Runs a password-grant token request whose whole query string is built from appSettings.
        /// It returns the raw response body on HTTP 200 and "" on any other successful status. Any
        /// failure becomes an Exception that names the application URL.
        /// </summary>
        public static string login()
        {
            string resultData = string.Empty;
            StringBuilder loginRequest = new StringBuilder();
            string appURL, grantType, username, password, clientId, clientSecret;

            // ApplicationUrl is prepended as is, so it must end where a query string can start.
            // For example, a value ending in "?" yields "...?grant_type=...&username=...".
            appURL = ConfigurationManager.AppSettings["ApplicationUrl"].ToString();
            grantType = ConfigurationManager.AppSettings["granttype"].ToString();
            username = ConfigurationManager.AppSettings["username"].ToString();
            password = ConfigurationManager.AppSettings["password"].ToString();
            clientId = ConfigurationManager.AppSettings["clientId"].ToString();
            clientSecret = ConfigurationManager.AppSettings["clientSecret"].ToString();


            loginRequest.Append(appURL);
            // The values are appended without URL encoding. A configured value that contains &, =
            // or + would change the parsed query.
            loginRequest.Append("grant_type=" + grantType + "&username=" + username + "&password=" + password + "&client_id=" + clientId + "&client_secret=" + clientSecret);
            try
            {
                // The as-cast yields null for a non-HTTP scheme. In that case no request is sent
                // and resultData is returned as "".
                HttpWebRequest loginHttpWebRequest = WebRequest.Create(loginRequest.ToString()) as HttpWebRequest;
                if (loginHttpWebRequest != null)
                {
                    loginHttpWebRequest.Method = "POST";
                    // An HTTP error status makes GetResponse throw WebException, so the status
                    // check below only separates 200 from other success codes.
                    HttpWebResponse loginhttpWebResponse = loginHttpWebRequest.GetResponse() as HttpWebResponse;
                    try
                    {
                        if (loginhttpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader responseReader = new StreamReader(loginhttpWebResponse.GetResponseStream()))
                            {
                                resultData = responseReader.ReadToEnd();
                            }
                        }
                    }
                    finally
                    {
                        // The response is disposed in finally, so it is released even when reading
                        // the body throws.
                        if (loginhttpWebResponse != null) loginhttpWebResponse.Dispose();
                    }
                }
                return resultData;
            }
            catch (WebException ex)
            {
                // The error response, when present, carries the server's status and body. Both are
                // written to the console before a wrapped exception is thrown.
                WebResponse errorResponse = ex.Response;
                try
                {
                    HttpWebResponse loginhttpWebResponse = (HttpWebResponse)errorResponse;
                    Console.WriteLine("Error code: {0}", loginhttpWebResponse.StatusCode);
                    using (Stream responseData = errorResponse.GetResponseStream())
                    {
                        using (var text = new StreamReader(responseData))
                        {
                            string errorText = text.ReadToEnd();
                            Console.WriteLine(errorText);
                            // This exception is thrown from inside a catch clause, so the general
                            // catch below does not wrap it again; it reaches the caller with the
                            // WebException as its inner exception.
                            throw new Exception(string.Format(
                                "Unable to login to salesforce: {0}", appURL), ex);
                        }
                    }
                }
                finally
                {
                    // The error response is disposed after its body has been read, whether or not
                    // the read succeeds.
                    if (errorResponse != null) errorResponse.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any other failure, such as a missing appSettings key, is wrapped with the same
                // message.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", appURL), e);
            }
        }
        /// <summary>
        /// Same token request as login, but the token endpoint host is fixed in code and the grant
        /// type is the literal password. The body contains no await, so it runs synchronously and
        /// hands back an already finished task.
        /// </summary>
        public async Task<string> Login2()
        {
            string resultData = string.Empty;
            StringBuilder loginRequest = new StringBuilder();
            string appURL, grantType, username, password, clientId, clientSecret;
            appURL = "https://test.salesforce.com/services/oauth2/token?";
            grantType = ConfigurationManager.AppSettings["granttype"].ToString();
            username = ConfigurationManager.AppSettings["username"].ToString();
            password = ConfigurationManager.AppSettings["password"].ToString();
            clientId = ConfigurationManager.AppSettings["clientId"].ToString();
            clientSecret = ConfigurationManager.AppSettings["clientSecret"].ToString();
            loginRequest.Append(appURL);
            // As in login, the credentials go into the query string without encoding.
            loginRequest.Append("grant_type=password&username=" + username + "&password=" + password + "&client_id=" + clientId + "&client_secret=" + clientSecret);
            try
            {
                HttpWebRequest loginHttpWebRequest = WebRequest.Create(loginRequest.ToString()) as HttpWebRequest;
                if (loginHttpWebRequest != null)
                {
                    loginHttpWebRequest.Method = "POST";
                    HttpWebResponse loginhttpWebResponse = loginHttpWebRequest.GetResponse() as HttpWebResponse;
                    try
                    {
                        if (loginhttpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader responseReader = new StreamReader(loginhttpWebResponse.GetResponseStream()))
                            {
                                resultData = responseReader.ReadToEnd();
                            }
                        }
                    }
                    finally
                    {
                        if (loginhttpWebResponse != null) loginhttpWebResponse.Dispose();
                    }
                }
                // resultData stays "" when the status is not 200 or the created request is not an
                // HttpWebRequest.
                return resultData;
            }
            catch (WebException ex)
            {
                WebResponse errorResponse = ex.Response;
                try
                {
                    HttpWebResponse loginhttpWebResponse = (HttpWebResponse)errorResponse;
                    Console.WriteLine("Error code: {0}", loginhttpWebResponse.StatusCode);
                    using (Stream responseData = errorResponse.GetResponseStream())
                    {
                        using (var text = new StreamReader(responseData))
                        {
                            string errorText = text.ReadToEnd();
                            Console.WriteLine(errorText);
                            throw new Exception(string.Format(
                                "Unable to login to salesforce: {0}", appURL), ex);
                        }
                    }
                }
                finally
                {
                    if (errorResponse != null) errorResponse.Dispose();
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Unable to login to salesforce: {0}", appURL), e);
            }
        }

        /// <summary>
        /// Sends the capped body to the Campaign composite tree endpoint, passing the Scholarship
        /// mapping value to CallMethod. Nothing is written to the API log, and the single-retry
        /// token flow is the same as in the other methods.
        /// </summary>
        public string CreateCampign(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            // Oversized bodies return "" before the token store is read.
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            url = _object.instance_url + "/services/data/v39.0/composite/tree/Campaign/";
            httpRequestType = "POST";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Scholarship);
                }
            }

            return result;
        }
        /// <summary>
        /// Turns the caller's campaign JSON into a field-mapped update object and checks the
        /// Salesforce id. It then sends a PATCH to that one Campaign record and returns
        /// CallMethod's result. It returns "" for oversized bodies or an unusable id.
        /// </summary>
        public string UpdateCampign(Stream data)
        {
            string result = "";
            string url = "";
            string httpRequestType = "";
            string contentType = "";
            string bearertoken = "";
            string jsonBody = "";
            SalesForceDR objDR = new SalesForceDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000)
            {
                return string.Empty;
            }
            string bodydata = System.Text.Encoding.UTF8.GetString(buffer);
            // Logging comes before parsing, so bodies that fail to parse are still recorded.
            ExLog.InsertAPILog("UpdateCampign", "Requestloginfo: " + ExLog.GetIp(), bodydata, "", "");

            SFCampaignUpdate sFCampaign = new SFCampaignUpdate();
            SFCampaign sfcm = new SFCampaign();
            JavaScriptSerializer jSerializer = new JavaScriptSerializer();
            // Malformed JSON makes Deserialize throw, and nothing after this line runs.
            sfcm = jSerializer.Deserialize<SFCampaign>(bodydata);
            sFCampaign.ActualCost = sfcm.ActualBudget;
            sFCampaign.AESL_Branch_Actual_Budget__c =sfcm.BranchCode ;
            sFCampaign.Description =sfcm.Discription;
            sFCampaign.EndDate = sfcm.Enddate;
            // Only the exact text "True" gives true. For example, "true", "TRUE" or a missing
            // value all give false.
            sFCampaign.IsActive =sfcm.IsActive=="True"?true:false;
            sFCampaign.Name = sfcm.SourceName;
            sFCampaign.ParentId = sfcm.ParentId;
            sFCampaign.StartDate = sfcm.Startdate;
            sFCampaign.Status =sfcm.Status ;
            sFCampaign.Type = sfcm.Type;
            string sfid = sfcm.Salesforceid;
            // The id is placed straight into the URL path, so it must be non-empty and made only
            // of letters or digits. For example, "701ABC" passes, while "701/x" or "701?a=b"
            // return "" before any token lookup.
            if (string.IsNullOrEmpty(sfid) || !sfid.All(char.IsLetterOrDigit))
            {
                return string.Empty;
            }

            // The payload is replaced by the re-serialized update object, so only the mapped
            // fields are sent and the input's id field is not. JavaScriptSerializer still writes
            // properties left null, as null.
            bodydata = new JavaScriptSerializer().Serialize(sFCampaign).ToString();

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            LoginResponseObject _object = new LoginResponseObject();

            string sfusername = ConfigurationManager.AppSettings["username"].ToString();

            _object = objDR.GetAuthorisedData(sfusername);

            if (_object.access_token == "" || _object.access_token == null)
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
            }

            // The record id forms the last path segment, which addresses one existing Campaign
            // rather than creating one.
            url = _object.instance_url + "/services/data/v51.0/sobjects/Campaign/" + sfid;
            // PATCH changes only the fields present in the body, and the body here carries every
            // mapped field.
            httpRequestType = "PATCH";
            contentType = "application/json";
            bearertoken = "Bearer " + _object.access_token;
            if (_object.access_token != "")
            {
                jsonBody = data.ToString();
                // The re-serialized update object, not the original request text, is what is sent
                // in both this send and the retry.
                result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                if (result == "Unauthorised")
                {
                    sfa.login();
                    _object = objDR.GetAuthorisedData(sfusername);
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, bodydata, ResponseMapping.Get.Scholarship);
                }
            }
            else
            {
                sfa.login();
                _object = objDR.GetAuthorisedData(sfusername);
                if (_object.access_token != "")
                {
                    jsonBody = bodydata;
                    bearertoken = "Bearer " + _object.access_token;
                    result = sfa.CallMethod(url, httpRequestType, contentType, bearertoken, jsonBody, ResponseMapping.Get.Scholarship);
                }
            }

            return result;
        }

    }
}
