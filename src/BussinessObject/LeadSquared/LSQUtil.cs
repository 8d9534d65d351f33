/*
 * Wraps calls to a remote HTTP JSON API: one GET looks up a lead by phone number, and several
 * POSTs send a caller-supplied JSON body to endpoints named in app settings. Each method builds
 * its URL by appending accessKey and secretKey query parameters from configuration to a base URL,
 * sends it with HttpWebRequest, and returns the response body as a string or a fallback value.
 * Errors raised while sending are caught rather than rethrown, and most are passed to the shared
 * _dr field along with the key-stripped URL or the error body. Every POST except the advanced
 * search also sends an x-api-key header and sets TLS 1.2 process-wide first.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.IO;
using System.Text;
using IxriDor.ViewModel.LeadSquared;
using IxriDor.DataRepository.LeadSquared;
using Newtonsoft.Json;
using static IxriDor.ViewModel.LeadSquared.LSQViewModel;

namespace IxriDor.BussinessObject.LeadSquared
{
    /// <summary>
    /// Keeps no state besides _dr, so every call reads its settings from configuration again and
    /// instances can be created freely.
    /// </summary>
    public class LSQUtil
    {
        /// <summary>
        /// Created with each LSQUtil and used by every method below to report outcomes.
        /// </summary>
        LSQDr _dr = new LSQDr();

        /// <summary>
        /// Cuts a request URL just before its credential parameters so it can be passed on without
        /// them. For example, "base?accessKey=A&amp;secretKey=S&amp;phone=9" becomes "base?". Any
        /// URL without the marker, including an empty one, is returned unchanged.
        /// </summary>
        private static string StripKeys(string url)
        {
            // The ordinal match is case-sensitive, so "AccessKey=" would not be found and the
            // whole URL would pass through. The code relies on every URL here being built with the
            // exact lowercase marker.
            int index = url.IndexOf("accessKey=", StringComparison.Ordinal);
            return index >= 0 ? url.Substring(0, index) : url;
        }

        /// <summary>
        /// Returns the ProspectID of the first lead the API returns for the phone number, or an
        /// empty string if the call fails, the status is not 200, or the result cannot be read.
        /// </summary>
        public string GetLeadIdFromMobile(string mobilenumber)
        {
            string LeadId = string.Empty;
            // These settings are read before the try, so a missing key throws straight to the
            // caller instead of reaching _dr.
            string AccessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
            string SecretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
            string GetLeadFromMobileURL = System.Configuration.ConfigurationManager.AppSettings["LSAPIGetLeadFromMobileURL"].ToString();
            string APIURL = string.Empty;
            string responseStatus = string.Empty;
            List<LeadByPhoneResponseModel> responseModel = new List<LeadByPhoneResponseModel>();
            try
            {
                // The configured base URL must already end in "?" or "&", because "accessKey=" is
                // appended directly. The phone number goes last and is not escaped. StripKeys
                // therefore removes it too, which is why it is passed to _dr separately.
                APIURL = GetLeadFromMobileURL + "accessKey=" + AccessKey + "&secretKey=" + SecretKey + "&phone=" + mobilenumber;
                HttpWebRequest httpWebRequest = WebRequest.Create(APIURL.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";

                // HttpWebRequest throws WebException for error statuses such as 404 or 500, so the
                // OK check below only filters out other success codes. Those leave LeadId empty
                // and make no _dr call.
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            responseStatus = streamReader.ReadToEnd();
                            responseModel = JsonConvert.DeserializeObject<List<LeadByPhoneResponseModel>>(responseStatus);
                            // Takes the first element only. An empty JSON array makes the index
                            // throw, and a literal null body gives a null list. Either case lands
                            // in the general catch, and the method returns an empty string.
                            LeadId = responseModel[0].ProspectID;
                        }
                        // Reached only after the parse succeeds, so a success entry always carries
                        // a non-empty response path.
                        _dr.InsertLSQApiLogs("GetLeadIdFromMobile", "LMS", mobilenumber, LeadId, "success");
                    }
                }
            }
            catch (WebException we)
            {
                // When no response came back, as with a timeout or DNS failure, an empty
                // MemoryStream stands in so the reader can still be built and read without a null
                // check.
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();
                    // The URL is stripped before being passed on, and the phone number is supplied
                    // as the first argument because stripping drops it from the URL.
                    _dr.SaveExLog(mobilenumber, "GetLeadIdFromMobile", we.ToString(), StripKeys(APIURL));
                }
            }
            catch (Exception ex)
            {
                _dr.SaveExLog(mobilenumber, "GetLeadIdFromMobile", ex.ToString(), StripKeys(APIURL));
            }
            return LeadId;
        }

        /// <summary>
        /// Sends requestJson synchronously and blocks until the reply arrives. It returns the body
        /// on a 200, the error body when the server answered with an error, and "failed" in every
        /// other case.
        /// </summary>
        public string PostActivityToLeadAsync(string requestJson)
        {
            string LeadId = string.Empty;
            string responseStatus = string.Empty;
            // This sentinel is returned unless a response body replaces it, so callers must
            // compare against "failed" to detect errors.
            string statusResponse = "failed";
            try
            {
                // SecurityProtocol is a static setting, so this assignment affects every later
                // HttpWebRequest in the process, not just this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string AccessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
                string SecretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
                string AsyncAPIKey = System.Configuration.ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
                string PostActivityLeadURL = System.Configuration.ConfigurationManager.AppSettings["LSAPIPostActivityLeadURL"].ToString();
                Byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestJson);
                // LeadId is reused here to hold the full URL including both keys, and the general
                // catch strips it before passing it on.
                LeadId = PostActivityLeadURL + "accessKey=" + AccessKey + "&secretKey=" + SecretKey;
                HttpWebRequest httpWebRequest = WebRequest.Create(LeadId.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // ContentLength must be the UTF-8 byte count, not the character count. For
                // example, "é" is one character but two bytes, and a mismatch makes the write or
                // the send fail.
                httpWebRequest.ContentLength = requestBytes.Length;
                httpWebRequest.Headers.Add("x-api-key", AsyncAPIKey);
                // The body must be fully written before GetResponse, because GetResponse sends the
                // request using the ContentLength already declared.
                httpWebRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    // A success code other than 200, such as 201, skips reading the body and
                    // leaves "failed" as the result.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            responseStatus = streamReader.ReadToEnd();
                            statusResponse = responseStatus;
                        }
                    }
                }
            }
            catch (WebException we)
            {
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();
                    if (resp != null) statusResponse = result;
                    // The fourth argument here is the response body or "failed", not the URL, so
                    // the keys never reach it.
                    _dr.SaveExLog(requestJson, "CallLSActivityAPI", we.ToString(), statusResponse);
                }
            }
            catch (Exception ex)
            {
                _dr.SaveExLog(requestJson, "CallLSActivityAPI", ex.ToString(), StripKeys(LeadId));
            }
            return statusResponse;
        }


        /// <summary>
        /// Works the same way as PostActivityToLeadAsync but uses the LSAPIPostActivityOppURL
        /// setting and its own label in _dr calls.
        /// </summary>
        public string PostActivityToOpportunity(string requestJson)
        {
            string LeadId = string.Empty;
            string responseStatus = string.Empty;
            string statusResponse = "failed";
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string AccessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
                string SecretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
                string AsyncAPIKey = System.Configuration.ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
                string PostActivityLeadURL = System.Configuration.ConfigurationManager.AppSettings["LSAPIPostActivityOppURL"].ToString();
                Byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestJson);
                // As above, the base URL from settings must end in "?" or "&" so the appended key
                // parameters stay well-formed.
                LeadId = PostActivityLeadURL + "accessKey=" + AccessKey + "&secretKey=" + SecretKey;
                HttpWebRequest httpWebRequest = WebRequest.Create(LeadId.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = requestBytes.Length;
                httpWebRequest.Headers.Add("x-api-key", AsyncAPIKey);
                httpWebRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            responseStatus = streamReader.ReadToEnd();
                            statusResponse = responseStatus;
                        }
                    }
                }
            }
            catch (WebException we)
            {
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();
                    if (resp != null) statusResponse = result;
                    _dr.SaveExLog(requestJson, "PostActivityToOpportunity", we.ToString(), statusResponse);
                }
            }
            catch (Exception ex)
            {
                _dr.SaveExLog(requestJson, "PostActivityToOpportunity", ex.ToString(), StripKeys(LeadId));
            }
            return statusResponse;
        }

        /// <summary>
        /// A general POST whose base URL comes from the caller rather than configuration. Only the
        /// keys and the x-api-key header come from settings, and APIURL must already end in "?" or
        /// "&amp;".
        /// </summary>
        public string PostRequestToLeadSQAsync(string requestJson, string APIURL)
        {
            string responseStatus = string.Empty;
            string statusResponse = "failed";
            // Declared outside the try so the general catch can still strip and pass the URL on.
            // It stays empty if the failure happened before the URL was built.
            string urlWithConfigs = string.Empty;

            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string accessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
                string secretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
                string asyncAPIKey = System.Configuration.ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
                Byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestJson);
                urlWithConfigs = APIURL + "accessKey=" + accessKey + "&secretKey=" + secretKey;
                HttpWebRequest httpWebRequest = WebRequest.Create(urlWithConfigs.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = requestBytes.Length;
                httpWebRequest.Headers.Add("x-api-key", asyncAPIKey);
                httpWebRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            responseStatus = streamReader.ReadToEnd();
                            statusResponse = responseStatus;
                        }
                    }
                }
            }
            catch (WebException we)
            {
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();
                    if (resp != null) statusResponse = result;
                    // Uses the same label as PostActivityToLeadAsync, so entries from the two
                    // methods cannot be told apart by label alone.
                    _dr.SaveExLog(requestJson, "CallLSActivityAPI", we.ToString(), statusResponse);
                }
            }
            catch (Exception ex)
            {
                _dr.SaveExLog(requestJson, "CallLSActivityAPI", ex.ToString(), StripKeys(urlWithConfigs));
            }
            return statusResponse;
        }
        /// <summary>
        /// Posts requestJson to the search endpoint and returns the raw body. It returns an empty
        /// string on a non-200 success code or an unexpected exception, and the error body (or an
        /// empty string) on a WebException. Unlike the other POSTs it sends no x-api-key header and
        /// does not set the protocol.
        /// </summary>
        public string CallLSQAdvancedSearch(string requestJson)
        {
            string LeadId = string.Empty;
            string AccessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
            string SecretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
            string LSAPIPostDomain = System.Configuration.ConfigurationManager.AppSettings["LSAPIPostDomain"].ToString();
            string LSAdvancedActivitySearchAPI = System.Configuration.ConfigurationManager.AppSettings["LSAdvancedActivitySearchAPI"].ToString();
            string APIURL = string.Empty;
            string responseStatus = string.Empty;
            List<LeadByPhoneResponseModel> responseModel = new List<LeadByPhoneResponseModel>();

            try
            {
                // The domain and the path are joined by plain concatenation, so one of them must
                // supply the separating slash and the path must end in "?" or "&". For example,
                // "host/" plus "search?" plus the keys gives "host/search?accessKey=…".
                APIURL = LSAPIPostDomain + LSAdvancedActivitySearchAPI + "accessKey=" + AccessKey + "&secretKey=" + SecretKey;                
                Byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestJson);
                HttpWebRequest httpWebRequest = WebRequest.Create(APIURL.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = requestBytes.Length;
                httpWebRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                            responseStatus = streamReader.ReadToEnd();
                    }
                }
                // Still empty here when the status was a non-200 success, because the body is read
                // only on 200.
                return responseStatus;
            }
            catch (WebException we)
            {
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();                    
                    _dr.SaveExLog(requestJson, "CallLSQAdvancedSearch", we.ToString(), StripKeys(APIURL));
                    // Returns the server's error body, or an empty string when there was no
                    // response. Callers therefore cannot tell an error from a result by the return
                    // value alone.
                    return result;
                }
            }
            catch (Exception)
            {               
                // Any other failure, including a bad requestJson, returns an empty string and
                // makes no _dr call.
                return "";
            }
        }
        /// <summary>
        /// Sends requestJson to the URL in the LSAPIUpdateActivityOppURL setting. It follows the
        /// same send, return and sentinel rules as the other activity POSTs, using its own _dr
        /// label.
        /// </summary>
        public string UpdateLSQActivity(string requestJson)
        {            
            string responseStatus = string.Empty;
            string statusResponse = "failed";
            string urlWithConfigs = string.Empty;
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string AccessKey = System.Configuration.ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
                string SecretKey = System.Configuration.ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
                string AsyncAPIKey = System.Configuration.ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
                string PostActivityLeadURL = System.Configuration.ConfigurationManager.AppSettings["LSAPIUpdateActivityOppURL"].ToString();
                Byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(requestJson);
                // The base URL must end in "?" or "&". The result is kept in urlWithConfigs so the
                // general catch below can pass a stripped copy.
                urlWithConfigs = PostActivityLeadURL + "accessKey=" + AccessKey + "&secretKey=" + SecretKey;
                HttpWebRequest httpWebRequest = WebRequest.Create(urlWithConfigs.ToString()) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = requestBytes.Length;
                httpWebRequest.Headers.Add("x-api-key", AsyncAPIKey);
                httpWebRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            responseStatus = streamReader.ReadToEnd();
                            statusResponse = responseStatus;
                        }
                    }
                }
            }
            catch (WebException we)
            {
                using (var resp = we.Response)
                using (var streamReader = new System.IO.StreamReader(resp != null ? resp.GetResponseStream() : new MemoryStream()))
                {
                    var result = streamReader.ReadToEnd();
                    // Only a real server response replaces "failed". Without one, the caller still
                    // sees the sentinel.
                    if (resp != null) statusResponse = result;
                    _dr.SaveExLog(requestJson, "UpdateLSQActivity", we.ToString(), statusResponse);
                }
            }
            catch (Exception ex)
            {
                // If configuration or request setup threw before the URL was built, urlWithConfigs
                // is still empty and StripKeys passes the empty string on unchanged.
                _dr.SaveExLog(requestJson, "UpdateLSQActivity", ex.ToString(), StripKeys(urlWithConfigs));
            }
            return statusResponse;
        }


    }


}
