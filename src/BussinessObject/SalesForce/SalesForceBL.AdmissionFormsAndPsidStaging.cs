/*
 * Exposes endpoints that each read a JSON request body from a stream and act on it. Most of them
 * check the request's access token with getStatusOfAccessTokenOrAccessIp, then hand the parsed
 * request to a repository, the PeopleSoft admission helper or the PHX layer, and log the exchange
 * with ExLog. The outbound Salesforce helpers share one pattern: load the stored session for the
 * configured "username" setting, log in when its token is empty, call the REST endpoint, and log
 * in and retry once when the reply is exactly "Unauthorised". PSID generation is split in two
 * calls. PostOrderForANTHECallBackPSID stores the raw request in staging under a new GUID batch
 * id. GeneratePSIDFromStaging_Main later loads the staged request by batch and record id and does
 * the RIA call on a background thread.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using IxriDor.AutehnticationViewModel;
using IxriDor.BussinessObject.PHX;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using Newtonsoft.Json;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        #region GetAdmissionApproval
        /// <summary>
        /// GetAdmissionApproval
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string GetAdmissionApproval(Stream data)
        {
            bool checkSize = true;
            SalesForceDR _dR = new SalesForceDR();
            string OpportunityIds = string.Empty;
            string response = string.Empty;
            string key = string.Empty;
            // get1MbBytes reads the body; a buffer longer than 1,000,000 bytes makes the method
            // return an empty string before anything is parsed or logged.
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }
            string jsonString = System.Text.Encoding.UTF8.GetString(buffer);

            JavaScriptSerializer jss = new JavaScriptSerializer();
            // AccessToken is read from the parsed model before the try block, so a body that fails
            // to parse surfaces as an exception to the caller instead of a Failed response.
            ConcesssionApprovalModel request = JsonConvert.DeserializeObject<ConcesssionApprovalModel>(jsonString);

            // The request is logged here with an empty response, before authorisation, and again
            // at the end with the serialized result.
            ExLog.InsertAPILog("ApprovalFromERP", "SF", jsonString, "", "");
            key = request.AccessToken;

            try
            {
                // An empty second argument is passed to the token check; a rejected token returns
                // the status for code -1 without the second log entry.
                if (!_dR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    return response;
                }

                // Starts as "0" so that, if ApprovalFromERP throws, the exception is logged and
                // the caller still receives the serialized "0".
                string result = "0";
                try
                {
                    result = Newtonsoft.Json.JsonConvert.SerializeObject(_dR.ApprovalFromERP(request.BU, request.Concesssion));
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The value is already JSON text, so serializing it again wraps it as a JSON
                // string literal with escaped quotes; for example {"a":1} becomes "{\"a\":1}", and
                // that escaped form is what gets logged.
                string queryResult = serializer.Serialize(result).ToString();
                ExLog.InsertAPILog("ApprovalFromERP", "SF", jsonString, queryResult, "");

                // Removing every backslash turns "{\"a\":1}" into "{"a":1}", keeping the outer
                // quotes; backslashes that belonged to data values are removed too.
                return queryResult.Replace(@"\", string.Empty);
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.Failed(ex.Message);
            }
        }
        #endregion

        #region InsertLeadSalesforce

        /// <summary>
        /// Forwards the decoded body as-is to the Salesforce Apex REST Lead endpoint using the
        /// stored session; no access-token check of the caller is made here, unlike the handlers
        /// above.
        /// </summary>
        public string InsertLeadSalesforce(Stream data)
        {
            string resJson = "";
            string lmsUrl = "";
            string method = "";
            string contentType = "";
            string authToken = "";
            string RequestBody = "";
            bool checkSize = true;
            SalesForceDR _dR = new SalesForceDR(); 
            string response = string.Empty;
            string key = string.Empty;
            string OpportunityIds = string.Empty;
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }
            string jsonString = System.Text.Encoding.UTF8.GetString(buffer);

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            var InstanceDetails = new LoginResponseObject();
            // The "username" app setting picks which stored Salesforce session is loaded; if the
            // key is absent, ToString on the null value throws.
            var username = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            // GetAuthorisedData supplies instance_url and access_token; after login the details
            // are read again, and that re-read is what picks up a fresh token.
            InstanceDetails = _dR.GetAuthorisedData(username);
            if (InstanceDetails.access_token == "" || InstanceDetails.access_token == null)
            {
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
            }

            // The endpoint URL is built from the stored instance_url, so a session from another
            // instance changes where the lead is posted.
            lmsUrl = InstanceDetails.instance_url + "/services/apexrest/Lead/";
            method = "POST";
            contentType = "application/json";
            authToken = "Bearer "+ InstanceDetails.access_token;
            // With a token, the call is made and retried at most once; with an empty token,
            // another login is tried and the call is made only if a token then exists, otherwise
            // resJson stays empty.
            if (InstanceDetails.access_token != "")
            {
                RequestBody = data.ToString();

                // jsonString, the decoded body, is what is sent; the Lead response mapping tells
                // CallMethod how to shape the reply.
                resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.Lead);
                // Exact string match: a stale stored token leads to one login and one retry with
                // the new bearer value, and a second "Unauthorised" is returned unchanged.
                if (resJson == "Unauthorised")
                {
                    sfa.login();
                    InstanceDetails = _dR.GetAuthorisedData(username);
                    authToken = "Bearer "+ InstanceDetails.access_token;
                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.Lead);
                }
                
            }
            else
            {                
                // Second login attempt on this path; if the token is still empty, no request goes
                // out and an empty string is returned.
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
                authToken = "Bearer "+ InstanceDetails.access_token;
                if (InstanceDetails.access_token != "")
                {
                    RequestBody = data.ToString();

                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.Lead);
                }
            }
            return resJson;
        }
        #endregion

        #region GetUserDefaultCenter
        /// <summary>
        /// Returns the default center for request.UserId, wrapped and stripped the same way as
        /// GetAdmissionApproval.
        /// </summary>
        public string GetUserDefaultCenter(Stream data)
        {
            SalesForceDR _dR = new SalesForceDR();
            string response = string.Empty;
            bool checkSize = true;
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            // Here the length test does not return, so processing continues with whatever bytes
            // were read.
            if (buffer.Length > 1000000) { checkSize = false; }
            string jsonString = System.Text.Encoding.UTF8.GetString(buffer);

            GetUserDefaultCenter request = JsonConvert.DeserializeObject<GetUserDefaultCenter>(jsonString);
            string key = string.Empty;
            key = request.AccessToken;

            try
            {
                if (!_dR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    return response;
                }

                // Stays "0" when the repository call throws, so the caller still gets a reply
                // after the error is logged.
                string result = "0";
                try
                {
                    result = Newtonsoft.Json.JsonConvert.SerializeObject(_dR.GetUserDefaultCenter(request.UserId));
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // Double serialization followed by removal of all backslashes, as in
                // GetAdmissionApproval; the escaped form is what is logged.
                string queryResult = serializer.Serialize(result).ToString();
                ExLog.InsertAPILog("GetUserDefaultCenter", "SF", jsonString, queryResult, "");

                return queryResult.Replace(@"\", string.Empty);
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.Failed(ex.Message);
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Always replies with a serialized GetDocStatusResponse carrying Result, Status and Error,
        /// filled as Failed or Success in every branch instead of returning early.
        /// </summary>
        public string GetDocStatusERP(Stream data)
        {
            SalesForceDR _dR = new SalesForceDR();
            string response = string.Empty;
            bool checkSize = true;
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; }
            string jsonString = System.Text.Encoding.UTF8.GetString(buffer);

            GetDocStatus request = JsonConvert.DeserializeObject<GetDocStatus>(jsonString);
            GetDocStatusResponse objRes = new GetDocStatusResponse();
            string key = string.Empty;
            key = request.AccessToken;

            string result = "0";
            try
            {
                // A rejected token puts the code -1 status text into Error; no API log entry is
                // written on this branch.
                if (!_dR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    objRes.Result = "Failed";
                    objRes.Status = "";
                    objRes.Error = response;
                }
                else
                {
                    try
                   {
                        // The repository answers with a plain string; any result containing
                        // "Failed" anywhere is treated as an error. For example "Pending" gives
                        // Result Success with Status Pending, while "Failed: not found" gives
                        // Result Failed with that text in Error.
                        result = _dR.GetDocStatusERP(request.EMPLID,request.crseid,request.Bu,request.year,request.ApplicationId);
                        if(result.Contains("Failed"))
                        {
                             objRes.Result = "Failed";
                             objRes.Status = "";
                            objRes.Error = result;
                        }
                        else
                        {
                            objRes.Result = "Success";
                            objRes.Status = result;
                            objRes.Error = "";
                        }

                }
                    catch (Exception ex)
                    {
                        // Errors from the repository call are logged and copied into the envelope,
                        // and result keeps "0" for the API log below.
                        ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                        objRes.Result = "Failed";
                        objRes.Status = "";
                        objRes.Error = ex.Message.ToString();
                    }
                    // Records the raw repository string, or "0" when the call threw, rather than
                    // the envelope the caller receives.
                    ExLog.InsertAPILog("GetDocStatusERP", "SF", jsonString, result, "");
                }
            

            }
            catch (Exception ex)
            {
                objRes.Result = "Failed";
                objRes.Status = "";
                // Error here holds the full Failed(...) response text, not just the exception
                // message.
                objRes.Error = HttpCodeResponse.Failed(ex.Message);
            }
            // result is overwritten with the envelope JSON, which is the only thing returned.
            result = Newtonsoft.Json.JsonConvert.SerializeObject(objRes);
            return result;
        }
        #endregion

        #region Admissionform
        /// <summary>
        /// Admissionform
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string Admissionform(Stream data)
        {
            bool checkSize = true;
            string res = "";
            string jsonString = "";
            string key = "";
            string response = string.Empty;

            AdmissionFormModel request = new AdmissionFormModel(); 
            LorrinexDigitalDR _dR = new LorrinexDigitalDR();            
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }
            jsonString = System.Text.Encoding.UTF8.GetString(buffer);

            JavaScriptSerializer jss = new JavaScriptSerializer();
            SalesForceDR v_SalesForceDR = new SalesForceDR();
            string response_AdmissionData = "";

            try
            {
                // A body that cannot be parsed is logged and answered with the plain text "Invalid
                // data or datatype in JSON", not a JSON status object.
                request = JsonConvert.DeserializeObject<AdmissionFormModel>(jsonString);
            }
            catch (Exception exJson)
            {              

                response = HttpCodeResponse.GetStatusbyComStatus(4, "");
                Response sms = new Response();
                sms = JsonConvert.DeserializeObject<Response>(response);
                response_AdmissionData = "Invalid data or datatype in JSON";
                ExLog.InsertAPILog("Admissionform", "SF", jsonString, response_AdmissionData, "");
                return response_AdmissionData;
            }
           
            key = request.AccessToken;

            try
            {
                // A rejected token is logged under Admissionform and answered with the code -1
                // status.
                if (!v_SalesForceDR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    ExLog.InsertAPILog("Admissionform", "SF", jsonString, response, "");
                    return response;
                }

                // Order matters: the PHX photo push runs first, and if it throws, the catch below
                // returns the message, so AdmissionData is never called for that request.
                new PHXBAL().PushPSIDPhotToPHX(request);

                Util.PeopleSoft.Admission peoplesoft = new Util.PeopleSoft.Admission();
                // The PeopleSoft result string is returned and logged unchanged.
                response_AdmissionData = peoplesoft.AdmissionData(request);
                ExLog.InsertAPILog("Admissionform", "SF", jsonString, response_AdmissionData, "");
                return response_AdmissionData;
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("Admissionform", "SF", jsonString, ex.Message.ToString(), "");
                // Exceptions are returned to the caller as bare message text, not a status object.
                return ex.Message.ToString();
            }

        }
        #endregion

        #region AdmissionformBulk
        /// <summary>
        /// AdmissionformBulk
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string AdmissionformBulk(Stream data)
        {
            bool checkSize = true;
            string res = "";
            string jsonString = "";
            string key = "";
            string response = string.Empty;

            List<AdmissionFormModel> request = new List<AdmissionFormModel>();
            LorrinexDigitalDR _dR = new LorrinexDigitalDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }
            jsonString = System.Text.Encoding.UTF8.GetString(buffer);
            // The raw batch is logged once before parsing, under the name GetMitevikStudentData
            // with the caller's IP in the second field.
            ExLog.InsertAPILog("GetMitevikStudentData", "Requestloginfo: " + ExLog.GetIp(), jsonString, "", "");
            JavaScriptSerializer jss = new JavaScriptSerializer();
            SalesForceDR v_SalesForceDR = new SalesForceDR();
            string response_AdmissionData = "";
            List<string> admissionResponses = new List<string>();
            string resultResponse = "";

            try
            {
                // The body must be a JSON array of admission forms; a parse failure gets the same
                // plain-text reply as the single-form endpoint.
                request = JsonConvert.DeserializeObject<List<AdmissionFormModel>>(jsonString);

            }
            catch (Exception exJson)
            {

                response = HttpCodeResponse.GetStatusbyComStatus(4, "");
                Response sms = new Response();
                sms = JsonConvert.DeserializeObject<Response>(response);
                response_AdmissionData = "Invalid data or datatype in JSON";
                ExLog.InsertAPILog("AdmissionformBulk", "SF", jsonString, response_AdmissionData, "");
                return response_AdmissionData;
            }
            // Each item carries and is checked with its own AccessToken. A rejected token or an
            // exception logs that item and moves on, so the output holds only successful results,
            // in input order, with no marker for skipped items. For example, three items where the
            // second has a bad token give a two-element array.
            if (request.Count > 0)
            {
                for (int i = 0; i < request.Count; i++)
                {

                    key = request[i].AccessToken;

                    // Each item is serialized again so that its log entry shows just that record
                    // rather than the whole batch.
                    string requestjsonString= Newtonsoft.Json.JsonConvert.SerializeObject(request[i]);

                    try
                    {
                        if (!v_SalesForceDR.getStatusOfAccessTokenOrAccessIp(key, ""))
                        {
                            response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                            ExLog.InsertAPILog("AdmissionformBulk", "SF", requestjsonString, response, "");
                            continue;
                        }

                        // Unlike Admissionform, no PHX photo push is made before the PeopleSoft
                        // call here.
                        Util.PeopleSoft.Admission peoplesoft = new Util.PeopleSoft.Admission();
                        response_AdmissionData = peoplesoft.AdmissionData(request[i]);
                        admissionResponses.Add(response_AdmissionData);
                        ExLog.InsertAPILog("AdmissionformBulk", "SF", requestjsonString, response_AdmissionData, "");

                    }
                    catch (Exception ex)
                    {
                        ExLog.InsertAPILog("AdmissionformBulk", "SF", requestjsonString, ex.Message.ToString(), "");
                    }
                }
            }
            // An empty input array, or one where every item failed, yields "[]".
            resultResponse = JsonConvert.SerializeObject(admissionResponses);
            return resultResponse;
        }
        #endregion

        /// <summary>
        /// Posts a caller-supplied JSON string to the Salesforce composite sobjects endpoint, with
        /// the same stored-session login and single retry on "Unauthorised" as
        /// InsertLeadSalesforce.
        /// </summary>
        public string CallLMSByPassAPI(string request)
        {            
            string resJson = "";
            string lmsUrl = "";
            string method = "";
            string contentType = "";
            string authToken = "";
            string RequestBody = "";
            bool checkSize = true;
            SalesForceDR _dR = new SalesForceDR();
            string response = string.Empty;
            string key = string.Empty;
            string OpportunityIds = string.Empty;           
            string jsonString = request;

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            var InstanceDetails = new LoginResponseObject();
            var username = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            InstanceDetails = _dR.GetAuthorisedData(username);
            if (InstanceDetails.access_token == "" || InstanceDetails.access_token == null)
            {
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
            }

            // The request is sent to the composite sobjects path of the stored instance.
            lmsUrl = InstanceDetails.instance_url + "/services/data/v51.0/composite/sobjects";
            method = "POST";
            contentType = "application/json";
            authToken = "Bearer " + InstanceDetails.access_token;
            if (InstanceDetails.access_token != "")
            {
                // The LMSByPass mapping shapes the reply; the retry below uses the same mapping
                // and body.
                resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                if (resJson == "Unauthorised")
                {
                    sfa.login();
                    InstanceDetails = _dR.GetAuthorisedData(username);
                    authToken = "Bearer " + InstanceDetails.access_token;
                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                }

            }
            else
            {
                // An empty stored token gets one more login; with no token after it, the method
                // returns an empty string without calling out.
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
                authToken = "Bearer " + InstanceDetails.access_token;
                if (InstanceDetails.access_token != "")
                {
                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                }
            }
            return resJson;
        }
        /// <summary>
        /// Posts a caller-supplied JSON string to the ExamRegistrationDetails Apex endpoint with
        /// the same login and retry flow; it passes the LMSByPass response mapping to CallMethod.
        /// </summary>
        public string CallExamDetailsAPI(string request)
        {
            string resJson = "";
            string lmsUrl = "";
            string method = "";
            string contentType = "";
            string authToken = "";
            string RequestBody = "";
            bool checkSize = true;
            SalesForceDR _dR = new SalesForceDR();
            string response = string.Empty;
            string key = string.Empty;
            string OpportunityIds = string.Empty;
            string jsonString = request;

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            var InstanceDetails = new LoginResponseObject();
            var username = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            InstanceDetails = _dR.GetAuthorisedData(username);
            if (InstanceDetails.access_token == "" || InstanceDetails.access_token == null)
            {
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
            }

            lmsUrl = InstanceDetails.instance_url + "/services/apexrest/ExamRegistrationDetails";
            method = "POST";
            contentType = "application/json";
            authToken = "Bearer " + InstanceDetails.access_token;
            if (InstanceDetails.access_token != "")
            {
                // A reply of exactly "Unauthorised" triggers one login and one retry with the
                // refreshed bearer value.
                resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                if (resJson == "Unauthorised")
                {
                    sfa.login();
                    InstanceDetails = _dR.GetAuthorisedData(username);
                    authToken = "Bearer " + InstanceDetails.access_token;
                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                }

            }
            else
            {
                // Same fallback as the other helpers: log in again and call only if a token now
                // exists.
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
                authToken = "Bearer " + InstanceDetails.access_token;
                if (InstanceDetails.access_token != "")
                {
                    resJson = sfa.CallMethod(lmsUrl, method, contentType, authToken, jsonString, SalesForceConfig.ResponseMapping.Get.LMSByPass);
                }
            }
            return resJson;
        }

        /// <summary>
        /// Reads application records for one application id with a GET, through CallMethodGet with
        /// an empty body and the GetSSAOName mapping; login and retry follow the POST helpers.
        /// </summary>
        public string GetSSAONameForCRPOrder(string appID)
        {            
            string resJson = "";
            string lmsUrl = "";
            string method = "";
            string contentType = "";
            string authToken = "";
            string RequestBody = "";
            bool checkSize = true;
            SalesForceDR _dR = new SalesForceDR();
            string response = string.Empty;
            string key = string.Empty;
            string OpportunityIds = string.Empty;

            SalesForceAuthentication sfa = new SalesForceAuthentication();
            var InstanceDetails = new LoginResponseObject();
            var username = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            InstanceDetails = _dR.GetAuthorisedData(username);
            if (InstanceDetails.access_token == "" || InstanceDetails.access_token == null)
            {
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
            }

            // appID is appended straight onto the fetchAppRecords path as the last segment.
            lmsUrl = InstanceDetails.instance_url + "/services/apexrest/fetchAppRecords/"+appID;
            method = "GET";
            contentType = "application/json";
            authToken = "Bearer " + InstanceDetails.access_token;
            if (InstanceDetails.access_token != "")
            {
                RequestBody = "";

                // The body argument is empty because the request is a GET.
                resJson = sfa.CallMethodGet(lmsUrl, method, contentType, authToken, "", SalesForceConfig.ResponseMapping.Get.GetSSAOName);
                if (resJson == "Unauthorised")
                {
                    sfa.login();
                    InstanceDetails = _dR.GetAuthorisedData(username);
                    authToken = "Bearer " + InstanceDetails.access_token;
                    resJson = sfa.CallMethodGet(lmsUrl, method, contentType, authToken, "", SalesForceConfig.ResponseMapping.Get.GetSSAOName);
                }

            }
            else
            {
                // With no stored token, one more login is tried and the GET is skipped if that
                // still yields no token.
                sfa.login();
                InstanceDetails = _dR.GetAuthorisedData(username);
                authToken = "Bearer " + InstanceDetails.access_token;
                if (InstanceDetails.access_token != "")
                {
                    resJson = sfa.CallMethodGet(lmsUrl, method, contentType, authToken, "", SalesForceConfig.ResponseMapping.Get.GetSSAOName);
                }
            }
            return resJson;
        }

        #region PostOrderForANTHECallBackPSID
        /// <summary>
        /// First step of PSID generation: checks the token and stores the raw request in staging
        /// under a new batch id, which is returned for GeneratePSIDFromStaging_Main to use later.
        /// </summary>
        public string PostOrderForANTHECallBackPSID(Stream data)
        {
            string res;
            bool checkSize = true;
            string jsonString, key, counsellor, careerType, req, CAMPUS, CAREER, STREAM, COURSE, COURSE_CODE, COURSE_DURATION, BATCH_CODE,
                PACKAGE_CODE, START_DATE, PACKAGE_AMT, AMT_PAID, WEF_DATE, OID, SFDC_ER_Id, USID = "", ExamCode, Payment_Vendor, result,
                ReturnPSID = "", OpportunityId="", RollNo="",
                ReturnResult = "Failed", resultCheck = "", statusCode = "", examCode = string.Empty, msg = "", psid = "", SKU_ITEM_NUM = "", response = string.Empty;

            // A new GUID on every call, so each posted request gets its own batch; it goes into
            // the staging row and into the success message.
            string batchId = Guid.NewGuid().ToString();

            LorrinexDigitalDR lorrinexDigitalDR = new LorrinexDigitalDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }

            string dataresult = System.Text.Encoding.UTF8.GetString(buffer);
            string result_RiaCallBackService = string.Empty;

            // The raw body and the caller's IP are logged before parsing, so even unparseable
            // requests leave a record.
            ExLog.InsertAPILog("PostOrderForANTHECallBackPSID", "Requestloginfo: " + ExLog.GetIp(), dataresult, "", "");

            req = dataresult;
            JavaScriptSerializer jss = new JavaScriptSerializer();
            AdmissionRequestANTHECallBack request = new AdmissionRequestANTHECallBack();
            
            LeadResponse AntheresData = new LeadResponse();

            List<AntheLeadObjectRespone> admissionRes = new List<AntheLeadObjectRespone>();
            string jsonData = "";
            SalesForceDR v_SalesForceDR = new SalesForceDR();

            try
            {
                request = JsonConvert.DeserializeObject<AdmissionRequestANTHECallBack>(dataresult);
            }
            catch (Exception exJson)
            {
                // On a parse failure, StatusCode comes from the code-4 status object and the reply
                // is a LeadResponse JSON. The error log and failure mail run on a separate thread
                // so the reply does not wait for them.
                res = HttpCodeResponse.GetStatusbyComStatus(4, "");
                Response sms = new Response();
                sms = JsonConvert.DeserializeObject<Response>(res);
                AntheresData.StatusCode = sms.ResponseCode.ToString();
                AntheresData.Message = "Invalid data or datatype in JSON";
                Thread th = new Thread(() =>
                {
                    // request still refers to the object created before parsing, because the
                    // assignment did not complete, so USID and VoucherId come from that object.
                    ExLog.SaveExLog("AdmissionANTHE-Json-Exception_" + MethodBase.GetCurrentMethod().Name, exJson, request.VoucherId + "//USID:" + request.USID);
                    Util.PeopleSoft.AntheEmailer.MailFromEmailer("Anthe Failed(ExamRegistration by anthe-1)", "Admission API failed as Invalid data or datatype in JSON, Details of the candidate are: USID " + HttpUtility.HtmlEncode(request.USID) + ", Transaction No " + HttpUtility.HtmlEncode(request.VoucherId) + ",<BR/><BR/>Please contact your admin for further details or try after sometime", "");
                });
                th.Start();
                return JsonConvert.SerializeObject(AntheresData);
            }
            key = request.AccessToken;
            try
            {
                if (!v_SalesForceDR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");

                    // Rejected tokens are written to the ANTHE log with the raw body, the USID and
                    // the tag "InvalidToken".
                    _dR.Insert_ANTHE_Log(dataresult, "", "", "", request.USID, "", "InvalidToken");

                    return response;

                }

                string USIDResult = request.VoucherId + "//USID:" + request.USID;
                string CAMPUSLocation = request.Campus;
                string Payment_DATE = string.Empty;
                int count = 0;
                foreach (AdmissionProducdetailsANTHE objProduct in request.ProductDetails)
                {
                    CAREER = objProduct.Career;
                    STREAM = objProduct.Stream;
                }
                // OpportunityId, RollNo and USID are taken only when at least one product detail
                // exists; otherwise they are staged as empty strings, and a null RollNo or USID
                // also becomes "".
                if (request.ProductDetails.Count > 0)
                {
                    OpportunityId = request.SFDC_ER_Id;
                    RollNo = String.IsNullOrEmpty(request.RollNo) ? "" : request.RollNo;
                    USID = String.IsNullOrEmpty(request.USID) ? "" : request.USID;
                }
                // The full raw body is staged, not the parsed object, so the second step parses it
                // again with its own model.
                _dR.InsertPSIDRequestToStaging(dataresult, OpportunityId, RollNo, USID, batchId);
                // Success is the code 1 status, with the batch id embedded in its message text for
                // the caller to keep.
                return HttpCodeResponse.GetStatusbyComStatus(1, "Request saved to staging successfully. batchId : "+ batchId);
            }
            catch (Exception ex)
            {
                // On failure, the mail goes out on a background thread and the caller gets the
                // code 2 status with the exception message.
                Thread th = new Thread(() => {
                    Util.PeopleSoft.AntheEmailer.MailFromEmailer(
                    "Anthe Failed(PostOrderForANTHECallBackPSID-2)",
                   "Admission Anthe API failed as " + HttpUtility.HtmlEncode(ex.Message.ToString()) + ", Details of the candidate are: USID " +
                    HttpUtility.HtmlEncode(request.USID) + ", Transaction No " + HttpUtility.HtmlEncode(request.VoucherId) + ",<BR/><BR/>Please contact your admin for further details or try after sometime", ReturnPSID);
                });
                th.Start();
                return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
            }
        }
        #endregion
        #region GeneratePSIDFromStaging_Main
        /// <summary>
        /// Second step of PSID generation: reads BatchId and RecordId from the body, loads the
        /// staged request, normalises some fields and starts the RIA PSID call on a background
        /// thread, replying "Success" once that thread starts.
        /// </summary>
        public string GeneratePSIDFromStaging_Main(Stream data)
        {
            string res;
            bool checkSize = true;
            string jsonString, key, counsellor, careerType, req, CAMPUS, CAREER, STREAM, COURSE, COURSE_CODE, COURSE_DURATION, BATCH_CODE,
                PACKAGE_CODE, START_DATE, PACKAGE_AMT, AMT_PAID, WEF_DATE, OID, SFDC_ER_Id, USID, ExamCode, Payment_Vendor, result,
                ReturnPSID = "", OpportunityId = "", RollNo = "",
                ReturnResult = "Failed", resultCheck = "", statusCode = "", examCode = string.Empty, msg = "", psid = "", SKU_ITEM_NUM = "", response = string.Empty;

            LorrinexDigitalDR lorrinexDigitalDR = new LorrinexDigitalDR();
            byte[] buffer = new ApiComUtil().get1MbBytes(data);
            if (buffer.Length > 1000000) { checkSize = false; return string.Empty; }

            string dataresult = System.Text.Encoding.UTF8.GetString(buffer);
            string returnData ="";

            req = dataresult;
            JavaScriptSerializer jss = new JavaScriptSerializer();
            AdmissionRequestANTHE request = new AdmissionRequestANTHE();
           
            LeadResponse AntheresData = new LeadResponse();
           
            List<AntheLeadObjectRespone> admissionRes = new List<AntheLeadObjectRespone>();
            SalesForceDR v_SalesForceDR = new SalesForceDR();
            string batchId = string.Empty;
            string recordId = string.Empty;

            GeneratePSIDRequestModel objGENPSIDReq = new GeneratePSIDRequestModel();

            try
            {
                // The body only identifies the staged row; the stored request text is read back
                // and parsed as AdmissionRequestANTHE. A staged value that parses to null is
                // turned into an ArgumentException so it reaches the same catch as a malformed
                // body.
                objGENPSIDReq = JsonConvert.DeserializeObject<GeneratePSIDRequestModel>(dataresult);
                batchId=objGENPSIDReq.BatchId;
                recordId = objGENPSIDReq.RecordId;
                string fetchPostOrderRequest = _dR.GetPostOrderRequestFromStaging(batchId, recordId);

                request = JsonConvert.DeserializeObject<AdmissionRequestANTHE>(fetchPostOrderRequest) ?? throw new ArgumentException("No staged request for " + batchId + "/" + recordId);
            }

            catch (Exception exJson)
            {
                // A bad body and a missing staged row get the same LeadResponse reply as a parse
                // failure in the staging step.
                res = HttpCodeResponse.GetStatusbyComStatus(4, "");
                Response sms = new Response();
                sms = JsonConvert.DeserializeObject<Response>(res);
                AntheresData.StatusCode = sms.ResponseCode.ToString();
                AntheresData.Message = "Invalid data or datatype in JSON";

                Thread th = new Thread(() => {
                    Util.PeopleSoft.AntheEmailer.MailFromEmailer("Anthe Failed(ExamRegistration by anthe-1)",
                    "Admission API failed as Invalid data or datatype in JSON, Details of the candidate are: USID " +
                    HttpUtility.HtmlEncode(request.USID) + ", Transaction No " + HttpUtility.HtmlEncode(request.VoucherId) + ",<BR/><BR/>Please contact your admin for further details or try after sometime", "");
                });
                th.Start();

                return JsonConvert.SerializeObject(AntheresData);
            }

            key = request.AccessToken;
            try
            {
                // The token checked is the one saved in the staged request, not anything in this
                // call's body.
                if (!v_SalesForceDR.getStatusOfAccessTokenOrAccessIp(key, ""))
                {
                    returnData = HttpCodeResponse.GetStatusbyComStatus(-1, "");

                    _dR.Insert_ANTHE_Log(dataresult, "", "", "", request.USID, "", "InvalidToken");

                    return returnData;

                }
                // ReturnResult is reused as the "VoucherId//USID:USID" context string for the
                // outer catch's error log.
                ReturnResult = request.VoucherId + "//USID:" + request.USID;
                string CAMPUSLocation = request.Campus;
                string Payment_DATE = string.Empty;
                int count = 0;
                foreach (AdmissionProducdetailsANTHE objProduct in request.ProductDetails)
                {
                    CAREER = objProduct.Career;
                    STREAM = objProduct.Stream;
                }

                // Convert.ToInt16 turns a missing setting (null) into 0 without throwing, so only
                // a non-numeric or out-of-range value falls back to 30 and is logged.
                int MaxSize = 30;

                try
                {
                    MaxSize = Convert.ToInt16(System.Web.Configuration.WebConfigurationManager.AppSettings["CHECK_NUM_SF_MaxSize"]);
                }
                catch
                {
                    _dR.Insert_ANTHE_Log(dataresult, "", "", "", request.USID, "", "Error_In_CHECK_NUM_SF_MaxSize");
                }

                if (!String.IsNullOrEmpty(request.CHECK_NUM_SF))
                {
                    // Keeps the last MaxSize characters. With MaxSize 30, a 35-character
                    // CHECK_NUM_SF loses its first 5, and a value exactly 30 long is left as it
                    // is, since Substring starts at 0.
                    if (request.CHECK_NUM_SF.Length >= MaxSize) request.CHECK_NUM_SF = request.CHECK_NUM_SF.Substring(request.CHECK_NUM_SF.Length - MaxSize);
                }

                // Payment_Vendor falls back first to AES_PAYMENT_METHOD, then to "NA", when it is
                // null or empty.
                if (String.IsNullOrEmpty(request.Payment_Vendor))
                {
                    if (String.IsNullOrEmpty(request.AES_PAYMENT_METHOD))
                    {
                        request.Payment_Vendor = "NA";
                    }
                    else
                    {
                        request.Payment_Vendor = request.AES_PAYMENT_METHOD;
                    }
                }

                // These edits change only the parsed request object; dataresult, handed to
                // CALL_RIA_API below, is this call's BatchId/RecordId body, not the staged text.
                request.FatherName = DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(request.FatherName, ".", "NA");
                request.MotherName = DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(request.MotherName, ".", "NA");

                // The PSID work runs on a new thread and the method returns "Success" at once, so
                // the caller only learns that the job started; results are reported by mail and
                // the ANTHE log.
                Thread th = new Thread(() => {
                  try
                  {
                    PSIDHTTPRIAGetResult _psid = new PSIDHTTPRIAGetResult();
                    // Duplicate guard keyed on "CME" plus USID, for example USID 123 gives
                    // "CME123"; when Check_PSIDHTTPRIAGetResult returns true, the RIA call is
                    // skipped, and the case is logged as AlreadyUpdated and mailed.
                    _psid.CME_USE_ID = "CME" + request.USID;
                    _psid.CREATED_DATE = DateTime.Now;
                    if (_dR.Check_PSIDHTTPRIAGetResult(_psid))
                    {
                        _dR.Insert_ANTHE_Log(dataresult, "", "", "", request.USID, "", "AlreadyUpdated");

                        Util.PeopleSoft.AntheEmailer.MailFromEmailer("Anthe - Record Already Updated",
                        "PSID Already Updated for The Candidate Details of the candidate are: USID <b>" + HttpUtility.HtmlEncode(request.USID) + "</b>, Transaction No " + HttpUtility.HtmlEncode(request.VoucherId));

                    }
                    else
                    {
                        string result_RiaCallBackService = ProcessRiaSFCallBack.CALL_RIA_API(dataresult, request);

                        // Success means the result contains "SUCCESS" in that exact case; anything
                        // else sends two failure mails, the second one including the encoded body.
                        if (result_RiaCallBackService.Contains("SUCCESS"))
                        {
                            // Email
                            Util.PeopleSoft.AntheEmailer.MailFromEmailer("Anthe Callback Success",
                               "PSID Generated successfully for The Candidate Details of the candidate are: USID <b>" + HttpUtility.HtmlEncode(request.USID) + "</b>, Transaction No " + HttpUtility.HtmlEncode(request.VoucherId));
                        }
                        else
                        {
                            Util.PeopleSoft.AntheEmailer.MailFromEmailer(result_RiaCallBackService,
                      "Admission Anthe API failed as <b>" + HttpUtility.HtmlEncode(result_RiaCallBackService) + "</b>, Details of the candidate are: USID <b>" +
                       HttpUtility.HtmlEncode(request.USID) + "</b>, Transaction No " + HttpUtility.HtmlEncode(request.VoucherId) + ",<BR/><BR/>Please contact your admin for further details or try after sometime");
                            Util.PeopleSoft.AntheEmailer.MailFromEmailer("Anthe - PSID Failed (TorviroService Internal Error)", "<b>Failed as " + HttpUtility.HtmlEncode(result_RiaCallBackService) + "</b><br/><b>Admission API BODY : </b> " + HttpUtility.HtmlEncode(dataresult));
                        }
                    }
                  }
                  catch (Exception thEx)
                  {
                    // Exceptions inside the thread are only logged; they cannot reach the outer
                    // catch, which has already returned.
                    ExLog.SaveExLog("AdmissionANTHE-Thread-Error_GeneratePSIDFromStaging_Main", thEx, request.VoucherId + "//USID:" + request.USID);
                  }
                });
                th.Start();

                returnData = "Success";
                return returnData;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog("AdmissionANTHE-MainBlock-Error_" + MethodBase.GetCurrentMethod().Name, ex, ReturnResult);

                // Errors before the thread starts are logged with the voucher and USID context and
                // answered with the code 2 status.
                return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
            }
        }
        #endregion
    }
}
