/*
 * Turns staged exam-registration records into PSIDs and reports the results to Salesforce.
 * GeneratePSIDFromStaging_Wrapper takes the first product detail and hands the student data to
 * CreatePSIDAutoANTHE_Callback. That method fills a StudentViewModel, calls
 * CreatePSID.GeneratePSIDANTHE_Callback and returns a "PSID@status" string. The wrapper splits
 * that string, writes the outcome to staging through the shared _dR field and PATCHes it to
 * Salesforce on a background thread. CallBackSalesForceAPIFrmStaging resends a stored Salesforce
 * payload for a batch and record. PushDataErpSf forwards a raw request body to any Salesforce REST
 * path, using the same pattern of a cached token plus one re-login.
 */
using IxriDor.AutehnticationViewModel;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.SalesForce;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using IxriDor.App_Code.ApiUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Web.UI;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json.Linq;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// Shared by every method here for staging reads, status updates, error logging and the LSQ
        /// mapping lookup; each SalesForceBL instance creates its own.
        /// </summary>
        LorrinexInteraUtilDR _dR = new LorrinexInteraUtilDR();


        #region PSID
        int recursfIWcnt = 0;
        public int recurGetSDIDUSID = 0;
        /// <summary>
        /// Handles one staged record. Only the first product detail is used, because the loop
        /// breaks after its first pass, and Address must hold at least one entry. The PSID is
        /// returned through ReturnPSID and the Salesforce callback body as serialized JSON. If an
        /// exception occurs, the JSON carries whatever fields were set before it.
        /// </summary>
        public string GeneratePSIDFromStaging_Wrapper(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, string USID,
                                                    string FirstName, string LastName, string Mobile, string Email, string DOB, string Gender,
                                                    string FatherName, string MotherName, string FatherNumber, string SchoolName,
                                                    string examCode, string FatherOccupation, string Payment_Mode, string Payment_Url, string Instalment_Tenure, string Transaction_Id,
                                                    string Payment_Date, string Payment_Type, string Transaction_Amount, string Payment_Vendor, string VoucherId,
                                                    string Paymnent_Link_Id, List<AdmissionProducdetailsANTHE> ProductDetails, List<StudentAddressBySdidANTHE> Address,
                                                    string FatherEmail, string RequestType, string PSID, string ClassStudyingIn, string TransactionStatus,
                                                    string RegisteredEmail, string RegisteredMobile, string ExamDate, string RollNo, string CAMPUS,
                                                    string EXAM_TIME_CODE, string SFDC_Account_Id, bool CreateApplicationNo, ref string ReturnPSID,
                                                    string recordId, string batchId, string WhatsAppPhone = "", string WhatsAppFlag = "", AdmissionRequestANTHE lms = null)
        {
            DorveFenDR tr = new DorveFenDR();
            SalesForceDR _salesForceDR = new SalesForceDR();
            List<AdmissionProducdetailsANTHE> admProductDetails = new List<AdmissionProducdetailsANTHE>();
            LorrinexDigitalDR ada = new LorrinexDigitalDR();

            SFPSIDCallBackResponseModel response = new SFPSIDCallBackResponseModel();

            // This copies the reference, not the list, so the ERPCourseId written below also shows
            // up in the caller's ProductDetails.
            admProductDetails = ProductDetails;
            string Startime = "";
            string Endtime = "";
            char TermFormate = 'T';
            string Term = "", Term_input = "", crCode = "", ad = "", stream = "", CourseType = "", SDID = "", studType = "";
            string acadPlan;
            // With an empty list, stream stays "" and the loop never runs. No ERP call or staging
            // update happens, and an empty response object is serialized.
            if (admProductDetails.Count >= 1)
            {
                stream = admProductDetails[0].Stream;
            }
            string stat = "";
            string ERP = string.Empty;
            string ERPResponse = string.Empty;
            int status = 0;
            bool status_Yes_OR_No = false;
            int Attempts = 0;
            string ClassCourse = string.Empty;
            string LmsSource = string.Empty;
            try
            {
                int j = 0;
                // The break at the end of the body makes this run at most once, for index 0.
                for (int i = 0; i < admProductDetails.Count; i++)
                {
                    // Batch start and end times are taken only from products whose ApplicationType
                    // is not exactly "Itutor".
                    if (admProductDetails[i].ApplicationType != "Itutor")
                    {
                        Startime = admProductDetails[i].ProductBatchStartTime;
                        Endtime = admProductDetails[i].ProductBatchEndTime;
                    }
                    string ProdID = admProductDetails[i].ProductId;
                    string SubsType = admProductDetails[i].SubscriptionType;
                    string SubsId = admProductDetails[i].SubscriptionId;
                    Term = admProductDetails[i].Term;
                    acadPlan = admProductDetails[i].AcadPlan;
                    string AcadPrgm1 = admProductDetails[i].AcadPrgm;
                    string classCourse = admProductDetails[i].ClassCourse;
                    ClassStudyingIn = classCourse;
                    string centerID = admProductDetails[i].CenterId;
                    // If the LMS_Source_LorrinexLive app setting is missing, ToString throws. The
                    // catch below then logs the error and sets the staging status to 0.
                    string LeadSrc = System.Web.Configuration.WebConfigurationManager.AppSettings["LMS_Source_LorrinexLive"].ToString();

                    
                    string ERPCourseId;

                    ERPCourseId = admProductDetails[i].ProductId;


                    ad = admProductDetails[i].ProductId;
                    string MobileFlag = "";
                    string email_idFlag = "";
                    string centerIdFlag = centerID;
                    string scoreFlag = "";
                    string monthOfPassingFlag = admProductDetails[i].ClassCourse;
                    string enrolNoFlag = LeadSrc;
                    string cenidFlag = admProductDetails[i].CenterId;
                    string refCodeFlag = "UN";
                    string ciuFlag = "UN";
                    string Employee_NumberFlag = "";
                    string ProdIdFlag = ProdID;
                    string coursetypeidWeb2leadFlag = admProductDetails[i].Career;
                    string Store_ReferalCodeFlag = "";
                    string AlternateMobileFlag = "";

                    Term_input = Term;
                    // Copies ProductId into ERPCourseId on the product detail itself.
                    admProductDetails[i].ERPCourseId = ad;

                    // Normalises the flag to "Y" or "N". "1"/"true"/"True" become "Y" and
                    // "2"/"false"/"False" become "N". Anything else, including an incoming "Y",
                    // becomes "".
                    if (WhatsAppFlag == "1" || WhatsAppFlag == "true" || WhatsAppFlag == "True")
                    {
                        WhatsAppFlag = "Y";
                    }
                    else if (WhatsAppFlag == "2" || WhatsAppFlag == "false" || WhatsAppFlag == "False")
                    {
                        WhatsAppFlag = "N";
                    }
                    else
                    {
                        WhatsAppFlag = "";
                    }



                    // Address1 and Address2 are joined with no separator, so "12 Main" and "Road"
                    // give "12 MainRoad". centerID is passed as both Center and Campus. If USID is
                    // null, ToString throws and control goes to the catch.
                    ERP = CreatePSIDAutoANTHE_Callback(FirstName, LastName, Address[0].Address1 + Address[0].Address2, Mobile, "Mr.", FatherName,
                   "", Email, SchoolName, Address[0].State, Address[0].City, admProductDetails[i].Stream, ad,
                   centerID, "", "", "", "", "", "", USID.ToString(), Gender, DOB, centerID, Address[0].Pincode, classCourse,
                   Term_input, admProductDetails[i].SDID, ExamDate, RollNo, examCode, CAMPUS, EXAM_TIME_CODE, coursetypeidWeb2leadFlag,
                   "", "", WhatsAppPhone, WhatsAppFlag, MotherName, lms);


                    // A successful result looks like "PSID@status" and splits into the PSID and
                    // the ERP message. "@ERP not accessible" gives an empty ERP and that message.
                    // A result with no "@" (the empty string) falls back to the caller's PSID and
                    // leaves ERPResponse empty.
                    if (ERP.Contains("@"))
                    {
                        var responseERP = ERP.Split('@');
                        ERP = responseERP[0];
                        ERPResponse = responseERP[1];
                    }
                    else
                    {
                        ERP = PSID;
                    }
                    response.AESL_Data_processing_Error__c = "";
                    response.AESL_PSID_Generation_Status__c = ERPResponse;
                    response.AESL_PSID__c = ERP;
                    ReturnPSID = ERP;
                    status_Yes_OR_No = false;
                    // The staging status is 1 whenever a PSID is present, generated or from the
                    // fallback. It is 2 when there is no PSID and no message, and 3 for "ERP not
                    // accessible". Any other message leaves it at 0.
                    if (!string.IsNullOrEmpty(ERP))
                    {
                        status = 1;
                    }
                    else if (string.IsNullOrEmpty(ERP))
                    {
                        if (string.IsNullOrEmpty(ERPResponse))
                        {
                            status = 2;
                        }
                        else if (ERPResponse.Equals("ERP not accessible"))
                        {
                            status = 3;
                        }
                    }
                    // Saves the message, PSID, status and serialized callback body on the staging
                    // row before Salesforce is called.
                    _dR.UpdateStatusInStaging(ERPResponse, null, batchId, recordId, ERP, status, ClassCourse, status_Yes_OR_No, Attempts, JsonConvert.SerializeObject(response));
                    // The Salesforce PATCH runs on its own thread so this method returns without
                    // waiting. Its status string is discarded, so a failed callback is not
                    // reflected in the staging row written above.
                    ThreadStart es = delegate { SendPSIDToSalesForce_CallBack(JsonConvert.SerializeObject(response), recordId); };
                    Thread t = new Thread(es);
                    t.Start();


                    break;
                }

            }
            catch (Exception e)
            {
                // The error log write runs on a separate thread. The staging row then gets status
                // 0, a null response JSON and the LMS source value, which is still empty here.
                Thread t = new Thread(() => _dR.InsertPSIDRequestToStagingErrorLog(batchId, e.Message.ToString(), "GeneratePSIDFromStaging-Error_" + System.Reflection.MethodBase.GetCurrentMethod().Name, "", "", "", batchId));
                t.Start();
                _dR.UpdateStatusInStaging(ERPResponse, LmsSource, batchId, recordId, ERP, 0, ClassCourse, status_Yes_OR_No, Attempts, null);
            }
            // Reached after both success and failure. After a failure, fields set before the
            // exception stay in the JSON.
            return JsonConvert.SerializeObject(response);
        }
        /// <summary>
        /// PATCHes responseJson to the EVTELIO_Exam_Registration__c record with this recordId and
        /// returns the status string from CallMethod_Callback_Patch. It returns "" when no call is
        /// made. The token comes from the store for the configured username. A missing token
        /// triggers a login and a second read. An "Unauthorised" reply triggers one login and one
        /// retry.
        /// </summary>
        public string SendPSIDToSalesForce_CallBack(string responseJson, string recordId)
        {
            string statusCode = "";
            string instanceUrl = "";
            string methodType = "";
            string applicationType = "";
            string authorization = "";

            string path;
            SalesForceDR _salesForceDR = new SalesForceDR();

            SalesForceAuthentication _func = new SalesForceAuthentication();
            LoginResponseObject _data = new LoginResponseObject();

            string username = ConfigurationManager.AppSettings["username"].ToString();
            _data = _salesForceDR.GetAuthorisedData(username);
            // A null or empty stored token means no login has been saved yet. Logging in first
            // lets the first PATCH attempt use a fresh token.
            if (_data.access_token == "" || _data.access_token == null)
            {
                _func.login();
                _data = _salesForceDR.GetAuthorisedData(username);
            }
            path = "/services/data/v55.0/sobjects/EVTELIO_Exam_Registration__c/" + recordId;
            // The record path is appended straight onto the stored instance_url, so that URL must
            // not end with a slash.
            instanceUrl = _data.instance_url+path;
            methodType = "PATCH";
            applicationType = "application/json";
            authorization = "Bearer " + _data.access_token;
            if (_data.access_token != "")
            {
                // The first attempt uses the Lead response mapping. The branch below, taken after
                // a fresh login, uses SFPSIDCallBack instead.
                statusCode = _func.CallMethod_Callback_Patch(instanceUrl, methodType, applicationType, authorization, responseJson, SalesForceConfig.ResponseMapping.Get.Lead);
                if (statusCode == "Unauthorised")
                {
                    _func.login();
                    _data = _salesForceDR.GetAuthorisedData(username);
                    authorization = "Bearer " + _data.access_token;
                    statusCode = _func.CallMethod_Callback_Patch(instanceUrl, methodType, applicationType, authorization, responseJson, SalesForceConfig.ResponseMapping.Get.Lead);
                }
            }
            else
            {
                // This is reached only when the token is still "" after the check above. The
                // method logs in once more and makes at most one PATCH.
                _func.login();
                _data = _salesForceDR.GetAuthorisedData(username);
                authorization = "Bearer " + _data.access_token;
                if (_data.access_token != "")
                {
                    statusCode = _func.CallMethod_Callback_Patch(instanceUrl, methodType, applicationType, authorization, responseJson, SalesForceConfig.ResponseMapping.Get.SFPSIDCallBack);

                }
            }

            return statusCode;
        }


        public string CreatePSIDAutoANTHE_Callback(string FirstName, string LastName, string Address, string Mobile,string ParentSalutation, string FatherName,
            string LastGrade, string Email, string SchoolName, string State,string City,string Stream,
            string Coursetypeid, string Center, string Inquirytype, string InquiryDate,string inquiryStatus, string mKTPerson, string Remarks, string ALMSCreated,string USID,
            string gender, string dob, string Campus, string Pincode, string Classstudying, string Term, string SDID, string ExamDate, string RollNo, string examCode, 
            string CAMPUS = "", string EXAM_TIME_CODE = "", string acad = "", string MotherMobile = "", string StudentMobile = "", string WhatsAppPhone= "", string WhatsAppFlag = "", string MotherName = "", AdmissionRequestANTHE lms = null)
        {
            string status = "", PSID = "";
            CreatePSID _PSID = new CreatePSID();
            string Title_input = "", admType = "";

            string address = Address;

            // When City is empty but State is not, State is used as the city too.
            if (string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State))
            {
                City = State;
            }

            string FName = string.IsNullOrWhiteSpace(FatherName) ? "" : FatherName;

            // Convert.ToInt32 throws a FormatException for a non-numeric Coursetypeid, and that
            // goes up to the wrapper's catch. The father name is the salutation, a space, then the
            // name, with a blank part replaced by a space, so "Mr." with no name gives "Mr." plus
            // two spaces. The DL and delhi defaults apply only to null, not to empty strings.
            StudentViewModel _singleData = new StudentViewModel
            {
                Firstname = FirstName,
                Lastname = LastName,
                PHONE = MotherMobile,
                NATIONAL_ID = Mobile,
                AES_FATHER_NAME = (!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(FatherName) ? FatherName : " "),
                AES_MOTHER_NAME = MotherName,
                Grade = LastGrade,
                EmailID = Email,
                SchoolName = SchoolName,
                PROP_STATE = State ?? "DL",
                CITY = City ?? "delhi",
                Stream = 0,
                ACAD_GROUP = Convert.ToString(Stream),
                CourseType = Coursetypeid,
                CourseTypeID = Convert.ToInt32(Coursetypeid),

            };

            string title1 = "";

            // An empty address is replaced with "State-City", for example "DL-delhi".
            if (string.IsNullOrEmpty(address))
            {
                address = State + "-" + City;
            }
            // An address longer than 55 characters is cut to its first 54, so 60 characters become
            // 54. One of exactly 55 is kept whole.
            if (address.Length > 55)
                address = address.Substring(0, 54);
            if (!string.IsNullOrEmpty(address))
            {
                _singleData.ADDRESS1 = address;

            }
            string acadCareer= acad;
            _singleData.ACAD_CAREER = acadCareer;


            _singleData.Center = Center;
            _singleData.InquiryType = Inquirytype;
            _singleData.InquiryDate = DateTime.Now;
            _singleData.InquiryStatus = inquiryStatus;
            _singleData.MKTPerson = mKTPerson;
            _singleData.Remarks = Remarks;
            _singleData.UserName = ALMSCreated;
            _singleData.CreatedBy = ALMSCreated;
            _singleData.USID = USID;
            _singleData.AES_LMS_ID = USID;
            _singleData.CenterId = Center;

            // A null gender maps to "M" and the exact value "Male" maps to "M". Any other value,
            // including "male" or "", maps to "F".
            _singleData.PROP_SEX = gender != null ? (gender == "Male" ? "M" : "F") : "M";
            // A null dob gives DateTime.MinValue. An unparsable dob throws FormatException up to
            // the caller, because it is read with the current culture.
            _singleData.BirthDate = Convert.ToDateTime(dob);
            SalesForceDR _dbData = new SalesForceDR();

            _singleData.CAMPUS = CAMPUS;



            string classvalue = Classstudying;
            // Matches are exact and case-sensitive. A value not listed leaves AES_CLASS_CD unset,
            // and a null Classstudying throws NullReferenceException. For example, "XI Studying"
            // gives "11" and "09" gives "09".
            if (classvalue.Equals("Xth Studying") || classvalue.Equals("10") || classvalue.Equals("Xth"))
                _singleData.AES_CLASS_CD = "10";
            else if (classvalue.Equals("Xth Passout") || classvalue.Equals("11") || classvalue.Equals("XI") || classvalue.Equals("XIth") || classvalue.Equals("XI Studying"))
                _singleData.AES_CLASS_CD = "11";
            else if (classvalue.Equals("XII") || classvalue.Equals("12") || classvalue.Equals("XIIth"))
                _singleData.AES_CLASS_CD = "12";
            else if (classvalue.Equals("XIIth Passout") || classvalue.Equals("13"))
                _singleData.AES_CLASS_CD = "13";
            else if (classvalue.Equals("IXth") || classvalue.Equals("9") || classvalue.Equals("09") || classvalue.Equals("IX"))
                _singleData.AES_CLASS_CD = "09";
            else if (classvalue.Equals("VIIIth") || classvalue.Equals("8") || classvalue.Equals("08") || classvalue.Equals("VIII"))
                _singleData.AES_CLASS_CD = "08";
            else if (classvalue.Equals("VIIth") || classvalue.Equals("7") || classvalue.Equals("07") || classvalue.Equals("VII"))
                _singleData.AES_CLASS_CD = "07";
            _singleData.Postal = Pincode;
            _singleData.Rollno = RollNo;
            _singleData.StudentMobile = StudentMobile;
            _singleData.AES_STUD_TYPE = "5";

            try
            {
               
                
                    // The generator reports its outcome only through the ref status and PSID
                    // values; nothing else is read from this call.
                    _PSID.GeneratePSIDANTHE_Callback(_singleData, ref status, ref PSID, ExamDate, RollNo, "AutoMation", SDID.ToString(), Term, Coursetypeid, EXAM_TIME_CODE, WhatsAppPhone, WhatsAppFlag, FName,lms);
                    
                   
            }
            catch (InvalidCastException)
            {
                return "@" + "ERP not accessible";
            }
            catch (Exception)
            {

            }


            // Only an 11-character PSID counts as success. Anything else returns "", and the
            // wrapper then falls back to the caller-supplied PSID.
            if (PSID.Length == 11)
            {
                return PSID + "@" + status;
            }
            else
            {
                return "";

            }
        }

        #endregion


        #region Callback for Staging Data
        /// <summary>
        /// Reads a JSON body holding BatchId and RecordId, loads the stored Salesforce request for
        /// that pair and PATCHes it to the record. It then saves the outcome and logs it. A parsing
        /// or lookup failure returns a LeadResponse JSON. Otherwise it returns "Success" whatever
        /// Salesforce answered.
        /// </summary>
        public string CallBackSalesForceAPIFrmStaging(Stream data)
        {
            string response = string.Empty;
            bool b_log = true;
            int status = 0;
            GeneratePSIDRequestModel ClassReqModalData = new GeneratePSIDRequestModel();
            string GetRequest = string.Empty;



            string batchId = string.Empty;
            string recordId = string.Empty;
            string dataresult = string.Empty;
            LeadResponse lresponse = new LeadResponse();
            string SFData = string.Empty;
            try
            {
                byte[] myData = new ApiComUtil().get1MbBytes(data);
                // Bodies longer than 1,000,000 bytes get an empty string back, before any logging,
                // parsing or staging update.
                if (myData.Length > 1000000)
                {
                    b_log = false;
                    return string.Empty;
                }

                dataresult = System.Text.Encoding.UTF8.GetString(myData);
                string stringJitString = String.Empty;
                // The raw body and caller IP are logged before deserialization, so malformed
                // requests are recorded too.
                ExLog.InsertAPILog("CallBackSalesForceAPIFrmStaging", "Requestloginfo: " + ExLog.GetIp(), dataresult, "", "");
                ClassReqModalData = JsonConvert.DeserializeObject<GeneratePSIDRequestModel>(dataresult);
                batchId = ClassReqModalData.BatchId;
                recordId = ClassReqModalData.RecordId;
                SFData = _dR.GetSFRequestForCallBackAPIStaging(batchId,recordId);

            }
            catch (Exception ex)
            {
                // The response code comes from HttpCodeResponse status 4. The message is fixed,
                // and the exception text goes only to the error log.
                response = HttpCodeResponse.GetStatusbyComStatus(4, "");
                Response responseObj = new Response();
                responseObj = JsonConvert.DeserializeObject<Response>(response);
                lresponse.StatusCode = responseObj.ResponseCode.ToString();
                lresponse.Message = "Invalid data or datatype in JSON";
                Thread t = new Thread(() => _dR.InsertPSIDRequestToStagingErrorLog(dataresult, lresponse.Message + " ::=> " + ex.Message, "PostOrderForANTHECallBackPSID-Error_" + System.Reflection.MethodBase.GetCurrentMethod().Name, "", "", "", batchId));
                t.Start();
                return JsonConvert.SerializeObject(lresponse);
            }

            bool signup = false;
            string finalStageResponse = string.Empty;
            // This call is outside the try, so exceptions from login or the PATCH reach this
            // method's caller and skip the staging update.
            finalStageResponse = SendPSIDToSalesForce_CallBack(SFData, recordId);
            // An empty status or one containing "success" in any case gives status 1, for example
            // "Success". Everything else gives 3. signup is set to true in both cases.
            if (finalStageResponse.Equals("") || finalStageResponse.ToLower().Contains("success"))
            {
                status = 1;
                signup = true;
            }
            else
            {
                status = 3;
                signup = true;
            }

            _dR.UpdateStatusInSFCallBackAPIStaging(finalStageResponse, batchId, recordId, signup, status);
            // The outcome is also written to the error log, on a background thread, whether or not
            // the callback succeeded.
            Thread t3 = new Thread(() => _dR.InsertPSIDRequestToStagingErrorLog(finalStageResponse, "", "SalesForce-3rdParty Callback API-" + System.Reflection.MethodBase.GetCurrentMethod().Name, "", "", "", batchId));
            t3.Start();

            return "Success";
        }
        #endregion
        #region LSQ mapping Campus

        /// <summary>
        /// Passes the LSQ identifiers, voucher, mobile and roll number to the data layer and
        /// returns its result. Any exception is turned into "".
        /// </summary>
        private string MapLSQSDIDToLMS(string LSQProspectId, string LSQActivityID, string VoucherId, string mobile,string rollNo="")
        {
            string Response = string.Empty;
            try
            {
                Response = _dR.MapLSQSDIDToLMS(LSQProspectId, LSQActivityID, VoucherId, mobile, rollNo);
                return Response;

            }
            catch (Exception)
            {
                return "";
            }
        }

        #endregion
        #region  GenricApi
        /// <summary>
        /// Forwards the request body, decoded as UTF-8, to instance_url plus urlPath using the
        /// given HTTP method, which is upper-cased. It returns the CallMethod result. Token
        /// handling matches SendPSIDToSalesForce_CallBack: log in when no token is stored, and
        /// retry once after "Unauthorised". Bodies over 1,000,000 bytes return "". Exceptions are
        /// rethrown to the caller.
        /// </summary>
        public string PushDataErpSf(Stream data, string methodType, string urlPath)
        {
            string response = "";
            string instanceUrl = "";
            string applicationType = "";
            string authorization = "";
            string stream = "";
            string streamJsonString = "";
            try
            {
                bool b_log = true;
                SalesForceDR _dbData = new SalesForceDR();

               
                string LogSource = string.Empty;
                string AccessLogId = string.Empty;
                string logApikey = string.Empty;
                byte[] myData = new ApiComUtil().get1MbBytes(data);
                if (myData.Length > 1000000)
                {
                    b_log = false;
                    return string.Empty;
                }

                string datahit = System.Text.Encoding.UTF8.GetString(myData);
                SalesForceAuthentication _func = new SalesForceAuthentication();
                LoginResponseObject _data = new LoginResponseObject();
                string username = ConfigurationManager.AppSettings["username"].ToString();
                _data = _dbData.GetAuthorisedData(username);
                // Without a stored token, a login happens before the URL and header are built, so
                // the first request can already carry a valid token.
                if (_data.access_token == "" || _data.access_token == null)
                {
                    _func.login();
                    _data = _dbData.GetAuthorisedData(username);
                }

                instanceUrl = _data.instance_url + urlPath;
                methodType = methodType.ToUpper();
                applicationType = "application/json";
                authorization = "Bearer " + _data.access_token;
                if (_data.access_token != "")
                {
                    streamJsonString = data.ToString();
                    response = _func.CallMethod(instanceUrl, methodType, applicationType, authorization, datahit, SalesForceConfig.ResponseMapping.Get.GenricHit);
                    // Only the exact string "Unauthorised" triggers the single re-login and retry.
                    // Other error strings are returned as they are.
                    if (response == "Unauthorised")
                    {
                        _func.login();
                        _data = _dbData.GetAuthorisedData(username);
                        authorization = "Bearer " + _data.access_token;
                        response = _func.CallMethod(instanceUrl, methodType, applicationType, authorization, datahit, SalesForceConfig.ResponseMapping.Get.GenricHit);
                    }
                }
                else
                {
                    // Reached when the token is still "" after the first check. After one more
                    // login, a request is sent only if a token now exists, so the method can
                    // return "".
                    _func.login();
                    _data = _dbData.GetAuthorisedData(username);
                    authorization = "Bearer " + _data.access_token;
                    if (_data.access_token != "")
                    {
                        streamJsonString = data.ToString();
                        response = _func.CallMethod(instanceUrl, methodType, applicationType, authorization, datahit, SalesForceConfig.ResponseMapping.Get.GenricHit);
                       
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }

        #endregion
    }
}
