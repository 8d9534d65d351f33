/*
 * Exposes API operations that first check an access token through DorveFenDR. They read enrolment
 * rows, save students and payment status through the LMS service client, register leads, and send
 * password-recovery links by SMS and email. Lead requests arrive as JSON streams of at most
 * 1,000,000 bytes. After token and field checks, a helper fills default enrolment values from a
 * mapping row and calls SaveStudentLMS, which saves to the database and returns "USID@SDID". It
 * then starts a background thread that builds a Salesforce lead, sends it through SalesForceBL,
 * may add an opportunity and a remark, and records ids and logs.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.LMS_Service;
using IxriDor.Util;
using IxriDor.DataRepository.DorveFen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using IxriDor.AutehnticationViewModel;
using IxriDor.ViewModel;
using IxriDor.BussinessObject.SalesForce;

namespace IxriDor.BussinessObject.DorveFen {

    /// <summary>
    /// Public methods return JSON or plain strings to callers, while the private helpers build LMS
    /// and Salesforce payloads. One DorveFenDR instance and one retry counter are shared by every
    /// call made on the same object.
    /// </summary>
    public class DorveFen {
        /// <summary>
        /// Data-access object behind every database step here: token checks, enrolment reads,
        /// Salesforce id lookups, the student id mapping table and the request logs.
        /// </summary>
        DorveFenDR dorveFenDR = new DorveFenDR();
        /// <summary>
        /// Counts empty enrolment reads in getRCC. It is a field, not a local, so its value carries
        /// over between getRCC calls made on the same DorveFen instance.
        /// </summary>
        private int hitCount = 0;
        public string getRCC(string accessToken, string dt) {
            string str = "";
            string result = "Record Not Found...";
            try {

                // The empty second argument means only the token is checked here. An invalid token
                // yields the Unauthorized status JSON and no data read.
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, "")) {
                    str += "Check";
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                } else {
                    bool isFoundData;
                    // The do-while runs the read at least once and repeats while the table is null
                    // or empty and fewer than three empty reads have been counted. Trace: on a new
                    // instance with no data it reads three times and ends with hitCount 3. A
                    // second call on the same instance reads once, finds nothing, raises hitCount
                    // to 4 and stops.
                    do {
                        DataTable dtblRCC = new DataTable();
                        dtblRCC = dorveFenDR.Get_PS_AES_RCC_ENRL_VW(dt.ToString());
                        isFoundData = false;
                        if (dtblRCC != null && dtblRCC.Rows.Count > 0) isFoundData = true;
                        if (isFoundData) {
                            // A DataTable serializes as a JSON array of row objects keyed by
                            // column name. If every read is empty the caller gets the "Record Not
                            // Found..." text instead.
                            result = JsonConvert.SerializeObject(dtblRCC);
                        } else {
                            hitCount++;
                        }
                    } while (!isFoundData && hitCount < 3);
                }
            }
            catch (Exception e) {
                // An exception returns its message as plain text, not JSON, prefixed by "Check"
                // only if the unauthorized branch had already set it.
                return str + e.Message;
            }

            return result;
        }

        public string saveStudent(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId,string centerId) {
            string result = string.Empty;
            try {
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, "")) {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                }
                else {
                    // Logs the caller IP and the name and mobile before the remote call, so the
                    // attempt is recorded even when the service then fails.
                    ExLog.InsertAPILog("saveStudent", $"Requestloginfo: { ExLog.GetIp() }", $"{ firstName }-{ lastName }-{ mobile}", "", "");
                    LMSServicesClient lMSServicesClient = new LMSServicesClient();
                    // The TimeSpan of 0 hours, 10 minutes and 50 seconds is how long the LMS call
                    // may run before the channel times out.
                    lMSServicesClient.InnerChannel.OperationTimeout = new TimeSpan(0, 10, 50);
                    result = lMSServicesClient.SaveStudent(firstName, lastName, mobile, emailId, city, state, source, streamId, courseHeadTypeId, courseId, centerId);

                    // Extracts the id between "USID" and the next "..". Trace for "Saved. USID is
                    // 12345..": IndexOf("USID is") is 7, start becomes 11, end is 20.
                    // Substring(11, 9) is " is 12345", and removing "is" leaves "  12345", spaces
                    // included, which is wrapped in a Result status.
                    if (result.Contains("USID") && result.Contains("..")) {
                        int start = result.IndexOf("USID is", 0) + "USID".Length;
                        int end = result.IndexOf("..", start);
                        result = result.Substring(start, end - start).Replace("is", "");
                        result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Result, result);
                    }
                    else if (!result.Contains("USID") && result.Contains("different ")) {
                        result = HttpCodeResponse.Failed("Duplicate");
                    }
                }
            }
            catch (Exception ex) {
                // Service or parsing errors come back as a Failed status carrying the exception
                // message.
                return HttpCodeResponse.Failed(ex.Message);
            }
            // Backslashes become spaces in whatever string is returned, including the wrapped
            // status JSON.
            return result.Replace("\\", " ");
        }

        /// <summary>
        /// Passes payment details for a student to the LMS service and wraps its reply, unchanged,
        /// in a Result status. Only the token is checked here; the other values go through as
        /// given.
        /// </summary>
        public string updateTransStatus(string accessToken, string usid, string sdid, string voucherId, string paymentId, string paymentStatus, string paymentSource) {
            string result = string.Empty;
            try {
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, "")) {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                }
                else {
                    // A new service client is created per call, with the default operation
                    // timeout, unlike the longer timeout set in saveStudent.
                    LMSServicesClient lMSServicesClient = new LMSServicesClient();
                    result = lMSServicesClient.UpdateTransStatus(usid, sdid, voucherId, paymentId, paymentStatus, paymentSource);
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Result, result);
                }
            }
            catch (Exception ex) {
                return HttpCodeResponse.Failed(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Reads a lead as JSON from the request stream and answers with an ItutorLeadResponse JSON
        /// on every path: parse error, bad token, failed validation, success or exception. Each
        /// path gets its status code and message by building an HttpCodeResponse string and
        /// deserializing it back into Response.
        /// </summary>
        public string InsertLead(Stream data) {
            string result = string.Empty;

            bool requestSize = true;
            string accessToken = string.Empty;
            string results = string.Empty;

            // get1MbBytes reads the body. Anything longer than 1,000,000 bytes gets an empty
            // string rather than JSON.
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000) {
                requestSize = false;
                return string.Empty;
            }
            string jsonStr = System.Text.Encoding.UTF8.GetString(bytes);

            JavaScriptSerializer js = new JavaScriptSerializer();
            ItutorLeadResponse itutorLeadResponse = new ItutorLeadResponse();
            ItutorLeadRequest itutorLeadRequest = new ItutorLeadRequest();
            try {
                // On a parse failure itutorLeadRequest is still the freshly created object, so the
                // error reply carries that object's default UID.
                itutorLeadRequest = JsonConvert.DeserializeObject<ItutorLeadRequest>(jsonStr);
            }
            catch (Exception ex) {
                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                itutorLeadResponse.SDID = null;
                itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                itutorLeadResponse.Message = "Invalid data or datatype in JSON";
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
            // The token is read from the JSON body rather than a header, so it can only be checked
            // after parsing succeeds.
            accessToken = itutorLeadRequest.AccessToken;
            try {
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, "")) {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                    itutorLeadResponse.SDID = null;
                    itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorLeadResponse.Message = errResult.ResponseMessage.ToString();
                    return JsonConvert.SerializeObject(itutorLeadResponse);
                }
                // DataValidate runs a second time to fetch its message. It only reads the request,
                // so both runs give the same result.
                if (!DataValidate(itutorLeadRequest).Validate) {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                    itutorLeadResponse.SDID = null;
                    itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorLeadResponse.Message = errResult.ResponseMessage.ToString() + " " + DataValidate(itutorLeadRequest).Message; ;
                    return JsonConvert.SerializeObject(itutorLeadResponse);
                }
                // SaveLeadInLMSandSF returns "USID@SDID" from SaveStudentLMS. The Salesforce sync
                // that call starts keeps running on its own thread after this method replies.
                result = SaveLeadInLMSandSF(itutorLeadRequest.UID, itutorLeadRequest.FirstName, itutorLeadRequest.LastName, itutorLeadRequest.Mobile, itutorLeadRequest.Email, itutorLeadRequest.SKUID, itutorLeadRequest.SubScriptionID, itutorLeadRequest.CourseType, itutorLeadRequest.GPS, itutorLeadRequest.state, itutorLeadRequest.city, itutorLeadRequest.pincode);

                // The text after the first "@" is the SDID. It is empty when the database save
                // produced none, and this method still answers with the Result status in that
                // case.
                if (result.Contains("@")) {
                    string[] retresult = result.Split('@');
                    results = itutorLeadRequest.UID.ToString();
                    jsonStr = retresult[1].ToString();
                }
                else {
                    results = itutorLeadRequest.UID.ToString();
                    jsonStr = null;
                }
                // The whole "USID@SDID" text goes to GetStatusbyComStatus; only the code and
                // message it yields are copied into the reply.
                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Result, result);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = results;
                itutorLeadResponse.SDID = jsonStr;
                itutorLeadResponse.StatusCode = errResult1.ResponseCode.ToString();
                itutorLeadResponse.Message = errResult1.ResponseMessage.ToString();
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
            catch (Exception ex) {
                // Any later exception becomes a Failed reply with the exception message. This
                // includes a null FirstName, LastName, Email or CourseType reaching DataValidate.
                result = HttpCodeResponse.Failed(ex.Message);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                itutorLeadResponse.SDID = null;
                itutorLeadResponse.StatusCode = errResult1.ResponseCode.ToString();
                itutorLeadResponse.Message = errResult1.ResponseMessage.ToString();
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
        }

        /// <summary>
        /// Looks up a student by an 11-character PSID and sends the request's Url by SMS to the
        /// stored mobile and by email to the stored address. It replies with masked copies of
        /// whichever contacts were sent to. The reply is 404 "No Data found" when the PSID has no
        /// row or neither send succeeded.
        /// </summary>
        public string ItutorForgetPassword(Stream data)
        {
            string result = string.Empty;

            bool requestSize = true;
            string accessToken = string.Empty;
            string results = string.Empty;
            String mobile = "";
            string email = null;
            string Url = "";
            string jsonStr = "";
            // Uses the same 1,000,000-byte limit as InsertLead; oversize bodies get an empty
            // string.
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                requestSize = false;
                return string.Empty;
            }
            jsonStr = System.Text.Encoding.UTF8.GetString(bytes);

            JavaScriptSerializer js = new JavaScriptSerializer();
            ItutorForgetResponse itutorForgetResponse = new ItutorForgetResponse();
            ItutorForgetRequest itutorForgetRequest = new ItutorForgetRequest();
            try
            {
                itutorForgetRequest = JsonConvert.DeserializeObject<ItutorForgetRequest>(jsonStr);
            }
            catch (Exception ex)
            {
                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorForgetResponse.PSID = itutorForgetRequest.PSID;
                itutorForgetResponse.Mobile = null;
                itutorForgetResponse.Email = null;
                itutorForgetResponse.StatusCode = errResult.ResponseCode.ToString();
                itutorForgetResponse.Message = "Invalid data or datatype in JSON";
                return JsonConvert.SerializeObject(itutorForgetResponse);
            }
            accessToken = itutorForgetRequest.AccessToken;
            try
            {
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
                {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorForgetResponse.PSID = itutorForgetRequest.PSID;
                    itutorForgetResponse.Mobile = null;
                    itutorForgetResponse.Email = null;
                    itutorForgetResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorForgetResponse.Message = errResult.ResponseMessage.ToString();
                    return JsonConvert.SerializeObject(itutorForgetResponse);
                }
                // Only the length is checked, so any 11-character PSID passes. A null PSID throws
                // here and the outer catch answers with a Failed reply.
                if (itutorForgetRequest.PSID.Length> 11 || itutorForgetRequest.PSID.Length<11)
                {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorForgetResponse.PSID = itutorForgetRequest.PSID.ToString();
                    itutorForgetResponse.Mobile = null;
                    itutorForgetResponse.Email = null;
                    itutorForgetResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorForgetResponse.Message = errResult.ResponseMessage.ToString() +" PSID Should be 11 digit";
                    return JsonConvert.SerializeObject(itutorForgetResponse);
                }
                 DataTable dtblPSID = new DataTable();
                // The lookup runs only after token and length checks pass, so rejected requests
                // never reach the database.
                dtblPSID =dorveFenDR. SerachbyPSID(itutorForgetRequest.PSID.ToString());
                // The Result status is built before the lookup result is known and reused for any
                // reply that found a contact.
                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Result, result);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                if (dtblPSID.Rows.Count > 0)
                {
                    
                    // If several rows match, the loop leaves mobile and email from the last row.
                    foreach (DataRow drow in dtblPSID.Rows)
                    {
                        mobile = drow["Mobile"].ToString() == null ? "-" : drow["Mobile"].ToString();
                        email = drow["EmailId"].ToString() == null ? "-" : drow["EmailId"].ToString();
                    }
                    // SMS goes only to a 10-character number other than 9999999999. Anything else
                    // leaves mobile null in the reply.
                    if(mobile.Length==10 && mobile != "9999999999")
                    {
                        ApiSendSMS apiSendSMS = new ApiSendSMS();
                        try
                        {
                            // The SMS is sent with the DorveFenAccessToken app setting and the
                            // request's Url. A null Url throws inside this try and turns the
                            // mobile into null instead of failing the request.
                            apiSendSMS.sendSmsReq(WebConfigurationManager.AppSettings["DorveFenAccessToken"], "", mobile,itutorForgetRequest.Url.ToString());
                            // Keeps the first two and last two digits: 1234567890 becomes
                            // 12******90. Masking happens only after sendSmsReq returns, so a
                            // failed send reports null instead.
                            mobile = mobile.Substring(0,2) +"******" + mobile.Substring(8,2);
                        }

                        catch (Exception ex)
                        {
                            mobile = null;
                        }
                    }
                    else
                    {
                        mobile = null;
                    }

                    // An empty email skips sending and reports null; a failed send also reports
                    // null.
                    if (email!="")
                    {
                        ApiSendSMS apiSendSMS = new ApiSendSMS();
                        try
                        {
                            // The request Url is the email body, so the same link goes out by both
                            // channels.
                            apiSendSMS.SendEmail(email, "noreply@mailer.example", "Forget Password Link", itutorForgetRequest.Url.ToString(), "18","","");
                            // The lookbehind needs one word character before the masked run, and
                            // the lookahead one word character followed by "@". So the first and
                            // last characters of the local part stay visible: abcdef@host becomes
                            // a****f@host. The domain is untouched because a match must end just
                            // before "@".
                            string pattern = @"(?<=[\w]{1})[\w-\._\+%]*(?=[\w]{1}@)";
                            MatchEvaluator replacement = m => new string('*', m.Length);
                            string rgx = Regex.Replace(email, pattern, replacement);
                            email = rgx;

                                    }

                        catch (Exception ex)
                        {
                            email = null;
                        }
                    }
                    else
                    {
                        email = null;
                    }
                    // Success needs at least one contact that was actually sent to. Otherwise the
                    // PSID gets the same 404 reply as a missing row.
                    if(email!=null || mobile!=null)
                    {
                        itutorForgetResponse.PSID = itutorForgetRequest.PSID.ToString();
                        itutorForgetResponse.Mobile = mobile;
                        itutorForgetResponse.Email = email; ;
                        itutorForgetResponse.StatusCode = errResult1.ResponseCode.ToString();
                        itutorForgetResponse.Message = errResult1.ResponseMessage.ToString();
                    }
                    else
                    {
                        itutorForgetResponse.PSID = itutorForgetRequest.PSID.ToString();
                        itutorForgetResponse.Mobile = null;
                        itutorForgetResponse.Email = null;
                        itutorForgetResponse.StatusCode = "404";
                        itutorForgetResponse.Message = "No Data found";
                    }

                }
                else
                {
                    itutorForgetResponse.PSID = itutorForgetRequest.PSID.ToString();
                    itutorForgetResponse.Mobile = null;
                    itutorForgetResponse.Email = null;
                    itutorForgetResponse.StatusCode = "404";
                    itutorForgetResponse.Message = "No Data found";
                }
                return JsonConvert.SerializeObject(itutorForgetResponse);
            }
            catch (Exception ex)
            {
                // Exceptions outside the two send blocks end here, echoing the request PSID with
                // no contacts.
                result = HttpCodeResponse.Failed(ex.Message);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorForgetResponse.PSID = itutorForgetRequest.PSID;
                itutorForgetResponse.Mobile = null;
                itutorForgetResponse.Email = null;
                itutorForgetResponse.StatusCode = errResult1.ResponseCode.ToString();
                itutorForgetResponse.Message = errResult1.ResponseMessage.ToString();
                return JsonConvert.SerializeObject(itutorForgetResponse);
            }
        }
        /// <summary>
        /// Checks a lead request field by field and collects every failure into one message,
        /// setting Validate to false for any failure. The mobile check assigns the message rather
        /// than appending. That works only because it runs first; moving it later would erase
        /// earlier messages.
        /// </summary>
        private ItutorLeadValidation DataValidate(ItutorLeadRequest lms) {
            ItutorLeadValidation VM = new ItutorLeadValidation();
            VM.Validate = true;
            VM.Message = "";
            // Mobile is numeric, so its length is the digit count: 1234567890 passes. A number
            // written with a leading zero loses that zero in the number and fails.
            if (lms.Mobile.ToString().Length != 10) // ESL_Mobile should be 10 Digit Mandatory //
            {
                VM.Validate = false;
                VM.Message = @"Mobile Number should be 10 digit.";
            }
            if (lms.UID.ToString() == "") // UID//
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" UID should be Mandatory.";
            }
            // A null FirstName passes this test but throws at the Length check below. The same
            // holds for LastName, Email and CourseType, and the caller's catch turns that into a
            // Failed reply.
            if (lms.FirstName == "") // lms.First Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" FirstName should be Mandatory.";
            }
            if (lms.FirstName.Length > 40) // clmlasss.First Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Length of FirstName should be less than 40 characters.";
            }
            // Only ASCII letters are allowed, so a first name with a space, hyphen or accent fails
            // here. DataValidateNew additionally allows whitespace.
            if (!(Regex.IsMatch(lms.FirstName, @"^[a-zA-Z]+$")))
            {
                VM.Validate = false;
                VM.Message = VM.Message + " FirstName should be Letters only";
            }
            if (lms.LastName == "") {
                VM.Validate = false;
                VM.Message = VM.Message + @" Last Name should be Mandatory.";
            }
            if (lms.LastName.Length > 80) // Last Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Length of Last Name should be less than 40 characters.";
            }
            if (lms.SKUID.ToString() == "") {
                VM.Validate = false;
                VM.Message = VM.Message + @" SKUID should be Mandatory.";
            }
            if (lms.SubScriptionID.ToString() == "") {
                VM.Validate = false;
                VM.Message = VM.Message + @" SubScriptionID should be Mandatory.";
            }
            if (lms.Email.ToString() == "") {
                VM.Validate = false;
                VM.Message = VM.Message + @" Email should be Mandatory.";
            }
            if (lms.Email.Length > 50) // Email
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Email should be less than 50 characters";
            }
            if (lms.CourseType.ToString() == "") {
                VM.Validate = false;
                VM.Message = VM.Message + @" CourseType should be Mandatory.";
            }
            // CourseType must be letters only, so an empty CourseType fails this check as well as
            // the mandatory check and gets both messages.
            if (!(Regex.IsMatch(lms.CourseType, @"^[a-zA-Z]+$"))) {
                VM.Validate = false;
                VM.Message = VM.Message + " CourseType should be Letters only";
            }
            return VM;
        }
        /// <summary>
        /// Builds fixed default enrolment values and passes them to SaveStudentLMS. When the
        /// mapping row for the SKU id, course type and subscription id has a course id, it first
        /// replaces the centre, class, course, priority, stream-course and term with that row's
        /// values.
        /// </summary>
        private string SaveLeadInLMSandSF(long UID, string FirstName, string LastName, long Mobile, string Email, int SKUID, int SubScriptionID, string CourseType, string GPS, string state, string city, string pincode) {
            // The source id comes from the LMS_Source_ItutAPP app setting. SaveStudentLMS converts
            // it with Convert.ToInt32, so the setting must be numeric.
            string Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP"].ToString();
            string NID = SKUID.ToString();
            string CourseMode = CourseType;
            string OPID = SubScriptionID.ToString();
            // GetLMS_SFDC_MappedData returns an empty object rather than null when nothing
            // matches. The course-id check below is what decides whether the defaults stay.
            LMS_SFDC LMSSFMappingData = GetLMS_SFDC_MappedData(NID, CourseMode, OPID);
            string course = "667877";
            string term = "1819";
            string priority = "1";
            string eqid = "";
            string gender = "1990-01-01";
            string center = "158";
            string schooleid = "007";
            string inqstatus = "Open";
            string citynsdc = "XI";
            string erp = "667877";
            string eqcid = "007";
            string row1 = "UN";
            string row2 = "UN";
            string SDID = "";
            string voucherid = "";
            string CentreID1 = "organic";
            string utm2 = "organic";
            string utm3 = "organic";
            string utm1 = "organic";
            string utm4 = "organic";

            string Remark = "";
            string follow = "";
            string followup = "";
            string point = "";
            string UID1 = UID.ToString();
            // When the mapping applies, eqcid follows the mapped centre and course follows the
            // mapped course id, so those pairs always match each other.
            if (LMSSFMappingData != null) {
                if (!string.IsNullOrEmpty(LMSSFMappingData.LMS_SFDC_CourseId)) {
                    schooleid = LMSSFMappingData.LMS_SFDC_CenterId;
                    citynsdc = LMSSFMappingData.LMS_SFDC_Class;
                    erp = LMSSFMappingData.LMS_SFDC_CourseId;
                    priority = LMSSFMappingData.LMS_SFDC_Priority;
                    center = LMSSFMappingData.LMS_SFDC_StrmCrsId;
                    term = LMSSFMappingData.LMS_SFDC_Tearm;
                    eqcid = schooleid;
                    course = erp;
                }
            }

            // Arguments bind by position, so their order is the contract with SaveStudentLMS. City
            // and State get "UN" and StrmCsrsMasterId gets center. CentreID and CenterCode get the
            // centre, strClass the class, and both ErpCourse and CourseId the course. The four UTM
            // fields get "organic", DOB gets "1990-01-01" (held in the variable named gender), and
            // WebMessage and Remarks get the empty SDID. GPS, state, city, pincode and UID go to
            // the trailing parameters of the same names.
            return SaveStudentLMS(FirstName, LastName, Mobile.ToString(), Email, row1, row2, Source, center, eqcid, inqstatus, SDID, CentreID1, utm2, utm3, utm1, utm4, Remark, point, follow, course, term, priority, eqid, gender, followup, false, citynsdc, erp, schooleid, "", "", "", SDID, "", "", "", "",GPS,state,city,pincode,UID1,false);

        }
        /// <summary>
        /// Copies only the first row of the mapping query, as strings. A null table or no rows
        /// leaves every field null.
        /// </summary>
        private LMS_SFDC GetLMS_SFDC_MappedData(string Nid, string SubType, string SubID) {
            DataTable dt = dorveFenDR.GetLMS_SFDC_MappedData(Nid, SubType, SubID);
            LMS_SFDC AnyResult = new LMS_SFDC();
            if (dt != null) {
                if (dt.Rows.Count > 0) {
                    DataRow dr = dt.Rows[0];
                    AnyResult.LMS_SFDC_CenterId = dr["LMS_SFDC_Centerid"].ToString();
                    AnyResult.LMS_SFDC_Class = dr["LMS_SFDC_Class"].ToString();
                    AnyResult.LMS_SFDC_CourseId = dr["LMS_SFDC_CourseID"].ToString();
                    AnyResult.LMS_SFDC_Priority = dr["LMS_SFDC_Priority"].ToString();
                    AnyResult.LMS_SFDC_SKU_NID = dr["LMS_SKU_NID"].ToString();
                    AnyResult.LMS_SFDC_Stream = dr["LMS_SFDC_Stream"].ToString();
                    AnyResult.LMS_SFDC_StrmCrsId = dr["LMS_SFDC_StrmCrsID"].ToString();
                    AnyResult.LMS_SFDC_Tearm = dr["LMS_SFDC_Term"].ToString();
                }
            }
            return AnyResult;
        }

        /// <summary>
        /// Saves the student through SaveStudentDetailByStrmCrs, which fills USID and SDID by ref.
        /// It then attaches UTM values and starts a background Salesforce sync, returning
        /// "USID@SDID" without waiting for that sync.
        /// </summary>
        public string SaveStudentLMS(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus,
            string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid, string
            UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string ErpCourse ="", string TermId = "", string LeadPriority = "", string LeadType = "", string DOB ="",
            string Campaign = "", bool ResponseInCallBackURL = false, string strClass = "", string CourseId = "", string CenterCode = "", string Voucherid = "", string ResponseInCallBackURLLink = "",
            string ResponseCallID = "", string WebMessage = "", string SaleBranch = "", string Batchdate = "", string BatchStartTime = "", string BatchEndDate = "", string GPS = "", string state = "", string city = "", string pincode = "", string UID = "", bool otp_verified = false) {
            const string errorMsg = "Error occured First Name and Mobile No  Mandatory";
            try {
                string USID = "";
                string SDID = "";
                bool isErpError;
                string errrmsg;
                string utmStatus = "Website";
                // Without a non-blank first name and mobile no save happens. USID and SDID stay
                // empty and the method returns "@".
                if (!string.IsNullOrWhiteSpace(FirstName) && (!string.IsNullOrWhiteSpace(Mobile))) {
                    // Source and StrmCsrsMasterId go through Convert.ToInt32, so non-numeric
                    // values throw FormatException, which the outer catch rethrows to the caller.
                    // The fixed status "Website" is passed in the UTM-status position.
                    errrmsg = dorveFenDR.SaveStudentDetailByStrmCrs(FirstName, LastName, Mobile, Email, City, State, Convert.ToInt32(Source), Convert.ToInt32(StrmCsrsMasterId), CentreID, InquiryStatus,
                      Remarks, utmStatus, ref USID, ref SDID, strClass, TermId,CourseId,UID, GPS, state,city, pincode);
                }
                try {
                    // UTM rows are written only for an SDID longer than three characters.
                    // Conversion or database errors here are swallowed so they cannot stop the
                    // save result from being returned.
                    if (SDID.Length > 3) {
                        long iSDID = Convert.ToInt64(SDID);
                        dorveFenDR.AddUTMS(iSDID, UtmId, UtmSource, UtmCampaign, UtmMedium, Gclid, utmStatus);
                    }
                }
                catch (Exception ex) { }
                // The lambda reads USID and SDID after the save has set them. Exceptions inside
                // the thread are swallowed, so a Salesforce failure never reaches the caller and
                // shows only in the logs Saleforceapicall writes. StrmCsrsMasterId serves as both
                // stream and course type name, and ClassStudying gets strClass. Fixed values:
                // empty DOB, Gender "M", UserID "1" and Transtatus "Failed".
                Thread ss = new Thread(() => { try { SaveStudentSalesForce(StrmCsrsMasterId.ToString(), USID, FirstName, LastName, Email, "", "IND", "", Mobile, "M", "", "", "", "", State, City, "", "", strClass, InquiryStatus.ToString(), SDID.ToString(), StrmCsrsMasterId.ToString(), CentreID.ToString(), ErpCourse.ToString(), TermId.ToString(), "", "", null, CenterCode, "1", "", "", UtmSource, "", "", "", UtmId, UtmCampaign, UtmMedium, Gclid,
               UtmOther1, UtmOther2, UtmOther3, "Failed", "", "", LeadPriority, LeadType, Campaign, "", Source, WebMessage, SaleBranch, Batchdate, BatchStartTime, BatchEndDate, UID, GPS, state, city, pincode, otp_verified); } catch (Exception) { } });
                ss.Start();
                // Returned as soon as the thread starts; the Salesforce ids are not known at this
                // point.
                return USID + "@" + SDID;
            }
            catch (Exception ex) {
                throw;
            }

        }

        /// <summary>
        /// Turns LMS-side ids and text into one Salesforce lead record. DorveFenDR lookups resolve
        /// stream, state, city, branch, course, class, level, source and campaign to Salesforce
        /// values. The single-record list then goes to Saleforceapicall.
        /// </summary>
        public void SaveStudentSalesForce(string Stream, string USID, string FirstName, string LastName, string Email, string DOB, string CountryId, string Pin, string Mobile, string Gender, string GFName, string MotherName, string Phone, string StudentMobile, string State, string City, string Address, string followupdate, string ClassStudying, string InquiryStatus, string SDID, string CourseTypeName, string center, string erpCourse, string TermId, string Psid,
        string VoucherID = "", string TransactionAmount = "", string CenterCode = "", string UserID = "", string PaymentSource = "", string CourseName = "",
        string UtmSource = "", string Class = "", string DOE = "", string FatherName = "", string UtmId = "", string UtmCampaign = "", string UtmMedium = "",
        string Gclid = "", string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string Transtatus = "", string PaymentID = "", string PaymentStatus = "", string LeadPriority = "",
            string LeadType = "", string Campaign = "", string Password = "", string Source = "", string WebMessage = "", string SaleBranch = "", string Batchdate = "", string BatchStartTime = "", string BatchEndDate = "", string UID = "", string GPS = "", string state = "", string city = "", string pincode = "", bool otp_verified = false) {


            // GetStream turns the passed stream id into a name. Only Medical, Engineering and
            // Foundation or Foundations get a code; any other name leaves StreamID empty for
            // getSDFCStream.
            Stream = dorveFenDR.GetStream(Stream);
            string StreamID = "";
            if (Stream == "Medical") {
                StreamID = "SOM";
            }
            else if (Stream == "Engineering") {
                StreamID = "SOE";
            }
            else if (Stream == "Foundations" || Stream == "Foundation") {
                StreamID = "SOF";
            }
            LeadObjectSF LeadObjectSF = new LeadObjectSF();
            // Normalises the many spellings of the class into one label and a class number. A pass
            // of a class maps to the next class: "XI Pass" becomes XII and 12, and "X Pass"
            // becomes XI and 11. Any twelfth-pass spelling becomes "XIIth Passout" with number 13.
            // Unlisted values keep ClassStudying as given and Class as passed in, which is empty
            // when called from SaveStudentLMS.
            switch (ClassStudying) {
                case "XIIth Pass":
                case "XII Pass":
                case "12th Pass":
                    ClassStudying = "XIIth Passout";
                    Class = "13";
                    break;
                case "XIIth":
                case "XII Studying":
                case "XIIth Studying":
                case "XI Pass":
                case "12th":
                case "XII":
                case "12":
                    ClassStudying = "XII";
                    Class = "12";
                    break;
                case "XIth":
                case "XI Studying":
                case "X Pass":
                case "11th":
                case "XI":
                case "11":
                    ClassStudying = "XI";
                    Class = "11";
                    break;
                case "Xth Studying":
                case "Xth":
                case "X":
                case "10th":
                case "10":
                    ClassStudying = "X";
                    Class = "10";
                    break;
                case "IXth":
                case "IXth Studying":
                case "9th":
                case "IX":
                case "9":
                    ClassStudying = "IX";
                    Class = "9";
                    break;
                case "VIIIth":
                case "VIII":
                case "VIIIth Studying":
                case "8th":
                case "8":
                    ClassStudying = "VIII";
                    Class = "8";
                    break;
                case "VIIth":
                case "VIIth Studying":
                case "7th":
                case "VII":
                case "7":
                    ClassStudying = "VII";
                    Class = "7";
                    break;
                default:
                    break;
            }

            // The USID links the Salesforce lead back to the LMS student; id stays null so the
            // record is sent as new.
            LeadObjectSF.EVTELIO_LMS_USID__c = USID;

            LeadObjectSF.id = null;

            // When FirstName holds a space, its first two words become first and last name and the
            // LastName argument is ignored: "A B C" gives A and B. Consecutive spaces create an
            // empty word, so "A  B" gives an empty last name.
            string[] names = FirstName.Trim().Split(' ');
            if (names.Count() > 1) {
                LeadObjectSF.FirstName = names[0].ToString();
                LeadObjectSF.LastName = names[1].ToString();
            }
            else {
                LeadObjectSF.FirstName = FirstName;
                LeadObjectSF.LastName = LastName;
            }
            LeadObjectSF.Email = Email;
            // A non-empty DOB goes through Convert.ToDateTime, which parses with the current
            // culture and throws on text it cannot read. An empty DOB becomes 1990-01-01.
            if (DOB != "") {
                LeadObjectSF.EVTELIO_Date_Of_Birth__c = Convert.ToDateTime(DOB).ToString("yyyy-MM-dd");
            }
            else {
                LeadObjectSF.EVTELIO_Date_Of_Birth__c = DOB == "" ? "1990-01-01" : DOB;
            }

            LeadObjectSF.EVTELIO_Country__c = dorveFenDR.getSDFCCountry("IND").SaleForceId;
            LeadObjectSF.EVTELIO_Area_Code__c = Pin;
            LeadObjectSF.EVTELIO_Primary_Mobile_Number__c = Mobile;
            // "M" and "F" expand to Male and Female; any other value is sent unchanged.
            LeadObjectSF.EVTELIO_Gender__c = Gender == "M" ? "Male" : (Gender == "F" ? "Female" : Gender);
            LeadObjectSF.EVTELIO_Father_s_Name__c = FatherName;
            LeadObjectSF.EVTELIO_Mother_s_Name__c = MotherName;
            // Phone fills both the father's and the mother's mobile fields.
            LeadObjectSF.EVTELIO_Father_s_Mobile_Number__c = Phone;
            LeadObjectSF.EVTELIO_Mother_s_Mobile_Number__c = Phone;
            LeadObjectSF.EVTELIO_Student_s_Mobile_Number__c = StudentMobile;
            LeadObjectSF.EVTELIO_State__c = dorveFenDR.getSDFCState(State);
            LeadObjectSF.EVTELIO_School_Name__c = null;
            LeadObjectSF.EVTELIO_OTP_Verified__c = otp_verified;
            LeadObjectSF.EVTELIO_Address__c = Address;
            LeadObjectSF.EVTELIO_LMS_Created_By__c = "Website";
            // Server local time is formatted and then labelled +05:30 by ConvertTimetoTimeZone
            // without any conversion of the clock value.
            LeadObjectSF.EVTELIO_LMS_Created_Date__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            LeadObjectSF.EVTELIO_Inquiry_Date__c = DateTime.Now.ToString("yyyy-MM-dd");
            // The next follow-up is always tomorrow's date, which CreateOpportunityObjectModel
            // later reuses.
            LeadObjectSF.EVTELIO_Next_Follow_up_date__c = Convert.ToDateTime(DateTime.Now.AddDays(1)).ToString("yyyy-MM-dd");
            LeadObjectSF.EVTELIO_Class_Studying_In__c = ClassStudying;
            LeadObjectSF.Status = dorveFenDR.GetInquiryStatus(InquiryStatus);
            LeadObjectSF.EVTELIO_Lead_Status_Sub_Disposition__c = "";
            LeadObjectSF.LeadSource = "Outbound";
            LeadObjectSF.EVTELIO_Stream__c = dorveFenDR.getSDFCStream(StreamID);
            LeadObjectSF.EVTELIO_UTM_Source__c = UtmSource;
            LeadObjectSF.EVTELIO_UTM_Medium__c = UtmMedium;
            LeadObjectSF.EVTELIO_UTM_Campaign__c = UtmCampaign;

            LeadObjectSF.EVTELIO_SDID__c = SDID;
            LeadObjectSF.EVTELIO_Manual_LMS_Lead__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            LeadObjectSF.EVTELIO_Payment_Mode__c = "";
            LeadObjectSF.EVTELIO_Payment_URL__c = "";
            LeadObjectSF.EVTELIO_Instalment_Tenure__c = "";
            LeadObjectSF.EVTELIO_Transaction_ID__c = "";
            LeadObjectSF.EVTELIO_Payment_Date__c = "";
            LeadObjectSF.EVTELIO_Payment_Type__c = null;
            LeadObjectSF.EVTELIO_Transaction_Amount__c = null;
            LeadObjectSF.EVTELIO_Payment_Vendor__c = null;
            LeadObjectSF.EVTELIO_Transaction_Status__c = null;
            // GetCourseTypeName resolves the id to a name, which is mapped, ignoring case, to the
            // code GetSDFCAcadCarrer expects. Regular gives RCC, itutor gives ITUT, and iconnect
            // and one other name give ICON; any other name passes through. Saleforceapicall later
            // receives the resolved name, not the code.
            CourseTypeName = dorveFenDR.GetCourseTypeName(CourseTypeName);
            string Course = CourseTypeName.ToString().ToLower() == "regular" ? "RCC" : CourseTypeName;
            Course = Course.ToString().ToLower() == "itutor" ? "ITUT" : Course;
            Course = Course.ToString().ToLower() == "iconnect" ? "ICON" : Course;
            Course = Course.ToString().ToLower() == "aakashlive" ? "ICON" : Course;

            LeadObjectSF.EVTELIO_Course_type_interested_in__c = dorveFenDR.GetSDFCAcadCarrer(Course);
            LeadObjectSF.EVTELIO_Branch__c = dorveFenDR.getBranch(center);
            LeadObjectSF.EVTELIO_Level__c = dorveFenDR.getTermsfromid(TermId);
            LeadObjectSF.EVTELIO_Lead_Priority__c = LeadPriority;
            LeadObjectSF.EVTELIO_GCLID__c = Gclid;
            LeadObjectSF.EVTELIO_UTM_Other1__c = UtmOther1;
            LeadObjectSF.EVTELIO_UTM_Other2__c = UtmOther2;
            LeadObjectSF.EVTELIO_UTM_Other3__c = UtmOther3;
            LeadObjectSF.EVTELIO_Lead_Type__c = LeadType;
            // The ERP course lookup uses the class number set by the switch above, so an unmatched
            // class sends an empty class to it.
            LeadObjectSF.EVTELIO_Course__c = dorveFenDR.getErpCourse(erpCourse, TermId, Class, center);
            LeadObjectSF.EVTELIO_Class_LKP__c = dorveFenDR.GetClassSalesForce(Class);
            LeadObjectSF.EVTELIO_City__c = dorveFenDR.GetCitySFDC(City, State);
            LeadObjectSF.EVTELIO_Password__c = Password;
            LeadObjectSF.EVTELIO_Source__c = dorveFenDR.GetLMSsource(Source);
            LeadObjectSF.EVTELIO_Campaign_Id__c = dorveFenDR.GetCampaignSFID(Campaign);
            LeadObjectSF.TORRERIO_Selling_Branch_LK__c = dorveFenDR.getBranch(SaleBranch);
            // An empty batch date is sent as null rather than an empty string.
            LeadObjectSF.TORRERIO_Batch_date__c = Batchdate == "" ? null : Batchdate;
            LeadObjectSF.TORRERIO_Batch_Time_From__c = BatchStartTime;
            LeadObjectSF.TORRERIO_Batch_Time_To__c = BatchEndDate;
            LeadObjectSF.TORRERIO_UID__c = UID;
            LeadObjectSF.EVTELIO_TB_GPS_Location__c = GPS;
            LeadObjectSF.EVTELIO_TB_State__c = state;
            LeadObjectSF.EVTELIO_TB_City__c = city;
            LeadObjectSF.EVTELIO_TB_Pincode__c = pincode;
            var mapp = dorveFenDR.StudentERPMapping(SDID, erpCourse, TermId, "Website", center, Campaign, ClassStudying);
            List<LeadObjectSF> list = new List<LeadObjectSF>();
            list.Add(LeadObjectSF);


            // SDID goes through Convert.ToInt64, so an empty SDID throws here and the lead is
            // never sent. When called from SaveStudentLMS, the thread's catch absorbs that.
            Saleforceapicall(list, Convert.ToInt64(SDID), Psid, USID, CourseTypeName, WebMessage);

        }


        /// <summary>
        /// Splits "date time" on spaces and rejoins the first two parts as ISO-8601 with a fixed
        /// +05:30 offset: "D HH:mm:ss" becomes "DTHH:mm:ss+05:30". Input without a space throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string ConvertTimetoTimeZone(string TimeData) {
            string DumpSTR = "";
            string[] Splitter = TimeData.Split(' ');
            DumpSTR = Splitter[0] + "T" + Splitter[1] + "+05:30";
            return DumpSTR;
        }
        /// <summary>
        /// Sends the lead list, parses the reply by hand and stores the returned ids in the student
        /// id mapping table. If the lead already exists under an account, it creates an opportunity
        /// for that account instead. It logs the request and reply, adds the message as a remark
        /// when one is given, and returns the lead id or an empty string.
        /// </summary>
        public string Saleforceapicall(List<LeadObjectSF> kl, long SDID, string PSID, string USID, string CourseTypename,string Meassage="") {
            string result = "";
            string LMSSORSF="";
            string SfStatus = "";
            string sfdc_quotelineitem_id = "";
            string sfdc_quote_id = "";
            string sfdc_opportunity_id = "";
            string sfdc_lead_id = "";
            string sfdc_account_id = "";
            // The request JSON is built before the try so the catch can log it too.
            string jsonStr = JsonConvert.SerializeObject(new LbObjectSF { records = kl });
            try {
                // The mapping row is written with empty Salesforce ids before the call, so the
                // USID, SDID and PSID link exists even if the request fails.
                dorveFenDR.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, "", "", "", DateTime.Now, DateTime.Now);
                SalesForceBL sfBL = new SalesForceBL();
                Stream Strm = GenerateStreamFromString(jsonStr);
                string resJson = sfBL.InsertLead(Strm);
                // The reply is read as flat text: "[{" and "}]" are stripped, it is split on
                // commas, and each piece keeps the text after its first colon with backslashes and
                // quotes removed. Trace: [{"x":"1","success":"true","sfdc_lead_id":"L1"}] gives
                // pieces x, success and sfdc_lead_id, yielding true and L1. Values holding commas
                // or colons would be cut short.
                string resJsonstr = resJson.Replace("[{", "").Replace("}]", "").ToString();
                string[] str1 = resJsonstr.Split(',');
                for (int i = 0; i < str1.Length; i++) {
                    string str = str1[i];
                    // success is read only from the second piece (index 1), so the reply's field
                    // order matters. A "success" anywhere else is ignored.
                    if (str.Contains("success") && i == 1) {
                        SfStatus = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }

                    else if (str.Contains("sfdc_quotelineitem_id")) {
                        sfdc_quotelineitem_id = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                    else if (str.Contains("sfdc_quote_id")) {
                        sfdc_quote_id = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                    else if (str.Contains("sfdc_opportunity_id")) {
                        sfdc_opportunity_id = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                    else if (str.Contains("sfdc_lead_id")) {
                        // The lead id also has line breaks removed and becomes this method's
                        // return value.
                        sfdc_lead_id = str.Split(':')[1].ToString().Replace(Environment.NewLine, string.Empty).Replace("\\", string.Empty).Replace("\"", "").Trim();
                        result = sfdc_lead_id;
                    }
                    else if (str.Contains("sfdc_account_id")) {
                        sfdc_account_id = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                }

                // A successful lead insert writes the mapping again, now with lead, account and
                // opportunity ids.
                if (SfStatus.ToUpper() == "TRUE") {
                    dorveFenDR.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, sfdc_lead_id, sfdc_account_id, sfdc_opportunity_id, DateTime.Now, DateTime.Now);
                }
                // A false success with a lead id and a real account id (not empty and not the text
                // "null") leads to a new opportunity for that account instead of a lead.
                if (SfStatus.ToUpper() == "FALSE" && sfdc_lead_id != "" && sfdc_lead_id != null && (sfdc_account_id != "" && sfdc_account_id != null && sfdc_account_id != "null")) {
                    OpportunityObjectSF OppObj = new OpportunityObjectSF();
                    List<OpportunityObjectSF> olist = new List<OpportunityObjectSF>();
                    string OpID = "";
                    OppObj = CreateOpportunityObjectModel(kl, sfdc_account_id, CourseTypename);
                    olist.Add(OppObj);
                    OpID = SaleforceOpportunityInsert(olist, SDID, PSID, USID);
                    // SaleforceOpportunityInsert returns "error", "DUPLICATE_VALUE:<id>", an id or
                    // an empty string. Only a plain non-empty id updates the mapping.
                    if (!OpID.ToLower().Contains("error") && !OpID.ToLower().Contains("duplicate") && OpID != "") {
                        dorveFenDR.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, sfdc_lead_id, sfdc_account_id, OpID, DateTime.Now, DateTime.Now);
                    }
                }
                // The raw request and reply are logged whatever the outcome, once parsing finishes
                // without an exception.
                dorveFenDR.InsertSaleForceLeadLog(SDID, jsonStr, resJson, "Website");
            }
            catch (Exception ex) {
                // Exceptions, including those from the opportunity step, are logged with the
                // request JSON, the inner exception text and the message. The remark step below
                // still runs.
                dorveFenDR.InsertSaleForceLeadLog(SDID, jsonStr, (ex.InnerException != null ? ex.InnerException.ToString() : "") + "-" + ex.Message.ToString(), "Website");
            }
            // A non-empty message becomes a remark on the opportunity id when the lead reply gave
            // a usable one, otherwise on the lead id. The id returned by the opportunity insert
            // above plays no part in this choice.
            if(Meassage!="")
            {
                List<RemarksSF> remarks = new List<RemarksSF>();
                if (sfdc_opportunity_id != "" && sfdc_opportunity_id != "no" && sfdc_opportunity_id != null && sfdc_opportunity_id!="null")
                {
                    remarks = SFDCREmarkInsert(SDID.ToString(), Meassage, sfdc_opportunity_id);
                }
                else
                {
                    remarks = SFDCREmarkInsert(SDID.ToString(), Meassage, sfdc_lead_id);
                }
                var retremarks = SaleforceapicallForRemarks(remarks, Convert.ToInt64(SDID), "Website");
            }
            return result;
        }


        /// <summary>
        /// Writes the text into a MemoryStream with StreamWriter's default UTF-8 encoding and
        /// rewinds to position 0 so the reader starts at the beginning. The writer is flushed but
        /// not disposed, so the stream stays open for the caller.
        /// </summary>
        public static Stream GenerateStreamFromString(string s) {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Copies the first lead in the list into an opportunity for the given account, in stage
        /// Engaged. The course type name decides the close date: "regular", in any case, closes in
        /// 10 days and all others in 4.
        /// </summary>
        public OpportunityObjectSF CreateOpportunityObjectModel(List<LeadObjectSF> kl, string SalesfoceAccountId, string CourseTypeName) {
            attributesObjectSF attributes = new attributesObjectSF();
            attributes.referenceId = "ref1";
            attributes.type = "Opportunity";
            OpportunityObjectSF OppObj = new OpportunityObjectSF();
            OppObj.attributes = attributes;
            // The opportunity name is the lead's primary mobile number.
            OppObj.Name = kl[0].EVTELIO_Primary_Mobile_Number__c;
            if (CourseTypeName.ToLower() == "regular") {
                OppObj.CloseDate = Convert.ToDateTime(DateTime.Now.AddDays(10)).ToString("yyyy-MM-dd");
            }
            else {
                OppObj.CloseDate = Convert.ToDateTime(DateTime.Now.AddDays(4)).ToString("yyyy-MM-dd");
            }
            OppObj.Amount = null;
            OppObj.AESL_Actual_Amount__c = null;
            OppObj.StageName = "Engaged";
            OppObj.AESL_Subdisposition__c = null;
            // An empty or null follow-up date falls back to today; otherwise it is reparsed. For
            // leads from SaveStudentSalesForce it is tomorrow's date.
            if (kl[0].EVTELIO_Next_Follow_up_date__c == "" || kl[0].EVTELIO_Next_Follow_up_date__c == null) {
                OppObj.AESL_Next_Follow_up_date__c = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            }
            else {
                OppObj.AESL_Next_Follow_up_date__c = Convert.ToDateTime(kl[0].EVTELIO_Next_Follow_up_date__c).ToString("yyyy-MM-dd");
            }
            OppObj.AESL_Opportunity_Type__c = null;
            OppObj.AccountId = SalesfoceAccountId;

            OppObj.AESL_Payment_Mode__c = kl[0].EVTELIO_Payment_Mode__c;
            OppObj.AESL_Instalment_Tenure__c = kl[0].EVTELIO_Instalment_Tenure__c;
            OppObj.AESL_Transaction_ID__c = kl[0].EVTELIO_Transaction_ID__c;
            OppObj.AESL_Payment_Date__c = kl[0].EVTELIO_Payment_Date__c;
            OppObj.AESL_Payment_Type__c = kl[0].EVTELIO_Payment_Type__c;
            OppObj.AESL_Installment_Number__c = "0";
            OppObj.AESL_Transaction_Amount__c = kl[0].EVTELIO_Transaction_Amount__c;
            OppObj.AESL_Payment_Vendor__c = kl[0].EVTELIO_Payment_Vendor__c;
            OppObj.AESL_Transaction_Status__c = kl[0].EVTELIO_Transaction_Status__c;
            OppObj.AESL_PS_Created_By__c = "Website";
            OppObj.AESL_PS_Modified_By__c = null;
            // The created-date field takes the lead's follow-up date, not the current date.
            OppObj.AESL_PS_Created_Date__c = Convert.ToDateTime(kl[0].EVTELIO_Next_Follow_up_date__c).ToString("yyyy-MM-dd");
            OppObj.AESL_PS_Modified_Date__c = null;
            OppObj.AESL_SDID__c = kl[0].EVTELIO_SDID__c;
            OppObj.AESL_Lead_Type__c = kl[0].EVTELIO_Lead_Type__c;
            OppObj.AESL_Stream__c = kl[0].EVTELIO_Stream__c;
            OppObj.AESL_Course_LK__c = kl[0].EVTELIO_Course__c;
            OppObj.AESL_Branch_LK__c = kl[0].EVTELIO_Branch__c;
            OppObj.AESL_Level__c = kl[0].EVTELIO_Level__c;
            OppObj.AESL_School_Name__c = kl[0].EVTELIO_School_Name__c;
            OppObj.AESL_Class_LKP__c = kl[0].EVTELIO_Class_LKP__c;
            OppObj.CampaignId = kl[0].EVTELIO_Campaign_Id__c;
            OppObj.LeadSource = kl[0].LeadSource;
            OppObj.AESL_Source__c = kl[0].EVTELIO_Source__c;
            OppObj.AESL_Lead_Priority__c = kl[0].EVTELIO_Lead_Priority__c;
            OppObj.AESPL_UID__c = kl[0].TORRERIO_UID__c;
            OppObj.AESL_TB_GPS_Location__c = kl[0].EVTELIO_TB_GPS_Location__c;
            OppObj.AESL_TB_State__c = kl[0].EVTELIO_TB_State__c;
            OppObj.AESL_TB_City__c = kl[0].EVTELIO_TB_City__c;
            OppObj.AESL_TB_Pincode__c = kl[0].EVTELIO_TB_Pincode__c;
            OppObj.AESL_Course_Type_Interested_In__c = kl[0].EVTELIO_Course_type_interested_in__c;
            OppObj.Loss_Reason__c = null;
            OppObj.AESPL_Selling_Branch_LK__c = kl[0].TORRERIO_Selling_Branch_LK__c;
            OppObj.AESPL_Batch_date__c = kl[0].TORRERIO_Batch_date__c == "" ? null : kl[0].TORRERIO_Batch_date__c;
            OppObj.AESPL_Batch_Time_From__c = kl[0].TORRERIO_Batch_Time_From__c;
            OppObj.AESPL_Batch_Time_To__c = kl[0].TORRERIO_Batch_Time_To__c;
            return OppObj;
        }

        /// <summary>
        /// Sends the opportunities through SalesForceBL and reduces the reply to one string. It
        /// gives the id found, "DUPLICATE_VALUE:&lt;id&gt;" after updating the existing
        /// opportunity, "error" for other reported errors, or empty. Every parsed reply is logged.
        /// </summary>
        public string SaleforceOpportunityInsert(List<OpportunityObjectSF> kl, long SDID, string PSID, string USID) {
            string str = "";
            string Results = "";
            OppObjectSF OppJson = new OppObjectSF();
            OppJson.records = kl;

            SalesForceBL sfBL = new SalesForceBL();
            string jsonStr = JsonConvert.SerializeObject(OppJson);
            Stream Strm = GenerateStreamFromString(jsonStr);
            // This call sits outside the try, so an exception from InsertOpportunity reaches the
            // caller's catch without an opportunity log row.
            string resJson = sfBL.InsertOpportunity(Strm);
            try {
                string resJsonstr = resJson.Replace("[{", "").Replace("}]", "").ToString();
                string[] str1 = resJsonstr.Split(',');
                string statue = "";
                string SalesfoceAccountId = "";
                // Branch order matters. The generic "id" test comes last, so pieces naming
                // sfdc_account_id are kept out of it, and the last remaining piece containing "id"
                // wins.
                for (int i = 0; i < str1.Length; i++) {
                    string str2 = str1[i];
                    if (str2.Contains("success") && i == 1) {                                        
                        statue = str2.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace(".", "").Trim();
                    }
                    else if (str2.Contains("sfdc_account_id")) {
                        SalesfoceAccountId = str2.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace(".", "").Trim();
                    }
                    else if (str2.Contains("id")) {
                        str = str2.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim();
                    }
                }
                // The error flag is found by matching the text haserrors":true in the lowercased
                // reply, so it depends on that exact spacing.
                if (resJsonstr.ToLower().Contains("haserrors\":true")) {
                    if (str.ToUpper().Contains("DUPLICATE_VALUE")) {
                        // The duplicate id is taken from the ninth colon-separated piece of the
                        // raw reply, cut at the first comma, so it depends on the exact layout of
                        // the error reply.
                        string DuplicateSFID = resJson.Split(':')[8].ToString().Split(',')[0].ToString();
                        str = "DUPLICATE_VALUE:" + DuplicateSFID.Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim(); ;
                        string DupSFID = str.Split(':')[1].ToString();
                        UpdateOpportunity updateOpp = new UpdateOpportunity();
                        // The existing opportunity is moved back to follow-up using the rejected
                        // opportunity's follow-up date, school, class, lead source and created-by
                        // value. The update's own result is not used.
                        updateOpp = UpdateOpportunityObjectModel(kl[0].AESL_Next_Follow_up_date__c, DupSFID, kl[0].AESL_School_Name__c, kl[0].AESL_Class_LKP__c, "", kl[0].LeadSource, "", "", kl[0].AESL_PS_Created_By__c);
                        List<UpdateOpportunity> ulist = new List<UpdateOpportunity>();
                        ulist.Add(updateOpp);
                        string ress = SaleforceOpportunityUpdate(ulist, Convert.ToInt64(SDID));
                    }
                    else {
                        str = "error";
                    }
                }
                dorveFenDR.InsertSaleForceOpportunityLog(SDID, jsonStr, resJson, "Website");
            }
            catch (Exception ex) {
                dorveFenDR.InsertSaleForceOpportunityLog(SDID, jsonStr, ex.ToString(), "Website");
            }
            return str;
        }

        /// <summary>
        /// Builds an update that sets the given id as AccountId, with sub-disposition Follow-up,
        /// stage Engaged and a modified date in the +05:30 form. An empty or null follow-up date
        /// becomes today, and SourceId fills the campaign.
        /// </summary>
        public UpdateOpportunity UpdateOpportunityObjectModel(string followUpDate, string SalesfoceOpportunity, string Schoolname, string SaleForceClassStudying, string SourceId, string InquiryType, string InquiryStatus, string Responsetype, string Createdby) {

            attributesObject attributes = new attributesObject();
            attributes.referenceId = "ref1";
            attributes.type = "Opportunity";
            UpdateOpportunity upOpp = new UpdateOpportunity();
            upOpp.attributes = attributes;
            upOpp.AccountId = SalesfoceOpportunity;
            upOpp.EVTELIO_Subdisposition__c = "Follow-up";
            if (followUpDate == "" || followUpDate == null) { upOpp.EVTELIO_Next_Follow_up_date__c = DateTime.Now.ToString("yyyy-MM-dd"); }
            else { upOpp.EVTELIO_Next_Follow_up_date__c = Convert.ToDateTime(followUpDate).ToString("yyyy-MM-dd"); }
            upOpp.AccountId = SalesfoceOpportunity;
            upOpp.EVTELIO_PS_Modified_Date__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            upOpp.EVTELIO_PS_Modified_By__c = Createdby;
            upOpp.EVTELIO_School_Name__c = Schoolname;
            upOpp.EVTELIO_Class_LKP__c = SaleForceClassStudying;
            upOpp.CampaignId = SourceId;
            upOpp.LeadSource = InquiryType;
            upOpp.Loss_Reason__c = null;
            upOpp.StageName = "Engaged";
            return upOpp;
        }
      
        /// <summary>
        /// Sends the update and returns the last id-bearing piece of the reply, or "error" when the
        /// reply reports errors or the call throws. Both paths log with the modified-by value of
        /// the first record, so the list needs at least one.
        /// </summary>
        public string SaleforceOpportunityUpdate(List<UpdateOpportunity> kl, long SDID) {
            string result = "";
            string resJson = "";
            string message = "";
            string resJsonstr = "";
            string statue = "";
            string SalesfoceAccountId = "";

            UpdateOpp OppJson = new UpdateOpp();
            OppJson.records = kl;
            try {
                SalesForceBL sfBL = new SalesForceBL();
                string jsonStr = JsonConvert.SerializeObject(OppJson);
                Stream Strm = GenerateStreamFromString(jsonStr);
                resJson = sfBL.UpdateOpportunity(Strm);
                resJsonstr = resJson.Replace("[{", "").Replace("}]", "").ToString();
                string[] str1 = resJsonstr.Split(',');
                for (int i = 0; i < str1.Length; i++) {
                    string str = str1[i];
                    if (str.Contains("success") && i == 1) {
                        statue = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                    else if (str.Contains("sfdc_account_id")) {
                        SalesfoceAccountId = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                    }
                    else if (str.Contains("id")) {
                        result = str.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Trim();
                    }
                }
                // A reported error overrides any id already parsed from the reply.
                if (resJsonstr.ToLower().Contains("haserrors\":true")) {
                    result = "error";
                }
                dorveFenDR.InsertSaleForceOpportunityLog(SDID, jsonStr, resJson, kl[0].EVTELIO_PS_Modified_By__c);
            }
            catch (Exception ex) {
                dorveFenDR.InsertSaleForceOpportunityLog(SDID, ex.ToString(), message, kl[0].EVTELIO_PS_Modified_By__c);
                result = "error";
            }
            return result;
        }
        /// <summary>
        /// Wraps one remark, created by "Website" with the current local time, into a list. SDID is
        /// parsed with Convert.ToInt32, so a value beyond the Int32 range throws OverflowException
        /// in the caller.
        /// </summary>
        public List<RemarksSF> SFDCREmarkInsert(string SDID, string Remarks, string SFId)
        {
            RemarksSF remarks = new RemarksSF();
            remarks.Createdby = "Website";
            remarks.CreatedDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            remarks.SDID = Convert.ToInt32(SDID);
            remarks.Remark = Remarks;
            remarks.SFID = SFId;
            List<RemarksSF> rlist = new List<RemarksSF>();
            rlist.Add(remarks);
            return rlist;
        }
        /// <summary>
        /// Posts remarks and logs request and reply. It returns "error" when the call throws or the
        /// reply contains message":"failed in any letter case, otherwise an empty string.
        /// </summary>
        public string SaleforceapicallForRemarks(List<RemarksSF> kl, long SDID, string CreatedBy)
        {
            string str = "";
            string resJson = "";
            InsertRemraks records = new InsertRemraks();
            records.records = kl;
            string jsonStr = JsonConvert.SerializeObject(records);
            try
            {
                SalesForceBL sfBL = new SalesForceBL();
                string jsonStr1 = JsonConvert.SerializeObject(records);
                Stream Strm = GenerateStreamFromString(jsonStr1);
                resJson = sfBL.InsertRemarksLMS(Strm);
                string resJsonstr = resJson.Replace("[{", "").Replace("}]", "").ToString();
                // Only the failed-message text is checked; any other reply counts as success.
                if (resJsonstr.ToLower().Contains("message\":\"failed"))
                {
                    str = "error";
                }
                dorveFenDR.SaleForceRemarksLog(SDID, jsonStr, resJson, CreatedBy);
            }
            catch (Exception ex)
            {
                dorveFenDR.SaleForceRemarksLog(SDID, jsonStr, ex.ToString(), CreatedBy);
                str = "error";
            }
            return str;
        }

        /// <summary>
        /// Follows InsertLead with the ItutorLeadRequestNew shape, plus a log row through
        /// iTutorAppSaveLeadNewLog for each outcome. It adds an otp flag from mobile_verified,
        /// SKU-based mapping, retries while no SDID comes back, and a Failed reply when none ever
        /// does.
        /// </summary>
        public string InsertLeadNew(Stream data)
        {
            string result = string.Empty;
            string details = string.Empty;
            string results = string.Empty;

            string results1 = string.Empty;
            bool requestSize = true;
            string accessToken = string.Empty;
            string results2 = string.Empty;
            string result1;
            String SDID ="";
            string jsonStr = "";
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                requestSize = false;
                return string.Empty;
            }
            jsonStr = System.Text.Encoding.UTF8.GetString(bytes);

            JavaScriptSerializer js = new JavaScriptSerializer();
            ItutorLeadResponse itutorLeadResponse = new ItutorLeadResponse();
            ItutorLeadRequestNew itutorLeadRequest = new ItutorLeadRequestNew();
            try
            {
                itutorLeadRequest = JsonConvert.DeserializeObject<ItutorLeadRequestNew>(jsonStr);
            }
            catch (Exception ex)
            {
                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                itutorLeadResponse.SDID = null;
                itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                itutorLeadResponse.Message = "Invalid data or datatype in JSON";
                // The raw request JSON, reply message and exception text are logged before
                // replying.
                details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, ex.ToString());
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
            accessToken = itutorLeadRequest.AccessToken;
            try
            {
                if (!dorveFenDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
                {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Unauthorized, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                    itutorLeadResponse.SDID = null;
                    itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorLeadResponse.Message = errResult.ResponseMessage.ToString();
                    details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, "Unauthorized");
                    return JsonConvert.SerializeObject(itutorLeadResponse);
                }
                // DataValidateNew also runs twice, once to decide and once for the message text.
                if (!DataValidateNew(itutorLeadRequest).Validate)
                {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.InvalidDataOrDataType, "");
                    IxriDor.AutehnticationViewModel.Response errResult = new IxriDor.AutehnticationViewModel.Response();
                    errResult = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                    itutorLeadResponse.SDID = null;
                    itutorLeadResponse.StatusCode = errResult.ResponseCode.ToString();
                    itutorLeadResponse.Message = errResult.ResponseMessage.ToString() + " " + DataValidateNew(itutorLeadRequest).Message;
                    details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, itutorLeadResponse.Message);
                    return JsonConvert.SerializeObject(itutorLeadResponse);
                }
                bool isWhatsappVerified;

                // A missing mobile_verified counts as false; the value becomes otp_verified on the
                // Salesforce lead.
                if (itutorLeadRequest.mobile_verified != null)
                {
                    isWhatsappVerified = (bool)itutorLeadRequest.mobile_verified;
                }
                else
                {
                    isWhatsappVerified = false;
                }
                // The request's SKU drives the mapping and its Source picks the LMS source id
                // inside SaveLeadInLMSandSFNew.
                result = SaveLeadInLMSandSFNew(itutorLeadRequest.UID, itutorLeadRequest.FirstName, itutorLeadRequest.LastName, itutorLeadRequest.Mobile, itutorLeadRequest.Email, itutorLeadRequest.SKUID, itutorLeadRequest.SubScriptionID, itutorLeadRequest.CourseType, itutorLeadRequest.SKU, itutorLeadRequest.Source, itutorLeadRequest.GPS, itutorLeadRequest.state, itutorLeadRequest.city, itutorLeadRequest.pincode, isWhatsappVerified);

                if (result.Contains("@"))
                {
                    string[] retresult = result.Split('@');
                    results1 = itutorLeadRequest.UID.ToString();
                    SDID = retresult[1].ToString();
                    // An empty SDID triggers up to two more full saves, stopping at the first that
                    // yields one. Each attempt reruns SaveStudentLMS, so each makes a new database
                    // save and starts a new background Salesforce thread. Trace: "123@" first,
                    // "123@" on retry one and "123@456" on retry two give SDID 456 after three
                    // saves.
                    if(string.IsNullOrEmpty(SDID))
                    {
                        for (int mm=0;mm<2;mm++)
                        {
                            result = SaveLeadInLMSandSFNew(itutorLeadRequest.UID, itutorLeadRequest.FirstName, itutorLeadRequest.LastName, itutorLeadRequest.Mobile, itutorLeadRequest.Email, itutorLeadRequest.SKUID, itutorLeadRequest.SubScriptionID, itutorLeadRequest.CourseType, itutorLeadRequest.SKU, itutorLeadRequest.Source, itutorLeadRequest.GPS, itutorLeadRequest.state, itutorLeadRequest.city, itutorLeadRequest.pincode, isWhatsappVerified);
                            if (result.Contains("@"))
                            {
                                SDID = result.Split('@')[1].ToString();
                            }
                            if(!string.IsNullOrEmpty(SDID))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    results1 = itutorLeadRequest.UID.ToString();
                    SDID = null;
                }
                // Unlike InsertLead, a lead still without an SDID after all attempts gets the
                // Failed status, with the save result as its payload.
                if (string.IsNullOrEmpty(SDID))
                {
                   
                    result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Failed, result);
                    IxriDor.AutehnticationViewModel.Response errResult2 = new IxriDor.AutehnticationViewModel.Response();
                    errResult2 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                    itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                    itutorLeadResponse.SDID = null;
                    itutorLeadResponse.StatusCode = errResult2.ResponseCode.ToString();
                    itutorLeadResponse.Message = errResult2.ResponseMessage.ToString();
                    details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, "Some data issue SDID not created");
                    return JsonConvert.SerializeObject(itutorLeadResponse);
                }


                result = HttpCodeResponse.GetStatusbyComStatus((int)ComServiceStatus.Result, result);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = results1;
                itutorLeadResponse.SDID = SDID;
                itutorLeadResponse.StatusCode = errResult1.ResponseCode.ToString();
                itutorLeadResponse.Message = errResult1.ResponseMessage.ToString();
                details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, "success");
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
            catch (Exception ex)
            {
                result = HttpCodeResponse.Failed(ex.Message);
                IxriDor.AutehnticationViewModel.Response errResult1 = new IxriDor.AutehnticationViewModel.Response();
                errResult1 = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(result);
                itutorLeadResponse.UID = itutorLeadRequest.UID.ToString();
                itutorLeadResponse.SDID = null;
                itutorLeadResponse.StatusCode = errResult1.ResponseCode.ToString();
                itutorLeadResponse.Message = errResult1.ResponseMessage.ToString();
                results2 = ex.ToString();
                details = iTutorAppSaveLeadNewLog(jsonStr, itutorLeadResponse.Message, results2);
                return JsonConvert.SerializeObject(itutorLeadResponse);
            }
        }
        /// <summary>
        /// Writes the request, reply message and error text through iTutorAppLog and always returns
        /// an empty string, so callers get nothing back from the log.
        /// </summary>
        public string iTutorAppSaveLeadNewLog(string LMS, string Response, string Error)
        {
            string result = dorveFenDR.iTutorAppLog(LMS, Response, Error);
            return string.Empty;
        }
        /// <summary>
        /// Same checks and message building as DataValidate, except FirstName may contain
        /// whitespace. SKU replaces SKUID and SubScriptionID as the required product field.
        /// </summary>
        private ItutorLeadValidation DataValidateNew(ItutorLeadRequestNew lms)
        {
            ItutorLeadValidation VM = new ItutorLeadValidation();
            VM.Validate = true;
            VM.Message = "";
            if (lms.Mobile.ToString().Length != 10) // ESL_Mobile should be 10 Digit Mandatory //
            {
                VM.Validate = false;
                VM.Message = @"Mobile Number should be 10 digit.";
            }
            if (lms.UID.ToString() == "") // UID//
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" UID should be Mandatory.";
            }
            if (lms.FirstName == "") // lms.First Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" FirstName should be Mandatory.";
            }
            if (lms.FirstName.Length > 40) // clmlasss.First Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Length of FirstName should be less than 40 characters.";
            }
            // Whitespace is allowed here, so a first name made only of spaces passes this test.
            if (!(System.Text.RegularExpressions.Regex.IsMatch(lms.FirstName, @"^[a-zA-Z\s]+$")))
            {
                VM.Validate = false;
                VM.Message = VM.Message + " FirstName should be Letters only";
            }
            if (lms.LastName == "")
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Last Name should be Mandatory.";
            }
            if (lms.LastName.Length > 80) // Last Name
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Length of Last Name should be less than 40 characters.";
            }
            // System.Convert.ToString keeps the empty-string comparison the same whatever type SKU
            // has in the request.
            if (System.Convert.ToString(lms.SKU) == "")
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" SKU should be Mandatory.";
            }
            if (lms.Email.ToString() == "")
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Email should be Mandatory.";
            }
            if (lms.Email.Length > 50) // Email
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" Email should be less than 50 characters";
            }
            if (lms.CourseType.ToString() == "")
            {
                VM.Validate = false;
                VM.Message = VM.Message + @" CourseType should be Mandatory.";
            }
            if (!(Regex.IsMatch(lms.CourseType, @"^[a-zA-Z]+$")))
            {
                VM.Validate = false;
                VM.Message = VM.Message + " CourseType should be Letters only";
            }

            return VM;
        }
        /// <summary>
        /// Picks the LMS source from app settings by the request's lead source. Two registration
        /// and callback labels map to their own settings keys. An empty value, the key name
        /// LMS_Source_ItutAPP, the listed numeric value and any unknown label keep the default
        /// setting, because Source starts as that default.
        /// </summary>
        private string SaveLeadInLMSandSFNew(long UID, string FirstName, string LastName, long Mobile, string Email, int SKUID, int SubScriptionID, string CourseType, string SKU, string LeadSource, string GPS = "", string state = "", string city = "", string pincode = "" ,bool otp_verified =false)
        {
            string Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP"].ToString();
            if (LeadSource == "")
                Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP"].ToString();
            else
            {
                if (LeadSource == "Lorrinex iTutor Android registration")
                {
                    Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP_Regis"].ToString();
                }
                else if (LeadSource == "Lorrinex iTutor Android Request callback")
                {
                    Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP_Call"].ToString();
                }
                else if (LeadSource == "LMS_Source_ItutAPP")
                {
                    Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP"].ToString();
                }
                else if (LeadSource == "3202")
                {
                    Source = WebConfigurationManager.AppSettings["LMS_Source_ItutAPP"].ToString();
                }
            }
            string NID = SKUID.ToString();
            string CourseMode = CourseType;
            string OPID = SubScriptionID.ToString();
            // The mapping is looked up by SKU alone; the SKU id, course type and subscription id
            // values computed above play no part in it.
            LMS_SFDC LMSSFMappingData = GetLMS_SFDC_MappedDataNew(SKU);
            string course = "667877";
            string term = "1819";
            string priority = "1";
            string eqid = "";
            string gender = "1990-01-01";
            string center = "158";
            string schooleid = "007";
            string inqstatus = "Open";
            string citynsdc = "XI";
            string erp = "667877";
            string eqcid = "007";
            string row1 = "UN";
            string row2 = "UN";
            string SDID = "";
            string voucherid = "";
            string CentreID1 = "organic";
            string utm2 = "organic";
            string utm3 = "organic";
            string utm1 = "organic";
            string utm4 = "organic";

            string Remark = "";
            string follow = "";
            string followup = "";
            string point = "";
            string UID1 = UID.ToString();
            if (LMSSFMappingData != null)
            {
                if (!string.IsNullOrEmpty(LMSSFMappingData.LMS_SFDC_CourseId))
                {
                    schooleid = LMSSFMappingData.LMS_SFDC_CenterId;
                    citynsdc = LMSSFMappingData.LMS_SFDC_Class;
                    erp = LMSSFMappingData.LMS_SFDC_CourseId;
                    priority = LMSSFMappingData.LMS_SFDC_Priority;
                    center = LMSSFMappingData.LMS_SFDC_StrmCrsId;
                    term = LMSSFMappingData.LMS_SFDC_Tearm;
                    eqcid = schooleid;
                    course = erp;
                }
            }

            // Same positional binding as in SaveLeadInLMSandSF, except the last argument forwards
            // otp_verified instead of false.
            return SaveStudentLMS(FirstName, LastName, Mobile.ToString(), Email, row1, row2, Source, center, eqcid, inqstatus, SDID, CentreID1, utm2, utm3, utm1, utm4, Remark, point, follow, course, term, priority, eqid, gender, followup, false, citynsdc, erp, schooleid, "", "", "", SDID, "", "", "", "",GPS,state,city,pincode,UID1, otp_verified);

        }
        /// <summary>
        /// Same copy as GetLMS_SFDC_MappedData but queried by SKU: first row only, and an object
        /// with null fields when the table is null or empty.
        /// </summary>
        private LMS_SFDC GetLMS_SFDC_MappedDataNew(string SKU)
        {
            DataTable dt = dorveFenDR.GetLMS_SFDC_MappedDataNew(SKU);
            LMS_SFDC AnyResult = new LMS_SFDC();
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    AnyResult.LMS_SFDC_CenterId = dr["LMS_SFDC_Centerid"].ToString();
                    AnyResult.LMS_SFDC_Class = dr["LMS_SFDC_Class"].ToString();
                    AnyResult.LMS_SFDC_CourseId = dr["LMS_SFDC_CourseID"].ToString();
                    AnyResult.LMS_SFDC_Priority = dr["LMS_SFDC_Priority"].ToString();
                    AnyResult.LMS_SFDC_SKU_NID = dr["LMS_SKU_NID"].ToString();
                    AnyResult.LMS_SFDC_Stream = dr["LMS_SFDC_Stream"].ToString();
                    AnyResult.LMS_SFDC_StrmCrsId = dr["LMS_SFDC_StrmCrsID"].ToString();
                    AnyResult.LMS_SFDC_Tearm = dr["LMS_SFDC_Term"].ToString();
                }
            }
            return AnyResult;
        }

    }
}
