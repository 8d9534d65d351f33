/*
 * Sits between API callers and LorrinexInteraUtilDR, the LMS service client and SalesForceBL.
 * Several entry points first check the access token through a repository call. They then delegate
 * to a repository or remote call and turn its reply or exception into a status string. Three
 * stream-based methods reject bodies over 1,000,000 bytes with an empty string, then decode UTF-8
 * and deserialize with Json.NET. Many paths record requests and replies through ExLog or the
 * repository's InsertAPILog. The class has no fields, and every call builds its own repository and
 * client objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using System.Linq;
using IxriDor.Util;
using static IxriDor.ViewModel.LorrinexCommonModel;
using IxriDor.ViewModel;
using IxriDor.DataRepository.LorrinexCom;
using IxriDor.App_Code.ApiUtil;
using System.Text;
using System.Net;
using System.IO;
using System.Configuration;

namespace IxriDor.BussinessObject.LorrinexInteraUtil
{
    //*********************************************Start Region: Namespace*************************
    using IxriDor.DataRepository.LorrinexInteraUtil;
    using IxriDor.ViewModel;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Data;
    using Util;
    using System;
    using IxriDor.LMS_Service;

    //*********************************************End Region: Namespace*************************

    //*********************************************Start Region: ClassDescription***********************

    /***********************Class Description***************** 
    * Class Name   : LorrinexInteraUtilBL
    * Dependencies : None
    * Purpose      : This class is used for handling all Business wrt Lorrinex-Inter that involve Lorrinex com .
    **********************End Class Description**************/

    //**************************************************End Region: ClassDescription*****************
    public class LorrinexInteraUtilBL
    {
        /// <summary>
        /// A null table and any exception both yield an empty list, since the catch swallows the
        /// error.
        /// </summary>
        public List<ExamTimeCodeForERP> getAllExamTimeCodeFromScoreTool()
        {
            List<ExamTimeCodeForERP> lstExamTimecode = new List<ExamTimeCodeForERP>();
            try
            {
                object dt = new LorrinexInteraUtilDR().getAllExamTimeCodeFromScoreTool();
                if (dt != null)
                {
                    DataTable objResult = (DataTable)dt;


                    foreach (DataRow oData in objResult.Rows)
                    {
                        ExamTimeCodeForERP oUserModel = new ExamTimeCodeForERP();
                        // A DBNull column value also becomes "" here, because DBNull.ToString()
                        // returns an empty string.
                        oUserModel.ExamTimeCode = oData["ExamTimeCode"] == null ? "" : oData["ExamTimeCode"].ToString();
                        lstExamTimecode.Add(oUserModel);
                    }
                }
            }
            catch (Exception ex)
            { }
            return lstExamTimecode;
        }

        public string saveStudent(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId, string centerId, bool NeedResponseData)
        {
            string status = string.Empty;
            try
            {
                LMSServicesClient ws = new LMSServicesClient();
                ExLog.InsertAPILog("saveStudent", "Requestloginfo: " + ExLog.GetIp(), firstName + "-" + lastName + "-" + mobile, "", "");
                ws.InnerChannel.OperationTimeout = new TimeSpan(0, 10, 50);// 10 minutes 50 seconds = 650 seconds
                status = ws.SaveStudent(firstName, lastName, mobile, emailId, city, state, source, streamId, courseHeadTypeId, courseId, centerId);
                #region
                // Pulls the id out of a reply such as "... USID is 12345..". pFrom lands just
                // after "USID" and pTo at the "..". The cut " is 12345" loses every "is" it
                // contains, and Trim leaves "12345" for CustomResponse.
                if (status.Contains("USID") && status.Contains(".."))
                {
                    int pFrom = status.IndexOf("USID is", 0) + "USID".Length;
                    int pTo = status.IndexOf("..", pFrom);
                    status = status.Substring(pFrom, pTo - pFrom).Replace("is", "");

                    status = HttpCodeResponse.CustomResponse(status.Trim());
                }

                else if (!(status.Contains("USID")) && status.Contains("different "))
                {
                    // Replies without a USID that mention "different " are wrapped the same way.
                    // Any other reply passes through unwrapped.
                    status = HttpCodeResponse.CustomResponse(status);
                }



                #endregion




            }
            catch (Exception e)
            {
                // Any exception, including a null reply reaching Contains, returns the Failed
                // payload and skips the backslash replacement below.
                return HttpCodeResponse.Failed(e.Message);
            }
            // Backslashes become spaces in every non-exception result, whether it was wrapped or
            // not.
            return status.Replace(@"\", " ");


        }
        /// <summary>
        /// Update the receipt number of the voucher
        /// </summary>
        /// <param name="Vocuherid"></param>
        /// <param name="PSID"></param>
        /// <param name="ReceiptNumber"></param>
        /// <returns></returns>
        public string UpdateAutoReceipt(string Vocuherid,string PSID,string ReceiptNumber)
        {
            string result = "Failed";
            try
            {
                LorrinexInteraUtilDR dr = new LorrinexInteraUtilDR();

            // Returns the repository's reply unchanged. Any exception becomes
            // HttpCodeResponse.Failed with its message.
            return result = dr.UpdateReceiptNumber(Vocuherid,PSID,ReceiptNumber);
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.Failed(ex.Message);
            }
        }

        public string UpdateEmployeeStatus(string data)
        {
            UpdateEmployeeStatus oUpdateEmployeeStatus = new UpdateEmployeeStatus();                                                    
            // Deserialization sits outside any try, so malformed JSON throws to the caller.
            oUpdateEmployeeStatus = JsonConvert.DeserializeObject<UpdateEmployeeStatus>(data);
            string accessToken = oUpdateEmployeeStatus.AccessToken;
            LorrinexComDR oLorrinexComDR = new LorrinexComDR();
            string status = "Failed";
            // The token is checked with an empty IP string. A rejected token returns the
            // expired-token status without touching the employee record.
            if (!oLorrinexComDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
            {
                status = HttpCodeResponse.GetStatusbyComStatus((int)Util_HttpCodeResponse.AccessIPExpireAccessTokenFailed, "");
            }
            else
            {
                LorrinexInteraUtilDR oLorrinexInteraUtilDR = new LorrinexInteraUtilDR();
                int updateStatus = oLorrinexInteraUtilDR.UpdateEmployeeStatus(oUpdateEmployeeStatus.Userid, oUpdateEmployeeStatus.IsUserStatus, oUpdateEmployeeStatus.Active, oUpdateEmployeeStatus.IsPasswordUpdate, oUpdateEmployeeStatus.Password);
                // Only a repository return of exactly 1 counts as success. Any other number gives
                // "Failed".
                if (updateStatus == 1)
                {
                    status = "Success";
                }
                else
                {
                    status = "Failed";
                }
            }
            return status;
        }

        /// <summary>
        /// service layer call to update school details
        /// </summary>
        /// <param name="data">it is having a stream data from JSON request passed</param>
        /// <returns></returns>
        public string UpdateSchoolDetails(Stream data)
        {
            bool flag = true;

            LorrinexInteraUtilDR oLorrinexInteraUtilDR = new LorrinexInteraUtilDR();
            string json = string.Empty;
            string accessToken = string.Empty;
            
            // read the JSON string from the stream request
            byte[] inputBytes = new ApiComUtil().get1MbBytes(data);
            // 0x0F4240 equals 1,000,000, the same cap Notification uses. Larger bodies return an
            // empty string with nothing logged.
            if (inputBytes.Length > 0x0F4240)
            {
                flag = false;
                return string.Empty;
            }

            // convert the stream into string format using UTF-8 encoding
            string postData = System.Text.Encoding.UTF8.GetString(inputBytes);
            // The raw body is logged before parsing, so a malformed request still leaves a log
            // entry.
            ExLog.InsertAPILog("UpdateSchoolDetails", "Requestloginfo: " + ExLog.GetIp(), postData, "", "");
            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            // initializing the object lsit which will be having the collection of SchoolModels
            List<ViewModel.School> lstSchoolModel = new List<ViewModel.School>();
            // This parse is outside the try block, so malformed JSON throws to the caller from
            // here. The token check below uses the token from this first parse.
            SchoolModel finaldt = JsonConvert.DeserializeObject<SchoolModel>(postData);
            accessToken = finaldt.AccessToken;
            string returnStatus = "";
            try
            {
                if (!oLorrinexInteraUtilDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
                {
                    returnStatus = HttpCodeResponse.GetStatusbyComStatus((int)Util_HttpCodeResponse.AccessIPExpireAccessTokenFailed, "");
                }
                else
                {
                    if (postData != "")
                    {

                        // enumerating the JSON string into SchoolModel
                        finaldt = JsonConvert.DeserializeObject<SchoolModel>(postData);

                        // from the SchoolModel taking things in a list object by iterating itself
                        lstSchoolModel = finaldt.data;
                        // Only the first school is validated. When its EXT_ORG_ID or SSchoolName
                        // is empty or null, returnStatus stays "" and the method returns an empty
                        // string. An empty data list makes the index throw, and the catch turns
                        // that into the token-failure text.
                        if (lstSchoolModel[0].EXT_ORG_ID == "" || lstSchoolModel[0].EXT_ORG_ID == null || lstSchoolModel[0].SSchoolName == "" || lstSchoolModel[0].SSchoolName == null)
                        {
                            flag = false;
                        }
                        else
                        {
                            // The whole list goes to the repository in one call, and its reply is
                            // returned as is.
                            returnStatus = oLorrinexInteraUtilDR.UpdateSchoolDetails(lstSchoolModel);
                        }


                    }
                    else
                    {

                        returnStatus = "ORG_Id not found";
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception inside the try, not only token problems, is reported with this
                // text.
                returnStatus = "Token Authentication failed";
            }
            return returnStatus;
        }


        #region Method To sync Anthe data from ERP
        /// <summary>
        /// Method To sync Anthe data from ERP to SalesForce
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="Ids"></param>
        /// <returns></returns>
        internal string AntheDataSyncERP(string accessToken, string Ids)
        {
            string returnString = "failed";           
            try
            {
                // The repository returns the rows for this token and Ids. Each row is pushed to
                // SalesForce on its own, and its outcome is logged under RtnSDID.
                object dt = new LorrinexInteraUtilDR().AntheDataSyncERP(accessToken, Ids);
                if (dt != null)
                {
                    DataTable objResult = (DataTable)dt;
                    string SFDC_Account_Id = "";
                    string ALMSCreatedBy = "";
                    string SFDC_Opportunity_Id = "";
                    string PSID = "";
                    string USID = "";
                    string CampusIDPara = "";
                    string LMS_CourseCode = "";
                    string LMS_Term = "";
                    string Erp_ClassCrsCode = "";
                    string rtnscholarship = "";
                    string quoteid = "";
                    string quotelineupid = "";
                    string RtnSDID = "";
                    string RtnUSID = "";

                    // These lists are created once, and the same instances go to every
                    // SalesForceBL call in the loop.
                    List<LMSQuote> lstquote = new List<LMSQuote>();
                    List<QuoteLine> lstqlinfeitem = new List<QuoteLine>();
                    List<Scholarship> lstscholar = new List<Scholarship>();
                    List<LMSAccountObject> objlstacc = new List<LMSAccountObject>();
                    List<LMSOpprtunity> objlstopp = new List<LMSOpprtunity>();
                    string SFResponse = "";
                    foreach (DataRow r in objResult.Rows)
                    {

                        // Every field is reassigned from the current row below, so no value from
                        // the previous row reaches the call.
                        SFDC_Opportunity_Id = "";
                        Erp_ClassCrsCode = "";
                        LMS_Term = "";
                        LMS_CourseCode = "";
                        CampusIDPara = "";
                        USID = "";
                        PSID = "";
                        SFDC_Account_Id = r["SFDC_Account_Id"] == null ? "" : r["SFDC_Account_Id"].ToString();
                        ALMSCreatedBy = r["ALMSCreatedBy"] == null ? "" : r["ALMSCreatedBy"].ToString();
                        SFDC_Opportunity_Id = r["SFDC_Opportunity_Id"] == null ? "" : r["SFDC_Opportunity_Id"].ToString();
                        PSID = r["PSID"] == null ? "" : r["PSID"].ToString();
                        USID = r["USID"] == null ? "" : r["USID"].ToString();

                        CampusIDPara = r["CampusIDPara"] == null ? "" : r["CampusIDPara"].ToString();
                        LMS_CourseCode = r["LMS_CourseCode"] == null ? "" : r["LMS_CourseCode"].ToString();
                        LMS_Term = r["LMS_Term"] == null ? "" : r["LMS_Term"].ToString();
                        Erp_ClassCrsCode = r["Erp_ClassCrsCode"] == null ? "" : r["Erp_ClassCrsCode"].ToString();
                        rtnscholarship = r["rtnscholarship"] == null ? "" : r["rtnscholarship"].ToString();
                        quoteid = r["quoteid"] == null ? "" : r["quoteid"].ToString();
                        quotelineupid = r["quotelineupid"] == null ? "" : r["quotelineupid"].ToString();
                        RtnSDID = r["RtnSDID"] == null ? "" : r["RtnSDID"].ToString();
                        RtnUSID = r["RtnUSID"] == null ? "" : r["RtnUSID"].ToString();


                        SFResponse = "";
                        short IsSFDC_ERP_Updated = 0;
                        try
                        {
                            SFResponse = new IxriDor.BussinessObject.SalesForce.SalesForceBL().AntheDataSyncErp(SFDC_Account_Id, ALMSCreatedBy, SFDC_Opportunity_Id, PSID, USID, CampusIDPara, LMS_CourseCode, LMS_Term, Erp_ClassCrsCode, rtnscholarship, quoteid, quotelineupid,
                                RtnSDID,RtnUSID,
                            lstquote, lstqlinfeitem, lstscholar, objlstacc, objlstopp);
                            // Only the exact string "success" marks a row as updated. returnString
                            // turns "success" once any row succeeds and keeps it even if later
                            // rows fail. With no rows, or none succeeding, it stays "failed".
                            if (SFResponse == "success")
                            {
                                IsSFDC_ERP_Updated = 1;
                                returnString = "success";
                            }
                            new LorrinexInteraUtilDR().PushAntheDataSyncERP_LOG(RtnSDID, IsSFDC_ERP_Updated, SFResponse);
                        }
                        catch (Exception)
                        {
                            // When the SalesForce call throws, SFResponse is still the "" set for
                            // this row. The log therefore records a 0 flag with an empty reply.
                            new LorrinexInteraUtilDR().PushAntheDataSyncERP_LOG(RtnSDID, 0, SFResponse);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // A failure outside the per-row try, such as the cast or a missing column, returns
                // the message, inner exception and stack trace as the result.
                string msg = "Message:" + ex.Message + "; Inner" + ex.InnerException + "; StackTrace:" + ex.StackTrace;

                returnString = msg;
            }
            return returnString;
        }
        #endregion Method To sync Anthe data from ERP



        #region Method to send Notification on Sms Networks

        /// <summary>
        /// Method to send Notification on Sms Networks
        /// </summary>
        public string Notification(Stream data)
        {
            string sJsonContent = "";
            string source = "";
            string Response = "";
            string refid = "";
            NotificationRequest reqModel = new NotificationRequest();
            LorrinexInteraUtilDR dr = new LorrinexInteraUtilDR();
            try
            {
                string responseString = "";
                // read the JSON string from the stream request
                bool flag = true;
                Notification thirdparty = new Notification();
                string request = string.Empty;
                string json = string.Empty;
                string accessToken = string.Empty;
                byte[] inputBytes = new ApiComUtil().get1MbBytes(data);
                // Over 1,000,000 bytes returns an empty string before anything is logged.
                if (inputBytes.Length > 1000000) //checking for 1 MB
                {
                    flag = false;
                
                    return string.Empty;
                }
                else
                {
                    // convert the stream into string format using UTF-8 encoding
                    sJsonContent = System.Text.Encoding.UTF8.GetString(inputBytes);

                    // deserialize the byte array to NotificationRequest ViewModel
                    reqModel = JsonConvert.DeserializeObject<NotificationRequest>(sJsonContent);
                    source = reqModel.Source;
                    refid = reqModel.RefrenceId;
                    // Only the inner Request object is re-serialized and sent, with Source passed
                    // alongside. RefrenceId is kept for the log.
                    request = JsonConvert.SerializeObject(reqModel.Request);
                    // set the object with request
                    responseString = thirdparty.SendSMSNotification(request, source);
                    // returning the response from data layer
                    dr.InsertAPILog(source, sJsonContent, responseString, refid, responseString == "" || responseString.StartsWith("Failed") ? "F" : "S");
                    return responseString;
                }
            }
            catch (Exception ex)
            {
                // source and refid are still "" if the failure comes before they are read. The
                // returned text is "Failed" followed directly by the message, with no separator.
                dr.InsertAPILog(source, sJsonContent, "Failed" + ex.Message.ToString(), refid, "F");
                // returnning the failed status
                return "Failed" + ex.Message.ToString();
            }

        }




        #endregion Method to send Notification on Sms Networks



        /// <summary>
        /// Method to save the transaction in the Query for Paytm online
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="VoucherID"></param>
        /// <param name="TransactionAmount"></param>
        /// <returns>Query executed Successfully</returns>
        public string SaveTransactionNewOnlinePaytm(string AccessToken, string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM, string CashierOfficer = "", string Installment_Types = "", string Courseid = "")
        {

            LorrinexInteraUtilDR dr = new LorrinexInteraUtilDR();


            // A failed token check returns the expired-token status before any ERP lookup.
            if (!dr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string status = HttpCodeResponse.GetStatusbyComStatus((int)Util_HttpCodeResponse.AccessIPExpireAccessTokenFailed, "");
                return status;

            }
            else
            {

                string response = "Fail";
                try
                { 
                    // Without PSEMPID nothing is saved. The attempt is logged as "data not found",
                    // and "Fail" is returned.
                    if (!string.IsNullOrEmpty(PSEMPID))
                    {
                        // Fetches the outstanding rows for PSEMPID. Both branches below log them
                        // as JSON, with an empty table logged as "[]".
                        DataTable dt = dr.GetoutstandingfromERPMob(PSEMPID);
                        if (dt.Rows.Count > 0)
                        {
                            string jsonresult = JsonConvert.SerializeObject(dt);
 
                            ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", VoucherID + "-" + PSEMPID, jsonresult, "");
                        }
                        else
                        {
                            string jsonresult = JsonConvert.SerializeObject(dt);
                            ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", VoucherID + "-" + PSEMPID, jsonresult, "");

                        }
                        DataView dv = dt.DefaultView;
                        // Keeps rows whose CRSEVALUE equals Courseid. Doubling single quotes keeps
                        // the id a literal, so A'B becomes 'A''B'. The default empty Courseid
                        // matches only rows whose CRSEVALUE is "".
                        dv.RowFilter = " CRSEVALUE ='" + Courseid.Replace("'", "''") + "'";
                        DataTable dtc = dv.ToTable();
                        if (dtc.Rows.Count > 0)
                        {
                           // The first matching row supplies center, USID, term, cashier office
                           // and installment type. These take the place of the centerid, usid,
                           // STRM, CashierOfficer and Installment_Types arguments. When several
                           // rows share the course, only row 0 is used.
                           response =  dr.SaveTransactionNewonlinePaytm(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, dtc.Rows[0]["CENTERID"].ToString(), CourseName, PaymentSource, regno, dtc.Rows[0]["USID"].ToString(), Installment_Detail, PSEMPID, dtc.Rows[0]["TERM"].ToString(), CashierOfficer: dtc.Rows[0]["CASHIER_OFFICE"].ToString(), Installment_Types: dtc.Rows[0]["SECTIONROLL"].ToString(), Courseid: Courseid);
                        }
                        else
                        {
                            response = "No Record Found";
                        }
                    }
                    else
                    {
                        ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", VoucherID + "-" + PSEMPID, "data not found", "");

                    }
                }
                catch (Exception ex)
                {
                    // The reply becomes "Fail" plus the inner exception's text, or just "Fail"
                    // when there is none. The full exception goes to the OutstandingPre_ log.
                    response += Convert.ToString(ex.InnerException);
                    ExLog.SaveExLog("OutstandingPre_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                }

                return response;

            }
        }

        /// <summary>
        /// Method to conver date time to time zone
        /// </summary>
        /// <param name="TimeData">Time to be replace for response creation</param>
        /// <returns>converted time</returns>
        public string ConvertTimetoTimeZone(string TimeData)
        {
            string ConvertedTime = "";
            string[] splitTimesForzone = TimeData.Split(' ');
            // Joins the first two space-separated parts with a fixed +05:30 offset, so "A B" gives
            // "ATB+05:30". Further parts are dropped, and input without a space throws
            // IndexOutOfRangeException.
            ConvertedTime = splitTimesForzone[0] + "T" + splitTimesForzone[1] + "+05:30";

            return ConvertedTime;
        }


        /// <summary>
        /// update the transction status for the paytm online
        /// </summary>
        /// <returns>Query executed Successfully</returns>
        public string UpdateTransStatus_OutsatndingPaytm(string AccessToken, string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource = "", string PSID = "")
        {


            LorrinexInteraUtilDR dr = new LorrinexInteraUtilDR();


            // Same token gate as the Paytm save. A rejected token returns before the repository is
            // called.
            if (!dr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string status = HttpCodeResponse.GetStatusbyComStatus((int)Util_HttpCodeResponse.AccessIPExpireAccessTokenFailed, "");
                return status;

            }
            else
            {

                string response = "Fail";
                try
                {
                    // All fields go straight to the repository, and its reply is returned
                    // unchanged. On exception the reply is "Fail" plus the inner exception text,
                    // and the error is logged as OutstandingPost_.
                    response = dr.UpdateTransStatus_OutsatndingPaytm(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource, PSID);

                }
                catch (Exception ex)
                {
                    response += Convert.ToString(ex.InnerException);
                    ExLog.SaveExLog("OutstandingPost_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                }
                return response;
            }
        }

        /// <summary>
        /// Method to pass data to ERP TORTEMEX Discount
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string TORTEMEXDiscServiceERP(Stream data)
        {
            string Response = "failed";
            string respn = string.Empty;
            string sResult = string.Empty;
            string json = string.Empty;
            try
            {


                string responseString = "";
                // read the JSON string from the stream request
                bool flag = true;
                string request = string.Empty;
                string accessToken = string.Empty;
                // Reads through get10MbBytes but still rejects anything over 1,000,000 bytes with
                // an empty, unlogged reply.
                byte[] inputBytes = new ApiComUtil().get10MbBytes(data);
                if (inputBytes.Length > 1000000) //checking for 1 MB
                {
                    flag = false;
                    return string.Empty;
                }
                else
                {
                    // convert the stream into string format using UTF-8 encoding
                    json = System.Text.Encoding.UTF8.GetString(inputBytes);
                    // The decoded text is re-encoded as UTF-8, so ContentLength matches the exact
                    // bytes written.
                    byte[] TORTEMEXDiscdata = Encoding.UTF8.GetBytes(json);
                    String SRequestUrl = System.Configuration.ConfigurationManager.AppSettings["TORTEMEXDiscServiceERPRestURL"].ToString();
                    try
                    {
                        HttpWebRequest loHttp = WebRequest.Create(SRequestUrl.ToString()) as HttpWebRequest;
                        loHttp.Method = "POST";
                        loHttp.ContentType = "application/json";
                        loHttp.ContentLength = TORTEMEXDiscdata.Length;
                        // The body is written before GetResponse sends the request and waits for
                        // the reply.
                        loHttp.GetRequestStream().Write(TORTEMEXDiscdata, 0, TORTEMEXDiscdata.Length);
                        using (HttpWebResponse loWebResponse = loHttp.GetResponse() as HttpWebResponse)
                        {
                            // HttpWebRequest throws WebException for error statuses, so those land
                            // in the catch below with their message as the result. A success
                            // status other than 200 leaves sResult empty.
                            if (loWebResponse.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader loResponseStream = new StreamReader(loWebResponse.GetResponseStream()))
                                {
                                    respn = loResponseStream.ReadToEnd();
                                    sResult = respn;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        sResult = e.Message;
                        ExLog.SaveExLog("TORTEMEXDiscServiceERP", e, json);
                    }
                }
            }
            catch (Exception ex)
            {
                sResult = ex.Message;
                ExLog.SaveExLog("TORTEMEXDiscServiceERP", ex, json);
            }
            // Every path past the size check logs the request and the result, whether that is the
            // reply or an error message.
            ExLog.InsertAPILog("TORTEMEXDiscServiceERP", "IxriDor", json, sResult, "");
            return sResult;
        }

        /// <summary>
        /// Method to use for update data on SF
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string PushDataErpSf(Stream data)
        {
            string sRes = "";
            Stream data1 = null;
            string sResult = "";
            try
            {
                StreamReader reader = new StreamReader(data);
                string text = reader.ReadToEnd();
                // Single quotes are stripped only from the logged text; the parsed request keeps
                // them.
                ExLog.InsertAPILog("PushDataErpSf", "ERP", text.Replace("'", ""), "", "Initiate");
                PushDataErpSfModel finaldt = JsonConvert.DeserializeObject<PushDataErpSfModel>(text);
                // The payload string is wrapped in a new UTF-8 stream, because
                // SalesForceBL.PushDataErpSf takes a Stream. The methodType and url come from the
                // same wrapper.
                data1 = new MemoryStream(Encoding.UTF8.GetBytes(finaldt.payload));
                sRes = new IxriDor.BussinessObject.SalesForce.SalesForceBL().PushDataErpSf(data1, finaldt.methodType, finaldt.url);
                ExLog.InsertAPILog("PushDataErpSf", "ERP", "", sRes.Replace("'", ""), "Success");             
                sResult = text;

            }
            catch (Exception e)
            {
                // On any failure, including JSON that lacks a payload, the full exception text is
                // both logged and returned.
                sRes = e.ToString();
                ExLog.InsertAPILog("PushDataErpSf", "ERP", (e.ToString()).Replace("'", ""), "", "Exception");
            }
            return sRes;

        }

    }
}
