/*
 * These methods send JSON to Salesforce Apex REST endpoints, using a bearer token stored per
 * configured username and read through SalesForceDR. When the stored token is empty, or a call
 * answers "Unauthorised", they log in and read the token again. Anthe sync reads rows for a set of
 * voucher ids, turns them into JSON, posts them, and records the outcome against those ids. Other
 * paths return callback rows as JSON, pick between PeopleSoft create and update calls, and save
 * by-pass leads one by one. State crosses calls through the token store, the retry counter and the
 * _dR repository.
 */
namespace IxriDor.BussinessObject.SalesForce
{
    using IxriDor.App_Code.ApiUtil;
    using IxriDor.DataRepository.LorrinexInteraUtil;
    using IxriDor.DataRepository.SalesForce;
    using IxriDor.Util;
    using IxriDor.Util.SalesForce;
    using IxriDor.ViewModel;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Script.Serialization;
    using static IxriDor.App_Code.ApiUtil.ApiComUtil;

    public partial class SalesForceBL
    {
        /// <summary>
        /// Posts the request body to the Profile endpoint and returns the raw reply text. It
        /// returns an empty string when the body is too large, or when no token is held even after
        /// a login.
        /// </summary>
        public string UpdateProfileSaleForceNew(Stream data)
        {
            string strResult = "";            
            string strEndPoint = "";
            string strMethod = "";
            string strContentType = "";
            string strAuthorization = "";
            string json;
            bool check = true;
            SalesForceDR obj = new SalesForceDR();
            string strExceptionError = string.Empty;
            string strErrorCatch_SBL = string.Empty;
            string jsonInputString = string.Empty;
            // The size check below rejects any result longer than 1,000,000 bytes before decoding,
            // and returns empty at once.
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if(bytes.Length> 1000000)
            {
                check = false;
                return string.Empty;
            }
            else
            {
                // The bytes are decoded as UTF-8, and this decoded text is what gets posted.
                json = System.Text.Encoding.UTF8.GetString(bytes);
            
            SalesForceAuthentication auth = new SalesForceAuthentication();
            LoginResponseObject loginvalue = new LoginResponseObject();
            string username = ConfigurationManager.AppSettings["username"].ToString();
            
            // The token and instance URL come from the store for the username in appSettings, not
            // from the login call itself. That is why every login below is followed by a fresh
            // read.
            loginvalue = obj.GetAuthorisedData(username);
            // Both null and "" count as having no token. Either one triggers a login and a second
            // read before the endpoint is built.
            if (loginvalue.access_token == "" || loginvalue.access_token == null)
            {
                auth.login();
                loginvalue = obj.GetAuthorisedData(username);
            }
            strEndPoint = loginvalue.instance_url + "/services/apexrest/Profile";
            strMethod = "Post";
            strContentType = "application/json";
            strAuthorization = "Bearer " + loginvalue.access_token;

            // The endpoint is built from the values read before this branch. In the else branch,
            // only the Authorization header is rebuilt after the extra login.
            if (loginvalue.access_token != "")
            {
                jsonInputString = data.ToString();
                  strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, json,SalesForceConfig.ResponseMapping.Get.Scholarship);
                // Only the exact reply "Unauthorised" triggers the retry. It happens once, and its
                // reply is returned whatever it is.
                if (strResult == "Unauthorised")
                {
                    auth.login();
                    loginvalue = obj.GetAuthorisedData(username);
                    strAuthorization = "Bearer " + loginvalue.access_token;
                    strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, json, SalesForceConfig.ResponseMapping.Get.Scholarship);
                }
            }
            else
            {
                // Reached only when the token is still "" after the earlier check. The call is
                // made only if this further login yields a non-empty token; otherwise strResult
                // stays "".
                auth.login();
                loginvalue = obj.GetAuthorisedData(username);
                if (loginvalue.access_token != "")
                {
                    jsonInputString = data.ToString();
                    strAuthorization = "Bearer " + loginvalue.access_token;
                    strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, json, SalesForceConfig.ResponseMapping.Get.Scholarship);
                }
            }

            return strResult;
            }
        }

        /// <summary>
        /// Posts the admission JSON to AdmissionAPIIW with the Account response mapping. Each
        /// attempt, successful or not, is logged through InsertBulkrecords with USID and
        /// Requestype, and the method returns the reply.
        /// </summary>
        public string AdmissionFormIW(string data, string USID, string Requestype)
        {
            string strResult = "";
            string strEndPoint = "";
            string strMethod = "";
            string strContentType = "";
            string strAuthorization = "";
            bool check = true;
            SalesForceDR obj = new SalesForceDR();
            string strExceptionError = string.Empty;
            string strErrorCatch_SBL = string.Empty;
            string jsonInputString = string.Empty;
            // The caller's string is posted as given. It is not read from a stream and has no size
            // limit here.
            string json = data;
            try
            {

                SalesForceAuthentication auth = new SalesForceAuthentication();
                LoginResponseObject loginvalue = new LoginResponseObject();
                string username = ConfigurationManager.AppSettings["username"].ToString();
                loginvalue = obj.GetAuthorisedData(username);
                if (loginvalue.access_token == "" || loginvalue.access_token == null)
                {
                    auth.login();
                    loginvalue = obj.GetAuthorisedData(username);
                }
                strEndPoint = loginvalue.instance_url + "/services/apexrest/AdmissionAPIIW/";
                strMethod = "POST";
                strContentType = "application/json";
                strAuthorization = "Bearer " + loginvalue.access_token;

                if (loginvalue.access_token != "")
                {
                    jsonInputString = data.ToString();
                    // If the token is still null after the login above, the test on the previous
                    // line passes and the header becomes "Bearer " followed by nothing.
                    strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, json, SalesForceConfig.ResponseMapping.Get.Account);
                    if (strResult == "Unauthorised")
                    {
                        auth.login();
                        loginvalue = obj.GetAuthorisedData(username);
                        strAuthorization = "Bearer " + loginvalue.access_token;
                        strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, json, SalesForceConfig.ResponseMapping.Get.Account);
                    }
                }
                else
                {
                    auth.login();
                    loginvalue = obj.GetAuthorisedData(username);
                    strAuthorization = "Bearer " + loginvalue.access_token;
                    if (loginvalue.access_token != "")
                    {
                        jsonInputString = data.ToString();
                        // jsonInputString holds data.ToString(), which is the same text as json,
                        // so both branches post the same body.
                        strResult = auth.CallMethod(strEndPoint, strMethod, strContentType, strAuthorization, jsonInputString, SalesForceConfig.ResponseMapping.Get.Account);
                    }
                }
                // jsonInputString is set only on the paths that make a call. When no call is made,
                // the log gets an empty request together with an empty result.
                obj.InsertBulkrecords(jsonInputString, strResult, USID, Requestype);
            }
            catch(Exception ex)
            {
                // The log stores the message, the inner exception text and the stack trace joined
                // together. strResult keeps any reply it already holds, so if logging fails after
                // a successful call, that reply is still returned.
                obj.InsertBulkrecords(jsonInputString,ex.Message+'-'+ex.InnerException+ex.StackTrace, USID, Requestype);

                // On failure, the whole call is repeated while this object's counter is at most 3.
                // Each repeat logs its own outcome, and the repeat's result is returned.
                if (recursfIWcnt<=3)
                {
                    // If the counter starts at 0, the check passes at 0, 1, 2 and 3, which allows
                    // four repeats. The counter is only raised here, so later calls on the same
                    // object have fewer repeats left.
                    recursfIWcnt+= 1;
                    strResult = AdmissionFormIW(data,USID,Requestype);
                }
                
            }
            return strResult;
        }

        /// <summary>
        /// Sends the Anthe rows for the given voucher ids to Salesforce and records the outcome for
        /// those ids. It returns "success", "failed", or the exception text.
        /// </summary>
        internal string AntheDataSync(string accessToken, string voucherIds)
        {
            string resVal = "failed";
            // Example: with the setting "records", the JSON array [..] is sent as
            // {"records":[..]}. With no setting, or an empty one, the bare array is sent.
            string strRootElement = System.Web.Configuration.WebConfigurationManager.AppSettings["AntheSyncPrefix_SFDC"];
            try
            {
                string strPrefix = "", strPostfix = "";
                if (!string.IsNullOrEmpty(strRootElement))
                {
                    strPrefix = "{\"" + strRootElement + "\":";
                    strPostfix = "}";
                }

                // A null result ends the method with "failed" and writes no status. A result that
                // is not a DataTable throws on the cast and goes to the EXCEPTION branch.
                var dtAntheData = new SalesForceDR().AntheDataSync(accessToken, voucherIds);
                if(dtAntheData!=null)
                {
                    DataTable dt = (DataTable)dtAntheData;
                    string jsonData = strPrefix + DataTableToJson(dt) + strPostfix;
                    var excRes = InsertLeadSoapAnthe(jsonData);
                    // Only spaces are removed before the test. So "success" : true matches, but a
                    // reply with a newline or tab before true does not, and it is recorded as
                    // FAILED.
                    if(excRes.Replace(" ", "").Contains("success\":true"))
                    {
                        // The whole Salesforce reply is stored with the status for every voucher
                        // id in the list, so each batch gets one shared outcome.
                        var resUp = new SalesForceDR().UpdateStatusOfSyncAntheData(voucherIds, (int)AntheSyncStatus.SUCCESS, excRes);
                        resVal = "success";
                    }
                    else
                    {
                        var resUp = new SalesForceDR().UpdateStatusOfSyncAntheData(voucherIds, (int)AntheSyncStatus.FAILED, excRes);
                    }
                }
            }
            catch(Exception exc)
            {
                // Example text: "Message:x; Inner; StackTrace:..." when there is no inner
                // exception. This same text is stored and also returned to the caller.
                string excResult = "Message:" + exc.Message + "; Inner"  + exc.InnerException + "; StackTrace:" + exc.StackTrace;
                var resUp = new SalesForceDR().UpdateStatusOfSyncAntheData(voucherIds,(int)AntheSyncStatus.EXCEPTION, excResult);
                resVal = excResult;
            }
            return resVal;
        }

        /// <summary>
        /// Builds a JSON array with one object per row, keyed by column name, using
        /// JavaScriptSerializer.
        /// </summary>
        private string DataTableToJson(DataTable dataTable)
        {
            var serializer = new JavaScriptSerializer();
            // Each value is turned into text, so the number 5 becomes "5" and a database null
            // (DBNull) becomes "". A value whose text is "null" is passed on as the original
            // object instead.
            var rows = dataTable.Rows
                .Cast<DataRow>()
                .Select(row => dataTable.Columns
                .Cast<DataColumn>()
                .Select(column => new KeyValuePair<string, object>(column.ColumnName, row[column]))
                .ToDictionary(k => k.Key, v => v.Value.ToString() == "null" ? v.Value : v.Value.ToString())).ToList();
            // A table with no rows serializes to "[]".
            return serializer.Serialize(rows);
        }

        /// <summary>
        /// Posts already-built Anthe JSON to the ANTHERegistration endpoint through CallMethodbulk
        /// with the Lead mapping, using the same token and retry steps as the other senders.
        /// </summary>
        public string InsertLeadSoapAnthe(string data)
        {
            string strResult = "";
            string strEndPoint = "";
            string strMethod = "";
            string strContentType = "";
            string strAuthorization = "";
            bool check = true;
            SalesForceDR obj = new SalesForceDR();
            string strExceptionError = string.Empty;
            string strErrorCatch_SBL = string.Empty;
            string jsonInputString = string.Empty;
            string jsonInput = "";
            jsonInput = data;
            SalesForceAuthentication auth = new SalesForceAuthentication();
            LoginResponseObject loginvalue = new LoginResponseObject();
            string username = ConfigurationManager.AppSettings["username"].ToString();
            loginvalue = obj.GetAuthorisedData(username);
            if (loginvalue.access_token == "" || loginvalue.access_token == null)
            {
                auth.login();
                loginvalue = obj.GetAuthorisedData(username);
            }
            strEndPoint = loginvalue.instance_url + "/services/apexrest/ANTHERegistration/";
            strMethod = "POST";
            strContentType = "application/json";
            strAuthorization = "Bearer " + loginvalue.access_token;

            if (loginvalue.access_token != "")
            {
                jsonInputString = data.ToString();
                strResult = auth.CallMethodbulk(strEndPoint, strMethod, strContentType, strAuthorization, jsonInput, SalesForceConfig.ResponseMapping.Get.Lead);
                if (strResult == "Unauthorised")
                {
                    auth.login();
                    loginvalue = obj.GetAuthorisedData(username);
                    strAuthorization = "Bearer " + loginvalue.access_token;
                    strResult = auth.CallMethodbulk(strEndPoint, strMethod, strContentType, strAuthorization, jsonInput, SalesForceConfig.ResponseMapping.Get.Lead);
                }
            }
            else
            {
                auth.login();
                loginvalue = obj.GetAuthorisedData(username);
                strAuthorization = "Bearer " + loginvalue.access_token;
                if (loginvalue.access_token != "")
                {
                    // Unlike the first branch, a reply of "Unauthorised" here is returned as it
                    // is, with no second attempt.
                    strResult = auth.CallMethodbulk(strEndPoint, strMethod, strContentType, strAuthorization, jsonInput, SalesForceConfig.ResponseMapping.Get.Lead);
                }
            }
            // An empty string means no call was made because no token could be obtained.
            return strResult;
        }
        
        /// <summary>
        /// Passes the whole callback body, read as text, to the repository together with the access
        /// token. The returned table is then sent back as JSON.
        /// </summary>
        internal string AntherDataSyncCallBackSFDC(string accessToken, Stream dataJson)
        {
            StreamReader stream = new StreamReader(dataJson);
            string s = stream.ReadToEnd();
            // The repository decides what the token and body mean. This method only converts its
            // result.
            object returnobj = new SalesForceDR().AntherDataSyncCallBackSFDC(accessToken, s);
            // A null result produces the InvalidInput response. Any non-null result must be a
            // DataTable, or the cast throws to the caller, because this method has no catch.
            if (returnobj != null)
            {
                DataTable dt = new DataTable();
                dt = (DataTable)returnobj;
                return DataTableToJson(dt);
            }
            else
                return IxriDor.Util.HttpCodeResponse.InvalidInput("");
        }
            /// <summary>
            /// Sends a student's opportunity to PeopleSoft: a create call when no matching
            /// opportunity is found for the key, otherwise an update call when the account and
            /// opportunity check fails. The caller receives "success", "error", or an exception
            /// message.
            /// </summary>
            internal string AntheDataSyncErp(string SFDC_Account_Id, string ALMSCreatedBy,
            string SFDC_Opportunity_Id, string PSID, string USID, string CampusIDPara, string LMS_CourseCode,
            string LMS_Term, string Erp_ClassCrsCode, string rtnscholarship, string quoteid, string quotelineupid, 
            string RtnSDID, string RtnUSID, List<LMSQuote> quote,
            List<QuoteLine> quoteLine, List<Scholarship> scholarship,
            List<LMSAccountObject> lmsaccount, List<LMSOpprtunity> lmsopprtunity)
        {
            // The result stays "success" unless a PeopleSoft call returns exactly "error" or
            // throws. Any other reply from those calls still counts as success.
            string resVal = "success";
            List<LMSAccountObject> lmsaccountNew = new List<LMSAccountObject>();
            SalesForceDR obj = new SalesForceDR();
            // With an empty or null PSID nothing is checked or sent, and "success" is returned.
            if (!string.IsNullOrEmpty(PSID))
            {
                {
                    // This check runs outside any try, so an exception from it reaches the caller.
                    bool check = obj.CheckOpportuinityWithkey(PSID, USID, SFDC_Account_Id);
                    if (!check)
                    {
                        try
                        {
                            // The fixed arguments "" and "Normal" are passed in the same positions
                            // to both the create call and the update call.
                            string PeopleSoftWithSDFCCheck = PeopleSoftWithSDFC(ALMSCreatedBy, USID, PSID,
                                SFDC_Account_Id, SFDC_Opportunity_Id, CampusIDPara, LMS_CourseCode,
                                LMS_Term, "", "Normal", quoteid, quotelineupid, RtnSDID, rtnscholarship,
                                lmsopprtunity, quote, quoteLine, scholarship, Erp_ClassCrsCode);
                            if (PeopleSoftWithSDFCCheck == "error")
                            {
                                resVal = PeopleSoftWithSDFCCheck;
                            }
                        }
                        catch (Exception exc)
                        {
                            resVal = exc.Message;
                        }
                    }
                    else
                    {
                        // USID is trimmed for this check only, and a null USID throws here. The
                        // create and update calls get USID without trimming.
                        bool CheckWithSFDCAccount = obj.CheckOpportuinityERP(SFDC_Account_Id, SFDC_Opportunity_Id,USID.Trim(),PSID);
                        if(!CheckWithSFDCAccount)
                        {
                            try
                            {
                                string PeopleSoftWithSDFCCheck = PeopleSoftWithSDFCUpdate(ALMSCreatedBy, USID, PSID,
                                    SFDC_Account_Id, SFDC_Opportunity_Id, CampusIDPara, LMS_CourseCode,
                                    LMS_Term, "", "Normal", quoteid, quotelineupid, RtnSDID, rtnscholarship,
                                    lmsopprtunity, quote, quoteLine, scholarship, Erp_ClassCrsCode);
                                if (PeopleSoftWithSDFCCheck == "error")
                                {
                                    resVal = PeopleSoftWithSDFCCheck;
                                }
                            }
                            catch (Exception exc)
                            {
                                resVal = exc.Message;
                            }
                        }
                        // When the account check passes, no PeopleSoft call is made and the result
                        // is "success".
                        if(CheckWithSFDCAccount)
                        {
                            resVal = "success";
                        }
                        
                    }

                }

            }

            return resVal;
        }

        /// <summary>
        /// Takes a JSON body holding an access token and a list of leads, and saves each lead
        /// through one of two repository calls. It returns a JSON array with per-lead ids and
        /// messages.
        /// </summary>
        public string SaveStudentByPassLMS(Stream data)
        {
            bool check = true;
            SalesForceDR obj = new SalesForceDR();
            string returnvalue = string.Empty;
            string strErrorCatch_SBL = string.Empty;
            string AccessToken_value = string.Empty;
            // Bodies longer than 1,000,000 bytes after reading return an empty string, with no log
            // entry and no error response.
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if(bytes.Length> 1000000)
            {
                check = false;
                return string.Empty;
            }
            else
            {
                var json = System.Text.Encoding.UTF8.GetString(bytes);
                JavaScriptSerializer js = new JavaScriptSerializer();  
            // Deserialization and the logging below both happen before the try, so malformed JSON
            // throws to the caller instead of producing a Failed response.
            LMSleadwithAccesstoken USNobj = JsonConvert.DeserializeObject<LMSleadwithAccesstoken>(json);
            // The raw body is logged before the token is checked, so rejected requests are logged
            // too.
            _dR.Insert_CheckByPassLMSAPICall_Log("SaveStudentByPassLMS", json);
            AccessToken_value = USNobj.AccessToken;

                try
                {
                    // An invalid token returns the status text for code -1, and no lead is
                    // processed.
                    if (!obj.getStatusOfAccessTokenOrAccessIp(AccessToken_value, ""))
                    {
                        returnvalue = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                         return returnvalue;
                    }



                    // strMsg is declared once and passed by ref to every lead's save call.
                    // Whatever one call leaves in it is what the next lead's call starts with, and
                    // it is also added to that lead's message.
                    string strMsg = "";
                    List<LMSLeadObject> lmsleadobject = new List<LMSLeadObject>();
                    lmsleadobject = USNobj.Data;
                    List<LMSLeadObjectRespone> lmsleadobjectrespone = new List<LMSLeadObjectRespone>();
                    string SFLeadId = "";
                    // A null Data list throws on Count, and the catch returns Failed for the whole
                    // request.
                    for (int i = 0; i < lmsleadobject.Count; i++)
                    {
                        // The create-ids path is taken if either flag is true. Otherwise the lead
                        // is saved through the stream-course-master call.
                        if (lmsleadobject[i].CreatePSID == true || lmsleadobject[i].CreateApplicationNo == true)
                        {
                            SFLeadId = lmsleadobject[i].SFLeadId;
                            // Convert.ToInt32 turns a null StreamCrsMastrId into 0. A value it
                            // cannot convert throws, and the catch then returns only Failed,
                            // dropping the results already gathered for earlier leads.
                            returnvalue = obj.CreatePSIDAppIdByPassLMS(lmsleadobject[i].FirstName, lmsleadobject[i].LastName, lmsleadobject[i].DOB, lmsleadobject[i].GFName,
                          lmsleadobject[i].Address, lmsleadobject[i].City, lmsleadobject[i].State, lmsleadobject[i].Email, lmsleadobject[i].Mobile,
                          lmsleadobject[i].ClassStudying, lmsleadobject[i].StreamID, lmsleadobject[i].CourseCode, lmsleadobject[i].SFLeadId, lmsleadobject[i].SFAccountId, lmsleadobject[i].SFAccountId,
                          lmsleadobject[i].Acad_Prgm, lmsleadobject[i].Acad_Plan, lmsleadobject[i].CreatePSID, lmsleadobject[i].CreateApplicationNo, json, lmsleadobject[i].Term, lmsleadobject[i].Center,
                          lmsleadobject[i].Pincode, Convert.ToInt32(lmsleadobject[i].StreamCrsMastrId), lmsleadobject[i].CampusIDPara, lmsleadobject[i].Source,
                          lmsleadobject[i].InquiryStatus, lmsleadobject[i].Remarks, lmsleadobject[i].Phone, lmsleadobject[i].InquiryType,
                          lmsleadobject[i].CourseHeadTypeID, lmsleadobject[i].Gender, lmsleadobject[i].GOccupation, lmsleadobject[i].MotherName, lmsleadobject[i].Category,
                          lmsleadobject[i].ImageFilePath, lmsleadobject[i].SchoolName, lmsleadobject[i].LastPercentage, lmsleadobject[i].LastGrade, lmsleadobject[i].EduSession,
                          lmsleadobject[i].UtmSource, lmsleadobject[i].MKTPerson, lmsleadobject[i].Lead_Sub_Disposition, lmsleadobject[i].ALMSCreatedBy, lmsleadobject[i].EVTELIO_Campaign_Id,
                          lmsleadobject[i].StudentMobile, lmsleadobject[i].FollowUpDate, lmsleadobject[i].ClassCrsCode, lmsleadobject[i].SaleBranch, lmsleadobject[i].BatchDate, lmsleadobject[i].BatchStartTime, lmsleadobject[i].BatchEndTime,
                          ref strMsg, lmsleadobject[i].SdIDPara, lmsleadobject[i].USIDPara, lmsleadobject[i].PSID, "");


                        }
                        else
                        {
                            SFLeadId = lmsleadobject[i].SFLeadId;
                            returnvalue = obj.SaveStudentDetailByStrmCrsMaster(lmsleadobject[i].RECRUITMENT_CAT, lmsleadobject[i].RECRUIT_SUB_CAT, lmsleadobject[i].DESCRLONG, lmsleadobject[i].RECRUITER_ID, lmsleadobject[i].FirstName, lmsleadobject[i].LastName, lmsleadobject[i].Mobile, lmsleadobject[i].Email,
                       lmsleadobject[i].City, lmsleadobject[i].State, lmsleadobject[i].Source, Convert.ToInt32(lmsleadobject[i].StreamCrsMastrId), lmsleadobject[i].CampusIDPara, lmsleadobject[i].InquiryStatus, lmsleadobject[i].Remarks, lmsleadobject[i].DOB, lmsleadobject[i].Phone,
                       lmsleadobject[i].ClassStudying, lmsleadobject[i].InquiryType, lmsleadobject[i].StreamID, lmsleadobject[i].CourseHeadTypeID,
                       lmsleadobject[i].Gender, lmsleadobject[i].GFName, lmsleadobject[i].GOccupation, lmsleadobject[i].MotherName,
                       lmsleadobject[i].Address, lmsleadobject[i].Category, lmsleadobject[i].ImageFilePath, lmsleadobject[i].SchoolName,
                       lmsleadobject[i].LastPercentage, lmsleadobject[i].LastGrade, lmsleadobject[i].EduSession, lmsleadobject[i].UtmSource, lmsleadobject[i].MKTPerson,
                       SFLeadId, lmsleadobject[i].ALMSCreatedBy, lmsleadobject[i].CourseCode, lmsleadobject[i].Term, lmsleadobject[i].Lead_Sub_Disposition,
                       lmsleadobject[i].EVTELIO_Campaign_Id, lmsleadobject[i].StudentMobile, lmsleadobject[i].Pincode, lmsleadobject[i].SdIDPara, lmsleadobject[i].FollowUpDate, lmsleadobject[i].ClassCrsCode, lmsleadobject[i].Acad_Prgm, lmsleadobject[i].Acad_Plan,
                       lmsleadobject[i].CreatePSID, lmsleadobject[i].CreateApplicationNo, ref strMsg, lmsleadobject[i].SaleBranch, lmsleadobject[i].BatchDate, lmsleadobject[i].BatchStartTime,
                       lmsleadobject[i].BatchEndTime, lmsleadobject[i].USIDPara, "", "", "");


                        }


                        LMSLeadObjectRespone lmsleadobjectresponewithproperty = new LMSLeadObjectRespone();


                        // A reply without "@" is treated as a failure, and the reply text itself
                        // becomes the lead's message.
                        if (returnvalue.Contains("@"))
                        {
                            string[] splitValue = returnvalue.Split('@');
                            string strTypeAction = splitValue[0];
                            string strMessage = splitValue[1];
                            // Staging receives the USID, PSID and application number, read past
                            // the action word in the Update form.
                            int shift = returnvalue.Contains("Update") ? 1 : 0;
                            // Example: "Update@U1@S1@P1@A1" gives shift 1, so PSID is P1, AppId is
                            // A1 and the USID is U1. "U1@S1@P1@A1" gives shift 0 with the same
                            // values. Fewer parts than this throws, and the catch ends the whole
                            // batch.
                            string PsidGenerate = splitValue[2 + shift];
                            string AppId = splitValue[3 + shift];
                            _dR.PSIDAppIdStaging(PsidGenerate, AppId, splitValue[shift]);
                            // "Update" is looked for anywhere in the reply, not only in its first
                            // part.
                            if (returnvalue.Contains("Update"))
                            {
                                lmsleadobjectresponewithproperty.USID = splitValue[1];
                                lmsleadobjectresponewithproperty.SDID = splitValue[2];
                                lmsleadobjectresponewithproperty.SFID = SFLeadId;
                                lmsleadobjectresponewithproperty.PSID = splitValue[3];
                                lmsleadobjectresponewithproperty.ApplicationNo = splitValue[4];
                                lmsleadobjectresponewithproperty.message = "Inserted/Updated Successfully. " + strMsg;


                            }
                            else
                            {
                                lmsleadobjectresponewithproperty.USID = splitValue[0];
                                lmsleadobjectresponewithproperty.SDID = splitValue[1];
                                lmsleadobjectresponewithproperty.SFID = SFLeadId;
                                lmsleadobjectresponewithproperty.PSID = splitValue[2];
                                lmsleadobjectresponewithproperty.ApplicationNo = splitValue[3];

                            }
                            // This sets the same message for both reply forms, overwriting the one
                            // set in the Update branch.
                            lmsleadobjectresponewithproperty.message = "Inserted/Updated Successfully. " + strMsg;
                            // An empty USID marks the lead as an error even after a reply was
                            // parsed. PSID, SDID and USID are blanked, but ApplicationNo keeps its
                            // parsed value.
                            if (lmsleadobjectresponewithproperty.USID != "")
                            {
                                if (lmsleadobjectresponewithproperty.SDID != "")
                                {
                                    try
                                    {
                                        // The cache is written only when both USID and SDID are
                                        // non-empty. Mobile is passed in two argument positions,
                                        // and any failure here is ignored, so the lead still
                                        // reports success.
                                        RedisInsert myRedis = new RedisInsert();
                                        myRedis.RedissData(lmsleadobjectresponewithproperty.USID, lmsleadobject[i].Mobile, lmsleadobject[i].Mobile, lmsleadobject[i].FirstName, lmsleadobject[i].LastName, lmsleadobject[i].Center, lmsleadobject[i].ALMSCreatedBy, "", lmsleadobjectresponewithproperty.SDID);
                                    }
                                    catch(Exception exc)
                                    {

                                    }
                                }
                                else
                                {
                                    lmsleadobjectresponewithproperty.SFID = SFLeadId;
                                }
                            }
                            else
                            {
                                lmsleadobjectresponewithproperty.SFID = SFLeadId;
                                lmsleadobjectresponewithproperty.USID = "";
                                lmsleadobjectresponewithproperty.SDID = "";
                                lmsleadobjectresponewithproperty.PSID = "";
                                lmsleadobjectresponewithproperty.message = "Error";
                            }
                        }
                        else
                        {
                            // Without "@", ApplicationNo is left unset and only the ids shown here
                            // are blanked.
                            lmsleadobjectresponewithproperty.SFID = SFLeadId;
                            lmsleadobjectresponewithproperty.USID = "";
                            lmsleadobjectresponewithproperty.SDID = "";
                            lmsleadobjectresponewithproperty.PSID = "";
                            lmsleadobjectresponewithproperty.message = returnvalue + " " + strMsg;

                        }


                        // The response and the log hold every lead handled so far.
                        lmsleadobjectrespone.Add(lmsleadobjectresponewithproperty);
                        JavaScriptSerializer ser = new JavaScriptSerializer();
                        // Each pass serializes the whole list gathered so far, so the log for the
                        // last lead holds the full response.
                        string owlertResponseFull = ser.Serialize(lmsleadobjectrespone).ToString();
                        _dR.ResponseByPassLMS(owlertResponseFull, SFLeadId);
                        // Every backslash is removed from the serialized text. For example, a
                        // quote inside a message is serialized as \" and returned as a bare ".
                        strErrorCatch_SBL = owlertResponseFull.Replace("\\","");
                    }
                    // Empty when Data is an empty list.
                    return strErrorCatch_SBL;
                }
                catch (Exception exc)
                {
                    // Any failure inside the loop replaces the whole response with this one
                    // message.
                    return HttpCodeResponse.Failed(exc.Message);
                }
            
                
            }
        }
    }
}
