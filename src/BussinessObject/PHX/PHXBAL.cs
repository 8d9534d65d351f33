/*
 * Sends a student's photo and ID as JSON to the endpoint set in app settings, with a token from
 * GetSetTokenPHX attached when that setting is enabled. PushPSIDPhotToPHX checks a setting and
 * starts PushPHX. PushPHX posts the payload and parses the reply. If the reply reports an expired
 * token, it calls itself again with a forced token refresh. GetSetTokenPHX reuses the token stored
 * under a configured name or gets a fresh one from GetTokenPHX and stores it. Failures are logged
 * and counted in iCount, which limits retries across calls on the same instance.
 */
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data.SqlTypes;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;

namespace IxriDor.BussinessObject.PHX
{
    public class PHXBAL
    {
        /// <summary>
        /// Failure and refresh counter shared by every call on this instance and never reset here;
        /// once it equals 2, PushPHX returns false without sending.
        /// </summary>
        private int iCount = 0;
        public bool PushPSIDPhotToPHX(AdmissionFormModel afmData)
        {
            try
            {
                // A missing PHX_IsSyncingEnabled key makes ToString throw, which the catch below
                // logs and counts.
                string strIsPushPhotPHX = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_IsSyncingEnabled"].ToString();
                
                if (strIsPushPhotPHX.ToUpper() =="YES")
                {
                    // The task is not awaited, so this method returns true whether or not the push
                    // succeeds.
                    PushPHX(afmData, false);
                }
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("Admissionform", "PHX", "PushPSIDPhotToPHX", ex.Message.ToString(), "");
                iCount = iCount + 1;
            }
            return true;
        }
        /// <summary>
        /// isGenNewToken is true only on the recursive call made after a token-expired reply, and
        /// it forces GetSetTokenPHX to fetch a new token.
        /// </summary>
        public async Task<bool> PushPHX(AdmissionFormModel afm, bool isGenNewToken=false)
        {
            bool Retvalue=true;
            // Each failed pass adds one to iCount and loops. Starting from 0, a first failure
            // makes it 1 and a second makes it 2, so the third pass returns false.
            while (true)
            {
                if (iCount == 2)
                {
                    return false;
                }
                string strJsonReq = "";
                try
                {
                    // These ServicePointManager settings are process-wide, so later connections
                    // anywhere in the process also use TLS 1.2.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    HttpClient oClient = new HttpClient();
                    string strUrl = "";
                    string SetToken = "";
                    string isWithAuthToken = "";

                    PhotoPHX photPhx = new PhotoPHX();
                    photPhx.AES_STUDENT_PHOTO = afm.AES_STUDENT_PHOTO;
                    photPhx.AES_PSID = afm.EMPLID;
                    strJsonReq = JsonConvert.SerializeObject(photPhx);

                    ExLog.InsertAPILog("Admissionform", "PHX", strJsonReq, "", "I");
                    strUrl = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_photAPIURL"].ToString();
                    isWithAuthToken = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_IsWithAuthToken"].ToString();                
                    HttpRequestMessage oRequest = new HttpRequestMessage(HttpMethod.Post, strUrl);

                    if (isWithAuthToken.ToUpper() == "YES")
                    {
                        // The stored value is sent as the whole Authorization header, with no
                        // scheme prefix added.
                        SetToken = this.GetSetTokenPHX(isGenNewToken);
                        oRequest.Headers.Add("Authorization", SetToken);
                    }
                    var jsonPayload = new StringContent(strJsonReq, null, "application/json");
                    oRequest.Content = jsonPayload;
                    // Blocks until the response arrives; only the body read below is awaited.
                    HttpResponseMessage listingResponse = oClient.SendAsync(oRequest).Result;

                    var stringContentResp = await listingResponse.Content.ReadAsStringAsync();
                    string strResp = stringContentResp;
                    string statusCode = "";
                    try
                    {
                        dynamic Respobj = JsonConvert.DeserializeObject<Object>(strResp);
                        // Builds "code:message" for the log. A null field is joined as empty text,
                        // so it does not throw here.
                        statusCode = Respobj.code + ":" +Respobj.message;
                        ExLog.InsertAPILog("Admissionform", "PHX", strJsonReq, statusCode, "S");
                        // A body that is not JSON, or a reply missing code or message, throws on
                        // this line or at deserialization and goes to the inner catch. There it is
                        // counted and retried with the same token flag.
                        if (Respobj.code.ToString() == "403" || Respobj.message.ToString().Contains("Token has Expired"))
                        {
                            iCount = iCount + 1;
                            // A 403 code or an expiry message counts toward the limit of 2, so at
                            // most one refreshed retry happens before PushPHX gives up.
                            return await PushPHX(afm, true);
                        }
                    }
                    catch (Exception exin)
                    {
                        ExLog.InsertAPILog("Admissionform", "PHX", strJsonReq, "Ex1:" + exin.Message.ToString() + "; InrExp:" + (exin.InnerException != null ? exin.InnerException.ToString() : ""), "E");
                        iCount = iCount + 1;
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    ExLog.InsertAPILog("Admissionform", "PHX", strJsonReq, "Ex2:"+ex.Message.ToString()+ "; InrExp:" + (ex.InnerException != null ? ex.InnerException.ToString() : ""), "E");
                    iCount = iCount + 1;
                    continue;
                }
                // Reached after any reply that parses and is not a token error, including
                // non-success HTTP statuses. Retvalue is always true here.
                return Retvalue;
            }
        }
        
        /// <summary>
        /// Tokens are cached in storage under the name from PHX_AuthTokenDBName, not in memory, so
        /// separate instances share them.
        /// </summary>
        public string GetSetTokenPHX(bool isCreateNewToken=false)
        {
            SalesForceDR sDr = new SalesForceDR();
            LoginResponseObject objLoginRequest = new LoginResponseObject();
            string access_tkn = "";
            string strAuthToken = "";
            string strUrl = "";
            Task<string> oTask;

            strUrl = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_TokenURL"].ToString();
            strAuthToken = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_AuthTokenDBName"].ToString();
            objLoginRequest = sDr.GetAuthorisedData(strAuthToken);
            // A null or empty stored token, or a forced refresh, leads to a new token request;
            // otherwise the stored one is reused as is.
            if (objLoginRequest.access_token == "" || objLoginRequest.access_token == null || isCreateNewToken)
            {
                oTask = this.GetTokenPHX();
                access_tkn = oTask.Result;
                // Whatever GetTokenPHX returns is stored and returned, even the empty string it
                // gives on failure.
                sDr.InsertAccessToken(strAuthToken, access_tkn, strUrl);
            }
            else
            {
                access_tkn = objLoginRequest.access_token;
            }
            return access_tkn;
        }
        public async Task<string> GetTokenPHX()
        {
            string access_tkn = "", strUrl = "", strCookie = "";        
            try
            {
                ExLog.InsertAPILog("Admissionform", "PHX", "", "Initiating For New Token", "I");
                strUrl = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_TokenURL"].ToString();
                strCookie = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_cookie"].ToString();

                #region Request Param
                TokenPHXReqs Req = new TokenPHXReqs();
                Req.accessKey = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_accessKey"].ToString();
                Req.secretKey = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_secretKey"].ToString();
                Req.clientId = System.Web.Configuration.WebConfigurationManager.AppSettings["PHX_clientId"].ToString();
                #endregion

                string strJsonReq = "";
                strJsonReq = JsonConvert.SerializeObject(Req);

                HttpClient oClient = new HttpClient();
                HttpRequestMessage oRequest = new HttpRequestMessage(HttpMethod.Post, strUrl);
                // The configured cookie goes with every token request.
                oRequest.Headers.Add("Cookie", strCookie);
                var jsonPayload = new StringContent(strJsonReq, null, "application/json");
                oRequest.Content = jsonPayload;
                HttpResponseMessage listingResponse = oClient.SendAsync(oRequest).Result;
                var stringContentResp = await listingResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                string strResp = stringContentResp;
                // HttpStatusCode renders as "OK" only for status 200, so every other status logs
                // the body and returns an empty token.
                if (listingResponse.StatusCode.ToString().ToUpper() == "OK")
                {
                    dynamic Respobj = JsonConvert.DeserializeObject<Object>(strResp);

                    // Expects the token at data.jwtToken. If that path is missing, the exception
                    // is caught below and an empty string is returned.
                    access_tkn = Respobj.data.jwtToken;
                    ExLog.InsertAPILog("Admissionform", "PHX", "", "New Token Generated !!!", "S");
                }
                else
                {
                    ExLog.InsertAPILog("Admissionform", "PHX", "PHX Token Generating...", strResp.ToString(), "E");
                }
                return access_tkn;
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so callers see an empty string rather than
                // an error.
                ExLog.InsertAPILog("Admissionform", "PHX", "JWT_Token_Creation", ex.Message.ToString(), "E");
            }
            return access_tkn;

        }
    }
}
