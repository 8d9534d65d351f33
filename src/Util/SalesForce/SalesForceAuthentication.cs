/*
 * Sends HTTP requests to a remote REST API through HttpWebRequest and turns each answer into a
 * string for the caller. login builds an OAuth token request from app settings, and on a 200
 * answer stores the returned access token and instance URL through SalesForceDR. The CallMethod
 * variants take a ready URL, verb, content type and Authorization value, send the body, and choose
 * the returned text from the HTTP status and a ResponseMapping.Get kind. Every method forces TLS
 * 1.2 before connecting. In each CallMethod variant, an error body mentioning "invalid" or
 * "expired" becomes the marker "Unauthorised", and other non-HTTP failures are rethrown wrapped in
 * an Exception that keeps the original as InnerException. The variants differ in which kinds their
 * switches list, in what and how they log, and in CallMethodbulk parsing per-record ids out of the
 * body.
 */
using IxriDor.BussinessObject;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using IxriDor.ViewModel;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.DataRepository.SalesForce;
using IxriDor.DataRepository.LorrinexInteraUtil;

namespace IxriDor.Util.SalesForce
{
    /// <summary>
    /// Holds no fields. Each method builds its own request and repository objects, so instances
    /// share nothing except the process-wide ServicePointManager setting.
    /// </summary>
    public class SalesForceAuthentication
    {
        public SalesForceAuthentication()
        {
            // SecurityProtocol is a static setting that applies to every connection the process
            // opens afterwards. Constructing an instance therefore switches all later
            // HttpWebRequest traffic in the AppDomain to TLS 1.2, not only this class's calls.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Requests an OAuth token with either the password grant or the refresh-token grant,
        /// chosen by the granttype setting, and persists the token. It returns nothing, so success
        /// is visible only through what SalesForceDR stores. Failures arrive as exceptions whose
        /// message names the ApplicationUrl setting.
        /// </summary>
        public void login()
        {
            // Set again on every call so the handshake uses TLS 1.2 even if other code in the
            // process changed the static value after this instance was built.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Starts as an empty LoginResponseObject and is replaced only when a 200 answer is
            // parsed.
            var lr = new LoginResponseObject();
            var uriAddress = new StringBuilder();
            string applicationurl, granttype, username, password, clientid, clientsecret, refreshToken;

            // AppSettings returns null for a missing key, so if any of these seven keys is absent,
            // ToString throws NullReferenceException. These reads sit before the try, so that
            // exception reaches the caller unwrapped rather than as the login message.
            applicationurl = ConfigurationManager.AppSettings["ApplicationUrl"].ToString();
            granttype = ConfigurationManager.AppSettings["granttype"].ToString();
            refreshToken = ConfigurationManager.AppSettings["refreshToken"].ToString();
            username = ConfigurationManager.AppSettings["username"].ToString();
            password = ConfigurationManager.AppSettings["password"].ToString();
            clientid = ConfigurationManager.AppSettings["clientId"].ToString();
            clientsecret = ConfigurationManager.AppSettings["clientSecret"].ToString();

            // Only the exact, case-sensitive value "password" selects the password grant. Every
            // other value, including an empty one, sends refresh_token instead, so the
            // refreshToken setting must then hold a usable token.
            if (granttype == "password")
            {
                // ApplicationUrl is joined directly to grant_type=, so it must already end with
                // the ? or & that opens the parameter list. For example, a base ending in "?"
                // yields "<base>?grant_type=password&username=...&client_secret=...". Values are
                // appended without URL encoding, so each setting must already be query-safe.
                uriAddress.Append(
                    applicationurl + "grant_type=" + granttype + "&username=" + username + "&password=" + password + "&client_id=" + clientid + "&client_secret=" +
                    clientsecret);
            }
            else
            {
                // The refresh-token grant sends refresh_token in place of username and password.
                // The username setting is still read and is later passed to InsertAccessToken on
                // this path too.
                uriAddress.Append(
                  applicationurl + "grant_type=" + granttype + "&refresh_token=" + refreshToken + "&client_id=" + clientid + "&client_secret=" +
                  clientsecret);
            }

            try
            {
                // WebRequest.Create returns an HttpWebRequest for http and https URIs. For any
                // other scheme it supports, the as-cast yields null and the method returns without
                // sending anything or raising an error.
                var webRequest = System.Net.WebRequest.Create(uriAddress.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    // All parameters travel in the query string, and no request stream is opened,
                    // so the POST carries no body.
                    webRequest.Method = "POST";
                    // GetResponse throws WebException for 4xx and 5xx answers, so only successful
                    // answers reach the status test below.
                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        // A successful answer other than 200, such as 201, is neither parsed nor
                        // stored and raises no error, so the call ends silently.
                        if (s.StatusCode == System.Net.HttpStatusCode.OK)
                            using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                            {
                                var responseBody = reader.ReadToEnd();
                                // Newtonsoft maps the JSON token answer by property name.
                                // access_token must be present: calling ToString on a null value
                                // throws, and the general catch below wraps that exception.
                                lr = JsonConvert.DeserializeObject<LoginResponseObject>(responseBody);
                                var _objSalesforceDR = new SalesForceDR();
                                // Passes the token text, the returned instance_url as is, and the
                                // configured username to the repository. This is the only place
                                // login persists anything.
                                _objSalesforceDR.InsertAccessToken(username, lr.access_token.ToString(), lr.instance_url);
                            }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // ex.Response holds the server's answer when one arrived. A timeout or refused
                // connection leaves it null, and the cast and StatusCode read below then throw
                // NullReferenceException.
                System.Net.WebResponse errResp = ex.Response;
                using (var errorResponse = (System.Net.HttpWebResponse)errResp)
                {
                    // The status code goes only to the console. The exception thrown below names
                    // the URL, and the status is reachable through its InnerException's Response.
                    Console.WriteLine("Error code: {0}", errorResponse.StatusCode);
                    using (Stream respStream = errResp.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            string text = reader.ReadToEnd();
                            // An exception thrown inside this catch is not caught by the sibling
                            // catch (Exception) clause. The caller therefore gets this message
                            // with the WebException as InnerException.
                            throw new Exception(string.Format("Unable to login to salesforce: {0}", applicationurl), ex);
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                // Any other failure, such as a JSON parse error or an exception from
                // InsertAccessToken, is wrapped with the same message and keeps the original as
                // InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", applicationurl), ec);
            }
        }

        /// <summary>
        /// Sends stringData with the given verb, content type and Authorization value, and returns
        /// a string chosen by status and responseresult. The result is the raw body for most kinds,
        /// LoginResponseObject.ToString() for Login, "Unauthorised" for a 401 or an invalid/expired
        /// error body, the mapped error body for the kinds the catch lists, and "" otherwise.
        /// authorisation is sent verbatim, so the caller supplies the full header value, including
        /// any scheme prefix.
        /// </summary>
        public string CallMethod(string url, string methodtype, string contenttype, string authorisation, string stringData, SalesForceConfig.ResponseMapping.Get responseresult)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Used only for the Insert_ANTHE_Log calls made after an answer or error has been
            // mapped.
            LorrinexInteraUtilDR ObjPREDR = new LorrinexInteraUtilDR();
            var uriAddress = new StringBuilder();
            // Starts empty, so any status or kind not matched below returns "" rather than null.
            string result = "";

            try
            {
                // A null url throws NullReferenceException here, and the general catch wraps it.
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = methodtype;
                    webRequest.ContentType = contenttype;
                    webRequest.Headers.Add("Authorization", authorisation);

                    // The body is written for every verb, so stringData must be non-null.
                    // HttpWebRequest throws ProtocolViolationException when a body is opened for
                    // GET or HEAD, and the general catch wraps that as well. ContentLength is the
                    // UTF-8 byte count, not the character count: "é" is one character but two
                    // bytes, giving 2.
                    var data = Encoding.UTF8.GetBytes(stringData);
                    // Must be set before GetRequestStream. HttpWebRequest refuses changes once the
                    // request stream is open, and the bytes written must match this count.
                    webRequest.ContentLength = data.Length;

                    // Opening the request stream makes the connection. DNS or connect failures
                    // surface here as a WebException with no Response.
                    var outStream = webRequest.GetRequestStream();
                    outStream.Write(data, 0, data.Length);
                    // Closing the stream completes the body before GetResponse waits for the
                    // answer.
                    outStream.Close();

                    // The log call below sits inside this block, so it runs before the response is
                    // disposed and its connection released.
                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        // 200, 201, 202 and 204 (a PATCH's answer) are treated as success; 204 has no body,
                        // so its status text is the result. Any other status leaves result empty unless it is 401.
                        if (s.StatusCode == System.Net.HttpStatusCode.NoContent) result = s.StatusCode.ToString();
                        else if (s.StatusCode == System.Net.HttpStatusCode.OK || s.StatusCode == System.Net.HttpStatusCode.Created || s.StatusCode == System.Net.HttpStatusCode.Accepted)
                        using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                        {
                            // The whole body is read as text before any mapping. StreamReader
                            // decodes it as UTF-8 unless a byte-order mark says otherwise.
                            var responseBody = reader.ReadToEnd();
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                // Every listed kind except Login returns the body text unchanged.
                                // Kinds not listed here, such as SFPSIDCallBack or
                                // UpdateStudentDetails, leave result empty even on success.
                                switch (responseresult)
                                {
                                    case SalesForceConfig.ResponseMapping.Get.Login:
                                        // JavaScriptSerializer maps the JSON by property name. The
                                        // returned string is whatever LoginResponseObject.ToString
                                        // produces; without an override, that is the type's name
                                        // rather than the token.
                                        var lr = serializer.Deserialize<LoginResponseObject>(responseBody);
                                        result = lr.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Lead:
                                        var leadresponse = responseBody.ToString();
                                        result = leadresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Account:
                                        var accountresponse = responseBody.ToString();
                                        result = accountresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                        var Opportunityresponse = responseBody.ToString();
                                        result = Opportunityresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Quote:
                                        var Quoteresponse = responseBody.ToString();
                                        result = Quoteresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                        var QuoteLineresponse = responseBody.ToString();
                                        result = QuoteLineresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                        var Scholarshipresponse = responseBody.ToString();
                                        result = Scholarshipresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                        var GetStudentDetailsresponse = responseBody.ToString();
                                        result = GetStudentDetailsresponse;
                                        break;

                                case SalesForceConfig.ResponseMapping.Get.LMSByPass:
                                    var LMSByPassresponse = responseBody.ToString();
                                    result = LMSByPassresponse;
                                    break;
                                // GenricHit returns the body like the other raw kinds, but the
                                // check below keeps it out of the log.
                                case SalesForceConfig.ResponseMapping.Get.GenricHit:
                                    var GenricHitresponse = responseBody.ToString();
                                    result = GenricHitresponse;
                                    break;
                            }
                           
                        }
                        else if(s.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            // This is the same marker the catch returns for invalid or expired
                            // tokens, so both paths produce one value to test for.
                            result = "Unauthorised";
                        }
                        // Only GenricHit calls skip the log. Every other kind writes result, which
                        // may be empty or "NoContent", under the fixed tag
                        // InsertOpportunityForERPSoap.
                        if(SalesForceConfig.ResponseMapping.Get.GenricHit != responseresult)
                        ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // Present only when an HTTP answer arrived. For a timeout or refused connection it
                // is null, and the exception raised on the next line leaves the method unwrapped,
                // because a catch clause does not catch what a sibling clause throws.
                System.Net.WebResponse errResp = ex.Response;
                using (StreamReader reader = new StreamReader(errResp.GetResponseStream()))
                {
                    string responseBody = reader.ReadToEnd();
                    // This is a case-sensitive substring test anywhere in the body. A message
                    // containing "Session expired or invalid" matches, but a body carrying only
                    // "INVALID_SESSION_ID" does not. Any error text that merely contains either
                    // lowercase word, such as a field reported as invalid, also matches.
                    if (responseBody.Contains("invalid") || responseBody.Contains("expired"))
                    {
                        // Returning from inside the catch skips the Insert_ANTHE_Log call after
                        // this block, so invalid/expired errors are not logged.
                        return result = "Unauthorised";
                    }
                    else
                    {
                        using (var reader1 = new StreamReader(errResp.GetResponseStream()))
                        {
                            var responseBody1 = responseBody;
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                          
                                // Error bodies are returned raw for the listed kinds, except
                                // Login, which is parsed as LoginResponseObjectFailed. LMSByPass
                                // is not listed here, so an LMSByPass error returns an empty
                                // result.
                                switch (responseresult)
                                {
                                    case SalesForceConfig.ResponseMapping.Get.Login:
                                        // A body that is not valid JSON makes Deserialize throw.
                                        // Because this runs inside the WebException catch, that
                                        // exception leaves the method unwrapped.
                                        var lr = serializer.Deserialize<LoginResponseObjectFailed>(responseBody1);
                                        result = lr.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Lead:
                                        var leadresponse = responseBody.ToString();
                                        result = leadresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Account:
                                        result = responseBody.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                        var Opportunityresponse = responseBody.ToString();
                                        result = Opportunityresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Quote:
                                        var Quoteresponse = responseBody.ToString();
                                        result = Quoteresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                        var QuoteLineresponse = responseBody.ToString();
                                        result = QuoteLineresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                        var Scholarshipresponse = responseBody.ToString();
                                        result = Scholarshipresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                        var GetStudentDetailsresponse = responseBody.ToString();
                                        result = GetStudentDetailsresponse;
                                        break;
                                case SalesForceConfig.ResponseMapping.Get.SFPSIDCallBack:
                                    var UpdatePSIDCallBackResponse = responseBody.ToString();
                                    result = UpdatePSIDCallBackResponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.GenricHit:
                                    var GenricHitexresponse = responseBody.ToString();
                                    result = GenricHitexresponse;
                                    break;
                            }
                        }
                    }
                }
                // The error path logs whatever result the switch produced. That can be an empty
                // string, for example for a kind the switch does not list.
                if (SalesForceConfig.ResponseMapping.Get.GenricHit != responseresult)
                    ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
            }
            catch (Exception ec)
            {
                // Wraps failures raised inside the try that are not WebException, such as a null
                // url, a body on GET, a parse error or a logging failure, keeping the original as
                // InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", uriAddress), ec);
            }
            // Reached after a mapped answer or a mapped WebException. The invalid/expired path has
            // already returned.
            return result;
        }

        /// <summary>
        /// Sends a bulk payload like CallMethod. On a 200, 201 or 202 answer, it splits the body
        /// into per-record objects, extracts known id fields by text matching rather than JSON
        /// parsing, passes each record to SalesForceDR.InsertBulkAnthe, and returns the raw body.
        /// The success branch ignores responseresult. No Insert_ANTHE_Log call happens on any path.
        /// A 204 or other unlisted success returns "" with nothing saved.
        /// </summary>
        public string CallMethodbulk(string url, string methodtype, string contenttype, string authorisation, string stringData, SalesForceConfig.ResponseMapping.Get responseresult)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            var uriAddress = new StringBuilder();
            string result = "";

            try
            {
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = methodtype;
                    webRequest.ContentType = contenttype;
                    webRequest.Headers.Add("Authorization", authorisation);

                    var data = Encoding.UTF8.GetBytes(stringData);
                    webRequest.ContentLength = data.Length;

                    var outStream = webRequest.GetRequestStream();
                    outStream.Write(data, 0, data.Length);
                    outStream.Close();
                    // One repository instance serves every record parsed from this answer.
                    IxriDor.DataRepository.SalesForce.SalesForceDR ObjSFA = new DataRepository.SalesForce.SalesForceDR();
                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        if (s.StatusCode == System.Net.HttpStatusCode.OK || s.StatusCode == System.Net.HttpStatusCode.Created || s.StatusCode == System.Net.HttpStatusCode.Accepted)
                            using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                            {
                                var responseBody = reader.ReadToEnd().ToString();
                                string responseBody1 = responseBody;
                                // Splitting on '}' gives one piece per record object plus a
                                // trailing piece. For example,
                                // [{"us_id":"P1","sfdc_lead_id":"L1"},{"us_id":"P2"}] splits into
                                // [{"us_id":"P1","sfdc_lead_id":"L1" then ,{"us_id":"P2" then ],
                                // and the ST.Length - 1 bound skips the final ]. A nested object
                                // or a } inside a string value would cut a record at that point.
                                string[] ST = responseBody1.Split('}');
                                for (int i = 0; i < ST.Length - 1; i++)
                                {
                                    // Removes every bracket and brace. Pieces after the first keep
                                    // the comma that separated the objects, so their AA[0] is
                                    // empty and their real fields start at index 1.
                                    string aa = ST[i].Replace("[", "").Replace("{", "").Replace("}", "").Replace("]", "").ToString();
                                    // Assumes no value contains a comma. A value with one is split
                                    // across two pieces, and only the part before the comma is
                                    // kept.
                                    string[] AA = aa.Split(',');
                                    // Every field starts empty, so an id missing from a record is
                                    // passed on as "" rather than null.
                                    string success = "", sfdc_quotelineitem_id = "", sfdc_quote_id = "", sfdc_opportunity_id = "", sfdc_lead_id = "", sfdc_account_id = "", source_prn_no = "", sfdc_psid_id = "", us_id = ""; ;
                                    for (int x = 0; x < AA.Length; x++)
                                    {
                                        string kl = AA[x];
                                        // success is read only from the piece at index 1. In the
                                        // first record, after the leading [{ is stripped, AA[0] is
                                        // the first field, so success is caught only when it is
                                        // the second field. In later records, the empty AA[0]
                                        // shifts the first field to index 1.
                                        if (kl.Contains("success") && x == 1)
                                        {
                                            // Each value is the text after the first ':' with
                                            // backslashes and double quotes removed, then trimmed.
                                            // For example, "sfdc_lead_id":"L1" gives L1. A value
                                            // containing its own ':' keeps only the part before
                                            // it.
                                            success = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_quotelineitem_id"))
                                        {
                                            sfdc_quotelineitem_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_quote_id"))
                                        {
                                            sfdc_quote_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_opportunity_id"))
                                        {
                                            sfdc_opportunity_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_lead_id"))
                                        {
                                            sfdc_lead_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_account_id"))
                                        {
                                            sfdc_account_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("us_id"))
                                        {
                                            // Matching is by substring on the whole piece, key and
                                            // value together, so any piece not claimed by an
                                            // earlier test whose text contains us_id lands here.
                                            // The us_id key fills source_prn_no, not the us_id
                                            // variable.
                                            source_prn_no = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_sdid"))
                                        {
                                            // The sfdc_sdid key fills the variable named us_id,
                                            // which becomes InsertBulkAnthe's second argument.
                                            us_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                        else if (kl.Contains("sfdc_psid_id"))
                                        {
                                            // Tested last, so a piece that also matches an earlier
                                            // test, such as one whose value contains us_id, is
                                            // assigned there instead.
                                            sfdc_psid_id = kl.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                                        }
                                    }
                                    // Called once for every record piece, even when no key
                                    // matched, in which case all six arguments are empty strings.
                                    // Argument order is source_prn_no (from us_id), us_id (from
                                    // sfdc_sdid), then the psid, lead, account and opportunity
                                    // ids.
                                    ObjSFA.InsertBulkAnthe(source_prn_no, us_id, sfdc_psid_id, sfdc_lead_id, sfdc_account_id, sfdc_opportunity_id);
                                }

                                result = responseBody;
                                // Returning inside the response block disposes the response on the
                                // way out. For such an answer, the Unauthorized branch below is
                                // not reached.
                                return result;
                            }
                        else if (s.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorised";
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // Follows CallMethod's error handling, including the null-Response case, but
                // writes no log.
                System.Net.WebResponse errResp = ex.Response;
                using (StreamReader reader = new StreamReader(errResp.GetResponseStream()))
                {
                    string responseBody = reader.ReadToEnd();
                    // Same case-sensitive invalid/expired test as CallMethod. A match returns
                    // "Unauthorised" at once.
                    if (responseBody.Contains("invalid") || responseBody.Contains("expired"))
                    {
                        return result = "Unauthorised";
                    }
                    else
                    {
                        using (var reader1 = new StreamReader(errResp.GetResponseStream()))
                        {
                            var responseBody1 = responseBody;
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // Account and any kind not listed, such as GetStudentDetails, leave
                            // result empty for an error body. The listed kinds return the raw
                            // body, and Login returns the parsed LoginResponseObjectFailed text.
                            switch (responseresult)
                            {
                                case SalesForceConfig.ResponseMapping.Get.Login:
                                    var lr = serializer.Deserialize<LoginResponseObjectFailed>(responseBody1);
                                    result = lr.ToString();
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Lead:
                                    var leadresponse = responseBody.ToString();
                                    result = leadresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Account:
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                    var Opportunityresponse = responseBody.ToString();
                                    result = Opportunityresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Quote:
                                    var Quoteresponse = responseBody.ToString();
                                    result = Quoteresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                    var QuoteLineresponse = responseBody.ToString();
                                    result = QuoteLineresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                    var Scholarshipresponse = responseBody.ToString();
                                    result = Scholarshipresponse;
                                    break;

                            }
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                // Wraps non-HTTP failures, including a text-parsing failure from the record loop,
                // with the original as InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", uriAddress), ec);
            }
            return result;
        }

        /// <summary>
        /// Wraps stringData in a records array before sending it. Each stage is recorded through
        /// Insert_PSIDAppIdStaging_Log with a stage tag, the sent body joined to the url, the
        /// current result and a stream label. Answers are mapped like CallMethod's, with
        /// UpdateStudentDetails among the raw-body kinds.
        /// </summary>
        public string CallMethodByPassLMS(string url, string methodtype, string contenttype, string authorisation, string stringData, SalesForceConfig.ResponseMapping.Get responseresult)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            LorrinexInteraUtilDR ObjPREDR = new LorrinexInteraUtilDR();
            var uriAddress = new StringBuilder();
            string result = "";

            try
            {
                // The caller passes record objects without the surrounding array: {"a":1},{"b":2}
                // becomes {"records":[{"a":1},{"b":2}]}, and a null stringData gives
                // {"records":[]}. Because the parameter is reassigned, every later log entry,
                // including those in the catch, shows the wrapped form.
                stringData = "{\"records\":[" + stringData + "]}";
                // Runs inside the try before any request exists, so a logging failure stops the
                // call and the general catch wraps it. result is still "" in this entry.
                ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPreCallByPassLMSUSID", stringData + "-" + url, result, "responseStream");
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = methodtype;
                    webRequest.ContentType = contenttype;
                    webRequest.Headers.Add("Authorization", authorisation);
                    var data = Encoding.UTF8.GetBytes(stringData);
                    webRequest.ContentLength = data.Length;
                    var outStream = webRequest.GetRequestStream();
                    outStream.Write(data, 0, data.Length);
                    outStream.Close();
                    // Written once the body has been fully sent. Between this entry and the
                    // SFPostResponse entries lie only GetResponse and the mapping.
                    ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPreCallByPassNewStream", stringData + "-" + url, result, "responseStream");
                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        // Unlike CallMethod, 204 is not handled here. A 204 answer leaves result
                        // "" and produces only the responseStream1 entry.
                        if (s.StatusCode == System.Net.HttpStatusCode.OK || s.StatusCode == System.Net.HttpStatusCode.Created || s.StatusCode == System.Net.HttpStatusCode.Accepted)
                        {
                            using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                            {
                                var responseBody = reader.ReadToEnd();
                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                // GetStudentDetails, LMSByPass and GenricHit are not listed, so
                                // those kinds return "" even on success.
                                switch (responseresult)
                                {
                                    case SalesForceConfig.ResponseMapping.Get.Login:
                                        var lr = serializer.Deserialize<LoginResponseObject>(responseBody);
                                        result = lr.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Lead:
                                        var leadresponse = responseBody.ToString();
                                        result = leadresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Account:
                                        var accountresponse = responseBody.ToString();
                                        result = accountresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                        var Opportunityresponse = responseBody.ToString();
                                        result = Opportunityresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Quote:
                                        var Quoteresponse = responseBody.ToString();
                                        result = Quoteresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                        var QuoteLineresponse = responseBody.ToString();
                                        result = QuoteLineresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                        var Scholarshipresponse = responseBody.ToString();
                                        result = Scholarshipresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.UpdateStudentDetails:
                                        var PSIDresponse = responseBody.ToString();
                                        result = PSIDresponse;
                                        break;
                                }
                                // Written only after a 200, 201 or 202 answer was mapped. The
                                // responseStream1 entry after the response block is also written,
                                // so a success produces both.
                                ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPostResponse", stringData + "-" + url, result, "responseStream");
                            }
                        }
                        else if (s.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorised";
                        }
                    }
                    // Runs for every answer that GetResponse returned, including a 401, after the
                    // response has been disposed.
                    ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPostResponse", stringData + "-" + url, result, "responseStream1");
                }
            }
            catch (System.Net.WebException ex)
            {
                System.Net.WebResponse errResp = ex.Response;
                // Logged before the error body is read. When GetResponse raised the exception,
                // result is still "" in this entry.
                ObjPREDR.Insert_PSIDAppIdStaging_Log("SFWebException", stringData + "-" + url, result, "responseStream");
                using (StreamReader reader = new StreamReader(errResp.GetResponseStream()))
                {
                    string responseBody = reader.ReadToEnd();
                    if (responseBody.Contains("invalid") || responseBody.Contains("expired"))
                    {
                        // Returning here skips the SFPostResponseafterElse entries below, so an
                        // invalid/expired answer leaves only the SFWebException entry.
                        return result = "Unauthorised";
                    }
                    else
                    {
                        using (var reader1 = new StreamReader(errResp.GetResponseStream()))
                        {
                            var responseBody1 = responseBody;
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // Account and unlisted kinds, such as GetStudentDetails, produce an
                            // empty result for an error body. UpdateStudentDetails returns the raw
                            // body, as it does on success.
                            switch (responseresult)
                            {
                                case SalesForceConfig.ResponseMapping.Get.Login:
                                    var lr = serializer.Deserialize<LoginResponseObjectFailed>(responseBody1);
                                    result = lr.ToString();
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Lead:
                                    var leadresponse = responseBody.ToString();
                                    result = leadresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Account:
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                    var Opportunityresponse = responseBody.ToString();
                                    result = Opportunityresponse; 
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Quote:
                                    var Quoteresponse = responseBody.ToString();
                                    result = Quoteresponse; 
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                    var QuoteLineresponse = responseBody.ToString();
                                    result = QuoteLineresponse; 
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                    var Scholarshipresponse = responseBody.ToString();
                                    result = Scholarshipresponse; 
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.UpdateStudentDetails:
                                    var PSIDresponse = responseBody.ToString();
                                    result = PSIDresponse; 
                                    break;
                            }
                            // Records the mapped error result together with the wrapped body and
                            // url. An empty result here means the kind was Account or not listed.
                            ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPostResponseafterElse", stringData + "-" + url, result, "responseStream");
                           
                        }
                        ObjPREDR.Insert_PSIDAppIdStaging_Log("SFPostResponseafterElse", stringData + "-" + url, result, "responseStream");
                    }
                }
            }
            catch (Exception ec)
            {
                // Wraps failures that are not WebException, including any from the staging-log
                // calls inside the try, with the original as InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", uriAddress), ec);
            }
            return result;
        }

        /// <summary>
        /// Sends a body only for POST, so this method can issue GETs with the same signature as
        /// CallMethod; for other verbs stringData is ignored. The raw-body kinds include LMSByPass
        /// and GetSSAOName, and GenricHit returns "". Every outcome except the invalid/expired
        /// return is logged through Insert_ANTHE_Log, with no GenricHit exemption.
        /// </summary>
        public string CallMethodGet(string url, string methodtype, string contenttype, string authorisation, string stringData, SalesForceConfig.ResponseMapping.Get responseresult)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            LorrinexInteraUtilDR ObjPREDR = new LorrinexInteraUtilDR();
            var uriAddress = new StringBuilder();
            string result = "";
            try
            {
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = methodtype;
                    webRequest.ContentType = contenttype;
                    webRequest.Headers.Add("Authorization", authorisation);
                    // The verb is lowercased before comparing, so "POST" and "post" both write the
                    // body. Writing a body for GET would make HttpWebRequest throw
                    // ProtocolViolationException. Verbs such as PATCH or PUT are sent with no body
                    // here.
                    if (methodtype.ToLower().Equals("post"))
                    {
                        var data = Encoding.UTF8.GetBytes(stringData);
                        webRequest.ContentLength = data.Length;
                        var outStream = webRequest.GetRequestStream();
                        outStream.Write(data, 0, data.Length);
                        outStream.Close();
                    }
                    else if (methodtype.ToLower().Equals("get"))
                    {

                    }
                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        // 204 is not in the success set, so such an answer leaves result "" and is
                        // still logged.
                        if (s.StatusCode == System.Net.HttpStatusCode.OK || s.StatusCode == System.Net.HttpStatusCode.Created || s.StatusCode == System.Net.HttpStatusCode.Accepted)
                        {
                            using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                            {
                                var responseBody = reader.ReadToEnd();
                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                switch (responseresult)
                                {
                                    case SalesForceConfig.ResponseMapping.Get.Login:
                                        var lr = serializer.Deserialize<LoginResponseObject>(responseBody);
                                        result = lr.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Lead:
                                        var leadresponse = responseBody.ToString();
                                        result = leadresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Account:
                                        var accountresponse = responseBody.ToString();
                                        result = accountresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                        var Opportunityresponse = responseBody.ToString();
                                        result = Opportunityresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Quote:
                                        var Quoteresponse = responseBody.ToString();
                                        result = Quoteresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                        var QuoteLineresponse = responseBody.ToString();
                                        result = QuoteLineresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                        var Scholarshipresponse = responseBody.ToString();
                                        result = Scholarshipresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                        var GetStudentDetailsresponse = responseBody.ToString();
                                        result = GetStudentDetailsresponse;
                                        break;

                                    case SalesForceConfig.ResponseMapping.Get.LMSByPass:
                                        var LMSByPassresponse = responseBody.ToString();
                                        result = LMSByPassresponse;
                                        break;

                                    case SalesForceConfig.ResponseMapping.Get.GetSSAOName:
                                        var SSAONameresponse = responseBody.ToString();
                                        result = SSAONameresponse;
                                        break;
                                }
                            }
                        }
                        else if (s.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorised";
                        }

                        // Logged for every answer GetResponse returned, whether successful or 401,
                        // under the same fixed tag as CallMethod.
                        ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                System.Net.WebResponse errResp = ex.Response;
                using (StreamReader reader = new StreamReader(errResp.GetResponseStream()))
                {
                    string responseBody = reader.ReadToEnd();
                    if (responseBody.Contains("invalid") || responseBody.Contains("expired"))
                    {
                        return result = "Unauthorised";
                    }
                    else
                    {
                        using (var reader1 = new StreamReader(errResp.GetResponseStream()))
                        {
                            var responseBody1 = responseBody;
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // The error mapping lists neither LMSByPass nor GetSSAOName, so an
                            // error for those kinds returns and logs "". Account errors also
                            // return "".
                            switch (responseresult)
                            {
                                case SalesForceConfig.ResponseMapping.Get.Login:
                                    var lr = serializer.Deserialize<LoginResponseObjectFailed>(responseBody1);
                                    result = lr.ToString();
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Lead:
                                    var leadresponse = responseBody.ToString();
                                    result = leadresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Account:
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                    var Opportunityresponse = responseBody.ToString();
                                    result = Opportunityresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Quote:
                                    var Quoteresponse = responseBody.ToString();
                                    result = Quoteresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                    var QuoteLineresponse = responseBody.ToString();
                                    result = QuoteLineresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                    var Scholarshipresponse = responseBody.ToString();
                                    result = Scholarshipresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                    var GetStudentDetailsresponse = responseBody.ToString();
                                    result = GetStudentDetailsresponse;
                                    break;
                            }
                        }
                    }
                }
                 // Logs the mapped error result, including "" for unlisted kinds. The
                 // invalid/expired return above skips this line.
                 ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
            }
            catch (Exception ec)
            {
                // Wraps failures that are not WebException, such as a null url, with the original
                // as InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", uriAddress), ec);
            }
            return result;
        }

        /// <summary>
        /// Same request shape as CallMethod, always writing the body, but a 204 answer is read as a
        /// body. Its empty text becomes the result for raw-body kinds, so a successful no-content
        /// update returns "" where CallMethod returns "NoContent". Every outcome except the
        /// invalid/expired return is logged.
        /// </summary>
        public string CallMethod_Callback_Patch(string url, string methodtype, string contenttype, string authorisation, string stringData, SalesForceConfig.ResponseMapping.Get responseresult)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            LorrinexInteraUtilDR ObjPREDR = new LorrinexInteraUtilDR();
            var uriAddress = new StringBuilder();
            string result = "";

            try
            {
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as System.Net.HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = methodtype;
                    webRequest.ContentType = contenttype;
                    webRequest.Headers.Add("Authorization", authorisation);

                    var data = Encoding.UTF8.GetBytes(stringData);
                    webRequest.ContentLength = data.Length;

                    var outStream = webRequest.GetRequestStream();
                    outStream.Write(data, 0, data.Length);
                    outStream.Close();

                    using (var s = webRequest.GetResponse() as System.Net.HttpWebResponse)
                    {
                        // NoContent is in the success set. ReadToEnd on the empty 204 body yields
                        // "", and the raw-body kinds return that.
                        if (s.StatusCode == System.Net.HttpStatusCode.OK || s.StatusCode == System.Net.HttpStatusCode.Created || s.StatusCode == System.Net.HttpStatusCode.Accepted || s.StatusCode == System.Net.HttpStatusCode.NoContent)
                        using (var reader = new System.IO.StreamReader(s.GetResponseStream()))
                        {
                            var responseBody = reader.ReadToEnd();
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // Lists the same kinds as CallMethod's success switch except
                            // GenricHit, which is absent here and returns "".
                            switch (responseresult)
                            {
                                case SalesForceConfig.ResponseMapping.Get.Login:
                                    var lr = serializer.Deserialize<LoginResponseObject>(responseBody);
                                    result = lr.ToString();
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Lead:
                                    var leadresponse = responseBody.ToString();
                                    result = leadresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Account:
                                    var accountresponse = responseBody.ToString();
                                    result = accountresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                    var Opportunityresponse = responseBody.ToString();
                                    result = Opportunityresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Quote:
                                    var Quoteresponse = responseBody.ToString();
                                    result = Quoteresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                    var QuoteLineresponse = responseBody.ToString();
                                    result = QuoteLineresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                    var Scholarshipresponse = responseBody.ToString();
                                    result = Scholarshipresponse;
                                    break;
                                case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                    var GetStudentDetailsresponse = responseBody.ToString();
                                    result = GetStudentDetailsresponse;
                                    break;

                                case SalesForceConfig.ResponseMapping.Get.LMSByPass:
                                    var LMSByPassresponse = responseBody.ToString();
                                    result = LMSByPassresponse; 
                                    break;
                            }
                           
                        }
                        else if(s.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            result = "Unauthorised";
                        }

                        // Runs for every answer GetResponse returned, including one that left
                        // result empty.
                        ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                System.Net.WebResponse errResp = ex.Response;
                using (StreamReader reader = new StreamReader(errResp.GetResponseStream()))
                {
                    string responseBody = reader.ReadToEnd();
                    // Same case-sensitive invalid/expired test as the other variants. A match
                    // returns "Unauthorised" without logging.
                    if (responseBody.Contains("invalid") || responseBody.Contains("expired"))
                    {
                        return result = "Unauthorised";
                    }
                    else
                    {
                        using (var reader1 = new StreamReader(errResp.GetResponseStream()))
                        {
                            var responseBody1 = responseBody;
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            
                                // The error mapping adds SFPSIDCallBack and drops LMSByPass, so an
                                // LMSByPass error returns "". Account errors also return "".
                                switch (responseresult)
                                {
                                    case SalesForceConfig.ResponseMapping.Get.Login:
                                        var lr = serializer.Deserialize<LoginResponseObjectFailed>(responseBody1);
                                        result = lr.ToString();
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Lead:
                                        var leadresponse = responseBody.ToString();
                                        result = leadresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Account:
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Opportunity:
                                        var Opportunityresponse = responseBody.ToString();
                                        result = Opportunityresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Quote:
                                        var Quoteresponse = responseBody.ToString();
                                        result = Quoteresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.QuoteLine:
                                        var QuoteLineresponse = responseBody.ToString();
                                        result = QuoteLineresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.Scholarship:
                                        var Scholarshipresponse = responseBody.ToString();
                                        result = Scholarshipresponse;
                                        break;
                                    case SalesForceConfig.ResponseMapping.Get.GetStudentDetails:
                                        var GetStudentDetailsresponse = responseBody.ToString();
                                        result = GetStudentDetailsresponse;
                                        break;
                                case SalesForceConfig.ResponseMapping.Get.SFPSIDCallBack:
                                    var UpdatePSIDCallBackResponse = responseBody.ToString();
                                    result = UpdatePSIDCallBackResponse;
                                    break;
                            }
                        }
                    }
                }
                 // Logs the mapped error result under the same fixed tag as the success path.
                 ObjPREDR.Insert_ANTHE_Log(result, "", "", "", "", "", "InsertOpportunityForERPSoap");
            }
            catch (Exception ec)
            {
                // Wraps failures that are not WebException, such as a body written on GET, with
                // the original as InnerException.
                throw new Exception(string.Format("Unable to login to salesforce: {0}", uriAddress), ec);
            }
            // Returns the mapped text: the body, "", "Unauthorised" after a 401, or the error body
            // for listed kinds.
            return result;
        }

    }
}
