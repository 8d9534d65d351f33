/*
 * Provides business-layer entry points that check callers, reshape request data and pass it to
 * data repositories, generated SOAP component interfaces and outside HTTP services, returning
 * plain strings (JSON or status text) to the service layer. Token-protected methods first call
 * getStatusOfAccessTokenOrAccessIp on LorrinexComDR or SalesForceDR and return a TokenNotMatching
 * status text when it fails. Biographical updates fill defaults for missing names, phones and
 * places, split long addresses into four ERP address lines and call the CI_AES_* services.
 * Stream-based methods read the body with a size cap and forward the raw JSON to configured
 * endpoints through POST/GET helpers that log each exchange with ExLog. The instance holds only
 * the connection string that GetExpiryDays uses, while the HTTP helpers change process-wide TLS
 * settings.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using IxriDor.DataRepository.LorrinexCom;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using System.Text;
using Newtonsoft.Json;
using IxriDor.Util;
using System.Data;
using IxriDor.App_Code.ApiUtil;
using static IxriDor.ViewModel.LorrinexCommonModel;
using IxriDor.DataRepository.SalesForce;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.LMS_Service;
using IxriDor.ERPUpdateBioGraphical;
using System.IO;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using IxriDor.UpdateBiographicaldataNEST;
using IxriDor.UpdateBioGraphicalData;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.ServiceModel.Web;
using System.Configuration;
using Paytm;
#endregion
namespace IxriDor.BussinessObject.LorrinexCommon
{
    /// <summary>
    /// Each method creates its own repository, SOAP client, serializer or web request objects, so
    /// calls share no data except the connection string field below and the static
    /// ServicePointManager settings.
    /// </summary>
    public class LorrinexCommonBL
    {

        /// <summary>
        /// Read from the AESLFMSDB connection-string entry whenever an instance is built; if that
        /// entry is absent the indexer returns null, so constructing the class throws even for
        /// methods that never touch the database. Only GetExpiryDays uses it.
        /// </summary>
        private string AESLFMSDB = ConfigurationManager.ConnectionStrings["AESLFMSDB"].ConnectionString;
        /// <summary>
        /// Returns a JSON array of StudentSummary objects for the PSID, the serialized JSON string
        /// "No data found" when the repository returns no rows, or the token-failure status text.
        /// Only name, USID, city, address, mobile, email, class, DOB, stream, father name and
        /// PROG_ACTION come from the row; every other field is a fixed "-" (or "0" for the fee),
        /// and PSID is echoed back from the input.
        /// </summary>
        public string GetActiveDataByPSID(string PSID, string AccessToken)
        {
            string statuss = "";
            LorrinexComDR aakashcomDR = new LorrinexComDR();
            // A rejected token returns the TokenNotMatching status text before any logging or
            // database lookup happens.
            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                statuss = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }
            else
            {
                DataTable dt = new DataTable();
                List<IxriDor.ViewModel.LorrinexCommonModel.StudentSummary> listreports = new List<ViewModel.LorrinexCommonModel.StudentSummary>();
                IxriDor.ViewModel.LorrinexCommonModel.StudentSummary reports = new ViewModel.LorrinexCommonModel.StudentSummary();
                // Logged with the caller IP before the query runs, so lookups are recorded even
                // when no row is found.
                IxriDor.Util.ExLog.InsertAPILog("GetActiveDataByPSID", "Requestloginfo: " + IxriDor.Util.ExLog.GetIp(), PSID, "", "");

                dt = aakashcomDR.GetActiveDataByPSID(PSID);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        // Column names must match the repository result exactly, including
                        // "Sream", "AES_FATHER_NAME" and "PROG_ACTION"; a missing column makes the
                        // DataRow indexer throw, and nothing here catches it.
                        reports.StudentName = dr["Name"].ToString() == null ? "-" : dr["Name"].ToString();
                        reports.RegNo = "-";
                        reports.RegDate = "-";
                        reports.USID = dr["USID"].ToString() == null ? "-" : dr["USID"].ToString();
                        reports.PSID = PSID;
                        reports.CourseName = "-";
                        reports.City = dr["City"].ToString() == null ? "-" : dr["City"].ToString();
                        reports.State = "-";
                        reports.Address = dr["Address"].ToString() == null ? "-" : dr["Address"].ToString();
                        reports.Mobile = dr["Mobile"].ToString() == null ? "-" : dr["Mobile"].ToString();
                        reports.Email = dr["EmailId"].ToString() == null ? "-" : dr["EmailId"].ToString();
                        reports.RecievableFeesWithStax = "0";
                        reports.TotalFeeWStax = "-";
                        reports.LRTStaus = "-";
                        reports.Centerid = "-";
                        reports.Term = "-";
                        reports.stdClass = dr["Class"].ToString() == null ? "-" : dr["Class"].ToString();
                        reports.stdDob = dr["DOB"].ToString() == null ? "-" : dr["DOB"].ToString();
                        reports.stdStream = dr["Sream"].ToString() == null ? "-" : dr["Sream"].ToString();
                        reports.stdFatherName = dr["AES_FATHER_NAME"].ToString() == null ? "-" : dr["AES_FATHER_NAME"].ToString();
                        reports.Matriculate = dr["PROG_ACTION"].ToString() == null ? "-" : dr["PROG_ACTION"].ToString();
                        listreports.Add(reports);
                        // A fresh object is created after each Add because the list stores
                        // references; reusing one instance would make every entry show the last
                        // row's values.
                        reports = new IxriDor.ViewModel.LorrinexCommonModel.StudentSummary();
                    }
                    statuss = JsonConvert.SerializeObject(listreports);

                }
                else
                {
                    statuss = "No data found";
                    // Serializing the message turns it into a quoted JSON string, so the found and
                    // not-found cases both return JSON to the caller.
                    statuss = JsonConvert.SerializeObject(statuss);

                }

            }
            return statuss;

        }

        /// <summary>
        /// Sends a student's basic profile to the ERP through the CI_AES_BIO_DATA_CI create
        /// operation and returns "Success" or "Failed". The service response is not examined, so
        /// "Success" means only that the call did not throw. Missing inputs get defaults: last name
        /// ".", mobile a fixed ten-digit value, city "Delhi" only when null, state "DL" when blank,
        /// Aadhar a single space.
        /// </summary>
        public string UpdateBioGraphical(string AccessToken, string PSID, string FirstName, string LastName, string Addres, string City, string State, string Mobile, string AadharNo, string PinCode, String Email)
        {
            string statuss = "";
            LorrinexComDR aakashcomDR = new LorrinexComDR();
            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                statuss = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }
            else
            {

                Create__CompIntfc__AES_BIO_DATA_CITypeShape objUpdbio = new Create__CompIntfc__AES_BIO_DATA_CITypeShape();
                string category = "PRI";
                DateTime created_date = System.DateTime.Now;
                string fname = FirstName;
                string lname = !string.IsNullOrWhiteSpace(LastName) ? LastName.Trim() : ".";
                string lnamenext = ".";
                DateTime effectiveDate = System.DateTime.Now;
                // The mobile number is sent in the NATIONAL_ID field below, not in a phone field.
                string Phonemobile = !string.IsNullOrWhiteSpace(Mobile) ? Mobile.Trim() : "9999999999";
                string PhoneType1 = "HOME";
                string Address1Type1 = "A";
                string Country1 = "IND";
                string Email_type = "CELL";
                string primary_switch = "Y";
                string strAddress2 = "";
                string strAddress3 = "";
                string strAddress4 = "";
                string addressline = !string.IsNullOrWhiteSpace(Addres) ? Addres.Trim() : "";
                string strsplitAddress = addressline;
                if (strsplitAddress.Length > 55)
                {
                    strAddress2 = strsplitAddress.Substring(54, Math.Min(55, strsplitAddress.Length - 54)); }
                if (strsplitAddress.Length > 109) {
                    strAddress3 = strsplitAddress.Substring(109, Math.Min(50, strsplitAddress.Length - 109)); }
                if (strsplitAddress.Length > 159) {
                    strAddress4 = strsplitAddress.Substring(159, strsplitAddress.Length - 159); }
                if (strsplitAddress.Length > 55) {
                    addressline = strsplitAddress.Substring(0, 54); }
                // Only a null city becomes "Delhi"; an empty or blank city is sent trimmed, unlike
                // state, which falls back to "DL" for blank values too.
                string Citys = City != null ? City.Trim() : "Delhi";
                string PinCode_new = PinCode != null ? PinCode.Trim() : "";
                string statess = !string.IsNullOrWhiteSpace(State) ? State.Trim() : "DL";
                // A blank Aadhar number is sent as one space rather than an empty value.
                string aadhar = !string.IsNullOrWhiteSpace(AadharNo) ? AadharNo : " ";

                objUpdbio.EMPLID = new IxriDor.UpdateBioGraphicalData.EMPLIDTypeShape() { Value = PSID };
                objUpdbio.NATIONAL_ID = new IxriDor.UpdateBioGraphicalData.NATIONAL_IDTypeShape() { Value = Phonemobile };
                objUpdbio.EMAIL_ADDR = new IxriDor.UpdateBioGraphicalData.EMAIL_ADDRTypeShape() { Value = Email };
                objUpdbio.ADDRESS1 = new IxriDor.UpdateBioGraphicalData.ADDRESS1TypeShape() { Value = addressline };
                objUpdbio.ADDRESS2 = new IxriDor.UpdateBioGraphicalData.ADDRESS2TypeShape() { Value = strAddress2 };
                objUpdbio.ADDRESS3 = new IxriDor.UpdateBioGraphicalData.ADDRESS3TypeShape() { Value = strAddress3 };
                objUpdbio.ADDRESS4 = new IxriDor.UpdateBioGraphicalData.ADDRESS4TypeShape() { Value = strAddress4 };
                objUpdbio.CITY = new IxriDor.UpdateBioGraphicalData.CITYTypeShape() { Value = Citys };
                objUpdbio.STATE = new IxriDor.UpdateBioGraphicalData.STATETypeShape() { Value = statess };
                objUpdbio.POSTAL = new IxriDor.UpdateBioGraphicalData.POSTALTypeShape() { Value = PinCode_new };
                objUpdbio.AES_AADHAR_NO = new IxriDor.UpdateBioGraphicalData.AES_AADHAR_NOTypeShape() { Value = aadhar };
                objUpdbio.FIRST_NAME = new IxriDor.UpdateBioGraphicalData.FIRST_NAMETypeShape() { Value = fname };
                objUpdbio.LAST_NAME = new IxriDor.UpdateBioGraphicalData.LAST_NAMETypeShape() { Value = lname };

                try
                {
                    // A new generated SOAP client is made per call; any exception, including a
                    // SOAP fault, is reduced to "Failed" with no detail logged.
                    CI_AES_BIO_DATA_CI service = new CI_AES_BIO_DATA_CI();
                    var response = service.CI_AES_BIO_DATA_CI_C(objUpdbio);
                    statuss = "Success";
                }
                catch (Exception ex)
                {
                    statuss = "Failed";
                }

            }
            return statuss;
        }


        /// <summary>
        /// Uses the same field mapping and defaults as UpdateBioGraphical but targets the
        /// CI_AES_BIO_NEST_CI component, adding exam date, mother name, gender, roll number and
        /// percentage, and writes the request and any failure to the ACST log.
        /// </summary>
        public string UpdateBioGraphicalNEST(string AccessToken, string PSID, string FirstName, string LastName, string Addres, string City, string State, string Mobile, string AadharNo, string PinCode, String Email, string ExamDate, string MotherName, string Gender, string RollNo, string Percentage)
        {
            string statuss = "";

            // All inputs are joined with "-" and logged before the token check, so rejected calls
            // are recorded as well.
            string yyyy = PSID + "-" + FirstName + "-" + LastName + "-" + Addres + "-" + City + "-" + State + "-" + Mobile + "-" + AadharNo + "-" + PinCode + "-" + Email + "-" + ExamDate + "-" + MotherName + "-" + Gender + "-" + RollNo + "-" + Percentage;

            ExLog.InsertACSTLog("UpdateBioGraphicalNEST", "IxriDor-ACST-Profile-PSID" + PSID, yyyy, "", "");

            LorrinexComDR aakashcomDR = new LorrinexComDR();
            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                statuss = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }
            else
            {

                Create__CompIntfc__AES_BIO_NEST_CITypeShape objUpdbio = new Create__CompIntfc__AES_BIO_NEST_CITypeShape();
                string category = "PRI";
                DateTime created_date = System.DateTime.Now;
                string fname = FirstName;
                string lname = !string.IsNullOrWhiteSpace(LastName) ? LastName.Trim() : ".";
                string lnamenext = ".";
                DateTime effectiveDate = System.DateTime.Now;
                string Phonemobile = !string.IsNullOrWhiteSpace(Mobile) ? Mobile.Trim() : "9999999999";
                string PhoneType1 = "HOME";
                string Address1Type1 = "A";
                string Country1 = "IND";
                string Email_type = "CELL";
                string primary_switch = "Y";
                string strAddress2 = "";
                string strAddress3 = "";
                string strAddress4 = "";
                string addressline = !string.IsNullOrWhiteSpace(Addres) ? Addres.Trim() : "";
                string strsplitAddress = addressline;
                if (strsplitAddress.Length > 55)
                {
                    strAddress2 = strsplitAddress.Substring(54, Math.Min(55, strsplitAddress.Length - 54)); }
                if (strsplitAddress.Length > 109) {
                    strAddress3 = strsplitAddress.Substring(109, Math.Min(50, strsplitAddress.Length - 109)); }
                if (strsplitAddress.Length > 159) {
                    strAddress4 = strsplitAddress.Substring(159, strsplitAddress.Length - 159); }
                if (strsplitAddress.Length > 55) {
                    addressline = strsplitAddress.Substring(0, 54); }
                string Citys = City != null ? City.Trim() : "Delhi";
                string PinCode_new = PinCode != null ? PinCode.Trim() : "";
                string statess = !string.IsNullOrWhiteSpace(State) ? State.Trim() : "DL";
                string aadhar = !string.IsNullOrWhiteSpace(AadharNo) ? AadharNo : " ";

                objUpdbio.EMPLID = new IxriDor.UpdateBiographicaldataNEST.EMPLIDTypeShape() { Value = PSID };
                objUpdbio.NATIONAL_ID = new IxriDor.UpdateBiographicaldataNEST.NATIONAL_IDTypeShape() { Value = Phonemobile };
                objUpdbio.EMAIL_ADDR = new IxriDor.UpdateBiographicaldataNEST.EMAIL_ADDRTypeShape() { Value = Email };
                objUpdbio.ADDRESS1 = new IxriDor.UpdateBiographicaldataNEST.ADDRESS1TypeShape() { Value = addressline };
                objUpdbio.ADDRESS2 = new IxriDor.UpdateBiographicaldataNEST.ADDRESS2TypeShape() { Value = strAddress2 };
                objUpdbio.ADDRESS3 = new IxriDor.UpdateBiographicaldataNEST.ADDRESS3TypeShape() { Value = strAddress3 };
                objUpdbio.ADDRESS4 = new IxriDor.UpdateBiographicaldataNEST.ADDRESS4TypeShape() { Value = strAddress4 };
                objUpdbio.CITY = new IxriDor.UpdateBiographicaldataNEST.CITYTypeShape() { Value = Citys };
                objUpdbio.STATE = new IxriDor.UpdateBiographicaldataNEST.STATETypeShape() { Value = statess };
                objUpdbio.POSTAL = new IxriDor.UpdateBiographicaldataNEST.POSTALTypeShape() { Value = PinCode_new };
                objUpdbio.AES_AADHAR_NO = new IxriDor.UpdateBiographicaldataNEST.AES_AADHAR_NOTypeShape() { Value = aadhar };
                objUpdbio.FIRST_NAME = new IxriDor.UpdateBiographicaldataNEST.FIRST_NAMETypeShape() { Value = fname };
                objUpdbio.LAST_NAME = new IxriDor.UpdateBiographicaldataNEST.LAST_NAMETypeShape() { Value = lname };

                // ExamDate and Percentage are converted outside the try block: unparseable text
                // throws FormatException to the caller instead of producing "Failed", while null
                // converts to DateTime.MinValue and 0.
                objUpdbio.EXAM_DT = new IxriDor.UpdateBiographicaldataNEST.EXAM_DTTypeShape() { Value = Convert.ToDateTime(ExamDate) };
                objUpdbio.AES_MOTHER_NAME = new IxriDor.UpdateBiographicaldataNEST.AES_MOTHER_NAMETypeShape() { Value = MotherName };
                objUpdbio.SEX = new IxriDor.UpdateBiographicaldataNEST.SEXTypeShape() { Value = Gender };
                objUpdbio.AES_EXT_ROLL_NO = new IxriDor.UpdateBiographicaldataNEST.AES_EXT_ROLL_NOTypeShape() { Value = RollNo };
                objUpdbio.PERCENTAGE = new IxriDor.UpdateBiographicaldataNEST.PERCENTAGETypeShape() { Value = Convert.ToDecimal(Percentage) };
                
                try
                {
                    var service = new CI_AES_BIO_NEST_CI();
                    // The whole request is serialized and logged before the call so the exact
                    // payload can be compared with any ERP fault logged below.
                    string yyyydd = Newtonsoft.Json.JsonConvert.SerializeObject(objUpdbio);
                    ExLog.InsertACSTLog("CI_AES_BIO_NEST_CI_C", "IxriDor-ACST-Profile-PSID" + PSID, yyyydd, "", "");

                    var response = service.CI_AES_BIO_NEST_CI_C(objUpdbio);
                    statuss = "Success";
                }
                catch (Exception ex)
                {
                    // For SOAP faults the Detail XML carries the ERP's message, so it is logged in
                    // place of the generic exception text; other exceptions log their Message.
                    SoapException soapEx = ex as SoapException;
                    string faultDetail = soapEx != null && soapEx.Detail != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                    IxriDor.Util.ExLog.InsertACSTLog("CI_AES_BIO_NEST_CI_C - Exception", "IxriDor-ACST-Profile-PSID" + PSID, "", faultDetail, "");
                    statuss = "Failed";
                }

            }
            return statuss;
        }

        /// <summary>
        /// Builds a StudentViewModel from lead data and asks CreatePSID.GeneratePSID to create the
        /// ERP student. Returns Error_MSG only when it is exactly 11 characters long, an empty
        /// string for any other message, and the token-failure status when the token is rejected;
        /// the OutputPSID filled by the generator is not returned.
        /// </summary>
        public string CreatePSID(string FirstName, string LastName, string Address, string Mobile, string ParentSalutation, string FatherName,
            string LastGrade, string Email, string SchoolName, string State, string City, int StrmCsrsMasterId, string Stream, string Coursetypeid,
            string Center, string Inquirytype, string InquiryDate, string inquiryStatus, string mKTPerson, string Remarks, string ALMSCreated, string USID, string gender, string dob, string Campus, string Pincode,  string Classstudying, string AccessToken)
        {
            string statuss = "";
            string OutputPSID = "";
            string Error_MSG = "";

            string retStatus = "";

            LorrinexComDR aakashcomDR = new LorrinexComDR();
            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                return retStatus = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }

            CreatePSID createpsid = new CreatePSID();

            string uname = "";
            string pwd = "";


            StudentViewModel lead = new StudentViewModel()
            {
                Firstname = FirstName,
                Lastname = LastName
            };

            string sAddress = Address;
            // The address is cut to its first 54 characters when longer than 55; unlike the
            // bio-update methods, the rest is dropped rather than moved to other lines. Address
            // must not be null, since its Length is read directly.
            if (sAddress.Length > 55) sAddress = sAddress.Substring(0, 54);

            lead.ADDRESS1 = sAddress;
            lead.PHONE = "";
            // Mobile goes into NATIONAL_ID and PHONE is sent empty, the same use of NATIONAL_ID as
            // in the bio-update methods.
            lead.NATIONAL_ID = Mobile;

            // Salutation and father name are joined with a space, each replaced by a space when
            // blank; a blank salutation therefore leaves two leading spaces before the father's
            // name.
            lead.AES_FATHER_NAME = (!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(FatherName) ? FatherName : " ");
            lead.AES_MOTHER_NAME = "";
            lead.Grade = LastGrade;
            lead.EmailID = Email;
            lead.SchoolName = SchoolName;
            string ssss = "";
            string sss = State;
            // Only null falls back to "DL" and "delhi"; empty strings pass through unchanged.
            lead.PROP_STATE = sss != null ? sss : "DL";
            string ssss1 = City;
            lead.CITY = ssss1 != null ? ssss1 : "delhi";


            lead.Stream = StrmCsrsMasterId;
            lead.ACAD_GROUP = Convert.ToString(Stream);
            lead.CourseType = Coursetypeid;
            // Coursetypeid must be integer text, because Convert.ToInt32 throws FormatException
            // otherwise (null gives 0); the same text is also used as CourseType and ACAD_CAREER.
            lead.CourseTypeID = Convert.ToInt32(Coursetypeid);
            lead.Center = Center;
            lead.InquiryType = Inquirytype;
            // A null InquiryDate means the current time; any other text must parse as a date or
            // the call throws.
            lead.InquiryDate = InquiryDate != null ? Convert.ToDateTime(InquiryDate) : (DateTime?)System.DateTime.Now;
            lead.InquiryStatus = inquiryStatus;
            lead.MKTPerson = mKTPerson;
            lead.Remarks = Remarks;
            lead.UserName = ALMSCreated;
            lead.CreatedBy = ALMSCreated;
            lead.USID = USID;
            lead.AES_LMS_ID = USID;


            lead.CenterId = Center;
            // Gender maps null to "M", exactly "Male" to "M", and anything else, including "male"
            // or an empty string, to "F".
            lead.PROP_SEX = gender != null ? gender == "Male" ? "M" : "F" : "M";
            // Unparseable dob text throws here, while null gives DateTime.MinValue.
            lead.BirthDate = Convert.ToDateTime(dob);
            lead.CAMPUS = Campus;
            string classid = Classstudying;
            lead.ACAD_CAREER = Convert.ToString(Coursetypeid);

            // Class text is matched case-sensitively to an ERP class code; for example "Xth
            // Passout", "11" and "XI" all become "11". Unmatched values such as "XIth" or "6"
            // leave AES_CLASS_CD unset, and Classstudying must not be null because Equals is
            // called on it.
            if (classid.Equals("Xth Studying") || classid.Equals("10"))
                lead.AES_CLASS_CD = "10";
            else if (classid.Equals("Xth Passout") || classid.Equals("11") || classid.Equals("XI"))
               lead.AES_CLASS_CD = "11";
            else if (classid.Equals("XII") || classid.Equals("12"))
               lead.AES_CLASS_CD = "12";
            else if (classid.Equals("XIIth Passout") || classid.Equals("13"))
               lead.AES_CLASS_CD = "13";
            else if (classid.Equals("IXth") || classid.Equals("9") || classid.Equals("IX"))
               lead.AES_CLASS_CD = "9";
            else if (classid.Equals("VIIIth") || classid.Equals("8") || classid.Equals("VIII"))
               lead.AES_CLASS_CD = "8";
            else if (classid.Equals("VIIth") || classid.Equals("7") || classid.Equals("VII"))
                lead.AES_CLASS_CD = "7";

            lead.Postal = Pincode;
            lead.Rollno = "";
            lead.StudentMobile = "";
           
            // Empty strings fill the generator's eight trailing arguments; OutputPSID and
            // Error_MSG are filled by reference.
            createpsid.GeneratePSID(lead, ref OutputPSID, ref Error_MSG, "", "", "", "", "", "", "", "");
            // Only an 11-character Error_MSG reaches the caller; any other message, shorter or
            // longer, becomes an empty result.
            if (Error_MSG.Length == 11)
            {
                return Error_MSG;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Checks the token, logs the caller IP against the PSID, then hands the photo data and
        /// roll number to SynchPhotoERP.SynchPhoto and returns its text unchanged.
        /// </summary>
        public string SynchPhotoToERP(string PSID, string Photo, string Rollno, string AccessToken)
        {

            string retStatus = "";
            LorrinexComDR aakashcomDR = new LorrinexComDR();
            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                return retStatus = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }
            ExLog.InsertAPILog("SynchPhotoToERP", "Requestloginfo: " + ExLog.GetIp(), PSID, "", "");
            SynchPhotoERP SyncPhoto = new SynchPhotoERP();
            retStatus = SyncPhoto.SynchPhoto(PSID, Photo, Rollno);
            return retStatus;

        }
        #region ResolveTicket

        /// <summary>
        /// Passes Data and Title to the repository's ResolveTicket and turns its text into a
        /// status: a result containing the lowercase word "successfully" becomes an OK status,
        /// anything else an InternalServerError status carrying the repository text. The match is
        /// case-sensitive, so "Successfully" alone counts as failure.
        /// </summary>
        public string ResolveTicket(string AccessToken,string Title, string Data)
        {
            string retStatus = "";
            LorrinexComDR aakashcomDR = new LorrinexComDR();
            string strJsonResult = string.Empty;
            string TicketTitle = string.Empty;
            
            strJsonResult=AccessToken;
            TicketTitle = Title;

            if (!aakashcomDR.getStatusOfAccessTokenOrAccessIp(AccessToken,""))
            {
                retStatus = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
            }
            else
            {
                  
                retStatus = aakashcomDR.ResolveTicket(Data, TicketTitle);
                if (retStatus.Contains("successfully"))
                {
                    retStatus = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.OK, "");

                }
                else
                {
                    retStatus = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.InternalServerError, retStatus);

                }
            }
            return retStatus;

        }
        #endregion

        #region ERP Bio Graphical Update
        /// <summary>
        /// Stream entry point that reads the whole body as JSON into UpdateBioGraphicalDataModel,
        /// checks its AccessToken through SalesForceDR and runs ERPUpdateBioGraphical. The outcome
        /// is returned as a one-element JSON array of recordId and Status so the caller can match
        /// it to its own record, and the request and reply are logged together.
        /// </summary>
        public string ERPUpdateBioGraphical_ERP(Stream Data)
        {
            string respData = "Failed";
            string jsonStr = "";
            string AccessToken = string.Empty;
            SalesForceDR sfdr = new SalesForceDR();
            LorrinexInteraUtilDR aintutilFail = new LorrinexInteraUtilDR();
            UpdateBioGraphicalDataModel ubod = new UpdateBioGraphicalDataModel();
            UpdateBioGraphicalRes update = new UpdateBioGraphicalRes();
            List<UpdateBioGraphicalRes> lstSyncStatus = new List<UpdateBioGraphicalRes>();

            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(Data);
                jsonStr = reader.ReadToEnd();
                // If the body is not valid JSON, or deserializes to null so that reading
                // AccessToken fails, the outer catch returns an InternalServerError status with
                // the exception message.
                ubod = JsonConvert.DeserializeObject<UpdateBioGraphicalDataModel>(jsonStr);
                AccessToken = ubod.AccessToken;
                try
                {
                    if (!sfdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                    {
                        respData = HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.TokenNotMatching, "");
                        return respData;
                    }
                    // Father and mother names pass through DataConvertorUtil with "." and "NA"
                    // before the update, so that helper decides how these two values reach the
                    // ERP.
                    ubod.FatherName = DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(ubod.FatherName, ".", "NA");
                    ubod.MotherName = DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(ubod.MotherName, ".", "NA");

                    respData = ERPUpdateBioGraphical(ubod.PSID, ubod.FirstName, ubod.LastName, ubod.Addres, ubod.City, ubod.State, ubod.Mobile, ubod.AadharNo, ubod.PinCode, ubod.Email, ubod.recordId, ubod.BirthDate, ubod.FatherName, ubod.MotherName, ubod.Gender, ubod.School, ubod.PhoneList, ubod.Image, ubod.WhatsAppPhone,
                        ubod.WhatsAppFlag, ubod.Category, ubod.Nationality, ubod.BloodType, ubod.Occupation, ubod.Classstudying, ubod.Percentage, ubod.Grade);

                    if (!string.IsNullOrEmpty(respData))
                    {
                        update.recordId = ubod.recordId;
                        update.Status = respData;
                    }
                    else
                    {
                        update.recordId = ubod.recordId;
                        update.Status = respData;
                    }
                    lstSyncStatus.Add(update);
                }
                catch (Exception ex)
                {
                    // Failures after parsing, in the token check, the name handling or the update,
                    // are reported with the IncorrectJson status and the exception message.
                    return HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.IncorrectJson, ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.GetStatusbyComStatus((int)HttpStatusCodeComplete.InternalServerError, ex.Message.ToString());
            }

            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonString = js.Serialize(lstSyncStatus).ToString();
            ExLog.InsertAPILog("ERPUpdateBioGraphical", "SF", jsonStr, jsonString, "");

            // Every backslash is stripped from the serialized text, including any escape
            // characters JavaScriptSerializer put inside field values.
            return jsonString.Replace("\\", "");
        }

        /// <summary>
        /// Maps profile fields onto the CI_AES_BIO_UPDT_CI update shape and calls its update
        /// operation. Returns "Success" when the call and its logging complete, "Failed" when they
        /// throw, and an empty string if building the request fails, for example on non-numeric
        /// Percentage text. Unlike the create methods, Mobile, City and State are sent as given
        /// with no fixed defaults.
        /// </summary>
        public string ERPUpdateBioGraphical(string PSID, string FirstName, string LastName, string Addres, string City, string State, string Mobile, string AadharNo, string PinCode, string Email, string recordId, DateTime BirthDate, string FatherName, string MotherName, string Gender, string School,
        List<IxriDor.ViewModel.LorrinexCommonModel.PhoneDetails> PhoneList, string Image, string WhatsAppPhone = "", string WhatsAppFlag = "", string Category = "", string Nationality = "", string BloodType = "", string Occupation = "", string Classstudying = "", string Percentage = "", string Grade = "")
        {
            string statuss = "";
           
            LorrinexInteraUtilDR aakint = new LorrinexInteraUtilDR();

            try
            {

                Updatedata__CompIntfc__AES_BIO_UPDT_CITypeShape objUpdbio = new Updatedata__CompIntfc__AES_BIO_UPDT_CITypeShape();
                string category = "PRI";
                DateTime created_date = System.DateTime.Now;
                string fname = FirstName;
                string lname = !string.IsNullOrWhiteSpace(LastName) ? LastName.Trim() : ".";
                string lnamenext = ".";
                DateTime effectiveDate = System.DateTime.Now;
                string Phonemobile = Mobile;
                string PhoneType1 = "HOME";
                string Address1Type1 = "A";
                string Country1 = "IND";
                string Email_type = "CELL";
                string primary_switch = "Y";
                string strAddress2 = "";
                string strAddress3 = "";
                string strAddress4 = "";
                // A missing city is filled from the state first, and a missing address then
                // becomes "State-City"; because of this order, supplying only the state "Goa"
                // gives city "Goa" and address "Goa-Goa".
                if (string.IsNullOrEmpty(City))
                {
                    if (!string.IsNullOrEmpty(State))
                    {
                        City = State;
                    }
                }
                if (string.IsNullOrEmpty(Addres))
                {
                    if (!string.IsNullOrEmpty(State))
                    {
                        Addres = State + "-" + City;
                    }
                }
                string addressline = !string.IsNullOrWhiteSpace(Addres) ? Addres.Trim() : "";
                var strAdLen = addressline;
                if (strAdLen.Length > 55)
                {
                    if (strAdLen.Length > 108)
                    {
                        strAddress2 = strAdLen.Substring(54, 55);
                    }
                    else
                    {
                        strAddress2 = strAdLen.Substring(54, strAdLen.Length - 54);
                    }
                }
                if ((strAdLen.Length) > 110)
                {
                    if ((strAdLen.Length) > 163)
                    {
                        strAddress3 = strAdLen.Substring(109, 55);
                    }
                    else
                    {
                        strAddress3 = strAdLen.Substring(109, strAdLen.Length - 109);
                    }
                }
                if (strAdLen.Length > 164)
                {
                    strAddress4 = strAdLen.Substring(164, strAdLen.Length - 164);
                }


                if (strAdLen.Length > 55)
                {
                    addressline = strAdLen.Substring(0, 54);
                }
                else
                {
                    addressline = strAdLen;
                }
                // WhatsApp flag text becomes "Y" for "1", "true" or "True", "N" for "2", "false"
                // or "False", and an empty string for anything else, including null or "TRUE".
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
                string Citys = City;
                string PinCode_new = PinCode != null ? PinCode.Trim() : "";
                string statess = State;
                // Blank optional fields become a single space, except occupation ("Other"), class
                // and grade (empty) and percentage ("0"). Father, mother, gender and school test
                // IsNullOrWhiteSpace, while category and the later fields test IsNullOrEmpty, so
                // whitespace-only values for those pass through unchanged.
                string aadhar = !string.IsNullOrWhiteSpace(AadharNo) ? AadharNo : " ";

                string FatherNamenew = !string.IsNullOrWhiteSpace(FatherName) ? FatherName : " ";
                string MotherNamenew = !string.IsNullOrWhiteSpace(MotherName) ? MotherName : " ";
                string Gendernew = !string.IsNullOrWhiteSpace(Gender) ? Gender : " ";
                string Schoolnew = !string.IsNullOrWhiteSpace(School) ? School : " ";
                string Categorynew = !string.IsNullOrEmpty(Category) ? Category : " ";
                string Nationalitynew = !string.IsNullOrEmpty(Nationality) ? Nationality : " ";
                string BloodTypenew = !string.IsNullOrEmpty(BloodType) ? BloodType : " ";
                string Occupationnew = !string.IsNullOrEmpty(Occupation) ? Occupation : "Other";
                string Classstudyingnew = !string.IsNullOrEmpty(Classstudying) ? Classstudying : "";
                string Percentagenew = !string.IsNullOrEmpty(Percentage) ? Percentage : "0";
                string Gradenew = !string.IsNullOrEmpty(Grade) ? Grade : "";

                objUpdbio.EMPLID = new IxriDor.ERPUpdateBioGraphical.EMPLIDTypeShape4() { Value = PSID };
                objUpdbio.NATIONAL_ID = new IxriDor.ERPUpdateBioGraphical.NATIONAL_IDTypeShape1() { Value = Mobile };
                objUpdbio.EMAIL_ADDR = new IxriDor.ERPUpdateBioGraphical.EMAIL_ADDRTypeShape1() { Value = Email };
                objUpdbio.ADDRESS1 = new IxriDor.ERPUpdateBioGraphical.ADDRESS1TypeShape1() { Value = addressline };
                objUpdbio.ADDRESS2 = new IxriDor.ERPUpdateBioGraphical.ADDRESS2TypeShape1() { Value = strAddress2 };
                objUpdbio.ADDRESS3 = new IxriDor.ERPUpdateBioGraphical.ADDRESS3TypeShape1() { Value = strAddress3 };
                objUpdbio.ADDRESS4 = new IxriDor.ERPUpdateBioGraphical.ADDRESS4TypeShape1() { Value = strAddress4 };

                objUpdbio.CITY = new IxriDor.ERPUpdateBioGraphical.CITYTypeShape1() { Value = Citys };
                objUpdbio.STATE = new IxriDor.ERPUpdateBioGraphical.STATETypeShape1() { Value = statess };
               
                objUpdbio.POSTAL = new IxriDor.ERPUpdateBioGraphical.POSTALTypeShape1() { Value = PinCode_new };
                objUpdbio.FIRST_NAME = new IxriDor.ERPUpdateBioGraphical.FIRST_NAMETypeShape1() { Value = fname };
                objUpdbio.LAST_NAME = new IxriDor.ERPUpdateBioGraphical.LAST_NAMETypeShape1() { Value = lname };
                objUpdbio.BIRTHDATE = new IxriDor.ERPUpdateBioGraphical.BIRTHDATETypeShape1() { Value = BirthDate };
                objUpdbio.AES_FATHER_NAME = new IxriDor.ERPUpdateBioGraphical.AES_FATHER_NAMETypeShape1() { Value = FatherNamenew };
                objUpdbio.AES_MOTHER_NAME = new IxriDor.ERPUpdateBioGraphical.AES_MOTHER_NAMETypeShape1() { Value = MotherNamenew };
                objUpdbio.SEX = new IxriDor.ERPUpdateBioGraphical.SEXTypeShape1() { Value = Gendernew };
                objUpdbio.EXT_ORG_ID = new IxriDor.ERPUpdateBioGraphical.EXT_ORG_IDTypeShape1() { Value = Schoolnew };
                // Phones are routed by type: PGR1 to STUDENT_MOBILE, CELL to MOTHER_MOBILE, HOME
                // to HOME_PHONE. Entries with empty numbers or other types are ignored, and when a
                // type repeats, the last non-empty entry wins because each match overwrites the
                // field.
                if (PhoneList != null)
                {
                    for (int phone = 0; PhoneList.Count > phone; phone++)
                    {
                        if (PhoneList[phone].PHONE_TYPE == "PGR1"&& !string.IsNullOrEmpty(PhoneList[phone].PHONE))
                        {
                            objUpdbio.STUDENT_MOBILE = new IxriDor.ERPUpdateBioGraphical.STUDENT_MOBILETypeShape1() { Value = PhoneList[phone].PHONE };
                        }
                        else if (PhoneList[phone].PHONE_TYPE == "CELL" && !string.IsNullOrEmpty(PhoneList[phone].PHONE))
                        {
                            objUpdbio.MOTHER_MOBILE = new IxriDor.ERPUpdateBioGraphical.MOTHER_MOBILETypeShape1() { Value = PhoneList[phone].PHONE };
                        }
                        else if (PhoneList[phone].PHONE_TYPE == "HOME" && !string.IsNullOrEmpty(PhoneList[phone].PHONE))
                        {
                            objUpdbio.HOME_PHONE = new IxriDor.ERPUpdateBioGraphical.HOME_PHONETypeShape1() { Value = PhoneList[phone].PHONE };
                        }
                    }
                }
                // The photo field is left null unless an image string is supplied, rather than
                // being set to an empty value.
                if (!string.IsNullOrEmpty(Image))
                {
                    objUpdbio.AES_STUDENT_PHOTO = new IxriDor.ERPUpdateBioGraphical.AES_STUDENT_PHOTOTypeShape1() { Value = Image };
                }


                // WhatsAppPhone goes into the general PHONE field and is set even when empty.
                objUpdbio.PHONE = new IxriDor.ERPUpdateBioGraphical.PHONETypeShape1() { Value = WhatsAppPhone};
                objUpdbio.AES_WHATSAPP_FLAG = new IxriDor.ERPUpdateBioGraphical.AES_WHATSAPP_FLAGTypeShape1() { Value = WhatsAppFlag };
                objUpdbio.CATEGORY = new IxriDor.ERPUpdateBioGraphical.CATEGORYTypeShape1() { Value = Categorynew };
                objUpdbio.NATIONALITY = new IxriDor.ERPUpdateBioGraphical.NATIONALITYTypeShape1() { Value = Nationalitynew };
                objUpdbio.BLOOD_TYPE = new IxriDor.ERPUpdateBioGraphical.BLOOD_TYPETypeShape1() { Value = BloodTypenew };
                objUpdbio.OCCUPATION = new IxriDor.ERPUpdateBioGraphical.OCCUPATIONTypeShape1() { Value = Occupationnew };
                objUpdbio.AES_CLASS_CD = new IxriDor.ERPUpdateBioGraphical.AES_CLASS_CDTypeShape1() { Value = Classstudyingnew };
                // Convert.ToDecimal uses the current culture; text it cannot parse throws here,
                // and the outer catch then returns an empty string without logging.
                objUpdbio.PERCENTAGE = new IxriDor.ERPUpdateBioGraphical.PERCENTAGETypeShape1() { Value = Convert.ToDecimal(Percentagenew) };
                objUpdbio.AES_GRADE_CGPA = new IxriDor.ERPUpdateBioGraphical.AES_GRADE_CGPATypeShape1() { Value = Gradenew };
                // The request is serialized once so the same JSON can be logged on success and on
                // failure.
                string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(objUpdbio);
                try
                {

                    var service = new CI_AES_BIO_UPDT_CI();
                    var response = service.CI_AES_BIO_UPDT_CI_UD(objUpdbio);

                    statuss = "Success";
                    // The ERP response's notification value is appended to "Success" in the log,
                    // with null logged as "0". If response or notification itself is null, the
                    // NullReferenceException is caught below and the result becomes "Failed".
                    object Notificationresponse = response.notification.Value;
                    if (Notificationresponse == null)
                    {
                        Notificationresponse = "0";
                    }
                    ExLog.InsertAPILog("ERPUpdateBioGraphical-ERPReq", "SF", jsonStr, (statuss + Notificationresponse), "");
                }
                catch (Exception ex)
                {
                    statuss = "Failed";
                    // SOAP faults log their Detail XML; other exceptions log their Message.
                    string ex1 = ex is SoapException ? ((SoapException)(ex)).Detail.InnerXml.ToString() : ex.Message;
                    ExLog.InsertAPILog("ERPUpdateBioGraphical-ERPReq", "SF", jsonStr, ex1, "");
                }

            }
            catch (Exception ex)
            {
               
            }
            return statuss;
        }
        #endregion


        #region Response BY CallBack

        /// <summary>
        /// Notifies a callback page with a GET carrying the voucher id, USID, SDID and a key from
        /// configuration, and returns the page's text. Returns an empty string when the target host
        /// differs from the configured callback host or when the request fails.
        /// </summary>
        public string ResponseByCallBack(string VoucherId, string USID, string SDID, string ResponseByCallBackURlLink)
        {
            string result = "";
            string parameter = "";
            string logParameter = "";
            try
            {
                // These starting values remain only if reading configuration below throws; that
                // inner catch keeps whatever url and key held at the moment of failure.
                string url = System.Configuration.ConfigurationManager.AppSettings["LmsCallbackHost"] + "ajax/lms_update.php?";
                string key = "YOUR_CALLBACK_KEY";
                try
                {
                    // An empty link selects the configured CallBAckUrlAntheLead page; any other
                    // link is used as given and then checked against that page's host. A null link
                    // is not equal to "" and is used as the URL, so building its Uri throws into
                    // the outer catch.
                    if (ResponseByCallBackURlLink == "")
                    {
                        url = System.Configuration.ConfigurationManager.AppSettings["CallBAckUrlAntheLead"].ToString();
                    }
                    else
                    {
                        url = ResponseByCallBackURlLink;
                    }
                    key = System.Configuration.ConfigurationManager.AppSettings["CallBAckUrlAntheLeadKey"].ToString();
                }
                catch (Exception ex) { }
                // The key goes only to the host of the configured callback page.
                if (new Uri(url).Host != new Uri(System.Configuration.ConfigurationManager.AppSettings["CallBAckUrlAntheLead"]).Host) return result;

                // Parameters are appended directly after the URL, so the configured or passed URL
                // must already end with "?" or "&", as the LmsCallbackHost default does.
                parameter = "vid=" + VoucherId + "&luid=" + USID + "&suid=" + SDID + "&key=" + key;
                // A second copy without the key is what goes into the log.
                logParameter = "vid=" + VoucherId + "&luid=" + USID + "&suid=" + SDID;



                WebClient Client = new WebClient();
                // ServicePointManager settings are process-wide, so these also affect every other
                // outgoing request the application makes.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // Caching is bypassed both through the client policy and the Cache-Control header
                // so each call reaches the callback page.
                Client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                Client.Headers.Add("Cache-Control", "no-cache");
                Client.Encoding = System.Text.Encoding.UTF8;

                result = Client.DownloadString(url + parameter);
                ExLog.InsertAPILog("ResponseByCallBack", "LMSWCFService", logParameter, result, "");
            }
            catch (Exception ex)
            {
                // Any failure is logged with the full exception text, and result keeps whatever it
                // held before, normally empty.
                ExLog.InsertAPILog("ResponseByCallBack", "LMSWCFService", logParameter, ex.ToString(), "");
            }

            return result;
        }

        #endregion

        #region ShortURL

        /// <summary>
        /// Builds a ShortURLModel from the JSON's longUrl and an expiry turned into a Unix
        /// timestamp, posts it to the configured GetShortURL endpoint and returns that endpoint's
        /// reply, or "Failed " plus the message if parsing or setup throws.
        /// </summary>
        public string GetShortURL(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            // When the bytes read exceed 1,000,000 the method returns an empty string without
            // logging.
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            ShortURLModel req = new ShortURLModel();
            List<ShortURLModel> lstreq = new List<ShortURLModel>();
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);
            try
            {
                var jsonobj = JObject.Parse(jsonData);
                // Expiry defaults to 90 days when the JSON has no ExpiryDays property.
                string ExpiryDays = "90";
                if (jsonobj["ExpiryDays"] != null)
                {
                    ExpiryDays = jsonobj["ExpiryDays"].ToString();
                   
                }
                // Without longUrl the model is still serialized and sent with its default values.
                if (jsonobj["longUrl"] != null)
                {
                    UdpClient u = new UdpClient();
                    string expiry_days = "";
                    if (!string.IsNullOrWhiteSpace(ExpiryDays))  {
                        // Numeric text is rounded to whole days with decimal Math.Round, which
                        // rounds halves to even: "7.6" gives 8, "2.5" gives 2, "30" stays 30.
                        // Non-numeric text such as "abc" is replaced by the database value from
                        // GetExpiryDays.
                        if (IsNumeric(ExpiryDays))  { if (isDecimal(ExpiryDays)) { expiry_days = Convert.ToString(Math.Round(Convert.ToDecimal(ExpiryDays))); } else  { expiry_days = ExpiryDays; } } else  { expiry_days = GetExpiryDays(); } }
                    // An empty ExpiryDays value also falls back to the database value.
                    if (expiry_days == "") { expiry_days = GetExpiryDays(); }
                    // The day count must fit Convert.ToInt32, including a value read from the
                    // database; otherwise the exception comes back as a "Failed" reply.
                    DateTime IndianDate =DateTime.Now.AddDays(Convert.ToInt32(expiry_days));
                    // Local time plus the days is converted to UTC and expressed as seconds since
                    // the Unix epoch; 90 days ahead gives a timestamp 7,776,000 seconds after now.
                    DateTime utc_now = TimeZoneInfo.ConvertTimeToUtc(IndianDate, TimeZoneInfo.Local);
                    string actual_date_time = utc_now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    long time_stamp = (long)(utc_now - new DateTime(1970, 1, 1)).TotalSeconds;
                    req.longUrl = jsonobj["longUrl"].ToString();
                    req.ttl = time_stamp;
                }
                lstreq.Add(req);
                string data1 = js.Serialize(lstreq[0]).ToString();
                string data2 = data1;
                var URL = System.Configuration.ConfigurationManager.AppSettings["GetShortURL"].ToString();
                retStatus = CallMethodGetShortURL(URL, data2, "GetShortURL");
            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }

            return retStatus;
        }


        /// <summary>
        /// True for non-empty text that parses as Int32 or as decimal in the current culture; null
        /// or empty text gives false.
        /// </summary>
        public bool IsNumeric(string str)
        {
            bool isValid = false;
            try {
                if (!string.IsNullOrEmpty(str))
                {
                    int num;
                    decimal num1;
                    if (Int32.TryParse(str, out num) || decimal.TryParse(str, out num1))
                    {
                        isValid = true;
                    }
                    else
                    {
                        isValid = false;
                    }
                }
            }
            catch (Exception ex) { throw; }
            return isValid;
        }

        /// <summary>
        /// decimal.Parse accepts whole numbers too, so "30" returns true here; null or unparseable
        /// text throws inside and yields false.
        /// </summary>
        public Boolean isDecimal(string value)
        {
            try
            {
                decimal.Parse(value);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Runs the USP_Get_GetShortURLKey stored procedure on the AESLFMSDB database and returns
        /// the KeyValue column of the first row, or "90" when no rows come back. Database errors
        /// propagate; in GetShortURL they become a "Failed" reply.
        /// </summary>
        public string GetExpiryDays()
        {
            string ExpiryDays="";
            try
            {
               
                using (SqlConnection connection = new SqlConnection(AESLFMSDB))
                {                   
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand("USP_Get_GetShortURLKey", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExpiryDays = dt.Rows[0]["KeyValue"].ToString();
                            }
                            else
                            {
                                ExpiryDays = "90";
                            } 
                        }
                    }
                }

            }

            catch (Exception ex) { throw; }
            return ExpiryDays;
        }
        /// <summary>
        /// Posts the JSON body and returns the response body for 200, 201 and 202, or "Failed :"
        /// followed by the body for other statuses that do not throw. HttpWebRequest throws
        /// WebException for error statuses, so those bodies come from the catch with the same
        /// prefix. Each outcome that reaches the end is logged under logName.
        /// </summary>
        public string CallMethodGetShortURL(string url, string data, string logName)
        {
            string strResponse = "";
            string ApiURL = url;
            try
            {
                HttpWebRequest WebRequest = (System.Net.WebRequest.Create(ApiURL.ToString()) as HttpWebRequest);
                if (WebRequest != null)
                {
                    WebRequest.Method = "Post";
                    WebRequest.ContentType = "application/json";
                  
                    // The writer is closed before GetResponse so the request body is complete when
                    // the reply is requested.
                    var streamwri = new StreamWriter(WebRequest.GetRequestStream());
                    string strData = data.ToString();
                    streamwri.Write(strData);
                    streamwri.Flush();
                    streamwri.Close();
                    using (HttpWebResponse httpResponse = (HttpWebResponse)WebRequest.GetResponse())
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader stre = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = stre.ReadToEnd();

                                strResponse = result;
                            }
                        }
                        else
                        {
                            using (StreamReader stre = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                strResponse = ("Failed :" + stre.ReadToEnd());
                            }
                        }
                    }
                }
                else
                {
                    strResponse = "Failed :No Request Create";
                }
            }
            catch (WebException Webex)
            {
                // Error replies from the server are read in full and returned with the "Failed :"
                // prefix.
                strResponse = ("Failed :" + new StreamReader(Webex.Response.GetResponseStream()).ReadToEnd());
            }
            ExLog.InsertAPILog(logName, "ERP", data, strResponse, "");
            return strResponse;
        }
        /// <summary>
        /// Sets the client's IP time-to-live to 42 and copies that value into a new
        /// UdpTransportBindingElement local to this method.
        /// </summary>
        public static void GetSetTtl(UdpClient u)
        {
            u.Ttl = 42;
            UdpTransportBindingElement udp = new UdpTransportBindingElement();
            udp.Ttl = u.Ttl;

        }
        #endregion

        #region BankAccVerification
        /// <summary>
        /// Forwards the raw request JSON unchanged as a POST to the DigioURL setting plus the
        /// bank-account verification path, with Basic credentials from DigioUserPWD, and returns
        /// the reply or "Failed " plus the error message.
        /// </summary>
        public string BankAccVerification(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);
            
                try
                {
                string URL = System.Configuration.ConfigurationManager.AppSettings["DigioURL"].ToString();
                URL = URL + "/client/verify/bank_account";
                string passwordDigio = System.Configuration.ConfigurationManager.AppSettings["DigioUserPWD"].ToString();
                string methodtype = "POST";
                string contenttype = "application/json";
                
                    retStatus = CallMethodDigio(URL, methodtype, contenttype, passwordDigio, jsonData, "BankAccVerification");

                }
                catch (Exception ex)
                {
                    retStatus = "Failed " + ex.Message.ToString();
                }
            

            return retStatus;
        }

        #endregion
        #region CreateFormDigio

        /// <summary>
        /// Forwards the raw JSON as a POST to the mandate create_form path under DigioURL and
        /// returns the reply or a "Failed " message.
        /// </summary>
        public string CreateFormDigio(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);

            try
            {
                string URL = System.Configuration.ConfigurationManager.AppSettings["DigioURL"].ToString();
                string passwordDigio = System.Configuration.ConfigurationManager.AppSettings["DigioUserPWD"].ToString();
                URL = URL + "/v3/client/mandate/create_form";
                string methodtype = "POST";
                string contenttype = "application/json";

                retStatus = CallMethodDigio(URL, methodtype, contenttype, passwordDigio, jsonData, "CreateFormDigio");

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }


            return retStatus;
        }

        #endregion
        #region GetMandateDetailsDigio

       /// <summary>
       /// Looks up one mandate with a GET: the id comes from the MandateId header of the current
       /// WCF web request, not from the body, and is escaped before being added to the path. A
       /// missing header gives an empty id, so the request goes to the bare mandate path.
       /// </summary>
       public string GetMandateDetailsDigio(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            // The body is read only so it can be logged along with the URL by CallMethodDigioGet.
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);

            try
            {
                // WebOperationContext.Current is null outside a WCF web request; the resulting
                // exception is caught and returned as a "Failed" message.
                var request = WebOperationContext.Current.IncomingRequest;
                var mandateId = request.Headers["MandateId"];
                string URL = System.Configuration.ConfigurationManager.AppSettings["DigioURL"].ToString();
                string passwordDigio = System.Configuration.ConfigurationManager.AppSettings["DigioUserPWD"].ToString();
                URL = URL + "/v3/client/mandate/" + Uri.EscapeDataString(mandateId ?? "");
                string methodtype = "GET";
                string contenttype = "application/json";

                retStatus = CallMethodDigioGet(URL, methodtype, contenttype, passwordDigio, jsonData, "GetMandateDetailsDigio");

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }


            return retStatus;
        }


        #endregion
        #region CreateDebitRequestDigio

        /// <summary>
        /// Forwards the raw JSON as a POST to the scheduled NACH debit registration path under
        /// DigioURL and returns the reply or a "Failed " message.
        /// </summary>
        public string CreateDebitRequestDigio(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);

            try
            {
                string URL = System.Configuration.ConfigurationManager.AppSettings["DigioURL"].ToString();
                string passwordDigio = System.Configuration.ConfigurationManager.AppSettings["DigioUserPWD"].ToString();
                URL = URL + "/v3/client/nach_debit/scheduled/register";
                string methodtype = "POST";
                string contenttype = "application/json";

                retStatus = CallMethodDigio(URL, methodtype, contenttype, passwordDigio, jsonData, "CreateDebitRequestDigio");

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }


            return retStatus;
        }
        #endregion

        #region CallMethodDigio
        /// <summary>
        /// Sends stringData as a UTF-8 body with the given method and content type and a Basic
        /// Authorization header. Returns the reply body for 200, 201, 202, 204 and 429, the text
        /// "Unauthorized" for 401, and an empty string for any other status that does not throw.
        /// </summary>
        public string CallMethodDigio(string url, string methodtype, string contenttype, string authorisation, string stringData, string APIType = "")
        {
            // Sets TLS 1.2 for the whole process before the request is created.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            ExLog obj = new ExLog();
            StringBuilder sb = new StringBuilder();
            string strResponse = "";
            try
            {
                HttpWebRequest httpWebRequest = (WebRequest.Create(url.ToString()) as HttpWebRequest);

                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;
                    // The value is base64-encoded as given; Basic authentication expects it to be
                    // user:password before encoding. Encoding.Default is the system ANSI code
                    // page, so non-ASCII characters depend on the server's locale.
                    authorisation = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(authorisation));
                    httpWebRequest.Headers.Add("Authorization", authorisation);

                    #region CallService Section with JSON
                    Byte[] bt = UTF8Encoding.UTF8.GetBytes(stringData);
                    // ContentLength is the UTF-8 byte count, not the character count, so multibyte
                    // text is declared with its full size.
                    httpWebRequest.ContentLength = bt.Length;
                    Stream st = httpWebRequest.GetRequestStream();
                    st.Write(bt, 0, bt.Length);
                    st.Close();

                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted || httpResponse.StatusCode == HttpStatusCode.NoContent || httpResponse.StatusCode == (HttpStatusCode)429)
                        {
                            using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = streamReader.ReadToEnd();
                                strResponse = result;
                            }
                        }
                        else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            strResponse = HttpStatusCode.Unauthorized.ToString();
                        }
                    }
                    #endregion
                }

                ExLog.InsertAPILog(APIType, "Digio", stringData, strResponse, "");
            }
            catch (WebException wex)
            {
                // HTTP error replies arrive as WebException; their body is returned and logged so
                // callers see the service's own error text.
                using (var responsePost = wex.Response)
                {
                    using (StreamReader streamReader = new StreamReader(responsePost.GetResponseStream()))
                    {
                        string result = streamReader.ReadToEnd();
                        strResponse = result;
                        ExLog.InsertAPILog(APIType, "Digio", stringData, strResponse, "");
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog(APIType, "Digio", stringData, ex.Message.ToString(), "");
                // Non-HTTP failures are logged and rethrown wrapped; callers such as
                // BankAccVerification turn them into "Failed " plus the wrapper's message.
                throw new Exception(string.Format("Unable to login to Digio: {0}", sb), ex);
            }

            return strResponse;
        }

        #endregion
        /// <summary>
        /// Works like CallMethodDigio but writes no request body, which fits GET; stringData is
        /// only logged together with the URL.
        /// </summary>
        public string CallMethodDigioGet(string url, string methodtype, string contenttype, string authorisation, string stringData, string APIType = "")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            ExLog obj = new ExLog();
            StringBuilder sb = new StringBuilder();
            string strResponse = "";
            try
            {
                HttpWebRequest httpWebRequest = (WebRequest.Create(url.ToString()) as HttpWebRequest);

                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = methodtype;
                    httpWebRequest.ContentType = contenttype;
                    authorisation = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(authorisation));
                    httpWebRequest.Headers.Add("Authorization", authorisation);

                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted
                            || httpResponse.StatusCode == HttpStatusCode.NoContent || httpResponse.StatusCode == (HttpStatusCode)429)
                        {
                            using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = streamReader.ReadToEnd();
                                strResponse = result;
                            }
                        }
                        else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            strResponse = HttpStatusCode.Unauthorized.ToString();
                        }
                    }
                }

                ExLog.InsertAPILog(APIType, "Digio", url + "-" + stringData, strResponse, "");
            }
            catch (WebException wex)
            {
                using (var responsePost = wex.Response)
                {
                    using (StreamReader streamReader = new StreamReader(responsePost.GetResponseStream()))
                    {
                        string result = streamReader.ReadToEnd();
                        strResponse = result;
                        ExLog.InsertAPILog(APIType, "Digio", url + "-" + stringData, strResponse, "");
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog(APIType, "Digio", url + "-" + stringData, ex.Message.ToString(), "");
                throw new Exception(string.Format("Unable to login to Digio: {0}", sb), ex);
            }

            return strResponse;
        }
        #region InputForQR

        /// <summary>
        /// Forwards the raw JSON to the CreateQRCodePaytmURL setting through
        /// CallMethodGetQRcodePaytm and returns its reply or "Failed " plus the error message.
        /// </summary>
        public string CreateQRCodePaytm(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);

            try
            {

                var URL = System.Configuration.ConfigurationManager.AppSettings["CreateQRCodePaytmURL"].ToString();

                retStatus = CallMethodGetQRcodePaytm(URL, jsonData, "CreateQRCodePaytm");

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }


            return retStatus;
        }

        /// <summary>
        /// POST helper shaped like CallMethodGetShortURL, except that it forces TLS 1.2 for the
        /// process and declares ContentLength before writing.
        /// </summary>
        public string CallMethodGetQRcodePaytm(string url, string data, string logName)
        {
            string strResponse = "";
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            string ApiURL = url;
            try
            {
                HttpWebRequest WebRequest = (System.Net.WebRequest.Create(ApiURL.ToString()) as HttpWebRequest);
                if (WebRequest != null)
                {
                    WebRequest.Method = "Post";
                    WebRequest.ContentType = "application/json";
                    // The UTF-8 byte count matches what StreamWriter writes with its default UTF-8
                    // encoding, which adds no byte-order mark; a mismatch between declared and
                    // written bytes would make the write or close fail.
                    WebRequest.ContentLength = Encoding.UTF8.GetByteCount(data);
                    var streamwri = new StreamWriter(WebRequest.GetRequestStream());
                    string strData = data.ToString();
                    streamwri.Write(strData);
                    streamwri.Flush();
                    streamwri.Close();
                    using (HttpWebResponse httpResponse = (HttpWebResponse)WebRequest.GetResponse())
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader stre = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = stre.ReadToEnd();

                                strResponse = result;
                            }
                        }
                        else
                        {
                            using (StreamReader stre = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                strResponse = ("Failed :" + stre.ReadToEnd());
                            }
                        }
                    }
                }
                else
                {
                    strResponse = "Failed :No Request Create";
                }
            }
            catch (WebException Webex)
            {
                strResponse = ("Failed :" + new StreamReader(Webex.Response.GetResponseStream()).ReadToEnd());
            }
            ExLog.InsertAPILog(logName, "ERP", data, strResponse, "");
            return strResponse;
        }

        #endregion

        #region PaytmCheckSum
        /// <summary>
        /// Signs the raw request JSON with the PAYTM_MERCHANT_KEY setting through
        /// Checksum.generateSignature and returns the signature, or "Failed " plus the error
        /// message. The input and result are logged in both cases, but not when the body is over
        /// the size cap.
        /// </summary>
        public string PaytmCheckSum(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            string merchantKey;
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);
            merchantKey = System.Configuration.ConfigurationManager.AppSettings["PAYTM_MERCHANT_KEY"];
            try
            {
                retStatus = Paytm.Checksum.generateSignature(jsonData, merchantKey);

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }
            IxriDor.Util.ExLog.InsertAPILog("PaytmCheckSum", "ERP", jsonData, retStatus, "");
            return retStatus;
        }

        #endregion
        #region PaytmTransactionStatus
        /// <summary>
        /// Posts the raw JSON to the PaytmTransactionStatusURL setting through the same helper as
        /// the QR request and returns its reply or a "Failed " message.
        /// </summary>
        public string PaytmTransactionStatus(Stream data)
        {
            string retStatus = "";
            string AccessToken = "";
            string PSID = "";
            string InputText = "";
            string UserId = "";
            string OutputText = "";
            string QrCodeText = "";
            bool response = true;
            string jsonStr = String.Empty;
            string startDate = String.Empty;
            string endDate = String.Empty;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);
            if (arrbyte.Length > 1000000)
            {
                response = false;
                return String.Empty;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            string jsonData = System.Text.Encoding.UTF8.GetString(arrbyte);

            try
            {

                var URL = System.Configuration.ConfigurationManager.AppSettings["PaytmTransactionStatusURL"].ToString();

                retStatus = CallMethodGetQRcodePaytm(URL, jsonData, "PaytmTransactionStatus");

            }
            catch (Exception ex)
            {
                retStatus = "Failed " + ex.Message.ToString();
            }


            return retStatus;
        }

        /// <summary>
        /// Passes the user id and status to the repository's LMSUserDisable and returns its text
        /// unchanged.
        /// </summary>
        public string LMSUserDisable(string UserId, string Status)
        {
            string retStatus = "";
            IxriDor.DataRepository.LorrinexCom.LorrinexComDR aakashcomDR = new IxriDor.DataRepository.LorrinexCom.LorrinexComDR();
            retStatus = aakashcomDR.LMSUserDisable(UserId, Status);

            return retStatus;
        }

        #endregion

    }
}
